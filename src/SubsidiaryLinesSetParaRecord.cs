/*
 * Drawing settings for one kind of auxiliary line: visibility, pen, line style as an int, fill
 * colour and style, and closure.
 */
using System;
using System.Drawing;

namespace VELVEMEX
{
    /// <summary>
    /// 辅助线（含油面积、有效厚度线、底部构造、断层线）参数
    /// </summary>
    [Serializable]
    public struct SubsidiaryLinesSetParaRecord
    {
        public bool IsVisible;
        public float PenWidth;
        public Color PenColor;
        public int LineType;    //DashStyle
        public Color BrushColor;
        public int FillType;    //0 不填充
        public bool IsClosed;
    }
}
