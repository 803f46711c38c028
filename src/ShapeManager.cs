///////图元处理

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace VELVEMEX
{
    /// <summary>
    /// 图元管理
    /// </summary>

    [Serializable()]
    public class ShapeManager : ShapeBase
    {
        #region 变量定义
        /// <summary>
        /// Directory the OpenFile dialog shows first. It starts empty, which leaves the choice to
        /// the dialog, and is replaced by the folder of each file picked there, so the next dialog
        /// opens where the last one ended.
        /// </summary>
        private string fileDlgInitDir = "";
        /// <summary>
        /// Filter for the OpenFile dialog, written as alternating description|pattern pairs. Each
        /// pair becomes one entry in the file-type list, eight entries in all.
        /// </summary>
        private const string fileDlgFilter = "bmp文件|*.bmp|jpg文件|*.jpg|gif文件|*.gif|tiff文件|*.tiff|png文件|*.png|emf文件|*.emf|wmf文件|*.wmf|hyrj文件|*.hyrj";
        /// <summary>
        /// This pen color and the pen width, fill color and fill flag below are the defaults used
        /// when a shape is created in OS_New mode. OnMouseUp passes them to addRect, addArc,
        /// addRRect, addEllipse, addTextBox and addImgBox, and OnMouseDoubleClick passes them to
        /// addPolygon.
        /// </summary>
        public Color CreationPenColor = Color.Black;
        public float CreationPenWidth = 1;
        public Color CreationFillColor = Color.IndianRed;
        public bool CreationFilled = false;
        /// <summary>
        /// Read by IsSelectShape. While false, hitting a shape other than cur_select_shape clears
        /// the old shape's IsSelected flag, so only one shape stays flagged. While true, the old
        /// flag is kept.
        /// </summary>
        public bool IsMultiSelect = false;
        /// <summary>
        /// Vertices of a polygon under construction, in data (physical) coordinates. In any of the
        /// four psDrawPolygon states, OnMouseUp appends the converted press point. DrawPolygon
        /// shows the vertices while the button is up, and OnMouseDoubleClick turns them into a
        /// shape and empties the list.
        /// </summary>
        public List<PointF> PolygonPoints = new List<PointF>();
        private int curt_Index = -1;
        private string TestStr = "";
        /// <summary>
        /// Set by OnMouseDown to the ShapeName of a ShapeWell hit in select mode. It keeps its last
        /// value when later clicks hit other shapes or nothing.
        /// </summary>
        public string Selected_WellId = "";

        private string _Selected_WellNet = "";

        [NonSerialized]
        private richForm2 editorFrm;
        [NonSerialized]
        public RichTextBox r;
        private Canvas _Canvas;
        private Viewport _viewport;
        /// <summary>
        /// The one shape treated as current. sRec is built around it, mouse events are forwarded to
        /// it, and it is the target of copy, layer-order and delete-current operations. Several
        /// shapes can be IsSelected at once while this field holds only one of them.
        /// </summary>
        public ShapeBase cur_select_shape;
        /// <summary>
        /// Rubber-band rectangle and line drawn over the picture box. Their IsPause flags, set
        /// through the ControlState setter, decide who owns a press and release. When a band is
        /// active it takes them and reports the finished band to OnSelectRectange or OnSelectLine;
        /// otherwise OnMouseDown and OnMouseUp use them for ordinary shape selection.
        /// </summary>
        [NonSerialized]
        public ReversibleRectangle reversible_rectangle;
        [NonSerialized]
        public ReversibleLine reversible_line;
        [NonSerialized]
        private PictureBox myPictureBox;
        [NonSerialized]
        private cToolTip m_Tooltip;
        public bool IsUsing3D;
        private Bitmap offScreenBackBmp;
        private string Status;
        /// <summary>
        /// Selection frame with resize and rotate handles. Its isOver result is the handle code
        /// copied into redimStatus while hovering, and it is moved or resized together with
        /// cur_select_shape during a drag.
        /// </summary>
        public SelRect sRec;
        [NonSerialized]
        private ShapeBase.UndoBuffer undoB;
        /// <summary>
        /// Handle code under the mouse, written on hover in OnMouseMove. It is "" for none, "CP"
        /// for the current shape's own point, or "C", "ROT", "ZOOM" or a compass code such as "NW"
        /// or "E" from sRec. The drag branch of OnMouseMove chooses move, rotate, zoom or resize by
        /// it, and OnMouseUp commits the move with undo entries when it is not empty.
        /// </summary>
        public string redimStatus = "";
        /// <summary>
        /// Snapping happens only when this is true and _gridSize is above zero. With the default
        /// _gridSize of 0, nothing is snapped and no grid is drawn.
        /// </summary>
        public bool fit2grid = true;
        private bool _A4 = true;
        /// <summary>
        /// Smallest width the add methods allow, given in screen pixels and converted to data units
        /// with LogicLengthToPhysic before use.
        /// </summary>
        public int minDim = 15;

        /// <summary>
        /// Raised on every mouse release in OnMouseUp. It carries the selected shapes of the active
        /// container and whether undo and redo are available. NonSerialized on the field keeps
        /// subscribers out of saved files.
        /// </summary>
        [field: NonSerialized]
        public event ObjectSelected objectSelected;

        #endregion

        #region 属性
        /// <summary>
        /// 画布
        /// </summary>
        public Canvas canvas
        {
            get { return _Canvas; }
            set { _Canvas = value; }
        }

        /// <summary>
        /// 视见窗
        /// </summary>
        public Viewport viewport
        {
            get { return _viewport; }
            set { _viewport = value; }
        }

        /// <summary>
        /// 已被选中的井号
        /// </summary>
        public string Selected_WellNet
        {
            get
            {
                // Recomputed on every read by GetWellNet, so the value follows the current lines
                // and wells. An example value is "W1-W2,W3-W4,", with a trailing comma after each
                // pair.
                GetWellNet();
                return _Selected_WellNet;
            }
            set
            {
            }
        }

        /// <summary>
        /// 画笔颜色
        /// </summary>
        private Color _penColor = Color.Blue;
        public System.Drawing.Color PenColor
        {
            get { return _penColor; }
            set { _penColor = value; }
        }

        /// <summary>
        /// 画笔宽度
        /// </summary>
        private float _penWidth = 1.0f;
        public float PenWidth
        {
            get { return _penWidth; }
            set { _penWidth = value; }
        }

        /// <summary>
        /// 鼠标按下位置
        /// </summary>
        private PointF _Start_mousedown_point = new PointF(0, 0);
        public PointF Start_mousedown_point
        {
            get { return _Start_mousedown_point; }
            set { _Start_mousedown_point = value; }
        }

        /// <summary>
        /// （上一次的位置，用于DragViewPort鼠标拖动显示窗口向右移动[2009-9-11]）
        /// </summary>
        private PointF _Last_Mousedown_Point = new PointF(0, 0);
        public PointF Last_Mousedown_Point
        {
            get { return _Last_Mousedown_Point; }
            set { _Last_Mousedown_Point = value; }
        }

        /// <summary>
        /// 鼠标是否按下
        /// </summary>
        private bool _cur_mouse_down = false;
        public bool cur_mouse_down
        {
            get { return _cur_mouse_down; }
            set { _cur_mouse_down = value; }
        }

        /// <summary>
        /// 控制状态
        /// </summary>
        private ControlStates _control_state;
        public ControlStates ControlState
        {
            get { return _control_state; }
            set
            {
                // The new state is stored first, and the pause flags are then worked out from it
                // and from the current OptionState. Example: setting psDrawLine while OptionState
                // is OS_Select pauses the rectangle (psDrawLine is not in its list) and resumes
                // the line; in OS_New both end up paused. The setter dereferences both bands and
                // the canvas, so after deserialization it must not run before ResetShapeManager
                // has rebuilt them.
                this._control_state = value;
                // 进入这些状态时打开橡皮筋矩形或橡皮筋线，其它状态关闭（OS_New 下由 addRect、addLine 绘制）
                this.SetReversibleRectanglePause(this.OptionState == OptionStates.OS_New || !(value == ControlStates.psSelectRegion || value == ControlStates.psSelectWellID || value == ControlStates.psDrawRectangle || value == ControlStates.psDrawTextBorder));
                this.SetReversibleLinePause(this.OptionState == OptionStates.OS_New || !(value == ControlStates.psDrawLine || value == ControlStates.psAddIsolineNote));

                // The main form is found by walking three parents up from the canvas control. When
                // that ancestor is not a VelvemexMainForm, the as-cast yields null and the form is
                // simply not told about the new state.
                VelvemexMainForm MyMainForm = this.canvas.parent.Parent.Parent as VelvemexMainForm;
                if (MyMainForm != null)
                {
                    MyMainForm.LinkToControlState(this._control_state);
                }//endif
            }
        }

        /// <summary>
        /// 选择、拖放等操作状态
        /// </summary>
        private OptionStates _OptionState;
        public OptionStates OptionState
        {
            get { return _OptionState; }
            set { _OptionState = value; }
        }

        /// <summary>
        /// （多选时是鼠标点选的矩形，以避免与单选时的sRec造成相互操作干扰[2009-9-26]）
        /// </summary>
        private RectangleF _SelectRect = new RectangleF(0, 0, 1, 1);
        public RectangleF SelectRect
        {
            get { return _SelectRect; }
            set { _SelectRect = value; }
        }

        /// <summary>
        /// 活动图形容器
        /// </summary>
        private ContainerBase _ActiveContainer;
        public ContainerBase ActiveContainer
        {
            get { return _ActiveContainer; }
            set { _ActiveContainer = value; }
        }

        /// <summary>
        /// 图形容器
        /// </summary>
        private ContainerControl _ContainerControl = new ContainerControl();
        public ContainerControl ContainerControl
        {
            get { return _ContainerControl; }
            set { _ContainerControl = value; }
        }

        /// <summary>
        /// 井组尺寸
        /// </summary>
        private WellGroupSzRecord _WellGroupSize = new WellGroupSzRecord();
        public WellGroupSzRecord WellGroupSize
        {
            get { return _WellGroupSize; }
            set { _WellGroupSize = value; }
        }

        /// <summary>
        /// 井号，井位，井别图形数据
        /// </summary>
        private Dictionary<string, WellsDataRecord> _WellsDataArray = new Dictionary<string, WellsDataRecord>();
        public Dictionary<string, WellsDataRecord> WellsDataArray
        {
            get { return _WellsDataArray; }
            set { _WellsDataArray = value; }
        }

        /// <summary>
        /// 显示图形名称（带当前区块名及开采现状图的时间）
        /// </summary>
        private string _FAppTitle = "";
        public string FAppTitle
        {
            get { return _FAppTitle; }
            set { _FAppTitle = value; }
        }

        /// <summary>
        /// 当前选择的区块信息
        /// </summary>
        public SelectNews _CurrentSelectNews;
        public SelectNews CurrentSelectNews
        {
            get { return _CurrentSelectNews; }
            set { _CurrentSelectNews = value; }
        }

        /// <summary>
        /// 当前图形比例尺参数
        /// </summary>
        private ShapeScale _MyScale;
        public ShapeScale MyScale
        {
            get { return _MyScale; }
            set { _MyScale = value; }
        }

        /// <summary>
        /// 当前数据集
        /// </summary>
        private DataSet _DataSet;
        public DataSet DataSet
        {
            set
            {
                // Assigning a data set immediately re-reads the well extents and then the well
                // records. The order matters because GetWellData scales every well position by the
                // extents GetWellSize has just stored. GetWellSize also replaces AllParamsSet with
                // a new instance on each assignment.
                _DataSet = value;
                GetWellSize();//读井组尺寸
                GetWellData();//读井位数据
            }
            get
            {
                return _DataSet;
            }
        }

        /// <summary>
        /// Record object that GetWellData fills row by row before storing it in _WellsDataArray.
        /// </summary>
        private WellsDataRecord WellsData;//井号，井位，井别

        /// <summary>
        /// Global parameter set. GetWellSize creates it anew, CreateShapes reads the default
        /// caption from it, and ResetScale writes the current scale into it.
        /// </summary>
        public ReadAndWriteParamsSet AllParamsSet;//全局参数配置集

        /// <summary>
        /// 当前图形类型
        /// </summary>
        private string _GraphicsType = "";
        public string GraphicsType
        {
            get { return _GraphicsType; }
            set { _GraphicsType = value; }
        }

        /// <summary>
        /// 作为底图的图片图素的对象列表
        /// </summary>
        public List<string> PictureLaysList
        {
            get
            {
                // Returns null rather than throwing when there is no container control; the setter
                // likewise ignores the value in that case.
                if (this._ContainerControl == null)
                {
                    return null;
                }//endif
                return this._ContainerControl.PictureLayList;
            }
            set
            {
                if (this._ContainerControl == null)
                {
                    return;
                }//endif
                this._ContainerControl.PictureLayList = value;
            }
        }

        #endregion

        #region 构造函数
        public ShapeManager(PictureBox parent, System.Drawing.Graphics graphics)
        {
            // The undo buffer, canvas and viewport are created first because everything else
            // depends on them. The viewport is built on the canvas, and both the ControlState
            // setter and the coordinate helpers go through them.
            initUndoBuff();
            WellsData = new WellsDataRecord();//井号，井位，井别受不差等各数据
            myPictureBox = parent;

            canvas = new Canvas(parent, graphics);
            viewport = new Viewport(canvas);
            cur_select_shape = null;
            reversible_rectangle = new ReversibleRectangle(parent);
            // Finished rubber-band rectangles and lines come back through these handlers, which
            // act according to ControlState.
            reversible_rectangle.Select_rectangle += new ReversibleRectangle.SelectRectange(OnSelectRectange);
            reversible_line = new ReversibleLine(parent);
            reversible_line.select_line += new ReversibleLine.SelectLine(OnSelectLine);

            //默认图形容器是背景图层
            this.ActiveContainer = this.ContainerControl[0];

            // The editor form and its text box are created once here and reused for every text
            // shape.
            this.editorFrm = new richForm2();
            this.r = this.editorFrm.richTextBox1;

            this.InitialTooltip();
        }
        #endregion


        #region 设置参数，用来改变shapeManager的参数
        /// <summary>
        /// 重新设置shapeManager参数
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="graphics"></param>
        public void ResetShapeManager(PictureBox parent, System.Drawing.Graphics graphics)
        {
            // Rebinds the manager to a new picture box and Graphics and resets the viewport scale.
            // It is used after loading a saved manager, whose NonSerialized members are null.
            myPictureBox = parent;
            this.canvas.parent = parent;
            this.canvas.graphics = graphics;
            this.viewport.ResetScale();
            if (this.reversible_rectangle == null)//从 .shape 文件读回时界面部分未保存，在此重建
            {
                // A null reversible_rectangle is taken as the sign that all NonSerialized UI
                // members need rebuilding. The line, the editor and the tooltip are therefore
                // recreated together with it.
                reversible_rectangle = new ReversibleRectangle(parent);
                reversible_rectangle.Select_rectangle += new ReversibleRectangle.SelectRectange(OnSelectRectange);
                reversible_line = new ReversibleLine(parent);
                reversible_line.select_line += new ReversibleLine.SelectLine(OnSelectLine);
                this.editorFrm = new richForm2();
                this.r = this.editorFrm.richTextBox1;
                this.InitialTooltip();
            }
        }
        #endregion

        private void initUndoBuff()
        {
            // Undo history is held in a buffer constructed with 20. groupSelected and
            // deGroupSelected replace it with a new one of the same size, which discards all prior
            // history.
            undoB = new UndoBuffer(20);
        }

        public void afterLoad()
        {
            // undoB is NonSerialized, so a loaded manager gets an empty buffer here. AfterLoad is
            // then called only on the shapes of the active container, not on shapes in other
            // containers.
            initUndoBuff();
            foreach (ShapeBase src in this.ActiveContainer.ShapeControl.ShapeList)
            {
                src.AfterLoad();
            }
        }

        #region 复制操作
        /// <summary>
        /// 复 制
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public void CopyMultiSelected(int dx, int dy)
        {
            // Copies are collected first and added only after the loop, because adding to
            // ShapeList while it is being enumerated would break the foreach.
            ArrayList ar = new ArrayList();
            ShapeBase copy;
            foreach (ShapeBase src in this.ActiveContainer.ShapeControl.ShapeList)
            {
                if (src.IsSelected)
                {
                    // Each selected original is deselected and its copy is offset by (dx, dy).
                    // sRec and cur_select_shape follow each copy in turn, so they end on the copy
                    // of the last selected shape in list order.
                    copy = src.Copy();
                    src.IsSelected = false;

                    if (copy != null)
                    {
                        copy.TranslateControlPoint((float)dx, (float)dy);
                        ar.Add(copy);
                        this.sRec = new SelRect(copy);
                        this.cur_select_shape = copy;
                        this.cur_select_shape.endMoveRedim();
                    }//endif

                }//endif
            }//endforeach

            // Copies go to the end of the active list, so they draw above the originals. Each is
            // recorded as an "I" entry so Undo can remove it.
            foreach (ShapeBase shape in ar)
            {
                this.ActiveContainer.ShapeControl.ShapeList.Add(shape);
                storeDo("I", shape);
            }//endforeach
        }

        /// <summary>复制选中的图素</summary>
        public ShapeBase CpSelected()
        {
            // Returns a copy of the current shape without adding it anywhere, or null when nothing
            // is current.
            if (this.cur_select_shape != null)
            {
                ShapeBase shape = this.cur_select_shape.Copy();
                return shape;
            }
            return null;
        }//endfunc

        /// <summary>选中图素平移，并成为当前选中图素</summary>
        /// <param name="dx">水平方向的平移值</param>
        /// <param name="dy">垂直方向的平移值</param>
        public void CopySelected(int dx, int dy)
        {
            if (this.cur_select_shape != null)
            {
                // The copy must be taken before deSelect, which clears cur_select_shape. It is
                // then offset, appended, recorded for undo and made the new current shape with its
                // own selection frame.
                ShapeBase shape = CpSelected();
                shape.TranslateControlPoint((float)dx, (float)dy);
                this.deSelect();
                this.ActiveContainer.ShapeControl.ShapeList.Add(shape);
                storeDo("I", shape);
                this.sRec = new SelRect(shape);
                this.cur_select_shape = shape;
                this.cur_select_shape.endMoveRedim();
            }
        }//endfunc
        #endregion

        #region 刪除操作
        /// <summary>删除当前图素</summary>
        public void rmSelected()
        {
            // Selected shapes are gathered from every container, not only the active one. They are
            // removed in a second pass so that no list changes while it is being enumerated.
            ArrayList ar = new ArrayList();

            foreach (var Container in this.ContainerControl)
            {
                foreach (ShapeBase src in Container.ShapeControl.ShapeList)
                {
                    if (src.IsSelected)
                    {
                        ar.Add(src);
                    }
                }
            }

            // The current shape and its frame are dropped before removal so nothing keeps pointing
            // at a deleted shape.
            if (this.cur_select_shape != null)
            {
                this.cur_select_shape = null;
                this.sRec = null;
            }
            foreach (ShapeBase shape in ar)
            {
                // Each shape is marked "D" and taken out of every container's list. It is then
                // recorded so Undo can put it back into its own Container, or into the active one
                // when that is null.
                shape.ObjectStates = "D";
                foreach (var Container in this.ContainerControl)
                    Container.ShapeControl.ShapeList.Remove(shape);
                storeDo("D", shape);
            }
        }//endfunc
        #endregion

        #region 成组/解散成组操作
        public void groupSelected()
        {
            // Selected shapes of the active container are taken out of the list and wrapped in one
            // EditShapeGroup, which is appended at the end and becomes the current selected shape.
            // With nothing selected, an empty group is still created.
            ArrayList selList = new ArrayList();

            foreach (ShapeBase src in this.ActiveContainer.ShapeControl.ShapeList)
            {
                if (src.IsSelected)
                {
                    selList.Add(src);
                }
            }

            if (this.cur_select_shape != null)
            {
                this.cur_select_shape = null;
                this.sRec = null;
            }

            foreach (ShapeBase sh in selList) //移出当前列表中已被组合的图素
            {
                this.ActiveContainer.ShapeControl.ShapeList.Remove(sh);
            }

            EditShapeGroup sh1 = new EditShapeGroup(selList);
            this.ActiveContainer.ShapeControl.ShapeList.Add(sh1);
            this.sRec = new SelRect(sh1);
            this.cur_select_shape = sh1;
            this.cur_select_shape.Select();
            // A fresh undo buffer is created, so no step from before the grouping can be undone.
            undoB = new UndoBuffer(20);
        }//endfunc 

        public void deGroupSelected()
        {
            bool done = false;
            ArrayList selList = new ArrayList();
            foreach (ShapeBase src in this.ActiveContainer.ShapeControl.ShapeList)
            {
                if (src.IsSelected)
                {
                    selList.Add(src);
                }
            }

            if (this.cur_select_shape != null)
            {
                this.cur_select_shape = null;
                this.sRec = null;
            }

            foreach (ShapeBase old_sh in selList)   //移出列表中的已组合图元
            {
                // deGroup returns null for shapes that are not groups, and those stay in the list
                // untouched. Members of a dissolved group are appended at the end of the list, and
                // the group itself is removed.
                ArrayList  newlist = old_sh.deGroup();
                if (newlist != null)
                {
                    foreach (ShapeBase sh in newlist)  //加上组合前的图元
                    {
                        this.ActiveContainer.ShapeControl.ShapeList.Add(sh);
                    }
                    this.ActiveContainer.ShapeControl.ShapeList.Remove(old_sh);
                    done = true;
                }
            }
            // The undo history is discarded only when at least one group was dissolved.
            if (done)
            {
                undoB = new UndoBuffer(20);
            }
        }//endfunc

        #endregion

        #region 移动、修饰操作
        /// <summary>
        /// Moves every selected shape in every container by the offset. No undo entry is written
        /// here; endMove records the result once the drag ends.
        /// </summary>
        public void move(float dx, float dy)
        {
            foreach (var Container in this.ContainerControl)
            {
                foreach (ShapeBase src in Container.ShapeControl.ShapeList)
                {
                    if (src.IsSelected)
                    {
                        src.TranslateControlPoint(dx, dy);
                    }//endif 
                }//endforeach
            }
        }//endfunc

        /// <summary>
        /// Snaps the selected shapes of the active container to the grid. OnMouseMove calls this on
        /// every drag event while snapping is on.
        /// </summary>
        public void Fit2grid(int gridsize)
        {
            foreach (ShapeBase src in this.ActiveContainer.ShapeControl.ShapeList)
            {
                if (src.IsSelected)
                {
                    src.Fit2grid(gridsize);
                }
            }
        }//endfunc

        public void endMove()
        {
            // endMoveRedim fixes the shape's new position as its origin. A "U" entry is then
            // stored for every selected shape except groups.
            foreach (ShapeBase src in this.ActiveContainer.ShapeControl.ShapeList)
            {
                if (src.IsSelected)
                {
                    src.endMoveRedim(); //sets origin_x and origin_y
                    if (!src.AmIaGroup())
                    {
                        storeDo("U", src);
                    }
                }
            }
        }//endfunc

        /// <summary>
        /// Called after a property edit of the selected shapes. It stores a "U" entry for each one
        /// so the edit can be undone.
        /// </summary>
        public void Propertychanged()
        {
            foreach (ShapeBase src in this.ActiveContainer.ShapeControl.ShapeList)
            {
                if (src.IsSelected)
                {
                    storeDo("U", src);
                }
            }
        }//endfunc
        #endregion

        #region 撤消，复原操作
        public bool UndoEnabled()
        {
            return undoB.unDoable();
        }

        public bool RedoEnabled()
        {
            return undoB.unRedoable();
        }

        /// <summary>
        /// Each entry keeps the live shape, a copy of its state now and a copy of the snapshot
        /// taken at its previous storeDo (null the first time). Afterwards undoEle is refreshed, so
        /// the next entry's "before" is this entry's "after". Example: addEle stores "I" with no
        /// snapshot and sets undoEle to the shape as inserted. After a drag, endMove stores "U"
        /// with that inserted copy as the old state, so Undo puts the shape back where it was
        /// drawn.
        /// </summary>
        public void storeDo(string option, ShapeBase e)
        {
            ShapeBase re = null;

            if (e.undoEle != null) re = e.undoEle.Copy();

            ShapeBase cp = e.Copy();

            ShapeBase.buffEle q = new ShapeBase.buffEle(e, cp, re, option);

            undoB.add2Buff(q);

            e.undoEle = e.Copy(); //new image
        }//endfunc


        /// <summary>
        /// Reverts the entry the buffer returns. "U" copies the old state into the live shape, "I"
        /// removes the shape from the active container, and "D" re-adds it to its own Container or,
        /// when that is null, to the active one. A null entry (nothing to undo) does nothing.
        /// </summary>
        public void Undo()
        {
            ShapeBase.buffEle redoEle;

            redoEle = (ShapeBase.buffEle)undoB.Undo();

            if (redoEle != null)
            {
                switch (redoEle.op)
                {
                    case "U":
                        redoEle.objRef.CopyFrom(redoEle.oldE);
                        break;
                    case "I":
                        // Removal looks only in the active container, so an inserted shape is
                        // taken out only while its container is still the active one.
                        this.ActiveContainer.ShapeControl.ShapeList.Remove(redoEle.objRef);
                        break;
                    case "D":
                        (redoEle.objRef.Container ?? this.ActiveContainer).ShapeControl.ShapeList.Add(redoEle.objRef);
                        break;
                }
                return;
            }//endif
        }//endfunc

        /// <summary>
        /// Mirror of Undo: "U" reapplies the newer state, "I" appends the shape to the active
        /// container again, and "D" removes it once more.
        /// </summary>
        public void Redo()
        {
            ShapeBase.buffEle undoEle;

            undoEle = (ShapeBase.buffEle)undoB.Redo();

            if (undoEle != null)
            {
                switch (undoEle.op)
                {
                    case "U":
                        undoEle.objRef.CopyFrom(undoEle.newE);
                        break;
                    case "I":
                        this.ActiveContainer.ShapeControl.ShapeList.Add(undoEle.objRef);
                        break;
                    case "D":
                        (undoEle.objRef.Container ?? this.ActiveContainer).ShapeControl.ShapeList.Remove(undoEle.objRef);
                        break;
                }
                return;
            }//endif
        }//endfunc
        #endregion

        #region 易访问性成员

        /// <summary>
        /// Counts selected shapes in the active container only; getSelectedArray uses it to size
        /// its array.
        /// </summary>
        private int countSelected()
        {
            int ctn = 0;
            foreach (ShapeBase src in this.ActiveContainer.ShapeControl.ShapeList)
            {
                if (src.IsSelected)
                {
                    ctn++;
                }
            }
            return ctn;
        }

        public ShapeBase[] getSelectedArray()
        {
            // Both loops walk the same list in the same order, so every slot of the array is
            // filled and the array follows drawing order.
            ShapeBase[] temp = new ShapeBase[this.countSelected()];
            int i = 0;

            foreach (ShapeBase src in this.ActiveContainer.ShapeControl.ShapeList)
            {
                if (src.IsSelected)
                {
                    temp[i] = src;
                    i++;
                }
            }

            return temp;
        }

        /// <summary>
        /// Unlike getSelectedArray, this collects selected shapes from all containers.
        /// </summary>
        public ArrayList getSelectedList()
        {
            var selArray = new ArrayList();
            foreach (var Container in this.ContainerControl)
            {
                foreach (ShapeBase src in Container.ShapeControl.ShapeList)
                {
                    if (src.IsSelected)
                    {
                        selArray.Add(src);
                    }
                }
            }
            return selArray;
        }

        public void setList(ArrayList a)
        {
            foreach (ShapeBase sh in a)
            {
                this.ActiveContainer.ShapeControl.ShapeList.Add(sh);
            }
        }
        #endregion

        #region 图形选择
        /// <summary>
        /// Removing and re-adding moves the current shape to the end of the list. Because shapes
        /// are repainted in list order, it is then drawn last, on top of the others.
        /// </summary>
        public void primoPiano()
        {
            if (this.cur_select_shape != null)
            {
                this.ActiveContainer.ShapeControl.ShapeList.Remove(this.cur_select_shape);
                this.ActiveContainer.ShapeControl.ShapeList.Add(this.cur_select_shape);
            }
        }//endfunc 

        /// <summary>
        /// Inserting at index 0 makes the shape draw first, beneath the rest; the selection is then
        /// cleared.
        /// </summary>
        public void secondoPiano()
        {
            if (this.cur_select_shape != null)
            {
                this.ActiveContainer.ShapeControl.ShapeList.Remove(this.cur_select_shape);
                this.ActiveContainer.ShapeControl.ShapeList.Insert(0, this.cur_select_shape);
                this.deSelect();
            }
        }//endfunc 

        /// <summary>
        /// Clears IsSelected only in the active container, so shapes in other containers keep their
        /// flag. The current shape and the frame are dropped.
        /// </summary>
        public void deSelect()
        {
            foreach (ShapeBase src in this.ActiveContainer.ShapeControl.ShapeList)
            {
                src.IsSelected = false;
            }

            this.cur_select_shape = null;
            this.sRec = null;
        }//endfunc
        #endregion

        #region 重制图形
        public void Repaint(Graphics g)
        {
            // The whole layered picture is drawn first through RepaintShapeList. Then each shape
            // of the active container is drawn, and finally the selection frame, if a frame exists
            // and at least one of those shapes is selected.
            bool _sec = false;
            this.RepaintShapeList(g);
            foreach (ShapeBase src in this.ActiveContainer.ShapeControl.ShapeList)
            {
                src.Repaint(g);
                if (src.IsSelected)
                { _sec = true; }
            }//endforeach
            if (_sec && (sRec != null))
            {
                this.sRec.Repaint(g);
            }//endif
        }
        #endregion

        #region 重绘当前图形
        /// <summary>
        /// 最主要是能得到那些被排序过的图素
        /// </summary>
        /// <param name="g"></param>
        public void DrawUnselected(Graphics g)
        {
            // PageScale is set to 10 for the unselected shapes and restored afterwards, so the
            // caller's Graphics is left as it was.
            float oldPageScale = g.PageScale;
            g.PageScale = 10; //ScaleToFit
            foreach (ShapeBase src in this.ActiveContainer.ShapeControl.ShapeList)
            {
                if (!src.IsSelected)
                {
                    src.Repaint(g);
                }
            }
            g.PageScale = oldPageScale;
        }//endfunc

        public void DrawSelected(Graphics g)
        {
            // In redraw, selected shapes are drawn after DrawUnselected, so they appear above
            // unselected ones. The frame is drawn only if something was selected.
            bool _sec = false;
            foreach (ShapeBase src in this.ActiveContainer.ShapeControl.ShapeList)
            {
                if (src.IsSelected)
                {
                    src.Repaint(g);
                    _sec = true;
                }
            }
            if (_sec && (sRec != null))
            {
                this.sRec.Repaint(g);
            }
        }//endfunc
        #endregion

        #region 添加图素
        //=======================================添加图素=============================================
        public void addRect(float x, float y, float x1, float y1, Color penC, Color fillC, float penW, bool filled)
        {
            // minDim pixels are converted to data units through the global shape manager's
            // viewport. x1 is then pushed to at least that distance right of x. Example: x = 100,
            // x1 = 105 and dim = 15 give x1 = 115, so a click without dragging still makes a
            // visible shape.
            float dim = GlobleManager.shape_manager.LogicLengthToPhysic((float)minDim);
            if ((x1 - dim) < x) x1 = x + dim;
            if ((y1 + dim) < y1) y1 = y - dim;

            // Clearing the selection first leaves the new shape, which addEle selects, as the only
            // selected one.
            this.deSelect();
            EditShapeRect s = new EditShapeRect(x, y, x1, y1);
            s.PenColor = penC;
            s.PenWidth = penW;
            s.FillColor = fillC;
            s.Filled = filled;

            this.addEle(s);
        }//endfunc        

        public void addArc(float x, float y, float x1, float y1, Color penC, Color fillC, float penW, bool filled)
        {
            // Same minimum-width rule as addRect.
            float dim = GlobleManager.shape_manager.LogicLengthToPhysic((float)minDim);
            if ((x1 - dim) < x) x1 = x + dim;
            if ((y1 + dim) < y1) y1 = y - dim;

            this.deSelect();
            EditShapeArc s = new EditShapeArc(x, y, x1, y1);
            s.PenColor = penC;
            s.PenWidth = penW;
            s.FillColor = fillC;
            s.Filled = filled;
            this.addEle(s);
        }//endfunc

        //向指定的绘图容器中添加了线对象
        public void addLine(float x, float y, float x1, float y1, Color penC, float penW)
        {
            // Lines get no minimum length, so a click without movement adds a zero-length line.
            this.deSelect();

            EditShapeLinea s = new EditShapeLinea(x, y, x1, y1);

            s.PenColor = penC;
            s.PenWidth = penW;

            this.addEle(s);
        }//endfunc

        //向指定的绘图容器中添加了多边形的折线对象(由多边形属性确定是多边形还是折线)
        public void addPolygon(PointF[] PolygonPoints, Color penC, Color fillC, float penW, bool filled, int polygonType)
        {
            // The selection is cleared even when fewer than three vertices are given and nothing
            // is added. Finishing with two points therefore empties the selection without creating
            // a shape.
            this.deSelect();

            if (PolygonPoints.Length < 3) return;

            // polygonType 0 to 3 comes from OnMouseDoubleClick and matches psDrawPolygon to
            // psDrawPolygon3. The shape is bound to the active container, and the fill color is
            // written to both BrushColor and FillColor.
            ShapeCurve_new s = new ShapeCurve_new(ActiveContainer, PolygonPoints, (int)polygonType, -1);
            s.ObjectStates = "I";
            s.PenColor = penC;
            s.PenWidth = penW;
            s.BrushColor = fillC;
            s.FillColor = fillC;
            s.Filled = filled;
            this.addEle(s);
        }//endfunc

        public void addTextBox(float x, float y, float x1, float y1, RichTextBox t, Color penC, Color fillC, float penW, bool filled)
        {
            // Same minimum-width rule as addRect.
            float dim = GlobleManager.shape_manager.LogicLengthToPhysic((float)minDim);
            if ((x1 - dim) < x) x1 = x + dim;
            if ((y1 + dim) < y1) y1 = y - dim;

            this.deSelect();
            EditShapeBoxTesto m = new EditShapeBoxTesto(x, y, x1, y1);
            m.PenColor = penC;
            m.PenWidth = penW;
            m.FillColor = fillC;
            m.Filled = filled;
            // The RTF is copied from the given text box at this moment. OnMouseUp calls this right
            // after the editor dialog closes, so it carries what was just typed.
            m.rtf = t.Rtf;
            this.addEle(m);
        }//endfunc

        public void addRRect(float x, float y, float x1, float y1, Color penC, Color fillC, float penW, bool filled)
        {
            float dim = GlobleManager.shape_manager.LogicLengthToPhysic((float)minDim);
            if ((x1 - dim) < x) x1 = x + dim;
            if ((y1 + dim) < y1) y1 = y - dim;

            this.deSelect();
            EditShapeRRect s = new EditShapeRRect(x, y, x1, y1);
            s.PenColor = penC;
            s.PenWidth = penW;
            s.FillColor = fillC;
            s.Filled = filled;
            this.addEle(s);
        }//endfunc

        public void addImgBox(float x, float y, float x1, float y1, string st, Color penC, float penW)
        {
            // Same minimum-width rule as addRect.
            float dim = GlobleManager.shape_manager.LogicLengthToPhysic((float)minDim);
            if ((x1 - dim) < x) x1 = x + dim;
            if ((y1 + dim) < y1) y1 = y - dim;

            this.deSelect();
            EditShapeImgBox s = new EditShapeImgBox(x, y, x1, y1);
            s.PenColor = penC;
            s.PenWidth = penW;

            // With no path, or when the file cannot be loaded as a Bitmap, the exception is
            // swallowed and the box is added without a picture.
            if (st != null)
            {
                try
                {
                    Bitmap mpb = new Bitmap(st);
                    s.图片 = mpb;
                }
                catch { }
            }
            this.addEle(s);
        }//endfunc

        public void addEllipse(float x, float y, float x1, float y1, Color penC, Color fillC, float penW, bool filled)
        {
            float dim = GlobleManager.shape_manager.LogicLengthToPhysic((float)minDim);
            if ((x1 - dim) < x) x1 = x + dim;
            if ((y1 + dim) < y1) y1 = y - dim;

            this.deSelect();
            EditShapeEll s = new EditShapeEll(x, y, x1, y1);
            s.PenColor = penC;
            s.PenWidth = penW;
            s.FillColor = fillC;
            s.Filled = filled;
            this.addEle(s);
        }//endfunc

        /// <summary>
        /// Common end of every add method. The shape is appended to the active container, an "I"
        /// undo entry is recorded, and the shape becomes current with its own frame.
        /// </summary>
        private void addEle(ShapeBase r)
        {
            this.ActiveContainer.ShapeControl.ShapeList.Add(r);
            this.storeDo("I", r);

            this.sRec = new SelRect(r);
            this.cur_select_shape = r;
            this.cur_select_shape.Select();
        }//endfunc 

        #endregion

        #region 图素很点击相关处理
        /// <summary>
        /// Every shape in every container is deselected during the test. When several contain the
        /// point, the last one met wins, which is the topmost shape of the last container in order.
        /// Only that shape is selected again, and it is also handed the text box through Select(r).
        /// </summary>
        public void click(int x, int y, RichTextBox r)
        {
            PointF p = new PointF((float)x, (float)y);
            this.sRec = null;
            this.cur_select_shape = null;

            foreach (var Container in this.ContainerControl)
            {
                foreach (ShapeBase src in Container.ShapeControl.ShapeList)
                {
                    src.IsSelected = false;
                    if (src.contains(p))
                    {
                       this.cur_select_shape = src;
                    }
                }
            }

            if (this.cur_select_shape != null)
            {
                this.cur_select_shape.IsSelected = true;
                this.cur_select_shape.Select();
                this.cur_select_shape.Select(r);
                this.sRec = new SelRect(this.cur_select_shape);
            }
        }
        #endregion

        #region 多选处理
        /// <summary>
        /// The arguments are the low and high corners in data coordinates; OnMouseUp passes
        /// Math.Min and Math.Max of both points. Every shape in every container is deselected first
        /// and reselected if its box overlaps.
        /// </summary>
        public void multiSelect(float startX, float startY, float endX, float endY, RichTextBox r)
        {

            this.sRec = null;
            this.cur_select_shape = null;
            float x1, y1, x2, y2, g;

            foreach (var Container in this.ContainerControl)
            {
                foreach (ShapeBase src in Container.ShapeControl.ShapeList)
                {
                    x1 = 0;
                    x2 = 0;
                    y1 = 0;
                    y2 = 0;

                    src.IsSelected = false;
                    x1 = src.getX();
                    x2 = src.getX1();
                    y1 = src.getY();
                    y2 = src.getY1();
                    g = 0;

                    //reducing to normal form
                    if (x1 > x2) { g = x1; x1 = x2; x2 = g; }
                    if (y1 > y2) { g = y1; y1 = y2; y2 = g; }

                    // Bounds are first swapped into low/high order and then tested for overlap,
                    // edges included. Example: a shape with x from 50 down to 10 becomes 10..50,
                    // and a box from 40 to 100 overlaps it since 10 <= 100 and 50 >= 40. Touching
                    // the shape's bounding box is enough; no outline test is made.
                    if (x1 <= endX & x2 >= startX & y1 <= endY & y2 >= startY)
                    {
                        this.cur_select_shape = src;

                        src.IsSelected = true;
                        src.Select();
                        src.Select(r);
                    }
                }//endforeach

                // The frame is rebuilt after each container for the latest match. cur_select_shape
                // is not reset between containers, so the frame ends around the last matching
                // shape overall.
                if (this.cur_select_shape != null)
                {
                    sRec = new SelRect(this.cur_select_shape);
                }
            }//endforeach
        }//endfunc

        #endregion

        #region 选择矩形区域、画线（背景图中）
        private void OnSelectRectange(object sender, Rectangle e)
        {
            // The rectangle arrives in screen coordinates and may have negative width or height
            // when dragged up or left. That is why RectangleNormalize runs before it is used as a
            // shape or selection area.
            switch (this.ControlState)
            {
                case ControlStates.psDrawRectangle:
                    GlobleManager.RectangleNormalize(ref e);

                    ShapeRectangle shapeRectangle = new ShapeRectangle(e.Location, e.Width, e.Height);
                    this.AddShape(shapeRectangle);

                    this.canvas.parent.Invalidate();
                    break;
                case ControlStates.psDrawTextBorder://绘制文本边框
                    ((VelvemexMainForm)this.canvas.parent.Parent.Parent).CreateTextInputBorderForm(e);

                    // The border rectangle goes to the main form as drawn, without normalizing.
                    // ResetControlState then pauses the rubber band and returns to plain
                    // selection.
                    this.ResetControlState();
                    break;
                case ControlStates.psSelectWellID:
                    GlobleManager.RectangleNormalize(ref e);
                    // Wells are selected only when the "井位图" container exists and is a
                    // WellShapeContainer. The view is redrawn only if SelectWellShapes reports a
                    // change.
                    WellShapeContainer wellshapecontainer = this._ContainerControl.GetCBbyName("井位图") as WellShapeContainer;
                    if (wellshapecontainer != null && wellshapecontainer.SelectWellShapes(e))
                    {
                        this.canvas.parent.Invalidate();
                    }//endif
                    break;
                case ControlStates.psSelectRegion:
                    #region 选中区域，并将次区域放大2倍
                    GlobleManager.RectangleNormalize(ref e);

                    // All four corners are converted to data coordinates, because under a rotated
                    // view the screen rectangle is not axis-aligned in data space. GetMaxRectangle
                    // takes their bounding box, and DefaultViewport fits the view to it.
                    float xmin, ymin, xmax, ymax;
                    List<PointF> edges = new List<PointF>(4);

                    edges.Add(new PointF(e.X, e.Y));
                    edges.Add(new PointF(e.X + e.Width, e.Y));
                    edges.Add(new PointF(e.X, e.Y + e.Height));
                    edges.Add(new PointF(e.X + e.Width, e.Y + e.Height));

                    GlobleManager.shape_manager.Logic_to_Physics(edges);
                    GlobleManager.GetMaxRectangle(edges[0], edges[1], edges[2], edges[3], out xmin, out xmax, out ymin, out ymax);

                    GlobleManager.shape_manager.viewport.DefaultViewport(xmin, xmax, ymin, ymax);

                    this.canvas.parent.Invalidate();
                    break;
                    #endregion
            }
        }//endfunc

        /// <summary>
        /// Endpoints arrive in screen coordinates and are converted before use. For psDrawLine the
        /// line goes into the active container; states not listed do nothing.
        /// </summary>
        private void OnSelectLine(object sender, PointF p1, PointF p2)
        {
            switch (this.ControlState)
            {
                default:
                    break;
                case ControlStates.psDrawLine:
                    ShapeLine shapeLine = new ShapeLine(this.ActiveContainer);
                    this.Logic_to_Physics(ref p1);
                    this.Logic_to_Physics(ref p2);
                    shapeLine.SetStartEndPoint(p1, p2);
                    this.AddShape(shapeLine);
                    this.canvas.parent.Invalidate();
                    break;
                case ControlStates.psAddIsolineNote:
                    // An isoline note is added only when the "等值线图" container exists and the
                    // current shape is a ShapeIsoline; OnMouseDown picks that shape under the
                    // press point. The canvas is invalidated only when AddIsolineNote succeeds.
                    this.Logic_to_Physics(ref p1);
                    this.Logic_to_Physics(ref p2);
                    ContainerBase iso_cb = this._ContainerControl.GetCBbyName("等值线图");
                    if (iso_cb != null)
                    {
                        ShapeIsoline shapeIsoline = this.cur_select_shape as ShapeIsoline;
                        if (shapeIsoline != null && shapeIsoline.AddIsolineNote(p1, p2))
                        {
                            this.canvas.Invalidate();
                        }//endif
                    }//endif
                    break;
                case ControlStates.psSelectSubisoline:
                    break;
            }
        }//endfunc
        #endregion

        #region 选择矩形 或 画线的动作
        public void SetReversibleRectanglePause(bool is_pause)
        {
            // The flag is written only when it changes, so repeated ControlState assignments do
            // not set the same value again.
            if (this.reversible_rectangle.IsPause != is_pause)
            {
                this.reversible_rectangle.IsPause = is_pause;
            }
        }

        public void SetReversibleLinePause(bool is_pause)
        {
            if (this.reversible_line.IsPause != is_pause)
            {
                this.reversible_line.IsPause = is_pause;
            }
        }
        #endregion

        [field: NonSerialized]
        public event EventHandler OnSaveRecordEvent;

        #region

        /// <summary>
        /// 当前是否存在选中的图素
        /// </summary>
        /// <returns></returns>
        public bool IsSelectShape()
        {
            return (this.cur_select_shape != null);
        }

        /// <summary>
        /// 选中图素
        /// </summary>
        public void SelectShape(ShapeBase shape)
        {
            // The old current shape is deselected and invalidated, and the new one is selected and
            // invalidated. Other shapes' flags and sRec are left unchanged. shape must not be
            // null, since it is dereferenced.
            if (this.cur_select_shape != null)
            {
                this.cur_select_shape.IsSelected = false;
                this.cur_select_shape.Invalidate();
            }//endif

            this.cur_select_shape = shape;
            this.cur_select_shape.IsSelected = true;
            this.cur_select_shape.Invalidate();
        }//endfunc

        /// <summary>
        /// 清除所有图素的选种状态
        /// </summary>
        public void ClearSelectShape()
        {
            // Only the flag is cleared; cur_select_shape still refers to the shape afterwards.
            if (this.cur_select_shape != null)
            {
                this.cur_select_shape.IsSelected = false;
            }//endif
        }//endfunc

        /// <summary>
        /// 保存图形
        /// </summary>
        public void SaveShapes()
        {
            this._ContainerControl.SaveShapes();
        }

        /// <summary>
        /// 在指定索引处中插入一个图素
        /// </summary>
        /// <param name="index">所插入图素的索引</param>
        /// <param name="shape">所插入的图素</param>
        public void InsertShape(int index, ShapeBase shape)
        {
            this.ActiveContainer.ShapeControl.ShapeList.Insert(index, shape);
        }

        /// <summary>
        /// 增加一个图素
        /// </summary>
        /// <param name="shape">增加的图素</param>
        public void AddShape(ShapeBase shape, string vGraphicsType)
        {
            // This overload and DeleteShape(shape, type) route by graphics type through the
            // container control. None of the AddShape, InsertShape or DeleteShape members write
            // undo entries, unlike the add methods.
            this._ContainerControl.AddShape(shape, vGraphicsType);
        }//endfunc

        /// <summary>
        /// 增加图素
        /// </summary>
        /// <param name="shape"></param>
        public void AddShape(ShapeBase shape)
        {
            // Adds to the active container only, through its own AddShapeList.
            this.ActiveContainer.ShapeControl.AddShapeList(shape);
        }//endfunc

        /// <summary>
        /// 删除一个指定的图素
        /// </summary>
        /// <param name="shape">将被删除的图素</param>
        public void DeleteShape(ShapeBase shape)
        {
            this.ActiveContainer.ShapeControl.DeleteShapeList(shape);

            this.myPictureBox.Invalidate();
        }//endfunc

        /// <summary>
        /// 删除一个图素
        /// </summary>
        /// <param name="shape">将被删除的图素</param>
        public void DeleteShape(ShapeBase shape, string vGraphicsType)
        {
            this._ContainerControl.DeleteShape(shape, vGraphicsType);
            this.myPictureBox.Invalidate();
        }//endfunc

        /// <summary>
        /// 删除一个指定的图素
        /// </summary>
        /// <param name="ShapeName">将被删除的图素的名称</param>
        public void DeleteShape(string ShapeName)
        {
            this.ActiveContainer.ShapeControl.DeleteShapeList(ShapeName);
            this.myPictureBox.Invalidate();
        }//endfunc

        /// <summary>
        /// 删除当前选定图素
        /// </summary>
        public void DeleteShape()
        {
            // The current shape deletes itself through PreDelete and then Delete. cur_select_shape
            // is not cleared here.
            if (this.cur_select_shape != null)
            {
                this.cur_select_shape.PreDelete();
                this.cur_select_shape.Delete();
                this.myPictureBox.Invalidate();
            }//endif
        }

        /// <summary>
        /// 根据指定返回一个图素
        /// </summary>
        /// <param name="ShapeNameStr">所需图素名称</param>
        /// <returns>查找到的图素</returns>
        public ShapeBase GetShapeObjByShapeName(string ShapeNameStr)
        {
            return this.ActiveContainer.ShapeControl.GetShapeObjByShapeName(ShapeNameStr);
        }

        /// <summary>
        /// 设置指定图形设置属性
        /// </summary>
        /// <param name="ShapeType">图形类型</param>
        /// <param name="IsShowTextFlag">是否显示图示文本</param>
        public void IsShowText(ShapeTypes ShapeType, bool IsShowTextFlag)
        {
            this.ActiveContainer.ShapeControl.SetIsShowText(ShapeType, IsShowTextFlag);
        }

        //---------------------------------------------------------------

        Color clrBackColor = Color.White;

        /// <summary>
        /// 图形重绘
        /// </summary>
        public void RepaintShapeList()
        {
            // Drawing order: reset the clip, clear to clrBackColor, draw the outer border with the
            // current view transform, repaint every layer, then repaint the active container once
            // more on top.
            this.canvas.ResetClip(this.canvas.graphics);//[2009-9-9]

            this.canvas.graphics.Clear(this.clrBackColor);
            this.canvas.DrawGlobalBorder(this.canvas.graphics, this.viewport.TransformMatrix);

            //新增图层绘制方法
            this._ContainerControl.RepaintAll();
            this.ActiveContainer.ShapeControl.RepaintAll();
        }//endfunc

        /// <summary>
        /// 编辑窗口中图形重绘
        /// </summary>
        /// <param name="NewGraphics"></param>
        public void RepaintShapeList(Graphics NewGraphics)
        {
            // The given Graphics stays as the canvas's Graphics after the call, so the
            // parameterless overload and later canvas drawing use it too.
            this.canvas.graphics = NewGraphics;//[2009-9-9]

            this.canvas.ResetClip(NewGraphics); //[2009-9-9]

            this.canvas.graphics.Clear(this.clrBackColor);//[2009-9-9]
            this.canvas.DrawGlobalBorder(NewGraphics, this.viewport.TransformMatrix);

            //新增图层绘制方法
            this._ContainerControl.RepaintAll(NewGraphics);
            this.ActiveContainer.ShapeControl.RepaintAll(NewGraphics);
        }//endfunc

        /// <summary>
        /// 重画图形列表中的所有图形
        /// </summary>
        /// <param name="All"></param>
        /// <param name="g"></param>
        public void redraw(bool All, Graphics g)
        {
            // Snapping truncates rather than rounds: with _gridSize 10, a start X of 37.6 becomes
            // 10 * 3 = 30. The stored start point itself is changed, so every redraw keeps it on
            // the grid.
            if (fit2grid && _gridSize > 0)
            {
                //将鼠标起点吸附到离自身最近的一个网格点上
                _Start_mousedown_point.X = _gridSize * (Int32)(_Start_mousedown_point.X / _gridSize);
                _Start_mousedown_point.Y = _gridSize * (Int32)(_Start_mousedown_point.Y / _gridSize);
            }//endif

            if (All)
            {
                // Only a full redraw rebuilds the background and grid bitmap.
                RedrawBackLine();
            }//endif

            // Layers come first, then unselected shapes, then selected ones, so the selection and
            // the drawing feedback appear on top.
            RepaintShapeList(g);
            DrawUnselected(g);
            DrawSelected(g);

            Pen pen = new Pen(Color.Red, 1.5f);
            pen.DashStyle = DashStyle.Dot;

            // While the button is held, a dotted red preview runs from the press point to the last
            // mouse point. In OS_New it is a line for psDrawLine and a rectangle otherwise; in
            // OS_Select it is a rectangle. With the button up in OS_New, the polygon vertices
            // collected so far are shown instead.
            switch (this.cur_mouse_down)
            {
                case true:
                    switch (this.OptionState)
                    {
                        case OptionStates.OS_New:
                            pen.StartCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
                            switch (this.ControlState)
                            {
                                case ControlStates.psDrawLine:
                                    g.DrawLine(pen, this._Start_mousedown_point, this._Last_Mousedown_Point);
                                    break;
                                default:
                                    g.DrawRectangle(pen, this._Start_mousedown_point.X, this._Start_mousedown_point.Y, this._Last_Mousedown_Point.X - this._Start_mousedown_point.X, this._Last_Mousedown_Point.Y - this._Start_mousedown_point.Y);
                                    break;
                            }
                            break;
                        case OptionStates.OS_Select:
                            g.DrawRectangle(pen, this._Start_mousedown_point.X, this._Start_mousedown_point.Y, this._Last_Mousedown_Point.X - this._Start_mousedown_point.X, this._Last_Mousedown_Point.Y - this._Start_mousedown_point.Y);
                            break;
                    }//endswitch
                    break;
                case false:
                    switch (this.OptionState)
                    {
                        case OptionStates.OS_New:
                            this.DrawPolygon(g);
                            break;
                    }//endswitch
                    break;
            }//endswitch

            pen.Dispose();
        }//endfunc

        /// <summary>
        /// 绘制编辑器中的多边形等图元
        /// </summary>
        /// <param name="g"></param>
        private void DrawPolygon(Graphics g)
        {
            Pen pen = new Pen(Color.Red, 1.5f);
            pen.DashStyle = DashStyle.Custom;

            // Points are copied to an array before conversion, so the data coordinates stored in
            // PolygonPoints are not turned into screen coordinates.
            PointF[] points = new PointF[this.PolygonPoints.Count];
            this.PolygonPoints.CopyTo(points, 0);

            if (points.Length > 0)
            {
                GlobleManager.shape_manager.Physics_to_Logic(points);

                SolidBrush brush = new SolidBrush(Color.Green);
                // Each vertex gets a 4 x 4 green square centred on it (offset by 2 in each
                // direction).
                for (int index = 0; index < points.Length; index++)
                {
                    g.FillRectangle(brush, points[index].X - 2, points[index].Y - 2, 4, 4);
                }//endfor

                // Two points give a single segment. From three points on, psDrawPolygon and
                // psDrawPolygon2 draw a closed outline, and psDrawPolygon1 and psDrawPolygon3 draw
                // an open polyline.
                if (points.Length == 2)
                {
                    g.DrawLine(pen, points[0], points[1]);
                }
                else if (points.Length > 2)
                {
                    switch (this.ControlState)
                    {
                        default:
                            break;
                        case ControlStates.psDrawPolygon://绘制多边形
                            g.DrawPolygon(pen, points);
                            break;
                        case ControlStates.psDrawPolygon1://绘制矩形
                            g.DrawLines(pen, points);
                            break;
                        case ControlStates.psDrawPolygon2://绘制平行四边形
                            g.DrawPolygon(pen, points);
                            break;
                        case ControlStates.psDrawPolygon3://绘制折现
                            g.DrawLines(pen, points);
                            break;

                    }

                }

            }//endif
        }//endfunc

        /// <summary>
        /// 重画背景
        /// </summary>
        private void RedrawBackLine()
        {
            // A zero-sized picture box falls back to 100 pixels, because a Bitmap cannot be
            // created with zero width or height.
            int bmpWidth = (this.myPictureBox.Width == 0 ? 100 : this.myPictureBox.Width);
            int bmpHeight = (this.myPictureBox.Height == 0 ? 100 : this.myPictureBox.Height);

            this.offScreenBackBmp = new Bitmap(bmpWidth, bmpHeight);
            Graphics graph = Graphics.FromImage(this.offScreenBackBmp);
            graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            graph.SmoothingMode = SmoothingMode.AntiAlias;
            graph.Clear(this.myPictureBox.BackColor);
            if (this.myPictureBox.BackgroundImage != null)
            {
                graph.DrawImage(this.myPictureBox.BackgroundImage, 0, 0);
            }//endif

            // Grid lines run from 0 to cols * _gridSize inclusive. Example: width 405 and grid 20
            // give cols 20 and lines at x = 0, 20, ..., 400.
            if (this._gridSize > 0)
            {
                Pen gpen = new Pen(Color.LightGray);
                int cols = this.myPictureBox.Width / this._gridSize;
                for (int i = 0; i <= cols; ++i)
                {
                    graph.DrawLine(gpen, i * this._gridSize, 0, i * this._gridSize, this.myPictureBox.Height);
                }//endfor

                int lines = this.myPictureBox.Height / this._gridSize;
                for (int i = 0; i <= lines; ++i)
                {
                    graph.DrawLine(gpen, 0, i * this._gridSize,
                    this.myPictureBox.Width, i * this._gridSize);
                }//endfor
                gpen.Dispose();
            }//endif
            graph.Dispose();
        }//endfunc
        #endregion

        #region 鼠标管理
        public void OnMouseDown(object sender, MouseEventArgs e)
        {
            // The press point and the last point both start at the press position, so the first
            // drag step measures from here. cur_mouse_down drives the preview in redraw and the
            // drag in OnMouseMove.
            this._Start_mousedown_point.X = e.X;
            this._Start_mousedown_point.Y = e.Y;
            this._Last_Mousedown_Point.X = e.X;
            this._Last_Mousedown_Point.Y = e.Y;
            this.cur_mouse_down = true;

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // In psEditCurve, a press with a current shape always starts dragging it and
                // bypasses the OptionState handling below.
                if (this.ControlState == ControlStates.psEditCurve && this.cur_select_shape != null)
                {
                    this.OptionState = OptionStates.OS_Drag;
                    this.cur_select_shape.OnMouseDown(sender, e);
                }
                else
                    switch (this.OptionState)
                    {
                        case OptionStates.OS_New:
                            // Starting a new shape clears the selection in all containers.
                            this.ContainerControl.ClearSelectStatus();
                            break;
                        case OptionStates.OS_Select:
                            // 橡皮筋打开时（画线、画矩形等）按下只开始橡皮筋，不拖动图形；增加标注时选取按下处要标注的等值线图
                            if (!this.reversible_line.IsPause || !this.reversible_rectangle.IsPause)
                            {
                                if (this.ControlState == ControlStates.psAddIsolineNote)
                                    this.cur_select_shape = this.IsSelectShape(e.Location);
                                break;
                            }
                            // IsSelectShape takes the screen point and converts it itself. A hit
                            // becomes current with a frame and switches to OS_Drag, so the
                            // following mouse moves drag it; a miss drops the frame.
                            this.cur_select_shape = this.IsSelectShape(e.Location);
                            if (this.cur_select_shape is ShapeWell)
                                this.Selected_WellId = this.cur_select_shape.ShapeName;
                            if (this.cur_select_shape != null)
                            {
                                this.sRec = new SelRect(this.cur_select_shape);
                                this.OptionState = OptionStates.OS_Drag;
                                this.cur_select_shape.OnMouseDown(sender, e);
                            }
                            else if (this.cur_select_shape == null) //not on shape
                            {
                                this.sRec = null;
                            }
                            break;
                        default:
                            break;
                    }//endswitch
            }//endif
            else
            {
                // Any button other than the left only shows a cross cursor; the press state was
                // already recorded above.
                myPictureBox.Cursor = Cursors.Cross;
            }
            this.myPictureBox.Invalidate();
        }//endfunc

        public void OnMouseMove(object sender, MouseEventArgs e)
        {
            PointF logic_point = new PointF(e.X, e.Y);
            this.Logic_to_Physics(ref logic_point);

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (this.cur_mouse_down)
                {
                    int start_mouse_x = e.X;
                    int start_mouse_y = e.Y;
                    float last_mouse_x = this._Last_Mousedown_Point.X;
                    float last_mouse_y = this._Last_Mousedown_Point.Y;
                    // Snapping uses integer division: with _gridSize 10, e.X = 57 gives 50. The
                    // selected shapes and the frame are also snapped on every move event while the
                    // button is held.
                    if (fit2grid && _gridSize > 0)
                    {
                        start_mouse_x = _gridSize * (e.X / _gridSize);
                        start_mouse_y = _gridSize * (e.Y / _gridSize);
                        last_mouse_x = _gridSize * (Int32)(this._Last_Mousedown_Point.X / _gridSize);
                        last_mouse_y = _gridSize * (Int32)(this._Last_Mousedown_Point.Y / _gridSize);
                        this.Fit2grid(_gridSize);

                        if (sRec != null)
                        {
                            sRec.Fit2grid(_gridSize);
                        }
                    }

                    PointF current_mouse = new PointF(start_mouse_x, start_mouse_y);

                    switch (this.OptionState)
                    {
                        #region 拖动视见窗
                        case OptionStates.OS_Drag:
                            // With no current shape, a drag pans the whole view through
                            // DragViewport.
                            if (this.cur_select_shape == null)
                            {//拖动整个图非最常用
                                this.DragViewport(current_mouse);
                            }//endif

                            else
                            {
                                // Both the previous and the current mouse positions are converted
                                // to data coordinates, so resize steps are measured in data units.
                                PointF last_mouse = new PointF(last_mouse_x, last_mouse_y);
                                this.Logic_to_Physics(ref last_mouse);
                                PointF current_mouse1 = new PointF(start_mouse_x, start_mouse_y);
                                this.Logic_to_Physics(ref current_mouse1);

                                switch (this.redimStatus)
                                {
                                    // For a plain move, every selected shape in every container
                                    // handles the move itself through OnMouseMove. The frame also
                                    // receives the event once per selected shape.
                                    case "NONE":
                                    case "":
                                    case "C":
                                        if (cur_select_shape != null)
                                        {
                                            foreach (var Container in this.ContainerControl)
                                            {
                                                foreach (ShapeBase src in Container.ShapeControl.ShapeList)
                                                {
                                                    if (src.IsSelected)
                                                    {
                                                        PointF P = src.ControlPoint;
                                                        if (P.X == 0 & src.ControlPoint.Y == 0)
                                                        {
                                                            src.OnMouseMove(sender, e);
                                                            TestStr = current_mouse1.X.ToString() + "    " + last_mouse.X;
                                                        }
                                                        else
                                                        {
                                                            src.OnMouseMove(sender, e);
                                                        }

                                                        if (sRec != null)
                                                        {
                                                            this.sRec.OnMouseMove(sender, e);
                                                        }//endif
                                                    }//endif
                                                }//endforeach
                                            }//endforeach
                                        } //endif
                                        break;
                                    // Rotation turns both the current shape and its frame toward
                                    // the current mouse point in data coordinates; both must
                                    // exist.
                                    case "ROT":
                                        if ((this.cur_select_shape != null) & (this.sRec != null))
                                        {
                                            this.cur_select_shape.Rotate(current_mouse1.X, current_mouse1.Y);
                                            this.sRec.Rotate(current_mouse1.X, current_mouse1.Y);
                                        }
                                        break;
                                    case "ZOOM":
                                        // Zooming applies only to groups. The frame is then
                                        // resized from the group's resulting space coordinates.
                                        if ((this.cur_select_shape != null) & (this.sRec != null) && this.cur_select_shape is EditShapeGroup)
                                        {
                                            ((EditShapeGroup)this.cur_select_shape).setZoom(current_mouse1.X, current_mouse1.Y);
                                            this.sRec.setZoom(((EditShapeGroup)this.cur_select_shape).组空间横坐标, ((EditShapeGroup)this.cur_select_shape).组空间纵坐标);
                                        }
                                        break;
                                    // "CP" comes from hovering over the current shape's own point,
                                    // and only that shape receives the move.
                                    case "CP":
                                        if (this.cur_select_shape != null)
                                        {
                                            this.cur_select_shape.OnMouseMove(sender, e);
                                        }
                                        break;
                                    // Any other code is a resize handle. The shape and frame are
                                    // resized by the step since the last event. Example: last
                                    // (100, 200) and current (104, 195) in data units with code
                                    // "E" give redim(4, -5, "E").
                                    default:
                                        if ((cur_select_shape != null) & (this.sRec != null))
                                        {
                                            cur_select_shape.redim(current_mouse1.X - last_mouse.X, current_mouse1.Y - last_mouse.Y, redimStatus);
                                            sRec.redim(current_mouse1.X - last_mouse.X, current_mouse1.Y - last_mouse.Y, redimStatus);
                                        }
                                        break;

                                }//endswicth
                            }

                            // The last point is updated after every drag step, raw and unsnapped,
                            // so each step is incremental rather than measured from the press.
                            this._Last_Mousedown_Point.X = e.X;
                            this._Last_Mousedown_Point.Y = e.Y;
                            break;
                        #endregion
                    }//endswitch
                }

                this.myPictureBox.Invalidate();//
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                this.myPictureBox.Invalidate();
            }
            else //mouse move
            {
                // With no button held, OS_Select shows which handle is under the cursor. The
                // current shape's own point takes priority; otherwise the frame's handle code is
                // used. The code is stored in redimStatus, so the next press-and-drag acts on that
                // handle. Other modes reset to the default cursor and no handle.
                switch (this.OptionState)
                {
                    case OptionStates.OS_Select: //simple action mouse controller selection feedback
                        string ChangePointerType = "";

                        if (this.cur_select_shape != null && this.cur_select_shape.isOver(e))
                        {
                            ChangePointerType = "CP";
                        }//endif

                        if (ChangePointerType == "" && sRec != null)
                        {
                            ChangePointerType = this.sRec.isOver(e.X, e.Y);//只有井位框对其更改了，其余处理都没动[2009-9-13]
                        }//endif


                        switch (ChangePointerType)
                        {
                            case "ROT":
                                this.myPictureBox.Cursor = Cursors.SizeAll;
                                break;
                            case "C":
                                myPictureBox.Cursor = Cursors.Hand; //最常用的高亮图形提示为手型
                                break;
                            case "NW":
                            case "SE":
                            case "ZOOM":
                                myPictureBox.Cursor = Cursors.SizeNWSE;
                                break;
                            case "N":
                            case "S":
                                myPictureBox.Cursor = Cursors.SizeNS;
                                break;
                            case "NE":
                            case "SW":
                                myPictureBox.Cursor = Cursors.SizeNESW;
                                break;
                            case "E":
                            case "W":
                                myPictureBox.Cursor = Cursors.SizeWE;
                                break;
                            default:
                                myPictureBox.Cursor = Cursors.Default;
                                redimStatus = "";
                                break;
                        }//endswitch
                        this.redimStatus = ChangePointerType;
                        break;
                    default:
                        myPictureBox.Cursor = Cursors.Default;
                        this.redimStatus = "";
                        break;
                }
            }

        }//endfunc

        private void ShowNews(string Str)
        {
            Graphics g = myPictureBox.CreateGraphics();
            Font drawFont = new Font("宋体", 16);
            SolidBrush drawBrush = new SolidBrush(Color.Red);
            PointF drawPoint = new PointF(10, 50);
            myPictureBox.Invalidate(new Rectangle(10, 50, 100, 20), false);
            g.DrawString(Str, drawFont, drawBrush, drawPoint);
        }


        public void OnMouseUp(object sender, MouseEventArgs e)
        {
            int start_mouse_x = e.X;
            int start_mouse_y = e.Y;

            // The release point is snapped the same way as in OnMouseMove.
            if (fit2grid && _gridSize > 0)
            {
                start_mouse_x = _gridSize * (e.X / _gridSize);
                start_mouse_y = _gridSize * (e.Y / _gridSize);
            }

            // pp is the press point and logic_point is the snapped release point, both converted
            // to data coordinates. The shapes created below span these two corners.
            PointF pp = new PointF(_Start_mousedown_point.X, _Start_mousedown_point.Y);
            this.Logic_to_Physics(ref pp);

            PointF logic_point = new PointF(start_mouse_x, start_mouse_y);
            this.Logic_to_Physics(ref logic_point);

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                switch (this.OptionState)
                {
                    case OptionStates.OS_Select: //selezione elemento
                        // 橡皮筋打开时放开只结束橡皮筋，不框选图形
                        if (!this.reversible_line.IsPause || !this.reversible_rectangle.IsPause)
                            break;
                        // A release more than 12 screen pixels from the press, counting horizontal
                        // plus vertical distance, is a box selection; anything closer is a click.
                        // Example: press (10, 10) and release (20, 15) give 10 + 5 = 15, which
                        // selects by box.
                        if (Math.Abs(start_mouse_x - _Start_mousedown_point.X) + Math.Abs(start_mouse_y - _Start_mousedown_point.Y) > 12)
                        {
                            // SelectRect keeps the box in screen coordinates and may have negative
                            // width or height when dragged up or left.
                            SelectRect = new RectangleF(_Start_mousedown_point.X, _Start_mousedown_point.Y, start_mouse_x - _Start_mousedown_point.X, start_mouse_y - _Start_mousedown_point.Y);
                            this.multiSelect(Math.Min(pp.X, logic_point.X), Math.Min(pp.Y, logic_point.Y), Math.Max(pp.X, logic_point.X), Math.Max(pp.Y, logic_point.Y), this.r);

                            // After a box selection the mode is OS_Drag, so the next drag moves
                            // the selection. It returns to OS_Select on a release while a current
                            // shape exists; otherwise it stays in OS_Drag, where drags pan the
                            // view.
                            this.OptionState = OptionStates.OS_Drag;
                        }
                        else
                        {
                            // A short click picks the top shape under the cursor through
                            // IsSelectShape and frames it.
                            this.cur_select_shape = this.IsSelectShape(e.Location);
                            if (this.cur_select_shape != null)
                            {
                                this.sRec = new SelRect(this.cur_select_shape);
                            }
                        }//endif
                        break;
                    case OptionStates.OS_Drag: //drag
                        if (this.cur_select_shape != null)
                        {
                            this.OptionState = OptionStates.OS_Select;
                        }//endif
                        break;
                    case OptionStates.OS_New:
                        switch (this.ControlState)
                        {
                            // Each drawing state adds its shape from the press corner to the
                            // release corner with the creation defaults. changeOption then returns
                            // to OS_Select, so the next press selects instead of drawing.
                            case ControlStates.psDrawRectangle:
                                this.addRect(pp.X, pp.Y, logic_point.X, logic_point.Y, this.CreationPenColor, this.CreationFillColor, this.CreationPenWidth, this.CreationFilled);
                                this.changeOption("select");
                                break;
                            case ControlStates.psDrawLine:
                                this.addLine(pp.X, pp.Y, logic_point.X, logic_point.Y, this.CreationPenColor, this.CreationPenWidth);
                                this.changeOption("select");
                                break;
                            case ControlStates.psDrawArc:
                                this.addArc(pp.X, pp.Y, logic_point.X, logic_point.Y, this.CreationPenColor, this.CreationFillColor, this.CreationPenWidth, this.CreationFilled);
                                this.changeOption("select");
                                break;
                            case ControlStates.psDrawRRectangle:
                                this.addRRect(pp.X, pp.Y, logic_point.X, logic_point.Y, this.CreationPenColor, this.CreationFillColor, this.CreationPenWidth, this.CreationFilled);
                                this.changeOption("select");
                                break;
                            case ControlStates.psDrawEllipse:
                                this.addEllipse(pp.X, pp.Y, logic_point.X, logic_point.Y, this.CreationPenColor, this.CreationFillColor, this.CreationPenWidth, this.CreationFilled);
                                this.changeOption("select");
                                break;
                            case ControlStates.psDrawText:
                                // The editor dialog is modal, so the text box r is read only after
                                // it closes.
                                myPictureBox.Cursor = Cursors.WaitCursor;
                                this.editorFrm.ShowDialog();
                                myPictureBox.Cursor = Cursors.Arrow;
                                this.addTextBox(pp.X, pp.Y, logic_point.X, logic_point.Y, this.r, this.CreationPenColor, this.CreationFillColor, this.CreationPenWidth, this.CreationFilled);
                                this.changeOption("select");
                                break;
                            case ControlStates.psDrawImage:
                                // When the image dialog is cancelled, the path is null and an
                                // empty image box is added.
                                string imgPath = this.imgLoader();
                                this.addImgBox(pp.X, pp.Y, logic_point.X, logic_point.Y, imgPath, this.CreationPenColor, this.CreationPenWidth);
                                this.changeOption("select");
                                break;
                            case ControlStates.psDrawPolygon://绘制多边形
                            case ControlStates.psDrawPolygon1://绘制矩形
                            case ControlStates.psDrawPolygon2://绘制平行四边形
                            case ControlStates.psDrawPolygon3:
                                // In polygon states each release adds the press point as a vertex
                                // and the mode stays OS_New. Vertices therefore keep collecting
                                // until a double-click finishes the shape.
                                this.PolygonPoints.Add(pp);
                                break;
                            default:
                                this.Status = "";
                                break;
                        }//endswitch
                        break;
                }//endswitch

                // After any left release, the current shape gets the event and is reselected. If a
                // handle code was active, endMove commits the selected shapes with undo entries,
                // and the frame fixes its new geometry.
                if (this.cur_select_shape != null)
                {
                    this.cur_select_shape.OnMouseUp(sender, e);
                    this.SelectShape(this.cur_select_shape);//以前只处理了cur_select_shape
                    if (this.redimStatus != "")
                    {
                        this.endMove();
                    }
                    if (sRec != null)//情况都一样[2009-9-13]
                    {
                        this.sRec.endMoveRedim();
                    }
                }//endif

                // After every release, whichever button, listeners get the selected shapes of the
                // active container and the undo/redo availability.
                PropertyEventArgs ea = new PropertyEventArgs(this.getSelectedArray(), this.RedoEnabled(), this.UndoEnabled());
                if (objectSelected != null) objectSelected(this, ea);

                myPictureBox.Invalidate();
                // OnMouseDown sets this flag for every button, but only a left release clears it.
                this.cur_mouse_down = false;
            }//endif
            else
            {
                PropertyEventArgs ea = new PropertyEventArgs(this.getSelectedArray(), this.RedoEnabled(), this.UndoEnabled());
                if (objectSelected != null) objectSelected(this, ea);
            }
        }//endfunc

        private string imgLoader()
        {
            // Returns the chosen file path, or null when the dialog is cancelled or throws.
            try
            {
                // create open file dialog
                OpenFileDialog openDialog = new OpenFileDialog();

                // set filters - this can be done in properties as well
                openDialog.Title = "Load background image";

                openDialog.Filter = "jpg files (*.jpg)|*.jpg|bmp files (*.bmp)|*.bmp|All files (*.*)|*.*";
                if (openDialog.ShowDialog() == DialogResult.OK)
                {
                    return openDialog.FileName;
                }//endif
            }//try
            catch { }

            return null;
        }//endfunc
        #endregion

        #region changes
        private void changeStatus(string Status)
        {
            this.Status = Status;
        }

        public string Option = "";
        /// <summary>
        /// Grid size in screen pixels; 0 turns off both snapping and the grid.
        /// </summary>
        public int _gridSize = 0;

        /// <summary>
        /// Whatever the argument, OptionState goes back to OS_Select.
        /// </summary>
        private void changeOption(string Option)
        {
            this.Option = Option;
            this.OptionState = OptionStates.OS_Select;

            new OptionEventArgs(this.Option);
        }
        #endregion

        #region 显示图形
        /// <summary>
        /// 创建窗体标题和底层图形列表
        /// </summary>
        /// <param name="CaptionText"></param>
        public void CreateShapes(String CaptionText)
        {
            // The active container is emptied, then every container. An empty caption takes the
            // title from AllParamsSet, so a data set must have been assigned first, since that
            // assignment creates AllParamsSet. The layers for the current GraphicsType are then
            // built again.
            if (this.ActiveContainer.ShapeControl.ShapeList != null)
            {
                this.ActiveContainer.ShapeControl.ShapeList.Clear();//背景图层中的图素
            }//endif

            if (this._ContainerControl != null)
            {
                this._ContainerControl.Clear();
            }//endif

            if (CaptionText == "")
            {
                this._FAppTitle = this.AllParamsSet.GraphicsCaptionParams.GraphicsCaption;
            }
            else
            {
                this._FAppTitle = CaptionText;
            }

            //注销选择框
            SetReversibleLinePause(true);

            DisposeGraphType(this.GraphicsType);
        }//endfunc

        /// <summary>
        /// 刷新图素绘图容器
        /// </summary>
        /// <param name="ShapeContainerName">图素容器名称</param>
        public void RefreshShapeContainer(String ShapeContainerName)
        {
            // "ALL" is matched case-insensitively and repaints every container. Any other name
            // must exist, because the container found is dereferenced directly.
            if (ShapeContainerName.ToUpper() == "ALL")
            {
                if (this._ContainerControl != null)
                {
                    foreach (ContainerBase cb in this._ContainerControl)
                    {
                        cb.Repaint(this.Graphic);
                    }//endforeach
                }//endif
            }
            else
            {
                this._ContainerControl.GetCBbyName(ShapeContainerName).Repaint(this.Graphic);
            }//endif

            //注销选择框
            SetReversibleLinePause(true);
        }//endfunc

        /// <summary>
        /// 重新编绘
        /// </summary>
        /// <param name="ShapeContainerName"></param>
        public void ReCreateContainer(String ShapeContainerName)
        {
            // "ALL" clears every container and rebuilds the layer set for the current page type. A
            // single name has its shapes cleared; CreateMainShape then passes a new container of
            // that type to AddContainer, but only if the name has an entry in
            // TableNameToSjyidList.
            if (ShapeContainerName.ToUpper() == "ALL")
            {
                if (this._ContainerControl != null)
                {
                    this._ContainerControl.Clear();
                }//endif

                DisposeGraphType(this.GraphicsType);
            }
            else
            {
                this._ContainerControl.GetCBbyName(ShapeContainerName).Clear();
                if (GlobleManager.TableNameToSjyidList.ContainsKey(ShapeContainerName))
                {
                    CreateMainShape(ShapeContainerName);
                }//endif
            }//endif

            //注销选择框
            SetReversibleLinePause(true);
        }//endfunc

        /// <summary>
        /// 处理从井组页面进入的开采状况图页
        /// </summary>
        /// <param name="PageType"></param>
        private void DisposeGraphType(String PageType)
        {
            // For a page type not listed here, the array keeps its 20 empty slots, so only the
            // custom layer and the public layers are created.
            string[] arrGraphicsColl = new string[20];

            //-----------------------------------------------------------------------
            switch (PageType)
            {
                case "开采现状图":
                    arrGraphicsColl = GlobleManager.Data_Manage.ShapeCake;//饼状图
                    break;
                case "开采现状图_柱状图":
                    arrGraphicsColl = GlobleManager.Data_Manage.ShapeHistogram;
                    break;
                case "井位预警图":
                    arrGraphicsColl = GlobleManager.Data_Manage.ShapeWellWarning;
                    break;
                case "等值线图":
                    arrGraphicsColl = GlobleManager.Data_Manage.ShapeIsoline;
                    break;
                case "井网图":
                    arrGraphicsColl = GlobleManager.Data_Manage.ShapeWellNets;
                    break;
                case "连井栅状图":
                    arrGraphicsColl = GlobleManager.Data_Manage.ShapeMullionStructure;
                    break;
                case "多井对比图":
                    arrGraphicsColl = GlobleManager.Data_Manage.ShapeMultiWell;
                    break;
                case "井位图":
                    arrGraphicsColl = GlobleManager.Data_Manage.ShapeWell;
                    break;
                case "含油动态":
                    arrGraphicsColl = GlobleManager.Data_Manage.ShapeOillTrends;
                    break;
                default:
                    break;
            }//endswith

            //-----------------------------------------------------------------------
            CreateMainShape("自定义层");
            // The custom layer is created before the page's own layers. A listed layer is created
            // only when it is "背景图" or has an entry in TableNameToSjyidList; empty slots are
            // skipped.
            for (int graphicsIndex = 0; graphicsIndex < arrGraphicsColl.Length; graphicsIndex++)
            {
                if (arrGraphicsColl[graphicsIndex] != null && (arrGraphicsColl[graphicsIndex] == "背景图" || GlobleManager.TableNameToSjyidList.ContainsKey(arrGraphicsColl[graphicsIndex])))
                {
                    CreateMainShape(arrGraphicsColl[graphicsIndex]);
                }//endif
            }//endfor
            // The first container becomes active, making it the target of the add, undo and
            // selection operations that work on ActiveContainer.
            this.ActiveContainer = this.ContainerControl[0];
            
            //公用图层，默认为背景图
            if (PageType != "多井对比图")
            {
                // Every page type except "多井对比图" gets the public layers, created without the
                // TableNameToSjyidList check.
                string[] ShapePublicColl = GlobleManager.Data_Manage.ShapePublic;
                for (int index = 0; index < ShapePublicColl.Length; index++)
                {
                    CreateMainShape(ShapePublicColl[index]);
                }//endfor
            }//endif
        }//endfunc

        /// <summary>
        /// 读取井组尺寸
        /// </summary>
        private void GetWellSize()
        {
            // Without the "井位图" table, the view is fitted to the canvas size. With rows, the
            // coordinate extremes come from DataTable.Compute; for example, 横坐标 from 1000 to 3000
            // gives XMin 1000, XMax 3000 and XJWidth 2000. With an empty table, the previous
            // extents are kept and the view is fitted to them.
            System.Data.DataTable dataTable = GlobleManager.Data_Manage.GetDataTableByName("井位图");
            // AllParamsSet is replaced on each call, dropping any scale that ResetScale stored.
            this.AllParamsSet = new ReadAndWriteParamsSet();
            
            if (dataTable == null)
            {
                viewport.DefaultViewport(0, canvas.Width, 0, canvas.Height);
                return;
            }//endif

            if (dataTable.Rows.Count != 0)
            {
                object objXMin = dataTable.Compute("MIN(横坐标)", "");
                this._WellGroupSize.XMin = GlobleManager.MyStringToFloat(objXMin.ToString(), 0.0f);
                object objXMax = dataTable.Compute("MAX(横坐标)", "");
                this._WellGroupSize.XMax = GlobleManager.MyStringToFloat(objXMax.ToString(), 0.0f);
                object objYMin = dataTable.Compute("MIN(纵坐标)", "");
                this._WellGroupSize.YMin = GlobleManager.MyStringToFloat(objYMin.ToString(), 0.0f);
                object objYMax = dataTable.Compute("MAX(纵坐标)", "");
                this._WellGroupSize.YMax = GlobleManager.MyStringToFloat(objYMax.ToString(), 0.0f);

                this._WellGroupSize.XJWidth = this._WellGroupSize.XMax - this._WellGroupSize.XMin;
                this._WellGroupSize.XJHeight = this._WellGroupSize.YMax - this._WellGroupSize.YMin;
            }//endif

            viewport.DefaultViewport(this._WellGroupSize.XMin, this._WellGroupSize.XMax, this._WellGroupSize.YMin, this._WellGroupSize.YMax);
        }//endfunc

        /// <summary>
        ///  读取井号，井位，井别
        /// </summary>
        private void GetWellData()
        {
            System.Data.DataTable dataTable = GlobleManager.Data_Manage.GetDataTableByName("井位图");
            if (dataTable == null)
            {
                return;
            }
            int rows = dataTable.Rows.Count;
            // Only 井号 and 井别 are checked up front. The other columns read below are not, so a
            // missing one throws inside the try and that row is skipped.
            if (!dataTable.Columns.Contains("井号") || !dataTable.Columns.Contains("井别"))
            {
                return;
            }
            this._WellsDataArray.Clear();

            //将Dictionary对象中添加对应的键值对
            for (int index = 0; index < rows; index++)
            {
                try
                {
                    // A zero extent (for example, all wells on one X) is replaced by 1, so the
                    // scaling below never divides by zero.
                    float width = this._WellGroupSize.XMax - this._WellGroupSize.XMin;
                    if (width == 0)
                        width = 1;
                    float height = this._WellGroupSize.YMax - this._WellGroupSize.YMin;
                    if (height == 0)
                        height = 1;

                    // The dictionary key is the trimmed well number, while WellID keeps the
                    // untrimmed text.
                    string wellid = dataTable.Rows[index]["井号"].ToString().Trim();

                    WellsData.WellID = dataTable.Rows[index]["井号"].ToString();
                    WellsData.SJX = GlobleManager.MyStringToFloat(dataTable.Rows[index]["横坐标"].ToString(), 0.0f);
                    WellsData.SJY = GlobleManager.MyStringToFloat(dataTable.Rows[index]["纵坐标"].ToString(), 0.0f);

                    // Bottom-hole coordinates are read only when the column exists, and they fall
                    // back to the surface coordinates.
                    if (dataTable.Columns.Contains("井底横坐标"))
                    {
                        WellsData.SJX2 = GlobleManager.MyStringToFloat(dataTable.Rows[index]["井底横坐标"].ToString(), WellsData.SJX);
                        WellsData.SJY2 = GlobleManager.MyStringToFloat(dataTable.Rows[index]["井底纵坐标"].ToString(), WellsData.SJY);
                    }

                    WellsData.JB = dataTable.Rows[index]["井别"].ToString();
                    WellsData.TXXX = dataTable.Rows[index]["备注"].ToString();

                    if (dataTable.Columns.Contains("图标名"))
                    {
                        WellsData.TBM = dataTable.Rows[index]["图标名"].ToString();
                    }//endif

                    float tempValue;
                    // Well positions are mapped linearly from the data extents onto the canvas.
                    // Example: XMin 1000, XMax 3000, SJX 2000, canvas width 800 and left 0 give
                    // XDX = 0.5 * 800 = 400.
                    tempValue = (WellsData.SJX - this._WellGroupSize.XMin) / width * (float)this.canvas.Width;
                    WellsData.XDX = tempValue + (float)this.canvas.Left;
                    tempValue = (WellsData.SJY - this._WellGroupSize.YMin) / height * (float)this.canvas.Height;
                    WellsData.XDY = tempValue + (float)this.canvas.Top;
                    // When a well number repeats, the first row is kept.
                    if (!this._WellsDataArray.ContainsKey(wellid))
                        this._WellsDataArray.Add(wellid, WellsData);
                }
                catch (Exception) { }//endtry
            }//endfor
        }

        /// <summary>
        /// 被选中的井群子集
        /// </summary>
        private void GetWellNet()
        {
            // For each visible ShapeLine in the active container, the endpoints are converted to
            // screen coordinates and tested against each well's RectangleSource in the "井位图"
            // container, which must exist. The first two wells hit form a pair such as "A-B", and
            // each pair is followed by a comma. A line touching only one well, even at both ends,
            // adds nothing.
            this._Selected_WellNet =  "";

            for (int index = 0; index < this.ActiveContainer.ShapeControl.ShapeList.Count; index++)
            {
                string TempStr = "";
                ShapeLine oShapeLine = this.ActiveContainer.ShapeControl.ShapeList[index] as ShapeLine;
                if (oShapeLine != null && oShapeLine.IsVisible)
                {
                    PointF pt1 = new PointF(oShapeLine.Point1.X, oShapeLine.Point1.Y);
                    PointF pt2 = new PointF(oShapeLine.Point2.X, oShapeLine.Point2.Y);
                    this.Physics_to_Logic(ref pt1);
                    this.Physics_to_Logic(ref pt2);

                    ShapeControl SC = this._ContainerControl.GetCBbyName("井位图").ShapeControl;
                    for (int SClist = 0; SClist < SC.ShapeList.Count; SClist++)
                    {
                        ShapeWell oShapeWell = SC.ShapeList[SClist] as ShapeWell;
                        if (oShapeWell != null)
                        {
                            if (oShapeWell.RectangleSource.Contains(pt1) || oShapeWell.RectangleSource.Contains(pt2))
                            {
                                if (TempStr == "")
                                {
                                    TempStr = oShapeWell.ShapeName;
                                }
                                else
                                {
                                    TempStr = TempStr + "-" + oShapeWell.ShapeName;
                                    break;
                                }//endif
                            }//endif
                        }//endif
                    }//endfor

                    if (TempStr != "" && TempStr.Contains("-"))
                    {
                        this._Selected_WellNet += TempStr + ",";
                    }//endif
                }//endif
            }//endfor
        }//endfunc

        /// <summary>
        /// 初始化井信息提示框
        /// </summary>
        private void InitialTooltip()
        {
            // Any earlier tooltip is disposed before a new one is set up, so repeated
            // double-clicks do not pile up tooltip instances.
            if (this.m_Tooltip != null)
            {
                this.m_Tooltip.Dispose();
            }//endif

            this.m_Tooltip = new cToolTip();
            this.m_Tooltip.AutoPopDelay = 5000;
            this.m_Tooltip.InitialDelay = 1000;
            this.m_Tooltip.ReshowDelay = 500;
            this.m_Tooltip.ShowAlways = true;
            this.m_Tooltip.TitleImage = Properties.Resources._08002;
            this.m_Tooltip.TextImage = Properties.Resources._08001;
            this.m_Tooltip.ToolTipIcon = ToolTipIcon.None;
            this.m_Tooltip.Active = true;
        }//endfunc

        /// <summary>
        /// 按图形类型创建图层容器
        /// </summary>
        /// <param name="GraphicsType">图形类型</param>
        private void CreateMainShape(string GraphicsType)
        {
            // The container's ID is the container count at the time it is created, so IDs follow
            // creation order.
            int containerIndex = this._ContainerControl.Count;
            ContainerBase container = new ContainerBase(GraphicsType);

            switch (GraphicsType)
            {
                case "背景图":
                    container = new BackgroundContainer(GraphicsType);
                    break;
                case "井位图":
                    container = new WellShapeContainer(GraphicsType);
                    break;
                case "开采现状图":
                    container = new CakeShapeContainer(GraphicsType);
                    break;
                case "开采现状图_柱状图":
                    container = new HistogramShapeContainer(GraphicsType);
                    break;
                case "井位预警图":
                    container = new WellWarningShapeContainer(GraphicsType);
                    break;
                case "连井栅状图":
                    container = new MultiWellContrastContainer(GraphicsType);
                    break;
                case "多井对比图":
                    container = new MultiWellContrastContainer(GraphicsType);
                    break;
                case "井网图":
                    container = new WellNetsContainer(GraphicsType);
                    break;
                case "管线图":
                    container = new GraphicalNotationContainer(GraphicsType, false);
                    break;
                case "图形批注":
                    container = new GraphicalNotationContainer(GraphicsType, true);
                    break;
                case "文字批注":
                    container = new TextShapeContainer(GraphicsType);
                    break;
                case "含油面积":
                case "断层线":
                    container = new SubsidiaryLinesShapesContainer(GraphicsType);
                    break;
                case "标题":
                case "图例":
                case "指北针":
                case "比例尺":
                    container = new SubsidiaryShapesContainer(GraphicsType);
                    break;
                case "等值线图":
                    container = new IsolineShapeContainer(GraphicsType);
                    break;
                case "开发曲线":
                    // No special container is made for this type; only a provider is attached to
                    // the canvas control. The plain ContainerBase created above is still added
                    // under this name.
                    JZYDTjt.JZYDTjtProvider provider = new JZYDTjt.JZYDTjtProvider();
                    provider.SetContainer(this.canvas.parent);
                    break;
                default:
                    container = new ContainerBase(GraphicsType);
                    break;
            }//endswitch

            container.ID = containerIndex;
            container.GraphicType = GraphicsType;
            this._ContainerControl.AddContainer(container, GraphicsType);
        }//endfunc

        public void MoveCurrentWellToCenter(String WellNo)
        {
            // An unknown well number only shows a message naming the current block (QC of
            // CurrentSelectNews) and leaves the view as it is.
            if (!this._WellsDataArray.ContainsKey(WellNo))
            {
                MessageBox.Show(this._CurrentSelectNews.QC + "区块内没有" + WellNo + "井！");
                return;
            }//endif

            float X = this._WellsDataArray[WellNo].SJX;
            float Y = this._WellsDataArray[WellNo].SJY;
            // The canvas centre is converted to data coordinates, and the view is moved by the gap
            // to the well. Example: a well at (5000, 3000) and a centre at (4800, 3100) give
            // Translate(200, -100), after which the well sits at the centre.
            float cX = (float)this.canvas.Width / 2f;
            float cY = (float)this.canvas.Height / 2f;

            PointF cP = new PointF(cX, cY);
            this.Logic_to_Physics(ref cP);

            this.viewport.Translate(X - cP.X, Y - cP.Y);
            myPictureBox.Invalidate();

            // An animated marker is placed on the well in the active container; each call adds
            // another marker.
            ShapeAnimator shapeanimator = new ShapeAnimator();
            shapeanimator.ShapeName = "CenterShape";
            shapeanimator.Graphic = this.canvas.graphics;
            shapeanimator.Parent = this.canvas.parent;
            shapeanimator.ControlPoint = new PointF(X, Y);
            shapeanimator.LoadFile(Application.StartupPath + "\\image\\VELVEMEX\\CenterPoint.gif");
            this.AddShape(shapeanimator);
            myPictureBox.Invalidate();
        }//endfunc
        #endregion

        #region 选中管道的种类
        public void setContainerBaseVisible(string CB_Caption, bool isVisible)
        {
            this._ContainerControl.setContainerBaseVisible(CB_Caption, isVisible);
        }//endfunc

        public ContainerBase GetContainerByGraphicsType(string vGraphicsType)
        {
            return this._ContainerControl.GetCBbyName(vGraphicsType);
        }//endfunc

        /// <summary>
        /// P is a screen point and p is its copy in data coordinates. The active container is
        /// searched from the end, so the shape drawn on top wins. A shape counts as hit if either
        /// its screen test or its data-coordinate contains test succeeds.
        /// </summary>
        public ShapeBase IsSelectShape(PointF P)
        {
            PointF p = new PointF(P.X, P.Y);
            GlobleManager.shape_manager.Logic_to_Physics(ref p);

            ShapeBase oShapeBase = null;
            for (int i = this.ActiveContainer.ShapeControl.ShapeList.Count - 1; i >= 0; i--)
            {
                oShapeBase = this.ActiveContainer.ShapeControl.ShapeList[i];

                if (oShapeBase.IsSelectedShape(P)
                 || oShapeBase.contains(p))
                {
                    // Unless multi-selecting, the previous current shape loses its flag when
                    // another shape is hit.
                    if (oShapeBase != this.cur_select_shape && !this.IsMultiSelect && this.cur_select_shape != null)//先处理互斥的单个图素
                    {
                        this.cur_select_shape.IsSelected = false;
                    }//endif

                    oShapeBase.IsSelected = true;

                    return oShapeBase;
                }//endif
            }

            // With no hit in the active container, the other containers are asked. The same
            // deselect rule runs even when that returns null, so clicking empty space clears the
            // old shape's flag. A shape found this way is not marked selected here.
            oShapeBase = this._ContainerControl.IsSelectShape(P);
            if (oShapeBase != this.cur_select_shape && !this.IsMultiSelect && this.cur_select_shape != null)//先处理互斥的单个图素
            {
                this.cur_select_shape.IsSelected = false;
            }//endif

            return oShapeBase;
        }//endfunc

        public ShapeBase IsEnterShape(PointF pt)
        {
            return this._ContainerControl.IsEnterShape(pt);
        }//endfunc
        #endregion

        #region 双击对图素字母的处理
        public void OnMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                return;
            }//endif

            //放大、缩小：点击处移到中心后缩放一级
            if (this.ControlState == ControlStates.psBlowup || this.ControlState == ControlStates.psReduce)
            {
                // The clicked point and the canvas centre are both converted to data coordinates,
                // and the view is moved by their difference. This brings the clicked point to the
                // centre before one zoom step.
                PointF click_point = new PointF(e.X, e.Y);
                PointF center_point = new PointF((float)this.canvas.Width / 2f, (float)this.canvas.Height / 2f);
                this.Logic_to_Physics(ref click_point);
                this.Logic_to_Physics(ref center_point);
                this.viewport.Translate(click_point.X - center_point.X, click_point.Y - center_point.Y);
                if (this.ControlState == ControlStates.psBlowup)
                    this.ZoomIn();
                else
                    this.ZoomOut();
                this.canvas.parent.Invalidate();
                return;
            }//endif

            //多井对比图将节点设置为任意的是为了调整选中图素的，不需要调节底图节点时的处理
            if (GlobleManager.shape_manager.ControlState != ControlStates.psDrawCurve)
                return;

            // Outside the zoom states, only psDrawCurve forwards single clicks to the current
            // shape.
            if (this.cur_select_shape != null)
            {
                this.cur_select_shape.OnMouseClick(sender, e);
            }//endif
        }//endfunc

        public void OnMouseDoubleClick(object sender, MouseEventArgs e)//双击时添加图素
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }//endif

            PointF Pt = new PointF(e.X, e.Y);

            // Polygon states finish the shape from the collected vertices, with type 0 to 3
            // matching the state. They then return to select mode and empty the list.
            switch (this.ControlState)
            {
                case ControlStates.psDrawPolygon://绘制多边形
                    this.addPolygon(this.PolygonPoints.ToArray(), this.CreationPenColor, this.CreationFillColor, this.CreationPenWidth, this.CreationFilled, 0);
                    this.changeOption("select");
                    this.PolygonPoints.Clear();
                    break;
                case ControlStates.psDrawPolygon1://绘制矩形
                    this.addPolygon(this.PolygonPoints.ToArray(), this.CreationPenColor, this.CreationFillColor, this.CreationPenWidth, this.CreationFilled, 1);
                    this.changeOption("select");
                    this.PolygonPoints.Clear();
                    break;
                case ControlStates.psDrawPolygon2://绘制平行四边形
                    this.addPolygon(this.PolygonPoints.ToArray(), this.CreationPenColor, this.CreationFillColor, this.CreationPenWidth, this.CreationFilled, 2);
                    this.changeOption("select");
                    this.PolygonPoints.Clear();
                    break;
                case ControlStates.psDrawPolygon3:
                    this.addPolygon(this.PolygonPoints.ToArray(), this.CreationPenColor, this.CreationFillColor, this.CreationPenWidth, this.CreationFilled, 3);
                    this.changeOption("select");
                    this.PolygonPoints.Clear();
                    break;
                case ControlStates.psSelectShape:
                case ControlStates.psDrag:
                #region 显示提示信息
                case ControlStates.psSelectSubisoline:
                    // In the select, drag and subisoline states, a double-click shows a tooltip
                    // for the shape under the cursor, built from its HintRemarks. The title is the
                    // value of the first pair. A miss disposes the current tooltip.
                    ShapeBase shape = this.IsSelectShape(Pt);
                    if (shape != null)
                    {
                        this.InitialTooltip();

                        string[,] wellinfo = null;
                        if (shape.HintRemarks != "")
                        {
                            wellinfo = this.GetWellInfo(shape.HintRemarks);

                            if (wellinfo != null)
                            {
                                this.m_Tooltip.ToolTipTitle = wellinfo[0, 1];
                                this.m_Tooltip.TextInfo = wellinfo;
                                this.m_Tooltip.Show("11", (Control)sender, e.X, e.Y);
                            }//endif
                        }//endif
                    }
                    else
                    {
                        if (m_Tooltip != null)
                        {
                            m_Tooltip.Dispose();
                        }
                    }
                    break;
                #endregion
            }//endswitch

            // The current shape always receives the double-click, including a polygon just created
            // above, because addEle has made it current.
            if (this.cur_select_shape != null)
            {
                this.cur_select_shape.OnMouseDoubleClick(sender, e);
            }//endif
        }//endfunc

        /// <summary>
        /// Turns "a:b;c:d" into rows {a, b} and {c, d}. Splitting on the first colon only keeps
        /// later colons in the value, so "t:1:2" gives t and 1:2. A segment without a colon, such
        /// as an empty one after a trailing ';', leaves its row null. Blank input returns null.
        /// </summary>
        private string[,] GetWellInfo(string Remarks)
        {
            if (Remarks.Trim() != "")
            {
                string[] RemarksNew = Remarks.Split(new char[] { ';' });//
                string[,] WellInfo = new string[RemarksNew.Length, 2];
                for (int i = 0; i < RemarksNew.Length; i++)
                {
                    if (RemarksNew[i].Split(new char[] { ':' }, 2).Length == 2)
                    {
                        WellInfo[i, 0] = RemarksNew[i].Split(new char[] { ':' }, 2)[0];
                        WellInfo[i, 1] = RemarksNew[i].Split(new char[] { ':' }, 2)[1];
                    }//endif
                }//endfor

                return WellInfo;
            }//endif
            return null;
        }//endfunc
        #endregion

        #region 右键菜单显示的处理和缩放显示的处理
        public void OnMouseWheel(object sender, MouseEventArgs e)
        {
            // A current shape that wants wheel events consumes them, and the view is not zoomed.
            if (this.cur_select_shape != null)
            {
                if (this.cur_select_shape.IsProcessMouseWheel)
                {
                    this.cur_select_shape.OnMouseWheel(sender, e);
                    return;
                }//endif
            }//endif

            // A negative delta calls ZoomIn and a positive one calls ZoomOut; zero does nothing.
            if (e.Delta != 0)
            {
                if (e.Delta < 0)
                {
                    this.ZoomIn();
                }
                else
                {
                    this.ZoomOut();
                }//endif
            }//endif
        }//endfunc

        public void OnMainPopupMenu_Popup(object sender, EventArgs e)
        {
            // The rubber band of the current state is paused before ControlState is set to
            // psSelectShape. That setter pauses both bands anyway, since psSelectShape is in
            // neither of its lists.
            switch (this.ControlState)
            {
                case ControlStates.psSelectRegion:
                case ControlStates.psSelectWellID:
                case ControlStates.psDrawRectangle:
                case ControlStates.psDrawTextBorder:
                    this.SetReversibleRectanglePause(true);
                    break;
                case ControlStates.psAddIsolineNote:
                case ControlStates.psDrawLine:
                    this.SetReversibleLinePause(true);
                    break;
            }//endswitch

            this.ControlState = ControlStates.psSelectShape;

            // The current shape may handle the popup itself; if it returns true, the page-type
            // handling below is skipped.
            if (this.cur_select_shape != null)
            {
                if (this.cur_select_shape.OnPopupMenu(sender, e)) { return; }//endif
            }//endif

            switch (this.GraphicsType)
            {
                case "开采现状图":
                case "柱状图":
                default:
                    break;
                // For isoline pages, the note menu item is shown, but only when the sender is the
                // main form.
                case "等值线图":
                    VelvemexMainForm oVelvemexMainForm = sender as VelvemexMainForm;
                    if (oVelvemexMainForm != null)
                    {
                        oVelvemexMainForm.IsolineNote_MenuItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    }//endif
                    break;
            }
        }//endfunc

        public void ResetControlState()
        {
            // The switch only pauses the band in use; the states listed without an action need
            // nothing.
            switch (ControlState)
            {
                case ControlStates.psSelectRegion:
                case ControlStates.psSelectWellID:
                case ControlStates.psDrawRectangle:
                case ControlStates.psDrawTextBorder:
                    this.SetReversibleRectanglePause(true);
                    break;
                case ControlStates.psAddIsolineNote:
                case ControlStates.psDrawLine:
                    this.SetReversibleLinePause(true);
                    break;
                case ControlStates.psReduce:
                case ControlStates.psBlowup:
                case ControlStates.psDrag:
                case ControlStates.psSelectSubisoline:
                case ControlStates.psDrawCurve:
                case ControlStates.psEditCurve://[2009-9-11]
                    break;

            }//endswitch

            // Flags are cleared only in the active container, and cur_select_shape and sRec are
            // left as they are.
            for (int index = 0; index < this.ActiveContainer.ShapeControl.ShapeList.Count; index++)
            {
                ShapeBase shape = this.ActiveContainer.ShapeControl.ShapeList[index];
                if (shape.IsSelected)
                {
                    shape.IsSelected = false;
                }//endif
            }//endfor

            // OptionState is set before ControlState because the ControlState setter reads
            // OptionState to decide the pause flags.
            this.OptionState = OptionStates.OS_Select;
            this.ControlState = ControlStates.psSelectShape;
        }//endfunc
        #endregion

        #region 如何保存与保存图形文件
        public bool OpenFile(string newFileName)
        {
            // An empty name opens a dialog. Cancelling returns false, and the chosen folder is
            // remembered for next time.
            if (newFileName == "")
            {
                // create open file dialog
                OpenFileDialog openFileDialog = new OpenFileDialog();

                // set filters - this can be done in properties as well
                openFileDialog.Filter = fileDlgFilter;
                openFileDialog.InitialDirectory = this.fileDlgInitDir;
                DialogResult result = openFileDialog.ShowDialog();

                if (result != DialogResult.OK)
                {
                    return false;
                }//endif

                newFileName = openFileDialog.FileName;

                this.fileDlgInitDir = new FileInfo(newFileName).DirectoryName;
            }//endif

            try
            {
                // The file is opened read-only and handed, with a BinaryFormatter that resolves
                // types through ShapeFileBinder, to LoadEvent listeners. They must finish reading
                // before the call returns, because the stream is closed at the end of the using
                // block. Any exception gives false; with no listener the call returns true without
                // reading anything.
                using (Stream steam = new FileStream(newFileName, FileMode.Open, FileAccess.Read))
                {
                    IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    formatter.Binder = new ShapeFileBinder();

                    if (LoadEvent != null)
                    {
                        SerializationEventArgs ea = new SerializationEventArgs(formatter, steam, newFileName);
                        LoadEvent(this, ea);
                    }//endif
                }//endusing
            }//endtry
            catch (Exception) { return false; }//endtry

            return true;
        }//endfunc

        public bool SaveToMyselfFile(SaveFileDialog saveFileDialog)
        {
            // FileMode.Create creates or empties the file before any listener writes, and
            // listeners report failure through ea.Error. Exceptions from opening or writing are
            // not caught here.
            using (Stream stream = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write))
            {
                IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                if (SaveEvent != null)
                {
                    SerializationEventArgs ea = new SerializationEventArgs(formatter, stream, saveFileDialog.FileName);
                    SaveEvent(this, ea);
                    if (ea.Error) { return false; }//endif
                }//endif
            }//endusing

            return true;
        }//endfunc

        /// <summary>
        /// Events are NonSerialized so their listeners are not written into saved files.
        /// </summary>
        [field: NonSerialized]
        public event SaveEventHandler SaveEvent;
        public delegate void SaveEventHandler(object sender, SerializationEventArgs e);
        [field: NonSerialized]
        public event LoadEventHandler LoadEvent;
        public delegate void LoadEventHandler(object sender, SerializationEventArgs e);
        #endregion

        #region 视见窗操作及改变比例尺
        public float RotateRadian
        {
            get { return (float)this.viewport.RotateRadian; }
        }

        public Utilities.Transform.TransformMatrix GetCurrentTransformMatrix()
        {
            return this.viewport.TransformMatrix;
        }//endfunc

        #region 整体旋转操作
        /// <summary>
        /// The view and every container are rotated by the same angle.
        /// </summary>
        public void Rotate(float angle)
        {
            this.viewport.Rotate(angle);
            foreach (ContainerBase cb in this._ContainerControl)
            {
                cb.Rotate(angle);
            }//endforeach
        }//endfunc
        #endregion

        #region 整体放大操作
        /// <summary>
        /// Delegates to viewport.ZoomOut and then updates the displayed scale. psBlowup clicks and
        /// negative wheel deltas arrive here.
        /// </summary>
        public void ZoomIn()
        {
            this.viewport.ZoomOut();
            //1、修改界面比例尺的大小
            ResetScale();
        }//endfunc

        /// <summary>
        /// 重新设置比例尺的大小
        /// </summary>
        private void ResetScale()
        {
            // Needs AllParamsSet and viewport, and changes nothing unless MyScale is set. The
            // scale record is read into a local, changed and assigned back, which stores the
            // change whether ScaleParaRecord is a class or a struct.
            if (this.AllParamsSet == null || this.viewport == null)
            {
                return;
            }//endif

            ScaleParaRecord ScaleParamsSet = this.AllParamsSet.ScaleParams;
            int currentScaleValue = this.viewport.GetShapeScale();
            if (this._MyScale != null)
            {
                this._MyScale.Scale = currentScaleValue;

                ScaleParamsSet.Scale = currentScaleValue;
                this.AllParamsSet.ScaleParams = ScaleParamsSet;
            }//endif
        }//endfunc

        #endregion

        #region 整体缩小操作
        /// <summary>
        /// Delegates to viewport.ZoomIn. psReduce clicks and positive wheel deltas arrive here.
        /// </summary>
        public void ZoomOut()
        {
            this.viewport.ZoomIn();
            //1、修改界面比例尺的大小
            ResetScale();
        }//endfunc
        #endregion

        #region 移动操作
        public void Translate(float offsetX, float offsetY)
        {
            this.viewport.Translate(offsetX, offsetY);
        }//endfunc

        public void TranslateUp()
        {
            this.viewport.TranslateUp();
        }//endfunc

        public void TranslateDown()
        {
            this.viewport.TranslateDown();
        }//endfunc

        public void TranslateLeft()
        {
            this.viewport.TranslateLeft();
        }//endfunc

        public void TranslateRight()
        {
            this.viewport.TranslateRight();
        }//endfunc
        #endregion

        public void DragViewport(PointF move_point)
        {
            // The new mouse point and the last one are both screen points converted to data
            // coordinates. The view is moved by the negative difference so the picture follows the
            // mouse; for example, a data-space step of dx = 50 moves the view by -50. OnMouseMove
            // updates the last point afterwards.
            if (this.cur_mouse_down)
            {
                PointF[] temp = new PointF[2] { move_point, this._Last_Mousedown_Point };
                this.Logic_to_Physics(temp);

                float dx = temp[0].X - temp[1].X;
                float dy = temp[0].Y - temp[1].Y;

                this.viewport.Translate(-dx, -dy);
            }//endif
        }//endfunc
        #endregion
        #region 坐标变换操作
        /// <summary>
        /// 把物理坐标转换成逻辑坐标
        /// </summary>
        /// <param name="physics_point">点的物理坐标</param>
        public void Physics_to_Logic(ref PointF physics_point)
        {
            // Here "Logic" means screen coordinates and "Physics" means data coordinates: mouse
            // positions go through Logic_to_Physics and well or line data through
            // Physics_to_Logic. All six overloads delegate to the viewport, and the array and list
            // forms convert the points in place.
            this.viewport.Physics_to_Logic(ref physics_point);
        }//endfunc

        /// <summary>
        /// 把物理坐标转换成逻辑坐标
        /// </summary>
        /// <param name="physics_pointarray">点的物理坐标</param>
        public void Physics_to_Logic(PointF[] physics_pointarray)
        {
            this.viewport.Physics_to_Logic(physics_pointarray);
        }//endfunc

        /// <summary>
        /// 把物理坐标转换成逻辑坐标
        /// </summary>
        /// <param name="physics_pointlist">点的物理坐标</param>
        public void Physics_to_Logic(List<PointF> physics_pointlist)
        {
            this.viewport.Physics_to_Logic(physics_pointlist);
        }//endfunc

        /// <summary>
        /// 将点的逻辑坐标转换到点的物理坐标
        /// </summary>
        /// <param name="logic_point">点的逻辑坐标</param>
        public void Logic_to_Physics(ref PointF logic_point)
        {
            // Converts a mouse or screen point to data coordinates, as the handlers above do for
            // every mouse position.
            this.viewport.Logic_to_Physics(ref logic_point);
        }//endfunc

        /// <summary>
        /// 将点的逻辑坐标转换到点的物理坐标
        /// </summary>
        /// <param name="logic_pointarray">点的逻辑坐标</param>
        public void Logic_to_Physics(PointF[] logic_pointarray)
        {
            this.viewport.Logic_to_Physics(logic_pointarray);
        }//endfunc

        /// <summary>
        /// 将点的逻辑坐标转换到点的物理坐标
        /// </summary>
        /// <param name="logic_pointlist">点的逻辑坐标</param>
        public void Logic_to_Physics(List<PointF> logic_pointlist)
        {
            this.viewport.Logic_to_Physics(logic_pointlist);
        }//endfunc
        #endregion

        #region 长度变换
        /// <summary>
        /// 获取逻辑长度在显示窗口中的长度
        /// </summary>
        /// <param name="dis">度</param>
        /// <returns>视见窗的长度</returns>
        public float LogicLengthToPhysic(float dis)
        {
            // Measures a screen length in data units. It maps a 45-degree segment of that length
            // from the origin and takes the Euclidean length of the result, so both the X and Y
            // scales count and a rotated view gives the same length. 1.414 approximates the square
            // root of 2: dis = 15 gives an end point near (10.61, 10.61), which is 15 pixels from
            // the origin before conversion.
            PointF oPointF_Start = new PointF(0, 0);
            PointF oPointF_End = new PointF(dis / 1.414f, dis / 1.414f);

            this.viewport.Logic_to_Physics(ref oPointF_Start);
            this.viewport.Logic_to_Physics(ref oPointF_End);

            return (float)Math.Sqrt(Math.Pow(oPointF_End.X - oPointF_Start.X, 2.0) + Math.Pow(oPointF_End.Y - oPointF_Start.Y, 2.0));
        }//endfunc

        /// <summary>
        /// 获取窗口中长度在逻辑的长度
        /// </summary>
        /// <param name="dis">物理长度</param>
        /// <returns>窗体中的物理长度</returns>
        public float PhysicLengthToLogic(float dis)
        {
            // Reverse of LogicLengthToPhysic: a data length is turned into screen pixels by the
            // same diagonal method.
            PointF oPointF_Start = new PointF(0, 0);
            PointF oPointF_End = new PointF(dis / 1.414f, dis / 1.414f);

            this.viewport.Physics_to_Logic(ref oPointF_Start);
            this.viewport.Physics_to_Logic(ref oPointF_End);

            return (float)Math.Sqrt(Math.Pow(oPointF_End.X - oPointF_Start.X, 2.0) + Math.Pow(oPointF_End.Y - oPointF_Start.Y, 2.0));
        }//endfunc
        #endregion




    }//endclass
}
