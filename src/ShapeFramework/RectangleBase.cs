/*
 * Serves as a base for shapes placed by one control point, this[0], and sized by Width and Height,
 * with fill, border, transparency and gradient settings. Draw only refreshes border_rectangle
 * around this[0]. Subclasses such as Compass do the painting and set logic_point, which getBrush
 * uses to place a gradient. OnRectangleTransform turns a change of the selection rectangle into
 * either a move of the point and its child shapes or a rescale of Width and Height.
 */
using System;
using System.Drawing;
using Utilities.Geometry;
using Utilities.Transform;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Utilities.Drawing;
using VELVEMEX.ShapeFramework;

namespace VELVEMEX.ShapeFramework
{
    [Serializable]
	public class RectangleBase : Shape
	{
        /// <summary>
        /// 矩形宽度
        /// </summary>
        protected double width = 5;
        /// <summary>
        /// Default 5. Draw multiplies it by matrix.resolution, and OnRectangleTransform rescales it
        /// by the ratio of rectangle widths.
        /// </summary>
        [CategoryAttribute("Rectangle")]
        [DisplayName("宽")]
		public double Width
		{
            get { return width; }
            set { width = value; }
		}

        /// <summary>
        /// 矩形高度
        /// </summary>
        protected double height = 5;
        [CategoryAttribute("Rectangle")]
        [DisplayName("高")]
		public double Height
		{
            get { return height; }
            set { height = value; }
		}
        /// <summary>
        /// The drawing-space position of this[0], set by subclasses during their Draw. getBrush
        /// reads it, so it must be set before a gradient brush is built.
        /// </summary>
        protected Utilities.Geometry.Point logic_point;

        /// <summary>
        /// 刷子
        /// </summary>
        protected Utilities.Drawing.SolidBrush brush = new Utilities.Drawing.SolidBrush(System.Drawing.Color.Empty);
        /// <summary>
        /// Defaults to Color.Empty; getBrush uses only its colour, with Alpha applied.
        /// </summary>
        [DisplayName("画刷")]
        [CategoryAttribute("Rectangle")]
        public Utilities.Drawing.SolidBrush Brush
        {
            get { return brush; }
            set { brush = value; }
        }

        /// <summary>
        /// 是否填充
        /// </summary>
        protected bool filled = true;
        [DisplayName("是否填充")]
        [CategoryAttribute("Rectangle")]
        public bool Filled
        {
            get { return filled; }
            set { filled = value; }
        }

        /// <summary>
        /// 是否显示边框
        /// </summary>
        protected bool show_border = true;
        [DisplayName("是否显示边框")]
        [CategoryAttribute("Rectangle")]
        public bool ShowBorder
        {
            get { return show_border; }
            set { show_border = value; }
        }

        /// <summary>
        /// 边框画笔
        /// </summary>
        protected Utilities.Drawing.Pen border_pen = new Utilities.Drawing.Pen(System.Drawing.Color.Black, 1f);
        [DisplayName("画笔")]
        [CategoryAttribute("Rectangle")]
        public Utilities.Drawing.Pen BorderPen
        {
            get { return border_pen; }
            set { border_pen = value; }
        }
        /// <summary>
        /// 线型
        /// </summary>
        protected DashStyle dash_style;
        [CategoryAttribute("Rectangle")]
        [DisplayName("线型")]
        public DashStyle DashStyle
        {
            get { return dash_style; }
            set { dash_style = value; }
        }

        protected System.Drawing.Color border_color = System.Drawing.Color.Black;
        [CategoryAttribute("Rectangle")]
        [DisplayName("边框颜色")]
        public System.Drawing.Color BorderColor
        {
            get { return border_color; }
            set { border_color = value; }
        }
        protected int border_width = 1;
        [CategoryAttribute("Rectangle")]
        [DisplayName("边框宽度")]
        public int BorderWidth
        {
            get { return border_width; }
            set { border_width = value; }
        }

        /// <summary>
        /// 圆角宽度
        /// </summary>
        protected int round_width;
        [DisplayName("圆角宽度")]
        [CategoryAttribute("Rectangle")]
        public int RoundWidth
        {
            get { return round_width; }
            // The value is stored first, then clamped. A negative value becomes 0, and anything
            // above half the width or half the height becomes half the smaller side, truncated.
            // With width 5, height 8 and value 4, 4 is above 2.5, so RoundWidth becomes (int)2.5 =
            // 2.
            set { round_width = value;
            if (round_width < 0)
            {
                round_width = 0;
                return;
            }
            if (round_width > this.width / 2 || round_width > this.height / 2)
            {
                round_width = (int)(Math.Min(this.width , this.height )/ 2);
                return;
            }
            
            }
        }

