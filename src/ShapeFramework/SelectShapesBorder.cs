/*
 * SelectShapesBorder keeps the bounding rectangle of the shape manager's selected shapes, draws it
 * as a dashed green frame with eight square handles, and turns left-button drags into changes of
 * that rectangle. Without a pressed button, OnMouseMove hit-tests the handles and the frame and
 * stores the result in BorderEditState; during a drag that state decides which edges move. Every
 * accepted change is passed as an old/new rectangle pair to each selected shape's
 * OnRectangleTransform, so shapes move or resize themselves. UpdateBorderRectangle has to be
 * called whenever the selection changes, because the border is not recomputed otherwise.
 */
namespace VELVEMEX.ShapeFramework
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Utilities.Geometry;
    using Utilities.Transform;
    using Utilities.Drawing;

    public class SelectShapesBorder
    {
        /// <summary>
        /// Handle size in logical pixels; it is multiplied by the viewport resolution wherever
        /// physical coordinates are needed.
        /// </summary>
        private static double s_operate_handle_grid_size = 6.0;
        private ShapeManager shape_manager;
        private Utilities.Geometry.Rectangle border_rectangle;
        /// <summary>
        /// The same list object the ShapeManager owns, so selection changes there are seen here
        /// without copying.
        /// </summary>
        private List<Shape> selected_shape_list;
        private BorderEditState border_edit_state;
        public ShapeManager ShapeManager
        {
            get { return this.shape_manager; }
        }
        public Utilities.Geometry.Rectangle BorderRectangle
        {
            get { return this.border_rectangle; }
        }
        public BorderEditState BorderEditState
        {
            get { return this.border_edit_state; }
        }
        public SelectShapesBorder(ShapeManager shape_manager)
        {
            this.shape_manager = shape_manager;
            this.selected_shape_list = shape_manager.SelectedShapeList;
        }

        public void UpdateBorderRectangle()
        {
            // An empty selection gets a zero-size border.
            if (this.selected_shape_list.Count == 0)
            {
                this.border_rectangle = new Utilities.Geometry.Rectangle(0, 0);
                return;
            }
            // Starting from the extreme doubles lets the first non-null rectangle set all four
            // edges; shapes whose BorderRectangle is null are skipped.
            double left = double.MaxValue;
            double top = double.MaxValue;
            double right = double.MinValue;
            double bottom = double.MinValue;
            for (int i = 0; i < this.selected_shape_list.Count; i++)
            {
                Utilities.Geometry.Rectangle rectangle = this.selected_shape_list[i].BorderRectangle;
                if (rectangle != null)
                {
                    if (left > rectangle.Left)
                    {
                        left = rectangle.Left;
                    }
                    if (top > rectangle.Top)
                    {
                        top = rectangle.Top;
                    }
                    if (right < rectangle.Right)
                    {
                        right = rectangle.Right;
                    }
                    if (bottom < rectangle.Bottom)
                    {
                        bottom = rectangle.Bottom;
                    }
                }
            }
            this.border_rectangle = Utilities.Geometry.Rectangle.FromLTRB(left, top, right, bottom);
        }

        private List<Utilities.Geometry.Rectangle> GetGridRectangleList()
        {
            List<Utilities.Geometry.Point> gridCentralPointList = GetGridCentralPointList();
            if (gridCentralPointList != null)
            {
                // Scaled by resolution so the handles have the same on-screen size at any zoom.
                double resolution = s_operate_handle_grid_size * this.shape_manager.Viewport.TransformMatrix.resolution;
                List<Utilities.Geometry.Rectangle> list2 = new List<Utilities.Geometry.Rectangle>(8);
                for (int i = 0; i < gridCentralPointList.Count; i++)
                {
                    list2.Add(Utilities.Geometry.Rectangle.FromCentralPoint(gridCentralPointList[i], resolution, resolution));
                }
                return list2;
            }
            return null;
        }

        private List<Utilities.Geometry.Point> GetGridCentralPointList()
        {
            if ((this.BorderRectangle == null) || this.BorderRectangle.IsEmpty)
            {
                return null;
            }
            double resolution = s_operate_handle_grid_size * this.shape_manager.Viewport.TransformMatrix.resolution;
            Utilities.Geometry.Rectangle rectangle = this.BorderRectangle.Clone();
            // Inflating by one handle size places the handles just outside the shapes' combined
            // bounds.
            rectangle.Inflate(resolution, resolution);
            // Corners first (left-top, right-top, right-bottom, left-bottom), then the left, top,
            // right and bottom midpoints; index i stands for BorderEditState value i + 1 in Draw
            // and OnMouseMove, so this order has to match that enum's order after eNone.
            return new List<Utilities.Geometry.Point>(8) { rectangle.LeftTop, rectangle.RightTop, rectangle.RightBottom, rectangle.LeftBottom, new Utilities.Geometry.Point(rectangle.Left, rectangle.Top + (rectangle.Height / 2.0)), new Utilities.Geometry.Point(rectangle.Left + (rectangle.Width / 2.0), rectangle.Top), new Utilities.Geometry.Point(rectangle.Left + rectangle.Width, rectangle.Top + (rectangle.Height / 2.0)), new Utilities.Geometry.Point(rectangle.Left + (rectangle.Width / 2.0), rectangle.Top + rectangle.Height) };
        }

        public virtual void Draw(Graphics graphics, Utilities.Transform.TransformMatrix matrix)
        {
            if (this.selected_shape_list.Count > 0)
            {
                // Handles and frame are in physical coordinates, so the view transform is applied
                // here and reset once drawing is done.
                graphics.Transform = matrix.matrix;
                Utilities.Drawing.SolidBrush brush = new Utilities.Drawing.SolidBrush(Color.Green);
                List<Utilities.Geometry.Rectangle> gridRectangleList = this.GetGridRectangleList();
                if (gridRectangleList != null)
                {
                    for (int i = 0; i < gridRectangleList.Count; i++)
                    {
                        brush.Color = Color.Green;
                        // The handle under the cursor (state i + 1) is drawn red, all others
                        // green.
                        if ((i + 1) == ((int)this.border_edit_state))
                        {
                            brush.Color = Color.Red;
                        }
                        graphics.FillRectangle(brush.ToBrush(), gridRectangleList[i].ToRectangle());
                    }
                }
                // A zero-width pen draws a one-pixel line whatever the transform's scale.
                System.Drawing.Pen pen = new System.Drawing.Pen(Color.Green, 0f);
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                graphics.DrawRectangle(pen, this.BorderRectangle.ToRectangle());
                graphics.ResetTransform();
            }
        }

        public void SelectBorderTransform(Utilities.Geometry.Rectangle old_rect, Utilities.Geometry.Rectangle new_rect)
        {
            // Shapes are notified only when the new rectangle differs from the old one by Equals.
            if (!old_rect.Equals(new_rect))
            {
                foreach (Shape shape in this.selected_shape_list)
                {
                    shape.OnRectangleTransform(old_rect, new_rect);
                }
            }
        }

        public bool OnMouseDown(object sender, MouseEventArgument e)
        {
            // Claims the press only when the cursor is on a handle, i.e. the state lies strictly
            // between eNone and eRegion; a press inside the frame returns false.
            if (((this.selected_shape_list.Count != 0) && (this.border_edit_state > BorderEditState.eNone)) && (this.border_edit_state < BorderEditState.eRegion))
            {
                return true;
            }
            return false;
        }

        public bool OnMouseMove(object sender, MouseEventArgument e)
        {
            Utilities.Geometry.Point location = e.Location;

            if (this.shape_manager.MouseDown && (e.Button == MouseButtons.Left))
            {

                if ((this.border_rectangle != null) && !this.border_rectangle.IsEmpty)
                {
                    // Snapshot of the border before this move, passed as the old rectangle to the
                    // shapes.
                    Utilities.Geometry.Rectangle rect = this.border_rectangle.Clone();
                    // Offset from ShapeManager.LastMouseDownPoint; each call applies this whole
                    // offset to the current border.
                    double dx = location.X - this.shape_manager.LastMouseDownPoint.X;
                    double dy = location.Y - this.shape_manager.LastMouseDownPoint.Y;
                    switch (this.border_edit_state)
                    {
                        // Moving X by dx and shrinking Width by dx keeps the right edge fixed,
                        // e.g. X 10, Width 50, dx 5 gives X 15, Width 45, right still 60.
                        case BorderEditState.eLeft:
                            this.border_rectangle.X += dx;
                            this.border_rectangle.Width -= dx;
                            break;

                        case BorderEditState.eTop:
                            this.border_rectangle.Y += dy;
                            this.border_rectangle.Height -= dy;
                            break;

                        // Right and bottom edges only change the size, as the left/top corner
                        // stays put.
                        case BorderEditState.eRight:
                            this.border_rectangle.Width += dx;
                            break;

                        case BorderEditState.eBottom:
                            this.border_rectangle.Height += dy;
                            break;

                        // Corner handles combine the two matching edge updates.
                        case BorderEditState.eLeftTop:
                            this.border_rectangle.X += dx;
                            this.border_rectangle.Width -= dx;
                            this.border_rectangle.Y += dy;
                            this.border_rectangle.Height -= dy;
                            break;

                        case BorderEditState.eRightTop:
                            this.border_rectangle.Width += dx;
                            this.border_rectangle.Y += dy;
                            this.border_rectangle.Height -= dy;
                            break;

                        case BorderEditState.eRightBottom:
                            this.border_rectangle.Width += dx;
                            this.border_rectangle.Height += dy;
                            break;

                        case BorderEditState.eLeftBottom:
                            this.border_rectangle.X += dx;
                            this.border_rectangle.Width -= dx;
                            this.border_rectangle.Height += dy;
                            break;
                        //自定义拖到多选对象当前位置
                        case BorderEditState.eRegion:
                            // Inside the frame the whole border moves without resizing.
                            this.border_rectangle.X += dx;
                            this.border_rectangle.Y += dy;
                            break;
                    }
                    // Shapes are updated only while both sides are at least 5 units in absolute
                    // size, so a flipped border is allowed but a nearly collapsed one is not
                    // passed on, though the border itself keeps the change.
                    if (Math.Abs(this.border_rectangle.Width) >= 5 && Math.Abs(this.border_rectangle.Height) >= 5)
                    {
                        this.SelectBorderTransform(rect, this.border_rectangle);
                    }

                    return true;
                }
            }
            else
            {
                // Hover: reset the state, then find which handle or region the cursor is over.
                List<Utilities.Geometry.Rectangle> rectangleList = this.GetGridRectangleList();
                if (rectangleList != null)
                {
                    this.border_edit_state = BorderEditState.eNone;
                    for (int i = 0; i < rectangleList.Count; i++)
                    {
                        // The first handle containing the cursor wins; the cursor icon is
                        // refreshed only for a handle hit.
                        if (rectangleList[i].Contains(location))
                        {
                            this.border_edit_state = (BorderEditState)(i + 1);
                            this.shape_manager.UpdateCursorIcons();
                            break;
                        }
                    }
                    // Checked after the handles, so where a handle square overlaps the frame the
                    // point counts as eRegion.
                    if (this.BorderRectangle.Contains(location))
                    {
                        this.border_edit_state = BorderEditState.eRegion;
                    }
                }
            }
            // Hovering never claims the event.
            return false;
        }

        public void OnMouseUp(object sender, MouseEventArgument e)
        {
        }
    }
}
