using System;
using System.Drawing;
using System.Collections.Generic;

namespace VELVEMEX
{
    /// <summary>
    /// 图形批注（曲线）的参数
    /// </summary>
    [Serializable]
    public struct CureDataRecord
    {
        public string ObjectID;         //序号
        public string LineType;         //线型
        public string FillType;         //填充方式
        public string HintRemarks;      //注记
        public Color PenColor;
        public Color FillColor;
        public Color brushColor;
        public Color TextFontColor;
        public float PenWidth;
        public int DashStyle;
        public bool IsClose;            //是否闭合
        public bool Filled;             //是否填充
        public bool IsShowText;         //是否显示标注
        public Bitmap FillBitmap;
        public Font TextFont;
        public List<PointF> PointFList; //坐标点
    }
}
