/*
 * Serializable single-colour brush; ToBrush returns a new System.Drawing.SolidBrush on each call,
 * and Clone copies only the colour into a new instance.
 */
using System;

namespace Utilities.Drawing
{
    /// <summary>
    /// 单色画刷
    /// </summary>
    [Serializable]
    public class SolidBrush : Brush
    {
        private System.Drawing.Color color;

        public System.Drawing.Color Color { get { return color; } set { color = value; } }

        public SolidBrush(System.Drawing.Color color)
        {
            this.color = color;
        }

        /// <summary>
        /// The returned GDI+ brush is owned by the caller.
        /// </summary>
        public override System.Drawing.Brush ToBrush()
        {
            return new System.Drawing.SolidBrush(color);
        }

        public override Brush Clone()
        {
            return new SolidBrush(color);
        }
    }
}
