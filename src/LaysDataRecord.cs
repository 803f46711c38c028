/*
 * Serializable class holding one layer's fields: xcname, xcname_alias, tsxx, the colour xccolor,
 * the floats schd and syds, a size, two PointF offsets, an int ID and a Used flag.
 */
using System;
using System.Drawing;

namespace VELVEMEX
{
    /// <summary>
    /// 一个砂层的数据
    /// </summary>
    [Serializable]
    public class LaysDataRecord
    {
        public string xcname;       //砂层名称
        public string xcname_alias; //砂层别名（同名砂层加序号）
        public string tsxx;         //特殊信息（原砂层名称）
        public Color xccolor;       //砂层颜色
        public float schd;          //砂层厚度
        public float syds;          //砂岩顶深
        public float Width;
        public float Height;
        public PointF LeftOffset;
        public PointF RightOffset;
        public int xcID;
        public bool Used;
    }
}
