/*
 * Turns three data tables into a contour map, draws it, and supports interactive label editing.
 * Update reads samples, faults and an optional boundary, builds the grid, derives levels from the
 * sample z range and sets all three change flags on levels. ApplyLevelsChanged then rebuilds only
 * what those flags ask for. Draw calls it again, so changes flagged on levels between draws take
 * effect. Draw also keeps the last transform, which the mouse handlers need to turn their pixel
 * tolerance into a physical distance when they move or add label points on the isolines stored by
 * elevation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using Utilities.Transform;

namespace ContourMap
{
    /// <summary>
    /// 等值线图：由采样数据、断层、边界生成网格、级别和等值线，并绘制色带、等值线和标注
    /// </summary>
    [Serializable]
    public class Isolines
    {
        /// <summary>
        /// 鼠标选中标注的屏幕距离（像素）
        /// </summary>
        private const double c_select_distance = 6;

        /// <summary>
        /// 采样数据（列 X、Y、Z）
        /// </summary>
        public DataTable SamplingDataTable { get; set; }

        /// <summary>
        /// 断层数据（列 线ID、横坐标、纵坐标）
        /// </summary>
        public DataTable FaultDataTable { get; set; }

        /// <summary>
        /// 边界数据（列 横坐标、纵坐标）
        /// </summary>
        public DataTable BoundaryDataTable { get; set; }

        /// <summary>
        /// 等值线级别
        /// </summary>
        public Levels levels = new Levels();

        private bool is_draw_line = true;
        private bool filled = true;
        private bool is_edit_link_note;

        /// <summary>
        /// 是否绘制等值线
        /// </summary>
        public bool IsDrawLine { get { return is_draw_line; } set { is_draw_line = value; } }

        /// <summary>
        /// 是否填充色带
        /// </summary>
        public bool Filled { get { return filled; } set { filled = value; } }

        /// <summary>
        /// 是否编辑标注：打开后双击等值线添加标注，按住拖动标注沿等值线移动
        /// </summary>
        public bool IsEditLinkNote
        {
            get { return is_edit_link_note; }
            set
            {
                is_edit_link_note = value;
                // Toggling editing drops any selected label, so a later drag cannot move it.
                selected_isoline = null;
            }
        }

        private GriddingGeometrization gridding;

        /// <summary>
        /// 网格化结果，范围为采样数据的范围
        /// </summary>
        public GriddingGeometrization GriddingGeometrization { get { return gridding; } }

        /// <summary>
        /// Keys are the boxed level elevations, so lookups must use the same double values that
        /// Levels holds.
        /// </summary>
        private Hashtable isoline_hashtable = new Hashtable();

        /// <summary>
        /// 高程 -> 等值线
        /// </summary>
        public Hashtable IsolineHashtable { get { return isoline_hashtable; } }

        /// <summary>
        /// 边界多边形 x0,y0,x1,y1,...，无边界时为 null
        /// </summary>
        private double[] boundary;

        /// <summary>
        /// Not serialized; it stays null until the first Draw, and while it is null OnMouseDown and
        /// OnMouseDoubleClick return false.
        /// </summary>
        [NonSerialized]
        private TransformMatrix last_matrix;

        /// <summary>
        /// The label being dragged: its isoline, and an index into that isoline's notes. Set by
        /// OnMouseDown and cleared when isolines are rebuilt or editing is toggled.
        /// </summary>
        private Isoline selected_isoline;
        private int selected_note;

        /// <summary>
        /// 读取三张数据表，网格化，在数据范围上生成级别并追踪等值线
        /// </summary>
        public void Update()
        {
            // Columns X, Y and Z must exist and convert to double. The z minimum and maximum later
            // bound the levels.
            int count = SamplingDataTable.Rows.Count;
            double[] x = new double[count];
            double[] y = new double[count];
            double[] z = new double[count];
            double min = double.MaxValue;
            double max = double.MinValue;
            for (int i = 0; i < count; i++)
            {
                DataRow row = SamplingDataTable.Rows[i];
                x[i] = Convert.ToDouble(row["X"]);
                y[i] = Convert.ToDouble(row["Y"]);
                z[i] = Convert.ToDouble(row["Z"]);
                min = Math.Min(min, z[i]);
                max = Math.Max(max, z[i]);
            }

            // 同一线ID的点按顺序连成一条断层线
            List<double[]> faults = new List<double[]>();
            // Rows with the same line ID join in table order, and each distinct ID becomes one
            // polyline.
            if (FaultDataTable != null)
            {
                Dictionary<string, List<double>> fault_lines = new Dictionary<string, List<double>>();
                foreach (DataRow row in FaultDataTable.Rows)
                {
                    string id = row["线ID"].ToString();
                    List<double> line;
                    if (!fault_lines.TryGetValue(id, out line))
                        fault_lines.Add(id, line = new List<double>());
                    line.Add(Convert.ToDouble(row["横坐标"]));
                    line.Add(Convert.ToDouble(row["纵坐标"]));
                }
                foreach (List<double> line in fault_lines.Values)
                    faults.Add(line.ToArray());
            }

            boundary = null;
            // Fewer than three points cannot enclose an area, so the map is then left unclipped.
            if (BoundaryDataTable != null && BoundaryDataTable.Rows.Count >= 3)
            {
                boundary = new double[BoundaryDataTable.Rows.Count * 2];
                for (int i = 0; i < BoundaryDataTable.Rows.Count; i++)
                {
                    boundary[2 * i] = Convert.ToDouble(BoundaryDataTable.Rows[i]["横坐标"]);
                    boundary[2 * i + 1] = Convert.ToDouble(BoundaryDataTable.Rows[i]["纵坐标"]);
                }
            }

            gridding = new GriddingGeometrization(x, y, z, faults);
            // The new levels replace the old ones, so every flag is set to force retracing and
            // fresh pens and brushes.
            levels.Create(min, max);
            levels.levels_array_changed = levels.levels_pen_changed = levels.levels_brush_changed = true;
            ApplyLevelsChanged();
        }

        /// <summary>
        /// 按级别的改变标志重新追踪等值线、设置画笔和填充色
        /// </summary>
        private void ApplyLevelsChanged()
        {
            // New isolines discard all labels and the selection, and they need fresh pens and
            // brushes.
            if (levels.levels_array_changed)
            {
                isoline_hashtable.Clear();
                selected_isoline = null;
                foreach (Level level in levels)
                {
                    Isoline isoline = new Isoline(level.Elevation);
                    isoline.Trace(gridding);
                    isoline_hashtable[level.Elevation] = isoline;
                }
                levels.levels_pen_changed = levels.levels_brush_changed = true;
            }
            if (levels.levels_pen_changed)
            {
                // Each isoline gets its own clone of the shared pen.
                foreach (Isoline isoline in isoline_hashtable.Values)
                    isoline.pen = levels.Pen.Clone();
            }
            if (levels.levels_brush_changed)
            {
                // 第 i 级的颜色取渐变色在 i / Count 处的颜色
                for (int i = 0; i < levels.Count; i++)
                    GetIsoline(levels[i].Elevation).brush = new Utilities.Drawing.SolidBrush(levels.GradientColor.InterpolateColor((float)i / levels.Count));
            }
            // Clearing all flags makes the next call do nothing until something sets them again.
            levels.levels_array_changed = levels.levels_pen_changed = levels.levels_brush_changed = false;
        }

        public Isoline GetIsoline(double elevation)
        {
            return isoline_hashtable[elevation] as Isoline;
        }

        /// <summary>
        /// 网格范围（物理坐标）
        /// </summary>
        public RectangleF GetRectangle()
        {
            return new RectangleF((float)gridding.XMin, (float)gridding.YMin, (float)(gridding.XMax - gridding.XMin), (float)(gridding.YMax - gridding.YMin));
        }

        /// <summary>
        /// 按坐标转换矩阵绘制：色带（Filled）、等值线（IsDrawLine）、标注，有边界时裁剪到边界内
        /// </summary>
        public void Draw(Graphics graphics, TransformMatrix matrix)
        {
            // Kept so the mouse handlers can scale between pixels and physical units.
            last_matrix = matrix;
            ApplyLevelsChanged();
            // Elements is m11, m12, m21, m22, dx, dy, the order ToLogic expects.
            float[] m = matrix.matrix.Elements;

            // Saved so that Restore at the end undoes the boundary clip.
            GraphicsState state = graphics.Save();
            if (boundary != null)
            {
                using (GraphicsPath clip_path = new GraphicsPath())
                {
                    clip_path.AddPolygon(ToLogic(boundary, m));
                    graphics.SetClip(clip_path, CombineMode.Intersect);
                }
            }

            if (filled)
            {
                // 由低到高依次填充高程不低于各级别的区域，高级别覆盖低级别
                foreach (Level level in levels)
                {
                    Isoline isoline = GetIsoline(level.Elevation);
                    if (isoline.fill_polygons.Count == 0)
                        continue;
                    // Winding fill paints the whole union of the many small cell polygons and
                    // merged rectangles of this level.
                    using (GraphicsPath path = new GraphicsPath(FillMode.Winding))
                    using (System.Drawing.Brush brush = isoline.brush.ToBrush())
                    {
                        foreach (double[] polygon in isoline.fill_polygons)
                            path.AddPolygon(ToLogic(polygon, m));
                        graphics.FillPath(brush, path);
                    }
                }
            }

            if (is_draw_line)
            {
                foreach (Isoline isoline in isoline_hashtable.Values)
                {
                    using (System.Drawing.Pen pen = isoline.pen.ToPen())
                    {
                        for (int i = 0; i < isoline.GetSubIsolineCount(); i++)
                        {
                            SubIsoline sub_isoline = isoline.GetSubIsoline(i);
                            if (sub_isoline.Count < 2)
                                continue;
                            double[] xy = new double[sub_isoline.Count * 2];
                            for (int j = 0; j < sub_isoline.Count; j++)
                            {
                                xy[2 * j] = sub_isoline[j].point.X;
                                xy[2 * j + 1] = sub_isoline[j].point.Y;
                            }
                            // A closed line does not repeat its first point at the end, so
                            // DrawPolygon supplies the closing segment.
                            if (sub_isoline.IsClosed && sub_isoline.Count > 2)
                                graphics.DrawPolygon(pen, ToLogic(xy, m));
                            else
                                graphics.DrawLines(pen, ToLogic(xy, m));
                        }
                    }
                }
            }

            // 标注：白底高程文字，编辑标注时加红框
            using (Font font = new Font("宋体", 9))
            {
                foreach (Isoline isoline in isoline_hashtable.Values)
                {
                    // Every label of a level shows the same text, its elevation to one decimal,
                    // e.g. 12.5.
                    string text = isoline.elevation.ToString("F1");
                    SizeF size = graphics.MeasureString(text, font);
                    foreach (Utilities.Geometry.Point note in isoline.notes)
                    {
                        PointF p = ToLogic(new double[] { note.X, note.Y }, m)[0];
                        // The white box is centred on the label point in screen coordinates.
                        RectangleF rect = new RectangleF(p.X - size.Width / 2, p.Y - size.Height / 2, size.Width, size.Height);
                        graphics.FillRectangle(Brushes.White, rect);
                        graphics.DrawString(text, font, Brushes.Black, rect.Location);
                        if (is_edit_link_note)
                            graphics.DrawRectangle(Pens.Red, rect.X, rect.Y, rect.Width, rect.Height);
                    }
                }
            }

            graphics.Restore(state);
        }

        /// <summary>
        /// 物理坐标 x0,y0,x1,y1,... 转为屏幕坐标
        /// </summary>
        private static PointF[] ToLogic(double[] xy, float[] m)
        {
            PointF[] points = new PointF[xy.Length / 2];
            for (int i = 0; i < points.Length; i++)
            {
                double x = xy[2 * i], y = xy[2 * i + 1];
                // Affine transform: x' = m11·x + m21·y + dx and y' = m12·x + m22·y + dy.
                points[i] = new PointF((float)(m[0] * x + m[2] * y + m[4]), (float)(m[1] * x + m[3] * y + m[5]));
            }
            return points;
        }

        /// <summary>
        /// 在线段 p1-p2（物理坐标）与各等值线的交点处添加标注
        /// </summary>
        /// <returns>添加了标注返回真</returns>
        public bool AddIsolineNote(Point p1, Point p2)
        {
            // Sums the labels added on every isoline, so the result is true if any crossing got a
            // label.
            int added = 0;
            foreach (Isoline isoline in isoline_hashtable.Values)
                added += isoline.AddNotes(p1, p2);
            return added > 0;
        }

        /// <summary>
        /// 编辑标注时，按下鼠标选中附近的标注
        /// </summary>
        /// <param name="point">物理坐标</param>
        /// <param name="source_point">屏幕坐标</param>
        /// <returns>选中标注返回真</returns>
        public bool OnMouseDown(Utilities.Geometry.Point point, Utilities.Geometry.Point source_point)
        {
            selected_isoline = null;
            if (!is_edit_link_note || last_matrix == null)
                return false;
            foreach (Isoline isoline in isoline_hashtable.Values)
            {
                for (int i = 0; i < isoline.notes.Count; i++)
                {
                    Utilities.Geometry.Point note = isoline.notes[i];
                    double distance = Math.Sqrt((note.X - point.X) * (note.X - point.X) + (note.Y - point.Y) * (note.Y - point.Y));
                    // Converts the physical distance to pixels with the x scale; for example, at
                    // ScaleX 2 a label within 3 physical units is hit. The first label within
                    // reach is taken, which is not necessarily the nearest.
                    if (distance * last_matrix.ScaleX <= c_select_distance)
                    {
                        selected_isoline = isoline;
                        selected_note = i;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 拖动选中的标注，标注沿其等值线移动到离鼠标最近的点
        /// </summary>
        /// <returns>移动了标注返回真</returns>
        public bool OnMouseMove(Utilities.Geometry.Point point, Utilities.Geometry.Point source_point)
        {
            if (!is_edit_link_note || selected_isoline == null)
                return false;
            double distance;
            // Snaps the label to the closest point on its own line, so it stays on that line.
            // Returns true even when the line yields no point.
            Utilities.Geometry.Point nearest = selected_isoline.NearestPoint(point, out distance);
            if (nearest != null)
                selected_isoline.notes[selected_note] = nearest;
            return true;
        }

        /// <summary>
        /// 编辑标注时，双击等值线在最近处添加标注
        /// </summary>
        /// <returns>添加了标注返回真</returns>
        public bool OnMouseDoubleClick(Utilities.Geometry.Point point, Utilities.Geometry.Point source_point)
        {
            if (!is_edit_link_note || last_matrix == null)
                return false;
            Isoline nearest_isoline = null;
            Utilities.Geometry.Point nearest = null;
            double nearest_distance = double.MaxValue;
            // Finds the closest point over all isolines, then adds a label there only if it lies
            // within c_select_distance pixels.
            foreach (Isoline isoline in isoline_hashtable.Values)
            {
                double distance;
                Utilities.Geometry.Point p = isoline.NearestPoint(point, out distance);
                if (p != null && distance < nearest_distance)
                {
                    nearest_isoline = isoline;
                    nearest = p;
                    nearest_distance = distance;
                }
            }
            if (nearest == null || nearest_distance * last_matrix.ScaleX > c_select_distance)
                return false;
            nearest_isoline.notes.Add(nearest);
            return true;
        }
    }
}
