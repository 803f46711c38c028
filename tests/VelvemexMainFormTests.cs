/*
 * Tests VelvemexMainForm, the full map control, by building it for a chosen graphics type in a
 * visible form and driving it through reflection. Private fields are read with Get, private click
 * handlers run through Call or Press, bar items fire through their non-public OnClick, and mouse
 * input goes through VectShapesHost.Raise. The sample path, STA runner and dialog helpers come
 * from VectShapesHost, and each test gets a fresh host. The collection definition here turns off
 * parallel runs for every class in the VelvemexMainForm collection, since tests share process-wide
 * state such as Application.OpenForms and Application.Idle.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace VELVEMEX.Tests
{
    /// <summary>
    /// VelvemexMainForm in a panel on an XtraTabPage, fed with example/sample.xml in the order
    /// example/Program.cs uses. Mouse and key input goes through the controls' own On* methods, so
    /// every handler hooked to them (the form's and the manager's rubber bands) sees it.
    /// </summary>
    class VelvemexMainFormHost : IDisposable
    {
        public readonly Form Form = new Form();
        public readonly VelvemexMainForm Map;
        public readonly DataSet Data = new DataSet();
        /// <summary>
        /// PopupClicks counts Velvemex_PopupMenuClick2 events; the popup test expects exactly one
        /// per clicked item.
        /// </summary>
        public int PreSaveAll, SaveAll, PopupClicks;

        /// <summary>
        /// graphicsType picks the map type; it also becomes JDMC in the selection string and
        /// decides how many wells JH lists.
        /// </summary>
        public VelvemexMainFormHost(string graphicsType)
        {
            Form.Size = new Size(1000, 700);
            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            Form.Controls.Add(tabs);
            DevExpress.XtraTab.XtraTabPage page = new DevExpress.XtraTab.XtraTabPage();
            tabs.TabPages.Add(page);
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            page.Controls.Add(panel);
            Form.Show();
            Application.DoEvents();
            Data.ReadXml(VectShapesHost.SamplePath());

            Map = new VelvemexMainForm(panel);
            Map.Dock = DockStyle.Fill;
            Map.TableNameToSjyidList = new Dictionary<string, string>();
            foreach (DataTable table in Data.Tables)
                Map.TableNameToSjyidList[table.TableName] = table.TableName;
            Map.SetParent(panel);
            Map.GraphicsType = graphicsType;
            // The two comparison types take several wells joined by '-', so "多井对比图" gives
            // JH=W1-W2-W3; every other type gets W1 alone.
            string jh = graphicsType == "多井对比图" || graphicsType == "连井栅状图" ? "W1-W2-W3" : "W1";
            Map.CurrentSelectNews = "DW=采油一厂;QC=示例区块;NY=202401;JH=" + jh + ";YHM=admin;JDMC=" + graphicsType;
            Map.setPopupMenu("<Menus><Menu Caption=\"井史查询\"><Param Name=\"功能\">井史</Param></Menu></Menus>");
            Map.WellInfo = Data;
            Map.DatasourceManagerPreSaveAll += delegate { PreSaveAll++; };
            Map.DatasourceManagerSaveAll += delegate { SaveAll++; };
            Map.Velvemex_PopupMenuClick2 += delegate { PopupClicks++; };
            Application.DoEvents();
        }

        /// <summary>
        /// Both properties read private fields on every call, so they follow any replacement the
        /// control makes.
        /// </summary>
        public ShapeManager Manager { get { return Get<ShapeManager>("OwnerShapeManager"); } }
        public PictureBox Picture { get { return Get<PictureBox>("myPicture"); } }

        public T Get<T>(string field)
        {
            return (T)typeof(VelvemexMainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Map);
        }

        public object Call(string method, params object[] args)
        {
            // GetMethod is called without parameter types, so an overloaded private method would
            // throw AmbiguousMatchException.
            return typeof(VelvemexMainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Map, args);
        }

        /// <summary> 按工具按钮（隐藏的按钮直接调它的 Click 处理函数） </summary>
        public void Press(string item, string handler)
        {
            // item names the private field holding the tool item and handler the private method;
            // the item is passed as sender, so a handler that inspects its sender sees the real
            // item.
            Call(handler, Get<ToolStripItem>(item), EventArgs.Empty);
        }

        public void BarClick(string item)
        {
            // The field may hold any bar item type, so it is read as object and its non-public
            // OnClick is found on the runtime type.
            object bar_item = Get<object>(item);
            bar_item.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar_item, null);
        }

        /// <summary>
        /// clicks, delta and button are passed straight into the event: delta ±120 is one wheel
        /// notch, and MouseButtons.None gives a plain hover.
        /// </summary>
        public void Mouse(string on, Point p, int clicks = 1, int delta = 0, MouseButtons button = MouseButtons.Left)
        {
            VectShapesHost.Raise(Picture, on, new MouseEventArgs(button, clicks, p.X, p.Y, delta));
        }

        /// <summary> 按下、移到、放开：一次拖动 </summary>
        public void Drag(Point from, Point to)
        {
            Mouse("OnMouseDown", from);
            // The extra move through the midpoint, e.g. (150,130) for (100,100) to (200,160), lets
            // rubber-band handlers see motion before the final point; integer division truncates.
            Mouse("OnMouseMove", new Point((from.X + to.X) / 2, (from.Y + to.Y) / 2));
            Mouse("OnMouseMove", to);
            Mouse("OnMouseUp", to);
        }

        /// <summary> 单击：按下、Click、放开 </summary>
        public void Click(Point p)
        {
            Mouse("OnMouseDown", p);
            Mouse("OnMouseClick", p);
            Mouse("OnMouseUp", p);
        }

        /// <summary>
        /// Mirrors the Windows sequence: one full click, then a second down, the double-click and
        /// an up, all with clicks = 2.
        /// </summary>
        public void DoubleClick(Point p)
        {
            Click(p);
            Mouse("OnMouseDown", p, 2);
            Mouse("OnMouseDoubleClick", p, 2);
            Mouse("OnMouseUp", p, 2);
        }

        /// <summary> 物理坐标（井位坐标）在图上的点 </summary>
        public Point ToScreen(float x, float y)
        {
            PointF p = new PointF(x, y);
            // Physics_to_Logic converts in place from map metres to picture pixels; the result is
            // rounded to the nearest pixel.
            Manager.Physics_to_Logic(ref p);
            return Point.Round(p);
        }

        public Point Well(string jh)
        {
            WellsDataRecord r = Manager.WellsDataArray[jh];
            return ToScreen(r.SJX, r.SJY);
        }

        public PointF ToMap(Point p)
        {
            // The implicit Point-to-PointF conversion, then the inverse transform from pixels back
            // to map coordinates.
            PointF f = p;
            Manager.Logic_to_Physics(ref f);
            return f;
        }

        public List<ShapeBase> Shapes(string layer)
        {
            return Manager.ContainerControl.GetCBbyName(layer).ShapeControl.ShapeList;
        }

        public Bitmap Paint()
        {
            // Refresh repaints synchronously and DoEvents lets queued work finish before the
            // private buffer_bitmap is returned.
            Picture.Refresh();
            Application.DoEvents();
            return Get<Bitmap>("buffer_bitmap");
        }

        /// <summary>
        /// Keeps the message loop running for ms milliseconds, sleeping 20 ms between passes, so
        /// timers and delayed redraws get to run.
        /// </summary>
        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            Form.Dispose();
        }

        public static void Run(string graphicsType, Action<VelvemexMainFormHost> test)
        {
            VectShapesHost.InSta(delegate()
            {
                using (VelvemexMainFormHost host = new VelvemexMainFormHost(graphicsType))
                    test(host);
            });
        }

        /// <summary>
        /// Samples every third pixel in both directions and counts those whose colour differs from
        /// pixel (1,1), taken as the background. A 300×300 image gives 100×100 = 10,000 samples, so
        /// the tests' threshold of 200 means about 2% ink.
        /// </summary>
        public static int InkPixels(Bitmap b)
        {
            int n = 0;
            Color back = b.GetPixel(1, 1);
            for (int x = 0; x < b.Width; x += 3)
                for (int y = 0; y < b.Height; y += 3)
                    if (b.GetPixel(x, y).ToArgb() != back.ToArgb())
                        n++;
            return n;
        }
    }

    /// <summary>
    /// Every test class in both files joins this collection, so none of them run in parallel with
    /// each other.
    /// </summary>
    [CollectionDefinition("VelvemexMainForm", DisableParallelization = true)]
    public class VelvemexMainFormCollection
    {
    }

    [Collection("VelvemexMainForm")]
    public class VelvemexMainFormMapTypeTests
    {
        /// <summary>
        /// Each row names a graphics type and the layer expected to hold its main shapes; in all
        /// rows the two are the same string.
        /// </summary>
        [Theory]
        [InlineData("井位图", "井位图")]
        [InlineData("开采现状图", "开采现状图")]
        [InlineData("开采现状图_柱状图", "开采现状图_柱状图")]
        [InlineData("井位预警图", "井位预警图")]
        [InlineData("井网图", "井网图")]
        [InlineData("等值线图", "等值线图")]
        [InlineData("多井对比图", "多井对比图")]
        [InlineData("连井栅状图", "连井栅状图")]
        public void EachMapTypeDrawsItsLayers(string graphicsType, string mainLayer)
        {
            VelvemexMainFormHost.Run(graphicsType, host =>
            {
                Assert.NotEmpty(host.Shapes(mainLayer));
                List<string> lays = host.Manager.PictureLaysList;
                // The multi-well comparison map is exempt from the title, legend, north arrow and
                // scale checks.
                if (graphicsType != "多井对比图")
                {
                    foreach (string pub in new string[] { "标题", "图例", "指北针", "比例尺" })
                        Assert.NotEmpty(host.Shapes(pub));
                }
                // 图层列表列出管理器的全部图层
                DevExpress.XtraEditors.CheckedListBoxControl list = host.Get<DevExpress.XtraEditors.CheckedListBoxControl>("PictureLaysListControl");
                // The layer list must show one item per manager layer.
                Assert.Equal(lays.Count, list.Items.Count);
                Bitmap map = host.Paint();
                Assert.True(VelvemexMainFormHost.InkPixels(map) > 200);
                // 图形批注的闭合曲线按 TCYS 填色
                if (graphicsType == "井位图" || graphicsType == "开采现状图")
                {
                    // Map point (1200,2340) is expected to lie inside the closed curve from the
                    // first 图形批注 row. TCYS holds its fill colour as an ARGB integer, compared
                    // directly with the painted pixel.
                    Point c = host.ToScreen(1200, 2340);
                    Assert.Equal(int.Parse(host.Data.Tables["图形批注"].Rows[0]["TCYS"].ToString()), map.GetPixel(c.X, c.Y).ToArgb());
                }
            });
        }
    }

    [Collection("VelvemexMainForm")]
    public class VelvemexMainFormLayerListTests
    {
        /// <summary>
        /// Point at the given x on the vertical middle of list item i; x = 5 hits the check box and
        /// x = 40 the caption.
        /// </summary>
        static Point Item(DevExpress.XtraEditors.CheckedListBoxControl list, int i, int x)
        {
            Rectangle r = list.GetItemRectangle(i);
            return new Point(x, r.Top + r.Height / 2);
        }

        [Fact]
        public void DragReordersCheckHidesAndPanelRedraws()
        {
            VelvemexMainFormHost.Run("开采现状图", host =>
            {
                DevExpress.XtraEditors.CheckedListBoxControl list = host.Get<DevExpress.XtraEditors.CheckedListBoxControl>("PictureLaysListControl");
                // 拖动：第 0 项放到第 2 项上
                string first = list.Items[0].Value.ToString();
                // Down on item 0 and up on item 2, with no moves in between, must move the layer
                // to index 2 both in the list and in PictureLaysList.
                VectShapesHost.Raise(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 40, Item(list, 0, 40).Y, 0));
                VectShapesHost.Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 40, Item(list, 2, 40).Y, 0));
                Assert.Equal(first, list.Items[2].Value.ToString());
                Assert.Equal(2, host.Manager.PictureLaysList.IndexOf(first));

                // 在勾选框上单击：图层不再画出
                int cake = list.Items.Count - 1;
                // Searches from the bottom for the 开采现状图 item; if it were missing, the index would
                // run below zero and throw.
                while (list.Items[cake].Value.ToString() != "开采现状图")
                    cake--;
                Point box = Item(list, cake, 5);
                VectShapesHost.Raise(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, box.X, box.Y, 0));
                VectShapesHost.Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, box.X, box.Y, 0));
                Assert.Equal(CheckState.Unchecked, list.Items[cake].CheckState);
                Assert.False(host.Manager.ContainerControl.GetCBbyName("开采现状图").IsVisible);

                // 选中图层显示其参数面板；面板上的改动重建该图层
                VectShapesHost.Raise(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, box.X, box.Y, 0));
                VectShapesHost.Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, box.X, box.Y, 0));
                // Selecting the row puts a SetCakeParamsForm in panel2, and the same instance must
                // be the control's CurrentParamSetControl.
                list.SelectedIndex = cake;
                Panel panel2 = host.Get<Panel>("panel2");
                SetCakeParamsForm form = panel2.Controls.OfType<SetCakeParamsForm>().Single();
                Assert.Same(form, host.Get<UserControl>("CurrentParamSetControl"));
                int pies = host.Shapes("开采现状图").Count;
                ComboBox showType = form.Controls.OfType<ComboBox>().Single();
                // Choosing display type 2 in the form's only combo box writes ShowType = 2 into
                // the manager's cake parameters and rebuilds the layer with more shapes.
                showType.SelectedIndex = 2;
                Assert.Equal(2, host.Manager.AllParamsSet.CakeSetParams.ShowType);
                Assert.True(host.Shapes("开采现状图").Count > pies, "pies " + pies + " -> " + host.Shapes("开采现状图").Count);
                Assert.True(host.Manager.ContainerControl.GetCBbyName("开采现状图").IsVisible, "shown again");
            });
        }
    }

    [Collection("VelvemexMainForm")]
    public class VelvemexMainFormViewTests
    {
        [Fact]
        public void WheelClickZoomRegionZoomAndRotationChangeTheView()
        {
            VelvemexMainFormHost.Run("井位图", host =>
            {
                Viewport view = host.Manager.viewport;
                // The tests treat a smaller GetShapeScale value as a closer view: one wheel notch
                // down (-120) and blow-up lower it, reduce raises it.
                int scale = view.GetShapeScale();
                int paints = 0;
                host.Picture.Paint += delegate { paints++; };
                host.Mouse("OnMouseWheel", new Point(300, 300), 0, -120);
                Assert.True(view.GetShapeScale() < scale);
                // 滚轮一转即按新比例重画
                VelvemexMainFormHost.Pump(100);
                Assert.True(paints > 0);
                host.Mouse("OnMouseWheel", new Point(300, 300), 0, 120);
                // One notch back up (+120) must restore exactly the starting scale.
                Assert.Equal(scale, view.GetShapeScale());

                // 放大：点击处移到中心并放大
                host.Press("toolStripBlowUp", "toolStripBlowUp_Click");
                Point w2 = host.Well("W2");
                host.Click(w2);
                Assert.True(view.GetShapeScale() < scale);
                Point centre = new Point(host.Picture.Width / 2, host.Picture.Height / 2);
                Point moved = host.Well("W2");
                Assert.InRange(moved.X, centre.X - 30, centre.X + 30);
                int blown = view.GetShapeScale();
                host.Press("toolStripReduce", "toolStripReduce_Click");
                host.Click(centre);
                Assert.True(view.GetShapeScale() > blown);

                // 区域放大：拖出的矩形充满视图
                host.Press("toolStripAreaBlowUp", "toolStripAreaBlowUp_Click");
                Point a = host.Well("W1"), b = host.Well("W4");
                // The box runs from W1 to W4 with a 5 px margin, using W1's x and y for one corner
                // and W4's for the other, and must zoom in further than the last blow-up.
                host.Drag(new Point(a.X - 5, b.Y - 5), new Point(b.X + 5, a.Y + 5));
                Assert.True(view.GetShapeScale() < blown);

                // 逆时针、顺时针各转一个步长
                host.Press("toolStripAntiClockWise", "toolStripAntiClockWise_Click");
                // One rotation step is 15°: anticlockwise gives -15π/180 ≈ -0.2618 rad, and
                // clockwise returns to 0, both compared to 6 decimals.
                Assert.Equal(-15 * Math.PI / 180, view.RotateRadian, 6);
                host.Press("toolStripClockWise", "toolStripClockWise_Click");
                Assert.Equal(0, view.RotateRadian, 6);
            });
        }
    }

    [Collection("VelvemexMainForm")]
    public class VelvemexMainFormShapeTests
    {
        [Fact]
        public void SelectDragTooltipAndDeleteRaiseSaveEvents()
        {
            VelvemexMainFormHost.Run("井网图", host =>
            {
                // 拖动指北针
                ShapeBase compass = host.Shapes("指北针")[0];
                // The north arrow's control point is rounded to a pixel and dragged 100 px left
                // and 60 px down; its X must move by exactly 100 at zero decimals.
                Point c = Point.Round(compass.ControlPoint);
                host.Drag(c, new Point(c.X - 100, c.Y + 60));
                Assert.Equal(c.X - 100, compass.ControlPoint.X, 0);

                // 鼠标停在井上显示其备注，离开图形即隐藏
                host.Mouse("OnMouseMove", host.Well("W5"), 0, 0, MouseButtons.None);
                Form hint = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "HintWindow");
                Assert.True(hint.Visible);
                Assert.Contains("W5", hint.Controls[0].Text);
                host.Mouse("OnMouseMove", new Point(3, 300), 0, 0, MouseButtons.None);
                Assert.False(hint.Visible);

                // 双击井：井信息提示
                host.DoubleClick(host.Well("W6"));
                // Double-clicking a well fills the manager's private m_Tooltip; its title must be
                // the well name.
                ToolTip tip = (ToolTip)typeof(ShapeManager).GetField("m_Tooltip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.Manager);
                Assert.Equal("W6", tip.ToolTipTitle);

                // 选中一条井网线，弹出菜单“删除图形”删除并通知宿主保存
                ShapeBase line = host.Shapes("井网图")[0];
                // The selection is set directly instead of clicked, and the popup's delete item
                // must raise SaveAll once.
                host.Manager.cur_select_shape = line;
                host.BarClick("barButtonDelete");
                Assert.Equal(1, host.SaveAll);

                // Delete 键删除所选图形，先通知 PreSaveAll
                ShapeBase next = host.Shapes("井网图")[0];
                host.Manager.cur_select_shape = next;
                int lines = host.Shapes("井网图").Count;
                Message msg = new Message();
                Keys key = Keys.Delete;
                // ProcessCmdKey is called with an empty Message and the Delete key, as the form
                // would be for a key press; it must raise PreSaveAll once.
                typeof(VelvemexMainForm).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(host.Map, new object[] { msg, key });
                Assert.Equal(1, host.PreSaveAll);
            });
        }
    }

    [Collection("VelvemexMainForm")]
    public class VelvemexMainFormDrawTests
    {
        [Fact]
        public void WellNetLineJoinsTwoWellsAndSaveAppendsTheLink()
        {
            VelvemexMainFormHost.Run("井网图", host =>
            {
                // 从 W8 画线到 W6：按下只开始橡皮筋，W8 不被拖走
                ShapeBase w8 = host.Shapes("井位图").Find(s => s.ShapeName == "W8");
                // Control point remembered before the line tool drags from W8 to W6; afterwards it
                // must be unchanged.
                PointF at = w8.ControlPoint;
                host.Press("ToolStripMenuLine", "ToolStripMenuLine_Click");
                host.Drag(host.Well("W8"), host.Well("W6"));
                Assert.Equal(at, w8.ControlPoint);
                // Saving writes W8's connected wells into its LTJH column as a comma list: the
                // existing W7 plus the new W6.
                host.Press("toolStripButton8", "toolStripButton8_Click");
                DataRow row = host.Data.Tables["井网图"].Select("JH='W8'")[0];
                Assert.Equal("W7,W6", row["LTJH"]);
                // 再存一次，已有的连通井不重复
                host.Press("toolStripButton8", "toolStripButton8_Click");
                Assert.Equal("W7,W6", row["LTJH"]);
            });
        }

        [Fact]
        public void LineRectanglePolygonAndTextAreAdded()
        {
            VelvemexMainFormHost.Run("井位图", host =>
            {
                // Each tool must add exactly one shape of its own type to the active container's
                // list.
                List<ShapeBase> own = host.Manager.ActiveContainer.ShapeControl.ShapeList;
                host.Press("ToolStripMenuLine", "ToolStripMenuLine_Click");
                host.Drag(new Point(100, 100), new Point(200, 160));
                Assert.Single(own.OfType<ShapeLine>());

                host.Press("ToolStripMenuRect", "ToolStripMenuRect_Click");
                host.Drag(new Point(300, 100), new Point(380, 160));
                Assert.Single(own.OfType<ShapeRectangle>());

                // Two clicks and a double-click at the third point make a triangle.
                host.Press("ToolStripMenuPoly", "ToolStripMenuPoly_Click");
                host.Click(new Point(100, 300));
                host.Click(new Point(200, 300));
                host.DoubleClick(new Point(150, 380));
                Assert.Single(own.OfType<ShapeCurve_new>());

                // Dragging with the text tool opens TextInputBorderForm; the text is typed into
                // its only TextBox and confirmed with 确定.
                host.Press("ToolStripMenuText", "ToolStripMenuText_Click");
                VectShapesHost.WithForm("TextInputBorderForm",
                    () => host.Drag(new Point(400, 300), new Point(480, 340)),
                    dlg =>
                    {
                        dlg.Controls.OfType<TextBox>().Single().Text = "注水见效";
                        dlg.Controls.OfType<Button>().Single(b => b.Text == "确定").PerformClick();
                    });
                DataRow row = host.Data.Tables["文字批注"].Rows.Cast<DataRow>().Last();
                Assert.Equal("注水见效", row["PZ"]);
                // The note row stores its position in ZB as "x,y" in map coordinates; the drag box
                // (400,300)-(480,340) has centre (440,320), and X is compared to 0 decimals.
                PointF at = host.ToMap(new Point(440, 320));
                string[] xy = row["ZB"].ToString().Split(',');
                Assert.Equal(at.X, float.Parse(xy[0]), 0);
                Assert.Contains(host.Shapes("文字批注"), s => s.ShapeName == "注水见效");
            });
        }
    }

    [Collection("VelvemexMainForm")]
    public class VelvemexMainFormWellBoxTests
    {
        [Fact]
        public void EnterInWellBoxCentresAndMarksTheWell()
        {
            VelvemexMainFormHost.Run("井位图", host =>
            {
                ToolStripComboBox box = host.Get<ToolStripComboBox>("toolStripWell");
                box.Text = "W8";
                // Enter (char 13) goes through the combo box's private KeyPress handler; the well
                // must be centred within 2 px and marked with CenterShape.
                host.Call("toolStripWell_KeyPress", box, new KeyPressEventArgs((char)13));
                Point w8 = host.Well("W8");
                Assert.InRange(w8.X, host.Picture.Width / 2 - 2, host.Picture.Width / 2 + 2);
                Assert.NotNull(host.Manager.ActiveContainer.ShapeControl.ShapeList.Find(s => s.ShapeName == "CenterShape"));
                // The marker must be gone after about 1.8 s of pumped messages.
                VelvemexMainFormHost.Pump(1800);
                Assert.Null(host.Manager.ActiveContainer.ShapeControl.ShapeList.Find(s => s.ShapeName == "CenterShape"));

                // 换图种再换一份井位数据后，下拉列表列的是新数据的井
                DataSet renamed = host.Data.Copy();
                renamed.Tables["井位图"].Select("井号='W8'")[0]["井号"] = "W9";
                host.Map.GraphicsType = "井网图";
                host.Map.WellInfo = renamed;
                box.DroppedDown = true;
                box.DroppedDown = false;
                Assert.Contains("W9", box.Items.Cast<string>());
                Assert.DoesNotContain("W8", box.Items.Cast<string>());
            });
        }
    }

    [Collection("VelvemexMainForm")]
    public class VelvemexMainFormSaveTests
    {
        [Fact]
        public void SaveDataWritesDrawnShapesAndRaisesEvents()
        {
            VelvemexMainFormHost.Run("井位图", host =>
            {
                // Rows counted first; saving one new polygon must add one 图形批注 row and raise each
                // save event once.
                int rows = host.Data.Tables["图形批注"].Rows.Count;
                host.Press("ToolStripMenuPoly", "ToolStripMenuPoly_Click");
                host.Click(new Point(100, 300));
                host.Click(new Point(200, 300));
                host.DoubleClick(new Point(150, 380));
                host.Press("toolStripButton8", "toolStripButton8_Click");
                Assert.Equal(1, host.PreSaveAll);
                Assert.Equal(1, host.SaveAll);
                Assert.Equal(rows + 1, host.Data.Tables["图形批注"].Rows.Count);
            });
        }

        [Fact]
        public void SaveAsHyrjAndOpenItAgain()
        {
            VelvemexMainFormHost.Run("井位图", host =>
            {
                // Unique temporary directory, removed with its contents at the end.
                string dir = Path.Combine(Path.GetTempPath(), "velvemex-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                // Painted first so the saved picture has content to write.
                host.Paint();
                // 保存图片的作业图格式（emf/wmf 需要 libgdiplus 不支持的 Metafile 录制）
                foreach (string format in new string[] { "hyrj" })
                {
                    // The dialog is never shown; it only carries FileName into the private save
                    // method, which picks SaveToMyselfPicture for hyrj and SaveToVectorPicture for
                    // any other format.
                    SaveFileDialog dlg = new SaveFileDialog();
                    dlg.FileName = Path.Combine(dir, "map." + format);
                    host.Call(format == "hyrj" ? "SaveToMyselfPicture" : "SaveToVectorPicture", dlg);
                    Assert.True(new FileInfo(dlg.FileName).Length > 0, format);
                }
                // The active layer is cleared so OpenFile has something to restore; it must return
                // true.
                host.Manager.ActiveContainer.ShapeControl.ShapeList.Clear();
                Assert.True(host.Manager.OpenFile(Path.Combine(dir, "map.hyrj")));
                // A file holding a NotAShape in place of shapes; opening it must not rebuild that
                // object.
                NotAShape.WriteTo(Path.Combine(dir, "other.hyrj"));
                ShapeFrameworkHost.CloseMessageBoxes(() => host.Manager.OpenFile(Path.Combine(dir, "other.hyrj")));
                Assert.False(NotAShape.Made);
                Directory.Delete(dir, true);
            });
        }
    }

    [Collection("VelvemexMainForm")]
    public class VelvemexMainFormMeasureTests
    {
        [Fact]
        public void MeasureLengthShowsTheLengthOfTheClickedPath()
        {
            VelvemexMainFormHost.Run("井位图", host =>
            {
                host.Press("ToolMenuItemMeasureLength", "ToolMenuItemMeasureLength_Click");
                // Choosing the tool makes a MeasureLength the current shape; the clicks at W1 and
                // W3 then add its points.
                ShapeBase length = host.Manager.cur_select_shape;
                Point w1 = host.Well("W1"), w3 = host.Well("W3");
                host.Click(w1);
                host.Click(w3);
                // A move and a repaint update the private m_Length text, a number followed by 米;
                // the range 395–405 allows for pixel rounding.
                host.Mouse("OnMouseMove", w3, 0);
                host.Paint();
                // W1 与 W3 相距 400 米（点击取整到像素）
                string text = (string)typeof(MeasureLength).GetField("m_Length", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(length);
                Assert.EndsWith("米", text);
                Assert.InRange(double.Parse(text.TrimEnd('米')), 395, 405);
            });
        }

        [Fact]
        public void MeasureAreaShowsTheAreaOfTheClickedPolygon()
        {
            VelvemexMainFormHost.Run("井位图", host =>
            {
                host.Press("ToolMenuMeasureArea", "ToolMenuMeasureArea_Click");
                // Clicks at the four corners, then a move and a repaint fill the private m_Area
                // text, a number followed by ㎡; 39,000–41,000 allows for rounding.
                ShapeBase area = host.Manager.cur_select_shape;
                // 边长 200 米的正方形，面积 40000 平方米（点击取整到像素）
                Point a = host.ToScreen(1000, 2000), b = host.ToScreen(1200, 2000), c = host.ToScreen(1200, 2200), d = host.ToScreen(1000, 2200);
                host.Click(a);
                host.Click(b);
                host.Click(c);
                host.Click(d);
                host.Mouse("OnMouseMove", d, 0);
                host.Paint();
                string text = (string)typeof(MeasureArea).GetField("m_Area", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(area);
                Assert.EndsWith("㎡", text);
                Assert.InRange(double.Parse(text.TrimEnd('㎡')), 39000, 41000);
            });
        }
    }

    [Collection("VelvemexMainForm")]
    public class VelvemexMainFormPopupTests
    {
        [Fact]
        public void HostItemCarriesTheSelectedWell()
        {
            VelvemexMainFormHost.Run("井位图", host =>
            {
                // Clicking W5 selects it. The 井史查询 item built from setPopupMenu's XML must raise
                // one popup click event and leave CurrentSelectNews holding both 井史 and W5.
                host.Click(host.Well("W5"));
                DevExpress.XtraBars.PopupMenu menu = host.Get<DevExpress.XtraBars.PopupMenu>("mainPopupMenu");
                DevExpress.XtraBars.BarItem item = menu.LinksPersistInfo.Select(l => l.Item).Single(i => i.Caption == "井史查询");
                item.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, null);
                Assert.Equal(1, host.PopupClicks);
                ParamParse.ParamAnalytic param = new ParamParse.ParamAnalytic(host.Map.CurrentSelectNews);
                Assert.Contains("井史", host.Map.CurrentSelectNews);
                Assert.Contains("W5", host.Map.CurrentSelectNews);
            });
        }

        [Fact]
        public void ContourMapEditCurveNoteAndIsolineDialog()
        {
            VelvemexMainFormHost.Run("等值线图", host =>
            {
                // This bar item switches the manager into curve-editing state.
                host.BarClick("barButtonItem1");
                Assert.Equal(ControlStates.psEditCurve, host.Manager.ControlState);

                // 在等值线网格外右键，弹出菜单里点 增加标注
                Point outside = host.ToScreen(850, 2200);
                host.Mouse("OnMouseDown", outside, button: MouseButtons.Right);
                host.Mouse("OnMouseUp", outside, button: MouseButtons.Right);
                ContextMenuStrip strip = (ContextMenuStrip)typeof(DevExpress.XtraBars.PopupMenu).GetField("strip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.Get<object>("mainPopupMenu"));
                strip.Items.OfType<ToolStripItem>().Single(i => i.Text == "增加标注").PerformClick();
                strip.Close();

                ShapeIsoline isoline = (ShapeIsoline)host.Shapes("等值线图")[0];
                // Counts labels by reading the private isoline_hashtable and adding up the notes
                // collection of every line in it.
                Func<int> notes = () =>
                {
                    System.Collections.IDictionary lines = (System.Collections.IDictionary)typeof(ContourMap.Isolines).GetField("isoline_hashtable", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(isoline.isolines);
                    int n = 0;
                    foreach (object line in lines.Values)
                        n += ((System.Collections.ICollection)line.GetType().GetField("notes", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(line)).Count;
                    return n;
                };
                int before = notes();
                // 按在网格上、离井远处，拉线横过等值线
                host.Drag(host.ToScreen(950, 2120), host.ToScreen(1340, 2120));
                Assert.True(notes() > before);

                host.BarClick("barCheckItem_EditLinkNote");
                Assert.True(isoline.isolines.IsEditLinkNote);

                // 创建等值线图：确定按所选文件重画本图的等值线
                VectShapesHost.WithForm("CreateIsolineConfigForm",
                    () => host.BarClick("barButtonCreateIsoline"),
                    dlg =>
                    {
                        // The three sample text files sit next to sample.xml; they are loaded into
                        // the dialog's private grids before 确定 is clicked.
                        string dir = Path.GetDirectoryName(VectShapesHost.SamplePath());
                        Func<string, DataGridView> grid = name => (DataGridView)dlg.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
                        grid("dataGridView_SourceData").DataSource = ContourMap.SamplingData.Load(Path.Combine(dir, "等值线采样.txt"));
                        grid("dataGridView_Fault").DataSource = ContourMap.FaultLines.Load(Path.Combine(dir, "等值线断层.txt"));
                        grid("dataGridView_Boundary").DataSource = ContourMap.Boundary.Load(Path.Combine(dir, "等值线边界.txt"));
                        dlg.Controls.OfType<Button>().Single(b => b.Text == "确定").PerformClick();
                    });
                // The first sampling row's X must equal the first X in the loaded sampling file,
                // and more than one contour level must exist.
                Assert.Equal(584500.0, Convert.ToDouble(isoline.isolines.SamplingDataTable.Rows[0]["X"]));
                Assert.True(isoline.isolines.levels.Count > 1);
            });
        }
    }

    [Collection("VelvemexMainForm")]
    public class VelvemexMainFormRuleTests
    {
        [Fact]
        public void CurrentSelectNewsParsesPairsAndRejectsARepeatedKey()
        {
            VelvemexMainFormHost.Run("井位图", host =>
            {
                // The string mixes good pairs with a bare token, bad, and a value holding a second
                // '=', JH=W1=W2. DW must still be read, JH must come out empty, and CAPTION must
                // join DW, QC, NY and the graphics type.
                host.Map.CurrentSelectNews = "DW=一厂;QC=北区;NY=2024;bad;JH=W1=W2;YHM=u";
                SelectNews news = host.Manager.CurrentSelectNews;
                Assert.Equal("一厂", news.DW);
                Assert.Equal("", news.JH);
                Assert.Equal("一厂北区2024井位图", news.CAPTION);
                // Giving the same key twice must throw ArgumentException.
                Assert.Throws<ArgumentException>(() => host.Map.CurrentSelectNews = "DW=a;DW=b");
            });
        }

        [Fact]
        public void ParamAnalyticRoundTripsNamesAndEscapedValues()
        {
            // Writing 井号 twice keeps only the last value, W2. A value that is itself XML must come
            // back unchanged, so the reparsed text equals the original.
            ParamParse.ParamAnalytic p = new ParamParse.ParamAnalytic();
            p.WriteParamText("井号", "W1");
            p.WriteParamText("TriggerParam", "<ParamInfos><Param Name=\"单位\">一厂</Param></ParamInfos>");
            p.WriteParamText("井号", "W2");
            ParamParse.ParamAnalytic q = new ParamParse.ParamAnalytic(p.GetParamXMLStr());
            Assert.Equal(p.GetParamXMLStr(), q.GetParamXMLStr());
            Assert.Contains(">W2<", q.GetParamXMLStr());
            Assert.DoesNotContain(">W1<", q.GetParamXMLStr());
        }

        [Fact]
        public void InnerPopupMenuBuildsOneItemPerMenuWithItsParams()
        {
            // A bare bar manager and popup menu, no form needed; addMenus must create one item per
            // Menu element, in document order.
            DevExpress.XtraBars.BarManager manager = new DevExpress.XtraBars.BarManager(new System.ComponentModel.Container());
            DevExpress.XtraBars.PopupMenu menu = new DevExpress.XtraBars.PopupMenu(new System.ComponentModel.Container());
            menu.Manager = manager;
            PopupMenu.InnerPopupMenu inner = new PopupMenu.InnerPopupMenu();
            string param = null;
            inner.BarItemClick += (s, e) => param = e.EventParam;
            inner.addMenus(menu, "<Menus><Menu Caption=\"井史\"><Param Name=\"功能\">A</Param></Menu><Menu Caption=\"曲线\"><Param Name=\"功能\">B</Param></Menu></Menus>");
            Assert.Equal(new[] { "井史", "曲线" }, menu.LinksPersistInfo.Select(l => l.Item.Caption).ToArray());
            DevExpress.XtraBars.BarItem item = menu.LinksPersistInfo[1].Item;
            item.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, null);
            // Clicking the second item passes its parameters as XML. Removing the 功能 Param tags
            // must leave just B, so the XML holds nothing but that one parameter.
            Assert.Equal("B", new ParamParse.ParamAnalytic(param).GetParamXMLStr().Replace("<Param Name=\"功能\">", "").Replace("</Param>", ""));
        }
    }
}
