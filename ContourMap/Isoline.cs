/*
 * Traces one contour level over a gridded surface with marching squares and keeps the result for
 * drawing and for placing labels. Trace visits every grid cell once. For each cell it classifies
 * the four corners against the level, caches one crossing point per shared grid edge, records
 * which edges are joined inside the cell, and emits polygons for the part at or above the level.
 * The joins form a graph in which each edge has at most two neighbours, and Walk follows it into
 * ordered point lists. NearestPoint and AddNotes treat those lists as polylines, closing the loop
 * for closed ones.
 */
using System;
using System.Collections.Generic;

namespace ContourMap
{
    /// <summary>
    /// 子等值线上的一个点
    /// </summary>
    [Serializable]
    public class IsolinePoint
    {
        public Utilities.Geometry.Point point;

        public IsolinePoint(double x, double y)
        {
            point = new Utilities.Geometry.Point(x, y);
        }
    }

    /// <summary>
    /// 子等值线：一条连续的等值线段，开口（止于网格边缘）或闭合
    /// </summary>
    [Serializable]
    public class SubIsoline : List<IsolinePoint>
    {
        /// <summary>
        /// Set by Walk: true for lines found after all open ends are used up. Their last point
        /// joins back to the first but is not stored twice.
        /// </summary>
        public bool IsClosed;
    }

    /// <summary>
    /// 一个高程级别的等值线：由行进方格法追踪出的子等值线、
    /// 高程不低于该级别的填充区域、画笔、填充色及标注
    /// </summary>
    [Serializable]
    public class Isoline
    {
        /// <summary>
        /// The level value; it also serves as the key under which Isolines stores this object and
        /// as the label text.
        /// </summary>
        internal double elevation;

        internal Utilities.Drawing.Pen pen;

        /// <summary>
        /// 填充色（从本级别到上一级别之间的色带）
        /// </summary>
        public Utilities.Drawing.Brush brush;

        /// <summary>
        /// Filled only by Trace through AddSubIsoline, so it holds no line with fewer than two
        /// points.
        /// </summary>
        private List<SubIsoline> sub_isolines = new List<SubIsoline>();

        /// <summary>
        /// 高程不低于本级别的区域，每个多边形为 x0,y0,x1,y1,...（逆时针）
        /// </summary>
        internal List<double[]> fill_polygons = new List<double[]>();

        /// <summary>
        /// 标注位置（物理坐标）
        /// </summary>
        internal List<Utilities.Geometry.Point> notes = new List<Utilities.Geometry.Point>();

        internal Isoline(double elevation)
        {
            this.elevation = elevation;
        }

        public int GetSubIsolineCount()
        {
            return sub_isolines.Count;
        }

        public SubIsoline GetSubIsoline(int index)
        {
            return sub_isolines[index];
        }

