/*
 * Holds a GDI+ affine matrix mapping map coordinates to screen pixels and applies it, or its
 * inverse, to points and rectangles in place. The Geometry overloads compute in double from the
 * matrix elements, while the PointF[] overload hands the work to Matrix.TransformPoints. The
 * matrix is not serialised, so after deserialisation it is null and must be assigned before any
 * conversion or scale query.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Utilities.Transform
{
    /// <summary>
    /// 坐标转换矩阵：物理坐标（地图单位）到逻辑坐标（屏幕像素）及其逆变换。
    /// 各转换方法就地修改传入的点或矩形。
    /// </summary>
    [Serializable]
    public class TransformMatrix
    {
        /// <summary>
        /// 物理坐标 -> 逻辑坐标的矩阵，可直接用作 Graphics.Transform、Region.Transform（不保存，视见窗重算）
        /// </summary>
        [NonSerialized]
        public Matrix matrix;

        public TransformMatrix()
            : this(new Matrix())
        {
        }

        public TransformMatrix(Matrix matrix)
        {
            this.matrix = matrix;
        }

        /// <summary>
        /// X 方向每个地图单位的像素数
        /// </summary>
        public double ScaleX
        {
            get
            {
                float[] m = matrix.Elements;
                // Elements is [m11, m12, m21, m22, dx, dy]; ScaleX is the length of the mapped
                // unit X vector, so rotation leaves it unchanged: scale 2 turned 90° gives m11=0,
                // m12=2, hence 2.
                return Math.Sqrt(m[0] * m[0] + m[1] * m[1]);
            }
        }

        /// <summary>
        /// Y 方向每个地图单位的像素数
        /// </summary>
        public double ScaleY
        {
            get
            {
                float[] m = matrix.Elements;
                return Math.Sqrt(m[2] * m[2] + m[3] * m[3]);
            }
        }

        /// <summary>
        /// 每个像素的地图单位数
        /// </summary>
        public double resolution
        {
            // Derived from ScaleX only; a zero X scale gives positive infinity rather than an
            // exception, because the division is in double.
            get { return 1 / ScaleX; }
        }

        public bool IsIdentity
        {
            get { return matrix.IsIdentity; }
        }

        #region 物理坐标 -> 逻辑坐标

        public void Physics_to_Logic(Geometry.Point point)
        {
            float[] m = matrix.Elements;
            // Row-vector convention: x' = m11·x + m21·y + dx, y' = m12·x + m22·y + dy.
            double x = m[0] * point.X + m[2] * point.Y + m[4];
            double y = m[1] * point.X + m[3] * point.Y + m[5];
            point.X = x;
            point.Y = y;
        }

        public void Physics_to_Logic(PointF[] points)
        {
            if (points.Length > 0)
                matrix.TransformPoints(points);
        }

        public void Physics_to_Logic(Geometry.Rectangle rect)
        {
            // Only the two opposite corners are mapped, so under rotation the result is the
            // rectangle spanned by their images, not the bounds of all four corners.
            Geometry.Point p1 = rect.LeftTop;
            Geometry.Point p2 = rect.RightBottom;
            Physics_to_Logic(p1);
            Physics_to_Logic(p2);
            SetDiagonal(rect, p1, p2);
        }

        public void TransformPoint(Geometry.Point point)
        {
            Physics_to_Logic(point);
        }

        public void TransformRectangle(Geometry.Rectangle rect)
        {
            Physics_to_Logic(rect);
        }

        #endregion

        #region 逻辑坐标 -> 物理坐标

        public void Logic_to_Physics(Geometry.Point point)
        {
            float[] m = matrix.Elements;
            // The inverse uses the 2×2 determinant in double; with m=[2,0,0,2,10,20], logic
            // (30,40) gives x=20, y=20, det=4, so physics (10,10). A singular matrix (det 0)
            // yields infinity or NaN.
            double det = (double)m[0] * m[3] - (double)m[1] * m[2];
            double x = point.X - m[4];
            double y = point.Y - m[5];
            point.X = (m[3] * x - m[2] * y) / det;
            point.Y = (m[0] * y - m[1] * x) / det;
        }

        public void Logic_to_Physics(Geometry.Point[] points)
        {
            foreach (Geometry.Point point in points)
            {
                Logic_to_Physics(point);
            }
        }

        public void Logic_to_Physics(Geometry.Rectangle rect)
        {
            Geometry.Point p1 = rect.LeftTop;
            Geometry.Point p2 = rect.RightBottom;
            Logic_to_Physics(p1);
            Logic_to_Physics(p2);
            SetDiagonal(rect, p1, p2);
        }

        #endregion

        /// <summary>
        /// Copies the fields into rect because the caller's rectangle is changed in place rather
        /// than replaced.
        /// </summary>
        private static void SetDiagonal(Geometry.Rectangle rect, Geometry.Point p1, Geometry.Point p2)
        {
            Geometry.Rectangle r = Geometry.Rectangle.FromDiagonalPoint(p1, p2);
            rect.X = r.X;
            rect.Y = r.Y;
            rect.Width = r.Width;
            rect.Height = r.Height;
        }
    }
}
