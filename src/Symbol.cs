/*
 * A serializable symbol that draws itself centered in a given rectangle, at a size set by the
 * shared SymbolBase minimum sizes rather than by the rectangle. For eDrawing symbols the name
 * selects an outlined or filled circle in the pen colour. For ePicture symbols the stored image is
 * drawn. DrawBorder outlines a rectangle separately. Clone gives a new symbol that shares the same
 * Image object.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
namespace VELVEMEX
{
    [Serializable]
    public class Symbol:SymbolBase,ICloneable
    {
        public Symbol parent_symbol;
        private Image image;
        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
            }
        }
        /// <summary>
        /// By default symbols draw in black with a one-pixel pen.
        /// </summary>
        private Color pen_color = Color.Black;
        private int pen_width = 1;
        /// <summary>
        /// 符号画笔的颜色。
        /// </summary>

        public Color PenColor
        {
            get
            {
                return pen_color;
            }
            set
            {
                pen_color = value;
            }
        }
        /// <summary>
        /// 符号画笔的线宽。
        /// </summary>
        public int PenWidth
        {
            get
            {
                return this.pen_width;
            }
            set
            {
                this.pen_width = value;
            }
        }

        public Symbol() { }
        public Symbol(SymbolType symbol_type)
            : base(symbol_type)
        {

        }
        public Symbol(int id, String name)
            : base(id, name)
        {

        }
        public Symbol(int id, String name, String text)
            : base(id, name, text)
        {

        }
        public Symbol(int id, String name, String text, Object other)
            : base(id, name, text, other)
        {

        }


        /// <summary>
        /// 绘制符号。
        /// </summary>
        /// <param name="graphic">绘图表面。</param>
        /// <param name="rect">符号包含的矩形。</param>
        public void Draw(Graphics graphic, RectangleF rect)
        {
            // A null graphics object or an empty rectangle draws nothing.
            if (graphic == null || rect.IsEmpty)
            {
                return;
            }
            Pen pen = new Pen(pen_color, (float)pen_width);
            SolidBrush brush = new SolidBrush(pen_color);
            PointF center = GlobleManager.GetCenterPoint(rect);
            // Starts from a zero-size rectangle at the center and grows it equally on every side,
            // so the shape stays centered whatever size rect is.
            RectangleF draw_rect = new RectangleF(center.X, center.Y, 0, 0);
            if (this.symbol_type == SymbolType.eDrawing)
            {
                // With min_width and min_height at 35, the inflate is 7 on each side, giving a
                // 14×14 circle.
                draw_rect.Inflate(SymbolBase.min_width / 5, SymbolBase.min_height / 5);
                // The name must match exactly. Any other name on an eDrawing symbol draws nothing.
                if (this.name == "空心圆")
                {
                    //画空心圆
                    graphic.DrawEllipse(pen, draw_rect);
                }
                else if (this.name == "实心圆")
                {
                    graphic.FillEllipse(brush, draw_rect);
                }
            }
            else if (symbol_type == SymbolType.ePicture)
            {
                // With the default minimum of 35, the inflate is 17.5 on each side, so the image
                // is drawn at 35×35.
                draw_rect.Inflate(SymbolBase.min_width / 2, SymbolBase.min_height / 2);
                if (this.image != null)
                {
                    graphic.DrawImage(image, draw_rect);
                }
            }
        }
        /// <summary>
        /// 绘制符号的边框。
        /// </summary>
        /// <param name="graphic">绘图表面。</param>
        /// <param name="rect">边框的尺寸。</param>
        public void DrawBorder(Graphics graphic, RectangleF rect, Color color)
        {
            if (graphic == null || rect.IsEmpty)
            {
                return;
            }
            Pen pen = new Pen(color);
            // The coordinates are truncated to int, so an X of 10.7 is drawn at 10.
            graphic.DrawRectangle(pen, (int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
        }
        public Symbol Clone()
        {
            // The copy carries id, name, text, other, symbol type, pen settings and image;
            // parent_symbol keeps its default.
            Symbol newSymbol= new Symbol(id,name,text,other);
            newSymbol.symbol_type = this.symbol_type;
            // Only the reference is copied, so the clone and the original share one Image object.
            newSymbol.image = this.image;
            newSymbol.pen_color = this.pen_color;
            newSymbol.pen_width = this.pen_width;
            return newSymbol;
        }
        #region ICloneable 成员

        object ICloneable.Clone()
        {
           // Routes the interface call to the typed Clone, so both give the same kind of copy.
           return this.Clone();
        }

        #endregion
    }
}
