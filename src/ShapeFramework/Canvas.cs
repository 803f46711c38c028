/*
 * Keeps a canvas sized to a parent control and derives two nested frames from it: an outer frame
 * made by inflating the canvas rectangle by a small negative margin, and an inner frame made by
 * inflating the outer one again. The label layout places the inner frame 25 units inside the outer
 * frame, leaving a band between them. SetPosition copies the parent's size and then sets
 * IntervalOutside before IntervalInner, because the inner frame is cloned from the outer one.
 * Invalidate and Refresh forward to the parent when one is set. DrawGlobalBorder outlines both
 * frames, then fills the band with tick marks and coordinate labels taken from grid points passed
 * through a TransformMatrix.
 */
namespace VELVEMEX.ShapeFramework
{
    using System;
    using Utilities.Drawing;
    using Utilities.Geometry;
    using Utilities.Transform;
    using System.Drawing;
    using System.Windows.Forms;
    using Rectangle = Utilities.Geometry.Rectangle;
    using Point = Utilities.Geometry.Point;

    /// <summary>
    /// 这是平面布局的地图窗口类，基本功能是1维和2维地图平面布局的显示
    /// </summary>
    public class Canvas
    {
        /// <summary>
        /// 是画布四周的空白
        /// </summary>
        private const double c_interval_outside = -4.0;
        /// <summary>
        /// These margins are passed to Inflate: -4 for the outer frame from the canvas, and -25 for
        /// the inner frame from the outer one. DrawGlobalBorderString negates interval_inner to use
        /// it as the band thickness, so each label band is 25 units wide.
        /// </summary>
        private const double c_interval_inner = -25.0;

        /// <summary>
        /// 是画布的所有控件的父窗口，通过它可以获得相关的信息，
        /// 如窗口句柄等。主要用于刷新显示和改变窗口捕获
        /// </summary>
        [NonSerialized]
        private Control parent;

        /// <summary>
        /// 画布控件的位置和大小
        /// </summary>
        private Rectangle position = new Rectangle();

        /// <summary>
        /// 绘图区域的多余坐标空白，这个约定主要是为了方便处理一些泰森多边形之类的计算
        /// </summary>
        private double interval_outside;

        /// <summary>
        /// 是地图的位置，间距由这里来确定。间距的位置，由于系统设计的原因，
        /// 地图的实际坐标要大于屏幕的实际大小，需要在主菜单中进行设置
        /// </summary>
        private double interval_inner;

        /// <summary>
        /// Both frames are replaced whole by the IntervalOutside and IntervalInner setters.
        /// rect_inner is a public field, so outside code can change it, and it is only rebuilt when
        /// IntervalInner is set again.
        /// </summary>
        private Rectangle rect_outside = new Rectangle();
        public Rectangle rect_inner = new Rectangle();

        /// <summary>
        /// 构造函数，初始状态下，布局画布控件需要知道窗口的大小，以及父窗口
        /// </summary>
        /// <param name="parent">父窗口</param>
        public Canvas(Control parent)
        {
            this.parent = parent;
            // SetPosition reads parent.Width and parent.Height immediately, so the constructor
            // needs a non-null control.
            this.SetPosition(parent);
        }

        /// <summary>
        /// 是画布的所有控件的父窗口，通过它可以获得相关的信息，如窗口句柄等。
        /// 主要用于刷新显示和改变窗口捕获
        /// </summary>
        public Control Parent
        {
            get { return this.parent; }
            // Assigning a control resizes the canvas and rebuilds both frames from its size.
            // SetPosition reads that size, so the value must not be null, unlike Invalidate and
            // Refresh, which check for null.
            set { this.parent = value; SetPosition(this.parent); }
        }

        /// <summary>
        /// 绘图区域的多余坐标空白，这个约定主要是为了方便处理一些泰森多边形之类的计算
        /// </summary>
        public double IntervalOutside
        {
            set
            {
                this.interval_outside = value;
                // GetRectangle returns a new Rectangle, so inflating it changes only rect_outside
                // and leaves position as it was.
                this.rect_outside = this.GetRectangle();
                this.rect_outside.Inflate(this.interval_outside, this.interval_outside);
            }
        }

        /// <summary>
        /// 是地图的位置，间距由这里来确定。间距的位置，由于系统设计的原因，地图的
        /// 实际坐标要大于屏幕的实际大小，需要在主菜单中进行设置
        /// </summary>
        public double IntervalInner
        {
            set
            {
                this.interval_inner = value;
                // Cloning keeps the Inflate call from altering rect_outside. Because the inner
                // frame is built from the current outer frame, a later IntervalOutside assignment
                // leaves it stale until this setter runs again.
                this.rect_inner = this.OutsideRectangle.Clone();
                this.rect_inner.Inflate(this.interval_inner, this.interval_inner);
            }
        }

        /// <summary>
        /// 是绘图区域的外边框，这个框其实是注记的范围，为了做一些和图幅有关的功能
        /// </summary>
        public Rectangle OutsideRectangle
        {
            get { return this.rect_outside; }
        }

