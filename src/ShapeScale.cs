/*
 * Scale bar drawn in screen coordinates: a fixed 100-pixel bar with end ticks and a "1:N" label,
 * where N is read from the viewport at construction. The constructor also registers the instance
 * as the manager's MyScale.
 */
using System;
using System.Drawing;

namespace VELVEMEX
{
    /// <summary>
    /// 比例尺：屏幕上的一段标尺和“1:比例”文字，比例取自视见窗
    /// </summary>
    [Serializable]
    public class ShapeScale : ShapeBase
    {
        /// <summary> 标尺长度（像素） </summary>
        private const float BarLength = 100;

        private int _Scale;
        /// <summary>
        /// 比例尺分母
        /// </summary>
        public int Scale
        {
            get { return _Scale; }
            set { _Scale = value; }
        }

        public ShapeScale(ContainerBase CB)
        {
            Container = CB;
            ShapeName = "ShapeScale";
            CanDrag = true;
            // Repaint uses ControlPoint directly as a screen point; it starts at 5% of canvas
            // width and 92% of height, e.g. (40, 552) on an 800 by 600 canvas.
            IsLogicCoord = true;
            Font = new Font("宋体", 9, FontStyle.Regular);
            _Scale = GlobleManager.shape_manager.viewport.GetShapeScale();
            // 放大缩小时 ShapeManager 通过 MyScale 更新比例
            GlobleManager.shape_manager.MyScale = this;
            // 默认放在画布左下角
            ControlPoint = new PointF((float)this.Canvas.Width * 0.05f, (float)this.Canvas.Height * 0.92f);
        }

        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            Pen pen = new Pen(Color.Black, 2);
            PointF start_point = ControlPoint;
            PointF end_point = PointF.Add(ControlPoint, new SizeF(BarLength, 0));
            Graphic.DrawLine(pen, start_point, end_point);
            Graphic.DrawLine(pen, start_point, PointF.Add(start_point, new SizeF(0, -6)));
            Graphic.DrawLine(pen, end_point, PointF.Add(end_point, new SizeF(0, -6)));
            string text = "1:" + _Scale.ToString();
            SizeF sz = Graphic.MeasureString(text, Font);
            // The label is centred over the bar, so a 40-pixel-wide label starts 30 pixels in, and
            // it sits above the 6-pixel ticks.
            Graphic.DrawString(text, Font, new SolidBrush(Color.Black), start_point.X + (BarLength - sz.Width) / 2, start_point.Y - 6 - sz.Height);
            // The bounds span the label, the ticks and 2 pixels below the bar line.
            RectangleSource = new RectangleF(start_point.X, start_point.Y - 6 - sz.Height, BarLength, sz.Height + 8);
            base.Repaint(Graphic);
        }
    }
}
