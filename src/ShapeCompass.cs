/*
 * Serializable north arrow drawn around ControlPoint: a filled north half, an outlined south half
 * and the north label, all rotated together by CompassAngle about the centre. Repaint rebuilds
 * every point from the centre on each draw, so a new angle or position needs only a repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VELVEMEX
{
    /// <summary>
    /// 指北针：随地图旋转的指针和“北”字
    /// </summary>
    [Serializable]
    class ShapeCompass : ShapeBase
    {
        /// <summary> 指针半长（像素） </summary>
        private const float NeedleLength = 30;

        private float _CompassAngle = 0;
        /// <summary>
        /// 指北针角度（度，顺时针）
        /// </summary>
        public float CompassAngle
        {
            get { return _CompassAngle; }
            set { _CompassAngle = value; }
        }

        public ShapeCompass(ContainerBase CB)
        {
            Container = CB;
            ShapeName = "ShapeCompass";
            CanDrag = true;
            IsLogicCoord = true;
            Font = new Font("宋体", 10, FontStyle.Bold);
            // 默认放在画布右上角
            ControlPoint = new PointF((float)this.Canvas.Width * 0.92f, (float)this.Canvas.Height * 0.12f);
        }

        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            PointF c = ControlPoint;
            // Half the base width of each triangle, 7.5 pixels for a 30-pixel needle.
            float w = NeedleLength / 4;
            // 北半边实心，南半边空心，绕中心旋转 CompassAngle
            PointF[] north = new PointF[] { new PointF(c.X, c.Y - NeedleLength), new PointF(c.X + w, c.Y), new PointF(c.X - w, c.Y) };
            PointF[] south = new PointF[] { new PointF(c.X, c.Y + NeedleLength), new PointF(c.X + w, c.Y), new PointF(c.X - w, c.Y) };
            PointF[] label = new PointF[] { new PointF(c.X, c.Y - NeedleLength - 8) };
            Matrix matrix = new Matrix();
            // In screen coordinates, where y grows downward, a positive angle turns the needle
            // clockwise; only the label's position is rotated, and the text itself is drawn
            // upright.
            matrix.RotateAt(_CompassAngle, c);
            matrix.TransformPoints(north);
            matrix.TransformPoints(south);
            matrix.TransformPoints(label);
            Pen pen = new Pen(Color.Black, 1);
            Graphic.FillPolygon(new SolidBrush(Color.Black), north);
            Graphic.DrawPolygon(pen, north);
            Graphic.DrawPolygon(pen, south);
            SizeF sz = Graphic.MeasureString("北", Font);
            Graphic.DrawString("北", Font, new SolidBrush(Color.Black), label[0].X - sz.Width / 2, label[0].Y - sz.Height / 2);
            // Square centred on the compass with half-side NeedleLength + 8 + half the text
            // height; with a 14-pixel text height it is 90 by 90.
            RectangleSource = new RectangleF(c.X - NeedleLength - 8 - sz.Height / 2, c.Y - NeedleLength - 8 - sz.Height / 2, 2 * (NeedleLength + 8) + sz.Height, 2 * (NeedleLength + 8) + sz.Height);
            matrix.Dispose();
            base.Repaint(Graphic);
        }
    }
}