        /// <summary>
        /// 行进方格法追踪等值线，并生成高程不低于本级别的填充多边形
        /// </summary>
        internal void Trace(GriddingGeometrization grid)
        {
            // Retracing replaces all earlier output, including labels placed by the user.
            sub_isolines.Clear();
            fill_polygons.Clear();
            notes.Clear();

            // crossings maps a grid edge key to its one interpolated point, shared by the two
            // cells beside that edge so that neighbouring segments meet exactly. links maps an
            // edge key to the edge keys joined to it.
            Dictionary<long, double[]> crossings = new Dictionary<long, double[]>();
            Dictionary<long, List<long>> links = new Dictionary<long, List<long>>();

            double[] corner_x = new double[4];
            double[] corner_y = new double[4];
            double[] corner_z = new double[4];
            long[] edge_keys = new long[4];
            double[][] edge_points = new double[4][];

            for (int r = 0; r < grid.rows; r++)
            {
                // First column of the current streak of fully-above cells in this row, or -1 when
                // there is no streak.
                int run_start = -1;
                // c runs one past the last cell so that a streak reaching the right border is
                // flushed; that extra step leaves code at -1.
                for (int c = 0; c <= grid.columns; c++)
                {
                    int code = -1;
                    if (c < grid.columns)
                    {
                        // 角点顺序：左下、右下、右上、左上；边 k 连接角点 k 和 k+1：下、右、上、左
                        corner_z[0] = grid.z[r, c];
                        corner_z[1] = grid.z[r, c + 1];
                        corner_z[2] = grid.z[r + 1, c + 1];
                        corner_z[3] = grid.z[r + 1, c];
                        // Any NaN corner makes the sum NaN and leaves code at -1, so the cell gets
                        // no lines and no fill.
                        if (!double.IsNaN(corner_z[0] + corner_z[1] + corner_z[2] + corner_z[3]))
                        {
                            code = 0;
                            for (int k = 0; k < 4; k++)
                            {
                                // Bit k means corner k is at or above the level. For example, only
                                // bottom-left and top-right above gives 1 | 4 = 5.
                                if (corner_z[k] >= elevation)
                                    code |= 1 << k;
                            }
                        }
                    }

                    // 整格在上方的连续格子合并成一个矩形
                    if (code == 15)
                    {
                        if (run_start < 0)
                            run_start = c;
                        continue;
                    }
                    // Any cell that is not full, including a no-data cell, ends the streak. The
                    // rectangle spans columns run_start to c over this one row.
                    if (run_start >= 0)
                    {
                        double x0 = grid.XMin + run_start * grid.dx, x1 = grid.XMin + c * grid.dx;
                        double y0 = grid.YMin + r * grid.dy, y1 = grid.YMin + (r + 1) * grid.dy;
                        fill_polygons.Add(new double[] { x0, y0, x1, y0, x1, y1, x0, y1 });
                        run_start = -1;
                    }
                    // Code 0 means all corners are below and -1 means no data; neither produces
                    // lines or fill.
                    if (code <= 0)
                        continue;

                    corner_x[0] = corner_x[3] = grid.XMin + c * grid.dx;
                    corner_x[1] = corner_x[2] = grid.XMin + (c + 1) * grid.dx;
                    corner_y[0] = corner_y[1] = grid.YMin + r * grid.dy;
                    corner_y[2] = corner_y[3] = grid.YMin + (r + 1) * grid.dy;
                    // Each key names the grid edge itself, so this cell's bottom edge is the top
                    // edge of the cell below and its left edge is the right edge of the cell to
                    // the left.
                    edge_keys[0] = EdgeKey(grid, r, c, 0);
                    edge_keys[1] = EdgeKey(grid, r, c + 1, 1);
                    edge_keys[2] = EdgeKey(grid, r + 1, c, 0);
                    edge_keys[3] = EdgeKey(grid, r, c, 1);

                    List<double> polygon = new List<double>(12);
                    // Going round the corners counter-clockwise and inserting a crossing between
                    // each above and below corner yields the above-level part of the cell as an
                    // ordered polygon.
                    for (int k = 0; k < 4; k++)
                    {
                        int k1 = (k + 1) % 4;
                        bool above = (code & (1 << k)) != 0;
                        bool above1 = (code & (1 << k1)) != 0;
                        if (above)
                        {
                            polygon.Add(corner_x[k]);
                            polygon.Add(corner_y[k]);
                        }
                        edge_points[k] = null;
                        if (above != above1)
                        {
                            double[] p;
                            // Reuses the point if the neighbouring cell on this edge already
                            // computed it.
                            if (!crossings.TryGetValue(edge_keys[k], out p))
                            {
                                // above differs from above1, so the two corner values differ and
                                // the divisor is not zero. For example, corners 10 and 20 at level
                                // 15 give t = 0.5, the edge midpoint. A corner exactly at the
                                // level makes the crossing land on that corner.
                                double t = (elevation - corner_z[k]) / (corner_z[k1] - corner_z[k]);
                                p = new double[] { corner_x[k] + t * (corner_x[k1] - corner_x[k]), corner_y[k] + t * (corner_y[k1] - corner_y[k]) };
                                crossings.Add(edge_keys[k], p);
                            }
                            edge_points[k] = p;
                            polygon.Add(p[0]);
                            polygon.Add(p[1]);
                        }
                    }

                    // Codes 5 and 10 have opposite corners above, so all four edges carry
                    // crossings and the pairing is ambiguous.
                    if (code == 5 || code == 10)
                    {
                        // 鞍点：按格子中心值判断两条线段的连接方式
                        bool center_above = (corner_z[0] + corner_z[1] + corner_z[2] + corner_z[3]) / 4 >= elevation;
                        // With the centre above, the below corners are cut off. For code 5 that
                        // joins bottom with right around corner 1 and top with left around corner
                        // 3. Otherwise the above corners are cut off instead.
                        if ((code == 5) == center_above)
                        {
                            Link(links, edge_keys[0], edge_keys[1]);
                            Link(links, edge_keys[2], edge_keys[3]);
                        }
                        else
                        {
                            Link(links, edge_keys[3], edge_keys[0]);
                            Link(links, edge_keys[1], edge_keys[2]);
                        }
                        if (!center_above)
                        {
                            // 中心在下方时上方区域是两个互不相连的三角形
                            int k = code == 5 ? 0 : 1;
                            int k2 = k + 2;
                            fill_polygons.Add(new double[] { corner_x[k], corner_y[k], edge_points[k][0], edge_points[k][1], edge_points[(k + 3) % 4][0], edge_points[(k + 3) % 4][1] });
                            fill_polygons.Add(new double[] { corner_x[k2], corner_y[k2], edge_points[k2][0], edge_points[k2][1], edge_points[k + 1][0], edge_points[k + 1][1] });
                            continue;
                        }
                    }
                    else
                    {
                        // Outside the saddle codes a cell has 0 or 2 crossing edges. Going round
                        // the corners, the above/below state changes an even number of times, and
                        // four changes occur only for codes 5 and 10, so this makes at most one
                        // link.
                        int first = -1;
                        for (int k = 0; k < 4; k++)
                        {
                            if (edge_points[k] != null)
                            {
                                if (first < 0)
                                    first = k;
                                else
                                    Link(links, edge_keys[first], edge_keys[k]);
                            }
                        }
                    }
                    fill_polygons.Add(polygon.ToArray());
                }
            }

            // 先从端点（度为 1 的边）追踪开口线，剩下的都是闭合线
            HashSet<long> used = new HashSet<long>();
            foreach (KeyValuePair<long, List<long>> link in links)
            {
                if (link.Value.Count == 1 && !used.Contains(link.Key))
                    AddSubIsoline(Walk(link.Key, links, crossings, used, false));
            }
            // The nodes left unused lie on cycles, so any of them can start a closed walk.
            foreach (KeyValuePair<long, List<long>> link in links)
            {
                if (!used.Contains(link.Key))
                    AddSubIsoline(Walk(link.Key, links, crossings, used, true));
            }
        }