        /// <summary>
        /// Hidden from the property grid; subclasses recompute border_rectangle in their Draw.
        /// </summary>
        [Browsable(false)]
        public override Utilities.Geometry.Rectangle BorderRectangle
        {
            get { return border_rectangle; }
            set { border_rectangle = value; }
        }

        /// <summary>
        /// 倾斜长度
        /// </summary>
        protected int gradient_len;
        /// <summary>
        /// 倾斜角度
        /// </summary>
        protected int gradient_angle;

        /// <summary>
        /// 透明度
        /// </summary>
        protected int alpha = 255;
        [CategoryAttribute("高级属性")]
        [DisplayName("透明度")]
        public virtual int Alpha
        {
            get { return alpha; }
            // Out-of-range values are clamped to 0 or 255 rather than rejected. It is the alpha of
            // the start colour in getBrush.
            set
            {
                if (value < 0)
                {
                    alpha = 0;
                    return;
                }
                if (value > 255)
                {
                    alpha = 255;
                    return;
                }
                alpha = value;
            }
        }

        /// <summary>
        /// 终点透明度
        /// </summary>
        protected int end_alpha = 255;
        [DisplayName("终点透明度")]
        [CategoryAttribute("高级属性")]
        public virtual int EndAlpha
        {
            get { return end_alpha; }
            // Clamped the same way as Alpha, and applied to EndColor in a gradient.
            set
            {
                if (value < 0)
                {
                    end_alpha = 0;
                    return;
                }
                if (value > 255)
                {
                    end_alpha = 255;
                    return;
                }
                end_alpha = value;
            }
        }

        /// <summary>
        /// Any value above 0 makes getBrush build a linear gradient; 0 or below gives a solid
        /// brush.
        /// </summary>
        [DisplayName("倾斜长度")]
        [CategoryAttribute("高级属性")]
        public int GradientLen
        {
            get { return gradient_len; }
            set { gradient_len = value; }
        }

        /// <summary>
        /// Passed to LinearGradientBrush as the gradient angle in degrees.
        /// </summary>
        [CategoryAttribute("高级属性")]
        [DisplayName("倾斜角度")]
        public int GradientAngle
        {
            get { return gradient_angle; }
            set { gradient_angle = value; }
        }

        /// <summary>
        /// 终点颜色
        /// </summary>
        protected Color end_color = Color.White;
        [DisplayName("终点颜色")]
        [CategoryAttribute("高级属性")]
        public Color EndColor
        {
            get { return end_color; }
            set { end_color = value; }
        }

        protected float end_color_position = 1;
        [CategoryAttribute("GradientBrush"),
        DescriptionAttribute("End Color Position [0..1])"),
        DisplayName("结束颜色位置")
        ]
        public virtual float EndColorPosition
        {
            get { return end_color_position; }
            // Clamped to [0, 1]. getBrush passes it as the peak position of a triangular blend
            // across the gradient rectangle.
            set
            {
                if (value > 1)
                {
                    value = 1;
                }
                if (value < 0)
                {
                    value = 0;
                }
                end_color_position = value;
            }
        }

        public RectangleBase()
            : base()
        {
        }
        /// <summary>
        /// Passes a null parent and adds point as control point 0, which Draw and
        /// OnRectangleTransform use as the anchor.
        /// </summary>
        public RectangleBase(ShapeLayer shape_layer, Utilities.Geometry.Point point, string name)
            : base(shape_layer, null, name)
        {
            this.Add(point);
        }
        /// <summary>
        /// Euclidean distance between (x, y) and (x1, y1); for (0, 0) and (3, 4) it gives 5.
        /// </summary>
        protected float Dist(float x, float y, float x1, float y1)
        {
            return (float)Math.Sqrt(Math.Pow((x - x1), 2) + Math.Pow((y - y1), 2));
        }

        /// <summary>
        /// Returns c with its alpha replaced by v clamped to 0–255, so v = 300 gives alpha 255.
        /// </summary>
        protected Color Trasparency(Color c, int v)
        {
            if (v < 0)
            {
                v = 0;
            }
            if (v > 255)
            {
                v = 255;
            }
            return Color.FromArgb(v, c);
        }

