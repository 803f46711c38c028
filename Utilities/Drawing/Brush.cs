using System;

namespace Utilities.Drawing
{
    /// <summary>
    /// 可序列化的画刷，绘制时用 ToBrush 得到 GDI+ 画刷
    /// </summary>
    [Serializable]
    public abstract class Brush
    {
        public abstract System.Drawing.Brush ToBrush();

        public abstract Brush Clone();
    }
}
