/*
 * Annotation shape that draws its content with a font, colour and angle, either centred on its
 * first control point or centred in the rectangle spanned by its first two points. Draw converts
 * control points through the transform matrix before drawing, and in the single-point case it also
 * sets the selection border from the measured text size. Copy and Clone duplicate every text
 * field, with the font cloned. SaveToDatabase updates the row matching XH or appends a new row,
 * then marks the shape as coming from the table.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using Utilities.Transform;
using Rectangle = Utilities.Geometry.Rectangle;
using Point = Utilities.Geometry.Point;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// 文字批注。一个控制点时以该点为文字中心；两个控制点（左上、右下）时在其矩形中居中。
    /// 字号按屏幕像素，不随缩放改变。
    /// </summary>
    [Serializable]
    public class Text : Shape
    {
        protected string content = "";
        private Font font = new Font("宋体", 12);
        private Color font_color = Color.Black;
        private double angle = 0;
        /// <summary>
        /// True once the shape is tied to a table row; SaveToDatabase then updates by XH instead of
        /// appending.
        /// </summary>
        private bool fromtable = false;
        private int xh = 0;

        [DisplayName("显示内容")]
        [CategoryAttribute("Text")]
        public virtual string Content
        {
            get { return content; }
            set { content = value; }
        }

        [DisplayName("字体")]
        [CategoryAttribute("Text")]
        public Font Font
        {
            get { return font; }
            set { font = value; }
        }

        [DisplayName("字体颜色")]
        [CategoryAttribute("Text")]
        public Color FontColor
        {
            get { return font_color; }
            set { font_color = value; }
        }

        [DisplayName("角度")]
        [CategoryAttribute("Text")]
        public double Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        [Browsable(false)]
        public bool FromTable
        {
            get { return fromtable; }
            set { fromtable = value; }
        }

        /// <summary>
        /// 表中的序号（XH）
        /// </summary>
        [Browsable(false)]
        public int XH
        {
            get { return xh; }
            set { xh = value; }
        }

        public Text()
            : base()
        {
        }

        public Text(ShapeLayer shape_layer)
            : base(shape_layer)
        {
        }

        public Text(ShapeLayer shape_layer, string text, Font font, Color color, double angle, Point point)
            : base(shape_layer)
        {
            this.content = text;
            this.font = font;
            this.font_color = color;
            this.angle = angle;
            // A null point leaves the shape with no control points, so Draw returns early until
            // one is added.
            if (point != null)
            {
                this.Add(point);
            }
        }

        public override void Draw(Graphics graphics, TransformMatrix matrix)
        {
            if (!visible || Count == 0)
                return;
            BeforeDraw(graphics, matrix);

            string text = Content;
            if (Count == 1)
            {
                // Cloned so that converting to screen coordinates does not move the stored control
                // point.
                Point location = this[0].Clone();
                matrix.Physics_to_Logic(location);
                Utilities.Drawing.Text.DrawText(graphics, text, font, font_color, location, (float)angle);

                // 选中范围取文字大小（地图单位）
                SizeF size = graphics.MeasureString(text, font);
                // The measured size is in pixels; multiplying by resolution and halving gives
                // half-extents in map units, e.g. 80 by 20 pixels at resolution 0.5 gives 20 and
                // 5.
                this.border_rectangle = Rectangle.FromCentralPoint(this[0], size.Width * matrix.resolution / 2, size.Height * matrix.resolution / 2);
            }
            else
            {
                // Only the first two points act as diagonal corners; any further points are
                // ignored.
                Rectangle rect = Rectangle.FromDiagonalPoint(this[0], this[1]);
                matrix.TransformRectangle(rect);
                Utilities.Drawing.Text.DrawText(graphics, text, font, font_color, rect, (float)angle);
            }

            base.Draw(graphics, matrix);
            AfterDraw(graphics, matrix);
        }

        public override Shape Clone()
        {
            Text text = new Text();
            text.Copy(this);
            return text;
        }

        public override void Copy(Shape other)
        {
            base.Copy(other);
            Text text = other as Text;
            if (text != null)
            {
                this.content = text.content;
                // The font is cloned so the copy holds a separate Font object from the source.
                this.font = text.font.Clone() as Font;
                this.font_color = text.font_color;
                this.angle = text.angle;
                this.fromtable = text.fromtable;
                this.xh = text.xh;
            }
        }

        /// <summary>
        /// 写回文字批注表：表中来的按XH更新，新建的追加一行（XH取最大值加一）
        /// </summary>
        public override void SaveToDatabase()
        {
            // Unedited shapes and layers without a data table are skipped; shape_layer itself must
            // be set.
            if (!Edited || shape_layer.DataLayer == null || shape_layer.DataLayer.DataTable == null)
                return;
            DataTable table = shape_layer.DataLayer.DataTable;
            DataRow row = null;
            if (fromtable)
            {
                // With no matching row, row stays null and nothing is written, but Edited is still
                // cleared below.
                DataRow[] rows = table.Select("XH = " + xh);
                if (rows.Length > 0)
                {
                    row = rows[0];
                }
            }
            else
            {
                object xh_max = table.Compute("MAX(XH)", "");
                // An empty table gives DBNull, so numbering starts at 1; otherwise it is the
                // maximum plus one, e.g. a maximum of 7 gives 8.
                xh = (xh_max is DBNull) ? 1 : (int)Convert.ToDouble(xh_max) + 1;
                row = table.NewRow();
                row["XH"] = (double)xh;
                table.Rows.Add(row);
                // The next save then updates this row instead of adding another.
                fromtable = true;
            }
            if (row != null)
            {
                row["PZ"] = content;
                // Stored as "x, y" with four decimals, e.g. 12.5 and 3 become "12.5000, 3.0000".
                row["ZB"] = this[0].X.ToString("F4") + ", " + this[0].Y.ToString("F4");
                row["ZTMC"] = font.Name;
                row["ZTYS"] = Utilities.StringFormat.StringFormat.FromColor(font_color);
                row["ZTDX"] = font.Size.ToString();
                row["JD"] = angle;
            }
            Edited = false;
        }

        public override string ToString()
        {
            return "Text";
        }
    }
}
