/*
 * Static text helpers over a GDI+ Graphics that keep no state between calls. MeasureText treats
 * the given point as the top-left corner, DrawText treats it as the centre and rotates about it,
 * and DrawCenterText centres the text in a rectangle.
 */
using System;
using System.Drawing;

namespace VELVEMEX
{
    /// <summary>
    /// 文字的测量与绘制
    /// </summary>
    public class OwnerTextHandler
    {
        /// <summary>
        /// 文字在 point 处（左上角）所占的矩形
        /// </summary>
        public static RectangleF MeasureText(Graphics g, string text, Font font, PointF point)
        {
            SizeF size = g.MeasureString(text, font);
            return new RectangleF(point, size);
        }

        /// <summary>
        /// 以 point 为文字中心，按 angle（度，顺时针）旋转绘制
        /// </summary>
        public static void DrawText(Graphics g, string text, Font font, Color color, PointF point, float angle)
        {
            // Save and Restore bracket the translate and rotate, so the caller's transform is
            // unchanged afterwards; without Restore, all later drawing on g would stay shifted and
            // rotated.
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            g.TranslateTransform(point.X, point.Y);
            g.RotateTransform(angle);
            using (StringFormat format = new StringFormat())
            using (SolidBrush brush = new SolidBrush(color))
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                // Drawing at the new origin with both alignments centred puts the text's centre on
                // point; with angle 90 the text runs downward because GDI+ y grows downward.
                g.DrawString(text, font, brush, 0, 0, format);
            }
            g.Restore(state);
        }

        /// <summary>
        /// 在矩形中居中绘制
        /// </summary>
        public static void DrawCenterText(Graphics g, string text, Font font, Color color, RectangleF rect)
        {
            using (StringFormat format = new StringFormat())
            using (SolidBrush brush = new SolidBrush(color))
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                g.DrawString(text, font, brush, rect, format);
            }
        }
    }
}
