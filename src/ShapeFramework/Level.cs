/*
 * Draws a legend for a set of contour levels. LinkIsolines must run first: it attaches the
 * Isolines object, sizes the box from the longest label and the viewport scale, and adds the box's
 * two corners near the viewport's right-top corner. Draw then splits the box into one band per
 * interior level, stacked from the bottom, each with a swatch, a dividing line and its elevation
 * label.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using Utilities.Geometry;
using Utilities.Drawing;
using Utilities.Transform;
using ContourMap;
using Point = Utilities.Geometry.Point;
using Rectangle = Utilities.Geometry.Rectangle;


namespace VELVEMEX.ShapeFramework
{
    [Serializable]
    public class Level : Shape
    {
        [DisplayName("字体"), Category("Level")]
        public Font Font
        {
            get { return font; }
            set { this.font = value; }
        }

        private Font font = new Font("宋体", 10);

        private const double c_grid_width = 60;
        private const double c_grid_height = 50;

        public Level()
            : base()
        {
        }

        public Level(ShapeLayer shape_layer)
            : base(shape_layer)
        {
        }

        public Level(ShapeLayer shape_layer, string name)
            : base(shape_layer, null, name)
        {
        }

        ContourMap.Isolines isolines;
        public void LinkIsolines(ContourMap.Isolines isolines_other)
        {
            this.isolines = isolines_other;
            // The legend is shown only when the isolines are drawn filled.
            this.visible = isolines.Filled;

            double tempLength = Double.MinValue;
            // Finds the length of the longest one-decimal elevation label, starting from index 1.
            for (int i = 1; i < isolines.levels.Count; i++)
            {
                ContourMap.Isoline line = isolines.GetIsoline(isolines.levels[i].Elevation);
                string sa = isolines.levels[i].Elevation.ToString("F1");
                if(sa.Length>tempLength)
                {
                    tempLength = sa.Length;
                }
            }
            // Width in physical units is the fixed grid height plus the label length times the
            // font size, both divided by ScaleX. For a 6-character label, size 10 and ScaleX 2,
            // this gives 50/2 + 60/2 = 55.
            double width = c_grid_height / shape_layer.ShapeManager.Viewport.TransformMatrix.ScaleX+font.Size*tempLength/
                shape_layer.ShapeManager.Viewport.TransformMatrix.ScaleX;


            double height = font.Height / shape_layer.ShapeManager.Viewport.TransformMatrix.ScaleY * isolines.levels.Count;

            Point temp = shape_layer.ShapeManager.Viewport.SourceViewportRect.RightTop;
            temp.Offset(-200, -height-1000);

            // Only 60 percent of the computed height is used for the box.
            Rectangle logic_rectangle = new Rectangle(temp, width, height*0.6);

            this.Add(logic_rectangle.LeftTop);
            this.Add(logic_rectangle.RightBottom);
        }

        public override void Draw(Graphics graphics, TransformMatrix matrix)
        {
            if(!this.visible) return;
            BeforeDraw(graphics, matrix);

            Rectangle lr = this.BorderRectangle.Clone();
            matrix.TransformRectangle(lr);

            // The levels at index 0 and Count-1 get no band. The loop body runs only when Count is
            // at least 3, so the divisor Count-2 is never zero. With Count 6 there are 4 bands,
            // and band 1 sits at the bottom edge.
            if (isolines != null && isolines.levels != null)
                for (int i = 1; i < isolines.levels.Count-1; i++)
                {
                    Utilities.Geometry.Rectangle rectangleTemp = new Rectangle();
                    ContourMap.Isoline line = isolines.GetIsoline(isolines.levels[i].Elevation);
                    rectangleTemp.X = lr.X;
                    rectangleTemp.Y = lr.Y + lr.Height - i * (lr.Height / (isolines.levels.Count - 2));
                    // The swatch takes the left 60 percent. The label box gets the other 40
                    // percent and is placed from the swatch's bottom-right corner shifted by half
                    // a band.
                    rectangleTemp.Width = lr.Width * 0.6;
                    rectangleTemp.Height = lr.Height / (isolines.levels.Count - 2);
                    if (isolines.Filled)
                        graphics.FillRectangle(line.brush.ToBrush(), rectangleTemp.ToRectangleF());

                    System.Drawing.Pen pen = new System.Drawing.Pen(Color.Black, 1);
                    graphics.DrawLine(pen, rectangleTemp.LeftBottom.ToPointF(), rectangleTemp.RightBottom.ToPointF());

                    string X = isolines.levels[i].Elevation.ToString("F1");
                    Point temp = rectangleTemp.RightBottom;
                    temp.Offset(0, -0.5 * rectangleTemp.Height);
                    Rectangle rect = new Rectangle(temp, lr.Width * 0.4, rectangleTemp.Height);
                    Utilities.Drawing.Text.DrawText(graphics, X, font, Color.Black, rect, 0);


                }
            AfterDraw(graphics, matrix);
        }

        public override Shape Clone()
        {
            Level asl = new Level();
            asl.Copy(this);
            return asl;
        }

        public override void Copy(Shape other)
        {
            Level sl = (other as Level);
            base.Copy(sl);
        }
    }
}
