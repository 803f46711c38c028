/*
 * Keeps a map-to-screen affine matrix and the visible map rectangle in step with a centre point
 * and a pixels-per-map-unit scale. DefaultViewport, Translate, ZoomIn and ZoomOut each change
 * centre or scale and then call Update, which reads the canvas inner rectangle again each time.
 */
using System;
using System.Drawing.Drawing2D;
using Utilities.Transform;
using Rectangle = Utilities.Geometry.Rectangle;
using Point = Utilities.Geometry.Point;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// 可视区：把地图坐标（上北下南，Y向上增大）映射到画布内边框（屏幕像素，Y向下增大）。
    /// 由中心点和比例（每个地图单位的像素数）确定，平移、缩放或画布大小改变后重算矩阵。
    /// </summary>
    public class Viewport
    {
        /// <summary>
        /// 每次缩放的倍数
        /// </summary>
        private const double c_zoom_step = 1.2;

        private ShapeManager shape_manager;
        /// <summary>
        /// 可视区中心（地图坐标）
        /// </summary>
        private Point center = new Point();
        /// <summary>
        /// 每个地图单位的像素数
        /// </summary>
        private double scale = 1.0;
        private TransformMatrix transform_matrix = new TransformMatrix();
        /// <summary>
        /// 画布内边框对应的地图范围，Top 为上边（北）的坐标
        /// </summary>
        private Rectangle source_viewport_rect = new Rectangle();

        public Viewport(ShapeManager shape_manager)
        {
            this.shape_manager = shape_manager;
        }

        /// <summary>
        /// 地图坐标到屏幕坐标的转换矩阵
        /// </summary>
        public TransformMatrix TransformMatrix
        {
            get { return transform_matrix; }
        }

        /// <summary>
        /// 当前可视的地图范围：Left/Right 为左右边，Top 为上边（北），Bottom 为下边（南）
        /// </summary>
        public Rectangle SourceViewportRect
        {
            // Returns a copy so callers cannot change the stored range.
            get { return source_viewport_rect.Clone(); }
        }

        /// <summary>
        /// 默认可视区：整个范围居中放进画布内边框
        /// </summary>
        public void DefaultViewport(double left, double right, double top, double bottom)
        {
            center = new Point((left + right) / 2, (top + bottom) / 2);

            Rectangle inner = shape_manager.Canvas.InnerRectangle;
            double width = Math.Abs(right - left);
            double height = Math.Abs(bottom - top);
            // 只有一个点（范围为0）时保持1:1
            double scale_x = width > 0 ? Math.Abs(inner.Width) / width : double.MaxValue;
            double scale_y = height > 0 ? Math.Abs(inner.Height) / height : double.MaxValue;
            scale = Math.Min(scale_x, scale_y);
            if (scale == double.MaxValue || scale <= 0)
            {
                scale = 1.0;
            }
            Update();
        }

        /// <summary>
        /// 平移可视区（地图单位）
        /// </summary>
        public void Translate(double dx, double dy)
        {
            center.Offset(dx, dy);
            Update();
        }

        public void ZoomIn()
        {
            // Zooming keeps the centre fixed; scale 1 becomes 1.2, then 1.44, and ZoomOut divides
            // back.
            scale *= c_zoom_step;
            Update();
        }

        public void ZoomOut()
        {
            scale /= c_zoom_step;
            Update();
        }

        /// <summary>
        /// 按当前画布内边框、中心和比例重算矩阵与可视范围
        /// </summary>
        private void Update()
        {
            Rectangle inner = shape_manager.Canvas.InnerRectangle;
            // Example: centre (100, 50), scale 2 and screen centre (200, 150) map the map point
            // (110, 60) to screen (220, 130); Y is negated so north is up.
            Point screen_center = inner.CentralPoint;

            // x' = scale * (x - cx) + sx,  y' = -scale * (y - cy) + sy
            transform_matrix.matrix = new Matrix((float)scale, 0f, 0f, (float)-scale,
                (float)(screen_center.X - scale * center.X), (float)(screen_center.Y + scale * center.Y));

            // Half the inner size in pixels divided by scale gives half the visible range in map
            // units; Top gets the larger Y because map Y grows northward.
            double half_width = inner.Width / 2 / scale;
            double half_height = inner.Height / 2 / scale;
            source_viewport_rect = Rectangle.FromLTRB(center.X - half_width, center.Y + half_height,
                center.X + half_width, center.Y - half_height);
        }
    }
}
