/*
 * Drives the shape framework end to end through a real MainForm hosted in a shown form and loaded
 * with the sample dataset. ShapeFrameworkHost builds that setup and offers helpers that convert
 * map coordinates to canvas pixels, raise mouse events, click toolbar and popup items, and dismiss
 * modal dialogs, mostly through reflection on the controls' own handlers. Each test creates its
 * host in a using block so that Dispose closes the form and deletes the per-host temporary folder.
 * All test classes share one collection, so they never run in parallel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VELVEMEX.ShapeFramework;
using Xunit;
using Point = Utilities.Geometry.Point;

namespace VELVEMEX.Tests
{
    using ShapeManager = VELVEMEX.ShapeFramework.ShapeManager;

    /// <summary>
    /// ShapeFramework.MainForm created and fed as example/Program.cs does (CreateShapeFrameworkMainForm),
    /// with the sample example/shapeframework.xml; user actions go through the control's own handlers.
    /// </summary>
    internal class ShapeFrameworkHost : IDisposable
    {
        /// <summary>
        /// Top-level window holding the tab page; disposing it in Dispose also disposes the tab
        /// page added to it.
        /// </summary>
        public readonly Form Form = new Form();
        /// <summary>
        /// The control under test; it is created after Form.Show, so it starts inside an already
        /// visible window.
        /// </summary>
        public readonly MainForm Map;
        /// <summary>
        /// Filled from the sample XML and then passed to the optional edit callback, so a test can
        /// change tables before the map ever sees them.
        /// </summary>
        public readonly DataSet Data = new DataSet();
        /// <summary>
        /// Temporary root for the Parameter and image folders. Passing one host's Dir to a second
        /// host lets the second read what the first wrote.
        /// </summary>
        public readonly string Dir;

        /// <summary>
        /// Data is edited first and assigned to Map last, after the table-name map, selector info,
        /// work place and popup menu are in place. Application.DoEvents at the end runs queued
        /// window messages before the test starts interacting.
        /// </summary>
        public ShapeFrameworkHost(Action<DataSet> edit = null, string dir = null)
        {
            // The "N" format gives 32 hex digits without dashes, so each host gets its own folder
            // unless a dir is passed in.
            Dir = dir ?? Path.Combine(Path.GetTempPath(), "sf" + Guid.NewGuid().ToString("N"));
            Data.ReadXml(Example("shapeframework.xml"));
            if (edit != null)
                edit(Data);
            Form.Size = new Size(1200, 800);
            DevExpress.XtraTab.XtraTabPage page = new DevExpress.XtraTab.XtraTabPage();
            page.Dock = DockStyle.Fill;
            Form.Controls.Add(page);
            Form.Show();
            Map = new MainForm(page);
            Map.Dock = DockStyle.Fill;
            Map.SjyidToTableNameList = new Dictionary<string, string>();
            // Every table name maps to itself.
            foreach (DataTable table in Data.Tables)
                Map.SjyidToTableNameList[table.TableName] = table.TableName;
            Map.CurrentSelectorInfoXML = "DW=采油一厂;QK=样例区块;CW=萨一组;NY=2024年;JH=J1;YHM=admin;JDMC=油层有效厚度等值线";
            // A trailing separator is appended, so the stored path ends in a directory separator.
            Map.selector_info.Parameter = Path.Combine(Dir, "Parameter") + Path.DirectorySeparatorChar;
            Map.selector_info.Image = Path.Combine(Dir, "image") + Path.DirectorySeparatorChar;
            Map.CreateWorkPlace();
            Map.setPopupMenu("<Menus><Menu Caption=\"井史查询\"><Param Name=\"功能\">井史</Param></Menu></Menus>");
            Map.DataSet = Data;
            Application.DoEvents();
        }

        /// <summary>example/ 下的样例文件</summary>
        public static string Example(string name)
        {
            // Walks up from the base directory until an example folder holding the file is found.
            // If no ancestor has the file, Parent becomes null at the root and the loop throws.
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "example", name)))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "example", name);
        }

        public ShapeManager SM { get { return Map.manager.ShapeManager; } }

        public ShapeLayer Layer(string name) { return SM.GetShapeLayerByName(name); }

        /// <summary>屏幕坐标（画布像素）</summary>
        public System.Drawing.Point Screen(double x, double y)
        {
            Point p = new Point(x, y);
            SM.Viewport.TransformMatrix.Physics_to_Logic(p);
            return new System.Drawing.Point((int)Math.Round(p.X), (int)Math.Round(p.Y));
        }

        /// <summary>
        /// Uses the shape's first point, which for a well is its position.
        /// </summary>
        public System.Drawing.Point Screen(Shape well) { return Screen(well[0].X, well[0].Y); }

        /// <summary>
        /// Invokes Control.OnMouseDown, OnMouseMove and similar methods directly on the PictureBox,
        /// so MainForm's own handlers run as if the user had acted. The button is always Left; pass
        /// clicks 2 for a double click.
        /// </summary>
        public void Mouse(string what, System.Drawing.Point p, int clicks = 1, int delta = 0)
        {
            MethodInfo m = typeof(Control).GetMethod("On" + what, BindingFlags.NonPublic | BindingFlags.Instance);
            m.Invoke(Map.PictureBox, new object[] { new MouseEventArgs(MouseButtons.Left, clicks, p.X, p.Y, delta) });
        }

        /// <summary>
        /// The pointer moves to the start before pressing, then passes through the midpoint before
        /// the end. For example, (300,200) to (350,240) passes (325,220), using integer division.
        /// </summary>
        public void Drag(System.Drawing.Point from, System.Drawing.Point to)
        {
            Mouse("MouseMove", from);
            Mouse("MouseDown", from);
            Mouse("MouseMove", new System.Drawing.Point((from.X + to.X) / 2, (from.Y + to.Y) / 2));
            Mouse("MouseMove", to);
            Mouse("MouseUp", to);
        }

        public void Tool(string button)
        {
            // Only the first ToolStrip in ToolContainer is searched; the item is looked up by its
            // Name key, and PerformClick raises its Click event.
            ToolStrip strip = Map.ToolContainer.Controls.OfType<ToolStrip>().First();
            strip.Items[button].PerformClick();
        }

        public void Popup(string item)
        {
            // Reads the private field of that name from MainForm and calls the item's non-public
            // OnClick with no arguments.
            object bar_item = typeof(MainForm).GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Map);
            bar_item.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar_item, null);
        }

        public Well Well(string name)
        {
            // First throws if the layer has no well with that name.
            return Layer("井位图").OfType<Well>().First(w => w.Name == name);
        }

        /// <summary>关掉随后弹出的消息框，返回它们的文字（mono 的消息框把文字放在 msgbox_text 里）</summary>
        public static List<string> CloseMessageBoxes(Action action)
        {
            // The forms already read are remembered, so one box still open on a later tick is not
            // reported twice.
            List<Form> closed = new List<Form>();
            List<string> texts = new List<string>();
            // This is the WinForms Timer, which ticks on the UI thread whenever messages are
            // pumped. That includes the loop of a modal box shown by the action, so the box is
            // closed while the action is still blocked in it.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // OpenForms is copied with ToList first, because closing a form changes that
                // collection during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().Name == "MessageBoxForm" && !closed.Contains(f))
                    {
                        closed.Add(f);
                        texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        f.Close();
                    }
                }
            };
            timer.Start();
            action();
            // Boxes that appear after the action returns are not handled.
            timer.Stop();
            return texts;
        }

        public void Dispose()
        {
            Form.Dispose();
            // Recursive delete removes the Parameter and image folders the map may have created.
            if (Directory.Exists(Dir))
                Directory.Delete(Dir, true);
        }
    }

    // WinForms under mono wants one test at a time.
    [CollectionDefinition("ShapeFramework", DisableParallelization = true)]
    public class ShapeFrameworkCollection
    {
    }

    [Collection("ShapeFramework")]
    public class ShapeFrameworkDataLayerTests
    {
        [Fact]
        public void EveryTableBecomesItsLayerAndTheMapDraws()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                // These counts and types come from the sample shapeframework.xml.
                Assert.Equal(12, host.Layer("井位图").OfType<Well>().Count());
                Assert.Equal(9, host.Layer("开采现状图").Count);
                Assert.Equal(2, host.Layer("井位图标").Count);
                Assert.Equal(2, host.Layer("井网图").Count);
                Assert.Equal(2, host.Layer("文字批注").Count);
                Assert.Single(host.Layer("图形批注"));
                Assert.IsType<Fault>(host.Layer("断层线")[0]);
                Assert.IsType<Boundary>(host.Layer("边界线")[0]);
                Assert.IsType<BackGroundImage>(host.Layer("图片批注")[0]);
                Assert.IsType<Contourmap>(host.Layer("等值线图")[0]);
                Assert.IsType<Level>(host.Layer("等值线图")[1]);
                Assert.IsType<Caption>(host.Layer("公共层")[0]);

                // The contour map fills between the wells: a pixel between J6 and J7 is coloured.
                host.SM.Draw(host.Map.BufferGraphics);
                // The bitmap has the picture box's size, so the pixel coordinates from Screen
                // index it directly.
                Bitmap bmp = new Bitmap(host.Map.PictureBox.Width, host.Map.PictureBox.Height);
                using (Graphics g = Graphics.FromImage(bmp))
                    host.SM.Draw(g);
                // These map coordinates are the point between J6 and J7 named in the comment
                // above.
                System.Drawing.Point p = host.Screen(587000, 5485700);
                Color c = bmp.GetPixel(p.X, p.Y);
                Assert.NotEqual(Color.White.ToArgb(), c.ToArgb());
            }
        }

        [Theory]
        [InlineData("井位图", "JB")]
        [InlineData("开采现状图", "Z1")]
        [InlineData("井位图标", "TBM")]
        [InlineData("井网图", "DD")]
        [InlineData("文字批注", "JD")]
        [InlineData("图形批注", "XID")]
        [InlineData("断层线", "断层点")]
        [InlineData("边界线", "bjd")]
        [InlineData("背景图", "TPMC")]
        [InlineData("等值线图", "Z")]
        public void TableMissingARequiredFieldIsReportedAndGivesNoLayer(string table, string column)
        {
            // The host is built inside the lambda because its constructor shows the missing-field
            // message box. The captured variable carries the host out to the using block.
            ShapeFrameworkHost host = null;
            List<string> boxes = ShapeFrameworkHost.CloseMessageBoxes(() =>
                host = new ShapeFrameworkHost(ds => ds.Tables[table].Columns.Remove(column)));
            using (host)
            {
                // The reported text names the removed column after the prefix 缺少字段：.
                Assert.Contains(boxes, text => text.Contains("缺少字段：" + column));
                // Rows of the 背景图 table make up the 图片批注 layer, so that case checks a different
                // name.
                string layer = table == "背景图" ? "图片批注" : table;
                // The data layer still exists; only its ShapeLayer is left unset.
                DataLayer data_layer = host.Map.manager.DataManager.GetDataLayerByName(layer);
                Assert.Null(data_layer.ShapeLayer);
                Assert.Null(host.Layer(layer));
            }
        }

        [Fact]
        public void BackgroundTableWithoutXhKeepsEveryPicture()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost(ds =>
            {
                DataTable pictures = ds.Tables["背景图"];
                // ItemArray copies the first row's values, so the table then holds two identical
                // pictures before XH is removed.
                pictures.Rows.Add(pictures.Rows[0].ItemArray);
                pictures.Columns.Remove("XH");
            }))
            {
                Assert.Equal(2, host.Layer("图片批注").Count);
            }
        }

        /// <summary>
        /// Setting R to 9 and raising the change for 井圈半径 resizes every well to width 18, twice the
        /// radius.
        /// </summary>
        [Fact]
        public void LayerParametersAreWrittenAndReadBack()
        {
            string dir;
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                dir = host.Dir;
                ShapeLayerWell wells = (ShapeLayerWell)host.Layer("井位图");
                wells.R = 9f;
                wells.PropertyChanged("井圈半径");
                Assert.All(wells.OfType<Well>(), w => Assert.Equal(18, w.Width, 3));

                // The second host shares dir and so reads the parameters the first one wrote. The
                // inner host deletes dir first; the outer Dispose then finds it gone and skips the
                // delete.
                using (ShapeFrameworkHost again = new ShapeFrameworkHost(null, dir))
                {
                    Assert.Equal(9f, ((ShapeLayerWell)again.Layer("井位图")).R);
                }
            }
        }
    }

    [Collection("ShapeFramework")]
    public class ShapeFrameworkToolTests
    {
        [Fact]
        public void ClickRubberBandAndControlPointDrag()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                host.SM.SetActiveLayerByName("井位图");
                Well j6 = host.Well("J6");
                // A MouseDown and MouseUp at the same point act as a click on J6.
                host.Mouse("MouseDown", host.Screen(j6));
                host.Mouse("MouseUp", host.Screen(j6));
                Assert.Equal(new Shape[] { j6 }, host.SM.SelectedShapeList);

                // 图元测试打开时，在井上来回移动鼠标不会放大井的外框
                host.SM.StartTestShape = true;
                double width = j6.BorderRectangle.Width;
                for (int i = 0; i < 3; i++)
                    host.Mouse("MouseMove", host.Screen(j6));
                Assert.Equal(width, j6.BorderRectangle.Width, 3);
                host.SM.StartTestShape = false;

                // A band round J1, J2, J5 and J6 selects those wells (and their labels).
                host.SM.ClearSelectShape();
                // Corner coordinates run from top-left to bottom-right in map units. Selected
                // names are sorted, so the order of selection does not matter.
                host.Drag(host.Screen(584300, 5486900), host.Screen(586500, 5484500));
                string[] names = host.SM.SelectedShapeList.OfType<Well>().Select(w => w.Name).OrderBy(n => n).ToArray();
                Assert.Equal(new[] { "J1", "J2", "J5", "J6" }, names);

                // Dragging a control point of the selected annotation line moves that point only.
                host.SM.SetActiveLayerByName("图形批注");
                Shape line = host.Layer("图形批注")[0];
                // Clones keep the pre-drag values, because line[1] is moved in place by the drag.
                Point first = line[0].Clone();
                Point middle = line[1].Clone();
                host.SM.ClearSelectShape();
                host.SM.Select(line);
                System.Drawing.Point from = host.Screen(middle.X, middle.Y);
                // A 30-pixel move down the screen must lower the point's map Y by more than 100
                // units, while the first point stays put.
                host.Drag(from, new System.Drawing.Point(from.X, from.Y + 30));
                Assert.True(line[1].Y < middle.Y - 100);
                Assert.Equal(first.Y, line[0].Y, 3);
            }
        }

        [Fact]
        public void SendToUpAndDownMoveTheSelectedShapeOneStep()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                // 图层里靠后的画在上面
                ShapeLayer notes = host.Layer("文字批注");
                // SendToUp moves the shape from index 0 to 1, and SendToDown moves it back.
                Shape first = notes[0];
                host.SM.Select(first);
                host.SM.SendToUp();
                Assert.Same(first, notes[1]);
                host.SM.SendToDown();
                Assert.Same(first, notes[0]);
            }
        }

        [Fact]
        public void PanAndZoom()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                System.Drawing.Point before = host.Screen(587000, 5486600);
                host.Tool("buttonDragView");
                // A 50 by 40 pixel drag with the pan tool must move a fixed map point by the same
                // offset, within one pixel for rounding.
                host.Drag(new System.Drawing.Point(300, 200), new System.Drawing.Point(350, 240));
                System.Drawing.Point after = host.Screen(587000, 5486600);
                Assert.InRange(after.X - before.X, 49, 51);
                Assert.InRange(after.Y - before.Y, 39, 41);

                // The width of the picture box's parent serves as the zoom measure. Zooming in
                // widens it, and zooming out must restore it within two pixels.
                int width = host.Map.PictureBox.Parent.Width;
                host.Tool("buttonZoomIn");
                Assert.True(host.Map.PictureBox.Parent.Width > width);
                host.Tool("buttonZoomOut");
                Assert.InRange(host.Map.PictureBox.Parent.Width, width - 2, width + 2);
            }
        }

        [Theory]
        [InlineData("buttonCreateLines", "Curve", false)]
        [InlineData("buttonCreatePolygon", "Curve", true)]
        public void CreateLinesAndPolygon(string button, string type, bool closed)
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                host.SM.SetActiveLayerByName("图形批注");
                ShapeLayer layer = host.Layer("图形批注");
                int count = layer.Count;
                host.Tool(button);
                host.Mouse("MouseDown", new System.Drawing.Point(200, 200));
                host.Mouse("MouseUp", new System.Drawing.Point(200, 200));
                host.Mouse("MouseMove", new System.Drawing.Point(300, 220));
                host.Mouse("MouseDown", new System.Drawing.Point(300, 220));
                host.Mouse("MouseUp", new System.Drawing.Point(300, 220));
                host.Mouse("MouseMove", new System.Drawing.Point(260, 300));
                host.Mouse("MouseDown", new System.Drawing.Point(260, 300));
                host.Mouse("MouseUp", new System.Drawing.Point(260, 300));
                // clicks is 2 here, matching the double click that finishes the shape.
                host.Mouse("MouseDoubleClick", new System.Drawing.Point(260, 300), 2);
                Assert.Equal(count + 1, layer.Count);
                Curve curve = layer[layer.Count - 1] as Curve;
                Assert.Equal(type, curve.GetType().Name);
                Assert.Equal(closed, curve.Closed);
                Assert.True(curve.Count >= 3);
            }
        }

        [Theory]
        [InlineData("buttonMeasureLength")]
        [InlineData("buttonMeasureArea")]
        public void MeasureEndsAndLeavesNoShape(string button)
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                host.SM.SetActiveLayerByName("图形批注");
                ShapeLayer layer = host.Layer("图形批注");
                int count = layer.Count;
                host.Tool(button);
                host.Mouse("MouseDown", new System.Drawing.Point(200, 200));
                host.Mouse("MouseUp", new System.Drawing.Point(200, 200));
                host.Mouse("MouseMove", new System.Drawing.Point(300, 200));
                Assert.IsType<Measure>(layer[layer.Count - 1]);
                host.Mouse("MouseDown", new System.Drawing.Point(300, 200));
                host.Mouse("MouseUp", new System.Drawing.Point(300, 300));
                host.Mouse("MouseDoubleClick", new System.Drawing.Point(300, 300), 2);
                Assert.Equal(count, layer.Count);
            }
        }

        [Fact]
        public void WellNetIsDrawnInTheWellNetLayer()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                host.SM.SetActiveLayerByName("井网图");
                // Refreshes the tool buttons for the newly active layer before the well-net button
                // is clicked.
                host.Map.ToolContainer.UpdateButtonVisible();
                ShapeLayer layer = host.Layer("井网图");
                host.Tool("buttonCreateWellNet");
                // Dragging from J9 to J10 adds a third shape, a WellNet, after the two from the
                // sample data.
                host.Drag(host.Screen(host.Well("J9")), host.Screen(host.Well("J10")));
                Assert.Equal(3, layer.Count);
                Assert.IsType<WellNet>(layer[2]);
                // 存了再拖它的一端再存，新井网只占一行
                DataTable table = host.Data.Tables["井网图"];
                // The row count is taken before the first save. The new net saved, edited and
                // saved again must end up as exactly one extra row.
                int rows = table.Rows.Count;
                host.Tool("buttonSaveToDataBase");
                host.Tool("buttonSelect");
                System.Drawing.Point end = host.Screen(host.Well("J10"));
                host.Mouse("MouseDown", end);
                host.Mouse("MouseUp", end);
                // The net's end is clicked to select it, then dragged 20 pixels right; this marks
                // it Edited for the second save.
                host.Drag(end, new System.Drawing.Point(end.X + 20, end.Y));
                Assert.True(layer[2].Edited);
                host.Tool("buttonSaveToDataBase");
                Assert.Equal(rows + 1, table.Rows.Count);
            }
        }

        [Fact]
        public void SaveToDataBaseWritesNewShapesAndRaisesTheHostEvents()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                List<string> events = new List<string>();
                host.Map.DatasourceManagerPreSaveAll += delegate { events.Add("pre"); };
                host.Map.DatasourceManagerSaveAll += delegate { events.Add("save"); };
                // The constructor is given the 图形批注 layer, and the test then expects the line in
                // that layer's table without adding it anywhere else. Edited is set so the save
                // includes it.
                AuxiliaryLine line = new AuxiliaryLine((ShapeLayerAuxiliaryLine)host.Layer("图形批注"),
                    new List<Point> { new Point(585000, 5485000), new Point(586000, 5485500) }, false);
                line.Edited = true;
                host.Tool("buttonSaveToDataBase");
                // The host events fire once each per save, PreSaveAll before SaveAll.
                Assert.Equal(new[] { "pre", "save" }, events);
                DataTable table = host.Data.Tables["图形批注"];
                Assert.Equal(2, table.Rows.Count);
                // The DD column holds the points as "x y" pairs, each value with one decimal and
                // followed by a space: 585000 gives "585000.0 ".
                Assert.Equal("585000.0 5485000.0 586000.0 5485500.0 ", table.Rows[1]["DD"]);
                // 再改再存，改的是同一行
                line.Edited = true;
                host.Tool("buttonSaveToDataBase");
                Assert.Equal(2, table.Rows.Count);

                // 不是表里来的图片存两次，只加一行
                new BackGroundImage(host.Layer("图片批注"), Utilities.Geometry.Rectangle.FromDiagonalPoint(new Point(585000, 5485000), new Point(586000, 5486000)), "map.jpg");
                DataTable pictures = host.Data.Tables["背景图"];
                int rows = pictures.Rows.Count;
                host.Tool("buttonSaveToDataBase");
                host.Tool("buttonSaveToDataBase");
                Assert.Equal(rows + 1, pictures.Rows.Count);
            }
        }

        [Fact]
        public void UndoAndRedoADeletion()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                ShapeLayer layer = host.Layer("井网图");
                Shape net = layer[0];
                host.SM.Select(net);
                // Deletion goes through the popup menu item; undo puts the same instance back, and
                // redo removes it again.
                host.Popup("barButtonDelete");
                Assert.DoesNotContain(net, layer);
                host.Tool("buttonUndo");
                Assert.Contains(net, layer);
                host.Tool("buttonRedo");
                Assert.DoesNotContain(net, layer);
            }
        }
    }

    [Collection("ShapeFramework")]
    public class ShapeFrameworkPopupTests
    {
        [Fact]
        public void BoundaryFromACurveClipsTheContours()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                // An open three-point curve; creating a boundary from it must give a closed
                // three-point Boundary and remove the curve from 图形批注.
                Curve curve = new Curve(host.Layer("图形批注"), false);
                curve.Add(new Point(585000, 5484500));
                curve.Add(new Point(588000, 5484500));
                curve.Add(new Point(588000, 5486800));
                host.SM.Select(curve);
                host.Popup("barButtonCreateBoundary");
                Boundary boundary = (Boundary)host.Layer("边界线")[0];
                Assert.Equal(3, boundary.Count);
                Assert.True(boundary.Closed);
                Assert.DoesNotContain(curve, host.Layer("图形批注"));

                // Applying the boundary clips the contour fill, so a pixel inside the triangle and
                // one outside it must now differ in colour.
                host.Popup("barButtonApplyBoundary");
                Bitmap bmp = new Bitmap(host.Map.PictureBox.Width, host.Map.PictureBox.Height);
                using (Graphics g = Graphics.FromImage(bmp))
                    host.SM.Draw(g);
                // Outside the new triangle the contour fill is gone.
                System.Drawing.Point outside = host.Screen(585200, 5486500);
                System.Drawing.Point inside = host.Screen(587800, 5484800);
                Assert.NotEqual(bmp.GetPixel(inside.X, inside.Y).ToArgb(), bmp.GetPixel(outside.X, outside.Y).ToArgb());
            }
        }

        [Fact]
        public void ContoursGoToTheDataBaseLayerAndCurvesBecomeAnnotations()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                host.SM.SetActiveLayerByName("等值线图");
                // With 等值线图 active, this popup item fills the 底部构造 layer with AuxiliaryLine shapes
                // whose FL is that layer name.
                host.Popup("barButtonIsoline2DB");
                ShapeLayer bottom = host.Layer("底部构造");
                Assert.NotEmpty(bottom);
                Assert.All(bottom.Cast<AuxiliaryLine>(), l => Assert.Equal("底部构造", l.FL));

                Curve curve = new Curve(host.Layer("图形批注"), false);
                curve.Add(new Point(585000, 5484500));
                curve.Add(new Point(588000, 5484500));
                host.SM.Select(curve);
                // The selected two-point curve becomes an AuxiliaryLine named 新建图形批注 at the end of
                // 图形批注, keeping both points.
                host.Popup("barButtonCreateTXPZ");
                AuxiliaryLine note = (AuxiliaryLine)host.Layer("图形批注").Last();
                Assert.Equal("新建图形批注", note.Name);
                Assert.Equal(2, note.Count);
            }
        }

        [Fact]
        public void CreateIsolineDialogDrawsTheContourMapFromTextFiles()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                // The 浏览 buttons put each file's table into its grid; 确定 draws from the grids.
                VELVEMEX.ConfigForm.CreateIsolineConfigForm form = new VELVEMEX.ConfigForm.CreateIsolineConfigForm(host.Map);
                // Loading each sample file straight into its grid stands in for the 浏览 buttons.
                // button1_Click, the 确定 handler, is then invoked with a null sender.
                Grid(form, "dataGridView_SourceData").DataSource = ContourMap.SamplingData.Load(ShapeFrameworkHost.Example("等值线采样.txt"));
                Grid(form, "dataGridView_Fault").DataSource = ContourMap.FaultLines.Load(ShapeFrameworkHost.Example("等值线断层.txt"));
                Grid(form, "dataGridView_Boundary").DataSource = ContourMap.Boundary.Load(ShapeFrameworkHost.Example("等值线边界.txt"));
                typeof(VELVEMEX.ConfigForm.CreateIsolineConfigForm).GetMethod("button1_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, EventArgs.Empty });
                Contourmap map = (Contourmap)host.Layer("等值线图")[0];
                // The sample sampling file has 12 rows, and more than one contour level must be
                // built from it.
                Assert.Equal(12, map.isolines.SamplingDataTable.Rows.Count);
                Assert.True(map.isolines.levels.Count > 1);
            }
        }

        private static DataGridView Grid(Form form, string name)
        {
            // Reads a private DataGridView field of the form by name.
            return (DataGridView)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }
    }

    [Collection("ShapeFramework")]
    public class ShapeFrameworkLayerTreeTests
    {
        private static T Field<T>(object o, string name)
        {
            // Reads a public or non-public instance field by name. A missing name gives a null
            // FieldInfo and then a NullReferenceException, and a field of another type makes the
            // cast throw.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
        }

        /// <summary>右键点在该对象的节点上，再点菜单项</summary>
        private static void Menu(TreeListShapeLayer tree, object tag, string item)
        {
            // Nodes are rebuilt first so they match the current layers and shapes.
            tree.UpdateNodes();
            DevExpress.XtraTreeList.TreeList list = Field<DevExpress.XtraTreeList.TreeList>(tree, "treeList1");
            // Only top-level nodes and their direct children are searched, and tags are matched by
            // reference.
            DevExpress.XtraTreeList.Nodes.TreeListNode node = list.Nodes.Concat(list.Nodes.SelectMany(n => n.Nodes)).First(n => n.Tag == tag);
            // Setting mouse_up_node stands in for the right click, so the menu item then acts on
            // that node.
            typeof(TreeListShapeLayer).GetField("mouse_up_node", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tree, node);
            Field<ToolStripMenuItem>(tree, item).PerformClick();
        }

        /// <summary>在随后弹出的命名窗口里填入名称并确定</summary>
        private static void Rename(string name, Action action)
        {
            // While the action runs, each 100 ms tick fills in and confirms the first RenameForm
            // found, so the modal rename window closes itself.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                RenameForm form = Application.OpenForms.OfType<RenameForm>().FirstOrDefault();
                if (form != null)
                {
                    Field<TextBox>(form, "textBox1").Text = name;
                    Field<Button>(form, "button_ok").PerformClick();
                }
            };
            timer.Start();
            action();
            timer.Stop();
        }

        [Fact]
        public void LayerTreeMenuAndStateImage()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                TreeListShapeLayer tree = Field<TreeListShapeLayer>(host.Map, "treeListShapeLayer1");
                ShapeLayer wells = host.Layer("井位图");
                // The menu items work on the tree's own nodes: activate, create, rename, move,
                // delete and show properties.
                Menu(tree, wells, "activeShapeLayerToolStripMenuItem");
                Assert.Same(wells, host.SM.ActiveShapeLayer);

                Rename("新图层", () => Menu(tree, wells, "createShapeLayerToolStripMenuItem"));
                ShapeLayer created = host.Layer("新图层");
                Assert.NotNull(created);
                Rename("改名图层", () => Menu(tree, created, "renameShapeLayerToolStripMenuItem"));
                Assert.Same(created, host.Layer("改名图层"));

                Menu(tree, created, "sendTopShapeLayerToolStripMenuItem");
                // Index 0 of SM is the top after sendTop, and the last index is the bottom after
                // sendBottom.
                Assert.Same(created, host.SM[0]);
                Menu(tree, created, "sendBottomShapeLayerToolStripMenuItem");
                Assert.Same(created, host.SM[host.SM.Count - 1]);
                Menu(tree, created, "deleteShapeLayerToolStripMenuItem");
                Assert.DoesNotContain(host.SM, layer => layer == created);

                Menu(tree, wells, "propertyShapeLayerToolStripMenuItem");
                PropertyGrid grid = Field<PropertyGrid>(host.Map, "propertyGrid");
                Assert.Same(wells, grid.SelectedObject);

                // A click on the state image of the layer's node hides the layer and its shapes.
                tree.UpdateNodes();
                DevExpress.XtraTreeList.TreeList list = Field<DevExpress.XtraTreeList.TreeList>(tree, "treeList1");
                // Scans x from 0 to 59 across every row of the tree list for a point whose hit
                // info is the state image of the first layer's node. First throws if no such point
                // exists.
                System.Drawing.Point image = Enumerable.Range(0, list.Height).SelectMany(y => Enumerable.Range(0, 60).Select(x => new System.Drawing.Point(x, y)))
                    .First(p => { DevExpress.XtraTreeList.TreeListHitInfo hit = list.CalcHitInfo(p); return hit.Node != null && hit.Node.Tag == host.SM[0] && hit.HitInfoType == DevExpress.XtraTreeList.HitInfoType.StateImage; });
                ShapeLayer first = host.SM[0];
                // OnMouseDown is raised on the tree list itself, not through the context menu.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, image.X, image.Y, 0) });
                Assert.False(first.Visible);
                Assert.All(first, shape => Assert.False(shape.Visible));

                Well j1 = host.Well("J1");
                Well j2 = host.Well("J2");
                // Shape nodes carry the shape as their Tag, so the shape menu items act on that
                // well.
                Menu(tree, j1, "deleteToolStripMenuItem");
                Assert.DoesNotContain(wells, shape => shape == j1);
                Menu(tree, j2, "propertyShapeToolStripMenuItem");
                Assert.Same(j2, grid.SelectedObject);

                // 定位：图的中心移到该井并标出
                Menu(tree, host.Well("J12"), "locateToolStripMenuItem");
                // The canvas centre is converted in place from logical to map coordinates. After
                // locating J12 it must equal 589700, 5488450, compared to zero decimals.
                Point centre = host.SM.Canvas.GetRectangle().CentralPoint.Clone();
                host.SM.Viewport.TransformMatrix.Logic_to_Physics(centre);
                Assert.Equal(589700, centre.X, 0);
                Assert.Equal(5488450, centre.Y, 0);
                Assert.True(host.SM.CenterShape.Visible);
            }
        }
    }

    [Collection("ShapeFramework")]
    public class ShapeFrameworkPropertyGridTests
    {
        /// <summary>在属性表里改一项：经属性表自己的表项设值（如用户所做）</summary>
        private static void Edit(ShapeFrameworkHost host, string label, object value)
        {
            // Edits go through the grid's own item, as a user's would, so the change takes the
            // same path that undo records.
            PropertyGrid grid = (PropertyGrid)typeof(MainForm).GetField("propertyGrid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.Map);
            GridItem root = grid.SelectedGridItem;
            // Climbs from the selected item to the root, so the label search covers the whole
            // grid.
            while (root.Parent != null)
                root = root.Parent;
            // all starts as null so the lambda can call itself to flatten every nested item.
            Func<GridItem, IEnumerable<GridItem>> all = null;
            all = g => new[] { g }.Concat(g.GridItems.Cast<GridItem>().SelectMany(c => all(c)));
            GridItem item = all(root).First(g => g.Label == label);
            // The second slot receives the error text that SetValue reports, which becomes the
            // assertion message when SetValue returns false.
            object[] args = { value, null };
            Assert.True((bool)item.GetType().GetMethod("SetValue", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(item, args), (string)args[1]);
        }

        [Fact]
        public void EditingAShapeAndALayerIsUndone()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                Well well = host.Well("J3");
                double width = well.Width;
                host.SM.Select(well);
                // Editing 宽 to 40 must change the well's Width, and undo and redo must switch
                // between the old width and 40.
                Edit(host, "宽", 40.0);
                Assert.Equal(40.0, well.Width);
                host.Tool("buttonUndo");
                Assert.Equal(width, well.Width);
                host.Tool("buttonRedo");
                Assert.Equal(40.0, well.Width);
                // 撤销后再改再撤销，回到再改之前
                host.Tool("buttonUndo");
                // After an undo, the well is selected again and the grid refreshed, so the next
                // Edit finds the well's items.
                host.SM.Select(well);
                host.Map.UpdatePropertyGrid();
                Edit(host, "宽", 50.0);
                // Undo after a second edit made after an earlier undo returns the width to its
                // original value, not to 40.
                host.Tool("buttonUndo");
                Assert.Equal(width, well.Width);
                host.SM.Select(well);
                host.Map.UpdatePropertyGrid();
                Edit(host, "是否填充", false);
                host.Tool("buttonUndo");
                Assert.True(well.Filled);

                ShapeLayerWell wells = (ShapeLayerWell)host.Layer("井位图");
                host.SM.SetActiveLayerByName("井位图");
                host.SM.ClearSelectShape();
                host.Map.UpdatePropertyGrid();
                // With no shape selected and 井位图 active, the grid shows the layer. Undo of setting
                // 井圈半径 to 12 brings R back to 6.
                Edit(host, "井圈半径", 12f);
                host.Tool("buttonUndo");
                Assert.Equal(6f, wells.R);
            }
        }
    }

    [Collection("ShapeFramework")]
    public class ShapeFrameworkContourNoteTests
    {
        [Fact]
        public void EditLinkNoteAddsANoteByDoubleClickAndDragsIt()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                host.SM.SetActiveLayerByName("等值线图");
                Contourmap map = (Contourmap)host.Layer("等值线图")[0];
                // The popup check item turns link-note editing on for the contour map.
                host.Popup("barCheckItemEditLinkNote");
                Assert.True(map.isolines.IsEditLinkNote);
                host.SM.Draw(host.Map.BufferGraphics);
                host.SM.Select(map);

                // Requiring more than four points keeps index Count/2 + 2 in range: with 5 points
                // the indices used are 2 and 4.
                ContourMap.Isoline isoline = map.isolines.IsolineHashtable.Values.Cast<ContourMap.Isoline>().First(i => i.GetSubIsolineCount() > 0 && i.GetSubIsoline(0).Count > 4);
                ContourMap.SubIsoline sub = isoline.GetSubIsoline(0);
                // notes is a private List<Point> of the isoline, read by reflection to see added
                // notes.
                List<Point> notes = (List<Point>)typeof(ContourMap.Isoline).GetField("notes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(isoline);
                int count = notes.Count;
                Point on = sub[sub.Count / 2].point;
                // Double-clicking on the middle point of the first sub-isoline adds one note.
                host.Mouse("MouseDoubleClick", host.Screen(on.X, on.Y), 2);
                Assert.Equal(count + 1, notes.Count);

                // The clone keeps the note's position before the drag, because the drag moves the
                // point held in the list.
                Point note = notes[count].Clone();
                Point next = sub[sub.Count / 2 + 2].point;
                host.Mouse("MouseDown", host.Screen(note.X, note.Y));
                host.Mouse("MouseMove", host.Screen(next.X, next.Y));
                host.Mouse("MouseUp", host.Screen(next.X, next.Y));
                // Dragging the note toward the point two steps along the line must change its X.
                Assert.NotEqual(note.X, notes[count].X, 3);
            }
        }
    }

    [Collection("ShapeFramework")]
    public class ShapeFrameworkFileTests
    {
        [Fact]
        public void SelectedShapesWithAWellGoThroughTheSobjFormatIntoTheActiveLayer()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                Well j3 = host.Well("J3");
                // J3 plus the first 图形批注 shape are selected and written to a .sobj file. Loading
                // it into the active 图形批注 layer must give exactly one Well, named J3, at J3's X.
                host.SM.Select(j3);
                host.SM.SelectedShapeList.Add(host.Layer("图形批注")[0]);
                string file = Path.Combine(VectShapesHost.FileDir, "sf-" + Guid.NewGuid().ToString("N") + ".sobj");
                VectShapesHost.WithFile(file, () => Assert.True(host.Map.SaveSelected()));
                host.SM.SetActiveLayerByName("图形批注");
                VectShapesHost.WithFile(file, () => Assert.True(host.Map.LoadObj()));
                Well copy = host.Layer("图形批注").OfType<Well>().Single();
                Assert.Equal("J3", copy.Name);
                Assert.Equal(j3[0].X, copy[0].X, 3);

                // A file holding a NotAShape object must fail to load. The error boxes are closed,
                // and NotAShape.Made stays false, so no such object was created during the load.
                NotAShape.WriteTo(file);
                ShapeFrameworkHost.CloseMessageBoxes(() => VectShapesHost.WithFile(file, () => Assert.False(host.Map.LoadObj())));
                Assert.False(NotAShape.Made);
                File.Delete(file);
            }
        }

        [Fact]
        public void GifOfTheSelectedPicturesIsWrittenBesideThem()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                List<string> names = new List<string>();
                foreach (Color color in new[] { Color.Red, Color.Green, Color.Blue })
                {
                    // Three 120 by 80 PNGs of one colour each are written into
                    // VectShapesHost.FileDir.
                    names.Add(Path.Combine(VectShapesHost.FileDir, "sf-" + Guid.NewGuid().ToString("N") + ".png"));
                    using (Bitmap bmp = new Bitmap(120, 80))
                    {
                        using (Graphics g = Graphics.FromImage(bmp))
                            g.Clear(color);
                        bmp.Save(names.Last());
                    }
                }
                string gif = Path.Combine(VectShapesHost.FileDir, "水淹图.gif");
                // File.Delete does nothing when the file is absent, so earlier output does not
                // skew the frame count.
                File.Delete(gif);
                // 在文件对话框里选中三张图片
                VectShapesHost.WithFile(string.Join(" ", names.Select(n => "\"" + n + "\"")), () => host.Tool("buttonSaveToGif"));
                using (FileStream file = File.OpenRead(gif))
                using (Image image = Image.FromStream(file))
                {
                    // The GIF written beside the pictures must have one time frame per picture: 3.
                    Assert.Equal(3, image.GetFrameCount(System.Drawing.Imaging.FrameDimension.Time));
                }
                File.Delete(gif);
                names.ForEach(File.Delete);
            }
        }

        [Fact]
        public void SamplingXlsLoadsAsTheSamplingTableAndDrawsTheContourMap()
        {
            using (ShapeFrameworkHost host = new ShapeFrameworkHost())
            {
                // The xls sample must read as 12 rows whose X, Y and Z columns are typed as
                // double.
                DataTable table = Utilities.DataConvert.Excell.ExcellToDataTable(ShapeFrameworkHost.Example("等值线采样.xls"));
                Assert.Equal(12, table.Rows.Count);
                Assert.All(new[] { "X", "Y", "Z" }, c => Assert.Equal(typeof(double), table.Columns[c].DataType));
                VELVEMEX.ConfigForm.CreateIsolineConfigForm form = new VELVEMEX.ConfigForm.CreateIsolineConfigForm(host.Map);
                DataGridView grid = (DataGridView)form.GetType().GetField("dataGridView_SourceData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                grid.DataSource = table;
                typeof(VELVEMEX.ConfigForm.CreateIsolineConfigForm).GetMethod("button1_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, EventArgs.Empty });
                Contourmap map = (Contourmap)host.Layer("等值线图")[0];
                // The contour map keeps the very table set on the grid, not a copy.
                Assert.Same(table, map.isolines.SamplingDataTable);
                Assert.True(map.isolines.levels.Count > 1);
            }
        }
    }
}
