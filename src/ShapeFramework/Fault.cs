/*
 * Draws a fault as a Curve plus short tick marks: one at a chosen percentage of the curve's
 * length, and two more at Space distance on either side of it. Direction picks the side the main
 * tick points to. Type decides whether the side ticks point the same way (NormalFault) or the
 * opposite way (ReverseFault and Pinchout). Tick positions and normals are found in the curve's
 * own coordinates and only then transformed for drawing.
 */
using System;
using System.Drawing;
using Utilities.Geometry;
using Utilities.Transform;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using VELVEMEX.ShapeFramework;

namespace VELVEMEX.ShapeFramework
{
    [Serializable]
    public class Fault : Curve
    {

        #region 属性

        public enum FaultDirection
        {
            Positive,
            Negative
        }
        public enum FaultType
        {
            NormalFault,
            ReverseFault,
            Pinchout
        }

        protected FaultDirection direction;
        [DisplayName("方向")]
        [CategoryAttribute("Fault")]
        public FaultDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }
        protected FaultType type;

        [CategoryAttribute("Fault")]
        [DisplayName("分类")]
        public FaultType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// 计尖劈断层符号间隔距离
        /// </summary>
        protected double space = 400;
        /// <summary>
        /// The distance along the curve from the main tick to each side tick, in the curve's
        /// coordinate units.
        /// </summary>
        [DisplayName("间隔")]
        [CategoryAttribute("Fault")]
        public double Space
        {
            get { return space; }
            set { space = value; }
        }

        /// <summary>
        /// 位置百分比
        /// </summary>
        protected double position_pencent = 50;
        /// <summary>
        /// Read as a percent of the curve length and divided by 100 in Draw, so the default of 50
        /// puts the main tick at the midpoint.
        /// </summary>
        [CategoryAttribute("Fault")]
        [DisplayName("位置(百分比)")]
        public double PositionPencent
        {
            get { return position_pencent; }
            set { position_pencent = value; }
        }

        #endregion



        public Fault()
            : base()
        {
            // Both constructors replace Curve's black default pen settings with red and width 3.
            this.Pen.Color = Color.Red;
            this.Pen.Width = 3;
        }
        public Fault(ShapeLayer shape_layer)
            : base(shape_layer)
        {
            this.Pen.Color = Color.Red;
            this.Pen.Width = 3;
        }

        public override void Draw(Graphics graphics, TransformMatrix matrix)
        {
            // Curve.Draw paints the line first, so the ticks are drawn over it.
            base.Draw(graphics, matrix);

            if (!visible)
                return;

            this.BeforeDraw(graphics, matrix);

            //主图例
            double dir = (this.direction == FaultDirection.Positive) ? 90 : -90;
            // With position_pencent 50 this is the midpoint along the whole polyline.
            // GetLineSegmentIndex then finds the segment it lies on, and that segment's two ends
            // give the direction for the normal.
            Utilities.Geometry.Point m = Utilities.Geometry.Lines.LinesOfDefiniteProportionalDivisionPoint(this, position_pencent / 100);
            int id = Utilities.Geometry.Lines.GetLineSegmentIndex(m, this);
            Utilities.Geometry.Point l = this[id];
            Utilities.Geometry.Point next = this[id + 1];
            // m stays in curve coordinates for the side-tick searches, so a clone is transformed
            // for drawing.
            Utilities.Geometry.Point m2 = m.Clone();
            // The tick length is 10 divided by ScaleX in curve units, so the drawn tick keeps a
            // steady length as the horizontal scale changes.
            Utilities.Geometry.Point pc = Utilities.Geometry.Lines.GetNormalVectorPoint(m, l, next, dir, 10 / matrix.ScaleX);
            matrix.TransformPoint(m2);
            matrix.TransformPoint(pc);
            graphics.DrawLine(this.pen.ToPen(), m2.ToPointF(), pc.ToPointF());

            //剖面分支图例
            double sub_section_dir = (this.type == FaultType.NormalFault) ? dir : -dir;
            // The last argument picks which way along the curve to step from m. If either result
            // is null, neither side tick is drawn.
            Utilities.Geometry.Point m1 = Utilities.Geometry.Lines.GetEquidistancePoint(m, this, space, 0);
            Utilities.Geometry.Point m0 = Utilities.Geometry.Lines.GetEquidistancePoint(m, this, space, 1);

            if (m1 != null && m0 != null)
            {
                //m1
                int id1 = Utilities.Geometry.Lines.GetLineSegmentIndex(m1, this);
                Utilities.Geometry.Point pc1 = Utilities.Geometry.Lines.GetNormalVectorPoint(m1, this[id1], this[id1 + 1], sub_section_dir, 10 / matrix.ScaleX);
                matrix.TransformPoint(m1);
                matrix.TransformPoint(pc1);
                graphics.DrawLine(this.pen.ToPen(), m1.ToPointF(), pc1.ToPointF());

                //m0
                int id0 = Utilities.Geometry.Lines.GetLineSegmentIndex(m0, this);
                Utilities.Geometry.Point pc0 = Utilities.Geometry.Lines.GetNormalVectorPoint(m0, this[id0], this[id0 + 1], sub_section_dir, 10 / matrix.ScaleX);
                matrix.TransformPoint(m0);
                matrix.TransformPoint(pc0);
                graphics.DrawLine(this.pen.ToPen(), m0.ToPointF(), pc0.ToPointF());
            }

            this.AfterDraw(graphics, matrix);
        }

        public override Shape Clone()
        {
            // Built with the red default pen, which Copy then replaces with a clone of the source
            // pen.
            Fault curve = new Fault();
            curve.Copy(this);
            return curve;
        }
        /// <summary>
        /// Curve.Copy covers the shared shape state, pen and brush, so only the four fault settings
        /// are copied here.
        /// </summary>
        public override void Copy(Shape other)
        {
            Fault f_other = other as Fault;
            base.Copy(f_other);
            this.direction = f_other.direction;
            this.type = f_other.type;
            this.space = f_other.space;
            this.position_pencent = f_other.position_pencent;
        }
    }
}
