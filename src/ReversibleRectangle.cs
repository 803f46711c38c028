/*
 * Lets the user drag a dashed rectangle over a control with the left mouse button, and reports the
 * finished rectangle through Select_rectangle. The constructor hooks the control's mouse events.
 * IsPause gates every handler: mouse-down captures the mouse and clips the cursor to the control,
 * each move erases the old frame and draws a new one, and mouse-up erases the frame and raises the
 * event. The tool starts paused and pauses itself after each reported selection, so a caller must
 * set IsPause to false before every selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace VELVEMEX
{
    public class ReversibleRectangle
    {
        public delegate void SelectRectange(object sender, Rectangle e);
        public event SelectRectange Select_rectangle;
        /// <summary>
        /// Starts true, so the mouse handlers do nothing until a caller sets IsPause to false.
        /// </summary>
        private bool is_pause = true;
        public bool IsPause
        {
            get
            {
                return is_pause;
            }
            set
            {
                is_pause = value;
                // Pausing in the middle of a drag releases capture and the cursor clip, then
                // erases the frame by drawing it once more before clearing rect.
                if (is_pause)
                {
                    if (parent_control.Capture)
                    {
                        parent_control.Capture = false;
                    }
                    if (is_mousedown)
                    {
                        Cursor.Clip = Rectangle.Empty;
                        is_mousedown = false;
                        DrawRectangle();
                        rect = Rectangle.Empty;
                    }
                }
            }

        }
        private Control parent_control;
        public ReversibleRectangle(Control parent)
        {
            this.parent_control = parent;
            this.parent_control.MouseDown += new MouseEventHandler(OnMouseDown);
            this.parent_control.MouseMove += new MouseEventHandler(OnMouseMove);
            this.parent_control.MouseUp += new MouseEventHandler(OnMouseUp);
        }
        Rectangle rect = Rectangle.Empty;
        bool is_mousedown = false;
        private void OnMouseDown(Object sender, MouseEventArgs e)
        {
            if (is_pause) return;
            if (e.Button != MouseButtons.Left)return;
            is_mousedown = true;
            InitRectangle(new Point(e.X, e.Y));
        }
        private void OnMouseMove(Object sender, MouseEventArgs e)
        {
            if (is_pause) return;
            if (!is_mousedown) return;
            ResizeRectangle(new Point(e.X, e.Y));
        }
        private void OnMouseUp(Object sender, MouseEventArgs e)
        {
            if (is_pause) return;
            this.parent_control.Capture = false;
            Cursor.Clip = Rectangle.Empty;
            is_mousedown = false;
            DrawRectangle();
            // Only a rectangle with a nonzero X, Y, width and height is reported. For example, a
            // drag that starts at (0, 40) is dropped because X is 0. Dragging up or to the left
            // gives a negative width or height, which still passes.
            if (!rect.IsEmpty && rect.X != 0 && rect.Y != 0 && rect.Width != 0 && rect.Height != 0)
            {
                if (Select_rectangle != null)
                {
                    // The sender passed is GlobleManager.shape_manager, not this instance.
                    Select_rectangle(GlobleManager.shape_manager, rect);
                }
                // Sets the field directly rather than the property, so capture and redraw handling
                // are skipped. The next selection needs IsPause set to false again.
                is_pause = true;
            }
            rect = Rectangle.Empty;
        }
        private void InitRectangle(Point point)
        {
           
            this.parent_control.Capture = true;
            // Clips the pointer to the control's screen bounds for the length of the drag.
            Cursor.Clip = this.parent_control.RectangleToScreen
                (new Rectangle(0, 0, this.parent_control.Width,
                    this.parent_control.Height));
            rect = new Rectangle(point.X, point.Y, 0, 0);
        }
        private void ResizeRectangle(Point point)
        {
            // A reversible frame restores the pixels when it is drawn a second time. This first
            // call erases the previous frame, and the call after the size change draws the new
            // one.
            DrawRectangle();
            // The size is measured from the fixed start corner. Starting at X=100 and moving to
            // X=60 gives a width of -40.
            rect.Width = point.X - rect.Left;
            rect.Height = point.Y - rect.Top;
            DrawRectangle();
        }
        private void DrawRectangle()
        {
            // DrawReversibleFrame works in screen coordinates, so the client-coordinate rect is
            // converted first.
            Rectangle r = this.parent_control.RectangleToScreen(rect);
            ControlPaint.DrawReversibleFrame(r, Color.White, FrameStyle.Dashed);
        }
    }
}
