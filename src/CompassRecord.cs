using System;

namespace VELVEMEX
{
    /// <summary>
    /// 指北针参数
    /// </summary>
    [Serializable]
    public struct CompassRecord
    {
        /// <summary>
        /// This is a value type; a changed copy must be written back to take effect.
        /// </summary>
        public float PerAngle;  //每次旋转的角度（度）
    }
}
