/*
 * Holds the coordinate range of a group of well positions, with its width and height, as plain
 * floats.
 */
using System;

namespace VELVEMEX
{
    /// <summary>
    /// 井组尺寸：井位坐标的范围
    /// </summary>
    [Serializable]
    public struct WellGroupSzRecord
    {
        public float XMin;
        public float XMax;
        public float YMin;
        public float YMax;
        public float XJWidth;   //井组宽度
        public float XJHeight;  //井组高度
    }
}
