using System;

namespace VELVEMEX
{
    /// <summary>
    /// K值图版参数：产量 = K * π * R * R，R 以图版的x轴单位计
    /// </summary>
    [Serializable]
    public struct KvalueRecord
    {
        /// <summary> 每个图版单位的像素数（scale 为 1 时） </summary>
        private const float UnitPixelLength = 15f;

        public float K;             //K值
        public float a;             //注水井系数
        public float scale;         //图版缩放
        public float ControlPaintX; //图版位置（画布宽度的比例）
        public float ControlPaintY; //图版位置（画布高度的比例）

        /// <summary>
        /// x轴（半径）一个单位的像素长度
        /// </summary>
        public float GetXUnitPixelLength()
        {
            return UnitPixelLength * scale;
        }

        /// <summary>
        /// y轴（产量）一个单位的像素长度
        /// </summary>
        public float GetYUnitPixelLength()
        {
            return UnitPixelLength * scale;
        }

        /// <summary>
        /// y轴第 n 个单位处的产量，每单位 10*K
        /// </summary>
        public float GetYRealValue(float n)
        {
            return n * 10f * K;
        }

        /// <summary>
        /// 产量对应的饼图半径（x轴单位）
        /// </summary>
        public float Production_to_R(float production)
        {
            return (float)Math.Sqrt(production / (K * Math.PI));
        }
    }
}
