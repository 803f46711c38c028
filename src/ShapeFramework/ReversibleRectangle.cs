/*
 * ReversibleRectangle draws a rubber-band selection frame on a control with reversible screen
 * frames and reports the final rectangle. A left-button press starts a zero-size rectangle at the
 * cursor, each move erases the old frame by drawing it again and draws the resized one, and
 * release erases the last frame, raises OnSelectRectangle and resets. Setting IsPause makes all
 * three mouse handlers do nothing, so a drag in progress is neither updated nor finished while
 * paused.
 */
namespace VELVEMEX.ShapeFramework
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Utilities.Geometry;
    using Utilities.Transform;

    public class ReversibleRectangle
    {
        private Control parent_control;
        private bool mouse_down;
        private bool is_pause;
        private Utilities.Geometry.Rectangle rect;
        private SelectRectange ap;
        public event SelectRectange OnSelectRectangle
        {
            add
            {
                // Subscribers are combined into one multicast delegate that OnMouseUp invokes with
                // the final rectangle.
                this.ap = (SelectRectange)Delegate.Combine(this.ap, value);
            }
            remove
            {
                this.ap = (SelectRectange)Delegate.Remove(this.ap, value);
            }
        }
        public bool IsPause
        {
            get { return this.is_pause; }
            set { this.is_pause = value; }
        }
        public ReversibleRectangle(Control parent)
        {
            this.parent_control = parent;
            this.rect = new Utilities.Geometry.Rectangle(0, 0);
        }

        public void OnMouseDown(object sender, MouseEventArgument e)
        {
            Utilities.Geometry.Point point = new Utilities.Geometry.Point(e.SourceX, e.SourceY);
            if (!this.is_pause && (e.Button == MouseButtons.Left))
            {
                this.mouse_down = true;
                this.InitRectangle(point);
            }
        }

    

        public void OnMouseMove(object sender, MouseEventArgument e)
        {
            Utilities.Geometry.Point point = new Utilities.Geometry.Point(e.SourceX, e.SourceY);
            if (!this.is_pause && this.mouse_down)
            {
                this.ResizeRectangle(point);
            }
        }

        public void OnMouseUp(object sender, MouseEventArgument e)
        {
            if (!this.is_pause)
            {
                this.mouse_down = false;
                // A click without a drag leaves the rectangle empty, so nothing is erased and no
                // event is raised.
                if (!this.rect.IsEmpty)
                {
                    // Drawing the same reversible frame a second time restores the screen, so this
                    // removes the last frame before reporting.
                    this.DrawRectangle();
                    if (this.ap != null)
                    {
                        this.ap(this, this.rect);
                    }
                }
                this.rect = new Utilities.Geometry.Rectangle();
            }
        }

        private void InitRectangle(Utilities.Geometry.Point point)
        {
            this.rect = new Utilities.Geometry.Rectangle(point);
        }

        private void ResizeRectangle(Utilities.Geometry.Point point)
        {
            // Erase the previous frame, resize from the fixed left/top corner to the cursor, then
            // draw the new frame; dragging up or left gives negative width or height.
            this.DrawRectangle();
            this.rect.Width = point.X - this.rect.Left;
            this.rect.Height = point.Y - this.rect.Top;
            this.DrawRectangle();
        }

        private void DrawRectangle()
        {
            // The rectangle is in the control's client coordinates, while DrawReversibleFrame
            // works in screen coordinates, hence RectangleToScreen.
            ControlPaint.DrawReversibleFrame(this.parent_control.RectangleToScreen(this.rect.ToRectangle()), Color.Green, FrameStyle.Dashed);
        }

        public delegate void SelectRectange(object sender, Utilities.Geometry.Rectangle rect);
    }
}
