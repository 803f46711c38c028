/*
 * A serializable record for one well's popup: the well ID and data, text, picture name, a width
 * and height, and UseDefaultSize, which starts true.
 */
using System;
using Utilities.StringFormat;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// 弹出窗口绘图
    /// </summary>
    [Serializable]
    public class WarningRecord
    {
        public string WellID;
        public WellDataRecord WellInfo;
        public string Text;

        public float Width;
        public float Height;

        public string PictureName;

        public bool UseDefaultSize = true;

        public WarningRecord()
        {
        }
    }
}
