/*
 * Pairs a colour with its position in a GradientColor ramp; both are public mutable fields and the
 * position is not range-checked.
 */
using System;

namespace Utilities.Color
{
    /// <summary>
    /// 渐变色的一个色标：颜色及其位置（0..1）
    /// </summary>
    [Serializable]
    public class InterpolationColor
    {
        public System.Drawing.Color color;
        public float position;

        public InterpolationColor(System.Drawing.Color color, float position)
        {
            this.color = color;
            this.position = position;
        }
    }
}