        /// <summary>
        /// 是绘图的内边框，这个框其实是地图的显示范围，和画布的四周需要预留一些空间，
        /// 这可以为诸如泰森多边形的计算提供方便
        /// </summary>
        public Rectangle InnerRectangle
        {
            get { return this.rect_inner; }
        }

        #region 模块使用

        /// <summary>
        /// 根据父窗口的大小设置画布的位置和大小，并重新计算外边框和内边框
        /// </summary>
        /// <param name="parent">父窗口</param>
        public void SetPosition(Control parent)
        {
            // The canvas always starts at 0,0 and takes the parent's full Width and Height.
            this.position.X = 0.0;
            this.position.Y = 0.0;
            this.position.Width = parent.Width;
            this.position.Height = parent.Height;
            // Outer must come before inner, since IntervalInner clones OutsideRectangle; in the
            // reverse order the inner frame would be built from the previous outer frame.
            this.IntervalOutside = c_interval_outside;
            this.IntervalInner = c_interval_inner;
        }

        /// <summary>
        /// 这是画布的大小和位置，由于地图的方向大部分为上北下南，意味着Y坐标的方向
        /// 一般为从北到南，所以原点在左上角，不过可以通过地图元素的操作还进行更改
        /// </summary>
        /// <returns></returns>
        public Rectangle GetRectangle()
        {
            Rectangle rectangle = new Rectangle(this.position.X, this.position.Y, this.position.Width, this.position.Height);
            return rectangle;
        }

        /// <summary>
        /// 是无效化画布的区域，引发画图的事件，重绘画布内部的图元
        /// </summary>
        public void Invalidate()
        {
            // With no parent there is no control to repaint, so the call does nothing.
            if (this.parent != null)
            {
                this.parent.Invalidate();
            }
        }

        /// <summary>
        /// 是无效化画布的局部区域，引发画图的事件，重绘画布内部的图元
        /// </summary>
        /// <param name="rect">需要处理的局部范围</param>
        public void Invalidate(Rectangle rect)
        {
            if (this.parent != null)
            {
                this.parent.Invalidate(rect.ToRectangle());
            }
        }

        /// <summary>
        /// 是刷新画布的局部区域，引发画图的事件，重绘画布内部的图元
        /// </summary>
        public void Refresh()
        {
            if (this.parent != null)
            {
                // Unlike Invalidate, Control.Refresh also repaints immediately before returning.
                this.parent.Refresh();
            }
        }

        /// <summary>
        /// 是恢复刷新的区域，在刷新完毕之后需要进行清空处理
        /// </summary>
        /// <param name="graphics">显示的图形对象</param>
        public void ResetClip(Graphics graphics)
        {
            graphics.ResetClip();
        }

        /// <summary>
        /// 是需要刷新的区域，如果不希望全部刷新画面的话，或者防止有些对象出区域的时候
        /// 将其剪切掉
        /// </summary>
        /// <param name="graphics">显示的图形对象</param>
        /// <param name="rcClip">需要处理的局部范围</param>
        public void SetClip(Graphics graphics, Rectangle rcClip)
        {
            // The clip is set on the Graphics passed in and is not stored here. Pair this with
            // ResetClip on the same Graphics, or later drawing on it stays clipped.
            graphics.SetClip(rcClip.ToRectangle());
        }

        /// <summary>
        /// 是绘制出图的图幅范围，主要是框的边界，为了市局显示的范围
        /// </summary>
        /// <param name="graphics">显示的图形对象</param>
        /// <param name="matrix">矩阵对象，用来计算一些实际坐标</param>
        public void DrawGlobalBorder(Graphics graphics, TransformMatrix matrix)
        {
            Rectangle outside = this.OutsideRectangle;
            Rectangle inner = this.InnerRectangle;

            // The outer frame is drawn black at width 2, then the same pen is recolored and
            // thinned to draw the gray inner frame at width 1.
            System.Drawing.Pen pen = new System.Drawing.Pen(Color.Black, 2);
            graphics.DrawRectangle(pen, outside.ToRectangle());

            pen.Color = Color.Gray;
            pen.Width = 1;
            graphics.DrawRectangle(pen, inner.ToRectangle());

            // Labels are drawn after the outlines so they appear on top of them.
            this.DrawGlobalBorderString(graphics, matrix);
        }

