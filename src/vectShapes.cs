/*
 * Hosts an editable vector drawing in a user control. A picture box is the canvas: each paint asks
 * OwnerShapeManager to redraw into an off-screen buffer bitmap, then copies that bitmap to the
 * screen. Mouse, wheel, property-grid, menu and layer-list events are passed to the manager, which
 * holds the shapes, the selection, undo data and the current tool state. The manager is built
 * after MyResize has created the buffer. Each manager created here and a new DataManager are
 * registered in static GlobleManager slots, and every paint puts this instance back into them.
 * Drawings are stored with BinaryFormatter; pictures are written as raster images or metafiles.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;

using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using DevExpress.XtraBars.Docking;
using System.Xml;
using System.Collections.Generic;

using VELVEMEX.ConfigForm;
using ParamParse;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using PopupMenu;
using System.Drawing.Drawing2D;

namespace VELVEMEX
{
    public class vectShapes : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.StatusStrip _statusStrip;
        public new System.Windows.Forms.StatusStrip statusStrip
        {
            set { _statusStrip = value; }
            get { return _statusStrip; }
        }
        /// <summary>
        /// Write-only. The value reaches the manager only when one exists; before that it is
        /// dropped.
        /// </summary>
        public string Option
        {
            set
            {
                if (OwnerShapeManager != null)
                {
                    OwnerShapeManager.Option = value;
                }
            }
        }
        public event OptionChanged optionChanged;
        /// <summary>
        /// Each ShapeManager created here is given this event's delegate value at that moment.
        /// Handlers added to objectSelected later do not reach a manager that already exists,
        /// because delegate combination copies the invocation list.
        /// </summary>
        public event ObjectSelected objectSelected;
        /// <summary>
        /// Filled from CustomProperty.xml in the constructor when that file exists.
        /// pictureBox1_MouseUp queries it to wrap the selected shape for the property grid. When
        /// the file is absent the document stays empty, every lookup finds nothing, and the grid
        /// shows the raw shape.
        /// </summary>
        private System.Xml.XmlDocument mXDoc = new System.Xml.XmlDocument();//.NET控件有个XmlDataDocument是作为WebForm 服务端使用的,不适合做Winform;
        private string _Option = "select";
        /// <summary>
        /// Set to true after edits that change the whole drawing; pictureBox1_Paint clears it after
        /// each paint.
        /// </summary>
        private bool RedrawAll = false;
        private Bitmap offScreenBackBmp = null;
        /// <summary>
        /// buffer_bitmap and buffer_graphics are created together in MyResize, sized to the picture
        /// box. Every manager draws into buffer_graphics, and the raster save options write
        /// buffer_bitmap. Both objects are replaced on every resize.
        /// </summary>
        private Bitmap buffer_bitmap = null;
        private Graphics buffer_graphics = null;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components;
        private bool _A4 = true;
        private Anteprima AnteprimaFrm = null;
        private richForm2 editorFrm = null;
        public System.Windows.Forms.RichTextBox r = null;

        /// <summary>
        /// Maps a layer name to its settings control. CreatePictureLaysControl adds an entry only
        /// for names not yet present, so the first control built for a name is kept through later
        /// rebuilds.
        /// </summary>
        private Dictionary<string, BaseUserControl> ParamSetControl = new Dictionary<string, BaseUserControl>();

        private Dictionary<string, VELVEMEX.WellsDataRecord> _WellsDataArray;

        private PointF last_mousedown_point = new PointF(0f, 0f);

        /// <summary>
        /// Replaced wholesale by Loader and by InitGraphics. Most public members use it without a
        /// null check, so they need a manager to exist first.
        /// </summary>
        public VELVEMEX.ShapeManager OwnerShapeManager;
        VELVEMEX.DataManager OwnerDataManager;
        #region PictureBox Properties
        public System.Windows.Forms.PictureBox PictureBox2
        {
            get { return pictureBox1; }
        }
        #endregion
        /// <summary>
        /// The settings control currently shown in panel2. RePainParamsSet hides it when another
        /// layer is selected.
        /// </summary>
        System.Windows.Forms.UserControl CurrentParamSetControl = null;

        /// <summary>
        /// InitializeComponent must run first, because every control used below is created there.
        /// myInit then calls MyResize, which builds the drawing buffer. This constructor builds no
        /// manager itself; the Control-parent overload or InitGraphics does.
        /// </summary>
        public vectShapes()
        {
            InitializeComponent();
            string cp = Application.StartupPath + "\\CustomProperty.xml";
            if (File.Exists(cp))
                mXDoc.Load(cp);
            toolContainer1.setVectShape(this, propertyGrid1);
            myInit();
        }
        ShapeAnimator CenterShape = null;
        /// <summary>
        /// Holds the caption fields parsed by the CurrentSelectNews setter and the XML text written
        /// by popup-menu clicks. Each manager this control creates is given it.
        /// </summary>
        private SelectNews _CurrentSelectNews = new SelectNews();

        /// <summary>
        /// After any grid edit, passes the selected shape to storeDo with the "U" tag, then
        /// repaints. This needs a manager to exist.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (OwnerShapeManager.cur_select_shape != null) OwnerShapeManager.storeDo("U", OwnerShapeManager.cur_select_shape);
            pictureBox1.Invalidate();
        }
        #region Properties
        [Description("Canvas")]
        [Category(" ")]
        public string ObjectType
        { get { return "Canvas"; } }
        /// <summary>
        /// Returns 0 while there is no manager. The setter stores the value only on an existing
        /// manager, but it always requests a full repaint.
        /// </summary>
        [Description("Grid Size")]
        [Category("  ")]
        public int gridSize
        {
            get
            {
                if (OwnerShapeManager != null)
                    return OwnerShapeManager._gridSize;
                else
                    return 0;
            }
            set
            {
                if (OwnerShapeManager != null)
                    OwnerShapeManager._gridSize = value;

                RedrawAll = true;
                pictureBox1.Invalidate();
            }
        }

        [Description("Show A4")]
        [Category("  ")]
        public bool A4
        {
            get { return _A4; }
            set
            {
                _A4 = value;
            }
        }
        #endregion
        /// <summary>
        /// MyResize runs before any ShapeManager can be created, so buffer_graphics already exists
        /// when one is constructed. The no-op handlers make sure optionChanged and objectSelected
        /// are never null, so groupSelected and deGroupSelected can raise objectSelected without a
        /// null check.
        /// </summary>
        private void myInit()
        {
            MyResize();
            //打开富文本编辑器
            editorFrm = new richForm2();
            r = editorFrm.richTextBox1;

            optionChanged += new OptionChanged(FakeOptionChange);
            objectSelected += new ObjectSelected(FakeObjectSelected);

            // The wheel handler is attached to the user control itself; the designer attaches the
            // other mouse handlers to pictureBox1.
            this.MouseWheel += new MouseEventHandler(My_MouseWheel);
        }

        private void FakeOptionChange(object sender, OptionEventArgs e)
        {
        }

        private void FakeObjectSelected(object sender, PropertyEventArgs e)
        {
        }

        /// <summary>
        /// Opens the modal preview through InitializePrintPreviewControl.
        /// </summary>
        public void anteprimaStampa(float zoom)
        {
            InitializePrintPreviewControl();
        }

        /// <summary>
        /// Clears the selection, then prints docToPrint straight away with no preview or printer
        /// dialog. The print page handler repaints the shapes onto the printer graphics, and the
        /// form is disposed once Print returns.
        /// </summary>
        public void Stampa()
        {
            OwnerShapeManager.deSelect();
            AnteprimaFrm = new Anteprima();
            AnteprimaFrm.PrintPreviewControl1.Name = "PrintPreviewControl1";
            AnteprimaFrm.PrintPreviewControl1.Document = AnteprimaFrm.docToPrint;
            AnteprimaFrm.PrintPreviewControl1.Zoom = 1.0;

            AnteprimaFrm.PrintPreviewControl1.Document.DocumentName = "Anteprima";
            AnteprimaFrm.PrintPreviewControl1.UseAntiAlias = true;
            AnteprimaFrm.docToPrint.PrintPage += new PrintPageEventHandler(this.docToPrint_PrintPage);
            AnteprimaFrm.docToPrint.Print();
            AnteprimaFrm.Dispose();
        }

        /// <summary>
        /// Wired like Stampa, but shown as a modal preview. docToPrint_PrintPage runs when the
        /// preview control renders the page.
        /// </summary>
        private void InitializePrintPreviewControl()
        {
            OwnerShapeManager.deSelect();
            AnteprimaFrm = new Anteprima();
            AnteprimaFrm.PrintPreviewControl1.Name = "Preview";
            AnteprimaFrm.PrintPreviewControl1.Document = AnteprimaFrm.docToPrint;
            AnteprimaFrm.PrintPreviewControl1.Zoom = 1.0;

            AnteprimaFrm.PrintPreviewControl1.Document.DocumentName = "Preview";
            AnteprimaFrm.PrintPreviewControl1.UseAntiAlias = true;
            AnteprimaFrm.docToPrint.PrintPage += new PrintPageEventHandler(this.docToPrint_PrintPage);
            AnteprimaFrm.ShowDialog();
        }

        /// <summary>
        /// 绘制要打印的对象
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void docToPrint_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The background image is drawn at the origin first, so the shapes painted by Repaint
            // lie over it. HasMorePages is never set, so it keeps its default of false and the
            // document is a single page.
            Graphics g = e.Graphics;
            if (this.BackgroundImage != null)
                g.DrawImage(this.BackgroundImage, 0, 0);

            OwnerShapeManager.Repaint(g);
        }

        public bool UndoEnabled()
        {
            return OwnerShapeManager.UndoEnabled();
        }

        public bool RedoEnabled()
        {
            return OwnerShapeManager.RedoEnabled();
        }

        /// <summary>
        /// After the manager restores the earlier state, the selection is cleared and the whole
        /// canvas is redrawn. Redo below follows the same sequence.
        /// </summary>
        public void Undo()
        {
            OwnerShapeManager.Undo();
            OwnerShapeManager.deSelect();
            RedrawAll = true;

            pictureBox1.Invalidate();
        }
        public void Redo()
        {
            OwnerShapeManager.Redo();
            OwnerShapeManager.deSelect();
            RedrawAll = true;

            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Each of these setters changes two things: the manager's default for shapes created
        /// later, and the shape selected now, if there is one. One call therefore changes the
        /// current tool and the current shape together.
        /// </summary>
        public void setPenColor(Color c)
        {
            OwnerShapeManager.CreationPenColor = c;
            if (OwnerShapeManager.cur_select_shape != null) OwnerShapeManager.cur_select_shape.PenColor = c;

            pictureBox1.Invalidate();
        }

        public void setFillColor(Color c)
        {
            OwnerShapeManager.CreationFillColor = c;
            if (OwnerShapeManager.cur_select_shape != null) OwnerShapeManager.cur_select_shape.FillColor = c;

            pictureBox1.Invalidate();
        }

        public void setFilled(bool f)
        {
            OwnerShapeManager.CreationFilled = f;
            if (OwnerShapeManager.cur_select_shape != null) OwnerShapeManager.cur_select_shape.Filled = f;

            pictureBox1.Invalidate();
        }

        public void setPenWidth(float f)
        {
            OwnerShapeManager.CreationPenWidth = f;
            if (OwnerShapeManager.cur_select_shape != null) OwnerShapeManager.cur_select_shape.PenWidth = f;

            pictureBox1.Invalidate();
        }

        /// <summary>
        /// After grouping, objectSelected is raised with the new selection and the current
        /// undo/redo availability, so listeners can refresh their state.
        /// </summary>
        public void groupSelected()
        {
            OwnerShapeManager.groupSelected();

            PropertyEventArgs e = new PropertyEventArgs(OwnerShapeManager.getSelectedArray(), OwnerShapeManager.RedoEnabled(), OwnerShapeManager.UndoEnabled());

            //触发事件
            objectSelected(this, e);

            RedrawAll = true;
            pictureBox1.Invalidate();
        }
        public void deGroupSelected()
        {
            OwnerShapeManager.deGroupSelected();

            PropertyEventArgs e = new PropertyEventArgs(OwnerShapeManager.getSelectedArray(), OwnerShapeManager.RedoEnabled(), OwnerShapeManager.UndoEnabled());

            //触发事件
            objectSelected(this, e);

            RedrawAll = true;
            pictureBox1.Invalidate();
        }
        public void rmSelected()
        {
            OwnerShapeManager.rmSelected();
            RedrawAll = true;
            pictureBox1.Invalidate();
        }
        public void cpSelected()
        {
            // The copy offset of 25 by 15 logical units is converted by the globally registered
            // manager, which every paint keeps equal to this control's manager. The casts
            // truncate: a converted 37.8 becomes 37 pixels.
            int DX = (int)GlobleManager.shape_manager.LogicLengthToPhysic(25.0f);
            int DY = (int)GlobleManager.shape_manager.LogicLengthToPhysic(15.0f);
            OwnerShapeManager.CopyMultiSelected(DX, DY);
            RedrawAll = true;
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// Both ordering calls are handled by the manager, and each is followed by a full redraw.
        /// </summary>
        public void primoPiano()
        {
            OwnerShapeManager.primoPiano();

            RedrawAll = true;
            pictureBox1.Invalidate();
        }
        public void secondoPiano()
        {
            OwnerShapeManager.secondoPiano();

            RedrawAll = true;
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Shows an open dialog and replaces OwnerShapeManager with the deserialized object. It
        /// returns true only after a file has been read. It returns false when the dialog is
        /// cancelled, when OpenFile returns null, or when an exception occurs; the exception text
        /// is shown in a message box.
        /// </summary>
        public bool Loader()
        {
            try
            {
                Stream myStream;
                OpenFileDialog openFileDialog1 = new OpenFileDialog();

                openFileDialog1.DefaultExt = "shape";
                openFileDialog1.Title = "Load shape";
                openFileDialog1.Filter = "frame files (*.shape)|*.shape|All files (*.*)|*.*";

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    if ((myStream = openFileDialog1.OpenFile()) != null)
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        // The binder decides which type BinaryFormatter creates for each type name
                        // stored in the file.
                        formatter.Binder = new ShapeFileBinder();
                        OwnerShapeManager = (ShapeManager)formatter.Deserialize(myStream);

                        //你保存完该打开的文件后记得关闭释放保存的文件的资源
                        myStream.Close();

                        //读回的图元管理接到本控件的画布和事件上
                        OwnerShapeManager.ResetShapeManager(pictureBox1, buffer_graphics);
                        // The new manager has none of the old manager's subscriptions, so the
                        // load, save and selection handlers are added again before afterLoad runs.
                        // GlobleManager is updated to this manager on the next paint.
                        OwnerShapeManager.LoadEvent += new ShapeManager.LoadEventHandler(this.OpenFile_LoadEvent);
                        OwnerShapeManager.SaveEvent += new ShapeManager.SaveEventHandler(this.SaveToMyselfFile_SaveEvent);
                        OwnerShapeManager.objectSelected += objectSelected;
                        OwnerShapeManager.afterLoad();
                        RedrawAll = true;
                        pictureBox1.Invalidate();

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception:" + ex.ToString(), "Load error:");
            }
            return false;
        }

        /// <summary>
        /// Writes the whole manager with BinaryFormatter. It returns false on cancel, or after
        /// showing the exception text.
        /// </summary>
        public bool Saver()
        {
            try
            {
                Stream myStream;
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();

                saveFileDialog1.DefaultExt = "shape";
                saveFileDialog1.Title = "Save as shape";
                saveFileDialog1.Filter = "shape files (*.shape)|*.shape|All files (*.*)|*.*";

                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    if ((myStream = saveFileDialog1.OpenFile()) != null)
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        formatter.Serialize(myStream, OwnerShapeManager);

                        //你保存完该打开的文件后记得关闭释放保存的文件的资源
                        myStream.Close();

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception:" + ex.ToString(), "Save error:");
            }
            return false;
        }

        /// <summary>
        /// Returns false without opening a dialog when the selection list is null or empty.
        /// Otherwise only the selected shapes are written, as a single ArrayList.
        /// </summary>
        public bool SaveSelected()
        {
            ArrayList arr = OwnerShapeManager.getSelectedList();
            if (arr != null && arr.Count > 0)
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
                            BinaryFormatter formatter = new BinaryFormatter();
                            formatter.Serialize(myStream, arr);

                            //你保存完该打开的文件后记得关闭释放保存的文件的资源
                            myStream.Close();

                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Exception:" + ex.ToString(), "Save error:");
                }
            }
            return false;
        }

        /// <summary>
        /// Reads an ArrayList written by SaveSelected, using the same binder as Loader, and hands
        /// it to setList. The stream is closed before afterLoad and the redraw.
        /// </summary>
        public bool LoadObj()
        {
            try
            {
                Stream myStream;
                OpenFileDialog openFileDialog1 = new OpenFileDialog();

                openFileDialog1.DefaultExt = "sobj";
                openFileDialog1.Title = "Load sobj";
                openFileDialog1.Filter = "frame files (*.sobj)|*.sobj|All files (*.*)|*.*";

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    if ((myStream = openFileDialog1.OpenFile()) != null)
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        formatter.Binder = new ShapeFileBinder();
                        ArrayList arr_tmp = (ArrayList)formatter.Deserialize(myStream);
                        OwnerShapeManager.setList(arr_tmp);
                        //你保存完该打开的文件后记得关闭释放保存的文件的资源
                        myStream.Close();

                        OwnerShapeManager.afterLoad();
                        RedrawAll = true;
                        pictureBox1.Invalidate();

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception:" + ex.ToString(), "Load error:");
            }
            return false;
        }

        /// <summary>
        /// Returns only the chosen path and loads nothing. It returns null on cancel or on any
        /// exception.
        /// </summary>
        public string imgLoader()
        {
            try
            {
                OpenFileDialog openFileDialog1 = new OpenFileDialog();

                openFileDialog1.Title = "Load background image";
                openFileDialog1.Filter = "jpg files (*.jpg)|*.jpg|bmp files (*.bmp)|*.bmp|All files (*.*)|*.*";

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    return openFileDialog1.FileName;
                }
            }
            catch { }
            return null;
        }
        bool cur_mouse_down = false;//增加鼠标按下标志，以便解决鼠标滚轮事件引发的pictureBox1.Invalidate();循环执行的bug;
        /// <summary>
        /// In 3D mode nothing is forwarded and cur_mouse_down stays unchanged. Otherwise the flag
        /// is set and the event goes to the manager when one exists.
        /// </summary>
        private void myPicture_MouseDown(object sender, MouseEventArgs e)
        {
            if (OwnerShapeManager != null && OwnerShapeManager.IsUsing3D)
            {
                //除了主界面以外，其他都可以交下去;
                return;
            }
            cur_mouse_down = true;
            if (OwnerShapeManager != null)
                OwnerShapeManager.OnMouseDown(sender, e);
        }

        private void ShowText(MouseEventArgs e)
        {

        }
        public void HelpForm(string helpStr)
        {
            HelpFrm HelpFm = new HelpFrm();
            HelpFm.setMsg(helpStr);
            HelpFm.ShowDialog();
        }

        private void vectShapes_Resize(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// A picture box with zero width or height falls back to 100, because the Bitmap
        /// constructor throws on a zero size. For example, a collapsed 0x0 box still gets a 100x100
        /// buffer. The new graphics object is passed to the manager, so it draws into the new
        /// buffer instead of the replaced one.
        /// </summary>
        private void MyResize()
        {
            int w = pictureBox1.Width == 0 ? 100 : pictureBox1.Width;
            int h = pictureBox1.Height == 0 ? 100 : pictureBox1.Height;

            offScreenBackBmp = new Bitmap(w, h);
            buffer_bitmap = new Bitmap(w, h);
            buffer_graphics = Graphics.FromImage(buffer_bitmap);

            buffer_graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias; //使绘图质量最高，即显示最平滑
            buffer_graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if (OwnerShapeManager != null)
            {
                OwnerShapeManager.ResetShapeManager(pictureBox1, buffer_graphics);
            }
            pictureBox1.Invalidate();
        }
        /// <summary>
        /// The getter returns TEXT. After a popup-menu click, TEXT holds the XML built by
        /// vPopupMenu_BarItemClick instead of the string last set here.
        /// </summary>
        public string CurrentSelectNews
        {
            get
            {
                return _CurrentSelectNews.TEXT;
            }
            set
            {
                string tmpStr = value;
                // Null is ignored and the previous values are kept. Any other value needs
                // OwnerShapeManager to exist, because it is assigned to the manager at the end.
                if (tmpStr == null)
                {
                    return;
                }
                Dictionary<string, string> CurrentSelectNewsList = new Dictionary<string, string>();
                // The value is split on ';' into KEY=VALUE pairs, and pieces that do not split
                // into exactly two parts are skipped. Given "DW=A;QC=B;X;a=b=c", the result is DW
                // "A" and QC "B", and the last two pieces are skipped. A key repeated in the
                // string makes Dictionary.Add throw ArgumentException.
                tmpStr.Split(';').ToList().ForEach(v =>
                {
                    string[] tmpStrKeyValue = v.Split('=');
                    if (tmpStrKeyValue.Length == 2)
                    {
                        CurrentSelectNewsList.Add(tmpStrKeyValue[0], tmpStrKeyValue[1]);
                    }

                });
                // Keys that are missing become empty strings. The caption joins DW, QC and NY with
                // GraphicsType, so GraphicsType must be set before this property for the caption
                // to include it. With DW "A", QC "B", NY "7" and GraphicsType "T", the caption is
                // "AB7T".
                _CurrentSelectNews.DW = CurrentSelectNewsList.ContainsKey("DW") ? CurrentSelectNewsList["DW"] : "";
                _CurrentSelectNews.QC = CurrentSelectNewsList.ContainsKey("QC") ? CurrentSelectNewsList["QC"] : "";
                _CurrentSelectNews.NY = CurrentSelectNewsList.ContainsKey("NY") ? CurrentSelectNewsList["NY"] : "";
                _CurrentSelectNews.JH = CurrentSelectNewsList.ContainsKey("JH") ? CurrentSelectNewsList["JH"] : "";
                _CurrentSelectNews.YHM = CurrentSelectNewsList.ContainsKey("YHM") ? CurrentSelectNewsList["YHM"] : "";
                _CurrentSelectNews.JDMC = CurrentSelectNewsList.ContainsKey("JDMC") ? CurrentSelectNewsList["JDMC"] : "";
                this._CurrentSelectNews.CAPTION = this._CurrentSelectNews.DW + this._CurrentSelectNews.QC + this._CurrentSelectNews.NY + this.GraphicsType;
                this._CurrentSelectNews.TEXT = value;
                OwnerShapeManager.CurrentSelectNews = _CurrentSelectNews;
            }
        }
        /// <summary>
        /// Reads and writes the static GlobleManager list directly, so every instance of this
        /// control sees the same value.
        /// </summary>
        public Dictionary<string, string> TableNameToSjyidList
        {
            get
            {
                return GlobleManager.TableNameToSjyidList;
            }
            set
            {
                GlobleManager.TableNameToSjyidList = value;
            }
        }
        string strGraphicsType = "";//图形类型
        /// <summary>
        /// InitGraphics compares this value with the manager's own GraphicsType to decide whether
        /// to build a new manager. The CurrentSelectNews setter appends it to the caption.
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
        #region 初始化菜单

        /// <summary>
        /// Also attaches mainPopupMenu to the user control itself; the designer attached it only to
        /// pictureBox1. InnerPopupMenu adds the items described by initStr and sends their clicks
        /// to vPopupMenu_BarItemClick.
        /// </summary>
        public void setPopupMenu(string initStr)
        {
            barManager1.SetPopupContextMenu(this, mainPopupMenu);

            InnerPopupMenu tipMenu = new InnerPopupMenu();
            tipMenu.BarItemClick += new InnerPopupMenu.BarItemClickHandle(vPopupMenu_BarItemClick);
            tipMenu.addMenus(this.mainPopupMenu, initStr);
        }

        private void mainPopupMenu_Popup(object sender, EventArgs e)
        {
            HiddenAllPopupMenuItems(false);
            OwnerShapeManager.OnMainPopupMenu_Popup(this, e);
        }

        private void HiddenAllPopupMenuItems(bool visible)
        {
        }
        #endregion

        #region 菜单点击事件集合
        /// <summary>
        /// 外部数据库菜单点击事件
        /// </summary>
        public event EventHandler Velvemex_PopupMenuClick2;
        public event EventHandler DatasourceManagerSaveAll;
        public event EventHandler DatasourceManagerPreSaveAll;
        /// <summary>
        /// Builds a parameter set from the selected well id and well net and the stored caption
        /// fields, and wraps it in a ParamInfos element. That element is stored as TriggerParam
        /// inside the clicked item's own EventParam. The combined XML is saved in
        /// _CurrentSelectNews.TEXT before Velvemex_PopupMenuClick2 is raised with empty arguments,
        /// so subscribers read the result through the CurrentSelectNews getter.
        /// </summary>
        void vPopupMenu_BarItemClick(object sender, BarItemClickEventArgs e)
        {
            ParamAnalytic param = new ParamAnalytic();

            //读取动态DB项
            _CurrentSelectNews.JH = OwnerShapeManager.Selected_WellId;
            _CurrentSelectNews.JW = OwnerShapeManager.Selected_WellNet;
            param.WriteParamText("井号", _CurrentSelectNews.JH);
            param.WriteParamText("单位", _CurrentSelectNews.DW);
            param.WriteParamText("开发单元", _CurrentSelectNews.JH);
            param.WriteParamText("区块", _CurrentSelectNews.QC);
            param.WriteParamText("连接井号", _CurrentSelectNews.JW);
            param.WriteParamText("JH", _CurrentSelectNews.JH);
            param.WriteParamText("KFDY", _CurrentSelectNews.JH);
            string _paramStr = "<ParamInfos>" + param.GetParamXMLStr() + "</ParamInfos>";
            ParamAnalytic eventParam = new ParamAnalytic(e.EventParam);
            eventParam.WriteParamText("TriggerParam", _paramStr);
            _CurrentSelectNews.TEXT = eventParam.GetParamXMLStr();
            if (Velvemex_PopupMenuClick2 != null)
                Velvemex_PopupMenuClick2(this, new EventArgs());
        }
        #endregion
        #region 菜单事件
        /// <summary>
        /// Chains to the default constructor, so the buffer exists before the manager is built.
        /// parent must not be null, because this.Parent.Parent is read right away. Tab enter and
        /// leave are hooked only when parent's own parent is an XtraTabPage.
        /// </summary>
        public vectShapes(Control parent)
            : this()
        {

            this.Parent = parent;
            this.ParentChanged += new EventHandler(VelvemexMainForm_ParentChanged);
            XtraTabPage page = this.Parent.Parent as XtraTabPage;
            if (page != null)
            {
                page.Enter += new System.EventHandler(this.panel_Enter);
                page.Leave += new System.EventHandler(this.panel_Leave);
            }
            // Builds a manager when none exists, or when its GraphicsType differs from this
            // control's. At this point GraphicsType still holds its initial empty string unless it
            // has already been set.
            if ((OwnerShapeManager == null)||(OwnerShapeManager.GraphicsType!=GraphicsType))
            {
                OwnerShapeManager = new VELVEMEX.ShapeManager(pictureBox1, buffer_graphics);

                //保存
                OwnerShapeManager.OnSaveRecordEvent += new EventHandler(OwnerShapeManager_onSaveRecordEvent);
                OwnerShapeManager.LoadEvent += new ShapeManager.LoadEventHandler(this.OpenFile_LoadEvent);
                OwnerShapeManager.SaveEvent += new ShapeManager.SaveEventHandler(this.SaveToMyselfFile_SaveEvent);
                OwnerShapeManager.objectSelected += objectSelected;
                OwnerShapeManager.CurrentSelectNews = _CurrentSelectNews;

                GlobleManager.shape_manager = OwnerShapeManager;
                //实例化数据管理类
                this.OwnerDataManager = new DataManager();
                GlobleManager.Data_Manage = this.OwnerDataManager;
                GlobleManager.TableNameToSjyidList = this.TableNameToSjyidList;
            }
        }
        private void VelvemexMainForm_ParentChanged(object sender, EventArgs e)
        {
            
        }
        private void panel_Leave(object sender, System.EventArgs e)
        {
        }
        private void panel_Enter(object sender, System.EventArgs e)
        {
        }
        #endregion
        /// <summary>
        /// Loads the same assembly from the ComponentsDir folder under the startup path for every
        /// resolve request, whatever name e asks for.
        /// </summary>
        static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs e)
        {
            return System.Reflection.Assembly.LoadFrom(Application.StartupPath + @"\ComponentsDir\VELVEMEX.dll");
        }
        private DataSet _Dataset;
        #region 初始化配置文件

        private void InitSet()
        { }
        void OwnerShapeManager_onSaveRecordEvent(object sender, EventArgs e)
        {

        }
        #endregion
        /// <summary>
        /// Only a non-null DataSet starts InitGraphics; assigning null just clears the field.
        /// </summary>
        public DataSet WellInfo
        {
            get { return _Dataset; }
            set
            {
                _Dataset = value;
                if (_Dataset != null)
                {
                    this.InitGraphics();
                }
            }
        }
        /// <summary>
        /// Keeps the current manager unless there is none or its graphics type differs from
        /// GraphicsType. A replacement gets a fresh DataManager, and both are registered in
        /// GlobleManager. The dataset and type are then pushed to the manager, shapes are created
        /// under the current caption, the layer list is rebuilt, and the tool returns to selection.
        /// </summary>
        public void InitGraphics()
        {
            if ((OwnerShapeManager == null) || (OwnerShapeManager.GraphicsType != GraphicsType))
            {
                OwnerShapeManager = new VELVEMEX.ShapeManager(pictureBox1, buffer_graphics);

                //保存
                OwnerShapeManager.OnSaveRecordEvent += new EventHandler(OwnerShapeManager_onSaveRecordEvent);
                OwnerShapeManager.LoadEvent += new ShapeManager.LoadEventHandler(this.OpenFile_LoadEvent);
                OwnerShapeManager.SaveEvent += new ShapeManager.SaveEventHandler(this.SaveToMyselfFile_SaveEvent);
                OwnerShapeManager.objectSelected += objectSelected;
                OwnerShapeManager.CurrentSelectNews = _CurrentSelectNews;

                GlobleManager.shape_manager = OwnerShapeManager;
                //实例化数据管理类
                this.OwnerDataManager = new DataManager();
                GlobleManager.Data_Manage = this.OwnerDataManager;
                GlobleManager.TableNameToSjyidList = this.TableNameToSjyidList;
            }
            GlobleManager.Data_Manage.DataSet = _Dataset;
            OwnerShapeManager.GraphicsType = GraphicsType;
            OwnerShapeManager.DataSet = _Dataset;

            OwnerShapeManager.CreateShapes(_CurrentSelectNews.CAPTION);
            
            CreatePictureLaysControl();

            pictureBox1.Invalidate();
            OwnerShapeManager.ControlState = ControlStates.psSelectShape;
        }
        /// <summary>
        /// Rebuilds the layer list from the manager's PictureLaysList, with every item checked.
        /// Each item's Value holds the layer name, which ItemCheck and RePainPictureList read
        /// later. The height allows one ItemHeight per layer plus 10: five layers at an ItemHeight
        /// of 20 give 110.
        /// </summary>
        private void CreatePictureLaysControl()
        {
            #region 创建图层控件
            List<string> PictureLaysList = OwnerShapeManager.PictureLaysList;
            PictureLaysListControl.Items.Clear();
            for (int i = 0; i < PictureLaysList.Count; i++)
            {
                PictureLaysListControl.Items.Add(PictureLaysList[i], true);
                PictureLaysListControl.Items[i].Value = PictureLaysList[i];
            }
            PictureLaysListControl.Height = PictureLaysListControl.ItemHeight * PictureLaysList.Count + 10;
            for (int i = 0; i < PictureLaysList.Count; i++)
            {
                BaseUserControl dispay_control = null;
                // Four area and line layers share SetHYMJParamsForm, which is given the layer
                // name. The scale form receives the viewport scale at the time of the rebuild. A
                // name not listed here gets no control, so selecting that layer shows no settings
                // panel.
                switch (PictureLaysList[i])
                {
                    case "井位图":
                        dispay_control = new WellParamsForm();
                        break;
                    case "开采现状图":
                        dispay_control = new SetCakeParamsForm();
                        break;
                    case "含油面积":
                        dispay_control = new SetHYMJParamsForm(PictureLaysList[i]);
                        break;
                    case "有效厚度线":
                        dispay_control = new SetHYMJParamsForm(PictureLaysList[i]);
                        break;
                    case "断层线":
                        dispay_control = new SetHYMJParamsForm(PictureLaysList[i]);
                        break;
                    case "底部构造":
                        dispay_control = new SetHYMJParamsForm(PictureLaysList[i]);
                        break;
                    case "比例尺":
                        int scaleValue = OwnerShapeManager.viewport.GetShapeScale();
                        dispay_control = new SetScaleFrm(scaleValue);
                        break;
                    case "标题":
                        dispay_control = new SetGraphicsCaption();
                        break;
                    case "指北针":
                        dispay_control = new SetCompassFrm();
                        break;
                    default:
                        break;
                }

                {
                    // When the name is already registered, the control just built is discarded and
                    // the earlier one is kept, including a scale form built with an older scale
                    // value.
                    if (!ParamSetControl.ContainsKey(PictureLaysList[i]) && dispay_control != null)
                    {
                        ParamSetControl.Add(PictureLaysList[i], dispay_control);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Puts this instance's manager back into GlobleManager first, skips all drawing in 3D
        /// mode, and otherwise repaints the shape list into the buffer before copying it to the
        /// screen.
        /// </summary>
        private void myPicture_Paint(object sender, PaintEventArgs e)
        {
            if (GlobleManager.shape_manager != OwnerShapeManager || GlobleManager.Data_Manage != this.OwnerDataManager)
            {
                GlobleManager.shape_manager = OwnerShapeManager;
                GlobleManager.Data_Manage = this.OwnerDataManager;
                GlobleManager.TableNameToSjyidList = this.TableNameToSjyidList;
            }
            if (OwnerShapeManager != null && OwnerShapeManager.IsUsing3D)
            {
                return;
            }
            if (OwnerShapeManager != null)
            {
                OwnerShapeManager.RepaintShapeList(buffer_graphics);
            }
            if (buffer_bitmap != null) e.Graphics.DrawImage(buffer_bitmap, 0, 0);
        }

        #region 自行创建
        /// <summary>
        /// Rectangle is a struct, so normalizing it by ref changes only this method's copy. The
        /// center point is converted to physical coordinates before the modal form opens.
        /// </summary>
        public void CreateTextInputBorderForm(Rectangle rect)
        {
            GlobleManager.RectangleNormalize(ref rect);
            PointF pt = GlobleManager.GetCenterPoint(rect);

            //窗口位置要经过逻辑坐标系坐标变换;
            GlobleManager.shape_manager.Logic_to_Physics(ref pt);

            TextInputBorderForm frm = new TextInputBorderForm(null, null);
            frm.ShowDialog();
        }
        #endregion
        private void myPicture_KeyDown(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        /// PreSaveAll subscribers run before the manager saves its shapes, and SaveAll subscribers
        /// run after, so handlers can prepare data and then finish it.
        /// </summary>
        public void SaveDataToDataBase()
        {
            if (this.DatasourceManagerPreSaveAll != null)
                this.DatasourceManagerPreSaveAll(this, new EventArgs());

            OwnerShapeManager.SaveShapes();

            if (this.DatasourceManagerSaveAll != null)
                this.DatasourceManagerSaveAll(this, new EventArgs());
        }

        /// <summary>
        /// A missing file leaves the cursor unchanged. The icon bitmap is twice the image size, and
        /// the image fills its bottom-right quarter: a 16x16 file gives a 32x32 transparent bitmap
        /// with the image drawn at (16,16), so the image's top-left corner sits at the center.
        /// </summary>
        public void SetCursorByFileName(string FileName)
        {
            if (File.Exists(FileName) == false) return;

            Bitmap tmpBM = (Bitmap)Bitmap.FromFile(FileName);
            Bitmap redCursorBM = new Bitmap(tmpBM.Width * 2, tmpBM.Height * 2);
            Graphics g = Graphics.FromImage(redCursorBM);
            g.Clear(Color.FromArgb(0, 0, 0, 0));
            g.DrawImage(tmpBM, tmpBM.Width, tmpBM.Height, tmpBM.Width, tmpBM.Height);
            this.Cursor = new Cursor(redCursorBM.GetHicon());

            g.Dispose();
            redCursorBM.Dispose();
        }

        /// <summary>
        /// Passing null restores the default cursor.
        /// </summary>
        public void SetCursor(Bitmap tmpBitmap)
        {
            if (tmpBitmap == null)
            {
                this.Cursor = Cursors.Default;
                return;
            }
            this.Cursor = new Cursor(tmpBitmap.GetHicon());
        }

        /// <summary>
        /// The pen color and width menu handlers set PenColor and PenWidth on the manager directly,
        /// not the Creation* defaults that setPenColor and setPenWidth use.
        /// </summary>
        private void ToolStripMenuClr_Click(object sender, EventArgs e)
        {
            ColorDialog openFormDialog1 = new ColorDialog();

            if (openFormDialog1.ShowDialog() == DialogResult.OK)
            {
                OwnerShapeManager.PenColor = openFormDialog1.Color;
            }
        }

        private void toolStripMenuWid1_Click(object sender, EventArgs e)
        {
            OwnerShapeManager.PenWidth = 1.0f;
        }

        private void toolStripMenuWid2_Click(object sender, EventArgs e)
        {
            OwnerShapeManager.PenWidth = 2.0f;
        }

        private void toolStripMenuWid4_Click(object sender, EventArgs e)
        {
            OwnerShapeManager.PenWidth = 4.0f;
        }

        private void barCheckIsShowText_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            pictureBox1.Invalidate();
        }


        private void barButtonSample_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            VELVEMEX.ConfigForm.SetSamplesForm setsample = new VELVEMEX.ConfigForm.SetSamplesForm();
            setsample.ShowDialog();
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// FilterIndex is 1-based and follows the order of the filter string. Indexes 1 to 5 save
        /// buffer_bitmap, the frame last painted, in the matching raster format. Indexes 6 and 7 go
        /// to SaveToVectorPicture, and 8 goes to the manager's own format. The success message
        /// appears after any choice, and an exception from a save propagates before the message is
        /// shown.
        /// </summary>
        public void SavePictureToFile()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "bmp文件|*.bmp|jpg文件|*.jpg|gif文件|*.gif|tiff文件|*.tiff|png文件|*.png|emf文件|*.emf|wmf文件|*.wmf|hyrj文件|*.cymevel";
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                switch (saveFileDialog.FilterIndex)
                {
                    case 1:
                        buffer_bitmap.Save(saveFileDialog.FileName, ImageFormat.Bmp);
                        break;
                    case 2:
                        buffer_bitmap.Save(saveFileDialog.FileName, ImageFormat.Jpeg);
                        break;
                    case 3:
                        buffer_bitmap.Save(saveFileDialog.FileName, ImageFormat.Gif);
                        break;
                    case 4:
                        buffer_bitmap.Save(saveFileDialog.FileName, ImageFormat.Tiff);
                        break;
                    case 5:
                        buffer_bitmap.Save(saveFileDialog.FileName, ImageFormat.Png);
                        break;
                    case 6:
                        SaveToVectorPicture(saveFileDialog);
                        break;
                    case 7:
                        SaveToVectorPicture(saveFileDialog);
                        break;
                    case 8:
                        SaveToMyselfPicture(saveFileDialog);
                        break;
                    default:
                        break;
                }
                System.Windows.Forms.MessageBox.Show("保存成功...");
            }
        }
        /// <summary>
        /// The shapes are drawn again into a metafile recording, so the file holds drawing commands
        /// instead of buffer pixels. The picture box HDC is the reference device, and the frame is
        /// the user control's size in pixels. Disposing the metafile graphics ends the recording,
        /// which is why gMeta is disposed before metaFile.
        /// </summary>
        private void SaveToVectorPicture(SaveFileDialog saveFileDialog)
        {
            RectangleF rect = new RectangleF(0, 0, this.Width, this.Height);
            Graphics g = pictureBox1.CreateGraphics();

            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias; //使绘图质量最高，即显示最平滑
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            Metafile metaFile = new Metafile(saveFileDialog.FileName, g.GetHdc(), rect, MetafileFrameUnit.Pixel);
            Graphics gMeta = Graphics.FromImage(metaFile);
            gMeta.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias; //使绘图质量最高，即显示最平滑
            gMeta.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if (OwnerShapeManager != null)
            {
                OwnerShapeManager.RepaintShapeList(gMeta);
            }
            gMeta.Save();
            gMeta.Dispose();
            metaFile.Dispose();
            g.Dispose();
        }
        private void SaveToMyselfPicture(SaveFileDialog saveFileDialog)
        {
            OwnerShapeManager.SaveToMyselfFile(saveFileDialog);
        }

        private void barButtonItem2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SetKvalueFrm kvalfm = new SetKvalueFrm(null);
            kvalfm.ShowDialog();

        }
        #region 自定义地图格式
        /// <summary>
        /// 处理保存过程中触发的事件
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">SerializationEventArgs</param>
        private void SaveToMyselfFile_SaveEvent(object sender, SerializationEventArgs e)
        {
            try
            {
                e.Formatter.Serialize(e.SerializationStream, this.OwnerShapeManager.ContainerControl[5].ShapeControl);
            }
            catch (ArgumentNullException error)
            {
                HandleSaveException(error, e);
            }
            catch (SerializationException error)
            {
                HandleSaveException(error, e);
            }
        }

        /// <summary>
        /// 处理打开文件触发的事件
        /// </summary>
        /// <param name="sender">事件对象</param>
        /// <param name="e">SerializationEventArgs</param>
        private void OpenFile_LoadEvent(object sender, SerializationEventArgs e)
        {
            try
            {
                OwnerShapeManager.ActiveContainer.ShapeControl = (ShapeControl)e.Formatter.Deserialize(e.SerializationStream);
            }
            catch (ArgumentNullException error)
            {
                HandleLoadException(error, e);
            }
            catch (SerializationException error)
            {
                HandleLoadException(error, e);
            }
        }

        /// <summary>
        /// 处理序列化保存过程中的异常
        /// </summary>
        /// <param name="ex">异常信息</param>
        /// <param name="e">SerializationEventArgs </param>
        /// <returns>是否成功捕获异常</returns>
        private bool HandleSaveException(Exception ex, SerializationEventArgs e)
        {
            MessageBox.Show(this, "保存文件失败. "
                + "文件名: " + e.FileName
                + "\n原因: " + ex.Message, Application.ProductName);
            return false;
        }

        /// <summary>
        /// 处理序列化打开过程中的异常
        /// </summary>
        /// <param name="ex">异常信息</param>
        /// <param name="e">SerializationEventArgs </param>
        private void HandleLoadException(Exception ex, SerializationEventArgs e)
        {
            MessageBox.Show(this, "打开文件失败. "
                + "文件名: " + e.FileName
                + "\n原因: " + ex.Message, Application.ProductName);
            e.Error = true;
        }
        #endregion

        private void toolStripAntiClockWise_Click_1(object sender, EventArgs e)
        {
            Rotate("L");
        }
        /// <summary>
        /// "L" rotates by minus the compass PerAngle, and any other string rotates by plus it: with
        /// a PerAngle of 15, "L" turns the drawing -15 and "R" turns it 15. Nothing happens while
        /// AllParamsSet is null.
        /// </summary>
        public void Rotate(string str)
        {
            if (OwnerShapeManager.AllParamsSet != null)
            {
                float a = OwnerShapeManager.AllParamsSet.CompassParams.PerAngle;
                if (str == "L")
                    OwnerShapeManager.Rotate(-a);
                else
                    OwnerShapeManager.Rotate(a);

                pictureBox1.Invalidate();
            }
        }
        private void toolStripClockWise_Click_1(object sender, EventArgs e)
        {
            if (OwnerShapeManager.AllParamsSet != null)
            {
                float a = OwnerShapeManager.AllParamsSet.CompassParams.PerAngle;
                OwnerShapeManager.Rotate(a);

                RedrawAll = true;
                pictureBox1.Invalidate();
            }
        }
        /// <summary>
        /// Attached to the user control in myInit. It is skipped in 3D mode, and otherwise the
        /// manager handles the wheel before the canvas repaints.
        /// </summary>
        private void My_MouseWheel(object sender, MouseEventArgs e)
        {
            if (OwnerShapeManager != null && OwnerShapeManager.IsUsing3D)
            {
                //除了主界面以外，其他都可以交下去;
                return;
            }
            if (OwnerShapeManager != null)
            {
                OwnerShapeManager.OnMouseWheel(sender, e);
                pictureBox1.Invalidate();
            }
        }
        /// <summary>
        /// The status bar is updated before the manager sees the move. There is no null check, so a
        /// manager must exist.
        /// </summary>
        private void pictureBox1_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            SetStatusStrip(e);

            OwnerShapeManager.OnMouseMove(sender, e);
        }

        private void pictureBox1_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Gives the picture box input focus before the press reaches the manager.
            pictureBox1.Focus();
            OwnerShapeManager.OnMouseDown(sender, e);
           
        }

        /// <summary>
        /// Runs after the manager has finished the gesture, so cur_select_shape already holds the
        /// result. When no shape is selected, the grid keeps its previous object.
        /// </summary>
        private void pictureBox1_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OwnerShapeManager.OnMouseUp(sender, e);

            if (OwnerShapeManager.cur_select_shape != null)
            {
                // For a shape whose ShapeType is "Well", the path is
                // Components/Component[@Name="Well"]. When a matching node exists, its Property
                // entries define the CustomProperty wrapper shown in the grid; otherwise the shape
                // object is shown as it is.
                string XmlNodePath = "Components/Component[@Name=\"" + OwnerShapeManager.cur_select_shape.ShapeType + "\"]";
                XmlNode Node = mXDoc.SelectSingleNode(XmlNodePath);
                if (Node != null)
                {
                    XmlNodeList Propertys = Node.SelectNodes("Propertys/Property");
                    CustomProperty myCustPrpt = new CustomProperty(OwnerShapeManager.cur_select_shape, Propertys);
                    this.propertyGrid1.SelectedObject = myCustPrpt;
                }
                else
                    this.propertyGrid1.SelectedObject = OwnerShapeManager.cur_select_shape;
            }
        }

        /// <summary>
        /// GlobleManager is static, so this instance reclaims the shared slots whenever they point
        /// elsewhere. Code that reads GlobleManager while drawing then sees this control's manager.
        /// With no manager, nothing is drawn over the picture box background.
        /// </summary>
        private void pictureBox1_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (GlobleManager.shape_manager != OwnerShapeManager || GlobleManager.Data_Manage != this.OwnerDataManager)
            {
                GlobleManager.shape_manager = OwnerShapeManager;
                GlobleManager.Data_Manage = this.OwnerDataManager;
                GlobleManager.TableNameToSjyidList = this.TableNameToSjyidList;
            }
            if (OwnerShapeManager != null)
            {
                OwnerShapeManager.redraw(true, this.buffer_graphics);
                e.Graphics.DrawImageUnscaled(buffer_bitmap, 0, 0);
                RedrawAll = false;
            }
        }


        private void pictureBox1_Resize(System.Object sender, System.EventArgs e)
        {
            MyResize();
        }

        /// <summary>
        /// Does nothing until a global manager exists. The first label shows the raw mouse pixel,
        /// and the second shows the same point after Logic_to_Physics. The designer adds exactly
        /// three labels, so indexes 0 to 2 are valid.
        /// </summary>
        private void SetStatusStrip(MouseEventArgs e)
        {
            if (GlobleManager.shape_manager == null)
                return;
            PointF dl = new PointF((float)e.X, (float)e.Y);
            statusStrip1.Items[0].Text = "逻辑坐标:(" + e.X.ToString() + "," + e.Y.ToString() + ")";
            GlobleManager.shape_manager.Logic_to_Physics(ref dl);
            statusStrip1.Items[1].Text = "物理坐标:(" + dl.X.ToString() + "," + dl.Y.ToString() + ")";

            // MousePosition is in screen coordinates, so the color is sampled from the screen
            // pixel under the cursor, whatever window is drawn there.
            Color cr = GlobleManager.GetScreenPointColor(System.Windows.Forms.Control.MousePosition);
            statusStrip1.Items[2].Text = string.Format("颜色值(RGB): {0}; {1}; {2}", cr.R, cr.G, cr.B);
        }

        public void setStatus(OptionStates OS, ControlStates CS)
        {
            OwnerShapeManager.OptionState = OS;
            OwnerShapeManager.ControlState = CS;
        }
        /// <summary>
        /// Tag must hold a boxed int for the cast to work. Tag 1 comes from
        /// MoveCurrentWellToCenter: the first tick deletes the shape named "CenterShape" and
        /// disables the timer, so it fires once. Any other tag does nothing and leaves the timer
        /// running.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            if (timer1.Tag != null)
            {
                switch ((int)timer1.Tag)
                {
                    case 1:
                        OwnerShapeManager.DeleteShape("CenterShape");

                        timer1.Enabled = false;
                        pictureBox1.Invalidate();

                        break;
                    case 2:
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The manager centers the well first. The timer then removes the "CenterShape" marker 1500
        /// ms later.
        /// </summary>
        public void MoveCurrentWellToCenter(string WellNo)
        {
            OwnerShapeManager.MoveCurrentWellToCenter(WellNo);
            timer1.Enabled = true;
            timer1.Interval = 1500;
            timer1.Tag = 1;
            timer1.Start();
        }
        #region 为地层倾角模块准备
        /// <summary>
        /// Resets the tool state, switches to length measuring, adds a measuring shape bound to the
        /// picture box with IsPause set, and makes that shape the current selection.
        /// ToolMenuMeasureArea below does the same for area.
        /// </summary>
        public void ToolMenuItemMeasureLength()
        {
            OwnerShapeManager.ResetControlState();

            OwnerShapeManager.ControlState = ControlStates.psMeasureLength;
            MeasureLength measureLength = new MeasureLength(pictureBox1);
            measureLength.IsPause = true;
            OwnerShapeManager.AddShape(measureLength);
            OwnerShapeManager.cur_select_shape = measureLength;
        }
        #endregion
        public void ToolMenuMeasureArea()
        {
            OwnerShapeManager.ResetControlState();

            OwnerShapeManager.ControlState = ControlStates.psMeasureArea;
            MeasureArea measureArea = new MeasureArea(pictureBox1);
            measureArea.IsPause = true;
            OwnerShapeManager.AddShape(measureArea);
            OwnerShapeManager.cur_select_shape = measureArea;
        }

        private void barButtonItem4_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OwnerShapeManager.ControlState = ControlStates.psEditCurve;
        }

        /// <summary>
        /// Skipped in 3D mode; otherwise the double-click goes to the manager when one exists.
        /// </summary>
        private void pictureBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (OwnerShapeManager != null && OwnerShapeManager.IsUsing3D)
            {
                return;
            }
            if (OwnerShapeManager != null)
            {
                OwnerShapeManager.OnMouseDoubleClick(sender, e);
            }
        }

        /// <summary>
        /// These four fields coordinate the layer list's mouse and check events. MouseDown records
        /// the item under the cursor and its check state, and turns StateCanChange off. ItemCheck
        /// then forces the item back to that recorded state, unless MouseUp has turned
        /// StateCanChange on because the click was within the left 15 pixels.
        /// </summary>
        private bool StateCanChange = false;
        private int _tmpStartIndex = -1;
        private int _tmpEndIndex = -1;
        private CheckState CurrentCheckState = CheckState.Unchecked;
        private void checkedListBoxControl1_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            if (StateCanChange == false)
            {
                PictureLaysListControl.Items[e.Index].CheckState = CurrentCheckState;
            }
            object objv = PictureLaysListControl.Items[e.Index].Value;
            string key = objv.ToString();
            // Any state other than Unchecked, including Indeterminate, makes the layer visible.
            // The key is the layer name stored in Value by CreatePictureLaysControl.
            bool boolv = (PictureLaysListControl.Items[e.Index].CheckState != CheckState.Unchecked) ? true : false;
            OwnerShapeManager.setContainerBaseVisible(key, boolv);
            pictureBox1.Invalidate();
        }

        private void checkedListBoxControl1_MouseDown(object sender, MouseEventArgs e)
        {
            PictureLaysListControl.Cursor = Cursors.SizeAll;
            this._tmpStartIndex = PictureLaysListControl.IndexFromPoint(e.Location);
            if (this._tmpStartIndex != -1)
            {
                this.CurrentCheckState = this.PictureLaysListControl.Items[_tmpStartIndex].CheckState;
            }

            StateCanChange = false;
        }

        private void checkedListBoxControl1_MouseUp(object sender, MouseEventArgs e)
        {
            PictureLaysListControl.Cursor = Cursors.Default;
            _tmpEndIndex = PictureLaysListControl.IndexFromPoint(e.Location);
            // A drag that ends on a different item moves the start item to the end index. With
            // [A,B,C,D], dragging from 0 to 2 removes A to leave [B,C,D], then inserts it at 2 to
            // give [B,C,A,D]. Releasing below the last item (index -1) appends it. The manager
            // then receives the new order.
            if (_tmpEndIndex != _tmpStartIndex && _tmpStartIndex != -1)
            {
                object obj = PictureLaysListControl.Items[_tmpStartIndex];
                PictureLaysListControl.Items.RemoveAt(_tmpStartIndex);
                if (_tmpEndIndex == -1)
                {
                    PictureLaysListControl.Items.Add(obj);
                }
                else
                    PictureLaysListControl.Items.Insert(_tmpEndIndex, obj);

                RePainPictureList();
            }
            if (e.X < 15)
            {
                StateCanChange = true;
            }
        }

        private void checkedListBoxControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            RePainParamsSet();
        }
        /// <summary>
        /// Shows the settings control registered for the selected layer name inside panel2, filling
        /// it, and hides the previous one. A layer with no registered control leaves the panel as
        /// it was.
        /// </summary>
        private void RePainParamsSet()
        {
            if (PictureLaysListControl.SelectedItem == null) return;
            string _selectItem = PictureLaysListControl.SelectedItem.ToString();
            if (ParamSetControl.ContainsKey(_selectItem))
            {
                UserControl _newControl = ParamSetControl[_selectItem];
                if (CurrentParamSetControl != _newControl)
                {
                    if (CurrentParamSetControl != null)
                        CurrentParamSetControl.Hide();
                    CurrentParamSetControl = _newControl;
                }
                CurrentParamSetControl.Parent = panel2;
                CurrentParamSetControl.Dock = DockStyle.Fill;
                CurrentParamSetControl.Visible = true;

            }
        }
        /// <summary>
        /// Sends the manager the names of checked items that have a Value, in display order, so
        /// unchecked layers are left out and the list order sets the layer order.
        /// </summary>
        private void RePainPictureList()
        {
            List<string> tmpList = new List<string>();
            for (int i = 0; i < PictureLaysListControl.Items.Count; i++)
            {
                if (PictureLaysListControl.Items[i].CheckState != CheckState.Unchecked)
                {
                    if (PictureLaysListControl.Items[i].Value != null)
                        tmpList.Add(PictureLaysListControl.Items[i].Value.ToString());
                }
            }

            OwnerShapeManager.PictureLaysList = tmpList;
            pictureBox1.Invalidate();
        }
        #region Isoline

        /// <summary>
        /// Opens the isoline settings form modally and gives it this control's manager.
        /// </summary>
        private void barButtonCreateIsoline_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            //等值线参数设置窗口
            ConfigForm.CreateIsolineConfigForm frm = new ConfigForm.CreateIsolineConfigForm(OwnerShapeManager);
            frm.ShowDialog();
        }

        private void barButtonItemAttributeSetting_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        private void barButtonIsolinesNote_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OwnerShapeManager.ResetControlState();
            OwnerShapeManager.ControlState = ControlStates.psAddIsolineNote;
        }

        #endregion

        private void toolContainer1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Finds the isoline container through the global manager and switches link-note editing on
        /// its first shape to match the check item. It returns silently when the container is not
        /// an IsolineShapeContainer, when that shape is not a ShapeIsoline, or when the sender is
        /// not a BarCheckItem.
        /// </summary>
        private void barCheckItem_EditLinkNote_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            IsolineShapeContainer tmpISO = GlobleManager.shape_manager.GetContainerByGraphicsType("等值线图") as IsolineShapeContainer;
            if (tmpISO == null)
            {
                return;
            }
            ShapeIsoline isoshape = tmpISO.ShapeControl.ShapeList[0] as ShapeIsoline;
            if (isoshape == null)
            {
                return;
            }
            BarCheckItem checkitem = sender as BarCheckItem;
            if (checkitem == null)
            {
                return;
            }
            isoshape.isolines.IsEditLinkNote = checkitem.Checked;
            this.pictureBox1.Invalidate();
        }

        /// <summary>
        /// components owns the items created with it in InitializeComponent: timer1, mainPopupMenu,
        /// barManager1 and dockManager1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private ToolContainer toolContainer1;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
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
        private DevExpress.XtraBars.BarButtonItem barButtonIsolinesNote;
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
        private DevExpress.XtraEditors.CheckedListBoxControl PictureLaysListControl;
        private DevExpress.XtraBars.BarCheckItem barCheckItem_EditLinkNote;

        /// <summary>
        /// Builds the layout. The canvas fills an auto-scrolling panel1. The tool container is
        /// docked at the top and the status strip at the bottom, and a tabbed dock container on the
        /// right holds the layer list and the property grid. The mouse, paint, resize, check-list
        /// and menu handlers are attached to their controls here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(vectShapes));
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
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.mainPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCreateIsoline = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAttributeSetting = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonIsolinesNote = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItem_EditLinkNote = new DevExpress.XtraBars.BarCheckItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.PictureLaysListControl = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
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
            ((System.ComponentModel.ISupportInitialize)(this.PictureLaysListControl)).BeginInit();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.InitialImage")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.barManager1.SetPopupContextMenu(this.pictureBox1, this.mainPopupMenu);
            this.pictureBox1.Size = new System.Drawing.Size(917, 524);
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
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
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 54);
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
            this.toolContainer1.Load += new System.EventHandler(this.toolContainer1_Load);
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
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(194, 554);
            this.propertyGrid1.TabIndex = 0;
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // mainPopupMenu
            // 
            this.mainPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem4),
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
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "编辑曲线";
            this.barButtonItem4.Id = 32;
            this.barButtonItem4.Name = "barButtonItem4";
            this.barButtonItem4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem4_ItemClick);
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
            // barButtonIsolinesNote
            // 
            this.barButtonIsolinesNote.Caption = "添加标注";
            this.barButtonIsolinesNote.Id = 13;
            this.barButtonIsolinesNote.Name = "barButtonIsolinesNote";
            this.barButtonIsolinesNote.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonIsolinesNote.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonIsolinesNote_ItemClick);
            // 
            // barCheckItem_EditLinkNote
            // 
            this.barCheckItem_EditLinkNote.Caption = "编辑标注";
            this.barCheckItem_EditLinkNote.Id = 33;
            this.barCheckItem_EditLinkNote.Name = "barCheckItem_EditLinkNote";
            this.barCheckItem_EditLinkNote.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem_EditLinkNote_CheckedChanged);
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
            this.barButtonItem4,
            this.barCheckItem_EditLinkNote});
            this.barManager1.MaxItemId = 34;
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
            this.panelContainer1.Controls.Add(this.dockPanel2);
            this.panelContainer1.Controls.Add(this.dockPanel1);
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
            this.dockPanel2.Text = "图层";
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.PictureLaysListControl);
            this.dockPanel2_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            this.dockPanel2_Container.Size = new System.Drawing.Size(194, 554);
            this.dockPanel2_Container.TabIndex = 0;
            // 
            // PictureLaysListControl
            // 
            this.PictureLaysListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PictureLaysListControl.Location = new System.Drawing.Point(0, 0);
            this.PictureLaysListControl.Name = "PictureLaysListControl";
            this.PictureLaysListControl.Size = new System.Drawing.Size(194, 554);
            this.PictureLaysListControl.TabIndex = 0;
            this.PictureLaysListControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxControl1_MouseUp);
            this.PictureLaysListControl.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxControl1_SelectedIndexChanged);
            this.PictureLaysListControl.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.checkedListBoxControl1_ItemCheck);
            this.PictureLaysListControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxControl1_MouseDown);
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
            this.dockPanel1.Text = "属性";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.propertyGrid1);
            this.dockPanel1_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(194, 554);
            this.dockPanel1_Container.TabIndex = 0;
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
            // vectShapes
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelContainer1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "vectShapes";
            this.Size = new System.Drawing.Size(1117, 605);
            this.Resize += new System.EventHandler(this.vectShapes_Resize);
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
            ((System.ComponentModel.ISupportInitialize)(this.PictureLaysListControl)).EndInit();
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
