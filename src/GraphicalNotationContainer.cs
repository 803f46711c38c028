/*
 * Reads curve rows from the inherited DataTable, turns each into a CureDataRecord, and then turns
 * each record into a ShapeCurve_new on the inherited ShapeControl. Both constructors call
 * VerifyDataSource first and stop if it fails. They then run DoConversion before CreateCure,
 * because CreateCure reads only the dictionary that DoConversion fills. Records are keyed "0",
 * "1", … in the order they were added, and CreateCure relies on this when it looks them up by loop
 * index.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;     //自定义画笔 实现平行线用到


namespace VELVEMEX
{
    [Serializable]
    class GraphicalNotationContainer : ContainerBase
    {

        /// <summary>
        /// Only the two-argument constructor sets this; the single-argument constructor leaves it
        /// false.
        /// </summary>
        private bool _IsBFit = false;
        public bool IsBFit
        {
            get { return _IsBFit; }
            set { _IsBFit = value; }
        }

        /// <summary>
        /// Keys are the dictionary's count at insertion time, so they stay contiguous from "0" even
        /// when a row is dropped by the catch below.
        /// </summary>
        private Dictionary<string, CureDataRecord> _CureDataArray = new Dictionary<string, CureDataRecord>();

        /// <param name="vGraphicType">类型</param>
        public GraphicalNotationContainer(string vGraphicType)
        {
            if (!VerifyDataSource(vGraphicType))
                return;

            DoConversion();

            CreateCure();
        }

        public GraphicalNotationContainer(string vGraphicType, bool isBFit)
        {
            GraphicType = vGraphicType;
            if (!VerifyDataSource(vGraphicType))
                return;

            // This is assigned only after verification succeeds, so a rejected data source leaves
            // IsBFit false.
            _IsBFit = isBFit;

            DoConversion();

            CreateCure();
        }
        //进行数据转换将数据存储到Dic中
        public void DoConversion()
        {
            string strBZZT = "";     //标注字体
            int iVal = 0;
            float fVal;
            // The filter "1=1" matches every row, and the sort string orders them by XH ascending,
            // so curves are built in XH order.
            DataRow[] sortRows = DataTable.Select("1=1", "XH");
            for (int i = 0; i < sortRows.Length; i++)
            {
                // Each row is converted on its own. Any exception skips that row before the Add at
                // the end, so a half-filled record never reaches the dictionary.
                try
                {
                    CureDataRecord MyCureRecord = new CureDataRecord();
                    MyCureRecord.ObjectID = sortRows[i]["XH"].ToString();
                    MyCureRecord.LineType = "";//线型
                    fVal = GlobleManager.MyStringToFloat(sortRows[i]["XKD"].ToString(), 1f);
                    MyCureRecord.PenWidth = fVal;
                    MyCureRecord.PenColor = GlobleManager.ToColor(sortRows[i]["XYS"].ToString());
                    // The value is parsed as a float and then cast, so any fractional part is
                    // truncated toward zero before it is used as a dash style number.
                    MyCureRecord.DashStyle = (int)GlobleManager.MyStringToFloat(sortRows[i]["XLB"].ToString(), 0f);
                    MyCureRecord.FillType = "颜色";
                    // Only the exact text "是" gives true; empty or any other text gives false. The
                    // same holds for SFTC and BZXS below.
                    MyCureRecord.IsClose = sortRows[i]["SFBH"].ToString() == "是";//是否闭合
                    MyCureRecord.Filled = sortRows[i]["SFTC"].ToString() == "是";//是否填充
                    iVal = GlobleManager.MyStringToInt(sortRows[i]["TCYS"].ToString(), 0);
                    // Color.FromArgb(int) reads a packed 32-bit ARGB value, so 0 gives a fully
                    // transparent colour.
                    MyCureRecord.FillColor = Color.FromArgb(iVal);
                    if (MyCureRecord.FillType == "颜色")
                    {
                        MyCureRecord.brushColor = MyCureRecord.FillColor;
                    }
                    else if (File.Exists(strBZZT))
                        MyCureRecord.FillBitmap = (Bitmap)Bitmap.FromFile(strBZZT);
                    else
                        MyCureRecord.FillBitmap = null;

                    MyCureRecord.HintRemarks = sortRows[i]["BZ"].ToString();//注记
                    // An empty BZZT cell falls back to the 宋体 font family.
                    strBZZT = sortRows[i]["BZZT"].ToString() == "" ? "宋体" : sortRows[i]["BZZT"].ToString();
                    fVal = GlobleManager.MyStringToFloat(sortRows[i]["BZZTDX"].ToString(), 12f);
                    MyCureRecord.TextFont = new Font(strBZZT, fVal);
                    iVal = (int)GlobleManager.MyStringToFloat(sortRows[i]["BZZTYS"].ToString(), 0f);
                    MyCureRecord.TextFontColor = Color.FromArgb(iVal);//字体颜色

                    MyCureRecord.IsShowText = sortRows[i]["BZXS"].ToString() == "是";//是否显示标注

                    MyCureRecord.PointFList = new List<PointF>();
                    PointF myWellHeadPoint;
                    string strTemp = sortRows[i]["ZBD"].ToString();
                    // ZBD holds points as "x,y" pairs separated by ';'. For example, "1,2;3,4;"
                    // yields (1,2) and (3,4), and the empty trailing piece is skipped by the
                    // length check.
                    foreach (string Coords in strTemp.Split(';'))
                    {
                        string[] Tmp_Coords = Coords.Split(',');
                        if (Tmp_Coords.Length == 2)
                        {
                            //目前没有转换关系，暂不转换
                            myWellHeadPoint = new PointF(
                                GlobleManager.MyStringToFloat(Tmp_Coords[0], 0f),
                                GlobleManager.MyStringToFloat(Tmp_Coords[1], 0f));
                            MyCureRecord.PointFList.Add(myWellHeadPoint);
                        }
                    }
                    // The key is the current count, so with two records already stored this one
                    // gets "2".
                    _CureDataArray.Add(_CureDataArray.Count.ToString(), MyCureRecord);//添加数据到Dic中
                }
                catch (Exception)
                {
                    //参数出错
                }
            }

        }
        //创建曲线
        private void CreateCure()
        {
            /**
             * 生成曲线对象
             */
            if (_CureDataArray.Count < 1)
                return;

            // Lookup by i.ToString() works only because DoConversion's keys run unbroken from "0"
            // to Count-1.
            for (int i = 0; i < _CureDataArray.Count; i++)
            {
                // A record with fewer than three points is skipped; later records with enough
                // points still get a shape.
                if (_CureDataArray[i.ToString()].PointFList.Count < 3)
                    continue;
                ShapeCurve_new myCureObject = new ShapeCurve_new(this, _CureDataArray[i.ToString()].PointFList.ToArray(), 0, -1);
                //设置曲线参数
                myCureObject.PenColor = _CureDataArray[i.ToString()].PenColor;
                myCureObject.PenWidth = _CureDataArray[i.ToString()].PenWidth;
                // The curve fills with FillColor (getBrush) and writes BrushColor back to TCYS, so both carry the fill colour.
                myCureObject.BrushColor = _CureDataArray[i.ToString()].FillColor;
                myCureObject.FillColor = _CureDataArray[i.ToString()].FillColor;
                myCureObject.Filled = _CureDataArray[i.ToString()].Filled;

                // Curves are appended in record order, so a later record paints over an earlier
                // one during RepaintAll.
                this.ShapeControl.AddShapeList(myCureObject);//保存到ShapeControl的图形列表中
            }

        }

    }
}
