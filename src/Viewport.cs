/*
 * Converts points between map coordinates, where Y grows north, and canvas pixels, where Y grows
 * down, using four fields: a physical center, a scale in pixels per unit, a rotation, and the
 * cached pixel center of the canvas inner rectangle. Each public change (fitting a range,
 * rotating, zooming, panning) edits one of these fields and then calls Update. Update re-reads the
 * canvas center and rebuilds the GDI+ matrix in transform_matrix. The point conversions calculate
 * the same transform directly from the fields rather than from the matrix, so they agree with it
 * only as of the last Update.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using Utilities.Transform;

namespace VELVEMEX
{
    /// <summary>
    /// 视见窗：地图（物理坐标，Y 向北增大）在画布内边框（逻辑坐标，像素，Y 向下增大）上显示的窗口。
    /// 由窗口中心（物理坐标）、比例（每个物理单位的像素数）和旋转角确定；画布内边框的中心对准窗口中心。
    /// ZoomOut 缩小视见窗，地图放大显示；ZoomIn 放大视见窗，地图缩小显示。
    /// </summary>
    [Serializable]
    public class Viewport
    {
        /// <summary> 每次缩放的倍数 </summary>
        private const double c_zoom_step = 1.2;
        /// <summary> 上下左右平移时移动画布内边框的十分之一 </summary>
        private const double c_translate_step = 0.1;
        /// <summary> 屏幕每英寸像素数，用于计算比例尺 </summary>
        private const double c_pixels_per_inch = 96;

        /// <summary>
        /// Its InnerRectangle is read again on each fit, pan step and Update, so the current canvas
        /// size is used at those moments.
        /// </summary>
        private Canvas canvas;
        /// <summary>
        /// Update replaces only the matrix inside this object, so a reference taken from the
        /// TransformMatrix property keeps seeing later changes.
        /// </summary>
        private TransformMatrix transform_matrix = new TransformMatrix();

        /// <summary> 窗口中心（物理坐标） </summary>
        private double center_x = 0;
        private double center_y = 0;
        /// <summary> 每个物理单位的像素数 </summary>
        private double scale = 1;
        /// <summary> 旋转角（弧度，屏幕上顺时针为正） </summary>
        private double rotate_radian = 0;
        /// <summary> 上次重算矩阵时画布内边框的中心（逻辑坐标） </summary>
        private double screen_center_x = 0;
        /// <summary>
        /// These cache the canvas center at the last Update. TranslateLogic and both conversions
        /// use them, so a resize has no effect until the next Update.
        /// </summary>
        private double screen_center_y = 0;

        /// <summary> 默认视见窗的范围，ResetScale 时重新放进画布 </summary>
        private double default_xmin = 0;
        /// <summary>
        /// These stay zero until DefaultViewport runs. A ResetScale before that gives a zero range,
        /// so both fit scales are MaxValue and the scale falls back to 1, centred on the origin.
        /// </summary>
        private double default_xmax = 0;
        private double default_ymin = 0;
        private double default_ymax = 0;

        public Viewport(Canvas canvas)
        {
            this.canvas = canvas;
            // The matrix is valid from construction: scale 1, no rotation, and the physical origin
            // at the canvas center with Y flipped.
            Update();
        }

        /// <summary>
        /// 物理坐标到逻辑坐标的转换矩阵
        /// </summary>
        public TransformMatrix TransformMatrix
        {
            get { return transform_matrix; }
        }

        /// <summary>
        /// 旋转角（弧度）
        /// </summary>
        public double RotateRadian
        {
            // Rotate adds to this value without wrapping it into any range.
            get { return rotate_radian; }
        }

        #region 默认视见窗
        /// <summary>
        /// 把物理范围整个居中放进画布内边框（保持纵横比例），旋转角不变
        /// </summary>
        public void DefaultViewport(double xmin, double xmax, double ymin, double ymax)
        {
            // The range is kept so that ResetScale can fit it again later.
            default_xmin = xmin;
            default_xmax = xmax;
            default_ymin = ymin;
            default_ymax = ymax;

            // Math.Abs on the extents means a range given with min greater than max still gets the
            // same center and scale.
            center_x = (xmin + xmax) / 2;
            center_y = (ymin + ymax) / 2;

            double width = Math.Abs(xmax - xmin);
            double height = Math.Abs(ymax - ymin);
            // A zero extent yields MaxValue, so the other axis decides. Example: an 800×600 inner
            // rectangle and a 1000×500 range give 0.8 and 1.2; the minimum, 0.8, fills the width
            // and uses 400 px of height.
            double scale_x = width > 0 ? Math.Abs(canvas.InnerRectangle.Width) / width : double.MaxValue;
            double scale_y = height > 0 ? Math.Abs(canvas.InnerRectangle.Height) / height : double.MaxValue;
            scale = Math.Min(scale_x, scale_y);
            //只有一个点（范围为0）时取1:1
            if (scale == double.MaxValue || scale <= 0)
            {
                scale = 1;
            }//endif

            Update();
        }

        /// <summary>
        /// 恢复默认视见窗：按画布当前的大小重新放入默认范围
        /// </summary>
        public void ResetScale()
        {
            // The stored range is refitted to the canvas's current inner rectangle, so this call
            // also handles resizes.
            DefaultViewport(default_xmin, default_xmax, default_ymin, default_ymax);
        }
        #endregion

        #region 比例尺
        /// <summary>
        /// 比例尺分母：屏幕上1米代表的物理长度（米）
        /// </summary>
        public int GetShapeScale()
        {
            // 96 px per inch divided by 0.0254 m per inch is about 3779.5 px per metre; dividing
            // by pixels per unit gives units per screen metre. Scale 1 gives 3780, and scale 0.5
            // gives 7559.
            return (int)Math.Round(c_pixels_per_inch / 0.0254 / scale);
        }
        #endregion

        #region 旋转
        /// <summary>
        /// 绕画布中心旋转（度，屏幕上顺时针为正）
        /// </summary>
        public void Rotate(float angle)
        {
            // The degrees are converted to radians and added to the current angle. The center
            // stays fixed, and Update keeps the center on the canvas center, so the map turns
            // about that point.
            rotate_radian += angle * Math.PI / 180;
            Update();
        }
        #endregion

        #region 缩放
        /// <summary>
        /// 放大视见窗：看到的物理范围变大，地图缩小显示，中心不动
        /// </summary>
        public void ZoomIn()
        {
            // Example: a scale of 1 becomes about 0.833, so 1.2 times as much range fits on the
            // canvas. ZoomOut undoes this, up to floating-point rounding.
            scale /= c_zoom_step;
            Update();
        }

        /// <summary>
        /// 缩小视见窗：看到的物理范围变小，地图放大显示，中心不动
        /// </summary>
        public void ZoomOut()
        {
            scale *= c_zoom_step;
            Update();
        }
        #endregion

        #region 平移
        /// <summary>
        /// 平移视见窗（物理坐标）
        /// </summary>
        public void Translate(double offsetX, double offsetY)
        {
            // The offsets are in physical units, so the point shown at the canvas center moves by
            // them and the map slides the opposite way on screen.
            center_x += offsetX;
            center_y += offsetY;
            Update();
        }

        /// <summary>
        /// 视见窗向屏幕上方移动
        /// </summary>
        public void TranslateUp()
        {
            // Negative Y is upward in pixels; with a 600 px inner height the step is 60 px. The
            // step goes through TranslateLogic, so it stays screen-up even when the map is
            // rotated.
            TranslateLogic(0, -canvas.InnerRectangle.Height * c_translate_step);
        }

        /// <summary>
        /// 视见窗向屏幕下方移动
        /// </summary>
        public void TranslateDown()
        {
            TranslateLogic(0, canvas.InnerRectangle.Height * c_translate_step);
        }

        /// <summary>
        /// 视见窗向屏幕左方移动
        /// </summary>
        public void TranslateLeft()
        {
            TranslateLogic(-canvas.InnerRectangle.Width * c_translate_step, 0);
        }

        /// <summary>
        /// 视见窗向屏幕右方移动
        /// </summary>
        public void TranslateRight()
        {
            TranslateLogic(canvas.InnerRectangle.Width * c_translate_step, 0);
        }

        /// <summary>
        /// 按屏幕上的位移（像素）平移视见窗
        /// </summary>
        private void TranslateLogic(double dx, double dy)
        {
            // The pixel point beside the cached canvas center is converted back to physical
            // coordinates and becomes the new center. Rotation and the Y flip are undone by the
            // conversion, so after Update that point sits at the canvas center.
            double x = screen_center_x + dx;
            double y = screen_center_y + dy;
            LogicToPhysics(ref x, ref y);
            center_x = x;
            center_y = y;
            Update();
        }
        #endregion

        #region 坐标变换
        /// <summary>
        /// 把物理坐标转换成逻辑坐标
        /// </summary>
        public void Physics_to_Logic(ref PointF physics_point)
        {
            // The conversion runs in double precision, and only the result is narrowed to float.
            double x = physics_point.X;
            double y = physics_point.Y;
            PhysicsToLogic(ref x, ref y);
            physics_point = new PointF((float)x, (float)y);
        }

        public void Physics_to_Logic(PointF[] physics_pointarray)
        {
            for (int i = 0; i < physics_pointarray.Length; i++)
            {
                // Passing the element by ref rewrites the array in place.
                Physics_to_Logic(ref physics_pointarray[i]);
            }
        }

        public void Physics_to_Logic(List<PointF> physics_pointlist)
        {
            for (int i = 0; i < physics_pointlist.Count; i++)
            {
                // The list indexer returns a copy of the struct, so the converted value must be
                // stored back into the list.
                PointF p = physics_pointlist[i];
                Physics_to_Logic(ref p);
                physics_pointlist[i] = p;
            }
        }

        /// <summary>
        /// 把逻辑坐标转换成物理坐标
        /// </summary>
        public void Logic_to_Physics(ref PointF logic_point)
        {
            double x = logic_point.X;
            double y = logic_point.Y;
            LogicToPhysics(ref x, ref y);
            logic_point = new PointF((float)x, (float)y);
        }

        public void Logic_to_Physics(PointF[] logic_pointarray)
        {
            for (int i = 0; i < logic_pointarray.Length; i++)
            {
                Logic_to_Physics(ref logic_pointarray[i]);
            }
        }

        public void Logic_to_Physics(List<PointF> logic_pointlist)
        {
            for (int i = 0; i < logic_pointlist.Count; i++)
            {
                // This is the same copy-and-store-back pattern as in the forward list overload.
                PointF p = logic_pointlist[i];
                Logic_to_Physics(ref p);
                logic_pointlist[i] = p;
            }
        }

        // 逻辑 = 画布中心 + 旋转(比例 * (物理 - 窗口中心))，Y 轴反向
        private void PhysicsToLogic(ref double x, ref double y)
        {
            // Example: scale 2, center (10,20), canvas center (400,300), no rotation. Physical
            // (15,20) gives u=10, v=0, so (410,300). Physical (10,25) gives v=-10, so (400,290),
            // which is north and therefore up.
            double u = scale * (x - center_x);
            double v = -scale * (y - center_y);
            double cos = Math.Cos(rotate_radian);
            double sin = Math.Sin(rotate_radian);
            x = screen_center_x + u * cos - v * sin;
            y = screen_center_y + u * sin + v * cos;
        }

        private void LogicToPhysics(ref double x, ref double y)
        {
            double dx = x - screen_center_x;
            double dy = y - screen_center_y;
            double cos = Math.Cos(rotate_radian);
            double sin = Math.Sin(rotate_radian);
            // This is the exact inverse of PhysicsToLogic: it removes the canvas offset, rotates
            // by minus the angle, divides by the scale and negates the Y term back.
            double u = dx * cos + dy * sin;
            double v = -dx * sin + dy * cos;
            x = center_x + u / scale;
            y = center_y - v / scale;
        }
        #endregion

        /// <summary>
        /// 按画布中心、窗口中心、比例和旋转角重算转换矩阵
        /// </summary>
        private void Update()
        {
            // The center is read here on each call, which is how a resized canvas gets picked up
            // on the next change.
            Utilities.Geometry.Point screen_center = canvas.InnerRectangle.CentralPoint;
            screen_center_x = screen_center.X;
            screen_center_y = screen_center.Y;
            // GDI+ prepends these calls by default, so they act on a point in reverse order. The
            // point is shifted by minus the center, scaled with Y negated, rotated in degrees,
            // then moved to the canvas center. This matches PhysicsToLogic, but in float.
            Matrix matrix = new Matrix();
            matrix.Translate((float)screen_center_x, (float)screen_center_y);
            matrix.Rotate((float)(rotate_radian * 180 / Math.PI));
            matrix.Scale((float)scale, (float)-scale);
            matrix.Translate((float)-center_x, (float)-center_y);
            transform_matrix.matrix = matrix;
        }
    }
}
