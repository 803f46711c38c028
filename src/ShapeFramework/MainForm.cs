/*
 * A shape-drawing canvas control. ShapeManager draws the scene into an off-screen bitmap, and
 * pictureBox1 copies that bitmap to the screen on each paint. Mouse and key input is turned into
 * world coordinates through the viewport's transform matrix and passed to ShapeManager. A property
 * grid edits the selected shapes, or the active layer when nothing is selected, and undo snapshots
 * are taken before each edit. Popup menu items work on named layers for contour maps, boundaries
 * and annotations. The constructor must build the controls and the buffer before it creates
 * manager, because most handlers go through manager.ShapeManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Utilities.Geometry;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.IO;
using PopupMenu;
using ParamParse;
using VELVEMEX.ConfigForm;

using System.Drawing.Imaging;

namespace VELVEMEX.ShapeFramework
{
    public partial class MainForm : UserControl
    {
        /// <summary>
        /// The image the whole scene is drawn into before each paint; it is also what the raster
        /// formats of SavePictureToFile write. CreateBufferBitmap replaces it in the constructor,
        /// in InitPicturebox and on every usable resize.
        /// </summary>
        private Bitmap buffer_bitmap = null;
        /// <summary>
        /// Drawing surface over buffer_bitmap, exposed through BufferGraphics. It is replaced
        /// together with the bitmap, so read BufferGraphics again after any resize instead of
        /// keeping an earlier reference.
        /// </summary>
        private Graphics buffer_graphics = null;
        /// <summary>
        /// Created by the constructor if still null; almost every handler below dereferences
        /// manager.ShapeManager without checking.
        /// </summary>
        public Manager manager = null;

        /// <summary>
        /// Plain pass-through to strGraphicsType; nothing in this file reads it.
        /// </summary>
        public string GraphicsType
        {
            get
            {
                return strGraphicsType;
            }
            set
            {
                strGraphicsType = value;
            }
        }
        private string strGraphicsType = "";
        /// <summary>
        /// Filled by the CurrentSelectorInfoXML setter. Popup menu clicks overwrite its TEXT with
        /// generated parameter XML.
        /// </summary>
        public SelectorInfo selector_info=new SelectorInfo();
        public Graphics BufferGraphics
        {
            get
            {
                return buffer_graphics;
            }
        }
        private DataSet dataset;
        public DataSet DataSet
        {
            get { return dataset; }
            // A null assignment is ignored and keeps the previous dataset. A non-null one is also
            // handed to manager.DataManager and clears showGifOnly, so Paint draws shapes again.
            set
            {                
                if (value != null)
                {
                    dataset = value;
                    manager.DataManager.DataSet = value;
                    showGifOnly = false;
                }
            }
        }
        /// <summary>
        /// Set by SaveToGif and cleared by the DataSet setter. While true, Paint returns early, so
        /// the animated Image put on pictureBox1 shows instead of the shape scene.
        /// </summary>
        private bool showGifOnly;
        public ToolContainer ToolContainer
        {
            get { return toolContainer1; }
        }
        public PictureBox PictureBox
        {
            get { return pictureBox1; }
        }
        /// <summary>
        /// Chains to the main constructor with no parent.
        /// </summary>
        public MainForm():this(null)
        {
        }
        /// <summary>
        /// Order matters: the controls exist first, then the buffer is sized from pictureBox1's
        /// designer size (917 by 524). Next comes manager, which is given pictureBox1, and last the
        /// layer tree, which needs manager.ShapeManager.
        /// </summary>
        public MainForm(Control container)
        {
            Parent = container;
            InitializeComponent();
            CreateBufferBitmap();

            if (manager == null)
            {
                manager = new Manager(this,pictureBox1);
            }
            toolContainer1.SetParent(this);
            treeListShapeLayer1.Initialize(manager.ShapeManager);
        }
        /// <summary>
        /// Asks ShapeManager to locate the well, then arms timer1 with Tag 1. Its first tick, after
        /// 1500 ms, hides CenterShape.
        /// </summary>
        public void FindWell(string well_name)
        {
            manager.ShapeManager.FindWell(well_name);

            timer1.Enabled = true;
            timer1.Interval = 1500;
            timer1.Tag=1;
            timer1.Start();
        }

        /// <summary>
        /// Tag picks the action. With 1, CenterShape is hidden if present and the timer is switched
        /// off, so it fires only once. A null Tag does nothing.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (timer1.Tag!=null)
            {
                switch((int)(timer1.Tag))
                {
                    case 1:
                        {
                            
                            if (manager.ShapeManager.CenterShape != null)
                            {
                                    manager.ShapeManager.CenterShape.Visible=false; 
                            }
                            timer1.Enabled = false;
                            break;
                        }
                    case 2:
                        break;
                }
            }
        }
        /// <summary>
        /// A zero dimension falls back to 100. For example, a collapsed 0 by 300 box gives a 100 by
        /// 300 bitmap, so the Bitmap constructor never gets a zero size. Text and shapes are both
        /// antialiased.
        /// </summary>
        private void CreateBufferBitmap()
        {
            int width = (pictureBox1.Width == 0 ? 100 : pictureBox1.Width);
            int height = (pictureBox1.Height == 0 ? 100 : pictureBox1.Height);
            buffer_bitmap = new Bitmap(width, height);
            buffer_graphics = Graphics.FromImage(buffer_bitmap);
            buffer_graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            buffer_graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            
        }
        /// <summary>
        /// pictureBox1 fills its parent panel1. Resizing panel1 to panel0's size therefore resizes
        /// the picture box and raises its Resize handler, and the buffer is then rebuilt at the new
        /// size.
        /// </summary>
        public void InitPicturebox()
        {
            pictureBox1.Parent.Width = panel0.Width;
            pictureBox1.Parent.Height = panel0.Height;
            CreateBufferBitmap();
        }
      
        /// <summary>
        /// Brings the layer tab to the front before refreshing the tree.
        /// </summary>
        public void UpdateShapeLayerTreeList()
        {
            panelContainer1.ActiveChild = dockPanel1;
            treeListShapeLayer1.UpdateData();
        }
        /// <summary>
        /// With shapes selected, all of them go into the grid together, which then edits their
        /// shared properties. Otherwise the grid shows the active layer. PropertyValueChanged uses
        /// the same rule when it records undo.
        /// </summary>
        public void UpdatePropertyGrid()
        {
            panelContainer1.ActiveChild = dockPanel2;
            if (manager.ShapeManager.SelectedShapeList.Count != 0)
            {
                propertyGrid.SelectedObjects = manager.ShapeManager.SelectedShapeList.ToArray();
            }
            else
            {
                propertyGrid.SelectedObject=manager.ShapeManager.ActiveShapeLayer;
            }
        }
        /// <summary>
        /// Shows any object in the properties tab; only Shape or ShapeLayer objects get undo
        /// snapshots from propertyGrid_SelectedObjectsChanged.
        /// </summary>
        public void UpdatePropertyGrid(object obj)
        {
            panelContainer1.ActiveChild = dockPanel2;
            propertyGrid.SelectedObject = obj;
        }
        private void propertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
        {
            // 撤销的快照在编辑之前取：对象放进属性表时，还没有快照的先克隆一份
            foreach (object obj in propertyGrid.SelectedObjects)
            {
                // A snapshot is taken only when none exists. Putting the same object in the grid
                // again keeps its first snapshot rather than overwriting it.
                Shape shape = obj as Shape;
                if (shape != null && shape.UndoShape == null)
                {
                    shape.UndoShape = shape.Clone();
                }
                ShapeLayer shapeLayer = obj as ShapeLayer;
                if (shapeLayer != null && shapeLayer.UndoShapeLayer == null)
                {
                    shapeLayer.UndoShapeLayer = shapeLayer.Clone();
                }
            }
        }
        /// <summary>
        /// Undo is recorded first, for the selection or else the active layer. The changed item's
        /// label is then passed to the shown layer and to each shown shape so they can react, and
        /// the canvas repaints.
        /// </summary>
        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (manager.ShapeManager.SelectedShapeList.Count!=0)
            {
                manager.ShapeManager.UndoManager.StoreChange(UndoChange.Operation.Update, manager.ShapeManager.SelectedShapeList);
            }else
            {
                manager.ShapeManager.UndoManager.StoreChange(UndoChange.Operation.Update, manager.ShapeManager.ActiveShapeLayer);
            }
            // Label is the name the grid displays, which PropertyChanged receives as its key.
            string name = e.ChangedItem.Label;
            // SelectedObject holds only the first of several selected objects, so this path
            // reaches a layer only when a single layer is shown.
            ShapeLayer shapelayer = propertyGrid.SelectedObject as ShapeLayer;

            if (shapelayer != null)
            {
                shapelayer.PropertyChanged(name);
            }

            foreach (object selected in propertyGrid.SelectedObjects)
            {
                Shape shape1 = selected as Shape;
                if (shape1 != null)
                {
                    shape1.PropertyChanged(name);
                }
            }
            pictureBox1.Invalidate();
        }

        
        /// <summary>
        /// The full scene is redrawn into the buffer on each paint, then copied at 0,0 unscaled.
        /// PictureResize keeps the buffer the same size as the box.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            if (showGifOnly)
            {
                return;
            }
            manager.ShapeManager.Draw(buffer_graphics);
            e.Graphics.DrawImageUnscaled(buffer_bitmap, 0, 0);
        }
        /// <summary>
        /// FilterIndex is 1-based and follows the order of the filter pairs. Indexes 1 to 5 save
        /// the bitmap as last painted, 6 and 7 redraw the scene as vectors, and 8 goes to
        /// SaveToMyselfPicture. The message follows whichever branch ran once the dialog returns
        /// OK.
        /// </summary>
        public void SavePictureToFile()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "bmp文件|*.bmp|jpg文件|*.jpg|gif文件|*.gif|tiff文件|*.tiff|png文件|*.png|emf文件|*.emf|wmf文件|*.wmf|hyrj文件|*.cymevel";
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                switch (saveFileDialog.FilterIndex)
                { 
                    case 1://*.bmp
                        buffer_bitmap.Save(saveFileDialog.FileName, ImageFormat.Bmp);
                        break;
                    case 2://*.jpg
                        buffer_bitmap.Save(saveFileDialog.FileName, ImageFormat.Jpeg);
                        break;
                    case 3://*.gif
                        buffer_bitmap.Save(saveFileDialog.FileName, ImageFormat.Gif);
                        break;
                    case 4://*.tiff
                        buffer_bitmap.Save(saveFileDialog.FileName, ImageFormat.Tiff);
                        break;
                    case 5://*.png
                        buffer_bitmap.Save(saveFileDialog.FileName, ImageFormat.Png);
                        break;
                    case 6://*.emf
                    case 7://*.wmf
                        SaveToVectorPicture(saveFileDialog);
                        break;
                    case 8://*.cymevel
                        SaveToMyselfPicture(saveFileDialog);
                        break;
                }
                MessageBox.Show("保存成功...");
            }
        }
        /// <summary>
        /// The metafile takes the screen device context of pictureBox1 as its reference, with a
        /// pixel frame the size of the box. ShapeManager draws straight into the metafile's
        /// Graphics, so the file holds vector records rather than pixels.
        /// </summary>
        private void SaveToVectorPicture(SaveFileDialog saveFileDialog)
        {
            RectangleF rect = new RectangleF(0, 0, pictureBox1.Width, pictureBox1.Height);
            Graphics tmp_Graphics = pictureBox1.CreateGraphics();
            tmp_Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            tmp_Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Metafile vector_image = new Metafile(saveFileDialog.FileName,tmp_Graphics.GetHdc(),rect, MetafileFrameUnit.Pixel);
            Graphics graphics = Graphics.FromImage(vector_image);
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            if (manager.ShapeManager!=null )
            {
                manager.ShapeManager.Draw(graphics);
            }
            // The metafile's Graphics is disposed before the metafile itself, so recording is
            // finished before the file is closed.
            graphics.Dispose();
            vector_image.Dispose();
            tmp_Graphics.Dispose();
        }
        private void SaveToMyselfPicture(SaveFileDialog saveFileDialog)
        {

        }
        //保存
        public event EventHandler DatasourceManagerSaveAll;
        //预保存
        public event EventHandler DatasourceManagerPreSaveAll;
        /// <summary>
        /// Fixed order: subscribers prepare, ShapeManager saves its shapes, then subscribers finish
        /// their own saving.
        /// </summary>
        public void SaveToDataBase()
        {
            if (DatasourceManagerPreSaveAll != null)
            {
                DatasourceManagerPreSaveAll(this, new EventArgs());
            }
            manager.ShapeManager.SaveShapes();
            if (DatasourceManagerSaveAll != null)
            {
                DatasourceManagerSaveAll(this, new EventArgs());
            }
        }
        
        /// <summary>
        /// Each chosen file becomes one frame at the picture box's size, cast to ushort, with 150
        /// passed as the frame delay. Each source bitmap is disposed right after it is added.
        /// </summary>
        public void SaveToGif()
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Multiselect = true;
            if (fd.ShowDialog(this) == DialogResult.OK)
            {
                ImageGif gif_image = new ImageGif((ushort)pictureBox1.Width, (ushort)pictureBox1.Height);
                for (int i = 0; i < fd.FileNames.Length; i++)
                {
                    Bitmap bmp=new Bitmap(fd.FileNames[i]);
                    gif_image.AddImage(bmp, 150, true, ImageGif.DisposalMethod.NoDisposalImage);
                    bmp.Dispose();
                }
                // Paint stops drawing shapes from here on, so the Image set next stays visible
                // until a new DataSet arrives.
                showGifOnly = true;
                pictureBox1.Image = gif_image.Image;
                // The animation is written beside the first selected picture.
                gif_image.SaveFile(Path.Combine(Path.GetDirectoryName(fd.FileNames[0]), "水淹图.gif"));
           }
        }
        /// <summary>
        /// 0.9090909 is about 1/1.1. Because ZoomInAndOut divides by the scale, a panel 1000 wide
        /// becomes 1100.
        /// </summary>
        public void ZoomIn()
        {
            ZoomInAndOut(0.9090909f);
        }
        /// <summary>
        /// Dividing by 1.1 shrinks the panel, so 1100 becomes 1000.
        /// </summary>
        public void ZoomOut()
        {
            ZoomInAndOut(1.1f);
        }
        private void ZoomInAndOut(float scale)
        {
            
            // Limits are checked before resizing, so one step can overshoot them. For example,
            // zooming in at width 3500 gives 3850, and the next zoom in stops. Zooming out stops
            // once width is under 720 or height under 360.
            if ((scale < 1.0f && (panel1.Width > 3600 || panel1.Height > 1800)) ||
                (scale > 1.0f && (panel1.Width < 720 || panel1.Height < 360)))
            {
                return;
            }           
            panel1.Width = (int)(panel1.Width / scale);
            // A panel narrower than the viewport is centred. For example, panel0 917 wide and
            // panel1 800 gives Left 58.
            if (panel1.Width < panel0.Width)
            {
                panel1.Left = (panel0.Width - panel1.Width) / 2;
            }
            else
            {
                int t;
                t = panel0.HorizontalScroll.Value;
                // The scroll is reset before Left is set to 0, so 0 means the true content origin
                // and not an offset from the current scroll. The old offset divided by the scale
                // keeps the view near the same place, for example 200 becomes 220 when zooming in.
                panel0.HorizontalScroll.Value = 0;
                panel1.Left = 0;
                panel0.HorizontalScroll.Value = (int)(t / scale);
            }
            panel1.Height = (int)(panel1.Height / scale);
            if (panel1.Height < panel0.Height)
            {
                // Same centring as the horizontal case, applied to height.
                panel1.Top = (panel0.Height - panel1.Height) / 2;
            }
            else
            {
                int t;
                // Same scroll handling as the horizontal case, using the vertical offset.
                t = panel0.VerticalScroll.Value;
                panel0.VerticalScroll.Value = 0;
                panel1.Top = 0;
                panel0.VerticalScroll.Value = (int)(t / scale);
               panel0.VerticalScroll.Value = (int)(t / scale);
            }
            // Calls the viewport with a zero offset once the panel size has changed.
            manager.ShapeManager.Viewport.Translate(0, 0);
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // Focus moves to the canvas so later key presses go through ProcessCmdKey to
            // ShapeManager.
            pictureBox1.Focus();
            MouseEventArgument arg = new MouseEventArgument(e, manager.ShapeManager.Viewport.TransformMatrix);

            // The point returned here replaces the raw cursor position in arg2, so ShapeManager
            // gets that adjusted point and not the raw position.
            Utilities.Geometry.Point p = manager.ShapeManager.GetMinDistansTestedPoint(arg,manager.ShapeManager.Viewport.TransformMatrix);
            MouseEventArgument arg2 = new MouseEventArgument(e, p, manager.ShapeManager.Viewport.TransformMatrix);
            
            manager.ShapeManager.OnMouseDown(sender, arg2);
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // Move events keep the raw position, so the status coordinates follow the cursor
            // exactly.
            MouseEventArgument arg = new MouseEventArgument(e, manager.ShapeManager.Viewport.TransformMatrix);
            manager.ShapeManager.OnMouseMove(sender, arg);
            // These texts replace the designer captions of the first two status labels. "r" is the
            // round-trip format, which prints the world coordinates with full precision.
            statusStrip1.Items[0].Text = "屏幕坐标:(" + e.X + "," + e.Y + ")";
            statusStrip1.Items[1].Text = "真实坐标:(" + arg.X.ToString("r") + "," + arg.Y.ToString("r") + ")";
            System.Drawing.Point pt = Control.MousePosition;
            int dfColorSW= GlobleManager.GetScreenPointColor(pt).ToArgb();
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            // Button release goes through the same point adjustment as MouseDown, so press and
            // release are matched the same way.
            MouseEventArgument arg = new MouseEventArgument(e, manager.ShapeManager.Viewport.TransformMatrix);

            Utilities.Geometry.Point p = manager.ShapeManager.GetMinDistansTestedPoint(arg, manager.ShapeManager.Viewport.TransformMatrix);
            MouseEventArgument arg2 = new MouseEventArgument(e, p, manager.ShapeManager.Viewport.TransformMatrix);

            manager.ShapeManager.OnMouseUp(sender, arg2);
        }

        private void pictureBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double click is forwarded with the raw position, without the adjustment MouseDown
            // uses.
            MouseEventArgument arg = new MouseEventArgument(e, manager.ShapeManager.Viewport.TransformMatrix);
            manager.ShapeManager.OnMouseDoubleClick(sender, arg);
        }

        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel events go to ShapeManager with the raw position; ZoomIn and ZoomOut are
            // separate public calls.
            MouseEventArgument arg = new MouseEventArgument(e, manager.ShapeManager.Viewport.TransformMatrix);
            manager.ShapeManager.OnMouseWheel(sender, arg);
        }

        protected override bool ProcessCmdKey(ref Message message, Keys keyData)
        {
            // Every command key reaches ShapeManager first, whichever child has focus; the base
            // result is then returned so normal key handling still happens.
            manager.ShapeManager.OnKey(ref message, keyData);
            return base.ProcessCmdKey(ref message, keyData);
        }

        private void pictureBox1_Resize(object sender, EventArgs e)
        {
            PictureResize();
        }
        private void PictureResize()
        {

            // Resize fires during InitializeComponent, before manager exists, and on collapse to
            // zero area. This guard skips both cases and any manager without a canvas.
            if (pictureBox1.Width * pictureBox1.Height != 0 && manager != null && manager.ShapeManager != null && manager.ShapeManager.Canvas !=null)
            {
                CreateBufferBitmap();
                manager.ShapeManager.Canvas.SetPosition(pictureBox1);

                pictureBox1.Invalidate();       
            }
        }
        /// <summary>
        /// The getter returns selector_info.TEXT, which popup clicks also overwrite, so it can
        /// differ from the value last assigned.
        /// </summary>
        public string CurrentSelectorInfoXML
        {
            get 
            {
                return selector_info.TEXT;
            }
            set
            {
                string xml = value;
                if(xml == null)
                    return;
                Dictionary<string,string> infos = new Dictionary<string,string>();
                // The value is split into "KEY=value" pairs separated by ';'. For example
                // "QK=A1;NY=X" gives QK "A1" and NY "X", and CAPTION becomes "A1X". A piece
                // without exactly one '=' is skipped, and a repeated key makes Dictionary.Add
                // throw.
                string [] DATAs = xml.Split(new char[]{';'});
                string[] DATA;

                foreach(string str in DATAs)
                {
                    DATA=str.Split(new char[]{'='});
                    if(DATA.Length==2)
                        infos.Add(DATA[0],DATA[1]);
                }
                // Missing keys become empty strings, so the later paths and CAPTION are built even
                // from partial input.
                selector_info.DW=infos.ContainsKey("DW")?infos["DW"]:"";
                selector_info.QK=infos.ContainsKey("QK")?infos["QK"]:"";
                selector_info.CW=infos.ContainsKey("CW")?infos["CW"]:"";
                selector_info.NY=infos.ContainsKey("NY")?infos["NY"]:"";
                selector_info.JH=infos.ContainsKey("JH")?infos["JH"]:"";
                selector_info.YHM=infos.ContainsKey("YHM")?infos["YHM"]:"";

                selector_info.JDMC=infos.ContainsKey("JDMC")?infos["JDMC"]:"";
                selector_info.CAPTION = selector_info.QK + selector_info.NY;
                selector_info.TEXT = value;
                // The work area folder is named after QK and the parameter folder after JDMC,
                // under fixed root folders. An empty QK gives the bare work area root.
                selector_info.WorkArea = @"D:\VELVEMEX\WorkAre" + "\\" + selector_info.QK + "\\";
                selector_info.Parameter = @"D:\VELVEMEX\Parameter" + "\\" + selector_info.JDMC + "\\";
                selector_info.Image = @"D:\VELVEMEX\Image" + "\\";
           
                CreateWorkPlace();
            }
        }

        /// <summary>
        /// Only the parameter and work area folders are created, and only if missing. Creation
        /// errors are caught and dropped, so the selector setter never fails on a folder problem.
        /// </summary>
        public void CreateWorkPlace()
        {
            if (!Directory.Exists(selector_info.Parameter))
            {
                try
                {
                    Directory.CreateDirectory(selector_info.Parameter);
                }
                catch (Exception ex)
                {
                }
            }
            if (!Directory.Exists(selector_info.WorkArea))
            {
                try
                {
                    Directory.CreateDirectory(selector_info.WorkArea);
                }
                catch (Exception ex)
                {
                }
            }
        }
        /// <summary>
        /// The menu is attached to pictureBox1 again, then InnerPopupMenu adds the items described
        /// by initStr to mainPopupMenu. Clicks on those items come back through
        /// vPopupMenu_BarItemClick.
        /// </summary>
        public void setPopupMenu(string initStr)
        {
            barManager1.SetPopupContextMenu(pictureBox1, mainPopupMenu);
            InnerPopupMenu vPopupMenu=new InnerPopupMenu();
            vPopupMenu.BarItemClick += new InnerPopupMenu.BarItemClickHandle(this.vPopupMenu_BarItemClick);
            vPopupMenu.addMenus(mainPopupMenu, initStr);
        }
        /// <summary>
        /// Raised with pictureBox1 as sender once selector_info.TEXT holds the new parameter XML.
        /// </summary>
        public event EventHandler Velvemex_PopupMenuClick2;
        /// <summary>
        /// The selection context is packed as parameters, wrapped in ParamInfos, and nested as
        /// TriggerParam inside the clicked item's own EventParam. The result is left in
        /// selector_info.TEXT for handlers of Velvemex_PopupMenuClick2.
        /// </summary>
        private void vPopupMenu_BarItemClick(object sender, BarItemClickEventArgs e)
        {
            ParamAnalytic ParamAnalyticyTmp = new ParamAnalytic();
            ParamAnalyticyTmp.WriteParamText("井号",selector_info.JH);
            ParamAnalyticyTmp.WriteParamText("单位",selector_info.DW);
            ParamAnalyticyTmp.WriteParamText("开发单元",selector_info.JH);
            ParamAnalyticyTmp.WriteParamText("区块",selector_info.QK);
            ParamAnalyticyTmp.WriteParamText("连接井号",selector_info.JW);
            ParamAnalyticyTmp.WriteParamText("KFDY",selector_info.JH);
            // The names of selected wells are joined with "-", and shapes that are not wells are
            // skipped. For example, wells W1 and W2 give "W1-W2".
            string strTmp = "";
            for (int i =0; i < manager.ShapeManager.SelectedShapeList.Count;i++)
            {
                Well observerWell = manager.ShapeManager.SelectedShapeList[i] as Well;
                if (observerWell != null)
                {
                    strTmp += observerWell.Name;
                    if (i != manager.ShapeManager.SelectedShapeList.Count -1)
                    {
                        strTmp += "-";
                    }
                }
            }
            ParamAnalyticyTmp.WriteParamText("JH", strTmp);
            // JW receives the same joined names as JH.
            string strTmp2 = "";
            for (int i = 0; i < manager.ShapeManager.SelectedShapeList.Count; i++)
            {
                Well observerWell = manager.ShapeManager.SelectedShapeList[i] as Well;
                if (observerWell != null)
                {
                    strTmp2 += observerWell.Name;
                    if (i != manager.ShapeManager.SelectedShapeList.Count -1)
                    {
                        strTmp2 += "-";
                    }
                }
            }
            ParamAnalyticyTmp.WriteParamText("JW", strTmp2);

            // The context parameters are wrapped in ParamInfos so they can be stored as one
            // TriggerParam value.
            string eventParam2 = "<ParamInfos>" + ParamAnalyticyTmp.GetParamXMLStr() + "</ParamInfos>";
            ParamAnalytic ParamAnalyticy2 = new ParamAnalytic(e.EventParam);
            ParamAnalyticy2.WriteParamText("TriggerParam", eventParam2);
            selector_info.TEXT = ParamAnalyticy2.GetParamXMLStr();
            if (Velvemex_PopupMenuClick2 != null)
            {
                Velvemex_PopupMenuClick2(pictureBox1, new EventArgs());
            }
        }
        public Dictionary<string, string> SjyidToTableNameList
        {
            // Plain pass-through to the same dictionary on manager.
            get { return manager.SjyidToTableNameList; }
            set { manager.SjyidToTableNameList = value; }
        }
        /// <summary>
        /// 保存当前选择的图形
        /// </summary>
        public bool SaveSelected()
        {
            return manager.ShapeManager.SaveSelected();
        }
        /// <summary>
        /// 装载图形
        /// </summary>
        public bool LoadObj ()
        {
            return manager.ShapeManager.LoadObj();
        }
        /// <summary>
        /// Link 0 is the caption item, so the loop starts at 1 to leave it alone. true makes every
        /// other item Always visible, and false makes them Never visible.
        /// </summary>
        private void HiddenAllPopupMenuItems(bool visible)
        {
            DevExpress.XtraBars.BarItemVisibility vis = visible ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
            for (int i = 1; i < mainPopupMenu.LinksPersistInfo.Count; i++)
            {
                DevExpress.XtraBars.LinkPersistInfo link = mainPopupMenu.LinksPersistInfo[i];
                link.Item.Visibility = vis;
            }
        }

        private void mainPopupMenu_Popup(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the isoline creation dialog modally, giving it this control.
        /// </summary>
        private void barButtonCreateIsoline_ItemClick (object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CreateIsolineConfigForm frm=new CreateIsolineConfigForm (this );
            frm.ShowDialog();
        }

        private void barButtonItemAttributeSetting_ItemClick (object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only the first shape of the layer named 等值线图 is used, and it must be a Contourmap,
            // because the cast below does not check its type.
            ShapeFramework.ShapeLayer isolineShapeLayer = manager.ShapeManager.GetShapeLayerByName ("等值线图");
            if (isolineShapeLayer != null && isolineShapeLayer.Count > 0)
            {
                ShapeFramework.Shape shape = isolineShapeLayer [0];
                if (shape != null)
                {
                    ContourMap.Isolines isolines = null;
                    IsolinesConfigForm frm = new IsolinesConfigForm (this);
                    isolines = ((Contourmap) shape).isolines;
                    frm.InitializeIsolineConfig (isolines);
                    frm.ShowDialog();
                }
            }
        }

        private void barButtonAddLinkNote_ItemClick (object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        private void barCheckItemEditLinkNote_CheckedChanged (object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Each change of the check item flips IsEditLinkNote whatever the new check state is,
            // then repaints through the canvas.
            ShapeFramework.ShapeLayer isolineShapeLayer = manager.ShapeManager.GetShapeLayerByName ("等值线图");
            if (isolineShapeLayer != null && isolineShapeLayer.Count > 0)
            {
                ShapeFramework.Shape shape = isolineShapeLayer [0];
                if (shape != null)
                {
                    ContourMap.Isolines isolines = null;
                    isolines = ((Contourmap) shape).isolines;
                    isolines.IsEditLinkNote = !isolines.IsEditLinkNote;
                    manager.ShapeManager.Canvas.Invalidate ();
                }
            }
        }

        private void barButtonCreateBoundary_ItemClick (object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only the first selected shape is used, and it must be a Curve; otherwise nothing
            // happens and no message is shown.
            if (manager.ShapeManager.SelectedShapeList.Count > 0)
            {
                ShapeFramework.Curve curve = manager.ShapeManager.SelectedShapeList [0] as Curve;
                if (curve != null)
                {
                    ShapeFramework.ShapeLayerBoundary boundaryShapeLayer = manager.ShapeManager.GetShapeLayerByName ("边界线") as ShapeLayerBoundary;
                    if (boundaryShapeLayer != null)
                    {
                        // The layer's old boundary is dropped before the new one is made. The curve
                        // is copied before it is deleted because Copy reads from it.
                        boundaryShapeLayer.Clear ();
                        Boundary boundary = new Boundary (boundaryShapeLayer);
                        boundary.Copy (curve);
                        // The boundary is always closed, whether or not the source curve was. It
                        // is selected before the source curve deletes itself.
                        boundary.Closed = true;
                        boundary.Name = "边界线";
                        manager.ShapeManager.Select (boundary);
                        curve.DeleteSelf ();
                    }
                    else
                    {
                        MessageBox.Show ("没有边界线图层，无法创建边界线");
                    }
                }
            }
        }

        private void barButtonCreateTXPZ_ItemClick (object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Works like boundary creation, but the annotation layer is not cleared, so each use
            // adds one more annotation.
            if (manager.ShapeManager.SelectedShapeList.Count > 0)
            {
                ShapeFramework.Curve curve = manager.ShapeManager.SelectedShapeList [0] as Curve;
                if (curve != null)
                {
                    ShapeFramework.ShapeLayerAuxiliaryLine auxiliaryShapeLayer = manager.ShapeManager.GetShapeLayerByName ("图形批注") as ShapeLayerAuxiliaryLine;
                    if (auxiliaryShapeLayer != null)
                    {
                        AuxiliaryLine auxiliaryLine = new AuxiliaryLine (auxiliaryShapeLayer,false);
                        auxiliaryLine.Copy(curve);
                        // Name and Caption get the same default text, and FL tags the line with
                        // the layer's name.
                        auxiliaryLine.Name = auxiliaryLine.Caption="新建图形批注";
                        auxiliaryLine.FL="图形批注";
                        manager.ShapeManager.Select (auxiliaryLine);
                        curve.DeleteSelf ();
                    }
                    else
                    {
                        MessageBox.Show ("没有图形批注图层，无法创建图形批注");
                    }
                }
            }
        }
        
        private void barButtonDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // 与 Delete 键同一路径，撤销可以恢复
            Message message = new Message();
            // OnKey takes a message by ref, so an empty one is passed; only the Delete key value
            // matters here.
            manager.ShapeManager.OnKey(ref message, Keys.Delete);
            pictureBox1.Invalidate();
        }

        private void barButtonApplyBoundary_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShapeFramework.ShapeLayerBoundary boundaryShapeLayer = manager.ShapeManager.GetShapeLayerByName ("边界线") as ShapeLayerBoundary;
            // The else branch also runs when the boundary layer exists but is empty, and then
            // shows the same message.
            if (boundaryShapeLayer != null && boundaryShapeLayer.Count > 0)
            {
                Boundary boundary = boundaryShapeLayer [0] as Boundary;
                if (boundary != null)
                {
                    // Only the first shape of the boundary layer is marked; the repaint then
                    // applies the changed boundary.
                    boundary.PathInvalid = true;
                    pictureBox1.Invalidate ();
                }
            }
            else
            {
                MessageBox.Show ("没有边界线图层，无法应用边界线");
            }
        }

        private void barButtonIsoline2DB_ItemClick (object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The active layer must be named 等值线图 or 构造图, and that name decides whether the first
            // shape is read as a Contourmap or a Tectonicmap.
            if (manager.ShapeManager.ActiveShapeLayer != null)
            {
                if ((manager.ShapeManager.ActiveShapeLayer.Name == "等值线图") ||
                    (manager.ShapeManager.ActiveShapeLayer.Name == "构造图"))
                {
                    ShapeFramework.ShapeLayer currentShapeLayer = manager.ShapeManager.ActiveShapeLayer;
                    if (currentShapeLayer != null && currentShapeLayer.Count > 0)
                    {
                        ShapeFramework.Shape shape = currentShapeLayer [0];
                        if (shape != null)
                        {
                            ContourMap.Isolines isolines = null;
                            if (manager.ShapeManager.ActiveShapeLayer.Name == "等值线图")
                            {
                                isolines = ((Contourmap) shape).isolines;
                            }
                            else if (manager.ShapeManager.ActiveShapeLayer.Name == "构造图")
                            {
                                isolines = ((Tectonicmap) shape).isolines;
                            }
                            ShapeFramework.ShapeLayerAuxiliaryLine auxiliaryShapeLayer = manager.ShapeManager.GetShapeLayerByName ("底部构造") as ShapeLayerAuxiliaryLine;
                            if (auxiliaryShapeLayer != null)
                            {
                                // Each part of each isoline becomes one AuxiliaryLine on the 底部构造
                                // layer. For example, 3 isolines with 2 parts each give 6 lines.
                                // Hashtable order is not defined, so the creation order can vary.
                                foreach (DictionaryEntry de in isolines.IsolineHashtable)
                                {
                                    ContourMap.Isoline isoline=(ContourMap.Isoline)de.Value;
                                    for ( int i = 0; i < isoline.GetSubIsolineCount();i++)
                                    {
                                        ContourMap.SubIsoline subIsoline=isoline.GetSubIsoline (i); 
                                        // The points are copied into a new list sized to the
                                        // part's count, so the new line gets its own list and not
                                        // the isoline's storage.
                                        List<Utilities.Geometry.Point> points=new List<Utilities.Geometry.Point> (subIsoline.Count);
                                        for (int j = 0; j < subIsoline.Count;j++)
                                        {
                                            points.Add (subIsoline [j].point);
                                        }
                                        AuxiliaryLine auxiliaryLine=new AuxiliaryLine (auxiliaryShapeLayer ,points,false);
                                        // FromTable false and Edited true mark the line as new and
                                        // changed; Closed copies the part's own closed state.
                                        auxiliaryLine.FromTable=false;
                                        auxiliaryLine.Edited=true;
                                        auxiliaryLine.FL="底部构造";
                                        auxiliaryLine.Closed =subIsoline.IsClosed;
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show ("没有找到底部构造图层");
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show ("请将等值线图层设置为活动图层");
                }
            }
            else
            {
                MessageBox.Show ("请将等值线图层设置为活动图层");
            }
        }
    }
}
