/*
 * Exercises the contour-map library end to end through an Isolines object. Sample points go in as
 * a DataTable with X, Y and Z columns, and Update builds the grid. The tests then probe the grid
 * through Interpolate, trace isolines at chosen elevations, draw into a bitmap, or load text files
 * through the readers. Each input table is set before Update, and a table set later counts only
 * after another Update, as the fault test shows. The ContourMapData helper builds sample tables,
 * an 11 by 11 grid over [0,100] from a function, and temporary input files.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using ContourMap;
using Xunit;

namespace VELVEMEX.Tests
{
    public class ContourMapGriddingTests
    {
        [Fact]
        public void GriddingReturnsSampleValueAtSamplePoint()
        {
            // Four scattered samples. The point (37,12) sits off any regular spacing, so the check
            // below shows that interpolation returns a sample's own value at that sample.
            DataTable samples = ContourMapData.Samples(new double[,] { { 0, 0, 10 }, { 37, 12, 55 }, { 100, 80, 30 }, { 20, 90, 70 } });
            Isolines isolines = new Isolines();
            isolines.SamplingDataTable = samples;
            isolines.Update();

            Assert.Equal(55, isolines.GriddingGeometrization.Interpolate(37, 12));
            // Grid node [0,0] is expected to carry 10, the value of the sample at (0,0).
            Assert.Equal(10, isolines.GriddingGeometrization.z[0, 0]);
        }

        [Fact]
        public void FaultKeepsValuesOnItsTwoSidesApart()
        {
            // 左半 z=0，右半 z=100，x=50 处一条竖直断层
            double[,] points = new double[22, 3];
            // Eleven passes (j = 0..10) fill all 22 rows. Even rows lie at x=40 with z=0 and odd
            // rows at x=60 with z=100, with y stepping 0, 10, …, 100.
            for (int j = 0; j <= 10; j++)
            {
                points[2 * j, 0] = 40; points[2 * j, 1] = j * 10; points[2 * j, 2] = 0;
                points[2 * j + 1, 0] = 60; points[2 * j + 1, 1] = j * 10; points[2 * j + 1, 2] = 100;
            }
            // The three rows share the id F1, so they form one polyline along x=50. It runs from
            // y=-10 to y=110, past both ends of the sampled y range.
            DataTable faults = new DataTable();
            faults.Columns.Add("线ID", typeof(string));
            faults.Columns.Add("横坐标", typeof(double));
            faults.Columns.Add("纵坐标", typeof(double));
            faults.Rows.Add("F1", 50.0, -10.0);
            faults.Rows.Add("F1", 50.0, 50.0);
            faults.Rows.Add("F1", 50.0, 110.0);

            Isolines isolines = new Isolines();
            isolines.SamplingDataTable = ContourMapData.Samples(points);
            isolines.Update();
            // Without the fault, (48,50) lies between the two columns of samples and picks up some
            // of the z=100 side, so its value comes out above 10.
            Assert.True(isolines.GriddingGeometrization.Interpolate(48, 50) > 10);

            // Setting the table alone changes nothing; the following Update rebuilds the grid with
            // the fault in place.
            isolines.FaultDataTable = faults;
            isolines.Update();
            // With the fault, each side sees only its own samples, so x=48 gives 0 and x=52 gives
            // 100, both to nine decimals.
            Assert.Equal(0, isolines.GriddingGeometrization.Interpolate(48, 50), 9);
            Assert.Equal(100, isolines.GriddingGeometrization.Interpolate(52, 50), 9);
        }
    }

    public class ContourMapTracingTests
    {
        [Fact]
        public void PlaneGivesStraightParallelContours()
        {
            // z = x 的平面：等值线是 x = 高程 的竖直线
            Isolines isolines = ContourMapData.Create((x, y) => x);
            // Seven elevations, 20 to 80, all strictly inside the data range 0..100. Each must cut
            // the plane in exactly one open, straight line.
            for (double elevation = 20; elevation <= 80; elevation += 10)
            {
                ContourMap.Isoline isoline = isolines.GetIsoline(elevation);
                Assert.Equal(1, isoline.GetSubIsolineCount());
                SubIsoline line = isoline.GetSubIsoline(0);
                Assert.False(line.IsClosed);
                // An open line must end on the map's edges, one end at y=0 and the other at y=100,
                // in either order.
                Assert.Equal(0, Math.Min(line[0].point.Y, line[line.Count - 1].point.Y), 6);
                Assert.Equal(100, Math.Max(line[0].point.Y, line[line.Count - 1].point.Y), 6);
                // Every traced point must lie within one unit of x = elevation, which allows for
                // grid interpolation error.
                foreach (IsolinePoint p in line)
                    Assert.InRange(p.point.X, elevation - 1, elevation + 1);
            }
        }

        [Fact]
        public void PeakGivesClosedRingsAroundIt()
        {
            // This builds a cone of height 50 centred at (50,50) and flat at 0 beyond radius 50.
            // Levels 10..40 lie on circles of radius 40 down to 10, all inside the map, so each
            // must trace as one closed ring.
            Isolines isolines = ContourMapData.Create((x, y) => Math.Max(0, 50 - Math.Sqrt((x - 50) * (x - 50) + (y - 50) * (y - 50))));
            for (double elevation = 10; elevation <= 40; elevation += 5)
            {
                ContourMap.Isoline isoline = isolines.GetIsoline(elevation);
                Assert.Equal(1, isoline.GetSubIsolineCount());
                SubIsoline ring = isoline.GetSubIsoline(0);
                Assert.True(ring.IsClosed);
                // The bounds start inverted so that the first point sets them. The final check
                // needs the ring to reach past the centre on all four sides.
                double left = 100, right = 0, bottom = 100, top = 0;
                foreach (IsolinePoint p in ring)
                {
                    left = Math.Min(left, p.point.X);
                    right = Math.Max(right, p.point.X);
                    bottom = Math.Min(bottom, p.point.Y);
                    top = Math.Max(top, p.point.Y);
                }
                Assert.True(left < 50 && right > 50 && bottom < 50 && top > 50);
            }
        }
    }

    public class ContourMapDrawTests
    {
        [Fact]
        public void BoundaryClipsWhatIsDrawn()
        {
            // The plane z=x again, restricted to a boundary rectangle covering x 0..50 over the
            // full y range.
            Isolines isolines = ContourMapData.Create((x, y) => x);
            DataTable boundary = new DataTable();
            boundary.Columns.Add("横坐标", typeof(double));
            boundary.Columns.Add("纵坐标", typeof(double));
            boundary.Rows.Add(0.0, 0.0);
            boundary.Rows.Add(50.0, 0.0);
            boundary.Rows.Add(50.0, 100.0);
            boundary.Rows.Add(0.0, 100.0);
            isolines.BoundaryDataTable = boundary;
            isolines.Update();

            using (Bitmap bitmap = new Bitmap(101, 101))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                // The matrix (1,0,0,-1,0,100) flips y and shifts it by 100, so map point (x,y)
                // lands on pixel (x, 100-y) of the 101 by 101 bitmap.
                isolines.Draw(graphics, new Utilities.Transform.TransformMatrix(new System.Drawing.Drawing2D.Matrix(1, 0, 0, -1, 0, 100)));
                // Pixel (25,50) lies inside the boundary and must carry drawing; (75,50) lies
                // outside it and must stay white.
                Assert.NotEqual(Color.White.ToArgb(), bitmap.GetPixel(25, 50).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(75, 50).ToArgb());
            }
        }
    }

    public class ContourMapReaderTests
    {
        [Fact]
        public void ReadersLoadTextFiles()
        {
            // The sample reader must skip the blank line and accept both spaces and commas as
            // separators, giving two rows in columns X, Y and Z.
            DataTable samples = ContourMap.SamplingData.Load(ContourMapData.File("1 2 3\n\n4,5,6.5\n"));
            Assert.Equal(2, samples.Rows.Count);
            Assert.Equal(6.5, samples.Rows[1]["Z"]);
            Assert.Equal(4.0, samples.Rows[1]["X"]);

            // Fault rows hold an id, then x and y, and tabs also work as separators. Rows keep
            // file order, so the third row is F2.
            DataTable faults = ContourMap.FaultLines.Load(ContourMapData.File("F1 0 0\nF1\t10\t10\nF2 5 5\n"));
            Assert.Equal(3, faults.Rows.Count);
            Assert.Equal("F2", faults.Rows[2]["线ID"]);
            Assert.Equal(10.0, faults.Rows[1]["纵坐标"]);

            // Boundary lines hold two numbers each.
            DataTable boundary = ContourMap.Boundary.Load(ContourMapData.File("0 0\n10 0\n10 10\n"));
            Assert.Equal(3, boundary.Rows.Count);
            Assert.Equal(10.0, boundary.Rows[2]["横坐标"]);
        }

        [Fact]
        public void MalformedLineRaisesFormatError()
        {
            // A non-numeric field, or a boundary line with three numbers instead of two, must
            // raise FormatException.
            Assert.Throws<FormatException>(() => ContourMap.SamplingData.Load(ContourMapData.File("1 2 3\n4 5 x\n")));
            Assert.Throws<FormatException>(() => ContourMap.Boundary.Load(ContourMapData.File("1 2 3\n")));
        }
    }

    static class ContourMapData
    {
        public static DataTable Samples(double[,] points)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("X", typeof(double));
            dt.Columns.Add("Y", typeof(double));
            dt.Columns.Add("Z", typeof(double));
            for (int i = 0; i < points.GetLength(0); i++)
                dt.Rows.Add(points[i, 0], points[i, 1], points[i, 2]);
            return dt;
        }

        /// <summary>
        /// [0,100]² 上每 10 个单位一个采样点
        /// </summary>
        public static Isolines Create(Func<double, double, double> f)
        {
            // 121 = 11 × 11 nodes. Node (i*10, j*10) goes into row i*11+j; for example, i=2 and
            // j=3 give row 25 at (20,30).
            double[,] points = new double[121, 3];
            for (int i = 0; i <= 10; i++)
                for (int j = 0; j <= 10; j++)
                {
                    points[i * 11 + j, 0] = i * 10;
                    points[i * 11 + j, 1] = j * 10;
                    points[i * 11 + j, 2] = f(i * 10, j * 10);
                }
            Isolines isolines = new Isolines();
            isolines.SamplingDataTable = Samples(points);
            isolines.Update();
            return isolines;
        }

        public static string File(string text)
        {
            // GetTempFileName creates an empty, uniquely named file, which WriteAllText then
            // overwrites with the given text.
            string path = Path.GetTempFileName();
            System.IO.File.WriteAllText(path, text);
            return path;
        }
    }
}
