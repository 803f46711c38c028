/*
 * Draws a rubber-band line in inverted screen pixels while the left button drags over a parent
 * control, then raises select_line with the start and end points in the control's client
 * coordinates. The helper starts paused and handles mouse events only after IsPause is set to
 * false; a finished line of non-zero length pauses it again, so the caller must re-arm it for each
 * line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace VELVEMEX
{
    /// <summary>
    /// 在父控件上画橡皮筋线，拖动结束时报告起点和终点，然后重新暂停
    /// </summary>
    public class ReversibleLine
    {
        public delegate void SelectLine(object sender, PointF p1, PointF p2);
        public event SelectLine select_line;
        /// <summary>
        /// 开始时暂停，IsPause 置为 false 后才能画线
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
                // Pausing releases mouse capture, so the control stops holding the mouse.
                is_pause = value;
                if (is_pause)
                {
                    if (parent_control.Capture)
                    {
                        parent_control.Capture = false;
                    }
                }
            }
        }
        private Control parent_control;
        public ReversibleLine(Control parent)
        {
            this.parent_control = parent;
            this.parent_control.MouseDown += new MouseEventHandler(OnMouseDown);
            this.parent_control.MouseMove += new MouseEventHandler(OnMouseMove);
            this.parent_control.MouseUp += new MouseEventHandler(OnMouseUp);
        }
        Point start_point = Point.Empty;
        Point end_point = Point.Empty;
        bool is_mousedown = false;
        private void OnMouseDown(Object sender, MouseEventArgs e)
        {
            if (is_pause) return;
            if (e.Button != MouseButtons.Left) return;
            is_mousedown = true;
            // Capture keeps MouseMove and MouseUp coming to this control, and Cursor.Clip confines
            // the pointer to its screen rectangle, so the drag cannot end elsewhere and leave a
            // stray inverted line.
            this.parent_control.Capture = true;
            Cursor.Clip = this.parent_control.RectangleToScreen
                (new Rectangle(0, 0, this.parent_control.Width,
                    this.parent_control.Height));
            start_point = new Point(e.X, e.Y);
            end_point = start_point;
        }
        private void OnMouseMove(Object sender, MouseEventArgs e)
        {
            if (is_pause) return;
            if (!is_mousedown) return;
            // 反色画线，再画一次旧线即擦去
            DrawLine();
            end_point = new Point(e.X, e.Y);
            DrawLine();
        }
        private void OnMouseUp(Object sender, MouseEventArgs e)
        {
            if (is_pause) return;
            if (!is_mousedown) return;
            this.parent_control.Capture = false;
            Cursor.Clip = Rectangle.Empty;
            is_mousedown = false;
            // 擦去拖动时画的最后一条线
            DrawLine();
            // 长度为0的线不报告
            if (start_point != end_point)
            {
                if (select_line != null)
                {
                    // The shared shape manager is passed as the sender, not this helper, and Point
                    // converts implicitly to PointF.
                    select_line(GlobleManager.shape_manager, start_point, end_point);
                }
                // A click without movement leaves the helper armed, so the user can drag again.
                is_pause = true;
            }
            start_point = Point.Empty;
            end_point = Point.Empty;
        }
        private void DrawLine()
        {
            // DrawReversibleLine works in screen coordinates, so both client points are converted
            // first; drawing the same line twice restores the pixels.
            Point p1 = this.parent_control.PointToScreen(start_point);
            Point p2 = this.parent_control.PointToScreen(end_point);
            ControlPaint.DrawReversibleLine(p1, p2, Color.White);
        }
    }
}