        /// <summary>
        /// 级别恰等于某网格点值时会追踪出缩成一点的线，不保留
        /// </summary>
        private void AddSubIsoline(SubIsoline sub_isoline)
        {
            // A level equal to a grid value can make crossings coincide, and Walk drops repeated
            // points, which can leave a single point.
            if (sub_isoline.Count > 1)
                sub_isolines.Add(sub_isoline);
        }

        private static SubIsoline Walk(long start, Dictionary<long, List<long>> links, Dictionary<long, double[]> crossings, HashSet<long> used, bool closed)
        {
            SubIsoline sub_isoline = new SubIsoline();
            sub_isoline.IsClosed = closed;
            long current = start;
            while (true)
            {
                // Marking the node before moving on stops a closed walk from re-entering its
                // start.
                used.Add(current);
                double[] p = crossings[current];
                IsolinePoint last = sub_isoline.Count > 0 ? sub_isoline[sub_isoline.Count - 1] : null;
                // Consecutive equal points arise when the crossings of two edges sit on the same
                // corner.
                if (last == null || last.point.X != p[0] || last.point.Y != p[1])
                    sub_isoline.Add(new IsolinePoint(p[0], p[1]));

                long next = -1;
                // Each node has at most two neighbours, so taking the first unused one follows the
                // line. When no neighbour is unused, the walk ends.
                foreach (long neighbour in links[current])
                {
                    if (!used.Contains(neighbour))
                    {
                        next = neighbour;
                        break;
                    }
                }
                if (next < 0)
                    break;
                current = next;
            }
            return sub_isoline;
        }

