/*
 * Stores a colour ramp as a list of stops in ascending position order and samples it at a
 * position. AddInterpolationColor keeps that order, and InterpolateColor depends on it when it
 * scans for the first stop past the requested position. ToColors and ToPositions return parallel
 * arrays in the same stop order.
 */
using System;
using System.Collections.Generic;

namespace Utilities.Color
{
    /// <summary>
    /// 渐变色（色带）：按位置升序排列的色标。
    /// UseGradientColor 为 true 时两色标之间线性过渡，为 false 时每个色标的颜色一直用到下一个色标（分段色）。
    /// </summary>
    [Serializable]
    public class GradientColor : List<InterpolationColor>
    {
        private bool use_gradient_color = true;

        public bool UseGradientColor { get { return use_gradient_color; } set { use_gradient_color = value; } }

        /// <summary>
        /// 按位置插入色标，返回其序号
        /// </summary>
        public int AddInterpolationColor(InterpolationColor interpolation_color)
        {
            int index = 0;
            // Stops with an equal position are skipped, so a new stop goes after them and stops at
            // the same position keep their insertion order.
            while (index < Count && this[index].position <= interpolation_color.position)
            {
                index++;
            }
            Insert(index, interpolation_color);
            return index;
        }

        /// <summary>
        /// 位置 position（0..1）处的颜色；在首个色标之前取首色，在末个色标之后取末色
        /// </summary>
        public System.Drawing.Color InterpolateColor(float position)
        {
            if (Count == 0)
            {
                return System.Drawing.Color.Empty;
            }
            if (position <= this[0].position)
            {
                return this[0].color;
            }
            for (int i = 0; i < Count - 1; i++)
            {
                InterpolationColor c0 = this[i];
                InterpolationColor c1 = this[i + 1];
                // For position 0.25 between stops at 0 and 0.5, t is 0.5 and each channel lies
                // halfway between the two colours; in segmented mode c0's colour is returned
                // unchanged.
                if (position < c1.position)
                {
                    if (!use_gradient_color)
                    {
                        return c0.color;
                    }
                    // Here c0.position <= position < c1.position, which earlier checks guarantee,
                    // so the divisor is positive.
                    float t = (position - c0.position) / (c1.position - c0.position);
                    return System.Drawing.Color.FromArgb(
                        (int)Math.Round(c0.color.A + (c1.color.A - c0.color.A) * t),
                        (int)Math.Round(c0.color.R + (c1.color.R - c0.color.R) * t),
                        (int)Math.Round(c0.color.G + (c1.color.G - c0.color.G) * t),
                        (int)Math.Round(c0.color.B + (c1.color.B - c0.color.B) * t));
                }
            }
            // Positions at or beyond the last stop fall through the loop and take its colour.
            return this[Count - 1].color;
        }

        public System.Drawing.Color[] ToColors()
        {
            System.Drawing.Color[] colors = new System.Drawing.Color[Count];
            for (int i = 0; i < Count; i++)
            {
                colors[i] = this[i].color;
            }
            return colors;
        }

        public float[] ToPositions()
        {
            float[] positions = new float[Count];
            for (int i = 0; i < Count; i++)
            {
                positions[i] = this[i].position;
            }
            return positions;
        }
    }
}
