/*
 * Draws an editable horizontal color gradient with a draggable marker for each stop. Stops live in
 * gradient_color, and painting fills WorkRectangle with either a blended gradient or flat bands
 * before drawing the markers. PosToRectangle maps a stop's 0–1 position to the marker rectangle
 * used both for drawing and for hit tests. Mouse down selects a stop, a left-drag moves an
 * interior stop between its neighbours, a double-click inserts a stop, and DeleteSelected removes
 * an interior one. cur_selected_color is the shared selection index, with -1 meaning none.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Utilities.Color;
namespace Garletor.Controls
{
    public class GradientColorBar : Control
    {
        /// <summary>
        /// Fractions of the client size trimmed from each side to form WorkRectangle.
        /// </summary>
        protected const float scale_x = 0.05f;
        protected const float scale_y = 0.2f;
        /// <summary>
        /// Half-width and half-height of a marker, applied by Inflate around the stop's point.
        /// </summary>
        protected const float c_selected_width = 6f;
        protected const float c_selected_height = 10f;

        protected GradientColor gradient_color;
        protected bool use_gradient_color = true;
        
        protected Rectangle WorkRectangle
        {
            get
            {
                // Insets 5% on the left and right and 20% on the top and bottom; e.g. a 200×50
                // client gives X 10, width 180, Y 10, height 30.
                Rectangle work_create = ClientRectangle;
                work_create.X += (int)(ClientRectangle.Width * scale_x);
                work_create.Width -= (int)(ClientRectangle.Width * scale_x * 2);
                work_create.Y += (int)(ClientRectangle.Height * scale_y);
                work_create.Height -= (int)(ClientRectangle.Height * scale_y * 2);
                return work_create;
            }
        }
        public GradientColor GradientColor { get { return this.gradient_color; } set { this.gradient_color = value; } }
        public bool UseGradientColor { get { return use_gradient_color; } set { use_gradient_color = value; } }
        public InterpolationColor SelectedInterpolationColor
        {
            get
            {
                // Returns null when there is no gradient or no selected stop.
                if (gradient_color != null && cur_selected_color != -1)
                {
                    return gradient_color[cur_selected_color];
                }
                return null;
            }
        }

        protected int cur_selected_color = -1;
        public event EventHandler Selected;
        public event EventHandler Unselected;
        
        public event EventHandler Changed;

        public GradientColorBar()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Default stops are red at 0, blue at 0.5 and green at 1.
            gradient_color = new GradientColor();
            gradient_color.Add(new InterpolationColor(Color.Red, 0));
            gradient_color.Add(new InterpolationColor(Color.Blue, 0.5F));
            gradient_color.Add(new InterpolationColor(Color.Green, 1));
        }
        public void Initialize(GradientColor gradient_color)
        {
            // Clears the selection before swapping gradients so the old index can't point into the
            // new list.
            Unselect();
            this.gradient_color = gradient_color;
            Refresh();
        }
        protected void Refresh()
        {
        }
        public void DeleteSelected()
        {
            // Only interior stops are removed: index 0, the last index and -1 all fail the test,
            // so the ends at 0 and 1 stay; with three stops only index 1 can be deleted.
            if ((cur_selected_color > 0) && (cur_selected_color < gradient_color.Count - 1))
            {
                gradient_color.RemoveAt(cur_selected_color);
                Unselect();
                if (Changed != null) Changed(this, EventArgs.Empty);
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            //绘制边框
            Rectangle r = ClientRectangle;
            // One pixel less in width and height keeps the right and bottom border lines inside
            // the client area.
            Rectangle drawRect = new Rectangle(r.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
            e.Graphics.DrawRectangle(Pens.Silver, drawRect);

            DrawColorRectangle(e.Graphics);
            DrawSelector(e.Graphics);
        }
        protected void DrawColorRectangle(Graphics g)
        {
            if (use_gradient_color)
            {
                float angle = 0;
                LinearGradientBrush brush = null;
                // The red-to-green brush at angle 0 is what shows when there are fewer than two
                // stops; otherwise the ColorBlend replaces its colors.
                brush = new LinearGradientBrush(WorkRectangle, Color.Red, Color.Green, angle, false);
                if (gradient_color != null && gradient_color.Count >= 2)
                {
                    ColorBlend cb = new ColorBlend();
                    cb.Colors = gradient_color.ToColors();
                    // GDI+ requires blend positions to begin at 0 and end at 1; here the end stops
                    // can be neither dragged nor deleted.
                    cb.Positions = gradient_color.ToPositions();
                    brush.InterpolationColors = cb;
                }
                //绘制
                g.FillRectangle(brush, WorkRectangle);
                brush.Dispose();
            }
            else
            {
                // Flat mode paints each stop's color from its position to the next stop's
                // position, and the last stop fills to the right edge; e.g. positions 0, 0.5 and 1
                // on width 180 give bands 0–90 and 90–180, plus an empty one at 180.
                float[] ps = gradient_color.ToPositions();
                Color[] cs = gradient_color.ToColors();
                for (int i = 0; i < ps.Length; i++)
                {
                    float pos = ps[i];
                    Color color = cs[i];
                    Utilities.Geometry.Rectangle r1 = new Utilities.Geometry.Rectangle(WorkRectangle);
                    Utilities.Geometry.Rectangle area;
                    if (i == ps.Length - 1)
                        area = new Utilities.Geometry.Rectangle(r1.Left + r1.Width * pos
                            , r1.Top, r1.Width * (1 - pos), r1.Height);
                    else
                        area = new Utilities.Geometry.Rectangle(r1.Left + r1.Width * pos
                            , r1.Top, r1.Width * (ps[i + 1] - pos), r1.Height);
                    
                    g.FillRectangle(new SolidBrush(color), area.ToRectangleF());
                }
            }
        }

        private RectangleF PosToRectangle(double pos)
        {
            // The marker is centred on the stop's x at the top edge of the work area, so it
            // straddles that edge; e.g. left 10, width 180 and pos 0.5 give x 100 and a 12×20
            // rectangle from x 94 to 106.
            int x = (int)(WorkRectangle.Location.X + WorkRectangle.Width * pos);
            int y = (int)(WorkRectangle.Location.Y);
            RectangleF rectf = new RectangleF(x, y, 0, 0);
            rectf.Inflate(c_selected_width, c_selected_height);
            return rectf;
        }
        protected void DrawSelector(Graphics g)
        {
            for (int i = 0; i < gradient_color.Count; i++)
            {
                InterpolationColor ic = gradient_color[i];
                bool selected = (cur_selected_color == i);
                const float rate = 0.65F;
                RectangleF rectc = PosToRectangle(ic.position);
                // The upper 65% is the box, and the polygon adds a point at the bottom centre of
                // the full rectangle, giving a downward pointer.
                RectangleF rectf = new RectangleF(rectc.Left, rectc.Top, rectc.Width, rectc.Height * rate);
                RectangleF rectv = new RectangleF(rectc.Left, rectc.Top + rectc.Height * rate, rectc.Width, rectc.Height * (1 - rate));
                PointF[] points = { new PointF(rectf.Left,rectf.Top), new PointF(rectf.Right,rectf.Top),
                new PointF(rectf.Right,rectf.Bottom), new PointF((rectf.Left+rectf.Right)*0.5f,rectc.Bottom),
                new PointF(rectf.Left,rectf.Bottom),
                };
                if (selected)
                {
                    // Both hatch colors are blue, so a selected marker is solid blue.
                    HatchBrush brush = new HatchBrush(HatchStyle.DiagonalBrick, Color.Blue, Color.Blue);
                    g.FillPolygon(brush, points);
                }
                else
                {
                    g.FillPolygon(SystemBrushes.Control, points);
                    ControlPaint.DrawButton(g, Rectangle.Inflate(Rectangle.Ceiling(rectf), 1, 1), ButtonState.Normal);
                    using (SolidBrush brush = new SolidBrush(ic.color))
                    {
                        // Shows the stop's own color inset inside the button-styled box.
                        g.FillRectangle(brush, RectangleF.Inflate(rectf, -1.5f, -1.5f));
                    }
                    g.DrawPolygon(Pens.Black, points);
                }
            }
        }
        protected void Unselect()
        {
            if (cur_selected_color != -1)
            {
                // Unselected fires while the index is still set, so handlers can still read
                // SelectedInterpolationColor.
                if (Unselected != null) Unselected(this, EventArgs.Empty);
                cur_selected_color = -1;
                Invalidate();
            }
        }
        protected void Select(PointF last_mouse_point)
        {
            if (ClientRectangle.Contains((int)last_mouse_point.X, (int)last_mouse_point.Y))
            {
                // Where markers overlap, the lowest-index marker containing the point wins;
                // selecting another stop does not raise Unselected.
                for (int i = 0; i < gradient_color.Count; i++)
                {
                    InterpolationColor ic = gradient_color[i];
                    RectangleF rect = PosToRectangle(ic.position);
                    if (rect.Contains(last_mouse_point))
                    {
                        cur_selected_color = i;
                        //增加选择了的侦听事件
                        if (Selected != null) Selected(this, EventArgs.Empty);
                        Invalidate();
                        return;
                    }
                }
            }
            // A click outside the client area, or on no marker, clears the selection.
            Unselect();
        }
        
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Takes focus so key presses come to this control.
            this.Focus();
            PointF point = new PointF(e.X, e.Y);
            if (e.Button == MouseButtons.Left)
            {
                Select(point);
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            PointF point = new PointF(e.X, e.Y);
            // Only interior stops can be dragged, which keeps the end stops fixed.
            if (e.Button == MouseButtons.Left && this.cur_selected_color != -1 && cur_selected_color != 0
                && cur_selected_color != gradient_color.Count - 1)
            {
                // pos is the cursor's fraction of the work area; e.g. left 10, width 180 and X 55
                // give 0.25.
                float left = WorkRectangle.Left; //工作区域的左侧 
                float width = WorkRectangle.Width; //工作区域的width
                //当前坐标离工作区间的百分比
                float pos = (point.X - left) / width;
                // Positions are kept between the neighbouring stops, so dragging past either
                // neighbour is ignored.
                if (pos > gradient_color[cur_selected_color - 1].position
                    && pos < gradient_color[cur_selected_color + 1].position)
                {
                    // Changed fires before the new position is stored, so handlers still see the
                    // old one.
                    if (Changed!=null) Changed(this, EventArgs.Empty);
                    gradient_color[cur_selected_color].position = pos;
                    Invalidate();
                }
            }
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            PointF point = new PointF(e.X, e.Y);
            if (e.Button == MouseButtons.Left)
            {
                float left = WorkRectangle.Left;
                float width = WorkRectangle.Width;
                float pos = (point.X - left) / width; //当前坐标离工作区间的百分比
                // Strict bounds keep new stops off the fixed ends.
                if (pos > 0 && pos < 1)
                {
                    // Uses the gradient's own interpolated color at that point, so inserting
                    // leaves the bar looking the same. The returned index becomes the selection
                    // without raising Selected or Changed.
                    InterpolationColor ic = new InterpolationColor(gradient_color.InterpolateColor(pos), pos);
                    this.cur_selected_color = gradient_color.AddInterpolationColor(ic);
                    Invalidate();
                }
            }
        }
        protected override bool ProcessDialogKey(Keys keyData)
        {
            int step = 0;
            if ((keyData & Keys.Up) == Keys.Up) step = 1;
            if ((keyData & Keys.Down) == Keys.Down) step = -1;
            if ((keyData & Keys.Delete) == Keys.Delete) step *= 5;
            return base.ProcessDialogKey(keyData);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The work area and the markers are derived from the client size, so both must be
            // redrawn.
            Invalidate();
        }
    }
}
