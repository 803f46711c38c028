/*
 * One well's entry in a multi-well comparison: its identifier and depth figures, plus the array of
 * its sand layers.
 */
using System;

namespace VELVEMEX
{
    /// <summary>
    /// 连井（多井对比）中一口井的砂层数据
    /// </summary>
    [Serializable]
    public class WellsConnectDataRecord
    {
        public string Wellid;                   //井号
        public float TopSyds;                   //最浅砂岩顶深
        public float WellDepth;                 //砂层段深度
        public LaysDataRecord[] ArrayLaysData;  //砂层
    }
}
