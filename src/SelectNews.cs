using System;

namespace VELVEMEX
{
    /// <summary>
    /// 宿主传入的当前选择信息（DW=..;QC=..;NY=..;JH=..;YHM=..;JDMC=..）
    /// </summary>
    [Serializable]
    public struct SelectNews
    {
        public string DW;       //单位
        public string QC;       //区块
        public string NY;       //年月
        public string JH;       //井号（多井对比图、连井栅状图为 井1-井2-井3）
        public string JW;       //连接井号（井网）
        public string YHM;      //用户名
        public string JDMC;     //节点名称
        public string CAPTION;  //图形标题
        public string TEXT;     //原始选择信息串或右键菜单参数
    }
}
