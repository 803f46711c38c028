/*
 * Base type for map shapes: each shape is itself a list of control points and adds itself to its
 * ShapeLayer when constructed. Point selection tests the cached BorderRectangle, which is
 * recomputed only after AfterControlPointChanged marks it dirty; rectangle selection tests every
 * control point. Mouse handling runs in steps. A move that is not a left-button drag collects the
 * control points under the cursor into test_point_list. A left press copies them to
 * selected_point_list. A left drag then offsets them and calls AfterControlPointChanged.
 * BeforeDraw and AfterDraw set and clear the clip region around drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Utilities.Transform;
using Utilities.Geometry;
using System.ComponentModel;
using Rectangle = Utilities.Geometry.Rectangle;
using Point = Utilities.Geometry.Point;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// Shape 是地质图上所有图形的基类，实现了控制点的绘制、选择、拖动等功能。
    /// </summary>
    [Serializable]
    public class Shape : List<Point>
    {
        /// <summary>
        /// Not serialized, so a shape restored by Deserialize has no layer until one is assigned
        /// through ShapeLayer.
        /// </summary>
        [NonSerialized]
        protected ShapeLayer shape_layer;
        protected int id;
        /// <summary>
        /// Only read here, by ShapeType, Copy and Equals; the base never sets it, so it stays 0
        /// unless a subclass assigns it.
        /// </summary>
        protected int shape_type;
        protected Shape parent;
        protected List<Shape> childrens;
        protected bool screen_coordinate;
        [NonSerialized]
        protected bool border_rectangle_dirty;
        [NonSerialized]
        public bool Edited;
        /// <summary>
        /// When true, Draw marks each control point with a red dot.
        /// </summary>
        [NonSerialized]
        public bool Tested;
        /// <summary>
        /// Cached bounds, possibly null; read it through BorderRectangle so that a dirty or missing
        /// value is rebuilt first.
        /// </summary>
        protected Rectangle border_rectangle;
        protected bool seleted;
        [NonSerialized]
        protected Shape undo_shape;

        protected string name = "None";
        protected string caption = "None";
        protected string tooltip = "";
        /// <summary>
        /// Control points picked by the last left press; they are drawn filled and moved by a drag.
        /// </summary>
        protected List<Point> selected_point_list = new List<Point>();
        /// <summary>
        /// Control points under the cursor at the last hover, rebuilt on each move that is not a
        /// left-button drag.
        /// </summary>
        protected List<Point> test_point_list = new List<Point>(2);
        protected bool visible = true;
        protected bool can_selected = true;
        protected bool can_drag = true;
        protected bool can_edit = true;
        protected ClipRegionType clip_region_type = ClipRegionType.eInCanvas;

        /// <summary>
        /// 控制点的显示尺寸
        /// </summary>
        [NonSerialized]
        protected static double s_control_point_grid_size = 4d;

        [Browsable(false)]
        public ShapeLayer ShapeLayer
        {
            get { return shape_layer; }
            set { shape_layer = value; }
        }

        [Browsable(false)]
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        [DefaultValue("")]
        [DisplayName("图形名称")]
        [Category("Shape")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [DisplayName("图形显示名称")]
        [DefaultValue("")]
        [Category("Shape")]
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        [DefaultValue("")]
        [DisplayName("悬浮提示")]
        [Category("Shape")]
        public string Tooltip
        {
            get { return tooltip; }
            set { tooltip = value; }
        }

        [DisplayName("图形类型")]
        [DefaultValue(0)]
        [Category("Shape")]
        public int ShapeType
        {
            get { return shape_type; }
        }

        [Browsable(false)]
        public Shape Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        [Browsable(false)]
        public List<Shape> Childrens
        {
            get { return childrens; }
            set { childrens = value; }
        }

        [Browsable(false)]
        public bool ScreenCoordinate
        {
            get { return screen_coordinate; }
            set { screen_coordinate = value; }
        }

        [Browsable(false)]
        public virtual Rectangle BorderRectangle
        {
            get
            {
                // Rebuilt from the control points only when missing or dirty. It is inflated by
                // the shared static s_control_point_grid_size, the same value that sizes the
                // control-point squares, so squares at the edges stay inside the hit area.
                if (object.ReferenceEquals(border_rectangle, null) || border_rectangle_dirty)
                {
                    border_rectangle = Lines.ToBorderRectangle(this);
                    // A null result is not inflated, and it is computed again on the next read
                    // because the null check at the top fires again.
                    if (!object.ReferenceEquals(border_rectangle, null))
                    {
                        border_rectangle.Inflate(s_control_point_grid_size, s_control_point_grid_size);
                    }
                    border_rectangle_dirty = false;
                }
                return border_rectangle;
            }
            set
            {
                border_rectangle = value;
            }
        }

        [Browsable(false)]
        public List<Point> SelectedPointList
        {
            get { return selected_point_list; }
            set { selected_point_list = value; }
        }

        [Browsable(false)]
        public List<Point> TestPointList
        {
            get { return test_point_list; }
        }

        [DefaultValue(true)]
        [Category("Shape")]
        [DisplayName("是否显示")]
        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        [DisplayName("是否可以选中")]
        [Category("Shape")]
        [DefaultValue(true)]
        public bool CanSelected
        {
            get { return can_selected; }
            set { can_selected = value; }
        }

        [DefaultValue(false)]
        [DisplayName("是否选中")]
        [Category("Shape")]
        public bool Selected
        {
            get { return seleted; }
            set { seleted = value; }
        }

        [DisplayName("是否可以拖动")]
        [Category("Shape")]
        [DefaultValue(true)]
        public bool CanDrag
        {
            get { return can_drag; }
            set { can_drag = value; }
        }

        [DefaultValue(true)]
        [DisplayName("是否可以编辑")]
        [Category("Shape")]
        public bool CanEdit
        {
            get { return can_edit; }
            set { can_edit = value; }
        }

        [Browsable(false)]
        public Shape UndoShape
        {
            get { return undo_shape; }
            set { undo_shape = value; }
        }

        /// <summary>
        /// 以空格分隔的控制点坐标串
        /// </summary>
        public string ControlPointListString
        {
            get
            {
                string result = "";
                for (int i = 0; i < Count; i++)
                {
                    // Coordinates are joined with single spaces, so points (1,2) and (3,4) give "1
                    // 2 3 4"; a shape with no points gives an empty string.
                    result = result + this[i].X + " " + this[i].Y;
                    if (i != Count - 1)
                    {
                        result += " ";
                    }
                }
                return result;
            }
        }

        public ClipRegionType ClipRegionType
        {
            get { return clip_region_type; }
            set { clip_region_type = value; }
        }

        /// <summary>
        /// Adds nothing to a layer; Clone uses this constructor, so copies stay outside every layer
        /// unless added.
        /// </summary>
        public Shape()
        {
        }

        public Shape(ShapeLayer shape_layer)
            : this(shape_layer, null, null)
        {
        }

        public Shape(ShapeLayer shape_layer, Shape parent)
            : this(shape_layer, parent, null)
        {
        }

        public Shape(ShapeLayer shape_layer, Shape parent, string name)
        {
            this.parent = parent;
            this.shape_layer = shape_layer;
            // Without a name, both name and caption take the virtual ToString, so a subclass's
            // override supplies the default.
            if (name != null)
            {
                this.name = name;
                caption = name;
            }
            else
            {
                this.name = ToString();
                caption = ToString();
            }
            // Runs last, after the fields are set, because AfterAdd refreshes the tree list and
            // canvas through shape_layer; shape_layer must not be null here.
            AddSelf();
        }

        public virtual Shape Clone()
        {
            // Builds a plain Shape even when called on a subclass, unless overridden, and skips
            // layer registration.
            Shape shape = new Shape();
            shape.Copy(this);
            return shape;
        }

        /// <summary>
        /// The points are replaced with clones, and the children list is new but holds the same
        /// child shapes. Caption, tooltip, CanEdit and the layer are not copied.
        /// </summary>
        public virtual void Copy(Shape other)
        {
            Parent = other.parent;
            ID = other.ID;
            name = other.Name;
            shape_type = other.ShapeType;
            Clear();
            foreach (Point pt in other)
            {
                Add(pt.Clone());
            }
            Visible = other.Visible;
            CanSelected = other.CanSelected;
            CanDrag = other.CanDrag;
            if (other.Childrens != null)
            {
                Childrens = new List<Shape>(other.Childrens.Count);
                foreach (Shape child in other.Childrens)
                {
                    Childrens.Add(child);
                }
            }
        }

        /// <summary>
        /// Shapes with the same ShapeType compare equal whatever their points; other must not be
        /// null.
        /// </summary>
        public virtual bool Equals(Shape other)
        {
            return ShapeType == other.ShapeType;
        }

        /// <summary>
        /// 绘制前设置剪切区域
        /// </summary>
        public virtual void BeforeDraw(Graphics graphics, TransformMatrix matrix)
        {
            Region region = shape_layer.ShapeManager.GetClipRegion(clip_region_type);
            // eInBoundary is the only type whose region is transformed by matrix and intersected
            // with the canvas region. When no boundary region exists it falls back to the canvas
            // region. Every other type is used as returned.
            if (clip_region_type == ClipRegionType.eInBoundary)
            {
                if (region != null)
                {
                    region.Transform(matrix.matrix);
                    Region canvas_region = shape_layer.ShapeManager.GetClipRegion(ClipRegionType.eInCanvas);
                    region.Intersect(canvas_region);
                }
                else
                {
                    region = shape_layer.ShapeManager.GetClipRegion(ClipRegionType.eInCanvas);
                }
            }
            // Replace discards any earlier clip, so AfterDraw's ResetClip must follow every
            // BeforeDraw.
            graphics.SetClip(region, CombineMode.Replace);
        }

        public virtual void Draw(Graphics graphics, TransformMatrix matrix)
        {
            BeforeDraw(graphics, matrix);
            DrawControlPointList(graphics, matrix);
            if (Tested)
            {
                graphics.Transform = matrix.matrix;
                for (int i = 0; i < Count; i++)
                {
                    Rectangle rect = Rectangle.FromCentralPoint(this[i], 4d * matrix.resolution, 4d * matrix.resolution);
                    graphics.FillEllipse(new SolidBrush(Color.Red), rect.ToRectangle());
                }
                graphics.ResetTransform();
            }
            AfterDraw(graphics, matrix);
        }

        public virtual void AfterDraw(Graphics graphics, TransformMatrix matrix)
        {
            graphics.ResetClip();
        }

        public void DrawBorderRectangle(Graphics graphics, TransformMatrix matrix)
        {
            if (!object.ReferenceEquals(BorderRectangle, null))
            {
                graphics.Transform = matrix.matrix;
                Pen pen = new Pen(Color.Blue, 1f);
                pen.DashStyle = DashStyle.Dash;
                graphics.DrawRectangle(pen, BorderRectangle.ToRectangle());
                graphics.ResetTransform();
            }
        }

        public void DrawControlPointList(Graphics graphics, TransformMatrix matrix)
        {
            // Drawing also prunes: outside shape creation, a shape that fails IsValid (no points,
            // in the base) deletes itself here and draws nothing.
            if (shape_layer.ShapeManager.CreatingShape == null && !IsValid())
            {
                DeleteSelf();
                return;
            }
            if (seleted && Count != 0)
            {
                graphics.Transform = matrix.matrix;
                // A pen of width 0 draws one-pixel lines whatever the transform.
                Pen pen = new Pen(Color.Blue, 0f);
                Brush brush = new SolidBrush(Color.Blue);
                // Control-point squares scale with matrix.resolution, while test-point squares
                // below use a fixed 6 units.
                double size = s_control_point_grid_size * matrix.resolution;
                for (int i = 0; i < Count; i++)
                {
                    Rectangle rect = Rectangle.FromCentralPoint(this[i], size, size);
                    graphics.DrawRectangle(pen, rect.ToRectangle());
                }
                for (int i = 0; i < selected_point_list.Count; i++)
                {
                    Rectangle rect = Rectangle.FromCentralPoint(selected_point_list[i], size, size);
                    graphics.FillRectangle(brush, rect.ToRectangle());
                }
                for (int i = 0; i < test_point_list.Count; i++)
                {
                    Rectangle rect = Rectangle.FromCentralPoint(test_point_list[i], 6d, 6d);
                    graphics.DrawRectangle(pen, rect.ToRectangle());
                }
                graphics.ResetTransform();
            }
        }

        public void Invalidate()
        {
            // Passes a clone because the overload calls Inflate on the rectangle it receives;
            // Inflate changes its target in place, as the BorderRectangle getter relies on.
            Invalidate(BorderRectangle.Clone());
        }

        public void Invalidate(Rectangle rect)
        {
            // Enlarges the given rectangle by 10 before asking the canvas to repaint that area.
            rect.Inflate(10d, 10d);
            shape_layer.ShapeManager.Canvas.Invalidate(rect);
        }

        public void SendToTop()
        {
            // The cast makes this List<Shape>.Contains on the layer, so shapes not in the layer
            // are left alone. SendToTop appends to the end of the list and SendToBottom inserts at
            // index 0.
            if (((List<Shape>)shape_layer).Contains(this))
            {
                shape_layer.Remove(this);
                shape_layer.Add(this);
            }
        }

        public void SendToBottom()
        {
            if (((List<Shape>)shape_layer).Contains(this))
            {
                shape_layer.Remove(this);
                shape_layer.Insert(0, this);
            }
        }

        public void SendToUp()
        {
            // Swaps with the next entry; for example, index 2 of 5 moves to index 3.
            int index = shape_layer.IndexOf(this);
            // Moving up means a higher index; the last item is left in place.
            if (shape_layer.Count > 1 && index < shape_layer.Count - 1)
            {
                shape_layer.RemoveAt(index);
                shape_layer.Insert(index + 1, this);
            }
        }

        public void SendToDown()
        {
            int index = shape_layer.IndexOf(this);
            // Index 0 stays put, as does a shape that is not found (-1); index 3 moves to 2.
            if (index > 0)
            {
                shape_layer.RemoveAt(index);
                shape_layer.Insert(index - 1, this);
            }
        }

        public virtual void Load()
        {
        }

        public virtual void Save()
        {
        }

        public virtual void SaveToDatabase()
        {
        }

        public virtual void SaveToFile()
        {
        }

        public virtual void XmlSerialize()
        {
            // Writes this shape to a fixed path; XmlDeserialize reads that file back and loads it
            // into this shape through Copy.
            Utilities.Serialize.XmlSerializer serializer = new Utilities.Serialize.XmlSerializer();
            serializer.Serialize(this, "C:\\Documents and Settings\\Administrator\\桌面\\shape.obj");
            serializer.Dispose();
        }

        public virtual void XmlDeserialize()
        {
            Utilities.Serialize.XmlDeserializer deserializer = new Utilities.Serialize.XmlDeserializer();
            Shape shape = deserializer.Deserialize("C:\\Documents and Settings\\Administrator\\桌面\\shape.obj") as Shape;
            Copy(shape);
            deserializer.Dispose();
        }

        public virtual byte[] Serialize(Shape shape)
        {
            // Binary round trip through the helper; shape_layer and the other NonSerialized fields
            // come back with default values.
            return Utilities.Serialize.SerializeHelper.BinarySerialize(shape);
        }

        public virtual Shape Deserialize(byte[] pBytes)
        {
            Shape shape = Utilities.Serialize.SerializeHelper.BinaryDeserialize(pBytes) as Shape;
            return shape;
        }

        public virtual bool Contains(Point pt)
        {
            // Hit test against the inflated bounds, so a point just outside the control points
            // still counts; null bounds contain nothing.
            return !object.ReferenceEquals(BorderRectangle, null) && BorderRectangle.Contains(pt);
        }

        public bool Select(Point pt)
        {
            // A miss clears Selected, so each call overwrites the previous selection state.
            if (visible && CanSelected && Contains(pt))
            {
                Selected = true;
                return true;
            }
            Selected = false;
            return false;
        }

        public bool Select(MouseEventArgument e)
        {
            Point pt = e.Location;
            return Select(pt);
        }

        public virtual bool Contains(Rectangle rc)
        {
            // True only when every control point lies in rc; a shape with no points is never
            // contained.
            if (Count != 0)
            {
                bool contains = true;
                for (int i = 0; i < Count; i++)
                {
                    contains &= rc.Contains(this[i]);
                }
                return contains;
            }
            return false;
        }

        public bool Select(Rectangle rc)
        {
            // Only top-level shapes, those with no parent, can be selected by rectangle.
            if (visible && CanSelected && parent == null && Contains(rc))
            {
                Selected = true;
                return true;
            }
            Selected = false;
            return false;
        }

        protected virtual void AfterAdd()
        {
            // Refreshes the layer tree and repaints the whole canvas after each add.
            shape_layer.ShapeManager.Manager.MainForm.UpdateShapeLayerTreeList();
            shape_layer.ShapeManager.Canvas.Invalidate();
        }

        public void AddSelf()
        {
            shape_layer.Add(this);
            AfterAdd();
        }

        protected virtual void BeforeDelete()
        {
            // Overrides must call this base so that the shape leaves the manager's selection list.
            shape_layer.ShapeManager.SelectedShapeList.Remove(this);
        }

        protected virtual void AfterDelete()
        {
            shape_layer.ShapeManager.SelectShapesBorder.UpdateBorderRectangle();
            shape_layer.ShapeManager.Manager.MainForm.UpdateShapeLayerTreeList();
            shape_layer.ShapeManager.Canvas.Invalidate();
        }

        public void DeleteSelf()
        {
            // Order: the delete hook, removal from the layer, each child deleted recursively
            // through its own DeleteSelf, then the UI refresh.
            BeforeDelete();
            shape_layer.Remove(this);
            if (childrens != null)
            {
                for (int i = 0; i < childrens.Count; i++)
                {
                    childrens[i].DeleteSelf();
                }
            }
            AfterDelete();
        }

        public void Reset()
        {
            // Unlike DeleteSelf, this skips BeforeDelete and AfterDelete for the shape itself, so
            // it stays in SelectedShapeList and no refresh runs; its children still go through
            // DeleteSelf.
            shape_layer.Remove(this);
            if (childrens != null)
            {
                for (int i = 0; i < childrens.Count; i++)
                {
                    childrens[i].DeleteSelf();
                }
            }
        }

        protected virtual bool IsValid()
        {
            // Base rule: a shape needs at least one point, and DrawControlPointList deletes shapes
            // that fail it.
            return Count != 0;
        }

        public virtual void AfterControlPointChanged()
        {
            // Marks the bounds for lazy recomputation, refreshes the selection border, takes the
            // undo snapshot only when none is held, and sets the manager's ControlPointChanged
            // flag.
            border_rectangle_dirty = true;
            shape_layer.ShapeManager.SelectShapesBorder.UpdateBorderRectangle();
            if (undo_shape == null)
            {
                undo_shape = Clone();
            }
            shape_layer.ShapeManager.ControlPointChanged = true;
        }

        public virtual void OnRectangleTransform(Rectangle old_rect, Rectangle new_rect)
        {
            Rectangle.RectangleTransform(this, old_rect, new_rect);
            AfterControlPointChanged();
        }

        public void OffsetShape(double dx, double dy)
        {
            foreach (Point pt in this)
            {
                // Moves every control point by the same offset; children are not moved here, so
                // OnMouseMove offsets them itself.
                pt.Offset(dx, dy);
            }
            AfterControlPointChanged();
        }

        public virtual bool OnMouseDown(object sender, MouseEventArgument e)
        {
            // Only a left press replaces the selection, copying whatever was under the cursor at
            // the last hover; other buttons keep it. The method always returns true.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                selected_point_list.Clear();
                selected_point_list.AddRange(test_point_list.ToArray());
            }
            return true;
        }

        public virtual bool OnMouseMove(object sender, MouseEventArgument e)
        {
            Point pt = e.Location;
            if (shape_layer.ShapeManager.MouseDown && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Offset from the last press point: pressed at (10,10) with the cursor now at
                // (13,8) gives dx 3 and dy -2.
                double dx = pt.X - shape_layer.ShapeManager.LastMouseDownPoint.X;
                double dy = pt.Y - shape_layer.ShapeManager.LastMouseDownPoint.Y;
                // A one-point shape whose only point is selected moves as a whole, children
                // included, and only when CanDrag. Otherwise only the selected points move.
                if (selected_point_list.Count == 1 && Count == 1 && selected_point_list[0].Equals(this[0]))
                {
                    //只有一个控制点时整体拖动
                    if (CanDrag)
                    {
                        OffsetShape(dx, dy);
                        if (childrens != null && childrens.Count > 0)
                        {
                            foreach (Shape child in childrens)
                            {
                                child.OffsetShape(dx, dy);
                            }
                        }
                    }
                }
                else
                {
                    foreach (Point selected in selected_point_list)
                    {
                        selected.Offset(dx, dy);
                    }
                }
                // Skipped when nothing is selected, so an empty drag leaves the bounds, undo
                // snapshot and manager flag unchanged; the return value reports whether a drag
                // moved points.
                if (selected_point_list.Count != 0)
                {
                    AfterControlPointChanged();
                }
                shape_layer.ShapeManager.UpdateCursorIcons();
                return selected_point_list.Count != 0;
            }

            test_point_list.Clear();
            // Points are tested only when the cursor is inside the bounds. Each point is hit when
            // the cursor falls in a square of side Lines.select_min_dis centred on it.
            if (Contains(pt))
            {
                for (int i = 0; i < Count; i++)
                {
                    double size = Lines.select_min_dis;
                    Rectangle rect = Rectangle.FromCentralPoint(this[i], size, size);
                    if (rect.Contains(pt))
                    {
                        test_point_list.Add(this[i]);
                    }
                }
            }
            shape_layer.ShapeManager.UpdateCursorIcons();
            return false;
        }

        public virtual bool OnMouseUp(object sender, MouseEventArgument e)
        {
            // The base mouse, menu and click hooks do nothing and return false; subclasses
            // override them.
            return false;
        }

        public virtual bool OnMouseDoubleClick(object sender, MouseEventArgument e)
        {
            return false;
        }

        public virtual bool OnMouseWheel(object sender, MouseEventArgument e)
        {
            return false;
        }

        public virtual bool OnMainMenuPopup(object sender, EventArgs e)
        {
            return false;
        }

        public virtual bool OnMouseClick(object sender, MouseEventArgument e)
        {
            return false;
        }

        public virtual void PropertyChanged(string property_name)
        {
        }

        public Point[] ToPointArray()
        {
            Point[] points = new Point[Count];
            for (int i = 0; i < Count; i++)
            {
                points[i] = this[i].Clone();
            }
            return points;
        }

        public List<Point> ToPointList()
        {
            List<Point> points = new List<Point>(Count);
            for (int i = 0; i < Count; i++)
            {
                points.Add(this[i].Clone());
            }
            return points;
        }

        public override string ToString()
        {
            // Also serves as the default name and caption when the constructor is given no name.
            return "Shape";
        }
    }
}
