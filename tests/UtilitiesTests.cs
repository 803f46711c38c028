/*
 * Exercises the Utilities library with xUnit facts: a map-to-screen transform round trip, polyline
 * hit-testing and smoothing, colour string parsing, gradient colour lookup and parameter file
 * serialization. The test classes share no state. Only the serialization test touches the disk: it
 * writes a uniquely named temp file, deletes it, and then reads the same path again to check the
 * missing-file case.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Utilities.Color;
using Utilities.Serialize;
using Utilities.Transform;
using Xunit;
using Point = Utilities.Geometry.Point;
using Lines = Utilities.Geometry.Lines;

namespace VELVEMEX.Tests
{
    public class UtilitiesTransformTests
    {
        [Fact]
        public void MapToScreenAndBackReturnsThePoint()
        {
            // 2 pixels per map unit, Y flipped, origin moved: map (100, 50) lies at screen (210, 300).
            TransformMatrix matrix = new TransformMatrix(new Matrix(2, 0, 0, -2, 10, 400));
            Point p = new Point(100, 50);

            // The conversion changes p in place, which is why the asserts read p straight after
            // the call. The reverse call then starts from the screen coordinates this call
            // produced.
            matrix.Physics_to_Logic(p);
            Assert.Equal(210, p.X, 6);
            Assert.Equal(300, p.Y, 6);
            // Resolution is expected to be 0.5, the reciprocal of the 2-pixels-per-unit scale.
            Assert.Equal(0.5, matrix.resolution, 6);

            matrix.Logic_to_Physics(p);
            Assert.Equal(100, p.X, 6);
            Assert.Equal(50, p.Y, 6);
        }
    }

    public class UtilitiesGeometryTests
    {
        /// <summary>
        /// A fresh list is built on every call, so a test that appends points cannot affect another
        /// test.
        /// </summary>
        private static List<Point> Polyline()
        {
            return new List<Point> { new Point(0, 0), new Point(100, 0), new Point(100, 100) };
        }

        [Fact]
        public void SelectLinesFindsTheSegmentAndMissesFarPoints()
        {
            List<Point> line = Polyline();
            // (50,3) is 3 units from segment 0 and (98,60) is 2 units from segment 1. (50,50) is
            // 50 units from both segments, so per these asserts the hit tolerance lies somewhere
            // between 3 and 50.
            Assert.Equal(0, Lines.SelectLines(new Point(50, 3), line, false));
            Assert.Equal(1, Lines.SelectLines(new Point(98, 60), line, false));
            Assert.Equal(-1, Lines.SelectLines(new Point(50, 50), line, false));
            // The closing segment exists only when the line is closed.
            Assert.Equal(-1, Lines.SelectLines(new Point(51, 49), line, false));
            // The closing segment runs from (100,100) back to (0,0) along y = x. (51,49) lies
            // about 1.41 units from it.
            Assert.Equal(2, Lines.SelectLines(new Point(51, 49), line, true));
        }

        [Fact]
        public void SmoothingCurvePassesThroughItsPoints()
        {
            List<Point> line = Polyline();
            // Adding a fourth point gives the curve three segments to smooth.
            line.Add(new Point(0, 100));
            List<Point> curve = Lines.InterpolationSmoothingCurve(line, false);

            // The smoothed result must hold extra interpolated points beyond the four inputs.
            Assert.True(curve.Count > line.Count);
            foreach (Point p in line)
            {
                // Input points are matched by coordinates within 1e-9, so tiny rounding in the
                // curve still passes.
                Assert.Contains(curve, c => Math.Abs(c.X - p.X) < 1e-9 && Math.Abs(c.Y - p.Y) < 1e-9);
            }
            Assert.True(curve[0].Equals(line[0]));
            Assert.True(curve[curve.Count - 1].Equals(line[line.Count - 1]));
        }
    }

    public class UtilitiesStringFormatTests
    {
        [Fact]
        public void ColourFormsParseAndPrintBack()
        {
            // This is the comma-separated A,R,G,B form, which FromColor prints back exactly.
            Color c = Utilities.StringFormat.StringFormat.ToColor("255,0,140,0");
            Assert.Equal(Color.FromArgb(255, 0, 140, 0).ToArgb(), c.ToArgb());
            Assert.Equal("255,0,140,0", Utilities.StringFormat.StringFormat.FromColor(c));

            Color z = Utilities.StringFormat.StringFormat.ToColor("[128;255;0;10]");
            Assert.Equal(Color.FromArgb(128, 255, 0, 10).ToArgb(), z.ToArgb());
            // Only the round-tripped ARGB value is compared, because the printed text of the
            // bracketed form is not asserted.
            Assert.Equal(z.ToArgb(), Utilities.StringFormat.StringFormat.ToColor(Utilities.StringFormat.StringFormat.FromColor(z)).ToArgb());
        }
    }

    public class UtilitiesColorTests
    {
        [Fact]
        public void GradientGivesStopColoursAndBlendsBetween()
        {
            GradientColor gc = new GradientColor();
            gc.Add(new InterpolationColor(Color.FromArgb(0, 0, 0), 0));
            gc.Add(new InterpolationColor(Color.FromArgb(200, 100, 0), 0.5f));
            gc.Add(new InterpolationColor(Color.FromArgb(0, 0, 200), 1));

            Assert.Equal(Color.FromArgb(0, 0, 0).ToArgb(), gc.InterpolateColor(0).ToArgb());
            Assert.Equal(Color.FromArgb(200, 100, 0).ToArgb(), gc.InterpolateColor(0.5f).ToArgb());
            Assert.Equal(Color.FromArgb(0, 0, 200).ToArgb(), gc.InterpolateColor(1).ToArgb());
            // 0.25 is halfway between the stops at 0 and 0.5. Each channel is averaged: (0+200)/2
            // = 100, (0+100)/2 = 50, and 0 stays 0.
            Assert.Equal(Color.FromArgb(100, 50, 0).ToArgb(), gc.InterpolateColor(0.25f).ToArgb());

            // Without gradient each stop's colour holds up to the next stop.
            gc.UseGradientColor = false;
            Assert.Equal(Color.FromArgb(0, 0, 0).ToArgb(), gc.InterpolateColor(0.25f).ToArgb());
        }
    }

    public class UtilitiesSerializeTests
    {
        [Fact]
        public void ParameterReadsBackAndMissingFileGivesDefault()
        {
            // The "N" GUID format gives 32 hex digits with no hyphens, so concurrent runs get
            // distinct file names.
            string path = Path.Combine(Path.GetTempPath(), "velvemex_param_" + Guid.NewGuid().ToString("N") + ".par");
            try
            {
                VELVEMEX.ShapeFramework.Parameter parameter = new VELVEMEX.ShapeFramework.Parameter();
                // A non-ASCII name checks that text survives the file round trip intact.
                parameter.Name = "井位图";
                parameter.Visible = false;
                NewSerializeHelper<VELVEMEX.ShapeFramework.Parameter>.Serialize2File(parameter, path);

                VELVEMEX.ShapeFramework.Parameter read = NewSerializeHelper<VELVEMEX.ShapeFramework.Parameter>.Deserialize2File(path);
                Assert.Equal("井位图", read.Name);
                Assert.False(read.Visible);
            }
            finally
            {
                // The file is deleted even if an assert above fails. The read below also depends
                // on the file being gone.
                File.Delete(path);
            }

            // Reading the deleted path is expected to return a default Parameter rather than
            // throw, with its default caption and Visible set to true.
            VELVEMEX.ShapeFramework.Parameter missing = NewSerializeHelper<VELVEMEX.ShapeFramework.Parameter>.Deserialize2File(path);
            Assert.Equal("新建图层", missing.Caption);
            Assert.True(missing.Visible);
        }
    }
}
