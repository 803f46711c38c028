/*
 * Converts data-table text to numbers, colours and times, and colours back to text. Each parser
 * returns a fallback value instead of throwing on text it cannot parse. Numbers parse with the
 * invariant culture, so "1.5" reads the same on every locale, while ToDateTime uses the current
 * culture.
 */
using System;
using System.Globalization;

namespace Utilities.StringFormat
{
    /// <summary>
    /// 数据表文本与数值、颜色、时间之间的转换
    /// </summary>
    public static class StringFormat
    {
        /// <summary>
        /// 双精度，坐标不丢位数；无法转换时为 0
        /// </summary>
        public static double ToFloat(string str)
        {
            // The 0d literal selects the double overload, so a coordinate such as "123456.789"
            // keeps digits that a float would lose.
            return ToFloat(str, 0d);
        }

        /// <summary>
        /// 无法转换时返回 default_value
        /// </summary>
        public static float ToFloat(string str, float default_value)
        {
            float value;
            // NumberStyles.Float accepts surrounding whitespace, a sign, a decimal point and an
            // exponent ("1e3" gives 1000) but no thousands separator, so "1,000" and null both
            // fall through to default_value.
            if (float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return default_value;
        }

        /// <summary>
        /// 无法转换时返回 default_value
        /// </summary>
        public static double ToFloat(string str, double default_value)
        {
            double value;
            if (double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return default_value;
        }

        public static int ToInt(string str)
        {
            return ToInt(str, 0);
        }

        /// <summary>
        /// 无法转换时返回 default_value
        /// </summary>
        public static int ToInt(string str, int default_value)
        {
            int value;
            // NumberStyles.Integer accepts only whitespace and a sign, so "3.0" is rejected and
            // the default is returned.
            if (int.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return default_value;
        }

        /// <summary>
        /// 颜色文本转颜色，接受 "A,R,G,B"、"[A;R;G;B]"、"R,G,B" 及 ToArgb 的整数；无法转换时为黑色
        /// </summary>
        public static System.Drawing.Color ToColor(string str)
        {
            // Brackets are trimmed before splitting, so "[255;10;20;30]" and "255,10,20,30" both
            // yield four parts.
            string[] parts = str.Trim().Trim('[', ']').Split(new char[] { ',', ';' });
            int[] values = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                // A single bad part, including the lone empty part that "" produces, makes the
                // whole colour Black.
                if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]))
                {
                    return System.Drawing.Color.Black;
                }
            }
            if (values.Length == 4)
            {
                // Order is A,R,G,B: "128,255,0,0" is half-transparent red; FromArgb throws
                // ArgumentException for any component outside 0..255.
                return System.Drawing.Color.FromArgb(values[0], values[1], values[2], values[3]);
            }
            if (values.Length == 3)
            {
                return System.Drawing.Color.FromArgb(values[0], values[1], values[2]);
            }
            if (values.Length == 1)
            {
                // One value is the packed ARGB integer that ToArgb produces, e.g. -16777216 is
                // opaque black.
                return System.Drawing.Color.FromArgb(values[0]);
            }
            // Two parts, or more than four, are not a recognised form.
            return System.Drawing.Color.Black;
        }

        /// <summary>
        /// 颜色转文本 "A,R,G,B"
        /// </summary>
        public static string FromColor(System.Drawing.Color color)
        {
            // Produces the four-part text that ToColor reads back through its A,R,G,B branch.
            return color.A + "," + color.R + "," + color.G + "," + color.B;
        }

        /// <summary>
        /// 无法转换时为当前时间
        /// </summary>
        public static DateTime ToDateTime(string str)
        {
            DateTime value;
            if (DateTime.TryParse(str, out value))
            {
                return value;
            }
            // Unparseable text gives the time of the call, so the result differs from call to
            // call.
            return DateTime.Now;
        }
    }
}
