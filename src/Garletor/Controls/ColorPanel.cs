/*
 * Draws a bordered colour swatch as a Label subclass that does all of its own painting. Setting
 * Color or PaintColor triggers a repaint. OnPaint draws a crossed-out box when painting is off or
 * the colour is empty. Otherwise it lays a checkerboard under translucent colours and then fills
 * the client area with the colour.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Garletor.Controls
{
    [DefaultEvent("Click")]
    public class ColorPanel: Label
    {
        private Color _Color;
        private bool _PaintColor = true;
        public Color Color
        {
            get { return _Color; }
            set
            {
                _Color = value;
                this.Invalidate();
            }
        }
        public bool PaintColor
        {
            get { return _PaintColor; }
            set
            {
                _PaintColor = value; this.Invalidate();
            }
        }
        /// <summary>
        /// AutoSize always reads false and the setter discards its value, so the label never
        /// resizes to its text and keeps whatever size layout gives it.
        /// </summary>
        public override bool AutoSize
        {
            get { return false; }
            set { }
        }
        public ColorPanel()
        {
            // UserPaint with AllPaintingInWmPaint hands all drawing to OnPaint, and double
            // buffering keeps the layered fills from flickering.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.BorderStyle = BorderStyle.FixedSingle;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!_PaintColor || _Color.IsEmpty)
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.Clear(this.BackColor);
                e.Graphics.DrawLine(Pens.Black, 0, 0, this.ClientSize.Width, this.ClientSize.Height);
                e.Graphics.DrawLine(Pens.Black, this.ClientSize.Width, 0, 0, this.ClientSize.Height);
                
                return;
            }
            if ((int)_Color.A != 255)
            {                
                bool badvance = false;
                Rectangle rectangle = new Rectangle(0, 0, 8, 8);
                e.Graphics.Clear(System.Drawing.Color.White);
                for (rectangle.Y = 0; rectangle.Y < this.Height; rectangle.Y += 8)
                {
                    // Only colours with alpha below 255 get this backdrop. The flag flips on each
                    // row, so row 0 starts at x=0 and row 1 at x=8; with squares stepping 16
                    // apart, this staggers the 8-pixel squares into a checkerboard.
                    rectangle.X = (badvance = !badvance) ? 0 : 8;
                    while (rectangle.X < this.Width)
                    {
                        e.Graphics.FillRectangle(Brushes.LightGray, rectangle);
                        rectangle.X += 0x10;
                    }
                }                
            }
            using (SolidBrush brush = new SolidBrush(_Color))
            {
                e.Graphics.FillRectangle(brush, this.ClientRectangle);
            }
        }       
    }
} 
