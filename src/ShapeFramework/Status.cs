/*
 * Status is a non-draggable rectangle-based shape drawn as a pie sector centred on its first
 * control point. Its start angle is offset by the owning layer's StartAngle when that layer is a
 * ShapeLayerStatus, so one layer value turns every sector on it. Draw first sets BorderRectangle
 * in logical coordinates to draw, then replaces it with the physical-coordinate version used for
 * selection. Deserialize falls back to the base implementation when binary deserialization throws.
 */
namespace VELVEMEX.ShapeFramework
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using Utilities.Geometry;
    using Utilities.Transform;

    [Serializable]
    internal class Status : RectangleBase
    {
        /// <summary>
        /// Hidden from the property grid; Copy carries it across to clones.
        /// </summary>
        private float k = 6f;
        private float start_angle;
        private float rotate_angle;

        [Browsable(false)]
        public float K
        {
            get { return this.k; }
            set { this.k = value; }
        }

        [Category("Status"), DisplayName("开始角度")]
        public float StartAngle
        {
            get { return this.start_angle; }
            set
            {
                this.start_angle = value;
               
            }
        }

        [Category("Status"), DisplayName("旋转角度")]
        public float RotateAngle
        {
            get { return this.rotate_angle; }
            set
            {
                this.rotate_angle = value;
               
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Status"/> class.
        /// </summary>
        public Status()
        {
        }

        public Status(ShapeLayer shape_layer, Utilities.Geometry.Point point, string name)
            : base(shape_layer, point, name)
        {
            // New instances start with an empty border pen color and cannot be dragged.
            this.BorderPen.Color = Color.Empty;
            base.CanDrag = false;
        }

        public override void Draw(System.Drawing.Graphics graphics, TransformMatrix matrix)
        {
            if (base.visible)
            {
                this.BeforeDraw(graphics, matrix);
                Utilities.Geometry.Point point = base[0].Clone();
                matrix.Physics_to_Logic(point);
                // The stored physical point is converted to logical coordinates and used as the
                // centre of a box built from half the width and height.
                base.border_rectangle = Utilities.Geometry.Rectangle.FromCentralPoint(point, width / 2.0, height / 2.0);
                // Nothing is drawn, and AfterDraw is skipped, when the integer box has zero width
                // or height; BorderRectangle then stays in logical coordinates.
                if (base.border_rectangle.ToRectangle().Width * base.border_rectangle.ToRectangle().Height != 0)
                {
                    ShapeLayerStatus ShapeLayerStatus = this.shape_layer as ShapeLayerStatus;
                    float num = 0f;
                    if (ShapeLayerStatus != null)
                    {
                        // The layer offset is added to this shape's own start angle, e.g. layer 90
                        // plus start 30 begins the sector at 120 degrees; GDI+ measures degrees
                        // clockwise from the x-axis.
                        num = ShapeLayerStatus.StartAngle;
                    }
                    if (this.Filled)
                    {
                        // Fill comes before the outline so the border is drawn on top.
                        graphics.FillPie(base.Brush.ToBrush(), base.border_rectangle.ToRectangle(), this.start_angle + num, this.rotate_angle);
                    }
                    graphics.DrawPie(base.BorderPen.ToPen(), base.border_rectangle.ToRectangle(), this.start_angle + num, this.rotate_angle);
                    // Recomputed from the physical control point with sizes scaled by resolution,
                    // so hit testing works in the same units as the control points.
                    base.border_rectangle = Utilities.Geometry.Rectangle.FromCentralPoint(base[0], width * matrix.resolution / 2.0, height * matrix.resolution / 2.0);
                    this.AfterDraw(graphics, matrix);
                }
            }
        }

        public override Shape Deserialize(byte[] pBytes)
        {
            try
            {
                // A byte array holding some other type yields null here, which is returned without
                // trying the base method.
                Status status = Utilities.Serialize.SerializeHelper.BinaryDeserialize(pBytes) as Status;
                return status;
            }
            catch (Exception)
            {
                return base.Deserialize(pBytes);
            }
        }

        public override Shape Clone()
        {
            Status target = new Status();
            target.Copy(this);
            return target;
        }

        public override void Copy(Shape other)
        {
            Status status = other as Status;
            // The source is cast with as, and the angles go through the public setters while k is
            // copied directly.
            base.Copy(status);
            this.StartAngle = status.start_angle;
            this.RotateAngle = status.rotate_angle;
            this.k = status.k;
        }
    }
}