        /// <summary>
        /// 网格边编号：水平边 (r,c)-(r,c+1) 为偶数，竖直边 (r,c)-(r+1,c) 为奇数
        /// </summary>
        private static long EdgeKey(GriddingGeometrization grid, int r, int c, int vertical)
        {
            // Nodes are numbered row-major with columns + 1 per row, then doubled to separate
            // horizontal and vertical edges. For example, with 100 columns the vertical edge at
            // row 2, column 3 gets (2 * 101 + 3) * 2 + 1 = 411.
            return ((long)r * (grid.columns + 1) + c) * 2 + vertical;
        }

        /// <summary>
        /// Records the join in both directions, so the graph is undirected.
        /// </summary>
        private static void Link(Dictionary<long, List<long>> links, long a, long b)
        {
            List<long> list;
            if (!links.TryGetValue(a, out list))
                links.Add(a, list = new List<long>(2));
            list.Add(b);
            if (!links.TryGetValue(b, out list))
                links.Add(b, list = new List<long>(2));
            list.Add(a);
        }

        /// <summary>
        /// 等值线上离 point 最近的点，及其距离
        /// </summary>
        internal Utilities.Geometry.Point NearestPoint(Utilities.Geometry.Point point, out double distance)
        {
            Utilities.Geometry.Point nearest = null;
            distance = double.MaxValue;
            foreach (SubIsoline sub_isoline in sub_isolines)
            {
                int count = sub_isoline.Count;
                // A closed line adds the segment from its last point back to its first through the
                // modulo below.
                int segments = sub_isoline.IsClosed ? count : count - 1;
                for (int i = 0; i < segments; i++)
                {
                    Utilities.Geometry.Point a = sub_isoline[i].point;
                    Utilities.Geometry.Point b = sub_isoline[(i + 1) % count].point;
                    double ex = b.X - a.X, ey = b.Y - a.Y;
                    double length2 = ex * ex + ey * ey;
                    // Projects point onto the segment and clamps the result to the segment's ends;
                    // a zero-length segment uses its start. For example, segment (0,0)-(10,0) and
                    // point (4,3) give t = 0.4, foot (4,0) and distance 3.
                    double t = length2 > 0 ? ((point.X - a.X) * ex + (point.Y - a.Y) * ey) / length2 : 0;
                    t = Math.Max(0, Math.Min(1, t));
                    double x = a.X + t * ex, y = a.Y + t * ey;
                    double d = Math.Sqrt((x - point.X) * (x - point.X) + (y - point.Y) * (y - point.Y));
                    if (d < distance)
                    {
                        distance = d;
                        nearest = new Utilities.Geometry.Point(x, y);
                    }
                }
            }
            // Returns null, with distance left at MaxValue, when there are no lines.
            return nearest;
        }

        /// <summary>
        /// 在等值线与线段 p1-p2 的每个交点处添加标注，返回添加的个数
        /// </summary>
        internal int AddNotes(Point p1, Point p2)
        {
            int added = 0;
            foreach (SubIsoline sub_isoline in sub_isolines)
            {
                int count = sub_isoline.Count;
                int segments = sub_isoline.IsClosed ? count : count - 1;
                for (int i = 0; i < segments; i++)
                {
                    Utilities.Geometry.Point a = sub_isoline[i].point;
                    Utilities.Geometry.Point b = sub_isoline[(i + 1) % count].point;
                    double rx = b.X - a.X, ry = b.Y - a.Y;
                    double sx = p2.X - p1.X, sy = p2.Y - p1.Y;
                    // Zero means the isoline segment and p1-p2 are parallel or one has zero
                    // length, so there is no single intersection.
                    double denominator = rx * sy - ry * sx;
                    if (denominator == 0)
                        continue;
                    // t is the position along the isoline segment and u the position along p1-p2.
                    // t < 1 leaves out the segment's end so a crossing at a shared vertex is
                    // counted once, by the next segment; u accepts both ends of p1-p2.
                    double t = ((p1.X - a.X) * sy - (p1.Y - a.Y) * sx) / denominator;
                    double u = ((p1.X - a.X) * ry - (p1.Y - a.Y) * rx) / denominator;
                    if (t >= 0 && t < 1 && u >= 0 && u <= 1)
                    {
                        notes.Add(new Utilities.Geometry.Point(a.X + t * rx, a.Y + t * ry));
                        added++;
                    }
                }
            }
            return added;
        }
    }
}
