/*
 * Shape that renders a contour map. CreateIsoline hands the sampling, fault and boundary tables to
 * a ContourMap.Isolines object and runs its Update. It then picks a line pen from the text in the
 * selector's JDMC, or for one map kind a stepped colour scale. Draw brackets the isolines' own
 * drawing with BeforeDraw and AfterDraw, and BorderRectangle is derived from the gridded extent.
 * Mouse down, move and double-click go to the isolines first, and a left-button move they do not
 * take pans the shared viewport. Every member tolerates isolines being null before CreateIsoline
 * has run.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Utilities.Geometry;
using Point = System.Drawing.Point;
using Utilities.Drawing;
using DevExpress.XtraBars;
using System.Windows.Forms;

namespace VELVEMEX.ShapeFramework
{
    [Serializable]
    public class Contourmap : Shape
    {
        /// <summary>
        /// 采样数据
        /// </summary>
        public DataTable source_datatable;

        /// <summary>
        /// 断层数据
        /// </summary>
        public DataTable fault_datatable;

        /// <summary>
        /// 边界数据
        /// </summary>
        public DataTable boundary_datatable;

        /// <summary>
        /// 等值线对象
        /// </summary>
        public ContourMap.Isolines isolines;

        /// <summary>
        /// 边框矩形，将鼠标选择可移动
        /// </summary>
        [Browsable(false)]
        public override Utilities.Geometry.Rectangle BorderRectangle
        {
            get
            {
                // Built lazily from the gridded extent and rebuilt only when marked dirty;
                // without isolines there is no border.
                if (null != isolines && (border_rectangle == null || border_rectangle_dirty))
                {
                    border_rectangle = Utilities.Geometry.Rectangle.FromLTRB(
                        isolines.GriddingGeometrization.XMin,
                        isolines.GriddingGeometrization.YMin,
                        isolines.GriddingGeometrization.XMax,
                        isolines.GriddingGeometrization.YMax);
                    // The FromLTRB result is checked before it is grown by
                    // s_control_point_grid_size horizontally and vertically, so the frame extends
                    // past the gridded area by that margin.
                    if (null != border_rectangle)
                        border_rectangle.Inflate(Shape.s_control_point_grid_size, Shape.s_control_point_grid_size);

                    // Clearing the flag makes later reads return this cached rectangle until
                    // border_rectangle_dirty is set again; a rectangle assigned through the setter
                    // is kept only while the flag stays false.
                    border_rectangle_dirty = false;
                }

                return border_rectangle;
            }
            set
            {
                border_rectangle = value;
            }
        }

        #region 成员方法
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public Contourmap()
            :base()
        {
            // Each of the three constructors sets eInBoundary, so the clip setting does not depend
            // on which overload created the shape.
            clip_region_type = ClipRegionType.eInBoundary;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="shape_layer">图层</param>
        public Contourmap(ShapeLayer shape_layer)
            : base(shape_layer)
        {
            clip_region_type = ClipRegionType.eInBoundary;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="shape_layer">图层</param>
        /// <param name="name">图形名</param>
        public Contourmap(ShapeLayer shape_layer, string name)
            : base(shape_layer, null, name)
        {
            clip_region_type = ClipRegionType.eInBoundary;
        }

        /// <summary>
        /// 从数据表中生成等值线
        /// </summary>
        /// <param name="source_data">采样数据表</param>
        /// <param name="fault_data">断层数据表</param>
        /// <param name="boundary_data">边界数据表</param>
        /// <returns>执行结果</returns>
        public bool CreateIsoline(DataTable source_data, DataTable fault_data, DataTable boundary_data)
        {
            // An empty sampling table shows a message box and returns false before isolines is
            // created or touched, so an existing map keeps its previous data.
            if (source_data.Rows.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("等值线数据表中数据不足，无法生成等值线图");
                return false;
            }

            // 生成精细的渐变色的等值线图
            Utilities.Log.Logger.Instance.PrintLine("******start create isoline");
            // t0 is a timer handle; it is passed to Elapse at the end so the closing log line
            // carries the time spent.
            int t0 = Utilities.Time.Timer.Instance.Add();

            // An existing Isolines object is reused: its three tables are replaced, and Update is
            // called only after all of them are assigned.
            if (null == isolines)
                isolines = new ContourMap.Isolines();
            isolines.SamplingDataTable = source_data;
            isolines.FaultDataTable = fault_data;
            isolines.BoundaryDataTable = boundary_data;
            isolines.Update();

            // The styling below depends on the selector's JDMC text. Branches are tested in order
            // and the first whose keyword is contained wins, with a black pen as the fallback.
            SelectorInfo selector = shape_layer.ShapeManager.Manager.SelectorInfo;
            if (selector.JDMC.Contains("水淹图"))
            {
                #region 水淹图设置梯度色
                int i;
                // float.MaxValue marks a band whose first level has not been seen yet, so each
                // variable keeps only the position of the first level in its band.
                float green_level = float.MaxValue;
                float blue_level = float.MaxValue;
                float cyan_level = float.MaxValue;
                // Each level's index becomes a fraction of the level count. Example: ten levels
                // with elevations 0, 5, 10, 20, 30, 40, 50, 60, 80, 90 give green 2/10 = 0.2, blue
                // 5/10 = 0.5 and cyan 8/10 = 0.8. Elevations below 10 set nothing, and a band with
                // no level leaves its stop at float.MaxValue.
                for (i = 0; i < isolines.levels.Count; i++)
                {
                    ContourMap.Level level = isolines.levels[i];
                    if (level.Elevation >= 80)
                    {
                        if (cyan_level == float.MaxValue)
                            cyan_level = (float)i / isolines.levels.Count;
                    }
                    else if (level.Elevation >= 40)
                    {
                        if (blue_level == float.MaxValue)
                            blue_level = (float)i / isolines.levels.Count;
                    }
                    else if (level.Elevation >= 10)
                    {
                        if (green_level == float.MaxValue)
                            green_level = (float)i / isolines.levels.Count;
                    }
                }

                isolines.levels.Pen = new Utilities.Drawing.Pen(Color.FromArgb(0, 255, 0), 1);

                Utilities.Color.GradientColor gc = new Utilities.Color.GradientColor();
                gc.UseGradientColor = false;
                isolines.IsDrawLine = false;
                // Four stops are added at positions 0, green_level, blue_level and cyan_level, in
                // that order, using the fractions computed above.
                gc.Add(new Utilities.Color.InterpolationColor(Color.FromArgb(0, 140, 0), 0));
                gc.Add(new Utilities.Color.InterpolationColor(Color.FromArgb(0, 255, 0), green_level));
                gc.Add(new Utilities.Color.InterpolationColor(Color.FromArgb(0, 128, 128), blue_level));
                gc.Add(new Utilities.Color.InterpolationColor(Color.FromArgb(0, 255, 255), cyan_level));
                isolines.levels.GradientColor = gc;

                // The other branches raise only levels_pen_changed, but this one raises the array,
                // pen and brush flags together, because it replaces the gradient as well as the
                // pen.
                isolines.levels.levels_array_changed = isolines.levels.levels_pen_changed = isolines.levels.levels_brush_changed = true;
                #endregion
            }
            else if (selector.JDMC.Contains("油层有效厚度"))
            {
                isolines.levels.Pen = new Utilities.Drawing.Pen(Color.FromArgb(0, 140, 0), 1);
                isolines.levels.levels_pen_changed = true;
            }
            else if (selector.JDMC.Contains("砂岩厚度"))
            {
                isolines.levels.Pen = new Utilities.Drawing.Pen(Color.FromArgb(150, 50, 0), 1);
                isolines.levels.levels_pen_changed = true;
            }
            else if (selector.JDMC.Contains("油藏压力"))
            {
                isolines.levels.Pen = new Utilities.Drawing.Pen(Color.FromArgb(0, 0, 125), 1);
                isolines.levels.levels_pen_changed = true;
            }
            else if (selector.JDMC.Contains("油藏渗透率"))
            {
                isolines.levels.Pen = new Utilities.Drawing.Pen(Color.FromArgb(125, 0, 0), 1);
                isolines.levels.levels_pen_changed = true;
            }
            else if (selector.JDMC.Contains("油藏孔隙度"))
            {
                isolines.levels.Pen = new Utilities.Drawing.Pen(Color.FromArgb(255, 102, 0), 1);
                isolines.levels.levels_pen_changed = true;
            }
            else if (selector.JDMC.Contains("含油饱和度"))
            {
                isolines.levels.Pen = new Utilities.Drawing.Pen(Color.FromArgb(0, 255, 0), 1);
                isolines.levels.levels_pen_changed = true;
            }
            else
            {
                isolines.levels.Pen = new Utilities.Drawing.Pen(Color.FromArgb(0, 0, 0), 1);
                isolines.levels.levels_pen_changed = true;
            }
            
            Utilities.Log.Logger.Instance.PrintLine("******end create isoline", Utilities.Time.Timer.Instance.Elapse(t0));
            return true;
        }

        /// <summary>
        /// 重绘图形
        /// </summary>
        /// <param name="graphics">GDI绘图图面</param>
        /// <param name="matrix">坐标转换矩阵</param>
        public override void Draw(System.Drawing.Graphics graphics, Utilities.Transform.TransformMatrix matrix)
        {
            // A hidden shape draws nothing. When it is visible, BeforeDraw and AfterDraw run even
            // if isolines is still null.
            if (visible)
            {
                BeforeDraw(graphics, matrix);
                if (null != isolines)
                    isolines.Draw(graphics, matrix);
                AfterDraw(graphics, matrix);
            }
        }

        /// <summary>
        /// 复制等值线图形
        /// </summary>
        /// <returns>等值线复制品</returns>
        public override Shape Clone()
        {
            // The clone starts from the parameterless constructor and takes its state from Copy.
            Contourmap c = new Contourmap();
            c.Copy(this);
            return c;
        }

        /// <summary>
        /// 拷贝图形
        /// </summary>
        /// <param name="other">图形源</param>
        public override void Copy(Shape other)
        {
            // Only the base Shape state is transferred; isolines and the three data tables are
            // left unset on the target.
            Contourmap g = other as Contourmap;
            base.Copy(g);
        }

        /// <summary>
        /// 鼠标按下消息响应
        /// </summary>
        /// <param name="sender">信息来源</param>
        /// <param name="e">鼠标事件参数</param>
        /// <returns>鼠标左键按下时，返回真，否则返回假</returns>
        public override bool OnMouseDown(object sender, MouseEventArgument e)
        {
            Utilities.Geometry.Point source_location = e.SourceLocation;
            Utilities.Geometry.Point location = e.Location;

            // Without isolines the press is not handled and false is returned. Otherwise the
            // isolines decide, given both the event's Location and SourceLocation.
            return null != isolines && isolines.OnMouseDown(location, source_location);
        }
        /// <summary>
        /// 鼠标移动消息响应
        /// </summary>
        /// <param name="sender">信息来源</param>
        /// <param name="e">鼠标事件参数</param>
        /// <returns>鼠标移动成功时，返回真，否则返回假</returns>
        public override bool OnMouseMove(object sender, MouseEventArgument e)
        {
            Utilities.Geometry.Point source_location = e.SourceLocation;
            Utilities.Geometry.Point location = e.Location;

            // Only left-button moves are handled; other buttons return false.
            if (e.Button == MouseButtons.Left)
            {
                // When isolines are absent or do not take the move, the viewport is panned
                // opposite to the pointer's offset from the last press. Example: a press at (100,
                // 50) with the pointer now at (120, 80) gives offsets 20 and 30, and so
                // Translate(-20, -30).
                if (null == isolines || !isolines.OnMouseMove(location, source_location))
                {
                    // 计算视口偏移量，采用类似地图拖动的器件
                    double x_offset = location.X - shape_layer.ShapeManager.LastMouseDownPoint.X;
                    double y_offset = location.Y - shape_layer.ShapeManager.LastMouseDownPoint.Y;

                    shape_layer.ShapeManager.Viewport.Translate(-x_offset, -y_offset);
                }
                // true is returned for every left-button move, whether the isolines handled it or
                // the view was panned.
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 鼠标双击消息响应
        /// </summary>
        /// <param name="sender">消息来源</param>
        /// <param name="e">鼠标消息参数</param>
        /// <returns>鼠标双击成功时，返回真，否则返回假</returns>
        public override bool OnMouseDoubleClick(object sender, MouseEventArgument e)
        {
            Utilities.Geometry.Point source_location = e.SourceLocation;
            Utilities.Geometry.Point location = e.Location;

            // Same contract as OnMouseDown: false without isolines, otherwise the isolines'
            // answer.
            return null != isolines && isolines.OnMouseDoubleClick(location, source_location);
        }

        #region 主菜单弹出消息响应
        /// <summary>
        /// 主菜单弹出消息响应
        /// </summary>
        /// <param name="sender">消息来源</param>
        /// <param name="e">事件参数</param>
        /// <returns>执行成功，返回真，否则返回假</returns>
        public override bool OnMainMenuPopup(object sender, EventArgs e)
        {
            DevExpress.XtraBars.PopupMenu menu = sender as DevExpress.XtraBars.PopupMenu;
            // The items at link positions 4 to 7 are made visible, so the menu needs at least
            // eight links. A sender that is not a PopupMenu changes nothing, and the method
            // returns true either way.
            if (null != menu)
            {
                // 启动浏览状态
                menu.LinksPersistInfo[4].Item.Visibility = BarItemVisibility.Always;

                // 启动平移状态
                menu.LinksPersistInfo[5].Item.Visibility = BarItemVisibility.Always;

                // 启动缩放状态
                menu.LinksPersistInfo[6].Item.Visibility = BarItemVisibility.Always;
                
                // 启动选择状态
                menu.LinksPersistInfo[7].Item.Visibility = BarItemVisibility.Always;
            }

            return true;
        }
        #endregion
        #endregion
    }
}
