/*
 * Shape that draws a contour map as outlines. CreateIsoline gives the sampling, fault and boundary
 * tables to a ContourMap.Isolines object, runs Update, then turns filling off and sets a thin grey
 * line pen. Drawing, the border rectangle and the mouse handlers all call into isolines directly,
 * so CreateIsoline or Copy must have set it before any of them runs. Left-button moves that the
 * isolines do not take pan the shared viewport.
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
    public class Tectonicmap : Shape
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
                // The rectangle is rebuilt from the gridded extent only when it is absent or
                // marked dirty, then grown by the control-point grid size. Clearing the flag lets
                // later reads return the cached value.
                if (border_rectangle == null || border_rectangle_dirty)
                {
                    border_rectangle = Utilities.Geometry.Rectangle.FromLTRB(
                        isolines.GriddingGeometrization.XMin,
                        isolines.GriddingGeometrization.YMin,
                        isolines.GriddingGeometrization.XMax,
                        isolines.GriddingGeometrization.YMax);
                    if (null != border_rectangle)
                        border_rectangle.Inflate(Shape.s_control_point_grid_size, Shape.s_control_point_grid_size);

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
        public Tectonicmap()
            : base()
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="shape_layer">图层</param>
        public Tectonicmap(ShapeLayer shape_layer)
            : base(shape_layer)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="shape_layer">图层</param>
        /// <param name="name">图形名</param>
        public Tectonicmap(ShapeLayer shape_layer, string name)
            : base(shape_layer, null, name)
        {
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
            // 生成精细的渐变色的等值线图
            Utilities.Log.Logger.Instance.PrintLine("******start create isoline");
            int t0 = Utilities.Time.Timer.Instance.Add();

            // An existing Isolines object is reused, and all three tables are assigned before
            // Update runs.
            if (null == isolines)
                isolines = new ContourMap.Isolines();
            isolines.SamplingDataTable = source_data;
            isolines.FaultDataTable = fault_data;
            isolines.BoundaryDataTable = boundary_data;
            isolines.Update();
            // Filled and the 0.5-wide grey pen are set after Update, with levels_pen_changed
            // raised for the new pen. No empty-data check is made here, so the method returns true
            // unless a call throws.
            isolines.Filled = false;
            isolines.levels.Pen = new Utilities.Drawing.Pen(Color.Gray, 0.5F);
            isolines.levels.levels_pen_changed = true;
            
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
            // Nothing is drawn while hidden; otherwise the isolines draw between BeforeDraw and
            // AfterDraw.
            if (visible)
            {
                BeforeDraw(graphics, matrix);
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
            // The clone is built with the parameterless constructor and filled by Copy.
            Tectonicmap c = new Tectonicmap();
            c.Copy(this);
            return c;
        }

        /// <summary>
        /// 拷贝图形
        /// </summary>
        /// <param name="other">图形源</param>
        public override void Copy(Shape other)
        {
            // The base shape and the data tables are copied; the clone shares the source's isolines.
            Tectonicmap g = other as Tectonicmap;
            base.Copy(g);
            source_datatable = g.source_datatable;
            fault_datatable = g.fault_datatable;
            boundary_datatable = g.boundary_datatable;
            isolines = g.isolines;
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

            // The isolines decide whether the press is handled, given both the event's Location
            // and SourceLocation.
            return isolines.OnMouseDown(location, source_location);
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

            if (e.Button == MouseButtons.Left)
            {
                // A left-button move the isolines do not take pans the viewport by the negated
                // offset from the last press. Example: a press at (10, 10) with the pointer at (4,
                // 16) gives Translate(6, -6).
                if (!isolines.OnMouseMove(location, source_location))
                {
                    // 计算视口偏移量，采用类似地图拖动的器件
                    double x_offset = location.X - shape_layer.ShapeManager.LastMouseDownPoint.X;
                    double y_offset = location.Y - shape_layer.ShapeManager.LastMouseDownPoint.Y;

                    shape_layer.ShapeManager.Viewport.Translate(-x_offset, -y_offset);
                }
                // Every left-button move reports true; other buttons return false without calling
                // the isolines.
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

            // The double-click result comes straight from the isolines.
            return isolines.OnMouseDoubleClick(location, source_location);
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
            // Link positions 4 to 7 are forced visible, which needs at least eight links. A sender
            // that is not a PopupMenu is ignored, and true is returned in both cases.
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
