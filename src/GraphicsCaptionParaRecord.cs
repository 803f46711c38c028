/*
 * Serializable caption settings: the text, font, colour and a show flag, with the caption centre
 * given as fractions of canvas width and height.
 */
using System;
using System.Drawing;

namespace VELVEMEX
{
    /// <summary>
    /// 图形标题参数
    /// </summary>
    [Serializable]
    public struct GraphicsCaptionParaRecord
    {
        public string GraphicsCaption;  //标题文字
        public Font CaptionFont;
        public Color CaptionColor;
        public float ControlPaintX;     //标题中心（画布宽度的比例）
        public float ControlPaintY;     //标题中心（画布高度的比例）
        public bool IsShow;
    }
}
