/*
 * Measures a polyline or polygon drawn on the map and writes the result beside its last vertex. An
 * open shape shows its total length and a closed one shows its area. Closing also turns on a
 * semi-transparent blue fill, and every vertex gets a marker image. Double-clicking the shape
 * deletes it.
 */
using System;
using System.Collections.Generic;
using Utilities.Drawing;
using Utilities.Transform;
using Utilities.Geometry;
using System.Drawing;
using Point = Utilities.Geometry.Point;

namespace VELVEMEX.ShapeFramework
{
    //新建量测Shape类继承自Curve类。
    [Serializable]
    public class Measure : Curve
    {
        /// <summary>
        /// Marker image drawn at every vertex, loaded from the resources once per instance.
        /// </summary>
        private Image m_Image;
        public Measure(ShapeLayer shape_layer, bool closed)
            : base(shape_layer)
        {
            this.closed = closed;

            this.fill = this.closed;
            this.fill_brush = new Utilities.Drawing.SolidBrush(Color.FromArgb(100, 0, 100, 255));

            m_Image = global::VELVEMEX.Properties.Resources._048.ToBitmap();
        }

        //双击量测Shape删除
        public override bool OnMouseDoubleClick(object sender, MouseEventArgument e)
        {
            base.OnMouseDoubleClick(sender, e);

            // The base handler runs first, and then the shape removes itself.
            this.DeleteSelf();

            return true;
        }

        public override void Draw(Graphics graphics, TransformMatrix matrix)
        {
            // The curve itself is drawn first, so the text and markers are painted over it.
            base.Draw(graphics, matrix);

            BeforeDraw(graphics, matrix);

            string str_y_length = "";

            if (closed)
            {
                str_y_length = CalculateArea(this);//量测Shape闭合则计算面积。
            }
            else
            {
                str_y_length = CalculateLength(this);//量测Shape没闭合则计算长度。
            }

            PointF[] point_f = Point.ToPointFArray(this);
            matrix.Physics_to_Logic(point_f);

            //画量测Shape的长度，面积。
            graphics.DrawString(str_y_length, new Font("宋体", 16), new System.Drawing.SolidBrush(Color.Black), new PointF(point_f[point_f.Length - 1].X + 10, point_f[point_f.Length - 1].Y + 10));

            for (int i = 0; i < point_f.Length; i++)
            {
                // Each marker's top-left corner is placed 8 pixels up and left of its vertex.
                graphics.DrawImage(m_Image, new PointF(point_f[i].X - 8, point_f[i].Y - 8));
            }

            AfterDraw(graphics, matrix);
        }

        /// <summary>
        /// 计算距离
        /// </summary>
        private string CalculateLength(List<Point> pl)
        {
            // Fewer than two points give an empty label.
            if (pl.Count < 2)
            {
                return "";
            }

            double temp_x = 0;
            double temp_y = 0;
            double length = 0;
            int decimal_bit_length = 3;
            // Sums the straight segments without a closing one. Points (0,0), (3,4), (3,1004) give
            // 5 + 1000 = 1005, which is shown as 1.005 with the kilometre suffix. Totals under
            // 1000 keep the metre suffix.
            for (int i = 0; i < pl.Count - 1; i++)
            {
                temp_x = System.Math.Abs(pl[i].X - pl[i + 1].X);
                temp_y = System.Math.Abs(pl[i].Y - pl[i + 1].Y);

                length = length + System.Math.Sqrt(System.Math.Pow(temp_x, 2) + System.Math.Pow(temp_y, 2));
            }
            string str_length = string.Empty;
            if (length < 1000)
            {
                str_length = string.Format("{0:F" + decimal_bit_length + "}", length) + "米";
            }
            else
            {
                str_length = string.Format("{0:F" + decimal_bit_length + "}", length / 1000) + "公里";
            }

            return str_length;
        }

        /// <summary>
        /// 计算多边形面积
        /// </summary>
        private string CalculateArea(List<Point> pl)
        {
            double S, temp_length = 0;
            const int decimal_bit_length = 3;
            // Fewer than three points give an empty label.
            if (pl.Count < 3)
            {
                temp_length = Convert.ToDouble(string.Format("{0:F" + decimal_bit_length + "}", temp_length));
                return string.Empty;
            }
            S = 0;
            // Shoelace formula including the wrap-around term. For the square (0,0), (10,0),
            // (10,10), (0,10), the terms are 0, 100, 100 and 0, so S = 200 * 0.5 = 100, shown as
            // 100.000 with the square-metre symbol.
            for (int i = 0; i < pl.Count - 1; i++)
            {
                S = S + (pl[i].X * pl[i + 1].Y - pl[i + 1].X * pl[i].Y);
            }

            S = S + (pl[pl.Count - 1].X * pl[0].Y - pl[0].X * pl[pl.Count - 1].Y);
            S = Math.Abs(S * 0.5);


            for (int i = 1; i < pl.Count + 1; i++)
            {
                if (i == 1)
                {
                    temp_length = Math.Sqrt(Math.Pow(pl[0].X - pl[i].X, 2) + Math.Pow(pl[0].Y - pl[i].Y, 2));
                }
                else if (i < pl.Count)
                {
                    temp_length = temp_length + Math.Sqrt(Math.Pow(pl[i - 1].X - pl[i].X, 2) + Math.Pow(pl[i - 1].Y - pl[i].Y, 2));
                }
                else if (i == pl.Count)
                {
                    temp_length = temp_length + Math.Sqrt(Math.Pow(pl[0].X - pl[i - 1].X, 2) + Math.Pow(pl[0].Y - pl[i - 1].Y, 2));
                }
            }
            string str = string.Empty;
            // Areas below 100000 are shown as they are. Larger ones are divided by 1,000,000, so
            // 250000 is shown as 0.250 with the k prefix.
            if (S < 1000 * 100)
            {
                str = string.Format("{0:F" + decimal_bit_length + "}", S) + "㎡";
            }
            else
            {
                str = string.Format("{0:F" + decimal_bit_length + "}", S / (1000 * 1000)) + "k㎡";
            }

            return str;
        }
    }
}
