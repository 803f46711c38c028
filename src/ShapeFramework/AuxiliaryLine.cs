/*
 * Represents a polyline or polygon that is stored as one row of the layer's DataTable, keyed by
 * the XID column, which mirrors the shape's ID. A new shape takes DW and QK from the manager's
 * SelectorInfo. SaveToDatabase either inserts a row through ToDataRow, taking the next XID and
 * setting fromtable, or rewrites the row it finds by XID. BeforeDelete removes that row, and Copy
 * clears the link so that a clone gets its own row on the next save.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Utilities.Geometry;
using Utilities.Transform;
using Utilities.Drawing;
using System.Data;
using System.Drawing;
using Point = Utilities.Geometry.Point;
using Rectangle = Utilities.Geometry.Rectangle;

namespace VELVEMEX.ShapeFramework
{
    [Serializable]
    public class AuxiliaryLine : Curve
    {
        /// <summary>
        /// True once a row whose XID equals ID exists in the layer table. SaveToDatabase and
        /// BeforeDelete look that row up only when this is set.
        /// </summary>
        bool fromtable = false;
        Point last_mouse_point = null;
        [Browsable(false)]
        public bool FromTable
        {
            get { return fromtable; }
            set { fromtable = value; }
        }
        //单位
        string dw = "";
        [DisplayName("单位"), Category("辅助线")]
        public string DW
        {
            set { dw = value; }
            get { return dw; }
        }
        //区块
        string qk = "";
        [DisplayName("区块"), Category("辅助线")]
        public string QK
        {
            set { qk = value; }
            get { return qk; }
        }
        //分类
        string fl = "";
        [DisplayName("分类"), Category("辅助线")]
        public string FL
        {
            get { return fl; }
            set { fl = value; }
        }
        //编辑人
        string pzr = "";
        [DisplayName("编辑人"), Category("辅助线")]
        public string PZR
        {
            get { return pzr; }
            set { pzr = value; }
        }
        //修改时间
        DateTime xgsj = DateTime.Now;
        [DisplayName("修改时间"), Category("辅助线")]
        public DateTime XGSJ
        {
            get { return xgsj; }
            set { xgsj = value; }
        }

        /// <summary>
        /// Leaves the layer and the DW and QK values unset. Clone relies on this constructor and
        /// then fills everything in through Copy.
        /// </summary>
        public AuxiliaryLine()
            : base()
        {
            this.clip_region_type = ClipRegionType.eInBoundary;
        }

        /// <summary>
        /// Requires a layer whose ShapeManager, Manager and SelectorInfo are all reachable, because
        /// DW and QK are read from SelectorInfo here.
        /// </summary>
        public AuxiliaryLine(ShapeLayer shape_layer, bool closed)
            : base(shape_layer)
        {
            this.clip_region_type = ClipRegionType.eInBoundary;
            this.closed = closed;
            this.DW = this.shape_layer.ShapeManager.Manager.SelectorInfo.DW;
            this.QK = this.shape_layer.ShapeManager.Manager.SelectorInfo.QK;
        }

        /// <summary>
        /// Points are added in list order after the chained constructor has set closed and the DW
        /// and QK defaults. An empty list gives a shape with no points.
        /// </summary>
        public AuxiliaryLine(ShapeLayer shape_layer, List<Point> point_list, bool closed)
            : this(shape_layer, closed)
        {
            this.clip_region_type = ClipRegionType.eInBoundary;

            for (int i = 0; i < point_list.Count; i++)
            {
                this.Add(point_list[i]);
            }
        }

        public override Shape Clone()
        {
            AuxiliaryLine al = new AuxiliaryLine();
            al.Copy(this);

            return al;
        }

        /// <summary>
        /// FromTable is reset, and only DW, QK and FL are taken from another AuxiliaryLine, so PZR
        /// and XGSJ keep this instance's values. Edited is set even for other shape types, so the
        /// copy is written on the next save.
        /// </summary>
        public override void Copy(Shape other)
        {
            base.Copy(other);

            AuxiliaryLine al = (other as AuxiliaryLine);
            if (al != null)
            {
                this.FromTable = false;
                this.DW = al.DW;
                this.QK = al.QK;
                this.FL = al.FL;
            }
            this.Edited = true;
        }

        public override void Draw(Graphics graphics, TransformMatrix matrix)
        {
            if (!this.visible) return;

            BeforeDraw(graphics, matrix);

            PointF[] point_array = Point.ToPointFArray(this);

            matrix.Physics_to_Logic(point_array);
            // With a single point, only the segment to last_mouse_point is drawn, after
            // invalidating the box between them. With exactly two points, the line is drawn and
            // BorderRectangle is rebuilt from their physical coordinates. Any other point count
            // draws nothing here.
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
                this.BorderRectangle = Rectangle.FromDiagonalPoint(this[0], this[1]);
            }

            AfterDraw(graphics, matrix);

            base.Draw(graphics, matrix);
        }

        public override bool Contains(Point pt)
        {
            // A hit needs both the base test and a segment hit from Lines.SelectLines, which
            // returns -1 when no segment matches.
            if (base.Contains(pt) && Lines.SelectLines(pt, this.PointList, this.closed) != -1)
            {
                return true;
            }

            return false;
        }

        protected override void BeforeDelete()
        {
            // When a DataLayer exists but its DataTable is null, the method returns early and
            // base.BeforeDelete is skipped.
            if (this.shape_layer.DataLayer != null)
            {
                DataTable dt = this.shape_layer.DataLayer.DataTable;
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
            DataTable dt = shape_layer.DataLayer.DataTable;
            if (dt == null) return;
            // The column list is assigned before CheckTableFields, so the check covers exactly the
            // columns that ToDataRow writes. If the check fails, nothing is written, but Edited is
            // still cleared below.
            shape_layer.DataLayer.FieldNameArray = new string[] { "DW", "QK", "FL", "XID", "DD", "XLB", "XYS", "SFBH", "SFTC", "TCYS", "BZ", "PZR", "XGSJ","XKD","SFYH","MC" };
            if (Edited && shape_layer.DataLayer.CheckTableFields())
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
                    // ID takes the new XID so that later updates and deletes find this row.
                    this.ID = Convert.ToInt32(row["XID"]);
                    this.fromtable = true;

                }
            }
            Edited = false;
        }
        private void ToDataRow(DataTable table, DataRow row, bool edit)
        {
            if (!edit)
            {
                // A new row gets an XID one above the table's maximum. MAX over an empty column
                // yields DBNull, so the first row gets 1, and a largest XID of 7 gives 8. DW, QK
                // and FL are written only on insert.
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
            row["MC"] = this.Name;
            string DD = "";
            // Points are written as space-separated X Y pairs with one decimal place, so (12.34,
            // 5) and (0, 1) give "12.3 5.0 0.0 1.0 " with a trailing space.
            for (int i = 0; i < Count; i++)
                DD += this[i].X.ToString("F1") + " " + this[i].Y.ToString("F1") + " ";
            row["DD"] = DD;
            row["XLB"] = ((int)Pen.DashStyle).ToString();
            row["XYS"] = Utilities.StringFormat.StringFormat.FromColor(Pen.Color);
            row["SFBH"] = Closed ? "1" : "0";
            row["SFTC"] = Fill ? "1" : "0";
            row["TCYS"] = Utilities.StringFormat.StringFormat.FromColor((FillBrush as Utilities.Drawing.SolidBrush).Color);
            row["BZ"] = Tooltip;
            row["PZR"] = this.PZR;
            row["XGSJ"] = this.XGSJ;
            row["XKD"] = this.Pen.Width;
            row["SFYH"] = Smooth ? "1" : "0";
        }

        public override string ToString()
        {
            return "AuxiliaryLine";
        }
    }
}
