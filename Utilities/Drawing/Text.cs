/*
 * Draws text centred on a point, optionally rotated, using temporary GDI+ transforms. The
 * rectangle overload reduces to the point overload through the rectangle's centre.
 */
using System;
using System.Drawing;

namespace Utilities.Drawing
{
    /// <summary>
    /// 文字绘制
    /// </summary>
    public static class Text
    {
        /// <summary>
        /// 以 point 为文字中心，按 angle（度，顺时针）旋转绘制
        /// </summary>
        public static void DrawText(Graphics graphics, string text, Font font, System.Drawing.Color color, Geometry.Point point, float angle)
        {
            // Saving the state lets Restore undo the translation and rotation, so later drawing on
            // the same Graphics is unaffected.
            System.Drawing.Drawing2D.GraphicsState state = graphics.Save();
            graphics.TranslateTransform((float)point.X, (float)point.Y);
            graphics.RotateTransform(angle);
            using (System.Drawing.StringFormat format = new System.Drawing.StringFormat())
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(color))
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                // After translating to point and rotating, the origin is the text centre, so
                // centred alignment at (0, 0) turns the text about point.
                graphics.DrawString(text, font, brush, 0, 0, format);
            }
            graphics.Restore(state);
        }

        /// <summary>
        /// 在矩形中居中绘制
        /// </summary>
        public static void DrawText(Graphics graphics, string text, Font font, System.Drawing.Color color, Geometry.Rectangle rect, float angle)
        {
            DrawText(graphics, text, font, color, rect.CentralPoint, angle);
        }
    }
}
