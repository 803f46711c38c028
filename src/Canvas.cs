/*
 * Holds a drawing surface sized from a control: its size, an outer and an inner border rectangle,
 * and the Graphics used for drawing. Assigning the parent control, or calling SetPosition, copies
 * the control's size into position and rebuilds both border rectangles, the inner one from the
 * outer one. DrawGlobalBorder draws the two frames, writes coordinate labels with tick marks in
 * the band between them, and then clips later drawing to the inner rectangle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Utilities.Transform;

namespace VELVEMEX
{
    [Serializable]
    public class Canvas
    {
        /// <summary>
        /// 该图形的绘图对象
        ///</summary>
        [NonSerialized]
        public System.Drawing.Graphics graphics = null;

        [NonSerialized]
        private Control _parent = null;

        /// <summary>
        /// 外边框和内边框的间距
        /// </summary>       
        private double interval_outside = 0;
        private double interval_inner = 0;

        /// <summary>
        /// These are the margins passed to Inflate for the outer and inner rectangles.
        /// DrawGlobalBorderString also uses the inner value, negated, as the thickness of the label
        /// bands (25 units).
        /// </summary>
        private const double c_interval_outside = -4;
        private const double c_interval_inner = -25;

        /// <summary>
        /// Position is the control's client size at origin (0,0). Every size query returns a new
        /// rectangle built from it.
        /// </summary>
        private Utilities.Geometry.Rectangle position = new Utilities.Geometry.Rectangle();
        public Utilities.Geometry.Rectangle rect_outside = new Utilities.Geometry.Rectangle();
        public Utilities.Geometry.Rectangle rect_inner = new Utilities.Geometry.Rectangle();

        /// <summary>
        /// 该图形的Panel控件
        /// </summary>
        public Control parent
        {
            get
            {
                return _parent;
            }
            // Setting the parent immediately resizes the canvas from it. A null control throws in
            // SetPosition when it reads Width.
            set
            {
                _parent = value;
                this.SetPosition(this.parent);
            }
        }

        /// <summary>
        /// 设置外边框的间距
        /// </summary>
        public double IntervalOutside
        {
            set
            {
                // Rebuilt from position each time, not from the previous outer rectangle, so
                // repeated sets do not accumulate.
                this.interval_outside = value;
                this.rect_outside = this.GetRectangle();
                this.rect_outside.Inflate(this.interval_outside, this.interval_outside);
            }
        }

        /// <summary>
        /// 设置内边框的间距
        /// </summary>
        public double IntervalInner
        {
            set
            {
                // Built from the current outer rectangle, so IntervalOutside must be applied
                // first, or the inner border lags behind a resize.
                this.interval_inner = value;
                this.rect_inner = this.OutsideRectangle.Clone();
                this.rect_inner.Inflate(this.interval_inner, this.interval_inner);
            }
        }

        public Utilities.Geometry.Rectangle OutsideRectangle
        {
            get
            {
                return this.rect_outside;
            }
        }

        public Utilities.Geometry.Rectangle InnerRectangle
        {
            get
            {
                return this.rect_inner;
            }
        }

        public Canvas(Control parent, Graphics graphics)
        {
            // The parent setter already calls SetPosition, so the explicit call below repeats the
            // same sizing.
            this.parent = parent;
            this.graphics = graphics;
            this.SetPosition(parent);
        }

        /// <summary>
        /// 设置长宽高
        /// </summary>
        /// <param name="parent"></param>
        public void SetPosition(Control parent)
        {
            this.position.X = 0;
            this.position.Y = 0;
            this.position.Width = parent.Width;
            this.position.Height = parent.Height;

            // The order matters: the inner rectangle is derived from the outer one.
            this.IntervalOutside = c_interval_outside;
            this.IntervalInner = c_interval_inner;
        }

        public double Left
        {
            get
            {
                return this.GetRectangle().Left;
            }
        }

        public double Top
        {
            get
            {
                return this.GetRectangle().Top;
            }
        }

        public double Width
        {
            get
            {
                return this.GetRectangle().Width;
            }
        }

        public double Height
        {
            get
            {
                return this.GetRectangle().Height;
            }
        }

        /// <summary>
        /// Returns the same values as GetRectangle; both build a new object on each call.
        /// </summary>
        public Utilities.Geometry.Rectangle GetOriginalRectangle()
        {
            Utilities.Geometry.Rectangle rect = new Utilities.Geometry.Rectangle(this.position.X, this.position.Y, this.position.Width, this.position.Height);
            return rect;
        }

        public Utilities.Geometry.Rectangle GetRectangle()
        {
            Utilities.Geometry.Rectangle rect = new Utilities.Geometry.Rectangle(this.position.X, this.position.Y, this.position.Width, this.position.Height);

            return rect;
        }

        public Utilities.Geometry.Point GetCenterPoint()
        {
            return this.GetRectangle().CentralPoint;
        }

        public Utilities.Geometry.Point GetLeftTopPoint()
        {
            return this.GetRectangle().LeftTop;
        }

        public Utilities.Geometry.Point GetRightTopPoint()
        {
            return this.GetRectangle().RightTop;
        }

        public Utilities.Geometry.Point GetLeftBottomPoint()
        {
            return this.GetRectangle().LeftBottom;
        }

        public Utilities.Geometry.Point GetRightBottomPoint()
        {
            return this.GetRectangle().RightBottom;
        }

        /// <summary>
        /// 强迫窗体完全重显
        /// </summary>
        public void Invalidate()
        {
            // With no parent, Invalidate and Refresh do nothing.
            if (this.parent != null)
            {
                this.parent.Invalidate();
            }
        }

        public void Refresh()
        {
            if (this.parent != null)
            {
                this.parent.Refresh();
            }
        }

        public void InvalidateScrollBar()
        {

        }

        public void ResetClip(System.Drawing.Graphics graphics)
        {
            graphics.ResetClip();
        }

        public void SetClip(System.Drawing.Graphics graphics, Utilities.Geometry.Rectangle rcClip)
        {
            // The clip stays in force on that Graphics until ResetClip is called.
            graphics.SetClip(rcClip.ToRectangle());
        }

        /// <summary>
        /// 绘制外边框、内边框及标尺，并把绘图区域限制在内边框中
        /// </summary>
        /// <param name="graphics"></param>
        public void DrawGlobalBorder(System.Drawing.Graphics graphics, TransformMatrix matrix)
        {
            Utilities.Geometry.Rectangle outside_rectangle = this.OutsideRectangle;
            Utilities.Geometry.Rectangle inner_rectangle = this.InnerRectangle;

            // The frames are drawn before clipping, so the clip applied at the end does not cut
            // them.
            Pen pen = new Pen(Color.Black, 2);
            graphics.DrawRectangle(pen, outside_rectangle.ToRectangle());

            pen.Color = Color.Gray;
            pen.Width = 1;
            graphics.DrawRectangle(pen, inner_rectangle.ToRectangle());

            this.DrawGlobalBorderString(matrix);

            // From here on, drawing on this Graphics is limited to the inner rectangle.
            this.SetClip(graphics, inner_rectangle);
        }

        public void DrawGlobalBorderString(TransformMatrix matrix)
        {
            Utilities.Geometry.Rectangle outside_rectangle = this.OutsideRectangle;
            Utilities.Geometry.Rectangle inner_rectangle = this.InnerRectangle;

            // Each band is 25 units thick, the negated inner margin. The top and bottom bands
            // start 25 units right of the outer left edge and span the inner width. The side bands
            // start 25 units below the outer top and span the inner height.
            Utilities.Geometry.Rectangle top_rect = new Utilities.Geometry.Rectangle(outside_rectangle.X - interval_inner, outside_rectangle.Y, inner_rectangle.Width, -interval_inner);
            Utilities.Geometry.Rectangle bottom_rect = new Utilities.Geometry.Rectangle(outside_rectangle.X - interval_inner, outside_rectangle.Y + inner_rectangle.Height - interval_inner, inner_rectangle.Width, -interval_inner);
            Utilities.Geometry.Rectangle left_rect = new Utilities.Geometry.Rectangle(outside_rectangle.X, outside_rectangle.Y - interval_inner, -interval_inner, inner_rectangle.Height);
            Utilities.Geometry.Rectangle right_rect = new Utilities.Geometry.Rectangle(outside_rectangle.X + inner_rectangle.Width - interval_inner, outside_rectangle.Y - interval_inner, -interval_inner, inner_rectangle.Height);

            double[] top_bottom_x = new double[5];
            double[] left_y = new double[4];

            // Five ticks split the band into six equal columns. For a width of 600 the step is
            // 100, and ticks fall at X+100 through X+500.
            for (int i = 0; i < 5; i++)//5:计算6列上下的标尺X
            {
                double xDel2 = top_rect.Width / 6;
                top_bottom_x[i] = top_rect.X + xDel2 * (i + 1);
            }

            // Four ticks split the side band into five equal rows in the same way.
            for (int i = 0; i < 4; i++)//4:计算5行左右的标尺Y
            {
                double xDel2 = left_rect.Height / 5;
                left_y[i] = left_rect.Y + xDel2 * (i + 1);
            }

            // Grid point m = row*5 + column pairs each tick X with each tick Y. Row 0 supplies the
            // X labels and column 0 supplies the Y labels.
            Utilities.Geometry.Point[] points = new Utilities.Geometry.Point[5 * 4];
            for (int righti = 0; righti < 4; righti++)
            {
                for (int topi = 0; topi < 5; topi++)
                {
                    int m = righti * 5 + topi;
                    points[m] = new Utilities.Geometry.Point(top_bottom_x[topi], left_y[righti]);
                }
            }
            //逻辑坐标转物理坐标
            matrix.Logic_to_Physics(points);
           
            Font font = new Font("宋体", 10);
            Pen pen = new Pen(Color.Black, 1);
            //上边文字、横线
            for (int i = 0; i < 5; i++)
            {
                float y = (float)(top_rect.Top + top_rect.Height / 2); //字的中
                float xDel = (float)top_bottom_x[i];

                // The label is truncated toward zero by the int cast and printed as a plain
                // integer.
                int ix = (int)points[i].X;
                Utilities.Drawing.Text.DrawText(graphics, ix.ToString("D"), font, Color.Black, new Utilities.Geometry.Point(xDel, y), 0);
                // Each tick is a 5-unit stroke at both the outer and inner edge of the band,
                // leaving the middle for the text.
                graphics.DrawLine(pen, new PointF(xDel, (float)(top_rect.Top)), new PointF(xDel, (float)(top_rect.Top + 5)));
                graphics.DrawLine(pen, new PointF(xDel, (float)(top_rect.Top + top_rect.Height-5)), new PointF(xDel, (float)(top_rect.Top + top_rect.Height)));
            }
            //下边文字、横线
            for (int i = 0; i < 5; i++)
            {
                float y = (float)(bottom_rect.Top + bottom_rect.Height / 2); //字的中
                float xDel = (float)top_bottom_x[i];

                int ix = (int)points[i].X;
                Utilities.Drawing.Text.DrawText(graphics, ix.ToString("D"), font, Color.Black, new Utilities.Geometry.Point(xDel, y), 0);
                graphics.DrawLine(pen, new PointF(xDel, (float)(bottom_rect.Top )), new PointF(xDel, (float)(bottom_rect.Top+5)));
                graphics.DrawLine(pen, new PointF(xDel, (float)(bottom_rect.Top + bottom_rect.Height-5)), new PointF(xDel, (float)(bottom_rect.Top + bottom_rect.Height )));
            }

            //左边文字、横线
            for (int i = 0; i < 4; i++)
            {
                float x = (float)(left_rect.Left + left_rect.Width / 2); //字的中
                float yDel = (float)left_y[i];

                int iy = (int)points[i * 5].Y;
                // Side labels are drawn rotated 90 degrees and centred across the band's width.
                Utilities.Drawing.Text.DrawText(graphics, iy.ToString("D"), font, Color.Black, new Utilities.Geometry.Point(x, yDel), 90);
                graphics.DrawLine(pen, new PointF((float)left_rect.Left, yDel), new PointF((float)(left_rect.Left + 5), yDel));
                graphics.DrawLine(pen, new PointF((float)(left_rect.Left + left_rect.Width-5), yDel), new PointF((float)(left_rect.Left+left_rect.Width), yDel));
            }
            //右边文字、横线
            for (int i = 0; i < 4; i++)
            {
                // The right band repeats the left band's labels and ticks.
                float x = (float)(right_rect.Left + right_rect.Width / 2); //字的中
                float yDel = (float)left_y[i];

                int iy = (int)points[i * 5].Y;
                Utilities.Drawing.Text.DrawText(graphics, iy.ToString("D"), font, Color.Black, new Utilities.Geometry.Point(x, yDel), 90);
                graphics.DrawLine(pen, new PointF((float)right_rect.Left, yDel), new PointF((float)(right_rect.Left + 5), yDel));
                graphics.DrawLine(pen, new PointF((float)(right_rect.Left + right_rect.Width-5), yDel), new PointF((float)(right_rect.Left + right_rect.Width), yDel));
            }
        }
    }
}
