using System;

namespace VELVEMEX
{
    /// <summary>
    /// 比例尺参数
    /// </summary>
    [Serializable]
    public struct ScaleParaRecord
    {
        /// <summary>
        /// The default 10000 means a scale of 1:10000.
        /// </summary>
        public int Scale;   //比例尺分母
    }
}
