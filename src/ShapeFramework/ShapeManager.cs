/*
 * Turns Windows Forms mouse events into map coordinates and routes them, by the current toolbar
 * mode, to selection, shape creation, view dragging and zooming over a list of shape layers.
 * MouseEventArgument carries both the raw control position (the Source values) and the transformed
 * position, and ShapeManager uses the viewport's TransformMatrix to move between the two.
 * ShapeManager owns the layers, the selection list, the shape being created and the undo manager.
 * Selection changes flow through ClearSelectShape and AfterSelectedShapeListChanged to refresh the
 * property grid and the selection border. The mouse handlers expect the order down, move, up:
 * OnMouseDown sets mouse_down and the start points, OnMouseMove uses them for dragging and hover
 * testing, and OnMouseUp clears the flag and records control-point edits for undo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Utilities.Geometry;
using Utilities.Drawing;
using DevExpress.XtraBars;
using System.Runtime.Serialization.Formatters.Binary;
using VELVEMEX.Properties;
using System.IO;
using System.Xml.Serialization;
using Point = Utilities.Geometry.Point;
using Rectangle = Utilities.Geometry.Rectangle;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// For mouse event
    /// </summary>
    public class MouseEventArgument : EventArgs
    {
        readonly private MouseButtons button;
        readonly private int clicks;
        readonly private double x;
        readonly private double y;
        readonly private int delta;

        /// <summary>
        /// Raw control coordinates of the event, taken before any transform; x and y hold the
        /// transformed position of the same event.
        /// </summary>
        readonly private double source_x;
        readonly private double source_y;

        /// <summary>
        /// Builds the argument from a raw mouse event. The source values are captured from the
        /// control position before conversion, and x and y are read back from the same Point after
        /// Logic_to_Physics has been applied to it, so the two pairs describe one position in two
        /// coordinate systems.
        /// </summary>
        public MouseEventArgument(MouseEventArgs args, Utilities.Transform.TransformMatrix matrix)
        {
            button = args.Button;
            clicks = args.Clicks;

            Point point = new Point((double)args.X, (double)args.Y);
            source_x = point.X;
            source_y = point.Y;

            matrix.Logic_to_Physics(point);
            this.x = point.X;
            this.y = point.Y;

            delta = args.Delta;
        }

        /// <summary>
        /// Builds the argument from a position already in the converted system. The point is cloned
        /// so the caller's object is left as it was, and its values become x and y. The clone is
        /// then passed through Physics_to_Logic to get the source values, which is the reverse of
        /// the other constructor.
        /// </summary>
        public MouseEventArgument(MouseEventArgs args, Point point, Utilities.Transform.TransformMatrix matrix)
        {
            button = args.Button;
            clicks = args.Clicks;

            Point p = point.Clone();

            x = p.X;
            y = p.Y;

            matrix.Physics_to_Logic(p);
            source_x = p.X;
            source_y = p.Y;

            delta = args.Delta;
        }

        public MouseButtons Button
        {
            get
            {
                return button;
            }
        }

        public int Clicks
        {
            get
            {
                return clicks;
            }
        }

        public int Delta
        {
            get
            {
                return delta;
            }
        }

        /// <summary>
        /// Returns a new Point on each read, so changing the result does not change this argument.
        /// </summary>
        public Point Location
        {
            get
            {
                return new Point(x, y);
            }
        }

        public double X
        {
            get
            {
                return x;
            }
        }

        public double Y
        {
            get
            {
                return y;
            }
        }

        public double SourceX
        {
            get
            {
                return source_x;
            }
        }

        public double SourceY
        {
            get
            {
                return source_y;
            }
        }

        public Point SourceLocation
        {
            get
            {
                return new Point(source_x, source_y);
            }
        }
    }

    /// <summary>
    /// For Shape actions
    /// </summary>
    [Serializable()]
    public class ShapeManager : List<ShapeLayer>
    {
        /// <summary> manager</summary>
        Manager manager = null;
        /// <summary> UndoManager</summary>
        [NonSerialized]
        UndoManager undo_manager = null;
        /// <summary> Canvas </summary>
        [NonSerialized]
        Canvas canvas = null;
        /// <summary> Viewport </summary>
        [NonSerialized]
        Viewport viewport = null;
        /// <summary> InitializeShapeLayer </summary>
        [NonSerialized]
        ShapeLayer initialize_shape_layer = null;
        /// <summary> Active ShapeLayer </summary>
        ShapeLayer active_shape_layer = null;
        /// <summary> SelectedShapeList </summary>
        private List<Shape> selected_shape_list = new List<Shape>();
        /// <summary> SelectShapesBorder </summary>
        [NonSerialized]
        SelectShapesBorder select_shapes_border = null;
        /// <summary> start_mouse_point </summary>
        Point start_mouse_point = new Point();
        /// <summary> last_mouse_point </summary>
        Point last_mouse_point = new Point();
        /// <summary> mouse_down </summary>
        bool mouse_down = false;
        /// <summary> CreatingShape </summary>
        Shape creating_shape = null;
        /// <summary> CenterShape </summary>
        Shape center_shape = null;
        /// <summary> DebugStr </summary>
        string debug_str = null;
        /// <summary> ToolbarState state</summary>
        [NonSerialized]
        ToolbarState toolbar_state = ToolbarState.eSelect;
        /// <summary> ReversibleRectangle </summary>
        [NonSerialized]
        ReversibleRectangle reversible_rectangle = null;
        /// <summary>是否开始测试图元</summary>
        bool start_test_shape = false;
        // 当前响应的图元
        List<Shape> tested_shape_list = new List<Shape>();
        /// <summary></summary>
        bool show_tested_shape_news = false;
        /// <summary>
        /// Set through ControlPointChanged. OnMouseUp reads it to store one Update undo step for
        /// the selection and then resets it to false.
        /// </summary>
        bool control_point_changed = false;
        /// <summary>
        /// Created by InitialTooltip in the constructor. ShowTooltip shows or hides it over the
        /// control that sent the mouse event.
        /// </summary>
        private cToolTip m_Tooltip;

        /// <summary>
        /// Manager
        /// </summary>
        public Manager Manager
        {
            get
            {
                return manager;
            }
        }

        /// <summary>
        /// UndoManager
        /// </summary>
        public UndoManager UndoManager
        {
            get
            {
                return undo_manager;
            }
        }

        /// <summary>
        /// Canvas
        /// </summary>
        public Canvas Canvas
        {
            get
            {
                return canvas;
            }
        }

        /// <summary>
        /// 可视区
        /// </summary>
        public Viewport Viewport
        {
            get
            {
                return viewport;
            }
        }

        /// <summary>
        /// 初始图层
        /// </summary>
        public ShapeLayer InitializeShapeLayer
        {
            get
            {
                return initialize_shape_layer;
            }
        }

        /// <summary>
        /// 活动图层
        /// </summary>
        public ShapeLayer ActiveShapeLayer
        {
            get
            {
                // When no layer is active, the last layer in the list is chosen, or the temporary
                // layer if the list is empty. The choice is cached, so a layer added later does
                // not become active until the field is null again, for example after
                // SetActiveLayerByName is given an unknown name.
                if (active_shape_layer == null)
                {
                    if (this.Count > 0)
                    {
                        active_shape_layer = this[Count - 1];
                    }
                    else
                    {
                        active_shape_layer = initialize_shape_layer;
                    }
                }
                return active_shape_layer;
            }
            set
            {
                active_shape_layer = value;
            }
        }

        /// <summary>
        /// 选中图元
        /// </summary>
        public List<Shape> SelectedShapeList
        {

            get
            {
                return selected_shape_list;
            }

        }

        /// <summary>
        /// 选中图元边框
        /// </summary>
        public SelectShapesBorder SelectShapesBorder
        {
            get
            {
                return select_shapes_border;
            }
        }

        /// <summary>
        /// 鼠标按下初始点。
        /// </summary>
        public Point StartMouseDownPoint
        {
            get
            {
                return start_mouse_point;
            }
            set
            {
                start_mouse_point = value;
            }
        }

        /// <summary>
        /// 鼠标移动时上一次的点。
        /// </summary>
        public Point LastMouseDownPoint
        {
            get
            {
                return last_mouse_point;
            }
            set
            {
                last_mouse_point = value;
            }
        }

        /// <summary>
        /// 鼠标
        /// </summary>
        public bool MouseDown
        {
            get
            {
                return mouse_down;
            }
            set
            {
                mouse_down = value;
            }
        }

        /// <summary>
        /// 可创建图元
        /// </summary>
        public Shape CreatingShape
        {
            get
            {
                return creating_shape;
            }
            set
            {
                creating_shape = value;
            }
        }

        /// <summary>
        /// CenterShape
        /// </summary>
        public Shape CenterShape
        {
            get
            {
                return center_shape;
            }
            set
            {
                this.center_shape = value;
            }
        }

        /// <summary>
        /// 状态栏字符串
        /// </summary>
        public string DebugStr
        {
            get
            {
                return debug_str;
            }
            set
            {
                debug_str = value;
            }
        }

        /// <summary>
        /// ToolbarState
        /// </summary>
        public ToolbarState ToolbarState
        {
            get
            {
                return toolbar_state;
            }
        }

        /// <summary>
        /// 测试图元
        /// </summary>
        public bool StartTestShape
        {
            get
            {
                // Hover testing runs only when the flag is set and the toolbar is in select or
                // well-net creation mode. In any other mode this reads false even when the flag is
                // true, and ShowTooltip then hides the tooltip.
                return start_test_shape && (toolbar_state == ToolbarState.eSelect || toolbar_state == ToolbarState.eCreateWellNet);
            }
            set { start_test_shape = value; }
        }

        /// <summary>
        /// 测试的图元
        /// </summary>
        /// <returns></returns>
        public bool ShowTestShapeNews
        {
            get
            {
                return show_tested_shape_news;
            }
            set { show_tested_shape_news = value; }
        }
        public bool ControlPointChanged
        {
            get
            {
                return control_point_changed;
            }
            set { control_point_changed = value; }
        }
        /// <summary>
        /// ShapeManager construction function
        /// </summary>
        /// <param name="manager">main manager</param>
        /// <param name="control">display form</param>
        public ShapeManager(Manager manager, Control control)
        {
            // Order matters here: the canvas must exist before the viewport is given its default
            // extent from the canvas rectangle. The reversible rectangle is wired to
            // OnSelectRectange so that a finished rubber-band drag selects shapes. Fields marked
            // NonSerialized are set only in this constructor, so an instance restored by
            // BinaryFormatter, which does not run constructors, has them null.
            this.manager = manager;

            undo_manager = new UndoManager(this);
            canvas = new Canvas(control);

            viewport = new Viewport(this);
            viewport.DefaultViewport(canvas.GetRectangle().Left, canvas.GetRectangle().Right,
                                     canvas.GetRectangle().Top, canvas.GetRectangle().Bottom);

            initialize_shape_layer = new ShapeLayer(this, "临时图层");
            select_shapes_border = new SelectShapesBorder(this);
            reversible_rectangle = new ReversibleRectangle(control);
            reversible_rectangle.OnSelectRectangle += new ReversibleRectangle.SelectRectange(OnSelectRectange);
            InitialTooltip();
        }

        /// <summary>
        /// 初始化工具提示
        /// </summary>
        private void InitialTooltip()
        {
            m_Tooltip = new cToolTip();
            m_Tooltip.AutoPopDelay = 5000;
            m_Tooltip.InitialDelay = 1000;
            m_Tooltip.ReshowDelay = 500;
            m_Tooltip.ShowAlways = false;
            m_Tooltip.TitleImage = Resources._08002;
            m_Tooltip.TextImage = Resources._08001;
            m_Tooltip.ToolTipIcon = ToolTipIcon.None;
            m_Tooltip.Active = true;
        }
        private void OnSelectRectange(object sender, Rectangle rect)
        {
            // The rectangle arrives in control coordinates from the rubber band. It is normalized
            // so that left and top are the smaller values even when the drag went up or left, then
            // converted with Logic_to_Physics into the system the layers select in. The canvas is
            // repainted only when Select reports a change.
            rect.Normalize();
            viewport.TransformMatrix.Logic_to_Physics(rect);
            if (Select(rect))
            {
                this.Canvas.Invalidate();
            }
        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="graphics">graphics</param>
        public virtual void Draw(Graphics graphics)
        {
            // Paint order sets the stacking. First the background and the canvas border, then the
            // layers from the last index down to index 0, so index 0 is painted last and appears
            // on top. After that come the temporary layer, the selection border clipped to the
            // canvas interior, and finally the status text.
            Utilities.Transform.TransformMatrix transformMatrix = viewport.TransformMatrix;

            graphics.Clear(Color.White);

            canvas.DrawGlobalBorder(graphics, transformMatrix);

            for (int i = Count - 1; i > -1; i--)
            {
                this[i].Draw(graphics, transformMatrix);
            }

            initialize_shape_layer.Draw(graphics, transformMatrix);

            // The clip is replaced for the selection border only and reset right after, so the
            // status text drawn next is not clipped.
            graphics.SetClip(GetClipRegion(ClipRegionType.eInCanvas), CombineMode.Replace);
            select_shapes_border.Draw(graphics, transformMatrix);
            graphics.ResetClip();

            graphics.DrawString(debug_str, new System.Drawing.Font("宋体", 12), new System.Drawing.SolidBrush(Color.Red), new PointF(30, 30));
        }

        /// <summary>
        /// 裁剪区域
        /// </summary>
        /// <param name="clip_region_type"></param>
        /// <returns></returns>
        public Region GetClipRegion(ClipRegionType clip_region_type)
        {
            // eAll gives an unbounded region, while eInCanvas and any unlisted value give the
            // canvas interior. eInBoundary uses the path of the first shape in the layer named
            // 边界线, but only if that shape is a Boundary; otherwise the result stays null and
            // callers must handle that.
            Region retult = null;
            switch (clip_region_type)
            {
                case ClipRegionType.eAll:
                    retult = new Region();
                    retult.MakeInfinite();
                    break;
                case ClipRegionType.eInCanvas:
                    retult = new Region(canvas.InnerRectangle.ToRectangleF());
                    break;
                case ClipRegionType.eInBoundary:
                    Boundary boundary = null;
                    ShapeLayer shapeLayer = GetShapeLayerByName("边界线");
                    if (shapeLayer != null && shapeLayer.Count > 0)
                    {
                        boundary = shapeLayer[0] as Boundary;
                    }

                    if (boundary != null)
                    {
                        retult = new Region(boundary.Path);
                    }
                    break;
                default:
                    retult = new Region(canvas.InnerRectangle.ToRectangleF());
                    break;
            }

            return retult;
        }

        /// <summary>
        /// 保存最新图元
        /// </summary>
        public void SaveShapes()
        {
            // Asks every layer in the list, in list order, to write its shapes to the database.
            foreach (ShapeLayer shape_layer in this)
            {
                shape_layer.SaveToDatabase();
            }
        }

        public void SetActiveLayerByName(string layer_name)
        {
            // GetShapeLayerByName returns null when no layer has that name, which clears the
            // active layer. The ActiveShapeLayer getter then falls back to the last layer.
            active_shape_layer = GetShapeLayerByName(layer_name);
        }

        public ShapeLayer GetShapeLayerByName(string layer_name)
        {
            // Linear search by exact, case-sensitive name; if names repeat, the first match in
            // list order wins.
            foreach (ShapeLayer shapeLayer in this)
            {
                if (shapeLayer.Name == layer_name)
                {
                    return shapeLayer;
                }
            }
            return null;
        }

        public Dictionary<string, Shape> GetShapeWellList()
        {
            // Returns null when the well layer is missing or is not a ShapeLayerWell. Shapes are
            // keyed by Name and the first shape with a given name is kept; later ones with the
            // same name are skipped instead of throwing on a duplicate key.
            ShapeLayerWell layer = GetShapeLayerByName("井位图") as ShapeLayerWell;
            if (layer != null)
            {
                Dictionary<string, Shape> well_shape = new Dictionary<string, Shape>();
                foreach (Shape shape in layer)
                {
                    if (!well_shape.ContainsKey(shape.Name))
                        well_shape.Add(shape.Name, shape);
                }
                return well_shape;
            }
            return null;
        }
        /// <summary>
        /// 改变图层位置。
        /// </summary>
        /// <param name="i"></param>
        /// <param name="shape_layer"></param>
        public void MoveShapeLayer(int i, ShapeLayer shape_layer)
        {
            // The index applies to the list after removal. For layers [A, B, C], moving A to 2
            // gives [B, C] and then [B, C, A]. A layer not yet in the list is simply inserted.
            this.Remove(shape_layer);
            this.Insert(i, shape_layer);
        }

        public void SetShapeListDirty(List<Shape> shapelist, bool is_edit)
        {
            // Sets the Edited flag of every shape in the given list. OnMouseMove uses it to mark
            // the selected shapes as changed after they respond to a drag.
            for (int i = 0; i < shapelist.Count; i++)
            {
                shapelist[i].Edited = is_edit;
            }
        }
        #region  Shape Order
        /// <summary>
        /// Move selected shape to tpop
        /// </summary>
        public void SendToTop()
        {
            // The reordering is done by each shape itself, one at a time in selection order; the
            // manager keeps no ordering state.
            foreach (Shape shape in selected_shape_list)
            {
                shape.SendToTop();
            }
        }

        /// <summary>
        /// Move selected shape to bottom
        /// </summary>
        public void SendToBottom()
        {
            foreach (Shape shape in selected_shape_list)
            {
                shape.SendToBottom();
            }
        }

        /// <summary>
        /// Move selected shape up
        /// </summary>
        public void SendToUp()
        {
            foreach (Shape shape in selected_shape_list)
            {
                shape.SendToUp();
            }
        }

        /// <summary>
        /// Move selected shape down
        /// </summary>
        public void SendToDown()
        {
            foreach (Shape shape in selected_shape_list)
            {
                shape.SendToDown();
            }
        }
        #endregion

        #region Select Shape
        /// <summary>
        /// Called after selected shape changed.
        /// </summary>
        public void AfterSelectedShapeListChanged()
        {
            // Both the property grid and the selection border read the selection list, so this
            // must run after every change to it.
            manager.MainForm.UpdatePropertyGrid();
            select_shapes_border.UpdateBorderRectangle();
        }

        /// <summary>
        /// Exist selected shape
        /// </summary>
        /// <returns></returns>
        public bool IsSelectShape()
        {
            return selected_shape_list.Count != 0;
        }

        /// <summary>
        /// 选择对象
        /// </summary>
        /// <param name="shape">shape to select</param>
        public void Select(Shape shape)
        {
            // Clearing first makes this a single-shape selection even when other shapes were
            // selected before.
            ClearSelectShape();
            selected_shape_list.Add(shape);

            AfterSelectedShapeListChanged();
        }


        /// <summary>
        /// 通过鼠标事件选择要素
        /// </summary>
        /// <param name="e"></param>
        public bool Select(MouseEventArgument e)
        {
            // Hit testing gives the active layer priority: if it returns a shape, that shape alone
            // is selected. Otherwise the other layers are tried in index order and the first hit
            // ends the search, so at most one shape is selected. The result is true when the
            // selection was non-empty before or is non-empty now, which is whenever a repaint may
            // be needed.
            bool need_refresh = ClearSelectShape();
            if (ActiveShapeLayer != null)
            {
                Shape shape = ActiveShapeLayer.Select(e);
                if (shape != null)
                {
                    selected_shape_list.Add(shape);
                }
            }

            if (selected_shape_list.Count == 0)
            {
                for (int i = 0; i < Count; i++)
                {
                    ShapeLayer shape_layer = this[i];
                    // The active layer is skipped here because it was already tested above.
                    if (!shape_layer.Equals(ActiveShapeLayer))
                    {
                        Shape shape = shape_layer.Select(e);
                        if (shape != null)
                        {
                            selected_shape_list.Add(shape);
                            break;
                        }
                    }
                }
            }


            if (need_refresh || selected_shape_list.Count != 0)
            {
                AfterSelectedShapeListChanged();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 通过范围选择要素
        /// </summary>
        /// <param name="rc"></param>
        /// <returns></returns>
        public bool Select(Utilities.Geometry.Rectangle rc)
        {
            // Unlike the point form, every layer contributes all the shapes it reports for the
            // rectangle, so the selection may span several layers.
            bool need_refresh = ClearSelectShape();
            for (int i = 0; i < Count; i++)
            {
                List<Shape> list = this[i].Select(rc);
                selected_shape_list.AddRange(list);
            }



            if (need_refresh || selected_shape_list.Count != 0)
            {
                AfterSelectedShapeListChanged();
                return true;
            }

            return false;
        }
        /// <summary>
        /// 去掉已选要素
        /// </summary>
        public bool ClearSelectShape()
        {
            // Each shape is unflagged before it is dropped from the list. Listeners are notified
            // only if something was actually cleared, and the return value tells callers whether
            // the display needs refreshing.
            bool need_refresh = selected_shape_list.Count != 0 ? true : false;
            foreach (Shape shape in selected_shape_list)
            {
                shape.Selected = false;
            }
            selected_shape_list.Clear();

            if (need_refresh)
            {
                AfterSelectedShapeListChanged();
            }

            return need_refresh;
        }
        #endregion

        /// <summary>
        /// 定位井点
        /// </summary>
        /// <param name="well_name"></param>
        public void FindWell(string well_name)
        {
            // The canvas centre is converted into the map system. The viewport is then shifted by
            // the gap between the well's SJX/SJY and that centre, so the well lands in the middle:
            // for a centre at (100, 200) and a well at (150, 260) the shift is (50, 60). An
            // unknown well ID returns without any change.
            Point p = this.Canvas.GetRectangle().CentralPoint.Clone();
            viewport.TransformMatrix.Logic_to_Physics(p);

            WellDataRecord well_new = this.Manager.DataManager.GetWellDataRecordByWellID(well_name);
            if (well_new == null) return;

            viewport.Translate(well_new.SJX - p.X, well_new.SJY - p.Y);

            // The centre is converted again because Translate changed the transform. The marker
            // shape's first point is moved there and the marker is made visible.
            p = this.Canvas.GetRectangle().CentralPoint.Clone();
            viewport.TransformMatrix.Logic_to_Physics(p);

            if (CenterShape != null)
            {
                CenterShape[0] = p;
                CenterShape.Visible = true;
            }

            canvas.Invalidate();
        }
        /// <summary>
        /// 加载图层数据
        /// </summary>
        public void Load()
        {
            foreach (ShapeLayer shapeLayer in this)
            {
                shapeLayer.Load();
            }
        }

        /// <summary>
        /// 保存图层数据
        /// </summary>
        public void Save()
        {
            foreach (ShapeLayer shapeLayer in this)
            {
                shapeLayer.Save();
            }
        }

        protected void SaveToDatabase()
        {
            foreach (ShapeLayer shapeLayer in this)
            {
                shapeLayer.SaveToDatabase();
            }
        }

        protected void SaveToFile()
        {
            foreach (ShapeLayer shapeLayer in this)
            {
                shapeLayer.SaveToFile();
            }
        }

        /// <summary>
        /// save the data in the Layer by *.sobj
        /// </summary>
        public bool SaveSelected()
        {
            // Writes the selected shapes as one List<Shape> with BinaryFormatter to a file the
            // user picks, so every shape type in the list must be serializable. Returns false when
            // nothing is selected, when the dialog is cancelled, or after an exception has been
            // shown.
            List<Shape> shapelist = this.SelectedShapeList;//a select shape colleactions.
            if (shapelist != null && shapelist.Count > 0)
            {
                try
                {
                    Stream myStream;
                    SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                    saveFileDialog1.DefaultExt = "sobj";
                    saveFileDialog1.Title = "Save as sobj";
                    saveFileDialog1.Filter = "sobj files (*.sobj)|*.sobj|All files (*.*)|*.*";
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        if ((myStream = saveFileDialog1.OpenFile()) != null)
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            bf.Serialize(myStream, shapelist);
                            myStream.Close();
                            return true;
                        }
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Exception:" + e.ToString(), "Save error:");
                }
            }
            return false;
        }

        /// <summary>
        /// Load the data of sobj
        /// </summary>
        /// <returns></returns>
        public bool LoadObj()
        {
            try
            {
                Stream myStream;
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.DefaultExt = "sobj";
                openFileDialog1.Title = "Load sobj";//a dialog title
                openFileDialog1.Filter = "frame files (*.sobj)|*.sobj|All files (*.*)|*.*";
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    if ((myStream = openFileDialog1.OpenFile()) != null)
                    {
                        // Reads back a List<Shape> written by SaveSelected, with ShapeFileBinder
                        // deciding how type names are resolved. The shapes are appended to the
                        // active layer rather than replacing its contents. Exceptions are shown in
                        // a message box and the method returns false.
                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Binder = new ShapeFileBinder();
                        List<Shape> shapelist = (List<Shape>)bf.Deserialize(myStream);
                        ActiveShapeLayer.AddList(shapelist);
                        myStream.Close();

                        canvas.Invalidate();
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception:" + e.ToString(), "Load error:");
            }
            return false;
        }
        #region 鼠标响应

        public void SetToolbarState(ToolbarState state)
        {
            // Only a real change of mode drops the shape under construction, so choosing the same
            // tool again keeps it. The cursor is set in either case: custom icons for dragging and
            // measuring, the default cursor otherwise.
            if (toolbar_state != state)
            {
                toolbar_state = state;
                creating_shape = null;
            }

            switch (toolbar_state)
            {
                case ToolbarState.eDragView:
                    manager.MainForm.PictureBox.Cursor = new System.Windows.Forms.Cursor(Resources.hand.GetHicon());
                    break;
                case ToolbarState.eCreateMeasureLength:
                    manager.MainForm.PictureBox.Cursor = new System.Windows.Forms.Cursor(Resources.MeasureLength.GetHicon());
                    break;
                case ToolbarState.eCreateMeasureArea:
                    manager.MainForm.PictureBox.Cursor = new System.Windows.Forms.Cursor(Resources.MeasureArea.GetHicon());
                    break;
                default:
                    manager.MainForm.PictureBox.Cursor = Cursors.Default;
                    break;
            }
        }

        public void UpdateCursorIcons()
        {
            if (toolbar_state != ToolbarState.eShapeTool)
                return;

            if (selected_shape_list.Count == 1)
            {
                Shape shape = selected_shape_list[0];
                if (shape.TestPointList.Count == 1)
                {
                    return;
                }
            }
        }

        #region Mouse event
        public void OnMouseDown(object sender, MouseEventArgument e)
        {
            // Both the start and last points take the converted position of the press. OnMouseMove
            // measures drag deltas against last_mouse_point.
            start_mouse_point = e.Location;
            last_mouse_point = e.Location;

            Point cur_mouse_point = last_mouse_point;//The point in Physics coordinate
            mouse_down = true;
            bool repaint = false;

            if (e.Button == MouseButtons.Left)
            {
                switch (toolbar_state)
                {
                    case ToolbarState.eSelect://Select state
                        // The selection border gets the press first, for example on its handles.
                        // Hit selection runs only if the border did not respond, then the selected
                        // shapes get the press, and the rubber band starts only when nothing at
                        // all responded.
                        repaint |= select_shapes_border.OnMouseDown(sender, e);
                        if (!repaint)
                        {
                            repaint |= Select(e);
                        }
                        for (int i = 0; i < selected_shape_list.Count; i++)
                        {
                            repaint |= selected_shape_list[i].OnMouseDown(sender, e);
                        }
                        if (!repaint)
                        {
                            reversible_rectangle.OnMouseDown(sender, e);
                        }
                        break;
                    case ToolbarState.eCreateLines:
                        // The line and polygon tools differ only in the closed flag. The measuring
                        // tools build Measure shapes and well-net creation builds WellNet shapes,
                        // all chosen by type name.
                        repaint = CreateCurve(sender, e, cur_mouse_point, repaint, false, "VELVEMEX.ShapeFramework.Curve");
                        break;
                    case ToolbarState.eCreatePolygon:
                        repaint = CreateCurve(sender, e, cur_mouse_point, repaint, true, "VELVEMEX.ShapeFramework.Curve");
                        break;
                    case ToolbarState.eCreateMeasureLength:
                        // measure is curve in addition
                        repaint = CreateCurve(sender, e, cur_mouse_point, repaint, false, "VELVEMEX.ShapeFramework.Measure");
                        break;
                    case ToolbarState.eCreateMeasureArea:
                        // measure is curve in addition
                        repaint = CreateCurve(sender, e, cur_mouse_point, repaint, true, "VELVEMEX.ShapeFramework.Measure");
                        break;
                    case ToolbarState.eCreateWellNet:
                        repaint = CreateCurve(sender, e, cur_mouse_point, repaint, false, "VELVEMEX.ShapeFramework.WellNet");
                        break;
                }
            }

            if (repaint)
            {
                this.Canvas.Invalidate();
            }
        }

        /// <summary>
        /// Create the shape of Curve and Curve_closed
        /// </summary>
        /// <param name="sender">form object</param>
        /// <param name="e">mouse event</param>
        /// <param name="cur_mouse_point">current mouse point</param>
        /// <param name="response">whether need redraw sign</param>
        /// <param name="closed">if the curve is a polygon</param>
        /// <param name="obj_type">full type name of the shape to create</param>
        /// <returns></returns>
        private bool CreateCurve(object sender, MouseEventArgument e, Point cur_mouse_point, bool response, bool closed, string obj_type)
        {
            // While a shape is under construction, each press is forwarded to it. Otherwise a new
            // shape is built by reflection from the type name, which needs a public constructor
            // taking (ShapeLayer, bool), and the shape is seeded with the press point.
            // Type.GetType with a name that is not assembly-qualified searches only the calling
            // assembly and mscorlib. Both branches return true, so the caller always repaints.
            if (creating_shape != null)
            {
                response |= creating_shape.OnMouseDown(sender, e);
            }
            else
            {
                Type t = Type.GetType(obj_type);
                Shape shape = Activator.CreateInstance(t, ActiveShapeLayer, closed) as Shape;

                shape.Add(cur_mouse_point);
                shape.Edited = true;
                creating_shape = shape;
                response = true;
            }

            return true;
        }

        public void OnMouseMove(object sender, MouseEventArgument e)
        {
            Point cur_mouse_point = e.Location;//Physics* coordinate
            bool response = false;

            switch (toolbar_state)
            {
                case ToolbarState.eSelect:
                    // Selected shapes get the move first, and the first one that responds ends the
                    // loop. The selection border, and after it the rubber band, see the move only
                    // when no shape responded. Any response marks all selected shapes as edited.
                    for (int i = 0; i < selected_shape_list.Count; i++)
                    {
                        response |= selected_shape_list[i].OnMouseMove(sender, e);
                        if (response)
                        {
                            break;
                        }
                    }
                    if (!response)
                    {
                        response |= select_shapes_border.OnMouseMove(sender, e);
                    }
                    if (!response)
                    {
                        reversible_rectangle.OnMouseMove(sender, e);
                    }

                    if (response)
                    {
                        SetShapeListDirty(selected_shape_list, true);//set shape dirty
                    }
                    break;
                case ToolbarState.eDragView:
                    // The view moves, not the shapes: the viewport is translated by the negative
                    // of the pointer delta since the last move. For a pointer move of (+5, -3) the
                    // call is Translate(-5, 3). A zero delta reports no response, so no repaint
                    // follows.
                    if (mouse_down)
                    {
                        //通过拖动显示更大范围数据，且不能改变顶点。且需要计算UI上移动距离对应现实的距离
                        double move_y = cur_mouse_point.X - last_mouse_point.X;
                        double move_x = cur_mouse_point.Y - last_mouse_point.Y;
                        viewport.Translate(-move_y, -move_x);
                        response = move_y != 0 || move_x != 0;
                    }
                    break;
                case ToolbarState.eCreateWellNet:
                    // Well-net creation follows the pointer only while the button is held and a
                    // shape is under construction.
                    if (mouse_down && creating_shape != null)
                    {
                        creating_shape.OnMouseMove(sender, e);
                        response = true;                        
                    }
                    
                    break;
            }

            //1.记录上一点的坐标,为下一次计算相对位置作准备
            last_mouse_point = new Point(e.SourceX, e.SourceY);
            // last_mouse_point is rebuilt from the raw position using the transform as it stands
            // after any Translate above. The next drag delta is therefore taken against this
            // screen point in the current view, not against the converted location held by e,
            // which was computed before the translation.
            viewport.TransformMatrix.Logic_to_Physics(last_mouse_point);
            //2. Show Tooltip
            ShowTooltip(sender, e);

            if (response)
            {
                // Refresh paints at once rather than queuing an Invalidate, so dragging and
                // hovering update without waiting for the next paint message.
                this.Canvas.Refresh();
            }
        }

        /// <summary>
        /// 显示工具提示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowTooltip(object sender, MouseEventArgument e)
        {
            //IMPORTANT:当图形比较复杂的时候，显示时可能会闪烁。
            if (!StartTestShape)
            {
                // The tooltip is hidden straight away when hover testing is off for this mode.
                m_Tooltip.Hide((Control)sender);
                return;
            }
            bool is_the_first_test = false;//是否与上次首个测试图元相同
            // test shape
            List<Shape> new_tested_shape_list = TestShape(e);
            // draw test
            if (new_tested_shape_list.Count > 0)
            {
                for (int i = 0; i < new_tested_shape_list.Count; i++)
                {
                    // Each newly hit shape is invalidated so its hover appearance is redrawn.
                    new_tested_shape_list[i].Invalidate();
                }
            }
            // True when the first hit shape is the same object as on the previous move. The
            // tooltip is then left as it is instead of being rebuilt on every move over the same
            // shape.
            is_the_first_test = new_tested_shape_list.Count > 0 && tested_shape_list.Count > 0 && (object)tested_shape_list[0] == (object)new_tested_shape_list[0];

            // The new list replaces the old one even when the tooltip is switched off, because
            // GetMinDistansTestedPoint and OnMouseUp read tested_shape_list.
            tested_shape_list = new_tested_shape_list;
            if (!show_tested_shape_news)//此处不会产生性能问题
            {
                m_Tooltip.Hide((Control)sender);
                return;
            }
            if (!is_the_first_test)
            {
                string[,] strs = null;
                if (tested_shape_list.Count > 0 && !string.IsNullOrEmpty(tested_shape_list[0].Tooltip))
                {
                    // The shape's Tooltip text is parsed into key/value rows. The value of the
                    // first row becomes the title and the whole table the body, shown at the raw
                    // control position.
                    strs = GetWellInfo(tested_shape_list[0].Tooltip);
                    if (strs != null)
                    {
                        m_Tooltip.ToolTipTitle = strs[0, 1];
                        m_Tooltip.TextInfo = strs;
                        m_Tooltip.Show("11", (Control)sender, (int)e.SourceX, (int)e.SourceY);
                    }

                    if (!is_the_first_test && tested_shape_list[0].Tooltip != null && tested_shape_list[0].Tooltip != "")
                    {
                        strs = GetWellInfo(tested_shape_list[0].Tooltip);
                        if (strs != null)
                        {
                            m_Tooltip.ToolTipTitle = strs[0, 1];
                            m_Tooltip.TextInfo = strs;
                            m_Tooltip.Show("11", (Control)sender, (int)e.SourceX, (int)e.SourceY);
                        }
                    }
                }
                else
                {
                    // No hit, or a first hit with empty tooltip text, hides the tooltip.
                    m_Tooltip.Hide((Control)sender);
                }                    
            }                                  
        }


        private static string[,] GetWellInfo(string Remarks)
        {
            // Splits on ';' into rows and splits each row once at its first ':', so "A:1;B:x:y"
            // gives the rows (A, 1) and (B, x:y). A row without ':' stays as two nulls, and blank
            // or whitespace-only input returns null. Null input would throw on Trim, which
            // ShowTooltip avoids by checking the text first.
            if (Remarks.Trim() != "")
            {
                string[] str = Remarks.Split(new char[] { ';' });
                string[,] strs = new string[str.Length, 2];
                for (int i = 0; i < str.Length; i++)
                {
                    if (str[i].Split(new char[] { ':' }, 2).Length == 2)
                    {
                        strs[i, 0] = str[i].Split(new char[] { ':' }, 2)[0];
                        strs[i, 1] = str[i].Split(new char[] { ':' }, 2)[1];
                    }

                }
                return strs;
            }
            return null;
        }

        /// <summary>
        /// 鼠标停下时定位图元
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private List<Shape> TestShape(MouseEventArgument e)
        {
            // Unlike Select, every layer adds all its hits to one list, with the active layer
            // first. Index 0 is therefore a shape of the active layer whenever that layer has a
            // hit, and ShowTooltip uses that entry.
            List<Shape> new_tested_shape_list = new List<Shape>();
            if (ActiveShapeLayer != null)
            {
                ActiveShapeLayer.TestShape(e, new_tested_shape_list);
            }
            for (int i = 0; i < Count; i++)
            {
                ShapeLayer shapeLayer = this[i];
                if (!shapeLayer.Equals(ActiveShapeLayer))
                {
                    shapeLayer.TestShape(e, new_tested_shape_list);
                }
            }

            return new_tested_shape_list;
        }

        public Point GetMinDistansTestedPoint(MouseEventArgument e, Utilities.Transform.TransformMatrix matrix)
        {
            // Snaps to the nearest vertex of the hovered shapes. For shapes in screen coordinates,
            // the distance to the raw position is scaled by matrix.resolution and the winning
            // vertex is converted with Logic_to_Physics; other shapes are measured against the
            // converted position. If the best distance exceeds 20 × resolution, the pointer's own
            // location is returned. With resolution 0.5 the limit is 10, so a map vertex 6 away is
            // taken, while a screen vertex 30 pixels away (30 × 0.5 = 15) is not.
            double min = Double.MaxValue;
            // Clones are returned, so callers may change the point without moving a vertex or the
            // argument.
            Point p = e.Location.Clone();
            foreach (Shape shape in tested_shape_list)
            {
                if (shape.ScreenCoordinate)
                {
                    foreach (Point item in shape)
                    {
                        double d = Math.Sqrt(Math.Pow(item.X - e.SourceX, 2) + Math.Pow(item.Y - e.SourceY, 2)) * matrix.resolution;
                        if (min > d)
                        {
                            min = d;
                            p = item.Clone();
                            matrix.Logic_to_Physics(p);
                        }
                    }
                }
                else
                {
                    foreach (Point item in shape)
                    {
                        double d = Math.Sqrt(Math.Pow(item.X - e.X, 2) + Math.Pow(item.Y - e.Y, 2));
                        if (min > d)
                        {
                            min = d;
                            p = item.Clone();
                        }
                    }
                }
            }

            if (min > 20 * matrix.resolution)
            {
                return e.Location.Clone();
            }
            else
            {
                return p;
            }
        }

        //IMPORTANT: 执行修改完成后进行的操作
        public void OnMouseUp(object sender, MouseEventArgument e)
        {
            // The flag is cleared first, so any OnMouseMove after the release no longer drags the
            // view or a well net.
            mouse_down = false;

            switch (toolbar_state)
            {
                case ToolbarState.eSelect:
                    reversible_rectangle.OnMouseUp(sender, e);
                    break;
            }

            // A shape under construction receives the release on its own; otherwise every selected
            // shape receives it.
            if (creating_shape != null)
            {
                creating_shape.OnMouseUp(sender, e);
            }
            else
            {
                foreach (Shape shape in selected_shape_list)
                {
                    shape.OnMouseUp(sender, e);
                }
            }

            for (int i = 0; i < tested_shape_list.Count; i++)
            {
                tested_shape_list[i].Invalidate();
            }

            if (ControlPointChanged)
            {
                // The undo record holds the selected shapes followed by the Childrens of each one,
                // copied into a new list so later selection changes do not alter it. The flag is
                // cleared afterwards so one edit is stored only once.
                List<Shape> listtemp = new List<Shape>(SelectedShapeList.Count);
                listtemp.AddRange(SelectedShapeList);
                for (int i = 0; i < SelectedShapeList.Count; i++)
                {
                    if (SelectedShapeList[i].Childrens != null)
                        listtemp.AddRange(SelectedShapeList[i].Childrens);
                }

                this.UndoManager.StoreChange(UndoChange.Operation.Update, listtemp); 
                ControlPointChanged = false;
            }            
        }
        //IMPORTANT:执行修改完成后进行的操作
        public void OnMouseDoubleClick(object sender, MouseEventArgument e)
        {
            bool repaint = false;
            if (e.Button == MouseButtons.Left)
            {
                // A double-click goes only to the shape under construction if there is one;
                // otherwise it goes to every selected shape.
                if (creating_shape != null)
                {
                    repaint |= creating_shape.OnMouseDoubleClick(sender, e);
                }
                else if (selected_shape_list.Count != 0)
                {
                    for (int i = 0; i < selected_shape_list.Count; i++)
                    {
                        repaint |= selected_shape_list[i].OnMouseDoubleClick(sender, e);
                    }
                }
            }

            if (repaint)
            {
                this.Canvas.Invalidate();
            }
        }

        /// <summary>
        /// 滚轮缩放地图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnMouseWheel(object sender, MouseEventArgument e)
        {
            // Only the sign of Delta matters: positive zooms in, negative zooms out, and zero is
            // ignored. Each event gives one zoom step whatever its size.
            if (e.Delta != 0)
            {
                if (e.Delta > 0)
                {
                    viewport.ZoomIn();
                }
                else
                {
                    viewport.ZoomOut();
                }
                this.Canvas.Invalidate();
            }
        }

        public void OnMouseClick(object sender, MouseEventArgument e)
        {

        }
        #endregion
        #endregion

        #region MainManager
        public virtual void OnMainMenuPopup(object sender, System.EventArgs e)
        {
            bool result = false;
            // Selected shapes get the first chance to handle the popup. The active layer is asked
            // only if none of them reported handling it.
            if (selected_shape_list.Count != 0)
            {
                foreach (Shape child in selected_shape_list)
                {
                    result |= child.OnMainMenuPopup(sender, e);
                }
            }
            if (!result && ActiveShapeLayer != null)
            {
                result |= ActiveShapeLayer.OnMainMenuPopup(sender, e);
            }
        }

        public bool OnKey(ref Message message, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Delete:
                    if (selected_shape_list.Count != 0)
                    {
                        // The undo list, made of the selected shapes plus their Childrens, is
                        // built before deleting, since the loop below runs until the selection is
                        // empty. That loop ends only if each DeleteSelf removes its shape from
                        // selected_shape_list. The method returns true for every key, handled or
                        // not.
                        List<Shape> listtemp = new List<Shape>();
                        listtemp.AddRange(SelectedShapeList);
                        for (int i = 0; i < SelectedShapeList.Count; i++)
                        {
                            if (SelectedShapeList[i].Childrens != null)
                                listtemp.AddRange(SelectedShapeList[i].Childrens);
                        }
                        while (selected_shape_list.Count > 0)
                        {
                            selected_shape_list[0].DeleteSelf();
                        }


                        undo_manager.StoreChange(UndoChange.Operation.Delete, listtemp);
                    }
                    break;
            }
            return true;
        }
        #endregion
    }
}
