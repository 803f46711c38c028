/*
 * Draws a polyline shape whose vertices are the shape's own point list, either open, as a closed
 * outline or as a filled polygon, optionally through a smoothed point list. UpdatePointList
 * chooses between the raw vertices and an interpolated list, and Draw, Contains and PointList read
 * that list. While the layer's ShapeManager has a shape being created, clicks append vertices and
 * a double-click ends creation. Otherwise OnMouseMove records the vertex or segment under the
 * cursor in test_point_list, and a later double-click in select mode deletes or inserts a vertex
 * from it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Utilities.Geometry;
using Utilities.Transform;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;
using DevExpress.XtraBars;
using Utilities.Drawing;
using VELVEMEX.ShapeFramework;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// 曲线
    /// </summary>
    [Serializable]
    public class Curve : Shape
    {
        /// <summary>
        /// 是否闭合
        /// </summary>
        protected bool closed;
        [DisplayName("是否闭合曲线")]
        [CategoryAttribute("Curve")]
        public bool Closed
        {
            get { return closed; }
            set { closed = value; }
        }

        /// <summary>
        /// 是否平滑处理
        /// </summary>
        protected bool smooth;
        [CategoryAttribute("Curve")]
        [DisplayName("是否平滑处理")]
        public bool Smooth
        {
            get { return smooth; }
            set { smooth = value; }
        }

        /// <summary>
        /// 是否填充
        /// </summary>
        protected bool fill;
        [CategoryAttribute("Curve")]
        [DisplayName("是否填充")]
        public bool Fill
        {
            get { return fill; }
            set { fill = value; }
        }

        /// <summary>
        /// 画笔
        /// </summary>
        protected Utilities.Drawing.Pen pen = new Utilities.Drawing.Pen(Color.Black);
        [CategoryAttribute("Curve")]
        [DisplayName("画笔")]
        public Utilities.Drawing.Pen Pen
        {
            get { return pen; }
            set { pen = value; }
        }

        /// <summary>
        /// 画刷
        /// </summary>
        protected Utilities.Drawing.Brush fill_brush = new Utilities.Drawing.SolidBrush(Color.Black);
        [DisplayName("画刷")]
        [CategoryAttribute("Curve")]
        public Utilities.Drawing.Brush FillBrush
        {
            get { return fill_brush; }
            set { fill_brush = value; }
        }

        /// <summary>
        /// Holds either the curve itself or a smoothed copy; a smoothed copy only reflects vertex
        /// edits after UpdatePointList runs again.
        /// </summary>
        protected List<Utilities.Geometry.Point> point_list;
        [Browsable(false)]
        public List<Utilities.Geometry.Point> PointList
        {
            get
            {
                // Built on first read; Draw also refreshes it on every paint.
                if (point_list == null)
                {
                    UpdatePointList();
                }
                return point_list;
            }
        }

        public Curve()
            : base()
        {
        }
        public Curve(ShapeLayer shape_layer)
            : base(shape_layer)
        {
        }
        public Curve(ShapeLayer shape_layer, bool closed)
            : base(shape_layer)
        {
            this.closed = closed;
        }
        public Curve(ShapeLayer shape_layer, Shape parent)
            : base(shape_layer, parent)
        {
        }
        public override Shape Clone()
        {
            // Created without a layer; Copy then brings over the base state and the curve
            // settings.
            Curve line = new Curve();
            line.Copy(this);
            return line;
        }
        public override void Copy(Shape other)
        {
            base.Copy(other);
            Curve p = other as Curve;
            // Pen and brush are cloned so the copy's styling can change without touching the
            // source; a source that is not a Curve only supplies base state.
            if (p != null)
            {
                this.Closed = p.Closed;
                this.Smooth = p.Smooth;
                this.Fill = p.Fill;
                this.Pen = p.Pen.Clone();
                this.FillBrush = p.FillBrush.Clone();

            }
        }

        protected override bool IsValid()
        {
            // A curve with no vertices is invalid even when the base check passes.
            return base.IsValid() && Count > 0;
        }

        public override void Draw(Graphics graphics, TransformMatrix matrix)
        {
            if (!visible)
                return;
            this.BeforeDraw(graphics, matrix);

            //画连接线
            this.UpdatePointList();
            PointF[] cents = Utilities.Geometry.Point.ToPointFArray(this.point_list);
            matrix.Physics_to_Logic(cents);

            // Zero or one vertex draws no line, but AfterDraw and base.Draw still run.
            if (cents.Length > 1)
            {
                // Two vertices give a single segment, whether or not the curve is closed.
                if (cents.Length == 2)
                {
                    //不管是否Closed都画线
                    graphics.DrawLines(this.pen.ToPen(), cents);
                }
                else if (!closed)//至少有三个点
                {
                    graphics.DrawLines(this.pen.ToPen(), cents);
                }
                else
                {
                    //填充多边形 
                    if (fill)
                    {
                        // The fill is painted first so the outline is drawn over its edge.
                        graphics.FillPolygon(this.fill_brush.ToBrush(), cents);
                    }
                    graphics.DrawPolygon(this.pen.ToPen(), cents);
                }
            }

            this.AfterDraw(graphics, matrix);
            base.Draw(graphics, matrix);
        }

        public void UpdatePointList()
        {
            if (this.smooth)
            {
                // The library builds a new list through the vertices, passing closed so a closed
                // curve is smoothed across its closing segment.
                this.point_list = Utilities.Geometry.Lines.InterpolationSmoothingCurve(this, closed);
            }
            else
            {
                // Without smoothing the list is the same object as the vertices, so vertex edits
                // show without another update.
                this.point_list = this;
            }
        }

        public override bool Contains(Utilities.Geometry.Point pt)
        {
            if (base.Contains(pt))
            {
                // SelectLines returns the hit segment's index or -1. The base test must pass
                // first, and because PointList is used, the smoothed path is tested when Smooth is
                // on.
                int id = Utilities.Geometry.Lines.SelectLines(pt, this.PointList, this.closed);
                if (id != -1)
                    return true;
            }
            return false;
        }

        public override bool OnMouseDown(object sender, MouseEventArgument e)
        {
            Utilities.Geometry.Point pt = e.Location;
            if (shape_layer.ShapeManager.CreatingShape != null)
            {
                // Skipping a click on the last vertex stops repeated clicks at one spot, such as
                // the two clicks of a double-click, from adding duplicate vertices.
                if (!this[this.Count - 1].Equals(pt))
                {
                    this.Add(pt);
                }
            }
            else
            {
                if (base.OnMouseDown(sender, e))
                {
                    return true;
                }
            }
            // The event is reported as handled on every path.
            return true;
        }

        public override bool OnMouseMove(object sender, MouseEventArgument e)
        {
            // Cleared on each move so an old hit never drives a later double-click.
            this.test_point_list.Clear();
            if (base.OnMouseMove(sender, e))
                return true;

            if (this.test_point_list.Count == 0)
            {
                Utilities.Geometry.Point m = e.Location;
                // During a left-button drag no hit test is made, so the list stays empty.
                if (!shape_layer.ShapeManager.MouseDown || e.Button != System.Windows.Forms.MouseButtons.Left)
                {
                    //test与控制点的距离
                    for (int i = 0; i < this.Count; i++)
                    {
                        // A 30-by-30 box around each vertex, in the vertices' own units. The first
                        // vertex found is stored alone, which marks a vertex hit.
                        Utilities.Geometry.Rectangle rect = Utilities.Geometry.Rectangle.FromCentralPoint(this[i], 30, 30);
                        if (rect.Contains(m))
                        {
                            this.test_point_list.Add(this[i]);
                            return false;
                        }
                    }

                    //test与直线的距离
                    if (!this.smooth)
                    {
                        int id = Utilities.Geometry.Lines.SelectLines(m, this, closed);
                        if (id != -1)
                        {
                            this.test_point_list.Add(this[id]);
                            // Both segment ends are stored, and % Count wraps the closing segment:
                            // with 4 vertices and id 3, the pair is this[3] and this[0].
                            this.test_point_list.Add(this[(id + 1) % this.Count]);
                        }
                    }
                }
            }
            return false;
        }
        public override bool OnMouseUp(object sender, MouseEventArgument e)
        {
            // Returning true means the base mouse-up never runs for a curve.
            return true;
        }
        public override bool OnMouseDoubleClick(object sender, MouseEventArgument e)
        {
            Utilities.Geometry.Point m = e.Location;
            bool flag = false;
            flag |= base.OnMouseDoubleClick(sender, e);
            if (!flag)
            {
                // Editing needs the select tool and this curve in the current selection, and it
                // relies on test_point_list from the latest OnMouseMove.
                if (shape_layer.ShapeManager.ToolbarState == ToolbarState.eSelect &&
                    this.shape_layer.ShapeManager.SelectedShapeList.IndexOf(this) != -1)
                {
                    // In select mode a double-click on a vertex deletes it, and a double-click on a
                    // segment inserts the click point after the segment's first vertex.
                    if (this.test_point_list.Count == 1)
                    {
                        this.Remove(this.test_point_list[0]);
                        this.selected_point_list.Remove(this.test_point_list[0]);
                        this.AfterControlPointChanged();
                        flag = true;
                    }
                    else if (this.test_point_list.Count == 2)
                    {
                        int index = this.IndexOf(this.test_point_list[0]);
                        // Inserting after the first end puts the point between the two. For the
                        // closing segment of 4 vertices, IndexOf gives 3 and the point is appended
                        // at index 4, between the last and first vertices.
                        this.Insert(index + 1, m);
                        this.AfterControlPointChanged();
                        flag = true;
                    }
                }
            }
            if (!flag)
            {
                // A double-click not used for editing while a shape is being created ends creation
                // and records the curve for undo as an insert.
                if (shape_layer.ShapeManager.CreatingShape != null)
                {
                    shape_layer.ShapeManager.CreatingShape = null;
                    shape_layer.ShapeManager.UndoManager.StoreChange(UndoChange.Operation.Insert, this);
                    flag = true;
                }
            }
            return flag;
        }

        public override bool OnMainMenuPopup(object sender, EventArgs e)
        {
            DevExpress.XtraBars.PopupMenu menu = sender as DevExpress.XtraBars.PopupMenu;
            if (menu != null)
            {
                // Shows the menu link at index 8 for curves, so the popup menu must have at least
                // nine links.
                menu.LinksPersistInfo[8].Item.Visibility = BarItemVisibility.Always;
            }
            return true;
        }

        public override string ToString()
        {
            return "Curve";
        }
    }
}
