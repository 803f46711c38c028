/*
 * Mutable double-precision point with copy, in-place offset, value comparison and conversion to
 * GDI+ points. ToPointF narrows each coordinate to float, ToPoint rounds them, and ToPointFArray
 * converts a whole list in order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Utilities.Geometry
{
    /// <summary>
    /// 双精度点：物理坐标（地图单位）或逻辑坐标（屏幕像素）
    /// </summary>
    [Serializable]
    public class Point
    {
        private double x;
        private double y;

        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }

        public Point()
        {
        }

        public Point(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public Point Clone()
        {
            return new Point(x, y);
        }

        public void Offset(double dx, double dy)
        {
            x += dx;
            y += dy;
        }

        /// <summary>
        /// 按坐标值比较
        /// </summary>
        public bool Equals(Point point)
        {
            // This overload compares coordinates exactly and does not override object.Equals, so
            // == and collection lookups still compare references.
            return point != null && x == point.x && y == point.y;
        }

        public PointF ToPointF()
        {
            return new PointF((float)x, (float)y);
        }

        public System.Drawing.Point ToPoint()
        {
            // Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5 becomes 4.
            return new System.Drawing.Point((int)Math.Round(x), (int)Math.Round(y));
        }

        public static PointF[] ToPointFArray(List<Point> points)
        {
            PointF[] array = new PointF[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                array[i] = points[i].ToPointF();
            }
            return array;
        }
    }
}
