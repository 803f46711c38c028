/*
 * Keeps pen settings (colour, width, dash style) in serializable fields and converts them to and
 * from System.Drawing.Pen. ToPen creates a new GDI+ pen on each call, which the caller owns and
 * disposes. FromPen copies the settings back, and Clone gives an independent copy.
 */
using System;
using System.Drawing.Drawing2D;

namespace Utilities.Drawing
{
    /// <summary>
    /// 可序列化的画笔，绘制时用 ToPen 得到 GDI+ 画笔
    /// </summary>
    [Serializable]
    public class Pen
    {
        private System.Drawing.Color color = System.Drawing.Color.Black;
        /// <summary>
        /// Width defaults to 1 and dash style to solid whenever a constructor does not set them.
        /// </summary>
        private float width = 1;
        private DashStyle dash_style = DashStyle.Solid;

        public System.Drawing.Color Color { get { return color; } set { color = value; } }
        public float Width { get { return width; } set { width = value; } }
        public DashStyle DashStyle { get { return dash_style; } set { dash_style = value; } }

        public Pen(System.Drawing.Color color)
        {
            this.color = color;
        }

        public Pen(System.Drawing.Color color, float width)
        {
            this.color = color;
            this.width = width;
        }

        public System.Drawing.Pen ToPen()
        {
            System.Drawing.Pen pen = new System.Drawing.Pen(color, width);
            pen.DashStyle = dash_style;
            return pen;
        }

        /// <summary>
        /// 复制 GDI+ 画笔的颜色、宽度、线型
        /// </summary>
        public void FromPen(System.Drawing.Pen pen)
        {
            color = pen.Color;
            width = pen.Width;
            dash_style = pen.DashStyle;
        }

        public Pen Clone()
        {
            Pen pen = new Pen(color, width);
            // The dash style is copied separately because neither constructor takes it.
            pen.dash_style = dash_style;
            return pen;
        }
    }
}
