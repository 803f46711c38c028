/*
 * Serializable pattern brush holding an image and a wrap mode; ToBrush builds a new GDI+
 * TextureBrush on each call, and Clone passes the same Image object to the new instance.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Utilities.Drawing
{
    /// <summary>
    /// 图案填充画刷
    /// </summary>
    [Serializable]
    public class TextureBrush : Brush
    {
        private Image image;
        private WrapMode wrap_mode;

        public TextureBrush(Image image, WrapMode wrap_mode)
        {
            this.image = image;
            this.wrap_mode = wrap_mode;
        }

        public override System.Drawing.Brush ToBrush()
        {
            return new System.Drawing.TextureBrush(image, wrap_mode);
        }

        public override Brush Clone()
        {
            return new TextureBrush(image, wrap_mode);
        }
    }
}
