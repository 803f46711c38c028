/*
 * Draws a pie slice centred on the shape's control point and limits hit testing to the part above
 * that centre. The centre is mapped from physical to logic coordinates on every paint and every
 * hit test. The radius and angles come from the properties. The fill is drawn before the outline,
 * and then the base class paints.
 */
using System;
using System.Drawing;

namespace VELVEMEX
{
    [Serializable]
    class ShapePie : ShapeBase
    {
        public float StartAngle
        {
            get { return _StartAngle; }
            set { _StartAngle = value; }
        }
        /// <summary>
        /// Sweep of the slice in degrees, passed unchanged to the GDI+ pie calls together with
        /// StartAngle.
        /// </summary>
        public float RotateAngle//扇形的度数
        {
            get { return _RotateAngle; }
            set { _RotateAngle = value; }
        }
        public float R
        {
            get { return _R; }
            set { _R = value; }
        }
        public float Area
        {
            get { return _Area; }
            set { _Area = value; }
        }

        float _StartAngle;
        float _RotateAngle;


        float _R;


        float _Area;

        public ShapePie(ContainerBase CB)
        {
            Container = CB;
        }
        /// <summary>
        /// Uses the base hit test first, then accepts only points with a smaller logic Y than the
        /// centre, which means the upper half on screen.
        /// </summary>
        public override bool IsEnterShape(PointF P)
        {

            if (base.IsEnterShape(P))
            {
                PointF LogicControlPoint;
                LogicControlPoint = new PointF(ControlPoint.X, ControlPoint.Y);
                GlobleManager.shape_manager.Physics_to_Logic(ref LogicControlPoint);//DevMain 物理坐标系-->逻辑坐标系
                if (P.Y < LogicControlPoint.Y)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else
                return false;

        }

        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            PointF LogicControlPoint;
            LogicControlPoint = new PointF(ControlPoint.X, ControlPoint.Y);
            Pen PenShape = new Pen(PenColor, PenWidth);
            GlobleManager.shape_manager.Physics_to_Logic(ref LogicControlPoint);//DevMain 物理坐标系-->逻辑坐标系
            //绘制扇形
            if (_R == 0)
                return;
            // Square that bounds the full circle; for R = 5 at centre (100,50) it is
            // (95,45,10,10).
            RectangleSource = new RectangleF(LogicControlPoint.X - _R, LogicControlPoint.Y - _R, 2 * _R, 2 * _R);

            if (Filled)
                Graphic.FillPie(new SolidBrush(BrushColor), RectangleSource.Left, RectangleSource.Top, RectangleSource.Width, RectangleSource.Height, StartAngle, RotateAngle);
            Graphic.DrawPie(PenShape, RectangleSource, StartAngle, RotateAngle);
            base.Repaint(Graphic);

        }
    }
}
