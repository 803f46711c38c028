/*
 * Tests the map layer containers by drawing them into a 400 by 300 bitmap and counting pixels.
 * RootShapesMap builds a DataSet holding the 井位图 well table plus any layer tables a test passes.
 * It then clears the global table-name map and installs a fresh DataManager and ShapeManager into
 * GlobleManager, so containers built afterwards read their data from this map. Because that state
 * is static, both test classes join the "GlobleManager" collection, which runs them one at a time.
 * Several tests later build a second map only to swap in new tables before constructing another
 * container.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace VELVEMEX.Tests
{
    /// <summary>
    /// 一张 400x300 的地图：井位图四口井 W1(1000,1000) W2(2000,1000) W3(1000,2000) W4(2000,2000)，
    /// GlobleManager 指向它，图层画进 Bitmap
    /// </summary>
    internal class RootShapesMap
    {
        public DataSet DataSet = new DataSet();
        public Bitmap Bitmap = new Bitmap(400, 300);
        public Graphics Graphics;
        public ShapeManager Manager;

        public RootShapesMap(params DataTable[] tables)
        {
            // Columns added by name alone are of type string, so coordinates and all other values
            // in these tables are text.
            DataTable wells = DataSet.Tables.Add("井位图");
            foreach (string c in new[] { "井号", "井别", "横坐标", "纵坐标", "备注" })
                wells.Columns.Add(c);
            wells.Rows.Add("W1", "采油井", "1000", "1000", "W1备注");
            wells.Rows.Add("W2", "注水井", "2000", "1000", "");
            wells.Rows.Add("W3", "采油井", "1000", "2000", "");
            wells.Rows.Add("W4", "采油井", "2000", "2000", "");
            foreach (DataTable t in tables)
                DataSet.Tables.Add(t);

            Graphics = Graphics.FromImage(Bitmap);
            PictureBox box = new PictureBox();
            box.Size = Bitmap.Size;
            // Clearing the static map and replacing Data_Manage and shape_manager makes this
            // DataSet the one that every container built afterwards reads.
            GlobleManager.TableNameToSjyidList.Clear();
            GlobleManager.Data_Manage = new DataManager();
            GlobleManager.Data_Manage.DataSet = DataSet;
            // The PictureBox takes the bitmap's size, so the manager's canvas matches the pixels
            // being counted.
            Manager = new ShapeManager(box, Graphics);
            GlobleManager.shape_manager = Manager;
            Manager.DataSet = DataSet;
        }

        public static DataTable Table(string name, string[] columns, params object[][] rows)
        {
            DataTable t = new DataTable(name);
            foreach (string c in columns)
                t.Columns.Add(c);
            foreach (object[] r in rows)
                t.Rows.Add(r);
            return t;
        }

        /// <summary>
        /// 清成白色后画这个图层
        /// </summary>
        public void Draw(ContainerBase container)
        {
            Graphics.Clear(Color.White);
            container.Repaint(Graphics);
        }

        /// <summary>
        /// 物理坐标在画布上的像素位置
        /// </summary>
        public Point At(float x, float y)
        {
            // Converts through the manager's current viewport and rounds to the nearest pixel, so
            // it follows any zoom or rotation done so far.
            PointF p = new PointF(x, y);
            Manager.Physics_to_Logic(ref p);
            return Point.Round(p);
        }

        public int CountPixels(Rectangle r, Func<Color, bool> match)
        {
            int n = 0;
            // Clipping the rectangle to the bitmap keeps GetPixel in range when a probe around a
            // point near the edge reaches outside it.
            r.Intersect(new Rectangle(Point.Empty, Bitmap.Size));
            for (int x = r.Left; x < r.Right; x++)
                for (int y = r.Top; y < r.Bottom; y++)
                    if (match(Bitmap.GetPixel(x, y)))
                        n++;
            return n;
        }

        public int Painted(Rectangle r)
        {
            return CountPixels(r, c => c.ToArgb() != Color.White.ToArgb());
        }

        public static Rectangle Around(Point p, int half)
        {
            // A square of side 2*half whose top-left corner is half pixels up and left of p. For
            // example, p=(100,50) with half 8 covers x 92..107 and y 42..57.
            return new Rectangle(p.X - half, p.Y - half, 2 * half, 2 * half);
        }

        public static bool Near(Color c, Color want)
        {
            // Each channel may differ from the wanted colour by at most 39, so near shades still
            // count as a match.
            return Math.Abs(c.R - want.R) < 40 && Math.Abs(c.G - want.G) < 40 && Math.Abs(c.B - want.B) < 40;
        }

        /// <summary>
        /// 写一张单色图片，返回文件名
        /// </summary>
        public static string Picture(string path, Color color, ImageFormat format)
        {
            // Creates the folder first, because Bitmap.Save writes into an existing directory.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap b = new Bitmap(16, 16))
            {
                using (Graphics g = Graphics.FromImage(b))
                    g.Clear(color);
                b.Save(path, format);
            }
            return path;
        }
    }

    [CollectionDefinition("GlobleManager", DisableParallelization = true)]
    public class RootShapesCollection
    {
    }

    [Collection("GlobleManager")]
    public class RootShapesMapShapesTests
    {
        [Fact]
        public void WarningGifIsDrawnAtItsWell()
        {
            // 井位预警图：图标在 image\VELVEMEX\图例\ 下，宽高 20
            string name = "root_shapes_warning.gif";
            // The icon goes under the 图例 folder below the startup path and is written as a 16 by
            // 16 red GIF.
            string dir = Application.StartupPath + @"\image\VELVEMEX\图例";
            Directory.CreateDirectory(dir);
            using (Bitmap b = new Bitmap(16, 16))
            using (FileStream f = File.Create(dir + @"\" + name))
            {
                using (Graphics g = Graphics.FromImage(b))
                    g.Clear(Color.Red);
                b.Save(f, ImageFormat.Gif);
            }
            // The row names the icon file and sets its size to 20 by 20. Its 备注 text must reach
            // the shape as HintRemarks.
            DataTable warning = RootShapesMap.Table("井位预警图", new[] { "井号", "图标名", "备注", "宽度", "高度" },
                new object[] { "W1", name, "含水上升", "20", "20" });
            RootShapesMap map = new RootShapesMap(warning);

            WellWarningShapeContainer container = new WellWarningShapeContainer("井位预警图");
            map.Draw(container);

            ShapeAnimator shape = Assert.IsType<ShapeAnimator>(container.ShapeControl.ShapeList.Single());
            Assert.Equal("含水上升", shape.HintRemarks);
            Point w1 = map.At(1000, 1000);
            // The 16 by 16 probe around W1 holds 256 pixels, and more than 150 of them must be
            // near red, so the icon covers most of the probe.
            Assert.True(map.CountPixels(RootShapesMap.Around(w1, 8), c => RootShapesMap.Near(c, Color.Red)) > 150);
            // W4 has no warning row, so nothing may be drawn around it.
            Assert.Equal(0, map.Painted(RootShapesMap.Around(map.At(2000, 2000), 8)));

            // 同一口井两行有图标时取后一行，其余井照样有图标
            warning = RootShapesMap.Table("井位预警图", new[] { "井号", "图标名", "备注", "宽度", "高度" },
                new object[] { "W1", name, "含水上升", "20", "20" }, new object[] { "W1", name, "产量下降", "20", "20" },
                new object[] { "W2", name, "", "20", "20" });
            // Only the constructor's effect is needed here: it replaces the global DataSet before
            // the next container reads it.
            new RootShapesMap(warning);
            container = new WellWarningShapeContainer("井位预警图");
            // Three rows give two shapes. W1's later row replaces its first, giving 产量下降, and W2
            // keeps its empty remark.
            Assert.Equal(new[] { "产量下降", "" }, container.ShapeControl.ShapeList.Select(s => s.HintRemarks));
        }

        [Fact]
        public void HistogramBarsStandAboveTheWell()
        {
            // 值/10 是柱高：W1 油 300 -> 30 像素，水 50 -> 5，气 10 -> 1 不画
            DataTable values = RootShapesMap.Table("开采现状图_柱状图", new[] { "井号", "值1", "值2", "值3" },
                new object[] { "W1", "300", "50", "10" });
            // Bar height is the value divided by 10, so W1 gets an oil bar of 30 pixels, a water
            // bar of 5 and a gas bar of 1.
            RootShapesMap map = new RootShapesMap(values);

            HistogramShapeContainer container = new HistogramShapeContainer("开采现状图_柱状图");
            map.Draw(container);

            // Only two shapes result, because the gas bar of height 1 is not drawn.
            Assert.Equal(2, container.ShapeControl.ShapeList.Count);
            Point w1 = map.At(1000, 1000);
            Color oil = map.Manager.AllParamsSet.CakeSetParams.Color_oil;
            // 油柱：井点右侧 0..8，井点上方 30 像素
            Assert.Equal(6 * 26, map.CountPixels(new Rectangle(w1.X + 1, w1.Y - 28, 6, 26), c => c.ToArgb() == oil.ToArgb()));
            // Nothing may appear below the well point, and nothing from w1.X+10 rightwards at bar
            // height.
            Assert.Equal(0, map.Painted(new Rectangle(w1.X + 1, w1.Y + 3, 6, 20)));
            Assert.Equal(0, map.Painted(new Rectangle(w1.X + 10, w1.Y - 28, 6, 20)));

            // 同一口井两行时后一行为准，其后的井照样有柱
            values = RootShapesMap.Table("开采现状图_柱状图", new[] { "井号", "值1", "值2", "值3" },
                new object[] { "W1", "100", "50", "10" }, new object[] { "W1", "300", "50", "10" }, new object[] { "W2", "300", "50", "10" });
            new RootShapesMap(values);
            container = new HistogramShapeContainer("开采现状图_柱状图");
            // Three rows give four bars: two for W1 from its later row and two for W2, with the
            // gas bar skipped each time. The first bar's height is 30, from 300/10 rather than the
            // earlier row's 100.
            Assert.Equal(new[] { "W1", "W1", "W2", "W2" }, container.ShapeControl.ShapeList.Select(s => s.ShapeName));
            Assert.Equal(30, ((ShapeRectangle)container.ShapeControl.ShapeList[0]).height, 3);
        }

        [Fact]
        public void ScaleCompassAndLegendAreDrawn()
        {
            // A 16 by 16 lime PNG in the temp folder. The legend row gives its path and the
            // physical corners (1000,1000) and (2000,2000).
            string legendFile = RootShapesMap.Picture(Path.Combine(Path.GetTempPath(), "root_shapes_legend.png"), Color.Lime, ImageFormat.Png);
            DataTable legend = RootShapesMap.Table("图例", new[] { "TPMC", "ZXJX", "ZXJY", "YSJX", "YSJY" },
                new object[] { legendFile, "1000", "1000", "2000", "2000" });
            RootShapesMap map = new RootShapesMap(legend);

            // 比例尺：分母取自视见窗（放大后跟着变，见最后）
            SubsidiaryShapesContainer scale = new SubsidiaryShapesContainer("比例尺");
            map.Draw(scale);
            ShapeScale shapeScale = Assert.IsType<ShapeScale>(scale.ShapeControl.ShapeList.Single());
            // The scale shape's denominator must equal the viewport's, and the scale must paint
            // more than 100 pixels inside its own rectangle.
            Assert.Equal(map.Manager.viewport.GetShapeScale(), shapeScale.Scale);
            Assert.True(map.Painted(Rectangle.Round(shapeScale.RectangleSource)) > 100);

            // 指北针：地图旋转时角度跟着转
            SubsidiaryShapesContainer compass = new SubsidiaryShapesContainer("指北针");
            map.Draw(compass);
            ShapeCompass shapeCompass = Assert.IsType<ShapeCompass>(compass.ShapeControl.ShapeList.Single());
            Point c = Point.Round(shapeCompass.ControlPoint);
            // Black pixels appear above the compass control point and none below it, so an
            // unrotated compass points up the screen.
            Assert.True(map.CountPixels(new Rectangle(c.X - 2, c.Y - 20, 4, 15), p => p.ToArgb() == Color.Black.ToArgb()) > 30);
            Assert.Equal(0, map.CountPixels(new Rectangle(c.X - 2, c.Y + 5, 4, 15), p => p.ToArgb() == Color.Black.ToArgb()));
            // Rotating the compass container by 90 must set the shape's CompassAngle to 90.
            compass.Rotate(90);
            Assert.Equal(90, shapeCompass.CompassAngle);

            // 图例：图片铺满表中给的物理范围
            SubsidiaryShapesContainer legends = new SubsidiaryShapesContainer("图例");
            map.Draw(legends);
            // a is the top-left screen corner and b the bottom-right, because physical y points
            // up.
            Point a = map.At(1000, 2000), b = map.At(2000, 1000);
            // 16x16 的图片放大后边上几个像素是插值出来的
            Rectangle inside = Rectangle.FromLTRB(a.X + 10, a.Y + 10, b.X - 10, b.Y - 10);
            Assert.Equal(inside.Width * inside.Height, map.CountPixels(inside, p => p.ToArgb() == Color.Lime.ToArgb()));
            // (500,500) lies outside the legend's range and must stay blank.
            Assert.Equal(0, map.Painted(RootShapesMap.Around(map.At(500, 500), 5)));

            int before = shapeScale.Scale;
            // After the manager zooms, the same shape object must report a new scale, so it
            // follows the viewport.
            map.Manager.ZoomOut();
            Assert.NotEqual(before, shapeScale.Scale);
        }

        [Fact]
        public void TextNoteIsDrawnAtItsPoint()
        {
            // ZB holds x and y together in one string. The test then looks for red near
            // (1500,1500) in a 40 by 40 probe.
            DataTable notes = RootShapesMap.Table("文字批注", new[] { "XH", "PZ", "ZB", "ZTMC", "ZTYS", "ZTDX", "JD" },
                new object[] { "1", "断块一", "1500, 1500", "宋体", "[255;255;0;0]", "20", "0" });
            RootShapesMap map = new RootShapesMap(notes);

            TextShapeContainer container = new TextShapeContainer("文字批注");
            map.Draw(container);

            Assert.Single(container.ShapeControl.ShapeList);
            Assert.True(map.CountPixels(RootShapesMap.Around(map.At(1500, 1500), 20), c => RootShapesMap.Near(c, Color.Red)) > 20);
            // The well W1 gets no marks here, since this container draws only the note.
            Assert.Equal(0, map.Painted(RootShapesMap.Around(map.At(1000, 1000), 10)));
        }

        [Fact]
        public void ColorLevelShowsTheIsolineLevels()
        {
            // Four corners rising from 0 to 100 give the container isoline levels across that
            // range.
            DataTable samples = RootShapesMap.Table("等值线图", new[] { "X", "Y", "Z" },
                new object[] { "1000", "1000", "0" }, new object[] { "2000", "1000", "50" },
                new object[] { "1000", "2000", "50" }, new object[] { "2000", "2000", "100" });
            RootShapesMap map = new RootShapesMap(samples);

            IsolineShapeContainer container = new IsolineShapeContainer("等值线图");
            ShapeColorLevel level = container.ShapeControl.ShapeList.OfType<ShapeColorLevel>().Single();
            map.Graphics.Clear(Color.White);
            level.Repaint(map.Graphics);

            // 每个级别一个色块，最高级在上：第一格是红色（渐变色的高端）
            ShapeIsoline isoline = container.ShapeControl.ShapeList.OfType<ShapeIsoline>().Single();
            int count = isoline.isolines.levels.Count;
            // Each level gets a 16-pixel-high swatch, so the colour scale is count × 16 pixels
            // tall.
            Assert.Equal(count * 16, level.RectangleSource.Height);
            Point top = Point.Round(level.ControlPoint);
            // The probes sit 15 pixels in and 8 pixels into the first and last swatch, the middle
            // of each. The top swatch must be red, the bottom one blue.
            Color first = map.Bitmap.GetPixel(top.X + 15, top.Y + 8);
            Color last = map.Bitmap.GetPixel(top.X + 15, top.Y + count * 16 - 8);
            Assert.True(first.R > 200 && first.B < 100, first.ToString());
            Assert.True(last.B > 200 && last.R < 100, last.ToString());
        }
    }

    [Collection("GlobleManager")]
    public class RootShapesContainerRulesTests
    {
        [Fact]
        public void PieSlicesFollowLiquidWaterCutAndK()
        {
            // W1 采油井：产液量 314.159，含水率 25 -> 油 270 度，水 90 度；W2 注水井一片
            DataTable cake = RootShapesMap.Table("开采现状图", new[] { "井号", "产液量", "含水率", "备注" },
                new object[] { "W1", "314.159", "25", "" }, new object[] { "W2", "100", "0", "" });
            RootShapesMap map = new RootShapesMap(cake);
            CakeSetParaRecord p = map.Manager.AllParamsSet.CakeSetParams;
            // K, a, scale and ShowType are set, and the record is assigned back before the
            // container is built, so the pie radii come from these numbers.
            p.ShowType = 0;
            p.KvalueParams.K = 4;
            p.KvalueParams.a = 2;
            p.KvalueParams.scale = 1;
            map.Manager.AllParamsSet.CakeSetParams = p;
            // unit converts the radius from the formula into pixels.
            float unit = p.KvalueParams.GetXUnitPixelLength();

            CakeShapeContainer container = new CakeShapeContainer("开采现状图");
            map.Draw(container);

            List<ShapePie> pies = container.ShapeControl.ShapeList.OfType<ShapePie>().ToList();
            ShapePie oil = pies.Single(s => s.ParentShapename == "W1" && s.BrushColor == p.Color_oil);
            ShapePie water = pies.Single(s => s.ParentShapename == "W1" && s.BrushColor == p.Color_water);
            // Both sweeps are negative: oil -270 and water -90. The water slice starts at oil's
            // RotateAngle value, -270.
            Assert.Equal(-270f, oil.RotateAngle, 3);
            Assert.Equal(-90f, water.RotateAngle, 3);
            Assert.Equal(oil.RotateAngle, water.StartAngle);
            // R = √(产液量 / (K·π))，注水井 R = √(产液量 / (K·a·π))
            Assert.Equal(Math.Sqrt(314.159 / (4 * Math.PI)) * unit, oil.R, 3);
            // Among W2's slices, exactly one has a nonzero sweep, and it is a full -360 circle.
            ShapePie zs = pies.Where(s => s.ParentShapename == "W2").Single(s => s.RotateAngle != 0);
            Assert.Equal(-360f, zs.RotateAngle);
            // With a=2 the divisor doubles: √(100 / (8π)) ≈ 1.995, times unit.
            Assert.Equal(Math.Sqrt(100 / (4 * 2 * Math.PI)) * unit, zs.R, 3);
            // The container must also add exactly one ShapeKValue.
            Assert.Single(container.ShapeControl.ShapeList.OfType<ShapeKValue>());
        }

        [Fact]
        public void OnePolygonPerLineIdWithAllItsPoints()
        {
            DataTable lines = RootShapesMap.Table("含油面积", new[] { "序号", "横坐标", "纵坐标", "线ID" },
                new object[] { "1", "1000", "1000", "A" }, new object[] { "2", "2000", "1000", "A" }, new object[] { "3", "2000", "2000", "A" },
                new object[] { "4", "1100", "1100", "B" }, new object[] { "5", "1900", "1100", "B" }, new object[] { "6", "1900", "1900", "B" });
            RootShapesMap map = new RootShapesMap(lines);
            // HYMJSetParams is made visible and assigned back before the container reads the 含油面积
            // table.
            SubsidiaryLinesSetParaRecord p = map.Manager.AllParamsSet.HYMJSetParams;
            p.IsVisible = true;
            map.Manager.AllParamsSet.HYMJSetParams = p;

            SubsidiaryLinesShapesContainer container = new SubsidiaryLinesShapesContainer("含油面积");

            List<ShapePolygon> polygons = container.ShapeControl.ShapeList.OfType<ShapePolygon>().ToList();
            // Rows are grouped by 线ID, so A and B give two polygons of three points each.
            Assert.Equal(2, polygons.Count);
            Assert.All(polygons, s => Assert.Equal(3, s.GetPointCount()));
        }

        [Fact]
        public void WellNetLinksEveryWellListedInLtjh()
        {
            // LTJH lists linked wells separated by commas, LXYS holds an ARGB integer as text and
            // LXKD the pen width. W4's row has an empty list.
            DataTable net = RootShapesMap.Table("井网图", new[] { "JH", "LTJH", "LXYS", "LXKD" },
                new object[] { "W1", "W2,W3,W9", Color.Red.ToArgb().ToString(), "2" }, new object[] { "W4", "", "", "" });
            RootShapesMap map = new RootShapesMap(net);

            WellNetsContainer container = new WellNetsContainer("井网图");

            // W9 没有井位，不连
            List<ShapeLine> links = container.ShapeControl.ShapeList.OfType<ShapeLine>().ToList();
            // W9 has no row in 井位图, so it gets no link, and W4's empty list adds none. Links keep
            // LTJH order, and Point2 holds W2's physical coordinates, not pixels.
            Assert.Equal(new[] { "W1-W2", "W1-W3" }, links.Select(l => l.well1 + "-" + l.well2));
            Assert.Equal(new PointF(2000, 1000), links[0].Point2);
            Assert.Equal(Color.Red.ToArgb(), links[0].PenColor.ToArgb());
            Assert.Equal(2f, links[0].PenWidth);
        }
    }
}
