using System;

namespace VELVEMEX
{
    /// <summary>
    /// 井号，井位，井别数据
    /// </summary>
    [Serializable]
    public struct WellsDataRecord
    {
        public string WellID;   //井号
        public float SJX;       //井口横坐标
        public float SJY;       //井口纵坐标
        public float SJX2;      //井底横坐标
        public float SJY2;      //井底纵坐标
        /// <summary>
        /// Canvas position is held apart from SJX/SJY; nothing here derives one from the other.
        /// </summary>
        public float XDX;       //画布上的横坐标
        public float XDY;       //画布上的纵坐标
        public string JB;       //井别
        public string TXXX;     //备注
        public string TBM;      //图标名
    }
}
