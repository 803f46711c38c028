/*
 * Drives the vectShapes map editor inside a real, visible form so xUnit tests can exercise it as a
 * user would. VectShapesHost builds the form, loads the sample data set and offers helpers. These
 * press tool-strip items by caption, raise mouse events by invoking protected Control methods
 * through reflection, and convert well coordinates to picture-box pixels. Each test goes through
 * Run, which builds a fresh host on an STA thread and disposes it afterwards, so no control state
 * carries between tests. Modal dialogs are answered by WithForm and WithFile, which hook
 * Application.Idle while the action that opens the dialog is blocked in its modal loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace VELVEMEX.Tests
{
    /// <summary>
    /// vectShapes in a panel on an XtraTabPage, fed with example/sample.xml as example/Program.cs
    /// does. Its tools are pressed on the ToolContainer strip; mouse input goes through the
    /// picture box's own On* methods.
    /// </summary>
    class VectShapesHost : IDisposable
    {
        /// <summary>
        /// Top-level window that owns the tab control, panel and map; disposing it in Dispose tears
        /// all of them down.
        /// </summary>
        public readonly Form Form = new Form();
        public readonly vectShapes Map;
        /// <summary>
        /// Filled from sample.xml and handed to Map.WellInfo; save tests count rows in its tables
        /// before and after to see what the map wrote back.
        /// </summary>
        public readonly DataSet Data = new DataSet();
        /// <summary>
        /// Counters bumped by the handlers attached in the constructor; a save test expects each to
        /// be exactly 1 after a single save.
        /// </summary>
        public int PreSaveAll, SaveAll;

        /// <summary>
        /// The form is shown and pending messages pumped before the map is created, so the panel it
        /// is given is already on screen at its docked size.
        /// </summary>
        public VectShapesHost()
        {
            Form.Size = new Size(1200, 800);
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
            Data.ReadXml(SamplePath());

            Map = new vectShapes(panel);
            Map.Dock = DockStyle.Fill;
            // Every table name maps to itself, so any table in the sample can be looked up by its
            // own name.
            Map.TableNameToSjyidList = new Dictionary<string, string>();
            foreach (DataTable table in Data.Tables)
                Map.TableNameToSjyidList[table.TableName] = table.TableName;
            Map.GraphicsType = "井位图";
            // A semicolon-separated list of KEY=value pairs; the parsing test in the other file
            // shows the manager reading DW, QC, NY and JH from such a string.
            Map.CurrentSelectNews = "DW=采油一厂;QC=示例区块;NY=202401;JH=W1;YHM=admin;JDMC=井位图";
            // One popup entry, 井史查询, carrying a 功能 parameter; the popup tests look this caption up
            // and click it.
            Map.setPopupMenu("<Menus><Menu Caption=\"井史查询\"><Param Name=\"功能\">井史</Param></Menu></Menus>");
            Map.WellInfo = Data;
            Map.DatasourceManagerPreSaveAll += delegate { PreSaveAll++; };
            Map.DatasourceManagerSaveAll += delegate { SaveAll++; };
            // Pumps again so layout and painting triggered by WellInfo finish before the test
            // starts sending input.
            Application.DoEvents();
        }

        /// <summary>
        /// Walks up from the test binary's directory until one contains example/sample.xml; if no
        /// ancestor does, dir becomes null and the loop throws NullReferenceException.
        /// </summary>
        public static string SamplePath()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "example", "sample.xml")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "example", "sample.xml");
        }

        /// <summary>
        /// Finds the non-public Control method named by on that takes one MouseEventArgs, such as
        /// OnMouseDown, and invokes it on c. Every handler attached to that event then runs as for
        /// real input, with no OS mouse involved. A misspelt name makes GetMethod return null and
        /// Invoke throw.
        /// </summary>
        public static void Raise(Control c, string on, MouseEventArgs e)
        {
            typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(MouseEventArgs) }, null).Invoke(c, new object[] { e });
        }

        /// <summary>
        /// Read afresh on every use because opening a file replaces the manager (the file test
        /// asserts NotSame); a cached reference would point at the old one.
        /// </summary>
        public ShapeManager Manager { get { return Map.OwnerShapeManager; } }
        public PictureBox Picture { get { return Map.PictureBox2; } }
        /// <summary>
        /// The shape list of the active container, which is where newly drawn shapes land; tests
        /// read Last() to find the shape just drawn.
        /// </summary>
        public List<ShapeBase> Drawn { get { return Manager.ActiveContainer.ShapeControl.ShapeList; } }

        /// <summary>
        /// Reads a private instance field of vectShapes by name; a wrong name fails on the null
        /// FieldInfo, a wrong T on the cast.
        /// </summary>
        public T Get<T>(string field)
        {
            return (T)typeof(vectShapes).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Map);
        }

        /// <summary> 按 ToolContainer 上的按钮 </summary>
        public void Press(string text)
        {
            // Takes the single ToolStrip inside the private toolContainer1 and clicks the single
            // item whose Text equals the caption; Single throws if the caption is missing or
            // appears twice.
            ToolStrip strip = Get<ToolContainer>("toolContainer1").Controls.OfType<ToolStrip>().Single();
            strip.Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
        }

        public void Mouse(string on, Point p, int clicks = 1)
        {
            // Always the left button with a zero wheel delta; clicks defaults to 1 and is 2 only
            // for double-clicks.
            VectShapesHost.Raise(Picture, on, new MouseEventArgs(MouseButtons.Left, clicks, p.X, p.Y, 0));
        }

        /// <summary>
        /// Down, one move straight to the end point, up; unlike the main-form host's Drag there is
        /// no intermediate move.
        /// </summary>
        public void Drag(Point from, Point to)
        {
            Mouse("OnMouseDown", from);
            Mouse("OnMouseMove", to);
            Mouse("OnMouseUp", to);
        }

        /// <summary>
        /// Only down and up are raised, with no OnMouseClick in between.
        /// </summary>
        public void Click(Point p)
        {
            Mouse("OnMouseDown", p);
            Mouse("OnMouseUp", p);
        }

        /// <summary> 选中 from..to 框住的图形（拖出选择框） </summary>
        public void SelectIn(Point from, Point to)
        {
            // Switches to the selection tool first, so the drag draws a selection box instead of a
            // shape.
            Press("选择");
            Drag(from, to);
        }

        /// <summary>
        /// Looks the well up by JH, converts its physical SJX/SJY to picture coordinates in place
        /// with Physics_to_Logic, then rounds to the nearest pixel.
        /// </summary>
        public Point Well(string jh)
        {
            WellsDataRecord r = Manager.WellsDataArray[jh];
            PointF p = new PointF(r.SJX, r.SJY);
            Manager.Physics_to_Logic(ref p);
            return Point.Round(p);
        }

        /// <summary>
        /// 文件对话框用的文件都放在这个目录里：对话框记住上次的目录，不带过滤的对话框会打开目录里的每个文件，
        /// 而 /tmp 下有读不完的管道文件
        /// </summary>
        public static readonly string FileDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "velvemex-files")).FullName;

        /// <summary> 在 action 打开的文件对话框里填上文件名并确认 </summary>
        public static void WithFile(string path, Action action)
        {
            // Waits for a form whose type is named DialogForm. Its file-name box is the first
            // control that is exactly a ComboBox (subclasses excluded) with DropDown style. The
            // path is typed there and the dialog's AcceptButton clicked, which closes the dialog
            // and lets action return.
            WithForm("DialogForm", action, delegate (Form dlg)
            {
                ComboBox name = Descendants(dlg).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                name.Text = path;
                ((Button)dlg.AcceptButton).PerformClick();
            });
        }

        /// <summary> 在 action 打开的某类模态窗口（按类型名找）里做 inDialog </summary>
        public static void WithForm(string typeName, Action action, Action<Form> inDialog)
        {
            // Declared as null first so the delegate can refer to itself and unsubscribe.
            EventHandler idle = null;
            idle = delegate
            {
                // Visible is required because a dialog can already be listed in OpenForms before
                // it is shown.
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
                if (dlg != null)
                {
                    // Unsubscribes before calling inDialog, so inDialog runs once even if it pumps
                    // messages and the idle event fires again.
                    Application.Idle -= idle;
                    inDialog(dlg);
                }
            };
            // Must be attached before action runs, since action blocks in the dialog's modal loop
            // and only that loop's idle events can reach the handler.
            Application.Idle += idle;
            try
            {
                action();
            }
            finally
            {
                // Removed again in any case, so a dialog that never appeared or an exception in
                // action leaves no handler to act on a later test's form.
                Application.Idle -= idle;
            }
        }

        /// <summary>
        /// Lazy depth-first pre-order walk: each child is yielded before its own descendants.
        /// </summary>
        public static IEnumerable<Control> Descendants(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control d in Descendants(child))
                    yield return d;
            }
        }

        public void Dispose()
        {
            Form.Dispose();
        }

        public static void Run(Action<VectShapesHost> test)
        {
            // The host is built and disposed on the STA thread itself, since WinForms controls
            // belong to the thread that created them.
            InSta(delegate ()
            {
                using (VectShapesHost host = new VectShapesHost())
                    test(host);
            });
        }

        /// <summary> WinForms 测试在一个 STA 线程里跑 </summary>
        public static void InSta(ThreadStart body)
        {
            // An exception on the worker thread would not reach xUnit, so it is captured here and
            // rethrown on the test thread after Join.
            Exception error = null;
            Thread thread = new Thread(delegate ()
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            // WinForms controls and common dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // Rethrown wrapped, with the original ToString as message, so the worker thread's
            // stack trace appears in the test output.
            if (error != null)
                throw new Exception(error.ToString());
        }
    }

    [Collection("VelvemexMainForm")]
    public class VectShapesLayerTests
    {
        [Fact]
        public void LayerCheckHidesAndGridShowsTheSelectedWell()
        {
            VectShapesHost.Run(host =>
            {
                DevExpress.XtraEditors.CheckedListBoxControl list = host.Get<DevExpress.XtraEditors.CheckedListBoxControl>("PictureLaysListControl");
                // Uses the manager's layer index as the list item index, relying on the checked
                // list showing layers in PictureLaysList order.
                int wells = host.Manager.PictureLaysList.IndexOf("井位图");
                Rectangle r = list.GetItemRectangle(wells);
                // x = 5 lands on the item's check box; the first down/up pair unticks the layer
                // and hides it, the second ticks and shows it again.
                VectShapesHost.Raise(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, r.Top + r.Height / 2, 0));
                VectShapesHost.Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, r.Top + r.Height / 2, 0));
                Assert.False(host.Manager.ContainerControl.GetCBbyName("井位图").IsVisible);
                VectShapesHost.Raise(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, r.Top + r.Height / 2, 0));
                VectShapesHost.Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, r.Top + r.Height / 2, 0));
                Assert.True(host.Manager.ContainerControl.GetCBbyName("井位图").IsVisible);

                host.Click(host.Well("W5"));
                Assert.NotNull(host.Manager.cur_select_shape);
                object shown = host.Get<PropertyGrid>("propertyGrid1").SelectedObject;
                // The grid may hold the shape wrapped in a CustomProperty; GetPropertyOwner(null)
                // unwraps it so either form must be the selected shape.
                Assert.Same(host.Manager.cur_select_shape, shown is CustomProperty ? ((CustomProperty)shown).GetPropertyOwner(null) : shown);
            });
        }
    }

    [Collection("VelvemexMainForm")]
    public class VectShapesDrawTests
    {
        [Fact]
        public void EachDrawingModeAddsItsShape()
        {
            VectShapesHost.Run(host =>
            {
                // Parallel arrays: the caption at index i must produce a shape of the type at the
                // same index.
                string[] modes = { "矩形", "圆角矩形", "椭圆", "圆弧", "直线" };
                Type[] types = { typeof(EditShapeRect), typeof(EditShapeRRect), typeof(EditShapeEll), typeof(EditShapeArc), typeof(EditShapeLinea) };
                for (int i = 0; i < modes.Length; i++)
                {
                    host.Press(modes[i]);
                    // Each drag is shifted 60 px right so the shapes do not overlap: i = 0 spans
                    // (100,100)-(140,150), i = 4 spans (340,100)-(380,150).
                    host.Drag(new Point(100 + 60 * i, 100), new Point(140 + 60 * i, 150));
                    Assert.IsType(types[i], host.Drawn.Last());
                }

                // Three clicks place the vertices and a double-click at the last one finishes the
                // polygon.
                host.Press("多边形");
                host.Click(new Point(100, 300));
                host.Click(new Point(200, 300));
                host.Click(new Point(150, 380));
                host.Mouse("OnMouseDoubleClick", new Point(150, 380), 2);
                Assert.IsType<ShapeCurve_new>(host.Drawn.Last());

                // 填充的多边形用所选填充颜色
                host.Map.setFillColor(Color.Orange);
                // Fill is switched on before picking the polygon tool, so the new polygon is
                // filled with the colour set above.
                host.Press("填充");
                host.Press("多边形");
                host.Click(new Point(600, 300));
                host.Click(new Point(700, 300));
                host.Click(new Point(650, 380));
                host.Mouse("OnMouseDoubleClick", new Point(650, 380), 2);
                // Only the last shape is painted onto a blank bitmap. At y = 330 the triangle
                // (600,300),(700,300),(650,380) spans x 618.75 to 681.25, so (650,330) lies inside
                // the fill.
                Bitmap map = new Bitmap(host.Picture.Width, host.Picture.Height);
                host.Drawn.Last().Repaint(Graphics.FromImage(map));
                Assert.Equal(Color.Orange.ToArgb(), map.GetPixel(650, 330).ToArgb());

                host.Press("文本框");
                // Dragging with the text-box tool opens richForm2 modally; setting DialogResult to
                // OK closes it with the entered text.
                VectShapesHost.WithForm("richForm2", () => host.Drag(new Point(300, 300), new Point(400, 350)), dlg =>
                {
                    ((richForm2)dlg).richTextBox1.Text = "note";
                    dlg.DialogResult = DialogResult.OK;
                });
                Assert.Contains("note", Assert.IsType<EditShapeBoxTesto>(host.Drawn.Last()).rtf);

                // A uniquely named 8×8 red PNG in FileDir, so parallel runs or leftovers cannot
                // clash.
                string png = Path.Combine(VectShapesHost.FileDir, "vectshapes-" + Guid.NewGuid().ToString("N") + ".png");
                Bitmap red = new Bitmap(8, 8);
                using (Graphics g = Graphics.FromImage(red))
                    g.Clear(Color.Red);
                red.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                host.Press("图片");
                // The image tool asks for a file; the loaded picture keeps its own width of 8 even
                // though the drag is 50 px wide.
                VectShapesHost.WithFile(png, () => host.Drag(new Point(450, 300), new Point(500, 350)));
                Assert.Equal(8, Assert.IsType<EditShapeImgBox>(host.Drawn.Last()).图片.Width);
                File.Delete(png);
            });
        }
    }

    [Collection("VelvemexMainForm")]
    public class VectShapesEditTests
    {
        [Fact]
        public void UndoRedoGroupCopyDeleteAndOrder()
        {
            VectShapesHost.Run(host =>
            {
                // Counted before drawing, so the rectangle and ellipse are found at indices n and
                // n+1 by appending order.
                int n = host.Drawn.Count;
                host.Press("矩形");
                host.Drag(new Point(100, 100), new Point(150, 150));
                host.Press("椭圆");
                host.Drag(new Point(200, 100), new Point(250, 150));
                ShapeBase rect = host.Drawn[n], ellipse = host.Drawn[n + 1];
                // Undo removes the last drawn shape and redo puts the same instance back, which is
                // why Contains can test the earlier reference.
                host.Press("撤销");
                Assert.DoesNotContain(ellipse, host.Drawn);
                host.Press("重做");
                Assert.Contains(ellipse, host.Drawn);

                // The box from (90,90) to (260,160) encloses both the rectangle (x 100–150) and
                // the ellipse (x 200–250).
                host.SelectIn(new Point(90, 90), new Point(260, 160));
                // Grouping replaces the selected shapes with one EditShapeGroup at the end of the
                // list; ungrouping removes the group and restores the members.
                host.Press("组合");
                EditShapeGroup group = Assert.IsType<EditShapeGroup>(host.Drawn.Last());
                Assert.DoesNotContain(rect, host.Drawn);
                host.Press("取消组合");
                Assert.DoesNotContain(group, host.Drawn);
                Assert.Contains(rect, host.Drawn);

                // This box covers only the rectangle. After ungrouping the list holds n+2 shapes,
                // so one copy gives n+3, and the copy is what the delete removes.
                host.SelectIn(new Point(90, 90), new Point(160, 160));
                host.Press("复制");
                Assert.Equal(n + 3, host.Drawn.Count);
                ShapeBase copy = host.Drawn.Last();
                host.Press("删除");
                Assert.DoesNotContain(copy, host.Drawn);

                // 从右下往左上拖出的框一样选中框里的图形
                host.SelectIn(new Point(260, 160), new Point(190, 90));
                // The box spans x 190–260 and y 90–160, dragged from its bottom-right corner;
                // exactly one shape must end up selected, and it must be the last in the list.
                Assert.Equal(new[] { host.Drawn.Last() }, host.Drawn.Where(s => s.IsSelected));

                host.Press("选择");
                // (100,125) lies on the rectangle's left edge, halfway down; the list order is the
                // stacking order the next asserts check.
                host.Click(new Point(100, 125));
                host.Press("置于顶层");
                Assert.Same(rect, host.Drawn.Last());
                host.Click(new Point(100, 125));
                host.Press("置于底层");
                Assert.Same(rect, host.Drawn[0]);
            });
        }

        [Fact]
        public void DeleteEnablesUndoAtOnce()
        {
            VectShapesHost.Run(host =>
            {
                // 新图上选中一个图形，删除后撤销即可用，撤销把它放回
                Func<int> shapes = () => host.Manager.ContainerControl.Cast<ContainerBase>().Sum(c => c.ShapeControl.ShapeList.Count);
                int n = shapes();
                host.Click(host.Well("W5"));
                host.Press("删除");
                Assert.Equal(n - 1, shapes());
                ToolStrip strip = host.Get<ToolContainer>("toolContainer1").Controls.OfType<ToolStrip>().Single();
                // The undo button must be enabled straight after the delete, with no other action
                // in between.
                Assert.True(strip.Items["buttonVectUndo"].Enabled);
                host.Press("撤销");
                Assert.Equal(n, shapes());
            });
        }
    }

    /// <summary> 不是图形的类型：文件里写的是它时，打开不应把它还原出来 </summary>
    [Serializable]
    public class NotAShape
    {
        /// <summary>
        /// Set by the OnDeserialized callback, so it turns true only if a loader actually rebuilds
        /// a NotAShape from a file.
        /// </summary>
        public static bool Made;

        [System.Runtime.Serialization.OnDeserialized]
        private void Deserialized(System.Runtime.Serialization.StreamingContext context)
        {
            Made = true;
        }

        /// <summary>
        /// Made is cleared first, since only deserialization sets it. BinaryFormatter records the
        /// object's type in the file, so the file names a type that is not a shape.
        /// </summary>
        public static void WriteTo(string path)
        {
            Made = false;
            using (FileStream stream = File.Create(path))
                new BinaryFormatter().Serialize(stream, new NotAShape());
        }
    }

    [Collection("VelvemexMainForm")]
    public class VectShapesFileTests
    {
        [Fact]
        public void ShapeFileAndSelectionLoadBack()
        {
            VectShapesHost.Run(host =>
            {
                // Base name without extension: .sobj holds the saved selection and .shape the
                // whole map.
                string file = Path.Combine(VectShapesHost.FileDir, "vectshapes-" + Guid.NewGuid().ToString("N"));
                host.Press("矩形");
                host.Drag(new Point(100, 100), new Point(150, 150));
                VectShapesHost.WithFile(file + ".sobj", () => host.Press("保存选中"));
                VectShapesHost.WithFile(file + ".shape", () => host.Press("保存"));
                // The old manager and its well-layer shape count are kept so the reopened map can
                // be compared against them.
                ShapeManager saved = host.Manager;
                int wells = saved.ContainerControl.GetCBbyName("井位图").ShapeControl.ShapeList.Count;

                VectShapesHost.WithFile(file + ".shape", () => host.Press("打开"));
                Assert.NotSame(saved, host.Manager);
                Assert.Equal(wells, host.Manager.ContainerControl.GetCBbyName("井位图").ShapeControl.ShapeList.Count);
                Assert.IsType<EditShapeRect>(host.Drawn.Last());
                host.Picture.Refresh();
                host.Press("椭圆");
                host.Drag(new Point(200, 100), new Point(250, 150));
                Assert.IsType<EditShapeEll>(host.Drawn.Last());

                int n = host.Drawn.Count;
                // Importing the saved selection appends exactly one shape, the rectangle saved at
                // the start.
                VectShapesHost.WithFile(file + ".sobj", () => host.Press("导入选中"));
                Assert.Equal(n + 1, host.Drawn.Count);
                Assert.IsType<EditShapeRect>(host.Drawn.Last());

                // 别处来的文件里不是图形的类型不还原
                NotAShape.WriteTo(file + ".shape");
                NotAShape.WriteTo(file + ".sobj");
                foreach (string kind in new[] { "打开", "导入选中" })
                {
                    // Cleared before each kind, so each load is judged on its own and the assert
                    // message names the one that failed.
                    NotAShape.Made = false;
                    ShapeFrameworkHost.CloseMessageBoxes(() => VectShapesHost.WithFile(file + (kind == "打开" ? ".shape" : ".sobj"), () => host.Press(kind)));
                    Assert.False(NotAShape.Made, kind);
                }
                File.Delete(file + ".shape");
                File.Delete(file + ".sobj");
            });
        }
    }

    [Collection("VelvemexMainForm")]
    public class VectShapesPrintTests
    {
        /// <summary>
        /// 默认打印机是 cups-pdf（.ci/run 装好）：打印把整张图写成 ~/PDF 下的一个新 PDF
        /// </summary>
        [Fact]
        public void PrintWritesTheMapToAPdf()
        {
            VectShapesHost.Run(host =>
            {
                string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
                // The start time is backed off one second so a PDF stamped in the same second as
                // the press still counts as new.
                DateTime start = DateTime.Now.AddSeconds(-1);
                host.Press("打印");
                string pdf = null;
                long size = -1;
                // Polls for up to 600 × 100 ms = 60 s. It stops once a new PDF has a non-zero size
                // equal to the size seen on the previous poll, taken as the writer having
                // finished.
                for (int i = 0; i < 600; i++)
                {
                    Thread.Sleep(100);
                    pdf = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.pdf").FirstOrDefault(f => File.GetLastWriteTime(f) >= start) : null;
                    if (pdf != null && new FileInfo(pdf).Length > 0 && new FileInfo(pdf).Length == size)
                        break;
                    size = pdf == null ? -1 : new FileInfo(pdf).Length;
                }
                Assert.NotNull(pdf);
                string png = Path.Combine(Path.GetTempPath(), "vectshapes-" + Guid.NewGuid().ToString("N") + ".png");
                // Ghostscript renders the PDF to a 24-bit PNG at 30 dpi, enough for counting ink.
                System.Diagnostics.Process gs = System.Diagnostics.Process.Start("gs", "-q -dBATCH -dNOPAUSE -sDEVICE=png16m -r30 -o \"" + png + "\" \"" + pdf + "\"");
                gs.WaitForExit();
                using (Bitmap page = new Bitmap(png))
                    Assert.True(VelvemexMainFormHost.InkPixels(page) > 200, "ink " + VelvemexMainFormHost.InkPixels(page));
                File.Delete(png);
                File.Delete(pdf);
            });
        }

        /// <summary> 打印预览打开 Anteprima，预览控件经打印机生成的页面上画出整张图 </summary>
        [Fact]
        public void PreviewRendersTheMapPage()
        {
            VectShapesHost.Run(host =>
            {
                Bitmap page = null;
                VectShapesHost.WithForm("Anteprima", () => host.Press("打印预览"), dlg =>
                {
                    // The preview document is printed again through a PreviewPrintController,
                    // which renders pages into memory images, and the first page is copied before
                    // the dialog closes.
                    System.Drawing.Printing.PrintDocument doc = ((Anteprima)dlg).PrintPreviewControl1.Document;
                    System.Drawing.Printing.PreviewPrintController preview = new System.Drawing.Printing.PreviewPrintController();
                    doc.PrintController = preview;
                    doc.Print();
                    page = new Bitmap(preview.GetPreviewPageInfo()[0].Image);
                    // Closing the dialog ends its modal loop so the press in the action returns.
                    dlg.Close();
                });
                Assert.True(VelvemexMainFormHost.InkPixels(page) > 200, "ink " + VelvemexMainFormHost.InkPixels(page));
            });
        }
    }

    [Collection("VelvemexMainForm")]
    public class VectShapesSaveTests
    {
        [Fact]
        public void SaveDataWritesRowsAndRaisesEvents()
        {
            VectShapesHost.Run(host =>
            {
                // Rows counted first; saving one new polygon must add exactly one row to 图形批注 and
                // raise each save event once.
                int rows = host.Data.Tables["图形批注"].Rows.Count;
                host.Press("多边形");
                host.Click(new Point(100, 300));
                host.Click(new Point(200, 300));
                host.Click(new Point(150, 380));
                host.Mouse("OnMouseDoubleClick", new Point(150, 380), 2);
                host.Press("保存数据");
                Assert.Equal(1, host.PreSaveAll);
                Assert.Equal(1, host.SaveAll);
                Assert.Equal(rows + 1, host.Data.Tables["图形批注"].Rows.Count);
            });
        }

        [Fact]
        public void SavePictureMeasureAndCentreOnWell()
        {
            VectShapesHost.Run(host =>
            {
                string png = Path.Combine(VectShapesHost.FileDir, "vectshapes-" + Guid.NewGuid().ToString("N") + ".png");
                // Painted first so the saved image has content; its file must be non-empty.
                host.Picture.Refresh();
                // Two handlers nest: the inner one fills the file dialog, the outer one closes the
                // message box that follows the save.
                VectShapesHost.WithForm("MessageBoxForm", () => VectShapesHost.WithFile(png, () => host.Press("保存图片")), dlg => dlg.Close());
                Assert.True(new FileInfo(png).Length > 0);
                File.Delete(png);

                host.Press("线段测量");
                // Choosing the measuring tool makes a MeasureLength the current shape at once,
                // before any click.
                Assert.IsType<MeasureLength>(host.Manager.cur_select_shape);

                host.Map.MoveCurrentWellToCenter("W5");
                Point w5 = host.Well("W5");
                // The well must land within 2 px of the picture's horizontal centre, and a
                // CenterShape marker must be added.
                Assert.InRange(w5.X, host.Picture.Width / 2 - 2, host.Picture.Width / 2 + 2);
                Assert.NotNull(host.Manager.GetShapeObjByShapeName("CenterShape"));
            });
        }
    }
}
