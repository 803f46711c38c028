namespace VELVEMEX.ShapeFramework
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolContainer1 = new ToolContainer();
            this.panel3 = new System.Windows.Forms.Panel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel5 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel6 = new System.Windows.Forms.ToolStripStatusLabel();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.mainPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCreateIsoline = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAttributeSetting = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonAddLinkNote = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItemEditLinkNote = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonCreateBoundary = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonApplyBoundary = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonIsoline2DB = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.treeListShapeLayer1 = new TreeListShapeLayer();
            this.barButtonCaption = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckIsShowText = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonCompass = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCakeParamsSet = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonScale = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSample = new DevExpress.XtraBars.BarButtonItem();
            this.barLinkContainerItem1 = new DevExpress.XtraBars.BarLinkContainerItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barLinkContainerItem2 = new DevExpress.XtraBars.BarLinkContainerItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.panel0 = new NoMouseWheelPanel();
            this.barButtonCreateTXPZ = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.panelContainer1.SuspendLayout();
            this.dockPanel2.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            this.panel0.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.barManager1.SetPopupContextMenu(this.pictureBox1, this.mainPopupMenu);
            this.pictureBox1.Size = new System.Drawing.Size(917, 524);
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseWheel);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDoubleClick);
            this.pictureBox1.Resize += new System.EventHandler(this.pictureBox1_Resize);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(917, 524);
            this.panel1.TabIndex = 15;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.toolContainer1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(917, 54);
            this.panel2.TabIndex = 16;
            // 
            // toolContainer1
            // 
            this.toolContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolContainer1.Name = "toolContainer1";
            this.toolContainer1.Size = new System.Drawing.Size(917, 54);
            this.toolContainer1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.statusStrip1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 578);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(917, 27);
            this.panel3.TabIndex = 17;
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.Transparent;
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel4,
            this.toolStripStatusLabel5,
            this.toolStripStatusLabel6});
            this.statusStrip1.Location = new System.Drawing.Point(0, 0);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(917, 27);
            this.statusStrip1.Stretch = false;
            this.statusStrip1.TabIndex = 18;
            this.statusStrip1.Text = "statusStrip2";
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new System.Drawing.Size(89, 22);
            this.toolStripStatusLabel4.Text = "逻辑坐标：    ";
            this.toolStripStatusLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel5
            // 
            this.toolStripStatusLabel5.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.toolStripStatusLabel5.Name = "toolStripStatusLabel5";
            this.toolStripStatusLabel5.Size = new System.Drawing.Size(87, 22);
            this.toolStripStatusLabel5.Text = "物理坐标：   ";
            this.toolStripStatusLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel6
            // 
            this.toolStripStatusLabel6.Name = "toolStripStatusLabel6";
            this.toolStripStatusLabel6.Size = new System.Drawing.Size(53, 22);
            this.toolStripStatusLabel6.Text = "颜色值：";
            this.toolStripStatusLabel6.Visible = false;
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(194, 554);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            this.propertyGrid.SelectedObjectsChanged += new System.EventHandler(this.propertyGrid_SelectedObjectsChanged);
            // 
            // mainPopupMenu
            // 
            this.mainPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem2),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem4),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCreateIsoline, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAttributeSetting),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonAddLinkNote),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemEditLinkNote),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCreateBoundary),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonApplyBoundary),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonIsoline2DB),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCreateTXPZ)});
            this.mainPopupMenu.Manager = this.barManager1;
            this.mainPopupMenu.Name = "mainPopupMenu";
            this.mainPopupMenu.ShowCaption = true;
            this.mainPopupMenu.Popup += new System.EventHandler(this.mainPopupMenu_Popup);
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Caption = "主菜单:";
            this.barStaticItem2.Id = 34;
            this.barStaticItem2.Name = "barStaticItem2";
            this.barStaticItem2.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "编辑曲线";
            this.barButtonItem4.Id = 32;
            this.barButtonItem4.Name = "barButtonItem4";
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "编辑曲线";
            this.barButtonItem1.Id = 3;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barButtonDelete
            // 
            this.barButtonDelete.Caption = "删除图形";
            this.barButtonDelete.Id = 1;
            this.barButtonDelete.Name = "barButtonDelete";
            this.barButtonDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonDelete_ItemClick);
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
            // barButtonAddLinkNote
            // 
            this.barButtonAddLinkNote.Caption = "添加标注";
            this.barButtonAddLinkNote.Id = 13;
            this.barButtonAddLinkNote.Name = "barButtonAddLinkNote";
            this.barButtonAddLinkNote.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonAddLinkNote.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonAddLinkNote_ItemClick);
            // 
            // barCheckItemEditLinkNote
            // 
            this.barCheckItemEditLinkNote.Caption = "编辑标注";
            this.barCheckItemEditLinkNote.Id = 33;
            this.barCheckItemEditLinkNote.Name = "barCheckItemEditLinkNote";
            this.barCheckItemEditLinkNote.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemEditLinkNote_CheckedChanged);
            // 
            // barButtonCreateBoundary
            // 
            this.barButtonCreateBoundary.Caption = "创建边界线";
            this.barButtonCreateBoundary.Id = 35;
            this.barButtonCreateBoundary.Name = "barButtonCreateBoundary";
            this.barButtonCreateBoundary.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCreateBoundary_ItemClick);
            // 
            // barButtonApplyBoundary
            // 
            this.barButtonApplyBoundary.Caption = "应用边界线";
            this.barButtonApplyBoundary.Id = 36;
            this.barButtonApplyBoundary.Name = "barButtonApplyBoundary";
            this.barButtonApplyBoundary.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonApplyBoundary_ItemClick);
            // 
            // barButtonIsoline2DB
            // 
            this.barButtonIsoline2DB.Caption = "等值线入库";
            this.barButtonIsoline2DB.Id = 37;
            this.barButtonIsoline2DB.Name = "barButtonIsoline2DB";
            this.barButtonIsoline2DB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonIsoline2DB_ItemClick);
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
            this.barButtonAddLinkNote,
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
            this.barButtonItem4,
            this.barCheckItemEditLinkNote,
            this.barStaticItem2,
            this.barButtonCreateBoundary,
            this.barButtonApplyBoundary,
            this.barButtonIsoline2DB,
            this.barButtonCreateTXPZ});
            this.barManager1.MaxItemId = 39;
            // 
            // dockManager1
            // 
            this.dockManager1.Form = this;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.panelContainer1});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // panelContainer1
            // 
            this.panelContainer1.ActiveChild = this.dockPanel2;
            this.panelContainer1.Controls.Add(this.dockPanel1);
            this.panelContainer1.Controls.Add(this.dockPanel2);
            this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.panelContainer1.FloatVertical = true;
            this.panelContainer1.ID = new System.Guid("54b64798-1892-49d9-92a7-1e86428834d8");
            this.panelContainer1.Location = new System.Drawing.Point(917, 0);
            this.panelContainer1.Name = "panelContainer1";
            this.panelContainer1.Size = new System.Drawing.Size(200, 605);
            this.panelContainer1.Tabbed = true;
            this.panelContainer1.Text = "panelContainer1";
            // 
            // dockPanel2
            // 
            this.dockPanel2.Controls.Add(this.dockPanel2_Container);
            this.dockPanel2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanel2.ID = new System.Guid("fe889a73-5e98-4273-88f1-0b7beca5a14b");
            this.dockPanel2.Location = new System.Drawing.Point(3, 25);
            this.dockPanel2.Name = "dockPanel2";
            this.dockPanel2.Options.ShowCloseButton = false;
            this.dockPanel2.Size = new System.Drawing.Size(194, 554);
            this.dockPanel2.Text = "属性";
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.propertyGrid);
            this.dockPanel2_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            this.dockPanel2_Container.Size = new System.Drawing.Size(194, 554);
            this.dockPanel2_Container.TabIndex = 0;
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanel1.FloatVertical = true;
            this.dockPanel1.ID = new System.Guid("c8dbd60c-f8c6-4517-92e1-fec3a94df40c");
            this.dockPanel1.Location = new System.Drawing.Point(3, 25);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Size = new System.Drawing.Size(194, 554);
            this.dockPanel1.Text = "图层";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.treeListShapeLayer1);
            this.dockPanel1_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(194, 554);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // treeListShapeLayer1
            // 
            this.treeListShapeLayer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListShapeLayer1.Location = new System.Drawing.Point(0, 0);
            this.treeListShapeLayer1.Name = "treeListShapeLayer1";
            this.treeListShapeLayer1.Size = new System.Drawing.Size(194, 554);
            this.treeListShapeLayer1.TabIndex = 0;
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
            // barLinkContainerItem1
            // 
            this.barLinkContainerItem1.Id = 22;
            this.barLinkContainerItem1.Name = "barLinkContainerItem1";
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
            // panel0
            // 
            this.panel0.AutoScroll = true;
            this.panel0.BackColor = System.Drawing.Color.White;
            this.panel0.Controls.Add(this.panel1);
            this.panel0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel0.Location = new System.Drawing.Point(0, 54);
            this.panel0.Name = "panel0";
            this.panel0.Size = new System.Drawing.Size(917, 524);
            this.panel0.TabIndex = 19;
            // 
            // barButtonCreateTXPZ
            // 
            this.barButtonCreateTXPZ.Caption = "创建图形批注";
            this.barButtonCreateTXPZ.Id = 38;
            this.barButtonCreateTXPZ.Name = "barButtonCreateTXPZ";
            this.barButtonCreateTXPZ.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCreateTXPZ_ItemClick);
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel0);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelContainer1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "MainForm";
            this.Size = new System.Drawing.Size(1117, 605);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.panelContainer1.ResumeLayout(false);
            this.dockPanel2.ResumeLayout(false);
            this.dockPanel2_Container.ResumeLayout(false);
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.panel0.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private ToolContainer toolContainer1;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel5;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel6;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.PopupMenu mainPopupMenu;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonAddLinkNote;
        private DevExpress.XtraBars.BarButtonItem barButtonDelete;
        private DevExpress.XtraBars.BarButtonItem barButtonCreateIsoline;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAttributeSetting;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarButtonItem barButtonCaption;
        private DevExpress.XtraBars.BarCheckItem barCheckIsShowText;
        private DevExpress.XtraBars.BarButtonItem barButtonCompass;
        private DevExpress.XtraBars.BarButtonItem barButtonCakeParamsSet;
        private DevExpress.XtraBars.BarButtonItem barButtonScale;
        private DevExpress.XtraBars.BarButtonItem barButtonSample;
        private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarCheckItem barCheckItem1;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Docking.DockPanel panelContainer1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel2;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private DevExpress.XtraBars.BarCheckItem barCheckItemEditLinkNote;
        private TreeListShapeLayer treeListShapeLayer1;
        private NoMouseWheelPanel panel0;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonCreateBoundary;
        private DevExpress.XtraBars.BarButtonItem barButtonApplyBoundary;
        private DevExpress.XtraBars.BarButtonItem barButtonIsoline2DB;
        private DevExpress.XtraBars.BarButtonItem barButtonCreateTXPZ;
    }
}
