/*
 * Polyline geometry on lists of double points: bounding box, Catmull-Rom smoothing, segment
 * hit-testing and positions measured along the line. Length sums segment lengths and PointAtLength
 * walks the segments to a given distance from the start; LinesOfDefiniteProportionalDivisionPoint
 * and GetEquidistancePoint both reduce to these two. SelectLines and GetLineSegmentIndex rely on
 * PointToSegmentDistance. select_min_dis is a public static field, so changing it affects every
 * caller.
 */
using System;
using System.Collections.Generic;

namespace Utilities.Geometry
{
    /// <summary>
    /// 折线运算（点序列，闭合时末点与首点相连）
    /// </summary>
    public static class Lines
    {
        /// <summary>
        /// 选中折线的最大距离
        /// </summary>
        public static double select_min_dis = 10;

        /// <summary>
        /// 光滑曲线上相邻两个控制点之间插入的点数
        /// </summary>
        private const int c_smoothing_steps = 10;

        /// <summary>
        /// 外接矩形，无点时为 null
        /// </summary>
        public static Rectangle ToBorderRectangle(List<Point> points)
        {
            if (points == null || points.Count == 0)
            {
                return null;
            }
            // Starting from the first point keeps the box valid for a single point, which gives a
            // zero-size rectangle.
            double left = points[0].X;
            double top = points[0].Y;
            double right = points[0].X;
            double bottom = points[0].Y;
            foreach (Point p in points)
            {
                left = Math.Min(left, p.X);
                top = Math.Min(top, p.Y);
                right = Math.Max(right, p.X);
                bottom = Math.Max(bottom, p.Y);
            }
            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        /// <summary>
        /// 经过各控制点的光滑曲线（Catmull-Rom 样条），控制点不足三个时返回原点的副本
        /// </summary>
        public static List<Point> InterpolationSmoothingCurve(List<Point> points, bool closed)
        {
            List<Point> curve = new List<Point>();
            int count = points.Count;
            // With fewer than three points no spline is built, and copies are returned so the
            // result shares no Point objects with the input.
            if (count < 3)
            {
                foreach (Point p in points)
                {
                    curve.Add(p.Clone());
                }
                return curve;
            }

            // A closed curve has one extra segment from the last point back to the first. Each
            // segment adds c_smoothing_steps points starting at its p1, so 4 open points give 3 ×
            // 10 + 1 = 31 points.
            int segments = closed ? count : count - 1;
            for (int i = 0; i < segments; i++)
            {
                Point p0 = GetCurvePoint(points, i - 1, closed);
                Point p1 = points[i];
                Point p2 = points[(i + 1) % count];
                Point p3 = GetCurvePoint(points, i + 2, closed);
                for (int j = 0; j < c_smoothing_steps; j++)
                {
                    // t runs 0, 0.1, ..., 0.9; t = 1 is left out because it equals the next
                    // segment's start.
                    double t = (double)j / c_smoothing_steps;
                    double t2 = t * t;
                    double t3 = t2 * t;
                    double x = 0.5 * (2 * p1.X + (p2.X - p0.X) * t + (2 * p0.X - 5 * p1.X + 4 * p2.X - p3.X) * t2 + (3 * p1.X - p0.X - 3 * p2.X + p3.X) * t3);
                    double y = 0.5 * (2 * p1.Y + (p2.Y - p0.Y) * t + (2 * p0.Y - 5 * p1.Y + 4 * p2.Y - p3.Y) * t2 + (3 * p1.Y - p0.Y - 3 * p2.Y + p3.Y) * t3);
                    curve.Add(new Point(x, y));
                }
            }
            // The end point is appended once; for a closed curve it repeats the first point so the
            // outline closes.
            curve.Add(closed ? points[0].Clone() : points[count - 1].Clone());
            return curve;
        }

        /// <summary>
        /// 样条端点外的辅助点：闭合时取环上的点，不闭合时取端点本身
        /// </summary>
        private static Point GetCurvePoint(List<Point> points, int index, bool closed)
        {
            int count = points.Count;
            if (closed)
            {
                // Adding count before the modulo maps index -1 to the last point, and index count
                // + 1 to point 1.
                return points[(index + count) % count];
            }
            // Clamping repeats an end point, e.g. index -1 gives point 0.
            return points[Math.Max(0, Math.Min(count - 1, index))];
        }

        /// <summary>
        /// 选中的线段序号（线段 i 为第 i 点到第 i+1 点，闭合时末段序号为 Count-1），
        /// 距离都不小于 select_min_dis 时为 -1
        /// </summary>
        public static int SelectLines(Point point, List<Point> points, bool closed)
        {
            // A closed polyline with only two points gets no returning segment, since it would
            // duplicate the first one.
            int segments = (closed && points.Count > 2) ? points.Count : points.Count - 1;
            for (int i = 0; i < segments; i++)
            {
                // The first segment within the threshold wins, not the closest one.
                if (PointToSegmentDistance(point, points[i], points[(i + 1) % points.Count]) < select_min_dis)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 折线上离点最近的线段序号
        /// </summary>
        public static int GetLineSegmentIndex(Point point, List<Point> points)
        {
            int index = 0;
            double min = double.MaxValue;
            // With fewer than two points the loop does not run and index 0 is returned.
            for (int i = 0; i < points.Count - 1; i++)
            {
                double d = PointToSegmentDistance(point, points[i], points[i + 1]);
                if (d < min)
                {
                    min = d;
                    index = i;
                }
            }
            return index;
        }

        /// <summary>
        /// 从起点沿折线走过总长度的 proportion（0..1）处的点
        /// </summary>
        public static Point LinesOfDefiniteProportionalDivisionPoint(List<Point> points, double proportion)
        {
            return PointAtLength(points, Length(points) * proportion);
        }

        /// <summary>
        /// 沿折线与 point 相距 distance 的点：direction 为 0 向终点方向，为 1 向起点方向；超出折线时为 null
        /// </summary>
        public static Point GetEquidistancePoint(Point point, List<Point> points, double distance, int direction)
        {
            int index = GetLineSegmentIndex(point, points);
            double length = 0;
            for (int i = 0; i < index; i++)
            {
                length += TwoPointDistance(points[i], points[i + 1]);
            }
            // The distance from the segment's start to point equals the length along the line only
            // when point lies on that segment.
            length += TwoPointDistance(points[index], point);

            length += (direction == 0) ? distance : -distance;
            // Targets before the start or past the end give null instead of being clamped.
            if (length < 0 || length > Length(points))
            {
                return null;
            }
            return PointAtLength(points, length);
        }

        /// <summary>
        /// 过 point、与线段 start->end 方向成 angle 度（逆时针为正）、长 length 的线段的另一端点
        /// </summary>
        public static Point GetNormalVectorPoint(Point point, Point start, Point end, double angle, double length)
        {
            double d = TwoPointDistance(start, end);
            // start and end must differ; otherwise d is 0 and the direction becomes NaN.
            double ux = (end.X - start.X) / d;
            double uy = (end.Y - start.Y) / d;
            double a = angle * Math.PI / 180;
            // The unit direction is rotated by angle: for start (0,0), end (1,0), angle 90 and
            // length 2, the result is point + (0, 2).
            double vx = ux * Math.Cos(a) - uy * Math.Sin(a);
            double vy = ux * Math.Sin(a) + uy * Math.Cos(a);
            return new Point(point.X + vx * length, point.Y + vy * length);
        }

        public static double TwoPointDistance(Point p1, Point p2)
        {
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        private static double Length(List<Point> points)
        {
            double length = 0;
            for (int i = 0; i < points.Count - 1; i++)
            {
                length += TwoPointDistance(points[i], points[i + 1]);
            }
            return length;
        }

        private static Point PointAtLength(List<Point> points, double length)
        {
            for (int i = 0; i < points.Count - 1; i++)
            {
                double d = TwoPointDistance(points[i], points[i + 1]);
                // Requiring d > 0 skips zero-length segments, so t never divides by zero; a length
                // past the total falls through to a copy of the last point.
                if (length <= d && d > 0)
                {
                    double t = length / d;
                    return new Point(points[i].X + (points[i + 1].X - points[i].X) * t, points[i].Y + (points[i + 1].Y - points[i].Y) * t);
                }
                length -= d;
            }
            return points[points.Count - 1].Clone();
        }

        private static double PointToSegmentDistance(Point point, Point start, Point end)
        {
            double dx = end.X - start.X;
            double dy = end.Y - start.Y;
            double len2 = dx * dx + dy * dy;
            double t = 0;
            if (len2 > 0)
            {
                // t is the projection of point onto the segment as a fraction of its length,
                // clamped to 0..1 so points beyond either end measure to the nearer endpoint; a
                // zero-length segment keeps t = 0 and measures to start.
                t = ((point.X - start.X) * dx + (point.Y - start.Y) * dy) / len2;
                t = Math.Max(0, Math.Min(1, t));
            }
            return TwoPointDistance(point, new Point(start.X + dx * t, start.Y + dy * t));
        }
    }
}
