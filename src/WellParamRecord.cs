/*
 * Holds display settings for wells as public fields: label font and color, a radius, and a color
 * and bitmap for each of four well kinds. It also has a drag flag, a remarks flag and a
 * string-to-string map. The record is marked Serializable.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace VELVEMEX
{
    /// <summary>
    /// 井模块字典元素类,用法及功能类似结构体
    /// </summary>
	[Serializable]
	public class WellParamRecord
	{
        /// <summary>
        /// No field is set here, so DefaultColor and the reference fields stay null until assigned.
        /// </summary>
        public WellParamRecord()
        {
        }

        public Font WellFont;
        public Color WellFontColor;
        public int Well_R;
        public Color Color_oilWell;
        public Color Color_waterWell;
        public Color Color_gasWell;
        public Color Color_ZSWell;
        public Bitmap Bitmap_oilWell;
        public Bitmap Bitmap_waterWell;
        public Bitmap Bitmap_gasWell;
        public Bitmap Bitmap_ZSWell;
        public Boolean CanDrag;
        public Boolean IsShowRemarks;
        public Dictionary<string, string> DefaultColor;
	}
}
