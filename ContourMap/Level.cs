/*
 * Holds the contour levels in ascending order, with the pen and colour gradient they share and
 * flags that tell the map what to rebuild. Create fills the list from a data range; the map reads
 * the flags, acts on them and clears them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Utilities.Color;

namespace ContourMap
{
    /// <summary>
    /// 等值线级别
    /// </summary>
    [Serializable]
    public class Level
    {
        private double elevation;

        /// <summary>
        /// 高程值
        /// </summary>
        public double Elevation { get { return elevation; } }

        public Level(double elevation)
        {
            this.elevation = elevation;
        }
    }

    /// <summary>
    /// 等值线级别集合：按高程升序，及各级别共用的画笔和渐变色
    /// </summary>
    [Serializable]
    public class Levels : List<Level>
    {
        /// <summary>
        /// 级别改变，需重新追踪等值线
        /// </summary>
        public bool levels_array_changed;

        /// <summary>
        /// 画笔改变，需重新设置各等值线的画笔
        /// </summary>
        public bool levels_pen_changed;

        /// <summary>
        /// 渐变色改变，需重新设置各等值线的填充色
        /// </summary>
        public bool levels_brush_changed;

        private Utilities.Drawing.Pen pen = new Utilities.Drawing.Pen(Color.Black, 1);
        private GradientColor gradient_color = new GradientColor();

        public Utilities.Drawing.Pen Pen { get { return pen; } set { pen = value; } }
        public GradientColor GradientColor { get { return gradient_color; } set { gradient_color = value; } }

        /// <summary>
        /// 默认色带：低值蓝色到高值红色
        /// </summary>
        public Levels()
        {
            // Stops run from 0 to 1 along the gradient, and each level's fraction picks its
            // colour.
            gradient_color.Add(new InterpolationColor(Color.Blue, 0));
            gradient_color.Add(new InterpolationColor(Color.Cyan, 0.25F));
            gradient_color.Add(new InterpolationColor(Color.Lime, 0.5F));
            gradient_color.Add(new InterpolationColor(Color.Yellow, 0.75F));
            gradient_color.Add(new InterpolationColor(Color.Red, 1));
        }

        /// <summary>
        /// 在数据范围 [min, max] 上生成等间距级别，间距取 1、2、5 乘 10 的幂，约 10 个间隔
        /// </summary>
        internal void Create(double min, double max)
        {
            Clear();
            // A constant range, a NaN bound or max below min yields a single level at min.
            if (!(max > min))
            {
                Add(new Level(min));
                return;
            }
            // Example: range 3.2 to 47 gives raw step 4.38, magnitude 1 and norm 4.38, so step 5.
            // Then first = floor(0.64) = 0 and last = ceil(9.4) = 10, giving 11 levels 0, 5, ...,
            // 50 that enclose the range.
            double raw_step = (max - min) / 10;
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw_step)));
            double norm = raw_step / magnitude;
            double step = (norm < 1.5 ? 1 : norm < 3 ? 2 : norm < 7 ? 5 : 10) * magnitude;

            long first = (long)Math.Floor(min / step);
            long last = (long)Math.Ceiling(max / step);
            for (long i = first; i <= last; i++)
            {
                // Rounding to 10 decimals removes floating error from i * step, such as 3 * 0.1,
                // so the same level always yields the same hashtable key.
                Add(new Level(Math.Round(i * step, 10)));
            }
        }
    }
}
