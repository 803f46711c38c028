/*
 * Tests the Viewport mapping between physical map coordinates and screen pixels on an 800 by 600
 * PictureBox, and the parameter store's round trip through a file. Each viewport test calls
 * DefaultViewport with the map extent, then may zoom or rotate, then checks pixel positions
 * through Physics_to_Logic. The parameter test deletes VELVEMEXParams.dat beside the executable
 * before and after, so the first instance reads defaults and a fresh instance reads what was
 * saved.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace VELVEMEX.Tests
{
    public class RootCoreViewportTests
    {
        // An 800 by 600 control: the canvas's inner rectangle is (29,29) to (771,571), centre (400,300).
        private static Viewport NewViewport()
        {
            PictureBox box = new PictureBox();
            box.Width = 800;
            box.Height = 600;
            return new Viewport(new Canvas(box, null));
        }

        [Fact]
        public void MapPointToScreenAndBack()
        {
            Viewport viewport = NewViewport();
            // The extent uses large coordinates. Rotating and zooming before the round trip checks
            // that Logic_to_Physics undoes both, to within float precision.
            viewport.DefaultViewport(20000000, 20004000, 4000000, 4002000);
            viewport.Rotate(30);
            viewport.ZoomOut();

            PointF p = new PointF(20001234.5f, 4000678f);
            viewport.Physics_to_Logic(ref p);
            viewport.Logic_to_Physics(ref p);

            Assert.Equal(20001234.5f, p.X, 0);
            Assert.Equal(4000678f, p.Y, 0);
        }

        [Fact]
        public void DefaultViewportPutsTheWellsExtentOnTheCanvas()
        {
            Viewport viewport = NewViewport();
            // 1000 by 500 map units: the width fills the 742 pixels of the inner rectangle.
            viewport.DefaultViewport(0, 1000, 0, 500);

            // Physical y grows upward while screen y grows downward, so (0,500) is the north-west
            // corner and (1000,0) the south-east.
            PointF[] corners = new PointF[] { new PointF(0, 500), new PointF(1000, 0), new PointF(500, 250) };
            viewport.Physics_to_Logic(corners);

            // North-west corner at the left, above the south-east corner at the right; centre in the centre.
            Assert.Equal(29, corners[0].X, 2);
            Assert.Equal(771, corners[1].X, 2);
            // 742 pixels over 1000 units gives 0.742 pixels per unit. The 500-unit height then
            // spans 371 pixels centred on y=300, so the corners fall at 114.5 and 485.5.
            Assert.Equal(300 - 250 * 0.742f, corners[0].Y, 2);
            Assert.Equal(300 + 250 * 0.742f, corners[1].Y, 2);
            Assert.Equal(400, corners[2].X, 2);
            Assert.Equal(300, corners[2].Y, 2);
        }

        [Fact]
        public void ZoomOutOfTheViewportMagnifiesTheMapAboutTheCentre()
        {
            // ShapeManager.ZoomIn (the wheel turned towards the user) calls viewport.ZoomOut.
            Viewport viewport = NewViewport();
            viewport.DefaultViewport(0, 1000, 0, 500);
            // GetShapeScale returns the scale denominator, which must fall as the map is
            // magnified.
            int scale_before = viewport.GetShapeScale();

            viewport.ZoomOut();

            PointF[] p = new PointF[] { new PointF(500, 250), new PointF(600, 250) };
            viewport.Physics_to_Logic(p);
            Assert.Equal(400, p[0].X, 2);
            Assert.Equal(300, p[0].Y, 2);
            // One ZoomOut scales pixels per unit by 1.2, so 100 units become 0.742 × 1.2 × 100 =
            // 89.04 pixels, while the centre stays at (400,300).
            Assert.Equal(100 * 0.742f * 1.2f, p[1].X - p[0].X, 2);
            Assert.True(viewport.GetShapeScale() < scale_before);
        }

        [Fact]
        public void RotateTurnsTheMapClockwiseAboutTheCentre()
        {
            Viewport viewport = NewViewport();
            viewport.DefaultViewport(0, 1000, 0, 500);

            viewport.Rotate(90);

            // A point east of the centre comes to lie below it.
            PointF p = new PointF(600, 250);
            viewport.Physics_to_Logic(ref p);
            Assert.Equal(400, p.X, 2);
            // 100 units east is 74.2 pixels, and after a 90-degree turn that point sits at
            // y=374.2. RotateRadian holds the same angle in radians.
            Assert.Equal(300 + 100 * 0.742f, p.Y, 2);
            Assert.Equal(Math.PI / 2, viewport.RotateRadian, 6);
        }
    }

    public class RootCoreParamsSetTests
    {
        [Fact]
        public void SavedParamsAreReadBackByTheNextSet()
        {
            string file = Path.Combine(Application.StartupPath, "VELVEMEXParams.dat");
            File.Delete(file);
            try
            {
                ReadAndWriteParamsSet set = new ReadAndWriteParamsSet();
                // 15 is the PerAngle read when no parameter file exists.
                Assert.Equal(15f, set.CompassParams.PerAngle);

                // Each record is read, changed and assigned back to its property before SaveParams
                // writes the file.
                CompassRecord compass = set.CompassParams;
                compass.PerAngle = 30;
                set.CompassParams = compass;
                GraphicsCaptionParaRecord caption = set.GraphicsCaptionParams;
                caption.GraphicsCaption = "某区块井位图";
                set.GraphicsCaptionParams = caption;
                set.SaveParams();

                // A new instance reads the saved file, so both a number and a Chinese caption must
                // survive the round trip.
                ReadAndWriteParamsSet next = new ReadAndWriteParamsSet();
                Assert.Equal(30f, next.CompassParams.PerAngle);
                Assert.Equal("某区块井位图", next.GraphicsCaptionParams.GraphicsCaption);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