        private void DrawGlobalBorderString(Graphics graphics, TransformMatrix matrix)
        {
            Rectangle outside = this.OutsideRectangle;
            Rectangle inner = this.InnerRectangle;

            // The four bands fill the gap between the frames. With interval_inner at -25, rectDown
            // starts 25 right of outside.X at outside.Y and measures inner.Width by 25, so it is
            // the band with the smaller Y, the top on screen. rectUp starts at outside.Y +
            // inner.Height + 25. rectLeft and rectRight are 25 wide and inner.Height tall, placed
            // at outside.X and at outside.X + inner.Width + 25.
            Rectangle rectDown = new Rectangle(outside.X - this.interval_inner, outside.Y,
                inner.Width, -this.interval_inner);
            Rectangle rectUp = new Rectangle(outside.X - this.interval_inner, outside.Y + inner.Height - this.interval_inner,
                inner.Width, -this.interval_inner);
            Rectangle rectLeft = new Rectangle(outside.X, outside.Y - this.interval_inner,
                -this.interval_inner, inner.Height);
            Rectangle rectRight = new Rectangle(outside.X + inner.Width - this.interval_inner, outside.Y - this.interval_inner,
                -this.interval_inner, inner.Height);

            double[] x = new double[5];
            double[] y = new double[4];

            // Five ticks split the band width into six equal parts, leaving out both ends. For a
            // width of 600, each part is 100 and the ticks fall at X+100 through X+500.
            for (int i = 0; i < 5; i++)
            {
                double each = rectDown.Width / 6;
                x[i] = rectDown.X + each * (i + 1);
            }
            // Four ticks split the height into five parts, so a height of 400 gives ticks at Y+80,
            // 160, 240 and 320.
            for (int j = 0; j < 4; j++)
            {
                double each = rectLeft.Height / 5;
                y[j] = rectLeft.Y + each * (j + 1);
            }

            Point[] points = new Point[20];
            for (int j = 0; j < 4; j++)
            {
                for (int i = 0; i < 5; i++)
                {
                    // The grid is row-major with k = j*5 + i. Row 0 holds indices 0 to 4 and
                    // column 0 holds 0, 5, 10 and 15, which are the only entries the label loops
                    // read.
                    int k = j * 5 + i;
                    points[k] = new Point(x[i], y[j]);
                }
            }

            // The labels read points after this call, so they show the values the array holds once
            // Logic_to_Physics returns.
            matrix.Logic_to_Physics(points);

            Font font = new Font("宋体", 10);
            System.Drawing.Pen pen = new System.Drawing.Pen(Color.Black, 1);

            for (int i = 0; i < 5; i++)
            {
                float y1 = (float)(rectDown.Top + rectDown.Height / 2);
                float x1 = (float)x[i];

                int ix = i * 1;
                // Top and bottom labels take X from row 0 only. The int cast drops the fraction
                // before formatting.
                int x2 = (int)points[ix].X;
                Utilities.Drawing.Text.DrawText(graphics, x2.ToString("D"), font, Color.Black, new Point(x1, y1), 0f);

                // Each tick is a 5-unit stub at both edges of the band, with the label centered
                // between them.
                graphics.DrawLine(pen, new PointF(x1, (float)rectDown.Top), new PointF(x1, (float)rectDown.Top + 5));
                graphics.DrawLine(pen, new PointF(x1, (float)rectDown.Top + (float)rectDown.Height - 5), new PointF(x1, (float)rectDown.Top + (float)rectDown.Height));
            }

            for (int i = 0; i < 5; i++)
            {
                float y1 = (float)(rectUp.Top + rectUp.Height / 2);
                float x1 = (float)x[i];

                int ix = i * 1;
                int x2 = (int)points[ix].X;
                Utilities.Drawing.Text.DrawText(graphics, x2.ToString("D"), font, Color.Black, new Point(x1, y1), 0f);

                graphics.DrawLine(pen, new PointF(x1, (float)rectUp.Top), new PointF(x1, (float)rectUp.Top + 5));
                graphics.DrawLine(pen, new PointF(x1, (float)rectUp.Top + (float)rectUp.Height - 5), new PointF(x1, (float)rectUp.Top + (float)rectUp.Height));
            }

            for (int j = 0; j < 4; j++)
            {
                float x1 = (float)(rectLeft.Left + rectLeft.Width / 2);
                float y1 = (float)(y[j]);

                // Side labels take Y from column 0 of each row and are drawn with a rotation
                // argument of 90.
                int ix = j * 5;
                int x2 = (int)points[ix].Y;
                Utilities.Drawing.Text.DrawText(graphics, x2.ToString("D"), font, Color.Black, new Point(x1, y1), 90f);

                graphics.DrawLine(pen, new PointF((float)rectLeft.Left, y1), new PointF((float)rectLeft.Left + 5, y1));
                graphics.DrawLine(pen, new PointF((float)rectLeft.Left + (float)rectLeft.Width - 5, y1), new PointF((float)rectLeft.Left + (float)rectLeft.Width, y1));
            }

            for (int j = 0; j < 4; j++)
            {
                float x1 = (float)(rectRight.Left + rectRight.Width / 2);
                float y1 = (float)(y[j]);

                int ix = j * 5;
                int x2 = (int)points[ix].Y;
                Utilities.Drawing.Text.DrawText(graphics, x2.ToString("D"), font, Color.Black, new Point(x1, y1), 90f);

                graphics.DrawLine(pen, new PointF((float)rectRight.Left, y1), new PointF((float)rectRight.Left + 5, y1));
                graphics.DrawLine(pen, new PointF((float)rectRight.Left + (float)rectRight.Width - 5, y1), new PointF((float)rectRight.Left + (float)rectRight.Width, y1));
            }
        }

        #endregion
    }
}
