/*
 * Double-precision rectangle stored as a corner plus signed width and height, with factories,
 * in-place normalization and inflation, point mapping between rectangles and GDI+ conversions.
 * Left and Top are simply x and y, so until Normalize runs, Right and Bottom may be smaller than
 * them. Contains copes with either sign; the corner and edge properties return the stored values
 * as they are.
 */
using System;
using System.Collections.Generic;

namespace Utilities.Geometry
{
    /// <summary>
    /// 双精度矩形：X、Y 为左上角（Y 取较小值为 Top），Width、Height 可为负，Normalize 后为正
    /// </summary>
    [Serializable]
    public class Rectangle
    {
        private double x;
        private double y;
        private double width;
        private double height;

        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }
        public double Width { get { return width; } set { width = value; } }
        public double Height { get { return height; } set { height = value; } }

        public double Left { get { return x; } }
        public double Top { get { return y; } }
        public double Right { get { return x + width; } }
        public double Bottom { get { return y + height; } }

        public Point LeftTop { get { return new Point(Left, Top); } }
        public Point RightTop { get { return new Point(Right, Top); } }
        public Point LeftBottom { get { return new Point(Left, Bottom); } }
        public Point RightBottom { get { return new Point(Right, Bottom); } }
        /// <summary>
        /// The centre is correct for negative sizes too, since x + width / 2 is the midpoint either
        /// way.
        /// </summary>
        public Point CentralPoint { get { return new Point(x + width / 2, y + height / 2); } }

        /// <summary>
        /// Only zero width and zero height together count as empty; a 0 × 5 rectangle is not empty.
        /// </summary>
        public bool IsEmpty { get { return width == 0 && height == 0; } }

        public Rectangle()
        {
        }

        /// <summary>
        /// Width and height start at zero, so a rectangle built from a location alone is empty.
        /// </summary>
        public Rectangle(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public Rectangle(Point location)
            : this(location.X, location.Y)
        {
        }

        public Rectangle(double x, double y, double width, double height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Rectangle(Point location, double width, double height)
            : this(location.X, location.Y, width, height)
        {
        }

        public Rectangle(System.Drawing.Rectangle rect)
            : this(rect.X, rect.Y, rect.Width, rect.Height)
        {
        }

        public static Rectangle FromCentralPoint(Point central_point, double half_width, double half_height)
        {
            return FromCentralPoint(central_point.X, central_point.Y, half_width, half_height);
        }

        public static Rectangle FromCentralPoint(double x, double y, double half_width, double half_height)
        {
            // For centre (10, 20) with half sizes 3 and 4 this gives x 7, y 16, width 6, height 8.
            return new Rectangle(x - half_width, y - half_height, half_width * 2, half_height * 2);
        }

        public static Rectangle FromLTRB(double left, double top, double right, double bottom)
        {
            // No ordering is enforced; left greater than right yields a negative width.
            return new Rectangle(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// 由两个对角点得到矩形（已规范化）
        /// </summary>
        public static Rectangle FromDiagonalPoint(Point p1, Point p2)
        {
            return FromLTRB(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Max(p1.X, p2.X), Math.Max(p1.Y, p2.Y));
        }

        /// <summary>
        /// 把点从旧矩形按比例映射到新矩形（就地修改）
        /// </summary>
        public static void RectangleTransform(List<Point> points, Rectangle old_rect, Rectangle new_rect)
        {
            foreach (Point p in points)
            {
                // Each point becomes a fraction of the old rectangle and is placed at the same
                // fraction of the new one: with old x 0, width 10 and new x 100, width 50, x 4
                // maps to 120. A zero old width or height puts every point at the new rectangle's
                // x or y.
                double fx = (old_rect.width == 0) ? 0 : (p.X - old_rect.x) / old_rect.width;
                double fy = (old_rect.height == 0) ? 0 : (p.Y - old_rect.y) / old_rect.height;
                p.X = new_rect.x + fx * new_rect.width;
                p.Y = new_rect.y + fy * new_rect.height;
            }
        }

        /// <summary>
        /// 使 Width、Height 为正
        /// </summary>
        public void Normalize()
        {
            // For x 10 and width -4, x becomes 6 and width 4, so the covered span 6..10 is
            // unchanged.
            if (width < 0)
            {
                x += width;
                width = -width;
            }
            if (height < 0)
            {
                y += height;
                height = -height;
            }
        }

        /// <summary>
        /// 四边各向外扩 dx、dy
        /// </summary>
        public void Inflate(double dx, double dy)
        {
            // A negative dx or dy shrinks the rectangle on both sides.
            x -= dx;
            y -= dy;
            width += 2 * dx;
            height += 2 * dy;
        }

        public bool Contains(Point point)
        {
            // Taking Min and Max of the edges makes the test work without normalizing; points on
            // the edges count as inside.
            return point.X >= Math.Min(Left, Right) && point.X <= Math.Max(Left, Right)
                && point.Y >= Math.Min(Top, Bottom) && point.Y <= Math.Max(Top, Bottom);
        }

        public Rectangle Clone()
        {
            return new Rectangle(x, y, width, height);
        }

        public bool Equals(Rectangle rect)
        {
            return rect != null && x == rect.x && y == rect.y && width == rect.width && height == rect.height;
        }

        public System.Drawing.Rectangle ToRectangle()
        {
            // Each value is rounded on its own, so the integer right edge can differ by one from
            // the rounded double right edge.
            return new System.Drawing.Rectangle((int)Math.Round(x), (int)Math.Round(y), (int)Math.Round(width), (int)Math.Round(height));
        }

        public System.Drawing.RectangleF ToRectangleF()
        {
            return new System.Drawing.RectangleF((float)x, (float)y, (float)width, (float)height);
        }
    }
}