        /// <summary>
        /// Creates a new brush on each call, which the caller owns, and returns null when Filled is
        /// off. When GradientLen is above 0, the gradient covers a rectangle centred on
        /// logic_point, built from Width/2 and Height/2. It runs from the brush colour at Alpha to
        /// EndColor at EndAlpha and tiles with flipping outside that rectangle.
        /// </summary>
        protected System.Drawing.Brush getBrush()
        {
            if (filled)
            {
                if (gradient_len > 0)
                {
                    Utilities.Geometry.Rectangle rect = Utilities.Geometry.Rectangle.FromCentralPoint(this.logic_point.X,
                        this.logic_point.Y, this.Width / 2, this.Height / 2);
                    LinearGradientBrush brush = new LinearGradientBrush(rect.ToRectangleF(), Trasparency(this.brush.Color, Alpha),
                          Trasparency(this.end_color, EndAlpha), GradientAngle, true);
                    brush.SetBlendTriangularShape(this.end_color_position, 0.95f);
                    brush.WrapMode = WrapMode.TileFlipXY;
                    return brush;
                }
                else
                {
                    return new System.Drawing.SolidBrush(Trasparency(this.brush.Color, Alpha));
                }
            }
            else
            {
                return null;
            }
        }

        public override void Draw(Graphics graphics, TransformMatrix matrix)
        {
            if (!visible)
                return;

            this.BeforeDraw(graphics, matrix);
            // Width and Height are multiplied by matrix.resolution and halved, giving the extents
            // around this[0] in the control point's own space.
            this.border_rectangle = Utilities.Geometry.Rectangle.FromCentralPoint(this[0], Width * matrix.resolution / 2, Height * matrix.resolution / 2);
            this.AfterDraw(graphics, matrix);

            base.Draw(graphics, matrix);
        }
        public override void OnRectangleTransform(Utilities.Geometry.Rectangle old_rect, Utilities.Geometry.Rectangle new_rect)
        {
            // Shapes that cannot be edited ignore the transform.
            if (!can_edit)
                return;
            double dx = new_rect.CentralPoint.X - old_rect.CentralPoint.X;
            double dy = new_rect.CentralPoint.Y - old_rect.CentralPoint.Y;
            // Equal sizes mean the rectangle was dragged. If can_drag is set, this[0] and each
            // child move by the centre shift.
            if (old_rect.Width == new_rect.Width && old_rect.Height == new_rect.Height)//控制点没有改变大小，即原地拖动
            {
                if (can_drag)
                {
                    this[0].Offset(dx, dy);
                    if (this.childrens != null && this.childrens.Count > 0)
                    {
                        foreach (Shape shape in this.childrens)
                        {
                            shape.OffsetShape(dx, dy);
                        }
                    }
                    this.AfterControlPointChanged();
                }
            }
            else//施放大小
            {
                // Otherwise width and height scale by the size ratio: width 5, with the rectangle
                // going from 10 to 20 wide, becomes 10. The control point is not moved.
                width = width * new_rect.Width / old_rect.Width;
                height = height * new_rect.Height / old_rect.Height;
            }

        }

        public override Shape Clone()
        {
            // Copy needs a RectangleBase source; it clones the brush and pen so the two shapes do
            // not share them.
            RectangleBase shape = new RectangleBase();
            shape.Copy(this);
            return shape;
        }

        public override void Copy(Shape shape)
        {
            RectangleBase temp_shape = shape as RectangleBase;
            base.Copy(temp_shape);
            // Width and Height are set before RoundWidth, so its clamp checks the copied size
            // rather than the default 5.
            this.Width = temp_shape.width;
            this.Height = temp_shape.height;
            this.Brush = temp_shape.brush.Clone() as Utilities.Drawing.SolidBrush;
            this.Filled = temp_shape.filled;
            this.ShowBorder = temp_shape.show_border;
            this.BorderPen = temp_shape.border_pen.Clone();
            this.DashStyle = temp_shape.dash_style;
            this.BorderColor = temp_shape.border_color;
            this.BorderWidth = temp_shape.border_width;
            this.RoundWidth = temp_shape.round_width;
            this.Alpha = temp_shape.alpha;
            this.EndAlpha = temp_shape.end_alpha;
            this.GradientLen = temp_shape.gradient_len;
            this.GradientAngle = temp_shape.gradient_angle;
            this.EndColor = temp_shape.end_color;
            this.EndColorPosition = temp_shape.end_color_position;
        }


	}
}
