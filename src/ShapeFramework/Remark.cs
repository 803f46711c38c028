/*
 * Remark is a text label shape anchored at one control point, drawn centred on that point with an
 * optional connector line to the parent shape's first point. Each Draw converts both points to
 * logical coordinates, lays out the text, draws, then rewrites BorderRectangle in physical
 * coordinates so selection and dragging use the last drawn text box. OnRectangleTransform moves
 * the anchor in response to the selection border, and Clone builds an empty Remark and fills it
 * through Copy.
 */
using DevExpress.XtraEditors;
namespace VELVEMEX.ShapeFramework
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using Utilities.Geometry;
    using Utilities.Transform;

    [Serializable]
    public class Remark : Shape
    {
        [Category("Remark"), DisplayName("提示文本")]
        public string RemarksText
        {
            get { return remarks_text; }
            set { remarks_text = value; }
        }
        [Category("Remark"), DisplayName("字体")]
        public System.Drawing.Font Font
        {
            get { return font; }
            set { font = value; }
        }
        [Category("Remark"), DisplayName("字体颜色")]
        public System.Drawing.Color FontColor
        {
            get { return font_color; }
            set { font_color = value; }
        }

        /// <summary>
        /// Hidden from the property grid because Draw recomputes it on every call.
        /// </summary>
        [Browsable(false)]
        public override Utilities.Geometry.Rectangle BorderRectangle
        {
            get { return base.border_rectangle; }
            set { base.border_rectangle = value; }
        }
        [Category("Remark"), DisplayName("对齐方式")]
        public System.Drawing.StringFormat StringFormat_new
        {
            get { return stringformat_new; }
            set { stringformat_new = value; }
        }
        [Category("Remark"), DisplayName("显示连线")]
        public bool ShowLinkLine
        {
            get { return show_link_line; }
            set
            {
                show_link_line = value;
            }
        }
        [Category("Remark"), DisplayName("连线颜色")]
        public System.Drawing.Color LinkLineColor
        {
            get { return link_line_color; }
            set
            {
                link_line_color = value;
            }
        }
        private string remarks_text = "";
        private System.Drawing.Font font = new System.Drawing.Font("宋体", 10f);
        private System.Drawing.Color font_color = System.Drawing.Color.Black;
        [NonSerialized]
        private System.Drawing.StringFormat stringformat_new = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.DirectionVertical);
        private bool show_link_line = true;
        private System.Drawing.Color link_line_color = System.Drawing.Color.SlateGray;
        public Remark()
        {
        }
        /// <summary>
        /// The point becomes the only control point, base[0]; the shape name is the text with a
        /// "--" prefix.
        /// </summary>
        public Remark(ShapeLayer shape_layer, Utilities.Geometry.Point point, string text)
            : base(shape_layer)
        {
            Add(point);
            this.remarks_text = text;
            this.name = "--" + text;
        }

        public override void Draw(System.Drawing.Graphics graphics, TransformMatrix matrix)
        {
            // Skips drawing when either this shape or its parent is hidden; parent is dereferenced
            // here and below, so a Remark is drawn only under a parent shape.
            if (!base.Visible || !base.parent.Visible)
            {
                return;
            }
            BeforeDraw(graphics, matrix);
            // Cloned because Physics_to_Logic converts the point in place and the stored control
            // point must stay in physical units.
            Utilities.Geometry.Point point = base[0].Clone();
            matrix.Physics_to_Logic(point);

            Utilities.Geometry.Point pp = parent[0].Clone();
            matrix.Physics_to_Logic(pp);
            float width, height;
            System.Drawing.SizeF sizef = graphics.MeasureString(remarks_text, font);
            width = sizef.Width;
            height = graphics.MeasureString(remarks_text, font).Height;
            // Box of the measured text size, horizontally centred on the anchor (left = anchor X
            // minus half the width), with Y set half a text height from the anchor.
            Utilities.Geometry.Rectangle rect_top_left = new Utilities.Geometry.Rectangle(point.X - 0.5 * width,
                point.Y + 0.5 * height, width, height);

            // The connector start begins at the box centre and is pushed to the edge facing the
            // parent when the parent lies outside the box on that axis; e.g. width 40, anchor X
            // 100, parent X 150: 50 > 20, so the start moves 20 toward the parent.
            Utilities.Geometry.Point pPoint = rect_top_left.CentralPoint.Clone();
            double offsetPX = pp.X - point.X;
            if (Math.Abs(offsetPX) > (0.5 * width))
            {
                pPoint.Offset(Math.Sign(offsetPX) * (0.5 * width), 0);
            }

            double offsetPY = pp.Y - point.Y;
            if (Math.Abs(offsetPY) > (0.5 * height))
            {
                pPoint.Offset(0, Math.Sign(offsetPY) * (0.5 * height));
            }
            double dist = Utilities.Geometry.Lines.TwoPointDistance(pPoint, pp);
            // The line is drawn only when ShowLinkLine is set and the parent is more than 1.5 text
            // heights away, e.g. height 12 needs a distance above 18, so a label sitting on its
            // parent draws no line.
            if (dist > height * 1.5 && show_link_line)
            {
                graphics.DrawLine(new System.Drawing.Pen(link_line_color), pPoint.ToPointF(),
                    pp.ToPointF());
            }
            graphics.DrawString(remarks_text, font, new System.Drawing.SolidBrush(font_color), rect_top_left.ToRectangleF());

            Utilities.Geometry.Point border_point = rect_top_left.CentralPoint;
            matrix.Logic_to_Physics(border_point);
            // The logical half-sizes are multiplied by the matrix resolution so the stored
            // rectangle matches the physical coordinates of the control point.
            this.BorderRectangle = Utilities.Geometry.Rectangle.FromCentralPoint(border_point.X, border_point.Y,
                 (0.5 * rect_top_left.Width) * matrix.resolution, (0.5 * rect_top_left.Height) * matrix.resolution);
            AfterDraw(graphics, matrix);
        }

        public override void OnRectangleTransform(Utilities.Geometry.Rectangle old_rect, Utilities.Geometry.Rectangle new_rect)
        {
            // Non-editable remarks ignore all border transforms.
            if (!base.can_edit)
            {
                return;
            }
            double offsetx = new_rect.CentralPoint.X - old_rect.CentralPoint.X;
            double offsety = new_rect.CentralPoint.Y - old_rect.CentralPoint.Y;
            // An unchanged size means the border was dragged: the anchor and every child shape
            // move by the centre offset, then AfterControlPointChanged runs; with dragging
            // disabled nothing moves.
            if (old_rect.Width == new_rect.Width && old_rect.Height == new_rect.Height)
            {
                if (base.can_drag)
                {
                    base[0].Offset(offsetx, offsety);
                    if (this.childrens != null && this.childrens.Count > 0)
                    {
                        foreach (Shape child in this.childrens)
                        {
                            child.OffsetShape(offsetx, offsety);
                        }
                    }
                    base.AfterControlPointChanged();
                    return;
                }
                else
                {
                    return;
                }
            }
            // On a resize the anchor moves by twice the centre shift, e.g. a left edge pulled out
            // by 10 shifts the centre by 5 and the anchor by 10; children are not moved on this
            // path.
            base[0].Offset((double)(2.0 * offsetx), (double)(2.0 * offsety));
        }

        public override Shape Clone()
        {
            Remark remark = new Remark();
            remark.Copy(this);
            return remark;
        }

        public override void Copy(Shape other)
        {
            Remark remark = other as Remark;
            base.Copy(remark);
            this.RemarksText = remark.remarks_text;
            // The font is cloned so the copy does not share a Font object with the source.
            this.Font = remark.font.Clone() as System.Drawing.Font;
            this.FontColor = remark.font_color;
            this.ShowLinkLine = remark.show_link_line;
            this.LinkLineColor = remark.link_line_color;
        }

        public override bool OnMouseDown(object sender, MouseEventArgument e)
        {
            return base.OnMouseDown(sender, e);
        }

        public override bool OnMouseUp(object sender, MouseEventArgument e)
        {
            return base.OnMouseUp(sender, e);
        }

        public override string ToString()
        {
            // A fixed display label, independent of the remark text.
            return "标注";
        }
    }
}
