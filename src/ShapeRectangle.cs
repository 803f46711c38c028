/*
 * Rectangle anchored at a map point: the anchor is kept in map coordinates while offset and size
 * stay in pixels, so the rectangle moves with panning and zooming but keeps its screen size.
 */
using System;
using System.Drawing;

namespace VELVEMEX
{
    /// <summary>
    /// 矩形：锚定在地图点上，按偏移和宽高（像素）绘制，如柱状图的柱子
    /// </summary>
    [Serializable]
    class ShapeRectangle : ShapeBase
    {
        /// <summary> 宽度（像素） </summary>
        public float width = 0;
        /// <summary> 高度（像素） </summary>
        public float height = 0;

        public ShapeRectangle(ContainerBase CB)
        {
            Container = CB;
        }

        /// <summary>
        /// 拉框绘制的矩形，location 是屏幕坐标，存为物理坐标
        /// </summary>
        public ShapeRectangle(Point location, int width, int height)
        {
            PointF p = new PointF(location.X, location.Y);
            // Converted once so that the anchor follows the map afterwards.
            GlobleManager.shape_manager.Logic_to_Physics(ref p);
            ControlPoint = p;
            this.width = width;
            this.height = height;
        }

        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            // ControlPoint 是物理坐标，转成逻辑坐标后加上偏移就是矩形的左上角
            PointF p = new PointF(ControlPoint.X, ControlPoint.Y);
            GlobleManager.shape_manager.Physics_to_Logic(ref p);
            // Example: an anchor at screen (50, 80) with Offset (10, -30) and size 20 by 30 gives
            // the rectangle (60, 50, 20, 30). The fill is drawn before the outline so the border
            // stays visible.
            RectangleSource = new RectangleF(p.X + Offset.X, p.Y + Offset.Y, width, height);
            if (Filled)
            {
                Graphic.FillRectangle(new SolidBrush(BrushColor), RectangleSource);
            }
            Graphic.DrawRectangle(new Pen(PenColor, PenWidth), RectangleSource.X, RectangleSource.Y, RectangleSource.Width, RectangleSource.Height);
            base.Repaint(Graphic);
        }
    }
}
