using System;
using System.Drawing;

namespace VELVEMEX
{
    /// <summary>
    /// 开采现状图（饼图、柱状图）参数
    /// </summary>
    [Serializable]
    public struct CakeSetParaRecord
    {
        /// <summary>
        /// This is a struct, so changes to a copy take effect only when the copy is stored back.
        /// </summary>
        public Color Color_oil;         //油
        public Color Color_water;       //水
        public Color Color_gas;         //气
        public Color Color_ZS;          //注水
        public int ShowType;            //0 整圆，1 半圆，2 当前与累计
        public KvalueRecord KvalueParams;
    }
}
