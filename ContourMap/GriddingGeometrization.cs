/*
 * Builds a regular grid over the bounding box of scattered samples and sets each grid node by
 * inverse squared distance weighting. The constructor keeps the sample arrays and the fault list,
 * measures the bounds and sizes the cells, then calls Interpolate for every node. Interpolate asks
 * IsCrossFault whether the straight path from the node to each candidate sample crosses a fault
 * polyline, and Cross supplies the side-of-line tests. The z array, with the bounds and cell
 * sizes, is what contour tracing reads.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("VELVEMEX.Tests")]

namespace ContourMap
{
    /// <summary>
    /// 网格化：把离散采样点 (x, y, z) 按反距离加权插值到覆盖采样范围的规则网格上，
    /// 采样点与网格点的连线穿过断层时，该采样点不参与插值
    /// </summary>
    [Serializable]
    public class GriddingGeometrization
    {
        /// <summary>
        /// 长边上的网格数
        /// </summary>
        private const int c_grid_count = 100;

        /// <summary>
        /// 每个网格点参与插值的最近采样点数
        /// </summary>
        private const int c_neighbour_count = 8;

        public double XMin;
        public double YMin;
        public double XMax;
        public double YMax;

        internal int columns;
        internal int rows;
        internal double dx;
        internal double dy;

        /// <summary>
        /// 网格点值 [行(y), 列(x)]，无可见采样点处为 NaN
        /// </summary>
        internal double[,] z;

        private double[] sample_x;
        private double[] sample_y;
        private double[] sample_z;
        private List<double[]> faults;

        /// <param name="faults">断层线，每条为 x0,y0,x1,y1,...</param>
        internal GriddingGeometrization(double[] sample_x, double[] sample_y, double[] sample_z, List<double[]> faults)
        {
            this.sample_x = sample_x;
            this.sample_y = sample_y;
            this.sample_z = sample_z;
            this.faults = faults;

            // Start from the opposite extremes so the first sample sets every bound; sample_y must
            // be at least as long as sample_x.
            XMin = YMin = double.MaxValue;
            XMax = YMax = double.MinValue;
            for (int i = 0; i < sample_x.Length; i++)
            {
                XMin = Math.Min(XMin, sample_x[i]);
                XMax = Math.Max(XMax, sample_x[i]);
                YMin = Math.Min(YMin, sample_y[i]);
                YMax = Math.Max(YMax, sample_y[i]);
            }

            // Cells are square: the longer side gets c_grid_count cells and the shorter side a
            // rounded proportional count. For example, a 200 by 50 extent gives cell 2, 100
            // columns and 25 rows. When all samples coincide, cell is 0 and the grid becomes one
            // cell with dx = dy = 0.
            double cell = Math.Max(XMax - XMin, YMax - YMin) / c_grid_count;
            columns = cell > 0 ? Math.Max(1, (int)Math.Round((XMax - XMin) / cell)) : 1;
            rows = cell > 0 ? Math.Max(1, (int)Math.Round((YMax - YMin) / cell)) : 1;
            dx = (XMax - XMin) / columns;
            dy = (YMax - YMin) / rows;

            // Holds node values, not cell values: rows + 1 by columns + 1, with the row index
            // following y.
            z = new double[rows + 1, columns + 1];
            for (int r = 0; r <= rows; r++)
            {
                for (int c = 0; c <= columns; c++)
                {
                    z[r, c] = Interpolate(XMin + c * dx, YMin + r * dy);
                }
            }
        }

        /// <summary>
        /// 反距离平方加权：取断层同侧最近的若干采样点；与采样点重合时取采样值
        /// </summary>
        internal double Interpolate(double x, double y)
        {
            int n = sample_x.Length;
            double[] distance2 = new double[n];
            int[] index = new int[n];
            for (int i = 0; i < n; i++)
            {
                double ex = sample_x[i] - x;
                double ey = sample_y[i] - y;
                distance2[i] = ex * ex + ey * ey;
                index[i] = i;
            }
            // Sorts the squared distances and moves the sample indices with them, so nearer
            // samples come first.
            Array.Sort(distance2, index);

            double sum_weight = 0;
            double sum_value = 0;
            int used = 0;
            for (int k = 0; k < n && used < c_neighbour_count; k++)
            {
                int i = index[k];
                // A node lying exactly on a sample takes that sample's value, before any fault
                // test.
                if (distance2[k] == 0)
                    return sample_z[i];
                // A hidden sample is skipped without being counted, so up to c_neighbour_count
                // visible samples are still sought further out.
                if (IsCrossFault(x, y, sample_x[i], sample_y[i]))
                    continue;
                double weight = 1 / distance2[k];
                sum_weight += weight;
                sum_value += weight * sample_z[i];
                used++;
            }
            // Example: visible samples at squared distances 1 and 4 with z 10 and 20 weigh 1 and
            // 0.25, giving (10 + 5) / 1.25 = 12. NaN marks a node with no visible sample, and
            // tracing treats it as no data.
            return used == 0 ? double.NaN : sum_value / sum_weight;
        }

        /// <summary>
        /// 线段 (x0,y0)-(x1,y1) 是否穿过某条断层
        /// </summary>
        internal bool IsCrossFault(double x0, double y0, double x1, double y1)
        {
            foreach (double[] fault in faults)
            {
                // Each consecutive vertex pair is one fault segment; a single vertex or a trailing
                // odd coordinate yields no segment.
                for (int j = 0; j + 3 < fault.Length; j += 2)
                {
                    double fx0 = fault[j], fy0 = fault[j + 1], fx1 = fault[j + 2], fy1 = fault[j + 3];
                    // 两端点严格位于断层线段两侧，且断层线段两端点位于连线两侧或其上（穿过断层折点也算）
                    double d0 = Cross(fx0, fy0, fx1, fy1, x0, y0);
                    double d1 = Cross(fx0, fy0, fx1, fy1, x1, y1);
                    if (d0 * d1 >= 0)
                        continue;
                    double d2 = Cross(x0, y0, x1, y1, fx0, fy0);
                    double d3 = Cross(x0, y0, x1, y1, fx1, fy1);
                    if (d2 * d3 <= 0)
                        return true;
                }
            }
            return false;
        }

        private static double Cross(double ax, double ay, double bx, double by, double px, double py)
        {
            // Gives twice the signed area of triangle a, b, p: positive when p is left of a to b,
            // negative when right, zero when collinear.
            return (bx - ax) * (py - ay) - (by - ay) * (px - ax);
        }
    }
}
