/*
 * Draws a set of shapes kept by a ShapeManager into an off-screen bitmap, and copies that bitmap
 * onto the myPicture box whenever it paints. Toolbars, a context menu and a layer list drive the
 * drawing. The host first creates the managers through SetParent or the Load event, then sets
 * GraphicsType and CurrentSelectNews, and then assigns WellInfo; that setter runs InitGraphics,
 * which pushes the data set, builds the shapes and refills the layer list. Mouse input on the
 * picture goes to the ShapeManager unless it reports 3D mode, and most toolbar clicks switch its
 * ControlState. The static GlobleManager fields point at this control's managers: Paint points
 * them back if another instance took them, and Dispose clears them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using VELVEMEX.ConfigForm;
using DevExpress.XtraTreeList.Nodes;

namespace VELVEMEX
{
    //--------------------------------------------------------------------
    // 作业图主窗体
    public class VelvemexMainForm : UserControl
    {
        /// <summary>
        /// Cache of well records keyed by string, filled lazily from
        /// OwnerShapeManager.WellsDataArray by MoveCurrentWellToCenter and toolStripWell_DropDown.
        /// InitGraphics sets it back to null, so the first use after new data fetches the manager's
        /// current dictionary again.
        /// </summary>
        private Dictionary<string, WellsDataRecord> _WellsDataArray = null;

        #region DateArea

        #region 绘图及数据处理用到的相关变量
        /// <summary>
        /// win_graphics is created on the picture and is used only as the reference device when a
        /// metafile is exported. buffer_graphics draws onto buffer_bitmap, the surface every shape
        /// is rendered to before Paint copies it to the screen.
        /// </summary>
        Graphics win_graphics, buffer_graphics;

        /// <summary>
        /// Sized to the picture in InitSet and recreated by MyResize. The raster export in
        /// toolStripLocation_Click saves this bitmap directly, so an exported image is whatever the
        /// last paint rendered.
        /// </summary>
        Bitmap buffer_bitmap;
        /// <summary>
        /// Backing store for GraphicsType. InitGraphics compares it with the manager's own
        /// GraphicsType to decide whether a new ShapeManager is needed, and the CurrentSelectNews
        /// setter appends it to CAPTION.
        /// </summary>
        string strGraphicsType = "";
        /// <summary>
        /// Null until InitSet runs; many handlers test it for null before forwarding, and some
        /// dereference it directly, so those must only run after initialisation.
        /// </summary>
        ShapeManager OwnerShapeManager;                             // 绘图区
        DataManager OwnerDataManager;                               // 数据区
        /// <summary>
        /// Keyed by layer name. CreatePictureLaysControl adds an entry only when the name is not
        /// present yet, so the first settings control built for a layer is kept for the life of
        /// this form.
        /// </summary>
        Dictionary<string, BaseUserControl> ParamSetControl = new Dictionary<string, BaseUserControl>();   // 保存图层设置窗体
        /// <summary>
        /// The settings control now shown in panel2; RePainParamsSet hides it before another one
        /// takes its place.
        /// </summary>
        UserControl CurrentParamSetControl;    // 当前活动的图层参数设置窗体
        /// <summary>
        /// Holds CustomProperty.xml from the startup folder when that file exists; otherwise it
        /// stays an empty document.
        /// </summary>
        System.Xml.XmlDocument mXDoc = new System.Xml.XmlDocument();
        #endregion

        #region 鼠标定位查找
        /// <summary>
        /// Animated marker that MoveCurrentWellToCenter adds under the name "CenterShape";
        /// timer1_Tick removes it again by that name.
        /// </summary>
        ShapeAnimator CenterShape;
        #endregion

        /// <summary>
        /// Selection context shared with the ShapeManager. Its fields are filled by the
        /// CurrentSelectNews setter and by the popup-menu handler, and InitSet hands it to every
        /// newly created manager.
        /// </summary>
        SelectNews _CurrentSelectNews;
        /// <summary>
        /// Set by the host. It is copied into GlobleManager by InitSet and again by Paint when the
        /// global managers belong to another instance, so it has to be set before initialisation to
        /// reach the first copy.
        /// </summary>
        public Dictionary<string, string> TableNameToSjyidList;
        /// <summary>
        /// True from a mouse-down on the picture until the matching mouse-up; ShowText shows no
        /// hints while it is set.
        /// </summary>
        bool cur_mouse_down;
        /// <summary>
        /// Indexes of the layer list items under the cursor at mouse-down and mouse-up, used to
        /// move a layer by dragging; IndexFromPoint gives -1 when the point is on no item.
        /// </summary>
        int _tmpStartIndex;
        int _tmpEndIndex;
        /// <summary>
        /// The check state of the pressed layer item, recorded at mouse-down so that
        /// PictureLaysListControl_ItemCheck can put it back.
        /// </summary>
        CheckState CurrentCheckState;
        /// <summary>
        /// Cleared on every mouse-down in the layer list and set only by a mouse-up within 15
        /// pixels of the list's left edge. While it is false, ItemCheck restores CurrentCheckState
        /// instead of accepting the new check.
        /// </summary>
        bool StateCanChange;
        /// <summary>
        /// Backing store for WellInfo, passed on to both managers by InitGraphics.
        /// </summary>
        DataSet _Dataset;

        /// <summary>
        /// The designer layout is built first; the managers are not created here, so SetParent, the
        /// Load event or InitGraphics must follow before the picture can draw.
        /// </summary>
        public VelvemexMainForm()
        {
            InitializeComponent();
            // If the file is missing the document stays empty and no exception is raised.
            string cp = Application.StartupPath + "\\CustomProperty.xml";
            if(System.IO.File.Exists(cp))
                mXDoc.Load(cp); 
        }            
        //----------------------------------------------------------------
        // 构造函数
        public VelvemexMainForm(Control parent) : this()
        {
            // The parent is set before the grandparent is examined. This constructor does not call
            // InitSet; that is left to SetParent, Load or InitGraphics.
            this.Parent = parent;
            this.ParentChanged += new EventHandler(VelvemexMainForm_ParentChanged);
            // The `as` cast gives null when the grandparent is not an XtraTabPage, and then no
            // Enter or Leave handler is attached.
            DevExpress.XtraTab.XtraTabPage tabPage = this.Parent.Parent as DevExpress.XtraTab.XtraTabPage;

            if (tabPage != null)
            {
                tabPage.Enter += new EventHandler(panel_Enter);
                tabPage.Leave += new EventHandler(panel_Leave);
            }
        }
        // ！构造函数
        //---------------------------------------------------------
        // 父窗体变化
        void VelvemexMainForm_ParentChanged(object sender, EventArgs e)
        {
        }
        //--------------------------------------------------
        // 失去焦点
        private void panel_Leave(object sender, EventArgs e)
        {
        }
        //--------------------------------------------------
        // 获得焦点
        private void panel_Enter(object sender, EventArgs e)
        {
        }
        //--------------
        // 析构函数
        ~VelvemexMainForm()
        {
        }
        //---------------------------------------------
        static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs e)
        {
            // Whatever assembly name the resolve request carries, this loads the same VELVEMEX.dll
            // from the ComponentsDir folder under the startup path.
            return  System.Reflection.Assembly.LoadFrom(Application.StartupPath + "\\ComponentsDir\\VELVEMEX.dll"); 
        }

        //---------------------------------------------
        // 菜单项
        public DevExpress.XtraBars.BarButtonItem Caption_MenuItem
        {
            // These properties expose designer-created bar items to the host. A setter replaces
            // only the field; handlers wired in InitializeComponent stay on the previous item, and
            // the new item is not added to barManager1 by this code.
            get { return barButtonCaption; }
            set { barButtonCaption = value; }
        }

        public DevExpress.XtraBars.BarButtonItem Scale_MenuItem
        {
            get { return barButtonScale; }
            set { barButtonScale = value; }
        }

        public DevExpress.XtraBars.BarButtonItem Sample_MenuItem
        {
            get { return barButtonSample; }
            set { barButtonSample = value; }
        }

        public DevExpress.XtraBars.BarButtonItem Compass_MenuItem
        {
            get { return barButtonCompass; }
            set { barButtonCompass = value; }
        }

        public DevExpress.XtraBars.BarButtonItem IsolineNote_MenuItem
        {
            get { return barButtonIsolinesNote; }
            set { barButtonIsolinesNote = value; }
        }

        //---------------------------------------------
        // 当前选择信息, 格式为 键=值;键=值
        public string CurrentSelectNews
        {
            // Returns TEXT as last stored. The setter stores the raw string, but
            // vPopupMenu_BarItemClick overwrites TEXT with a parameter XML string, so after a
            // popup click this getter returns that XML.
            get { return _CurrentSelectNews.TEXT; }
            set
            {
                // Pairs are split on ';' and then on '='. Only pieces with exactly two parts are
                // kept, so "DW=A;QC=B;x;K=a=b" yields DW=A and QC=B and drops the rest. A repeated
                // key such as "DW=1;DW=2" makes Dictionary.Add throw ArgumentException before any
                // field changes.
                Dictionary<string, string> values = new Dictionary<string, string>();
                foreach (string item in value.Split(new char[] { ';' }))
                {
                    string[] pair = item.Split(new char[] { '=' });
                    if (pair.Length == 2)
                        values.Add(pair[0], pair[1]);
                }
                // Any key absent from the string becomes an empty string, so a new assignment
                // always clears fields that it does not mention.
                _CurrentSelectNews.DW = values.ContainsKey("DW") ? values["DW"] : "";
                _CurrentSelectNews.QC = values.ContainsKey("QC") ? values["QC"] : "";
                _CurrentSelectNews.NY = values.ContainsKey("NY") ? values["NY"] : "";
                _CurrentSelectNews.JH = values.ContainsKey("JH") ? values["JH"] : "";
                _CurrentSelectNews.YHM = values.ContainsKey("YHM") ? values["YHM"] : "";
                _CurrentSelectNews.JDMC = values.ContainsKey("JDMC") ? values["JDMC"] : "";
                // Example: DW "A", QC "B", NY "C" and GraphicsType "T" give CAPTION "ABCT".
                // GraphicsType therefore has to be set before this setter runs for it to appear.
                // InitShape later passes CAPTION to CreateShapes.
                _CurrentSelectNews.CAPTION = _CurrentSelectNews.DW + _CurrentSelectNews.QC + _CurrentSelectNews.NY + GraphicsType;
                _CurrentSelectNews.TEXT = value;
                // The manager is dereferenced here, so this setter needs initialisation to have
                // run first, or it throws NullReferenceException.
                OwnerShapeManager.CurrentSelectNews = _CurrentSelectNews;
            }
        }

        /// <summary>
        /// Changing this does not rebuild anything by itself; the next InitGraphics compares it
        /// with the manager's type and creates a new ShapeManager when they differ.
        /// </summary>
        public string GraphicsType
        {
            get { return strGraphicsType; }
            set { strGraphicsType = value; }
        }

        //---------------------------------------------
        // 设置作业图弹出菜单
        public void setPopupMenu(string initStr)
        {
            // Attaches mainPopupMenu to the picture and lets an InnerPopupMenu add items described
            // by initStr. Clicks on those items reach vPopupMenu_BarItemClick.
            barManager1.SetPopupContextMenu(myPicture, mainPopupMenu);
            PopupMenu.InnerPopupMenu innerMenu = new PopupMenu.InnerPopupMenu();
            innerMenu.BarItemClick += new PopupMenu.InnerPopupMenu.BarItemClickHandle(vPopupMenu_BarItemClick);
            innerMenu.addMenus(mainPopupMenu, initStr);
        }
        //-------------------------------------------------
        // 作业图初始化函数，必须为父窗体手工调用
        public void SetParent(Control parent)
        {
            // The parent has to be assigned before InitSet, because InitSet sizes the picture from
            // Parent.Width and Parent.Height. Later calls only re-parent and keep the existing
            // managers.
            this.Parent = parent;
            if (OwnerShapeManager == null)
                InitSet();
        }
        //---------------------------------------------------------
        // 全部初始化设定
        private void InitSet()
        {
            // The picture sits below the toolbar and fills the parent's width. Its height is the
            // parent's height less the status strip, for example 413 - 22 = 391 for the designer
            // sizes.
            barManager1.SetPopupContextMenu(myPicture, mainPopupMenu);
            myPicture.Left = 0;
            myPicture.Top = toolStrip1.Top + toolStrip1.Height;
            myPicture.Width = this.Parent.Width;
            myPicture.Height = this.Parent.Height - statusStrip1.Height;
            // A fresh window Graphics is taken for the picture; MyResize replaces it after each
            // resize.
            win_graphics = myPicture.CreateGraphics();

            // The Bitmap constructor throws ArgumentException for a zero width or height. Unlike
            // MyResize, this path has no such check, so the parent must have a non-zero size when
            // InitSet runs.
            buffer_bitmap = new Bitmap(myPicture.Width, myPicture.Height);
            buffer_graphics = Graphics.FromImage(buffer_bitmap);
            buffer_graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            
            // These styles are set on this user control, not on myPicture; the picture's drawing
            // goes through buffer_bitmap in myPicture_Paint.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            // The manager draws into buffer_graphics. After a resize, MyResize hands it the
            // replacement through canvas.graphics.
            OwnerShapeManager = new ShapeManager(myPicture, buffer_graphics);
            OwnerShapeManager.OnSaveRecordEvent += new System.EventHandler(OwnerShapeManager_onSaveRecordEvent);
            OwnerShapeManager.LoadEvent += new ShapeManager.LoadEventHandler(OpenFile_LoadEvent);
            OwnerShapeManager.SaveEvent += new ShapeManager.SaveEventHandler(SaveToMyselfFile_SaveEvent);
            // Each new manager receives the current selection context. This is needed when
            // InitGraphics replaces the manager because GraphicsType changed.
            OwnerShapeManager.CurrentSelectNews = _CurrentSelectNews;
            //// 全局类赋值
            GlobleManager.shape_manager = OwnerShapeManager;
            // A new DataManager is made on every InitSet, and the static GlobleManager fields are
            // re-pointed to this instance's pair.
            OwnerDataManager = new DataManager();
            GlobleManager.Data_Manage = OwnerDataManager;
            GlobleManager.TableNameToSjyidList = TableNameToSjyidList;
        }
        ////////-----------------------------------
        void OwnerShapeManager_onSaveRecordEvent(object sender, EventArgs e)
        {

        }

        ////////-----------------------
        public DataSet WellInfo
        {
            // The getter returns the stored reference; assigning always runs a full InitGraphics,
            // including a manager rebuild when GraphicsType differs.
            get { return _Dataset; }
            set
            {
                _Dataset = value;
                InitGraphics();
            }
        }
        //-----------------
        // 数据初始化
        public void InitGraphics()
        {
            // A new ShapeManager is created only when none exists or the graphics type differs
            // from the one it was built for. Replacing it discards the shapes of the previous
            // manager.
            if( OwnerShapeManager==null || OwnerShapeManager.GraphicsType != GraphicsType )
                InitSet();
            // The data set goes to the data manager before the shape manager receives it and
            // builds shapes from it.
            GlobleManager.Data_Manage.DataSet = _Dataset;
            // 数据初始化
            OwnerShapeManager.GraphicsType = GraphicsType;
            OwnerShapeManager.DataSet = _Dataset;
            // Dropping the cached well dictionary makes the well combo box and centring fetch the
            // wells of the new data.
            _WellsDataArray = null;
            // 所有形状初始化
            InitShape();
        }
        //---------------------------------------------------
        // 图形信息更新及初始化
        private void InitShape()
        {
            //// 根据参数集创建绘图列表
            OwnerShapeManager.CreateShapes(_CurrentSelectNews.CAPTION);
            // The layer list is rebuilt after CreateShapes, so it reflects the manager's
            // PictureLaysList for the new shapes.
            CreatePictureLaysControl();
            myPicture.Invalidate();
            //// 鼠标状态设置为选取鼠标
            OwnerShapeManager.ControlState = ControlStates.psSelectShape;
        }
        //---------------------
        // 作业图列表创建
        private void CreatePictureLaysControl()
        {
            // Every layer starts checked, and each item's Value holds the layer name that
            // RePainPictureList later sends back. After the loop the list height is ItemHeight
            // times the count plus 10, for example 16 * 5 + 10 = 90 pixels.
            List<string> PictureLayList = OwnerShapeManager.PictureLaysList;
            this.PictureLaysListControl.Items.Clear();
            for (int i = 0; i < PictureLayList.Count; i++)
            {
                this.PictureLaysListControl.Items.Add(PictureLayList[i], true);
                this.PictureLaysListControl.Items[i].Value = PictureLayList[i];
            }
            // 设置控件高度
            this.PictureLaysListControl.Height = PictureLaysListControl.ItemHeight * PictureLayList.Count + 10;

            // 为图层列表创建配置窗体            
            for (int i = 0; i < PictureLayList.Count; i++)
            {
                // The settings control is chosen by layer name. Four layer names share
                // SetHYMJParamsForm, which is given the name; a name not in the switch gets no
                // control, and selecting it shows nothing new.
                BaseUserControl uc = null;
                switch (PictureLayList[i])
                {
                    case "井位图":
                        uc = new WellParamsForm();
                        break;
                    case "开采现状图":
                        uc = new SetCakeParamsForm();
                        break;
                    case "含油面积":
                        uc = new SetHYMJParamsForm(PictureLayList[i]);
                        break;
                    case "有效厚度线":
                        uc = new SetHYMJParamsForm(PictureLayList[i]);
                        break;
                    case "断层线":
                        uc = new SetHYMJParamsForm(PictureLayList[i]);
                        break;
                    case "底部构造":
                        uc = new SetHYMJParamsForm(PictureLayList[i]);
                        break;
                    case "比例尺":
                        // The scale is read from the viewport when the list is built. Because the
                        // dictionary keeps the first control created for a name, a later scale is
                        // not passed to the stored SetScaleFrm.
                        int scale = this.OwnerShapeManager.viewport.GetShapeScale();
                        uc = new SetScaleFrm(scale);
                        break;
                    case "标题":
                        uc = new SetGraphicsCaption();
                        break;
                    case "指北针":
                        uc = new SetCompassFrm();
                        break;
                    default:
                        break;
                }
                // First entry wins: on later rebuilds the newly built control for an existing name
                // is dropped and the stored one is kept.
                if (!ParamSetControl.ContainsKey(PictureLayList[i]) && uc != null)
                {
                    ParamSetControl.Add(PictureLayList[i], uc);
                }
            }
        }

        //---------------------------------------------------
        // 作业图绘图函数
        private void myPicture_Paint(object sender, PaintEventArgs e)
        {
            // Several instances share the static GlobleManager fields. Whichever one paints points
            // them back at its own managers and table list before drawing.
            if (GlobleManager.shape_manager != OwnerShapeManager || GlobleManager.Data_Manage != OwnerDataManager)
            {
                GlobleManager.shape_manager = OwnerShapeManager;
                GlobleManager.Data_Manage = OwnerDataManager;
                GlobleManager.TableNameToSjyidList = TableNameToSjyidList;
            }
            // In 3D mode the 2D drawing is skipped entirely and the picture keeps whatever it
            // showed before.
            if (OwnerShapeManager != null && OwnerShapeManager.IsUsing3D)
            {
                return;
            }
            // Shapes are drawn into the current buffer_graphics, which after MyResize is the
            // Graphics of the newest bitmap.
            if (OwnerShapeManager != null)
                OwnerShapeManager.RepaintShapeList(this.buffer_graphics);
            // The buffer is copied at 0,0 without scaling, so it is expected to match the
            // picture's size.
            if (buffer_bitmap != null)
                e.Graphics.DrawImage(buffer_bitmap, 0, 0);
        }
        //---------------------------------------------------
        // 创建文本标题
        public void CreateTextInputBorderForm(Rectangle rect)
        {
            // The rectangle is normalised in place before its centre is taken. The centre goes
            // through Logic_to_Physics of the global shape manager, and the result is placed as
            // the text point of the modal dialog.
            GlobleManager.RectangleNormalize(ref rect);

            PointF p = GlobleManager.GetCenterPoint(rect);
            GlobleManager.shape_manager.Logic_to_Physics(ref p);

            TextInputBorderForm abbr = new TextInputBorderForm(null,null);
            abbr.TextPoint = p;
            abbr.ShowDialog();
        }
        //----------------------------------------------------
        // 鼠标事件的响应函数
        //-------------------------------------------
        // 鼠标按下
        private void myPicture_MouseDown(object sender, MouseEventArgs e)
        {
            // In 3D mode the press is ignored, and cur_mouse_down stays unchanged.
            if (OwnerShapeManager != null && OwnerShapeManager.IsUsing3D)
            {
                return;
            }
            // The flag is set before forwarding, so ShowText shows no hints while the button is
            // held.
            cur_mouse_down = true;
            // Giving the picture focus takes it from the well combo box, so the
            // toolStripWell.Focused test in ProcessCmdKey no longer stops a Delete key press.
            myPicture.Focus();
            if (OwnerShapeManager != null)
                OwnerShapeManager.OnMouseDown(sender, e);
        }
        //--------------------------------------------
        // 鼠标移动
        private void myPicture_MouseMove(object sender, MouseEventArgs e)
        {
            if (OwnerShapeManager != null && OwnerShapeManager.IsUsing3D)
            {
                return;
            }
            if (OwnerShapeManager != null)
                OwnerShapeManager.OnMouseMove(sender, e);
            // The hint is updated after the manager has processed the move.
            ShowText(e);
        }
        //----------------------------------------------------
        // 鼠标信息显示为Hint
        private void ShowText(MouseEventArgs e)
        {
            // Hints are shown or hidden only while no button is held; during a drag the current
            // hint stays as it is.
            if (!cur_mouse_down)
            {
                // The raw mouse position is passed to IsEnterShape; null means no shape is under
                // the cursor.
                ShapeBase st = OwnerShapeManager.IsEnterShape(new PointF(e.X, e.Y));
                if (st != null)
                {
                    string hintString = st.HintRemarks;
                    // HintRemarks uses the same "key=value;key=value" form as the selection
                    // string. For example "A=1;B=2" is shown as "A:   1" and "B:   2" on two
                    // lines. An empty remark shows nothing, and any earlier hint stays.
                    hintString = hintString.Replace("=", ":   ");
                    hintString = hintString.Replace(";", "\r\n");
                    if (hintString != "")
                    {
                        this.toolTipController1.ShowHint(hintString);
                    }
                }
                else
                {
                    // Leaving every shape hides the hint.
                    toolTipController1.HideHint();
                }
            }
        }
        //-----------------------------------------------
        // 鼠标弹起
        private void myPicture_MouseUp(object sender, MouseEventArgs e)
        {
            if (OwnerShapeManager != null && OwnerShapeManager.IsUsing3D)
            {
                return;
            }
            // The flag is cleared before forwarding, so the next move can show hints again.
            cur_mouse_down = false;
            if (OwnerShapeManager != null)
                OwnerShapeManager.OnMouseUp(sender, e);
            // The cursor is reset after every mouse-up. psSelectShape has no case in
            // SetCursorByControlState, so it falls to the default branch and gives
            // Cursors.Default.
            SetCursorByControlState(ControlStates.psSelectShape);
        }
        //-------------------------------------------------------
        // 鼠标双击事件
        private void myPicture_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double clicks are only forwarded; any repaint is left to the manager.
            if (OwnerShapeManager != null && OwnerShapeManager.IsUsing3D)
            {
                return;
            }
            if (OwnerShapeManager != null)
                OwnerShapeManager.OnMouseDoubleClick(sender, e);
        }
        //-----------------------------------------------
        // 鼠标点击事件
        private void myPicture_MouseClick(object sender, MouseEventArgs e)
        {
            // Single clicks are forwarded the same way, after the mouse-down and mouse-up handlers
            // have run.
            if (OwnerShapeManager != null && OwnerShapeManager.IsUsing3D)
            {
                return;
            }
            if (OwnerShapeManager != null)
                OwnerShapeManager.OnMouseClick(sender, e);
        }
        // 鼠标滚轮事件
        private void myPicture_MouseWheel(object sender, MouseEventArgs e)
        {
            if (OwnerShapeManager != null && OwnerShapeManager.IsUsing3D)
            {
                return;
            }
            if (OwnerShapeManager != null)
                OwnerShapeManager.OnMouseWheel(sender, e);
            // The picture is invalidated after every wheel event, because the manager may have
            // changed the viewport.
            myPicture.Invalidate();
        }
        //---------------------------------------
        // 键盘响应函数
        //-----------------------------------
        // 虚函数重载
        protected override bool ProcessCmdKey(ref Message message, Keys keyData)
        {
            // ProcessCmdKey also runs for keys pressed in child controls, the well combo box
            // included. Delete there is left to the combo box text. The key is still passed on to
            // base afterwards.
            Keys keyCode = keyData;
            // Only Delete is handled. Every key, Delete included, still goes to base.ProcessCmdKey
            // afterwards.
            switch (keyCode)
            {
                //// 删除图形
                case Keys.Delete:
                    // With no manager, or while the well combo box has focus, Delete does nothing
                    // here.
                    if (OwnerShapeManager == null || toolStripWell.Focused)
                        break;

                    // Pre-save subscribers run before the selected shape is removed. The popup
                    // Delete item instead raises DatasourceManagerSaveAll after removing the
                    // shape.
                    if (DatasourceManagerPreSaveAll != null)
                        DatasourceManagerPreSaveAll(this, new EventArgs());
                    OwnerShapeManager.DeleteShape();
                    break;

                default:
                    break;
            }

            // 系统后续处理
            return base.ProcessCmdKey(ref message, keyData);
        }

        //---------------------------
        // 键盘响应函数
        private void myPicture_KeyDown(object sender, KeyEventArgs e)
        {
        }
        //---------------------------
        // 窗口大小调整函数
        private void VelvemexMainForm_Resize(object sender, EventArgs e)
        {
            // Resizing the control goes through the same rebuild as the splitter and the dock
            // panel.
            MyResize();
        }
        private void MyResize()
        {
            // Nothing is rebuilt while the control has a zero width or height, or before InitSet
            // has created the manager that the last steps use.
            Size cs = this.ClientSize;
            if (cs.Width == 0 || this.ClientSize.Height == 0 || 
                this.OwnerShapeManager == null)
                return;

            myPicture.Left = 0;
            myPicture.Top = toolStrip1.Top + toolStrip1.Height;
            // The size comes from Parent, not from this control's ClientSize, so Parent must be
            // set.
            myPicture.Width = this.Parent.Width;
            myPicture.Height = this.Parent.Height - statusStrip1.Height;
            win_graphics = myPicture.CreateGraphics();

            // A zero-size picture returns here with the new window Graphics but the old bitmap,
            // because new Bitmap(0, n) would throw.
            if (myPicture.Width == 0 || myPicture.Height == 0)
                return;
            // A bitmap of the new size replaces the old one, and its Graphics gets the same
            // antialiasing as in InitSet.
            buffer_bitmap = new Bitmap(myPicture.Width, myPicture.Height);
            buffer_graphics = Graphics.FromImage(buffer_bitmap);
            buffer_graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // The manager must draw into the new Graphics. If it did not, RepaintShapeList would
            // keep filling the old bitmap while Paint copies the new, empty one.
            OwnerShapeManager.canvas.graphics = buffer_graphics;          

            myPicture.Invalidate();
         
        }
        #region 有关的事件
        //---------------------------
        // 当传入的窗口的大小改变时
        private void myPicture_SizeChanged(object sender, EventArgs e)
        {
            // Only a repaint; the buffer is rebuilt by MyResize when the control resizes, the
            // splitter moves or the dock panel changes size.
            myPicture.Invalidate();
        }

        //---------------------------
        // 窗体加载时设置图层数据
        private void PaintForm_Load(object sender, EventArgs e)
        {
            // Load creates the managers when neither SetParent nor InitGraphics has done so yet.
            if (OwnerShapeManager == null)
                InitSet();
        }

        //---------------------------
        // 生成绘图列表
        private void button1_Click(object sender, System.EventArgs e)
        {
            // Shapes are rebuilt with an empty caption. Refresh paints at once, and Invalidate
            // queues one more paint.
            OwnerShapeManager.CreateShapes("");

            this.myPicture.Refresh();
            this.myPicture.Invalidate();
        }

        #endregion

        #region Cursor
        //--------------------------
        // 根据输入参数设置鼠标
        public void SetCursorByFileName(string FileName)
        {
            // A missing file leaves the cursor as it is.
            if (!File.Exists(FileName))
                return;
            Bitmap bitmap = (Bitmap)Bitmap.FromFile(FileName);
            // The bitmap is doubled in each direction and the image is drawn into the lower-right
            // quarter. A 16x16 image becomes a 32x32 bitmap with the image at (16,16), so the
            // image's top-left corner sits at the centre.
            Bitmap tmpBitmap = new Bitmap(
                bitmap.Width * 2, bitmap.Height * 2);
            Graphics g = Graphics.FromImage(tmpBitmap);
            g.Clear(Color.FromArgb(0, 0, 0, 0));
            g.DrawImage(bitmap, bitmap.Width, bitmap.Height,
                bitmap.Width, bitmap.Height);

            // The cursor is made from an icon handle; the doubled bitmap and its Graphics are
            // disposed once the cursor exists.
            myPicture.Cursor = new System.Windows.Forms.Cursor(tmpBitmap.GetHicon());
            g.Dispose();
            tmpBitmap.Dispose();
        }

        //---------------------------------------
        // 根据传入的位图设置鼠标
        public void SetCursor(Bitmap tmpBitmap)
        {
            // A null image gives the default cursor. SetCursorByControlState relies on this for
            // states without a button image.
            if (tmpBitmap == null)
            {
                myPicture.Cursor = Cursors.Default;
                return;
            }
            myPicture.Cursor = new System.Windows.Forms.Cursor(tmpBitmap.GetHicon());
        }

        //---------------------------------------
        // 根据当前窗口的控制状态设置鼠标
        public void SetCursorByControlState(ControlStates control_state)
        {
            // The cursor is taken from the image of the toolbar item that matches the state. The
            // designer gives toolStripDragShape and ToolStripMenuRect no image, so psDrag and
            // psDrawRectangle end up with the default cursor through the null check in SetCursor.
            ControlStates curIndex = control_state;
            switch (curIndex)
            {
                case ControlStates.psDrag:
                    SetCursor((Bitmap)this.toolStripDragShape.Image);
                    break;
                case ControlStates.psSelectWellID:
                    SetCursor((Bitmap)this.toolStripButtonSelWellID.Image);
                    break;
                case ControlStates.psBlowup:
                    SetCursor((Bitmap)this.toolStripBlowUp.Image);
                    break;
                case ControlStates.psReduce:
                    SetCursor((Bitmap)this.toolStripReduce.Image);
                    break;
                case ControlStates.psSelectRegion:
                    SetCursor((Bitmap)this.toolStripAreaBlowUp.Image);
                    break;
                case ControlStates.psDrawRectangle:
                    SetCursor((Bitmap)this.ToolStripMenuRect.Image);
                    break;
                default:
                    SetCursor(null);
                    break;
            }

        }

        //---------------------------------------
        public void LinkToControlState(ControlStates control_state)
        {
            // Every mode item is unchecked first, so at most one is checked afterwards. Line, text
            // and curve states only check their menu item and leave the cursor alone. The default
            // branch checks the drag button and restores the default cursor.
            this.toolStripDragShape.Checked = false;
            this.toolStripButtonSelWellID.Checked = false;
            this.toolStripBlowUp.Checked = false;
            this.toolStripReduce.Checked = false;
            this.toolStripAreaBlowUp.Checked = false;
            this.ToolStripMenuRect.Checked = false;
            this.ToolStripMenuLine.Checked = false;
            this.ToolStripMenuText.Checked = false;
            this.ToolStripMenuCurve.Checked = false;

            ControlStates curIndex = control_state;
            switch (curIndex)
            {
                case ControlStates.psDrag:
                    SetCursor((Bitmap)this.toolStripDragShape.Image);
                    this.toolStripDragShape.Checked = true;
                    break;
                case ControlStates.psSelectWellID:
                    SetCursor((Bitmap)this.toolStripButtonSelWellID.Image);
                    this.toolStripButtonSelWellID.Checked = true;
                    break;
                case ControlStates.psBlowup:
                    SetCursor((Bitmap)this.toolStripBlowUp.Image);
                    this.toolStripBlowUp.Checked = true;
                    break;
                case ControlStates.psReduce:
                    SetCursor((Bitmap)this.toolStripReduce.Image);
                    this.toolStripReduce.Checked = true;
                    break;
                case ControlStates.psSelectRegion:
                    SetCursor((Bitmap)this.toolStripAreaBlowUp.Image);
                    this.toolStripAreaBlowUp.Checked = true;
                    break;
                case ControlStates.psDrawRectangle:
                    SetCursor((Bitmap)this.ToolStripMenuRect.Image);
                    this.ToolStripMenuRect.Checked = true;
                    break;
                case ControlStates.psDrawLine:
                    this.ToolStripMenuLine.Checked = true;
                    break;
                case ControlStates.psDrawTextBorder:
                    this.ToolStripMenuText.Checked = true;
                    break;
                case ControlStates.psDrawCurve:
                    this.ToolStripMenuCurve.Checked = true;
                    break;
                default:
                    SetCursor(null);
                    this.toolStripDragShape.Checked = true;
                    break;
            }
        }
        #endregion

        //----------------------------------
        private void toolStripButton12_Click(object sender, System.EventArgs e)
        {
            // Rebuilds the shapes and the layer list with the current caption, without reloading
            // data.
            InitShape();
        }
        //--------------------------------------
        private void toolStripSelectShape_Click(object sender, System.EventArgs e)
        {
            // Mode switches reset the manager's current state before setting the new one. The drag
            // button sets psSelectShape, not psDrag.
            OwnerShapeManager.ResetControlState();
            OwnerShapeManager.ControlState = ControlStates.psSelectShape;
        }
        //------------------------------------------
        private void toolStripButtonSelWellID_Click(object sender, System.EventArgs e)
        {
            OwnerShapeManager.ResetControlState();
            OwnerShapeManager.ControlState = ControlStates.psSelectWellID;
        }
        //---------------------------------------
        private void toolStripBlowUp_Click(object sender, System.EventArgs e)
        {
            // Zoom-in and zoom-out also move focus to the picture, so a following Delete is not
            // blocked by the well combo box having focus.
            this.myPicture.Focus();
            OwnerShapeManager.ResetControlState();
            OwnerShapeManager.ControlState = ControlStates.psBlowup;
        }
        //-------------------------------------
        private void toolStripReduce_Click(object sender, System.EventArgs e)
        {
            this.myPicture.Focus();
            OwnerShapeManager.ResetControlState();
            OwnerShapeManager.ControlState = ControlStates.psReduce;
        }
        //--------------------------------------
        private void toolStripAreaBlowUp_Click(object sender, System.EventArgs e)
        {
            OwnerShapeManager.ResetControlState();
            OwnerShapeManager.ControlState = ControlStates.psSelectRegion;
        }
        //-----------------------------
        // 按指北针反方向做单步旋转
        private void toolStripAntiClockWise_Click(object sender, System.EventArgs e)
        {
            // The step is CompassParams.PerAngle, taken through the global shape manager, and is
            // negated for this direction; a PerAngle of 15 gives Rotate(-15). With no parameter
            // set, the button does nothing.
            if (GlobleManager.shape_manager.AllParamsSet != null)
            {
                float f = GlobleManager.shape_manager.AllParamsSet.CompassParams.PerAngle;
                OwnerShapeManager.Rotate(-f);
                myPicture.Invalidate();
            }
        }
        //-------------------------------
        // 按指北针方向做单步旋转
        private void toolStripClockWise_Click(object sender, System.EventArgs e)
        {
            // Same step as the anticlockwise button but positive; a PerAngle of 15 gives
            // Rotate(15).
            if (GlobleManager.shape_manager.AllParamsSet != null)
            {
                float f = GlobleManager.shape_manager.AllParamsSet.CompassParams.PerAngle;
                OwnerShapeManager.Rotate(f);
                myPicture.Invalidate();
            }
        }
        //-------------------------------------
        private void ToolStripMenuLine_Click(object sender, System.EventArgs e)
        {
            // Line drawing mode; the toolbar check mark is not changed here.
            OwnerShapeManager.ResetControlState();
            OwnerShapeManager.ControlState = ControlStates.psDrawLine;
        }
        //--------------------------
        private void ToolStripMenuRect_Click(object sender, System.EventArgs e)
        {
            // Rectangle drawing mode.
            OwnerShapeManager.ResetControlState();
            OwnerShapeManager.ControlState = ControlStates.psDrawRectangle;
        }
        //-----------------------
        private void ToolStripMenuPoly_Click(object sender, System.EventArgs e)
        {
            // Polygon mode also sets OptionState to OS_New, which none of the other drawing modes
            // set.
            OwnerShapeManager.ResetControlState();
            OwnerShapeManager.ControlState = ControlStates.psDrawPolygon;
            OwnerShapeManager.OptionState = OptionStates.OS_New;
        }
        //----------------------
        private void ToolStripMenuText_Click(object sender, System.EventArgs e)
        {
            // Text box drawing mode.
            OwnerShapeManager.ResetControlState();
            OwnerShapeManager.ControlState = ControlStates.psDrawTextBorder;
        }
        //-------------------------
        private void ToolStripMenuClr_Click(object sender, System.EventArgs e)
        {
            // Cancelling the dialog keeps the current pen colour.
            ColorDialog dlg = new ColorDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
                OwnerShapeManager.PenColor = dlg.Color;
        }
        //-------------------------
        // 线宽1
        private void toolStripMenuWid1_Click(object sender, System.EventArgs e)
        {
            // The three width items set pen widths of 1, 2 and 4.
            OwnerShapeManager.PenWidth = 1;
        }
        //-------------------------
        // 线宽2
        private void toolStripMenuWid2_Click(object sender, System.EventArgs e)
        {
            OwnerShapeManager.PenWidth = 2;
        }
        //------------------------
        // 线宽4
        private void toolStripMenuWid4_Click(object sender, System.EventArgs e)
        {
            OwnerShapeManager.PenWidth = 4;
        }
        //--------------------------------------
        // 井网定位函数，将所选井移至中心
        private void MoveCurrentWellToCenter(string WellNo)
        {
            // The well dictionary is taken from the manager on first use and kept until new data
            // is loaded. Lookup is by exact key.
            if (_WellsDataArray == null)
            {
                _WellsDataArray = OwnerShapeManager.WellsDataArray;
            }
            // An unknown well shows a message naming the QC block and returns before the viewport
            // or the marker changes.
            if (!_WellsDataArray.ContainsKey(WellNo))
            {
                MessageBox.Show(this._CurrentSelectNews.QC + "区块内没有" + WellNo + "井！");
                return;
            }
            // The well coordinates and the converted screen centre are compared in the same space,
            // and the viewport is translated by their difference. Example: a well at (500,300) and
            // a centre that converts to (450,320) give Translate(50,-20).
            float _X = _WellsDataArray[WellNo].SJX;
            float _Y = _WellsDataArray[WellNo].SJY;
            float CenterScreenX = (float)OwnerShapeManager.canvas.Width / 2f;
            float CenterScreenY = (float)OwnerShapeManager.canvas.Height / 2f;
            PointF cp = new PointF(CenterScreenX, CenterScreenY);
            OwnerShapeManager.Logic_to_Physics(ref cp);
            OwnerShapeManager.viewport.Translate((float)(_X - cp.X), (float)(_Y - cp.Y));
            myPicture.Invalidate();

            // A new marker is made on each call, placed at the well's coordinates and loaded from
            // the CenterPoint.gif image under the startup folder.
            CenterShape = new ShapeAnimator();
            CenterShape.ShapeName = "CenterShape";
            CenterShape.Graphic = OwnerShapeManager.canvas.graphics;
            CenterShape.Parent = OwnerShapeManager.canvas.parent;
            CenterShape.ControlPoint = new PointF(_X, _Y);
            CenterShape.LoadFile(Application.StartupPath + @"\image\VELVEMEX\CenterPoint.gif");
            OwnerShapeManager.AddShape(CenterShape);

            myPicture.Invalidate();
            // A Tag of 1 tells timer1_Tick to remove the marker, and the first tick comes after
            // 1500 ms.
            this.timer1.Enabled = true;
            this.timer1.Interval = 1500;
            this.timer1.Tag = 1;
            this.timer1.Start();
        }
        //---------------------------------
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // The Tag is unboxed as int. Tag 1 removes the marker and disables the timer, so it
            // fires only once per centring; any other tag does nothing.
            if (this.timer1.Tag != null)
            {
                switch ((int)this.timer1.Tag)
                {
                    case 1:
                        OwnerShapeManager.DeleteShape("CenterShape");
                        this.timer1.Enabled = false;
                        break;
                    default:
                        break;
                }
            }
        }
        //---------------------------------
        // 开采现状图参数设置
        private void barButtonCakeParamsSet_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The cake settings form is embedded in panel2 and shown without waiting. Its
            // CakeSetParams is read right after Show, so the value used is the one the form holds
            // at that moment. The scale is then reset and the shapes rebuilt with an empty
            // caption.
            SetCakeParamsForm fSetCake = new SetCakeParamsForm();
            fSetCake.Parent = this.panel2;
            fSetCake.Dock = DockStyle.Fill;
            fSetCake.Show();
            OwnerShapeManager.AllParamsSet.CakeSetParams = fSetCake.CakeSetParams;
            OwnerShapeManager.viewport.ResetScale();
            OwnerShapeManager.CreateShapes("");
            myPicture.Invalidate();
        }
        //---------------------------------
        // 井号下拉列表填充
        private void toolStripWell_DropDown(object sender, EventArgs e)
        {
            // The list is refilled on every drop-down from the cached dictionary, which is fetched
            // first if it has not been loaded yet.
            if (OwnerShapeManager == null)
                return;
            toolStripWell.Items.Clear();
            if (_WellsDataArray == null)
            {
                _WellsDataArray = OwnerShapeManager.WellsDataArray;
            }
            foreach (KeyValuePair<string, WellsDataRecord> well in _WellsDataArray)
            {
                // The item text is the record's WellID, while centring looks wells up by
                // dictionary key. Selecting an item works only where the two strings match.
                toolStripWell.Items.Add(well.Value.WellID);
            }
        }
        //--------------------------------
        #region Popup菜单定义
        //-----------------------------
        public event EventHandler Velvemex_PopupMenuClick2;

        /// <summary>
        /// Raised after shapes are saved from the toolbar and after a deletion from the popup menu.
        /// </summary>
        public event EventHandler DatasourceManagerSaveAll;

        /// <summary>
        /// Raised before ShapeManager.SaveShapes and before a Delete key deletion.
        /// </summary>
        public event EventHandler DatasourceManagerPreSaveAll;
        //----------------------------
        // 作业图弹出菜单事件
        private void vPopupMenu_BarItemClick(object sender, PopupMenu.BarItemClickEventArgs e)
        {
            // The selected well and net are read from the manager at click time. Each value is
            // then written as a parameter, some of them under both a Chinese and a Latin key.
            ParamParse.ParamAnalytic p = new ParamParse.ParamAnalytic();
            _CurrentSelectNews.JH = OwnerShapeManager.Selected_WellId;
            _CurrentSelectNews.JW = OwnerShapeManager.Selected_WellNet;
            p.WriteParamText("井号", _CurrentSelectNews.JH);
            p.WriteParamText("单位", _CurrentSelectNews.DW);
            p.WriteParamText("开发单元", _CurrentSelectNews.JH);
            p.WriteParamText("区块", _CurrentSelectNews.QC);
            p.WriteParamText("连接井号", _CurrentSelectNews.JW);
            p.WriteParamText("JH", _CurrentSelectNews.JH);
            p.WriteParamText("KFDY", _CurrentSelectNews.JH);
            // The well details are wrapped in <ParamInfos> and stored as "TriggerParam" inside the
            // clicked item's own parameter string. The result becomes TEXT, which the host reads
            // through CurrentSelectNews when Velvemex_PopupMenuClick2 fires.
            string param = "<ParamInfos>" + p.GetParamXMLStr() + "</ParamInfos>";

            ParamParse.ParamAnalytic param_analy = new ParamParse.ParamAnalytic(e.EventParam);
            param_analy.WriteParamText("TriggerParam", param);
            _CurrentSelectNews.TEXT = param_analy.GetParamXMLStr();
            // Subscribers read the result through CurrentSelectNews, whose getter returns the TEXT
            // just built.
            if (Velvemex_PopupMenuClick2 != null)
            {
                Velvemex_PopupMenuClick2(this, new EventArgs());
            }
        }

        //-----------------------------------
        // 作业图弹出菜单显示
        private void mainPopupMenu_Popup(object sender, System.EventArgs e)
        {
            // The isoline note item is hidden first. OnMainPopupMenu_Popup then runs, with this
            // control as the sender.
            HiddenAllPopupMenuItems(false);
           
            //菜单显示的处理代码
            OwnerShapeManager.OnMainPopupMenu_Popup(this, e);
        }
        // 图标菜单隐藏
        private void HiddenAllPopupMenuItems(bool visible)
        {
            // Passing true shows the item (Always) and false hides it (Never).
            barButtonIsolinesNote.Visibility = visible ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
        }
        #endregion

        //--------------------------------
        private void barButtonIsolinesNote_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Switches to placing isoline notes.
            OwnerShapeManager.ResetControlState();
            OwnerShapeManager.ControlState = ControlStates.psAddIsolineNote;
        }
        //------------------------------------------
        private void barButtonCaption_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SetGraphicsCaption fSetCaption = new SetGraphicsCaption();
        }

        private void barCheckIsShowText_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Shows or hides text on PIE shapes to match the check item, then repaints.
            OwnerShapeManager.IsShowText(ShapeTypes.PIE, barCheckIsShowText.Checked);            
            this.myPicture.Invalidate();
        }

        //------------------
        // 样品点设置
        private void barButtonSample_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The sample form is modal; the picture repaints after it closes.
            SetSamplesForm fSetSample = new SetSamplesForm();
            fSetSample.ShowDialog();

            myPicture.Invalidate();
        }
        //////------------------
        ////// 创建自由曲线
        private void toolStripMenuFreeCurve_Click(object sender, System.EventArgs e)
        {
            // Free-hand curve mode.
            OwnerShapeManager.ResetControlState();
            OwnerShapeManager.ControlState = ControlStates.psDrawFreeCurve;
        }
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            // Order: pre-save subscribers, then SaveShapes, then save-all subscribers; either
            // event may have no subscribers.
            if (this.DatasourceManagerPreSaveAll != null)
                this.DatasourceManagerPreSaveAll(this, new EventArgs());
            OwnerShapeManager.SaveShapes();
            if (this.DatasourceManagerSaveAll != null)
                this.DatasourceManagerSaveAll(this, new EventArgs());
        }

        private void toolStripLocation_Click(object sender, EventArgs e)
        {
            // FilterIndex is 1-based across the eight filter entries. Entries 1 to 5 save
            // buffer_bitmap in the matching raster format, 6 (emf) and 7 (wmf) both go to
            // SaveToVectorPicture, and 8 goes to the manager's own format. The success message
            // appears after any branch that returns without throwing.
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "bmp文件|*.bmp|jpg文件|*.jpg|gif文件|*.gif|tiff文件|*.tiff|" +
                "png文件|*.png|emf文件|*.emf|wmf文件|*.wmf|hyrj文件|*.hyrj";
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                switch (saveFileDialog1.FilterIndex)
                {
                    case 1:
                        buffer_bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                        break;
                    case 2:
                        buffer_bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                        break;
                    case 3:
                        buffer_bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Gif);
                        break;
                    case 4:
                        buffer_bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Tiff);
                        break;
                    case 5:
                        buffer_bitmap.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Png);
                        break;
                    case 6:
                    case 7:
                        SaveToVectorPicture(saveFileDialog1);
                        break;
                    case 8:
                        SaveToMyselfPicture(saveFileDialog1);
                        break;
                    default:
                        break;
                }
                MessageBox.Show("保存成功...");
            }
        }
        //--------------------------------------
        // 保存为矢量图形文件
        private void SaveToVectorPicture(SaveFileDialog saveFileDialog)
        {
            // The frame is the picture's size in pixels. The window's device context is used only
            // as the reference for the metafile and is released right after the Metafile is
            // created, before any drawing.
            RectangleF fRect = new RectangleF(0, 0,
                this.myPicture.Width, this.myPicture.Height);
            IntPtr hdc = this.win_graphics.GetHdc();
            System.Drawing.Imaging.Metafile metaobject = new System.Drawing.Imaging.Metafile(
                saveFileDialog.FileName, hdc, fRect,
                System.Drawing.Imaging.MetafileFrameUnit.Pixel);
            this.win_graphics.ReleaseHdc(hdc);
            // The shapes are drawn again into the metafile instead of copying the bitmap, so the
            // file holds drawing commands. It is written out once g and the metafile are disposed.
            Graphics g = Graphics.FromImage(metaobject);
            if (OwnerShapeManager != null)
                OwnerShapeManager.RepaintShapeList(g);
            g.Save();
            g.Dispose();
            metaobject.Dispose();
        }

        //--------------------
        // 保存为作业图特殊格式文件
        private void SaveToMyselfPicture(SaveFileDialog saveFileDialog)
        {
            // The manager writes the file using the dialog's chosen name.
            OwnerShapeManager.SaveToMyselfFile(saveFileDialog);
        }

        private void barButtonDelete_ItemClick_1(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Deletes the current shape, then raises DatasourceManagerSaveAll; no pre-save event
            // is raised on this path.
            OwnerShapeManager.DeleteShape();
            if (DatasourceManagerSaveAll != null)
                DatasourceManagerSaveAll(this, new EventArgs());
        }

        private void ToolStripMenuCurve_Click(object sender, System.EventArgs e)
        {
            
            
        }

        private void barButtonEditCurve_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Switches to curve editing without calling ResetControlState first.
            OwnerShapeManager.ControlState = ControlStates.psEditCurve;
        }

        private void toolStripWell_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A list with fewer than two items ignores selection changes; centring is then reached
            // only by typing a name and pressing Enter.
            if (toolStripWell.Items.Count < 2)
            {
                return;
            }
            if(toolStripWell.SelectedItem != null)
                MoveCurrentWellToCenter(toolStripWell.SelectedItem.ToString());
            this.myPicture.Focus();
        }

        private void toolStripWell_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (character 13) centres on the typed text, which must match a dictionary key
            // exactly.
            if (e.KeyChar == (char)13)
            {
                MoveCurrentWellToCenter(this.toolStripWell.Text);
                this.myPicture.Focus();
            }
        }

        private void barButtonItem2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The K value form is opened modally with a null argument.
            SetKvalueFrm ss = new SetKvalueFrm(null);
            ss.ShowDialog();
        }

        private void PictureLaysListControl_MouseDown(object sender, MouseEventArgs e)
        {
            // A press starts a possible drag: the start index and that item's check state are
            // stored, and check changes are blocked until a mouse-up near the left edge.
            this.PictureLaysListControl.Cursor = Cursors.SizeAll;
            _tmpStartIndex = this.PictureLaysListControl.IndexFromPoint(e.Location);
            if (_tmpStartIndex != -1)
            {
                CurrentCheckState = PictureLaysListControl.Items[_tmpStartIndex].CheckState;
            }
            StateCanChange = false;
        }
        /// <summary>
        /// 移动作业图列表
        /// </summary>
        private void PictureLaysListControl_MouseUp(object sender, MouseEventArgs e)
        {
            this.PictureLaysListControl.Cursor = Cursors.Default;
            _tmpEndIndex = this.PictureLaysListControl.IndexFromPoint(e.Location);
            // Example: items [A,B,C], dragged from 0 and dropped on 2: A is removed, giving [B,C],
            // then inserted at 2, giving [B,C,A]. A drop on no item appends the item at the end.
            // The end index is measured before the removal.
            if (_tmpStartIndex != -1 && _tmpEndIndex != _tmpStartIndex)
            {
                object o = this.PictureLaysListControl.Items[_tmpStartIndex];
                this.PictureLaysListControl.Items.RemoveAt(_tmpStartIndex);
                if (_tmpEndIndex == -1)
                {
                    this.PictureLaysListControl.Items.Add(o);
                }
                else
                {
                    this.PictureLaysListControl.Items.Insert(_tmpEndIndex, o);
                }
                // The new order is sent to the manager, which takes the list order of
                // RePainPictureList.
                RePainPictureList();
            }
            // Only a release within 15 pixels of the list's left edge lets the next ItemCheck keep
            // its new state.
            if (e.X < 15)
            {
                StateCanChange = true;
            }
        }

        System.Drawing.PointF last_mousedown_point = new System.Drawing.PointF(0f, 0f);

        private void PictureLaysListControl_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            // Any check change not allowed by StateCanChange is undone; the layer list is still
            // recomputed either way.
            if (!StateCanChange)
            {
                this.PictureLaysListControl.Items[e.Index].CheckState = CurrentCheckState;
            }
            RePainPictureList();
        }
        //---------------------------------------
        // 修改参数
        private void RePainParamsSet()
        {
            // With nothing selected, the current settings control stays. A selected layer without
            // a stored control also leaves the current one visible.
            if (this.PictureLaysListControl.SelectedItem == null)
                return;
            string strSelectItemString = this.PictureLaysListControl.SelectedItem.ToString();
            if (ParamSetControl.ContainsKey(strSelectItemString))
            {
                UserControl cur_user_control = ParamSetControl[strSelectItemString];
                // Only a different control hides the previous one. Either way the stored control
                // is docked into panel2 and made visible.
                if (CurrentParamSetControl != cur_user_control)
                {
                    if (CurrentParamSetControl != null)
                    {
                        CurrentParamSetControl.Hide();
                    }
                    CurrentParamSetControl = cur_user_control;
                }
                CurrentParamSetControl.Parent = this.panel2;
                CurrentParamSetControl.Dock = DockStyle.Fill;
                CurrentParamSetControl.Visible = true;
            }
        }
        //-------------------------------------
        // 根据勾选的图层刷新作业图
        private void RePainPictureList()
        {
            // Layers are collected in display order. Any item not Unchecked and with a non-null
            // Value is kept, so an indeterminate item still counts as visible.
            List<string> PictureLayList = new List<string>();
            for (int i = 0, j = this.PictureLaysListControl.Items.Count; i < j; i++)
            {
                if (this.PictureLaysListControl.Items[i].CheckState != CheckState.Unchecked && this.PictureLaysListControl.Items[i].Value != null)
                {
                    PictureLayList.Add(this.PictureLaysListControl.Items[i].Value.ToString());
                }
            }
            // The manager's layer list is replaced as a whole before the repaint.
            OwnerShapeManager.PictureLaysList = PictureLayList;
            myPicture.Invalidate();
        }

        //------------------------
        // 图形参数管理
        private void PictureLaysListControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting a layer shows its settings control.
            RePainParamsSet();
        }

        private void splitterControl1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Moving the splitter changes the picture's space, so the buffer is rebuilt.
            MyResize();
        }

        private void dockPanel1_SizeChanged(object sender, EventArgs e)
        {
            // Showing or resizing the auto-hide layer panel rebuilds the buffer the same way.
            MyResize();
        }

        private void PictureLaysListControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Shows the selected layer's name.
            MessageBox.Show(this.PictureLaysListControl.SelectedItem.ToString());
        }

        private void barButtonCreateIsoline_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The isoline settings form works on this control's manager and is modal.
            CreateIsolineConfigForm isolineForm = new CreateIsolineConfigForm(OwnerShapeManager);
            isolineForm.ShowDialog();
        }

        private void barButtonItem3_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Brings the selected shape to the front; with no selection nothing happens.
            if (OwnerShapeManager.cur_select_shape != null)
                OwnerShapeManager.cur_select_shape.SentToFront();
        }

        private void barButtonItem4_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Sends the selected shape to the bottom; with no selection nothing happens.
            if (OwnerShapeManager.cur_select_shape != null)
                OwnerShapeManager.cur_select_shape.SentToBottom();
        }

        private void toolStripWell_Click(object sender, EventArgs e)
        {

        }

        private void toolStripEdit_Click(object sender, EventArgs e)
        {
            // The manager is asked to open a file with an empty name.
            OwnerShapeManager.OpenFile("");
        }

        private void SaveToMyselfFile_SaveEvent(object sender, SerializationEventArgs e)
        { 
            try
            {
                // Stream and formatter come from the event arguments, and the caller owns the
                // stream. Only three exception types are caught here; any other, such as an I/O
                // failure, passes to whoever raised the event.
                e.Formatter.Serialize(e.SerializationStream, this.OwnerShapeManager.ActiveContainer.ShapeControl);
            }
            catch (ArgumentNullException ex1)
            {
                HandleSaveException(ex1, e);
            }
            catch (System.Runtime.Serialization.SerializationException ex2)
            {
                HandleSaveException(ex2, e);
            }
            catch (System.Security.SecurityException ex3)
            {
                HandleSaveException(ex3, e);
            }
        }

        private void OpenFile_LoadEvent(object sender, SerializationEventArgs e)
        { 
            try
            {
                // The deserialised object replaces the active container's ShapeControl. An object
                // of another type makes the cast throw InvalidCastException, which these catch
                // blocks do not handle.
                OwnerShapeManager.ActiveContainer.ShapeControl = (ShapeControl)e.Formatter.Deserialize(e.SerializationStream);
            }
            catch (ArgumentNullException ex1)
            {
                HandleLoadException(ex1, e);
            }
            catch (System.Runtime.Serialization.SerializationException ex2)
            {
                HandleLoadException(ex2, e);
            }
            catch (System.Security.SecurityException ex3)
            {
                HandleLoadException(ex3, e);
            }
        }
        private bool HandleSaveException(Exception ex, SerializationEventArgs e)
        {
            // Save failures are reported only through the message box; e.Error is left as it was.
            MessageBox.Show(this, "保存文件失败. 文件名: " + e.FileName + "\n原因: " + ex.Message, Application.ProductName);
            return false;
        }

        private void HandleLoadException(Exception ex, SerializationEventArgs e)
        {
            // Load failures also set e.Error, so the code that raised the load event can tell that
            // the container was not replaced.
            MessageBox.Show(this, "打开文件失败. 文件名: " + e.FileName + "\n原因: " + ex.Message, Application.ProductName);
            e.Error = true;
        }

        private void ToolMenuItemMeasureLength_Click(object sender, EventArgs e)
        {
            // Length measuring: a paused MeasureLength bound to the picture is added as a shape
            // and becomes the current selection.
            OwnerShapeManager.ResetControlState();
            OwnerShapeManager.ControlState = ControlStates.psMeasureLength;
            MeasureLength ml = new MeasureLength(this.myPicture);
            ml.IsPause = true;
            OwnerShapeManager.AddShape(ml);
            OwnerShapeManager.cur_select_shape = ml;
        }

        private void barButtonItemAttributeSetting_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        private void ToolMenuMeasureArea_Click(object sender, EventArgs e)
        {
            // Area measuring follows the same steps with a paused MeasureArea.
            OwnerShapeManager.ResetControlState();
            OwnerShapeManager.ControlState = ControlStates.psMeasureArea;
            MeasureArea ml = new MeasureArea(this.myPicture);
            ml.IsPause = true;
            OwnerShapeManager.AddShape(ml);
            OwnerShapeManager.cur_select_shape = ml;
        }

        private void toolButtonMeasure_Click(object sender, EventArgs e)
        {

        }

        private void barCheckItem_EditLinkNote_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The `as` casts give null when no isoline container exists or its first shape is not
            // a ShapeIsoline; in either case nothing changes.
            IsolineShapeContainer ic = GlobleManager.shape_manager.GetContainerByGraphicsType("等值线图") as IsolineShapeContainer;
            if (ic != null)
            {
                ShapeIsoline si = ic.ShapeControl.ShapeList[0] as ShapeIsoline;
                if (si != null)
                {
                    si.isolines.IsEditLinkNote = true;
                }
            }
            
            
        }

        #endregion

        //--------------------------------------------------
        // 释放资源
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not from the finaliser
            // path.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
            // The statics are cleared even when another instance owns them; that instance's next
            // Paint points them at its own managers again.
            GlobleManager.shape_manager = null;
            GlobleManager.Data_Manage = null;
        }

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The drawing surface. Its mouse, paint and size events are wired in InitializeComponent
        /// to the handlers that forward to the ShapeManager.
        /// </summary>
        private System.Windows.Forms.PictureBox myPicture;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton10;
        private System.Windows.Forms.ToolStripButton toolStripButton9;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripLine;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem ToolStripRect;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem ToolStripPoly;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem ToolStripText;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripDragShape;
        private System.Windows.Forms.ToolStripButton toolStripBlowUp;
        private System.Windows.Forms.ToolStripButton toolStripReduce;
        private System.Windows.Forms.ToolStripButton toolStripAreaBlowUp;
        private System.Windows.Forms.ToolStripButton toolStripAntiClockWise;
        private System.Windows.Forms.ToolStripButton toolStripClockWise;
        private System.Windows.Forms.ToolStripButton SaveToPicture;
        private System.Windows.Forms.ToolStripButton toolStripEdit;
        /// <summary>
        /// Well combo box: DropDown fills it, SelectedIndexChanged and Enter centre the chosen
        /// well, and its focus stops Delete from removing shapes.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox toolStripWell;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private System.Windows.Forms.ToolStripButton toolStripButton12;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuLine;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuRect;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuPoly;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuText;
        private System.Windows.Forms.ToolStripButton toolStripButtonSelWellID;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu mainPopupMenu;
        /// <summary>
        /// One-shot timer that removes the centring marker; MoveCurrentWellToCenter sets its
        /// interval and Tag each time.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private DevExpress.XtraBars.BarButtonItem barButtonCaption;
        private DevExpress.XtraBars.BarCheckItem barCheckIsShowText;
        private DevExpress.XtraBars.BarButtonItem barButtonCompass;
        private DevExpress.XtraBars.BarButtonItem barButtonCakeParamsSet;
        private DevExpress.XtraBars.BarButtonItem barButtonScale;
        private DevExpress.XtraBars.BarButtonItem barButtonSample;
        private DevExpress.XtraBars.BarButtonItem barButtonIsolinesNote;
        private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuFreeCurve;
        private DevExpress.XtraBars.BarButtonItem barButtonDelete;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private System.Windows.Forms.ToolStripButton toolStripButton13;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuCurve;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
        private System.Windows.Forms.Button button3;
        private DevExpress.XtraEditors.CheckedListBoxControl checkedListBoxControl1;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        /// <summary>
        /// Layer list: the item order sets the drawing order, and the check marks choose which
        /// layers are drawn.
        /// </summary>
        private DevExpress.XtraEditors.CheckedListBoxControl PictureLaysListControl;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        /// <summary>
        /// Host for the settings control of the selected layer and for the cake settings form.
        /// </summary>
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_ellipse;
        private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarCheckItem barCheckItem1;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonCreateIsoline;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAttributeSetting;
        private System.Windows.Forms.ToolStripDropDownButton toolButtonMeasure;
        private System.Windows.Forms.ToolStripMenuItem ToolMenuItemMeasureLength;
        private System.Windows.Forms.ToolStripMenuItem ToolMenuMeasureArea;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerRight;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel2;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private DevExpress.XtraBars.BarCheckItem barCheckItem_EditLinkNote;

        /// <summary>
        /// Builds the layout: panel1 holds the toolbar, the picture and the status strip, and a
        /// splitter and an auto-hide dock panel hold the layer list above panel2. barManager1 owns
        /// the popup items, and every event handler of this class is attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VelvemexMainForm));
            this.myPicture = new System.Windows.Forms.PictureBox();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton10 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton9 = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.ToolStripLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripRect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripPoly = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripText = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
            this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDragShape = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSelWellID = new System.Windows.Forms.ToolStripButton();
            this.toolStripBlowUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripReduce = new System.Windows.Forms.ToolStripButton();
            this.toolStripAreaBlowUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripAntiClockWise = new System.Windows.Forms.ToolStripButton();
            this.toolStripClockWise = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.ToolStripMenuLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuRect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuPoly = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuText = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuFreeCurve = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuCurve = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_ellipse = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton13 = new System.Windows.Forms.ToolStripButton();
            this.toolStripWell = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripEdit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton8 = new System.Windows.Forms.ToolStripButton();
            this.SaveToPicture = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton12 = new System.Windows.Forms.ToolStripButton();
            this.toolButtonMeasure = new System.Windows.Forms.ToolStripDropDownButton();
            this.ToolMenuItemMeasureLength = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolMenuMeasureArea = new System.Windows.Forms.ToolStripMenuItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.hideContainerRight = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.PictureLaysListControl = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.dockPanel2 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.barButtonCaption = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckIsShowText = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonCompass = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCakeParamsSet = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonScale = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSample = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonIsolinesNote = new DevExpress.XtraBars.BarButtonItem();
            this.barLinkContainerItem1 = new DevExpress.XtraBars.BarLinkContainerItem();
            this.barButtonDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barLinkContainerItem2 = new DevExpress.XtraBars.BarLinkContainerItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonCreateIsoline = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAttributeSetting = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItem_EditLinkNote = new DevExpress.XtraBars.BarCheckItem();
            this.mainPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.button3 = new System.Windows.Forms.Button();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.checkedListBoxControl1 = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.bar3 = new DevExpress.XtraBars.Bar();
            ((System.ComponentModel.ISupportInitialize)(this.myPicture)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.hideContainerRight.SuspendLayout();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureLaysListControl)).BeginInit();
            this.dockPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).BeginInit();
            this.SuspendLayout();
            // 
            // myPicture
            // 
            this.myPicture.BackColor = System.Drawing.Color.Transparent;
            this.myPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.myPicture.Cursor = System.Windows.Forms.Cursors.Default;
            this.myPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myPicture.Location = new System.Drawing.Point(0, 35);
            this.myPicture.Name = "myPicture";
            this.myPicture.Size = new System.Drawing.Size(762, 356);
            this.myPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.toolTipController1.SetSuperTip(this.myPicture, null);
            this.myPicture.TabIndex = 6;
            this.myPicture.TabStop = false;
            this.myPicture.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.myPicture_MouseWheel);
            this.myPicture.MouseMove += new System.Windows.Forms.MouseEventHandler(this.myPicture_MouseMove);
            this.myPicture.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.myPicture_MouseDoubleClick);
            this.myPicture.MouseClick += new System.Windows.Forms.MouseEventHandler(this.myPicture_MouseClick);
            this.myPicture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.myPicture_MouseDown);
            this.myPicture.Paint += new System.Windows.Forms.PaintEventHandler(this.myPicture_Paint);
            this.myPicture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.myPicture_MouseUp);
            this.myPicture.SizeChanged += new System.EventHandler(this.myPicture_SizeChanged);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            this.toolStripButton1.Size = new System.Drawing.Size(105, 16);
            this.toolStripButton1.Text = "toolStripButton1";
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(33, 40);
            this.toolStripButton3.Text = "选择";
            // 
            // toolStripButton7
            // 
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Size = new System.Drawing.Size(33, 40);
            this.toolStripButton7.Text = "缩小";
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(33, 40);
            this.toolStripButton6.Text = "放大";
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.Enabled = false;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(57, 40);
            this.toolStripButton5.Text = "区域放大";
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(33, 40);
            this.toolStripButton4.Text = "拖动";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(33, 40);
            this.toolStripButton2.Text = "保存";
            // 
            // toolStripButton10
            // 
            this.toolStripButton10.Name = "toolStripButton10";
            this.toolStripButton10.Size = new System.Drawing.Size(45, 40);
            this.toolStripButton10.Text = "顺时针";
            // 
            // toolStripButton9
            // 
            this.toolStripButton9.Name = "toolStripButton9";
            this.toolStripButton9.Size = new System.Drawing.Size(45, 40);
            this.toolStripButton9.Text = "逆时针";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripLine,
            this.toolStripMenuItem5,
            this.ToolStripRect,
            this.toolStripMenuItem6,
            this.ToolStripPoly,
            this.toolStripMenuItem7,
            this.ToolStripText});
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(42, 40);
            this.toolStripDropDownButton1.Text = "画图";
            // 
            // ToolStripLine
            // 
            this.ToolStripLine.Name = "ToolStripLine";
            this.ToolStripLine.Size = new System.Drawing.Size(118, 22);
            this.ToolStripLine.Text = "直线";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(115, 6);
            // 
            // ToolStripRect
            // 
            this.ToolStripRect.Name = "ToolStripRect";
            this.ToolStripRect.Size = new System.Drawing.Size(118, 22);
            this.ToolStripRect.Text = "矩形";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(115, 6);
            // 
            // ToolStripPoly
            // 
            this.ToolStripPoly.Name = "ToolStripPoly";
            this.ToolStripPoly.Size = new System.Drawing.Size(118, 22);
            this.ToolStripPoly.Text = "多边形";
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(115, 6);
            // 
            // ToolStripText
            // 
            this.ToolStripText.Name = "ToolStripText";
            this.ToolStripText.Size = new System.Drawing.Size(118, 22);
            this.ToolStripText.Text = "文本注释";
            // 
            // toolStripButton11
            // 
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Size = new System.Drawing.Size(33, 40);
            this.toolStripButton11.Text = "定位";
            // 
            // toolStripComboBox1
            // 
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.Size = new System.Drawing.Size(121, 20);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDragShape,
            this.toolStripButtonSelWellID,
            this.toolStripBlowUp,
            this.toolStripReduce,
            this.toolStripAreaBlowUp,
            this.toolStripAntiClockWise,
            this.toolStripClockWise,
            this.toolStripDropDownButton2,
            this.toolStripButton13,
            this.toolStripWell,
            this.toolStripEdit,
            this.toolStripButton8,
            this.SaveToPicture,
            this.toolStripButton12,
            this.toolButtonMeasure});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(762, 35);
            this.toolTipController1.SetSuperTip(this.toolStrip1, null);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDragShape
            // 
            this.toolStripDragShape.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDragShape.Name = "toolStripDragShape";
            this.toolStripDragShape.Size = new System.Drawing.Size(57, 32);
            this.toolStripDragShape.Text = "拖动图形";
            this.toolStripDragShape.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripDragShape.Click += new System.EventHandler(this.toolStripSelectShape_Click);
            // 
            // toolStripButtonSelWellID
            // 
            this.toolStripButtonSelWellID.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSelWellID.Image")));
            this.toolStripButtonSelWellID.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSelWellID.Name = "toolStripButtonSelWellID";
            this.toolStripButtonSelWellID.Size = new System.Drawing.Size(57, 32);
            this.toolStripButtonSelWellID.Text = "选择井号";
            this.toolStripButtonSelWellID.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonSelWellID.Visible = false;
            this.toolStripButtonSelWellID.Click += new System.EventHandler(this.toolStripButtonSelWellID_Click);
            // 
            // toolStripBlowUp
            // 
            this.toolStripBlowUp.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBlowUp.Image")));
            this.toolStripBlowUp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripBlowUp.Name = "toolStripBlowUp";
            this.toolStripBlowUp.Size = new System.Drawing.Size(33, 32);
            this.toolStripBlowUp.Text = "放大";
            this.toolStripBlowUp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripBlowUp.Click += new System.EventHandler(this.toolStripBlowUp_Click);
            // 
            // toolStripReduce
            // 
            this.toolStripReduce.Image = ((System.Drawing.Image)(resources.GetObject("toolStripReduce.Image")));
            this.toolStripReduce.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripReduce.Name = "toolStripReduce";
            this.toolStripReduce.Size = new System.Drawing.Size(33, 32);
            this.toolStripReduce.Text = "缩小";
            this.toolStripReduce.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripReduce.Click += new System.EventHandler(this.toolStripReduce_Click);
            // 
            // toolStripAreaBlowUp
            // 
            this.toolStripAreaBlowUp.Image = ((System.Drawing.Image)(resources.GetObject("toolStripAreaBlowUp.Image")));
            this.toolStripAreaBlowUp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripAreaBlowUp.Name = "toolStripAreaBlowUp";
            this.toolStripAreaBlowUp.Size = new System.Drawing.Size(57, 32);
            this.toolStripAreaBlowUp.Text = "区域放大";
            this.toolStripAreaBlowUp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripAreaBlowUp.Visible = false;
            this.toolStripAreaBlowUp.Click += new System.EventHandler(this.toolStripAreaBlowUp_Click);
            // 
            // toolStripAntiClockWise
            // 
            this.toolStripAntiClockWise.Image = ((System.Drawing.Image)(resources.GetObject("toolStripAntiClockWise.Image")));
            this.toolStripAntiClockWise.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripAntiClockWise.Name = "toolStripAntiClockWise";
            this.toolStripAntiClockWise.Size = new System.Drawing.Size(45, 32);
            this.toolStripAntiClockWise.Text = "逆时针";
            this.toolStripAntiClockWise.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripAntiClockWise.Click += new System.EventHandler(this.toolStripAntiClockWise_Click);
            // 
            // toolStripClockWise
            // 
            this.toolStripClockWise.Image = ((System.Drawing.Image)(resources.GetObject("toolStripClockWise.Image")));
            this.toolStripClockWise.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripClockWise.Name = "toolStripClockWise";
            this.toolStripClockWise.Size = new System.Drawing.Size(45, 32);
            this.toolStripClockWise.Text = "顺时针";
            this.toolStripClockWise.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripClockWise.Click += new System.EventHandler(this.toolStripClockWise_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuLine,
            this.toolStripMenuItem8,
            this.ToolStripMenuRect,
            this.toolStripMenuItem9,
            this.ToolStripMenuPoly,
            this.toolStripMenuItem10,
            this.ToolStripMenuText,
            this.toolStripSeparator1,
            this.toolStripMenuFreeCurve,
            this.toolStripSeparator2,
            this.ToolStripMenuCurve,
            this.ToolStripMenuItem_ellipse});
            this.toolStripDropDownButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(42, 32);
            this.toolStripDropDownButton2.Text = "绘图";
            this.toolStripDropDownButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // ToolStripMenuLine
            // 
            this.ToolStripMenuLine.Name = "ToolStripMenuLine";
            this.ToolStripMenuLine.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuLine.Text = "直线";
            this.ToolStripMenuLine.Click += new System.EventHandler(this.ToolStripMenuLine_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(139, 6);
            // 
            // ToolStripMenuRect
            // 
            this.ToolStripMenuRect.Name = "ToolStripMenuRect";
            this.ToolStripMenuRect.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuRect.Text = "矩形";
            this.ToolStripMenuRect.Click += new System.EventHandler(this.ToolStripMenuRect_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(139, 6);
            // 
            // ToolStripMenuPoly
            // 
            this.ToolStripMenuPoly.Name = "ToolStripMenuPoly";
            this.ToolStripMenuPoly.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuPoly.Text = "多边形";
            this.ToolStripMenuPoly.Click += new System.EventHandler(this.ToolStripMenuPoly_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(139, 6);
            // 
            // ToolStripMenuText
            // 
            this.ToolStripMenuText.Name = "ToolStripMenuText";
            this.ToolStripMenuText.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuText.Text = "添加文本注释";
            this.ToolStripMenuText.Click += new System.EventHandler(this.ToolStripMenuText_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(139, 6);
            // 
            // toolStripMenuFreeCurve
            // 
            this.toolStripMenuFreeCurve.Name = "toolStripMenuFreeCurve";
            this.toolStripMenuFreeCurve.Size = new System.Drawing.Size(142, 22);
            this.toolStripMenuFreeCurve.Text = "自由曲线";
            this.toolStripMenuFreeCurve.Visible = false;
            this.toolStripMenuFreeCurve.Click += new System.EventHandler(this.toolStripMenuFreeCurve_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(139, 6);
            // 
            // ToolStripMenuCurve
            // 
            this.ToolStripMenuCurve.Name = "ToolStripMenuCurve";
            this.ToolStripMenuCurve.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuCurve.Text = "圆滑曲线";
            this.ToolStripMenuCurve.Click += new System.EventHandler(this.ToolStripMenuCurve_Click);
            // 
            // ToolStripMenuItem_ellipse
            // 
            this.ToolStripMenuItem_ellipse.Name = "ToolStripMenuItem_ellipse";
            this.ToolStripMenuItem_ellipse.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuItem_ellipse.Text = "椭圆";
            // 
            // toolStripButton13
            // 
            this.toolStripButton13.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton13.Name = "toolStripButton13";
            this.toolStripButton13.Size = new System.Drawing.Size(33, 32);
            this.toolStripButton13.Text = "定位";
            this.toolStripButton13.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripWell
            // 
            this.toolStripWell.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.toolStripWell.Name = "toolStripWell";
            this.toolStripWell.Size = new System.Drawing.Size(121, 35);
            this.toolStripWell.SelectedIndexChanged += new System.EventHandler(this.toolStripWell_SelectedIndexChanged);
            this.toolStripWell.DropDown += new System.EventHandler(this.toolStripWell_DropDown);
            this.toolStripWell.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripWell_KeyPress);
            // 
            // toolStripEdit
            // 
            this.toolStripEdit.Enabled = false;
            this.toolStripEdit.Image = ((System.Drawing.Image)(resources.GetObject("toolStripEdit.Image")));
            this.toolStripEdit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripEdit.Name = "toolStripEdit";
            this.toolStripEdit.Size = new System.Drawing.Size(33, 32);
            this.toolStripEdit.Text = "编辑";
            this.toolStripEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripEdit.Visible = false;
            // 
            // toolStripButton8
            // 
            this.toolStripButton8.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton8.Image")));
            this.toolStripButton8.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton8.Name = "toolStripButton8";
            this.toolStripButton8.Size = new System.Drawing.Size(57, 32);
            this.toolStripButton8.Text = "保存数据";
            this.toolStripButton8.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton8.Click += new System.EventHandler(this.toolStripButton8_Click);
            // 
            // SaveToPicture
            // 
            this.SaveToPicture.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SaveToPicture.Name = "SaveToPicture";
            this.SaveToPicture.Size = new System.Drawing.Size(57, 32);
            this.SaveToPicture.Text = "保存图片";
            this.SaveToPicture.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.SaveToPicture.Click += new System.EventHandler(this.toolStripLocation_Click);
            // 
            // toolStripButton12
            // 
            this.toolStripButton12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton12.Enabled = false;
            this.toolStripButton12.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton12.Image")));
            this.toolStripButton12.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton12.Name = "toolStripButton12";
            this.toolStripButton12.Size = new System.Drawing.Size(57, 32);
            this.toolStripButton12.Text = "手动刷新";
            this.toolStripButton12.Visible = false;
            this.toolStripButton12.Click += new System.EventHandler(this.toolStripButton12_Click);
            // 
            // toolButtonMeasure
            // 
            this.toolButtonMeasure.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolMenuItemMeasureLength,
            this.ToolMenuMeasureArea});
            this.toolButtonMeasure.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolButtonMeasure.Name = "toolButtonMeasure";
            this.toolButtonMeasure.Size = new System.Drawing.Size(42, 32);
            this.toolButtonMeasure.Text = "测量";
            this.toolButtonMeasure.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // ToolMenuItemMeasureLength
            // 
            this.ToolMenuItemMeasureLength.Name = "ToolMenuItemMeasureLength";
            this.ToolMenuItemMeasureLength.Size = new System.Drawing.Size(118, 22);
            this.ToolMenuItemMeasureLength.Text = "线段测量";
            this.ToolMenuItemMeasureLength.Click += new System.EventHandler(this.ToolMenuItemMeasureLength_Click);
            // 
            // ToolMenuMeasureArea
            // 
            this.ToolMenuMeasureArea.Name = "ToolMenuMeasureArea";
            this.ToolMenuMeasureArea.Size = new System.Drawing.Size(118, 22);
            this.ToolMenuMeasureArea.Text = "面积测量";
            this.ToolMenuMeasureArea.Click += new System.EventHandler(this.ToolMenuMeasureArea_Click);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockManager = this.dockManager1;
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonCaption,
            this.barCheckIsShowText,
            this.barButtonCompass,
            this.barButtonCakeParamsSet,
            this.barButtonScale,
            this.barButtonSample,
            this.barButtonIsolinesNote,
            this.barLinkContainerItem1,
            this.barButtonDelete,
            this.barButtonItem1,
            this.barButtonItem2,
            this.barLinkContainerItem2,
            this.barButtonItem3,
            this.barCheckItem1,
            this.barSubItem1,
            this.barStaticItem1,
            this.barButtonCreateIsoline,
            this.barButtonItemAttributeSetting,
            this.barCheckItem_EditLinkNote});
            this.barManager1.MaxItemId = 33;
            this.toolTipController1.SetSuperTip(this.barDockControlTop, null);
            this.toolTipController1.SetSuperTip(this.barDockControlBottom, null);
            this.toolTipController1.SetSuperTip(this.barDockControlLeft, null);
            this.toolTipController1.SetSuperTip(this.barDockControlRight, null);
            // 
            // dockManager1
            // 
            this.dockManager1.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] {
            this.hideContainerRight});
            this.dockManager1.Form = this;
            this.dockManager1.HiddenPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanel2});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // hideContainerRight
            // 
            this.hideContainerRight.Controls.Add(this.dockPanel1);
            this.hideContainerRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.hideContainerRight.Location = new System.Drawing.Point(768, 0);
            this.hideContainerRight.Name = "hideContainerRight";
            this.hideContainerRight.Size = new System.Drawing.Size(20, 413);
            this.toolTipController1.SetSuperTip(this.hideContainerRight, null);
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanel1.ID = new System.Guid("f8a1a9ce-3993-4df7-b710-b162c319b33c");
            this.dockPanel1.Location = new System.Drawing.Point(0, 0);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Options.ShowCloseButton = false;
            this.dockPanel1.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanel1.SavedIndex = 0;
            this.dockPanel1.Size = new System.Drawing.Size(200, 247);
            this.dockPanel1.Text = "图层管理";
            this.dockPanel1.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            this.dockPanel1.SizeChanged += new System.EventHandler(this.dockPanel1_SizeChanged);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.panel2);
            this.dockPanel1_Container.Controls.Add(this.PictureLaysListControl);
            this.dockPanel1_Container.Location = new System.Drawing.Point(3, 25);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(194, 219);
            this.toolTipController1.SetSuperTip(this.dockPanel1_Container, null);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 197);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(194, 22);
            this.toolTipController1.SetSuperTip(this.panel2, null);
            this.panel2.TabIndex = 0;
            // 
            // PictureLaysListControl
            // 
            this.PictureLaysListControl.CheckOnClick = true;
            this.PictureLaysListControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.PictureLaysListControl.ItemHeight = 16;
            this.PictureLaysListControl.Location = new System.Drawing.Point(0, 0);
            this.PictureLaysListControl.Name = "PictureLaysListControl";
            this.PictureLaysListControl.Size = new System.Drawing.Size(194, 197);
            this.PictureLaysListControl.TabIndex = 17;
            this.PictureLaysListControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureLaysListControl_MouseUp);
            this.PictureLaysListControl.SelectedIndexChanged += new System.EventHandler(this.PictureLaysListControl_SelectedIndexChanged);
            this.PictureLaysListControl.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.PictureLaysListControl_ItemCheck);
            this.PictureLaysListControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureLaysListControl_MouseDown);
            // 
            // dockPanel2
            // 
            this.dockPanel2.Controls.Add(this.dockPanel2_Container);
            this.dockPanel2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanel2.ID = new System.Guid("4929090a-2bb6-4be8-82de-6e6bb7894b65");
            this.dockPanel2.Location = new System.Drawing.Point(0, 0);
            this.dockPanel2.Name = "dockPanel2";
            this.dockPanel2.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanel2.SavedIndex = 0;
            this.dockPanel2.Size = new System.Drawing.Size(200, 247);
            this.dockPanel2.Text = "dockPanel2";
            this.dockPanel2.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Location = new System.Drawing.Point(3, 25);
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            this.dockPanel2_Container.Size = new System.Drawing.Size(194, 219);
            this.toolTipController1.SetSuperTip(this.dockPanel2_Container, null);
            this.dockPanel2_Container.TabIndex = 0;
            // 
            // barButtonCaption
            // 
            this.barButtonCaption.Id = 16;
            this.barButtonCaption.Name = "barButtonCaption";
            // 
            // barCheckIsShowText
            // 
            this.barCheckIsShowText.Id = 17;
            this.barCheckIsShowText.Name = "barCheckIsShowText";
            // 
            // barButtonCompass
            // 
            this.barButtonCompass.Id = 18;
            this.barButtonCompass.Name = "barButtonCompass";
            // 
            // barButtonCakeParamsSet
            // 
            this.barButtonCakeParamsSet.Id = 19;
            this.barButtonCakeParamsSet.Name = "barButtonCakeParamsSet";
            // 
            // barButtonScale
            // 
            this.barButtonScale.Id = 20;
            this.barButtonScale.Name = "barButtonScale";
            // 
            // barButtonSample
            // 
            this.barButtonSample.Id = 24;
            this.barButtonSample.Name = "barButtonSample";
            // 
            // barButtonIsolinesNote
            // 
            this.barButtonIsolinesNote.Caption = "增加标注";
            this.barButtonIsolinesNote.Id = 13;
            this.barButtonIsolinesNote.Name = "barButtonIsolinesNote";
            this.barButtonIsolinesNote.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonIsolinesNote_ItemClick);
            // 
            // barLinkContainerItem1
            // 
            this.barLinkContainerItem1.Id = 22;
            this.barLinkContainerItem1.Name = "barLinkContainerItem1";
            // 
            // barButtonDelete
            // 
            this.barButtonDelete.Caption = "删除图形";
            this.barButtonDelete.Id = 1;
            this.barButtonDelete.Name = "barButtonDelete";
            this.barButtonDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonDelete_ItemClick_1);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "编辑曲线";
            this.barButtonItem1.Id = 3;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonEditCurve_ItemClick);
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Id = 23;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // barLinkContainerItem2
            // 
            this.barLinkContainerItem2.Caption = "aaaa";
            this.barLinkContainerItem2.Id = 25;
            this.barLinkContainerItem2.Name = "barLinkContainerItem2";
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = "barButtonItem3";
            this.barButtonItem3.Id = 26;
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // barCheckItem1
            // 
            this.barCheckItem1.Caption = "barCheckItem1";
            this.barCheckItem1.Id = 27;
            this.barCheckItem1.Name = "barCheckItem1";
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "barSubItem1";
            this.barSubItem1.Id = 28;
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Caption = "barStaticItem1";
            this.barStaticItem1.Id = 29;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barButtonCreateIsoline
            // 
            this.barButtonCreateIsoline.Caption = "创建等值线图";
            this.barButtonCreateIsoline.Id = 30;
            this.barButtonCreateIsoline.Name = "barButtonCreateIsoline";
            this.barButtonCreateIsoline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCreateIsoline_ItemClick);
            // 
            // barButtonItemAttributeSetting
            // 
            this.barButtonItemAttributeSetting.Caption = "设置等值线图属性";
            this.barButtonItemAttributeSetting.Id = 31;
            this.barButtonItemAttributeSetting.Name = "barButtonItemAttributeSetting";
            this.barButtonItemAttributeSetting.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAttributeSetting_ItemClick);
            // 
            // barCheckItem_EditLinkNote
            // 
            this.barCheckItem_EditLinkNote.Caption = "编辑标注";
            this.barCheckItem_EditLinkNote.Id = 32;
            this.barCheckItem_EditLinkNote.Name = "barCheckItem_EditLinkNote";
            this.barCheckItem_EditLinkNote.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem_EditLinkNote_CheckedChanged);
            // 
            // mainPopupMenu
            // 
            this.mainPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCreateIsoline, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAttributeSetting),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonIsolinesNote),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem_EditLinkNote)});
            this.mainPopupMenu.Manager = this.barManager1;
            this.mainPopupMenu.Name = "mainPopupMenu";
            this.mainPopupMenu.ShowCaption = true;
            this.mainPopupMenu.Popup += new System.EventHandler(this.mainPopupMenu_Popup);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // toolTipController1
            // 
            this.toolTipController1.Rounded = true;
            this.toolTipController1.ShowBeak = true;
            // 
            // panelControl1
            // 
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelControl1.Location = new System.Drawing.Point(26, 21);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(269, 190);
            this.toolTipController1.SetSuperTip(this.panelControl1, null);
            this.panelControl1.TabIndex = 9;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(37, 210);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.toolTipController1.SetSuperTip(this.button3, null);
            this.button3.TabIndex = 16;
            this.button3.Text = "应用";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // splitterControl1
            // 
            this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitterControl1.Location = new System.Drawing.Point(762, 0);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(6, 413);
            this.toolTipController1.SetSuperTip(this.splitterControl1, null);
            this.splitterControl1.TabIndex = 1;
            this.splitterControl1.TabStop = false;
            this.splitterControl1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitterControl1_SplitterMoved);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.myPicture);
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Controls.Add(this.statusStrip1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(762, 413);
            this.toolTipController1.SetSuperTip(this.panel1, null);
            this.panel1.TabIndex = 20;
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.Transparent;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            this.statusStrip1.Location = new System.Drawing.Point(0, 391);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(762, 22);
            this.toolTipController1.SetSuperTip(this.statusStrip1, null);
            this.statusStrip1.TabIndex = 11;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(89, 17);
            this.toolStripStatusLabel1.Text = "逻辑坐标：    ";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(87, 17);
            this.toolStripStatusLabel2.Text = "物理坐标：   ";
            this.toolStripStatusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkedListBoxControl1
            // 
            this.checkedListBoxControl1.AllowDrop = true;
            this.checkedListBoxControl1.CheckOnClick = true;
            this.checkedListBoxControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.checkedListBoxControl1.ItemHeight = 16;
            this.checkedListBoxControl1.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("井位图", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("开采现状图", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("标题", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("比例尺", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("指北针", System.Windows.Forms.CheckState.Checked)});
            this.checkedListBoxControl1.Location = new System.Drawing.Point(0, 0);
            this.checkedListBoxControl1.Name = "checkedListBoxControl1";
            this.checkedListBoxControl1.Size = new System.Drawing.Size(152, 273);
            this.checkedListBoxControl1.TabIndex = 15;
            // 
            // treeListColumn4
            // 
            this.treeListColumn4.Caption = "可见";
            this.treeListColumn4.ColumnEdit = this.repositoryItemCheckEdit3;
            this.treeListColumn4.FieldName = "可见";
            this.treeListColumn4.Name = "treeListColumn4";
            this.treeListColumn4.Visible = true;
            this.treeListColumn4.VisibleIndex = 0;
            this.treeListColumn4.Width = 48;
            // 
            // repositoryItemCheckEdit3
            // 
            this.repositoryItemCheckEdit3.AutoHeight = false;
            this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            // 
            // treeListColumn5
            // 
            this.treeListColumn5.Caption = "编辑";
            this.treeListColumn5.ColumnEdit = this.repositoryItemCheckEdit4;
            this.treeListColumn5.FieldName = "编辑";
            this.treeListColumn5.Name = "treeListColumn5";
            this.treeListColumn5.Visible = true;
            this.treeListColumn5.VisibleIndex = 1;
            this.treeListColumn5.Width = 45;
            // 
            // repositoryItemCheckEdit4
            // 
            this.repositoryItemCheckEdit4.AutoHeight = false;
            this.repositoryItemCheckEdit4.Name = "repositoryItemCheckEdit4";
            // 
            // treeListColumn6
            // 
            this.treeListColumn6.Caption = "图层名称";
            this.treeListColumn6.FieldName = "图层名称";
            this.treeListColumn6.Name = "treeListColumn6";
            this.treeListColumn6.OptionsColumn.AllowEdit = false;
            this.treeListColumn6.Visible = true;
            this.treeListColumn6.VisibleIndex = 2;
            this.treeListColumn6.Width = 124;
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            this.bar3.Visible = false;
            // 
            // VelvemexMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.HighlightText;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.hideContainerRight);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "VelvemexMainForm";
            this.Size = new System.Drawing.Size(788, 413);
            this.toolTipController1.SetSuperTip(this, null);
            this.Load += new System.EventHandler(this.PaintForm_Load);
            this.Resize += new System.EventHandler(this.VelvemexMainForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.myPicture)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.hideContainerRight.ResumeLayout(false);
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PictureLaysListControl)).EndInit();
            this.dockPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
