/*
 * Represents a two-point network line drawn by pressing, dragging and releasing the mouse, and
 * stored as a table row keyed by XID. While CreatingShape is set, OnMouseDown adds the press point
 * and OnMouseMove records the drag position that Draw uses for the segment from the first point.
 * OnMouseUp then adds the release point, ends creation and records an Insert for undo.
 * SaveToDatabase inserts or updates the row through ToDataRow, BeforeDelete removes it, and Copy
 * unlinks a clone from the table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Utilities.Geometry;
using Utilities.Transform;
using Utilities.Drawing;
using System.Drawing;
using System.Data;
using Point = Utilities.Geometry.Point;
using Rectangle = Utilities.Geometry.Rectangle;

namespace VELVEMEX.ShapeFramework
{
    [Serializable]
    public class WellNet : Curve
    {
        /// <summary>
        /// True once a row whose XID equals ID exists. It decides between update and insert, and
        /// whether BeforeDelete removes a row.
        /// </summary>
        bool fromtable = false;
        [Browsable(false)]
        public bool FromTable
        {
            get { return fromtable; }
            set { fromtable = value; }
        }
        //单位
        string dw = "";
        [DisplayName("单位"), Category("井网线")]
        public string DW
        {
            set { dw = value; }
            get { return dw; }
        }
        //区块
        string qk = "";
        [DisplayName("区块"), Category("井网线")]
        public string QK
        {
            set { qk = value; }
            get { return qk; }
        }
        //分类
        string fl = "";
        [DisplayName("分类"), Category("井网线")]
        public string FL
        {
            get { return fl; }
            set { fl = value; }
        }

        public WellNet()
            : base()
        {
            this.clip_region_type = ClipRegionType.eInBoundary;
        }

        /// <summary>
        /// Needs a layer with a reachable SelectorInfo for DW and QK. FL gets a fixed value.
        /// </summary>
        public WellNet(ShapeLayer shape_layer, bool closed)
            : base(shape_layer)
        {
            this.clip_region_type = ClipRegionType.eInBoundary;
            this.closed = closed;
            this.DW = this.shape_layer.ShapeManager.Manager.SelectorInfo.DW;
            this.QK = this.shape_layer.ShapeManager.Manager.SelectorInfo.QK;
            this.FL = "井网线";
        }

        /// <summary>
        /// Chains straight to the base constructor, so DW, QK and FL stay empty and
        /// clip_region_type keeps the base value.
        /// </summary>
        public WellNet(ShapeLayer shape_layer, List<Point> point_list, bool closed)
            : base(shape_layer)
        {
            this.closed = closed;

            for (int i = 0; i < point_list.Count; i++)
            {
                this.Add(point_list[i]);
            }
        }

        public override Shape Clone()
        {
            WellNet wn = new WellNet();
            wn.Copy(this);

            return wn;
        }

        public override void Copy(Shape other)
        {
            // Other must be a WellNet, because its DW, QK and FL are read directly. The copy is
            // unlinked from the table and marked edited, so the next save inserts a new row.
            WellNet wn = (other as WellNet);

            base.Copy(wn);

            this.FromTable = false;

            this.DW = wn.DW;
            this.QK = wn.QK;
            this.FL = wn.FL;

            this.Edited = true;
        }

        protected override bool IsValid()
        {
            return (base.IsValid() && Count > 0);
        }

        public override void Draw(Graphics graphics, TransformMatrix matrix)
        {
            if (!this.visible) return;

            BeforeDraw(graphics, matrix);

            PointF[] point_array = Point.ToPointFArray(this);

            matrix.Physics_to_Logic(point_array);
            // One point: the segment to the recorded drag position is drawn after invalidating the
            // box around it. Two points: the finished line is drawn and bounds its
            // BorderRectangle.
            if (point_array.Length == 1)
            {
                if (this.last_mouse_point != null)
                {
                    Rectangle rectangle = Rectangle.FromDiagonalPoint(this[0], this.last_mouse_point);
                    matrix.Physics_to_Logic(rectangle);
                    this.Invalidate(rectangle);

                    graphics.DrawLine(pen.ToPen(), point_array[0], last_mouse_point.ToPointF());
                }
            }
            else if (point_array.Length == 2)
            {
                graphics.DrawLines(pen.ToPen(), point_array);
                this.BorderRectangle = Rectangle.FromDiagonalPoint(this[0], this[1]);//根据井网的起点，终点来更新界线矩形。
            }

            AfterDraw(graphics, matrix);

            base.Draw(graphics, matrix);
        }

        //重载Contains()根据点击的点和井网的各点坐标来判断是否选中Shape。
        public override bool Contains(Point pt)
        {
            if (base.Contains(pt) && Lines.SelectLines(pt, this.PointList, this.closed) != -1)
            {
                return true;
            }

            return false;
        }

        //为井网添加点
        public override bool OnMouseDown(object sender, MouseEventArgument e)
        {
            Point pt = e.Location;
            if (this.shape_layer.ShapeManager.CreatingShape != null)
            {
                // A press on the last point adds nothing. This lookup needs at least one point to
                // be present already.
                if (!this[Count - 1].Equals(pt))
                {
                    this.Add(pt);
                }
            }
            else
            {
                base.OnMouseDown(sender, e);
            }

            return true;
        }

        Point last_mouse_point = null;//记录上一次鼠标移动的点

        //记录鼠标拖动的点，用于画始端点与鼠标的连线
        public override bool OnMouseMove(object sender, MouseEventArgument e)
        {
            // Clearing the list first lets the check below see only what the base handler added
            // during this move.
            this.test_point_list.Clear();

            if (base.OnMouseMove(sender, e)) return true;

            if (this.test_point_list.Count == 0)
            {
                //按下鼠标左键则记录点。
                if (this.shape_layer.ShapeManager.MouseDown && (e.Button == MouseButtons.Left))
                {
                    // The cursor's source coordinates are kept only while the left button is held.
                    last_mouse_point = new Point(e.SourceX, e.SourceY);
                }
            }

            return false;
        }

        public override bool OnMouseUp(object sender, MouseEventArgument e)
        {
            // Clearing the drag point stops the rubber-band segment.
            last_mouse_point = null;
            if (this.shape_layer.ShapeManager.CreatingShape != null)
            {
                Point pt = e.Location;
                // BorderRectangle is spanned from points 0 and 1, so at least two points must
                // exist after this add. Clearing CreatingShape stops later presses from adding
                // points.
                this.Add(pt);
                this.BorderRectangle = Rectangle.FromDiagonalPoint(this[0], this[1]);
                this.shape_layer.ShapeManager.CreatingShape = null;
                Invalidate();
                shape_layer.ShapeManager.UndoManager.StoreChange(UndoChange.Operation.Insert, this);
            }

            return true;
        }

        /// <summary>
        /// Returns true without calling base, as does OnMainMenuPopup, so the base handlers do not
        /// run for this shape.
        /// </summary>
        public override bool OnMouseDoubleClick(object sender, MouseEventArgument e)
        {
            return true;
        }

        public override bool OnMainMenuPopup(object sender, EventArgs e)
        {
            return true;
        }

        protected override void BeforeDelete()
        {
            if (this.shape_layer.DataLayer != null)
            {
                DataTable dt = this.shape_layer.DataLayer.DataTable;
                // A null DataTable returns before base.BeforeDelete.
                if (dt == null) return;

                if (fromtable)
                {
                    DataRow[] dr = dt.Select("XID = " + this.ID.ToString());
                    if (dr.Length > 0)
                        dr[0].Delete();
                }
            }

            base.BeforeDelete();
        }

        public override void SaveToDatabase()
        {
            // No column check is made here, and base.SaveToDatabase runs after Edited is cleared.
            DataTable dt = shape_layer.DataLayer.DataTable;
            if (dt == null) return;
            
            if (Edited)
            {
                if (this.fromtable)
                {
                    DataRow[] dr = dt.Select("XID = " + this.ID.ToString());
                    if (dr.Length > 0)
                    {
                        dr[0].BeginEdit();
                        this.ToDataRow(dt, dr[0], true);
                        dr[0].EndEdit();
                    }
                }
                else
                {
                    DataRow row = dt.NewRow();
                    this.ToDataRow(dt, row, false);
                    dt.Rows.Add(row);
                    this.ID = Convert.ToInt32(row["XID"]);
                    this.fromtable = true;
                }
            }
            Edited = false;
            base.SaveToDatabase();
        }

        private void ToDataRow(DataTable table, DataRow row, bool edit)
        {
            if (!edit)
            {
                // A new row gets the current maximum XID plus 1, or 1 when MAX returns DBNull on
                // an empty table. DW, QK and FL are written only on insert.
                object temp = (table.Compute("MAX(XID)", ""));
                int xid = 0;
                if (temp.GetType() == (typeof(System.DBNull)))
                {
                    xid = 0;
                }
                else
                {
                    xid = int.Parse(table.Compute("MAX(XID)", "").ToString());
                }
                row["DW"] = this.DW;
                row["QK"] = this.QK;
                row["FL"] = this.FL;
                row["XID"] = xid + 1;
            }

            string DD = "";
            // Coordinates use default formatting without rounding, so (12.34, 5) becomes "12.34 5
            // " under a culture that uses a dot for decimals.
            for (int i = 0; i < Count; i++)
                DD += this[i].X.ToString() + " " + this[i].Y.ToString() + " ";
            row["DD"] = DD;
            // Width, colour and dash style are written only when the table has those columns.
            if (table.Columns.Contains("XKD"))
                row["XKD"] = Pen.Width.ToString();
            if (table.Columns.Contains("XYS"))
                row["XYS"] = Utilities.StringFormat.StringFormat.FromColor(Pen.Color);
            if (table.Columns.Contains("XLB"))
                row["XLB"] = ((int)Pen.DashStyle).ToString();
        }

        public override string ToString()
        {
            return "WellNet";
        }
    }
}
