/*
 * Builds a well-to-well sand-layer connection section and puts it into ShapeControl.ShapeList as
 * lines, rectangles and filled polygons. Setting ConnectStr parses well pairs into NetList and
 * numbers the distinct wells 1..n in WellDictionary. DoConversion then reads each well's sand
 * layers from DataTable into WellsConnectData, so that index i holds the well with key i+1, and
 * gives every layer name one colour through LaysColor. The constructor runs these steps in that
 * order, draws every pair's connection polygons, and only then draws well bodies and layer blocks.
 * NetList, WellDictionary, WellsConnectData and the three four-point arrays are the state these
 * steps share.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 网状结构
    /// </summary>
    class MullionStructureShapeContainer : ContainerBase
    {
        private const int start_left = 100;
        private const int start_top = 100;
        private const int WellHarfWidth1 = 80;
        private const int WellHarfWidth2 = 20;
        private const int WellHeight1 = 30;
        private const int WellHeight2 = 360;

        /// <summary>
        /// 砂层纵向比例
        /// </summary>
        private const float hk = 10f;

        /// <summary>
        /// Colours are handed out in order of the first appearance of each layer name: DoConversion
        /// takes index LaysColor.Count % 9, so the tenth distinct name gets Red again.
        /// </summary>
        public Color[] ColorList = new Color[] { Color.Red, Color.Yellow, Color.Green, Color.Navy, Color.Lime, 
                                          Color.Fuchsia, Color.Aqua, Color.Maroon, Color.Black };

        /// <summary>
        /// 井连通信息、井号间用"-"分割，井间用","分割
        /// </summary>
        string[] NetList;

        /// <summary>
        /// 景连通信息、井号间用"-"分割，井之间用","分割,组之间使用";"分割
        /// </summary>
        string _ConnectStr;

        /// <summary>
        /// 一次性构造出多条井的构造信息
        /// </summary>
        WellsConnectDataRecord[] WellsConnectData;

        /// <summary>
        /// 公共设置参数
        /// </summary>
        WellParamRecord _PubSetParams;

        /// <summary>
        /// 景连通信息属性
        /// </summary>
        public string ConnectStr
        {
            get
            {
                return _ConnectStr;
            }
            // Every assignment reparses the string at once. WellDictionary is never cleared here,
            // so a later assignment only appends names not yet present, numbered after the
            // existing ones.
            set
            {
                _ConnectStr = value;
                TreatConnectStr();
            }
        }

        /// <summary>
        /// 将单井名称和编号对应累加存储
        /// </summary>
        Dictionary<int, string> WellDictionary = new Dictionary<int, string>();

        /// <summary>
        /// 存储四边形的控制点
        /// </summary>
        PointF[] ControlPointList = new PointF[4];

        /// <summary>
        /// 四边形选中时选中哪个图元
        /// </summary>
        string[] ParentNameList = new string[4];

        /// <summary>
        /// 四边形绘制时偏移量
        /// </summary>
        PointF[] OffsetPointList = new PointF[4];

        /// <summary>
        /// 动态存储体检目前剖面所有存在的砂岩组类型
        /// </summary>
        Dictionary<string, Color> LaysColor = new Dictionary<string, Color>();

        /// <summary>
        /// 通常一次性构造出多条井的构造信息
        /// </summary>
        public MullionStructureShapeContainer(string GraphicType)
        {
            // When VerifyDataSource fails, nothing is parsed or drawn and the container stays
            // empty.
            if (!VerifyDataSource(GraphicType))
            {
                return;
            }
            // Assigning through the property rather than the field is what runs TreatConnectStr,
            // and DoConversion depends on the WellDictionary it fills.
            ConnectStr = GlobleManager.shape_manager.CurrentSelectNews.JH;
            DoConversion();

            //绘制连通图
            for (int i = 0; i < NetList.Length; i++)
            {
                // Connection polygons enter ShapeList before any well body or layer block, so
                // those come after them in the list.
                PainWellConnect(NetList[i]);
            }

            PainWell();
        }

        /// <summary>
        /// Example: "A-B,B-C;" loses its final ';', NetList becomes ["A-B","B-C"], and
        /// WellDictionary gets 1→A, 2→B, 3→C.
        /// </summary>
        private void TreatConnectStr()
        {
            // Only one trailing separator is removed; without this step Split would return an
            // empty last entry.
            if (_ConnectStr.EndsWith(",") || _ConnectStr.EndsWith(";"))
            {
                _ConnectStr = _ConnectStr.Substring(0, _ConnectStr.Length - 1);//去除Str的最后一个字符
            }
            //截取主体，将分组的连通信息，截成一个个连通对儿分别存储
            NetList = _ConnectStr.Split(new char[] { ',', ';' });
            // Trimming here lets " B-C" after a comma-space still split into the names B and C.
            for (int i = 0; i < NetList.Length; i++)
            {
                NetList[i] = NetList[i].Trim();
            }

            //将所有井号取出，同时将编号存储在 WellDictionary 中
            string tmpstr = _ConnectStr.Replace(";", ",");
            tmpstr = tmpstr.Replace("-", ",");
            string[] AllWell = tmpstr.Split(new char[] { ',' });
            for (int i = 0; i < AllWell.Length; i++)
            {
                // Names are compared after trimming, so a well named in several pairs gets a
                // single key. Keys stay 1..n in order of first appearance, which DoConversion and
                // PainWell rely on.
                if (!WellDictionary.ContainsValue(AllWell[i].Trim()))
                {
                    WellDictionary.Add(WellDictionary.Count + 1, AllWell[i].Trim());//写入字典，同时得到该字典中存储井是数量
                }
            }
        }

        /// <summary>
        /// 将采样后的数据转换为方便遍历的数据
        /// </summary>
        public void DoConversion()
        {
            // Without parameters the method returns before WellsConnectData is created, and
            // PainWell then draws nothing.
            if (AllParamsSet == null)
            {
                return;
            }

            _PubSetParams = AllParamsSet.PublicSetParams;

            WellsConnectData = new WellsConnectDataRecord[WellDictionary.Count];
            for (int i = 0; i < WellDictionary.Count; i++)
            {
                // Doubling single quotes keeps a name that contains an apostrophe inside the
                // filter literal. Only rows with positive thickness are taken, ordered by top
                // depth, so drs[0] gives the shallowest top.
                DataRow[] drs = DataTable.Select("井号 = '" + WellDictionary[i + 1].Replace("'", "''") + "' and 砂层厚度 >0 ", "砂岩顶深");//从数据表中获取满足条件的所有记录
                WellsConnectData[i].Wellid = WellDictionary[i + 1];
                // A well with no such rows keeps only its Wellid and a null ArrayLaysData;
                // PainWellLays and PainWellConnect both check for that.
                if (drs.Length != 0)
                {
                    // TopSyds is the well's reference depth, and every layer's Y below is measured
                    // from it.
                    float fstStyd = GlobleManager.MyStringToFloat(drs[0]["砂岩顶深"].ToString(), 0);
                    WellsConnectData[i].TopSyds = fstStyd;
                    int j = drs.Length;
                    LaysDataRecord[] dt = new LaysDataRecord[j];
                    for (int k = 0; k < j; k++)
                    {
                        dt[k].xcname = drs[k]["砂层名称"].ToString();
                        // A name already seen, in this well or an earlier one, reuses its colour,
                        // so the same layer matches across wells.
                        if (LaysColor.ContainsKey(dt[k].xcname))
                        {
                            dt[k].xccolor = LaysColor[dt[k].xcname];
                        }
                        else
                        {
                            dt[k].xccolor = ColorList[LaysColor.Count % 9];
                            LaysColor.Add(dt[k].xcname, dt[k].xccolor);
                        }
                        dt[k].schd = GlobleManager.MyStringToFloat(drs[k]["砂层厚度"].ToString(), 0);
                        dt[k].syds = GlobleManager.MyStringToFloat(drs[k]["砂岩顶深"].ToString(), 0);
                        dt[k].tsxx = drs[k]["砂层名称"].ToString();
                        // With the depth scale hk of 10: TopSyds 1200, layer top 1203.5 and
                        // thickness 2 give Y = 50 + 3.5 * 10 = 85 and Height 20 for both blocks.
                        // Every layer therefore sits at Y 50 or lower from the well's anchor.
                        dt[k].LeftOffset = new PointF(-70, 50 + (dt[k].syds - WellsConnectData[i].TopSyds) * hk);
                        dt[k].RightOffset = new PointF(70 - 50, 50 + (dt[k].syds - WellsConnectData[i].TopSyds) * hk);
                        // With Width 50 the left block spans X -70..-20 and the right block
                        // 20..70, leaving a 40-unit gap around the well's anchor.
                        dt[k].Width = 50;
                        dt[k].Height = dt[k].schd * hk;
                    }
                    WellsConnectData[i].ArrayLaysData = dt;
                }
            }
        }

        /// <summary>
        /// 绘制图元
        /// </summary>
        /// <param name="ShapeName">井号</param>
        /// <param name="ControlP"></param>
        /// <param name="P1"></param>
        /// <param name="P2"></param>
        private void CreateLine(string ShapeName, PointF ControlP, PointF P1, PointF P2)
        {
            // Each line is tied to its well through ParentShapename and is draggable; colour and
            // pen width are the same for every well-body line.
            ShapeVector sv = new ShapeVector(ControlP, P1, P2);
            sv.ParentShapename = ShapeName;
            sv.Graphic = GlobleManager.shape_manager.canvas.graphics;
            sv.PenColor = Color.Navy;
            sv.PenWidth = 3;
            sv.CanDrag = true;
            ShapeControl.ShapeList.Add(sv);
        }

        #region 绘制单井

        /// <summary>
        /// 绘制单井
        /// </summary>
        private void PainWell()
        {
            if (WellsConnectData == null)
            {
                return;
            }
            string tmpWellName;
            int WellTotalNumber = WellsConnectData.Length;
            for (int i = 0; i < WellTotalNumber; i++)
            {
                // The key is i+1 because WellDictionary is numbered from 1 while WellsConnectData
                // is indexed from 0.
                tmpWellName = WellDictionary[i + 1];
                PainWellBody(tmpWellName);
                PainWellLays(i);
            }
        }

        /// <summary>
        /// 绘制单井机体
        /// </summary>
        /// <param name="tmpWellName"></param>
        private void PainWellBody(string tmpWellName)
        {
            // A well named in the connection string but absent from WellsDataArray gets no body,
            // since its SJX/SJY anchor comes only from that record.
            if (!WellsDataArray.ContainsKey(tmpWellName))
            {
                return;
            }
            WellsDataRecord tmpWell = WellsDataArray[tmpWellName];

            //绘制井基本图
            PointF tmpControlP = new PointF(tmpWell.SJX, tmpWell.SJY);
            PointF tmpP1 = new PointF(-20 * 4, 30);
            PointF tmpP2 = new PointF(40 * 4, 0);
            CreateLine(tmpWellName, tmpControlP, tmpP1, tmpP2);
            tmpP1 = new PointF(-20, 30);
            tmpP2 = new PointF(0, 360);
            CreateLine(tmpWellName, tmpControlP, tmpP1, tmpP2);
            tmpP1 = new PointF(20, 30);
            tmpP2 = new PointF(0, 360);
            CreateLine(tmpWellName, tmpControlP, tmpP1, tmpP2);
        }

        /// <summary>
        /// 在地理坐标系底下创建井点
        /// </summary>
        /// <param name="tmpWellsData"></param>
        private void CreatWellPoint(WellsDataRecord tmpWellsData)
        {
            ShapeWell sw = new ShapeWell(this, GlobleManager.shape_manager.canvas.graphics, new PointF(tmpWellsData.SJX, tmpWellsData.SJY));
            sw.ShapeType = ShapeTypes.ECLIPSE;
            sw.ParentShapename = tmpWellsData.WellID;
            sw.Filled = true;
            if (tmpWellsData.JB == "0")
            {
                sw.BrushColor = _PubSetParams.Color_waterWell;
            }
            else
            {
                sw.BrushColor = _PubSetParams.Color_oilWell;
            }
            sw.FontColor = Color.Black;
            sw.Font = new Font("宋体", _PubSetParams.WellFont.Size, FontStyle.Regular);
            sw.Ra = _PubSetParams.Well_R;
            sw.Rb = _PubSetParams.Well_R;
            sw.CanDrag = true;
            GlobleManager.shape_manager.AddShape(sw);
        }

        /// <summary>
        /// 绘制井层
        /// </summary>
        /// <param name="i"></param>
        private void PainWellLays(int i)
        {
            // The well needs both a position record and layer data; if either is missing, no
            // blocks are drawn.
            if (!WellsDataArray.ContainsKey(WellDictionary[i + 1]))
            {
                return;
            }
            PointF ControlP = new PointF(WellsDataArray[WellDictionary[i + 1]].SJX, WellsDataArray[WellDictionary[i + 1]].SJY);
            if (WellsConnectData[i].ArrayLaysData == null)
            {
                return;
            }
            for (int j = 0; j < WellsConnectData[i].ArrayLaysData.Length; j++)
            {
                // Each layer becomes two identical filled rectangles, one on each side of the
                // well, that differ only in offset. Both carry the well name as parent and the
                // layer's unnumbered name tsxx as hint text.
                LaysDataRecord aaa = WellsConnectData[i].ArrayLaysData[j];
                ShapeRectangle drawRectangle1 = new ShapeRectangle(this);
                drawRectangle1.Filled = true;
                drawRectangle1.HintRemarks = aaa.tsxx;
                drawRectangle1.IsShowText = true;
                drawRectangle1.Graphic = GlobleManager.shape_manager.canvas.graphics;
                drawRectangle1.ParentShapename = WellDictionary[i + 1];
                drawRectangle1.ControlPoint = new PointF(ControlP.X, ControlP.Y);
                drawRectangle1.Offset = aaa.LeftOffset;
                drawRectangle1.width = aaa.Width;
                drawRectangle1.height = aaa.Height;
                drawRectangle1.BrushColor = aaa.xccolor;
                ShapeControl.ShapeList.Add(drawRectangle1);

                ShapeRectangle drawRectangle = new ShapeRectangle(this);
                drawRectangle.Filled = true;
                drawRectangle.HintRemarks = aaa.tsxx;
                drawRectangle.IsShowText = true;
                drawRectangle.Graphic = GlobleManager.shape_manager.canvas.graphics;
                drawRectangle.ParentShapename = WellDictionary[i + 1];
                drawRectangle.ControlPoint = new PointF(ControlP.X, ControlP.Y);
                drawRectangle.Offset = aaa.RightOffset;
                drawRectangle.width = aaa.Width;
                drawRectangle.height = aaa.Height;
                drawRectangle.BrushColor = aaa.xccolor;
                ShapeControl.ShapeList.Add(drawRectangle);
            }
        }

        #endregion

        #region 绘制井间连通图

        /// <summary>
        /// 绘制井间连通图
        /// </summary>
        /// <param name="TwoWells"></param>
        private void PainWellConnect(string TwoWells)
        {
            float OffsetY = 0f;
            // Entries not of the form name-name, including empty entries left by doubled
            // separators, are skipped.
            string[] aTwoWells = TwoWells.Split(new char[] { '-' });
            if (aTwoWells.Length != 2)
            {
                return;
            }
            if (!WellsDataArray.ContainsKey(aTwoWells[0]) || !WellsDataArray.ContainsKey(aTwoWells[1]))
            {
                return;
            }
            // When a name has no record, the lookup falls back to the first record instead of
            // failing.
            WellsConnectDataRecord Well_One = GetWellsConnectByWellName(aTwoWells[0]);
            WellsConnectDataRecord Well_Thw = GetWellsConnectByWellName(aTwoWells[1]);
            if (Well_One.ArrayLaysData == null || Well_Thw.ArrayLaysData == null)
            {
                return;
            }
            // MerkLays sorts both wells' layers by depth and renames them name_n. The comparisons
            // below therefore pair the nth occurrence of a name in one well with the nth in the
            // other. Because the renaming restarts from tsxx, a well in several pairs gets the
            // same names each time.
            Well_One = MerkLays(Well_One);
            Well_Thw = MerkLays(Well_Thw);
            PointF ControlP1the1 = new PointF(WellsDataArray[aTwoWells[0]].SJX, WellsDataArray[aTwoWells[0]].SJY);
            PointF ControlP1The2 = new PointF(WellsDataArray[aTwoWells[1]].SJX, WellsDataArray[aTwoWells[1]].SJY);

            /// 按上面双循环，第一次，将相同砂层进行绘制
            foreach (LaysDataRecord Laysthe1 in Well_One.ArrayLaysData)
            {
                // First pass: a layer found in both wells gets a quadrilateral from its right
                // block in well 1 to the matching left block in well 2. A layer missing from well
                // 2 gets a triangle whose tip GetOffsetY places on well 2.
                bool k = false;
                foreach (LaysDataRecord Lays2 in Well_Thw.ArrayLaysData)
                {
                    if (Lays2.xcname == Laysthe1.xcname)
                    {
                        k = true;
                        SetControlPointList(ControlP1the1, ControlP1The2);
                        SetParentNameList(Well_One.Wellid, Well_Thw.Wellid);
                        SetOffsetPointList(Laysthe1, Lays2);
                        CreateConnectPolygonShape(Laysthe1);
                        break;
                    }
                }
                //如果井2里没有该组砂层,举个例子： 井1的东营组，井2没有东营组，那么，井1东营组垂直投影线和井2的东营组投影线没有交集
                if (!k)
                {
                    OffsetY = GetOffsetY(Well_One, Well_Thw, Laysthe1);
                    SetControlPointList(ControlP1the1, ControlP1The2);
                    SetParentNameList(Well_One.Wellid, Well_Thw.Wellid);
                    SetOffsetPointList(Laysthe1, OffsetY);
                    CreateConnectPolygonShape(Laysthe1);
                }
            }
            /// 按上面双循环，第二次，将不同砂层进行绘制
            foreach (LaysDataRecord Lays2 in Well_Thw.ArrayLaysData)
            {
                // Second pass: layers shared by both wells were drawn above, so only layers
                // missing from well 1 are handled. Control points and names are swapped, so the
                // triangle starts at well 2's blocks and ends on well 1.
                bool k = false;
                foreach (LaysDataRecord Laysthe1 in Well_One.ArrayLaysData)
                {
                    if (Laysthe1.xcname == Lays2.xcname)
                    {
                        k = true;
                        break;
                    }
                }
                //如果井1里没有该组砂层,举个例子： 井2的东营组，井1没有东营组，那么，井1东营组垂直投影线和井2的东营组投影线没有交集
                if (!k)
                {
                    OffsetY = GetOffsetY(Well_Thw, Well_One, Lays2);
                    SetControlPointList(ControlP1The2, ControlP1the1);
                    SetParentNameList(Well_Thw.Wellid, Well_One.Wellid);
                    SetOffsetPointList(Lays2, OffsetY);
                    CreateConnectPolygonShape(Lays2);
                }
            }
        }


        /// <summary>
        /// 井2中不存在当前砂层情况下，在不存在的地方绘制
        /// </summary>
        /// <param name="tmpWellA"></param>
        /// <param name="tmpWellB"></param>
        /// <param name="tmpLaysDataA"></param>
        /// <returns></returns>
        private float GetOffsetY(WellsConnectDataRecord tmpWellA, WellsConnectDataRecord tmpWellB, LaysDataRecord tmpLaysDataA)
        {
            // Returns a Y, relative to well B's anchor, where a layer present only in A pinches
            // out. Example: A has S1_1 (Y 50), S2_1 (Y 85) and S3_1 (Y 120), while B has S1_1 (Y
            // 50) and S3_1 (Y 95). For S2_1 the first loop passes the layers not deeper than 85,
            // reaches S3_1, finds it in B and returns 95.
            float OffsetY = 0f;

            //当A井（井1）的砂层Y坐标大于等于B井（井2）的当前砂层Y坐标
            foreach (LaysDataRecord Lays1 in tmpWellA.ArrayLaysData)
            {
                if (Lays1.LeftOffset.Y > tmpLaysDataA.LeftOffset.Y)
                {
                    OffsetY = 0;
                    foreach (LaysDataRecord Lays2 in tmpWellB.ArrayLaysData)
                    {
                        if (Lays1.xcname == Lays2.xcname)
                        {
                            OffsetY = Lays2.LeftOffset.Y;
                            break;
                        }
                    }
                    // A hit gives a positive Y because layers lie at Y 50 or lower, so 0 still
                    // means nothing found and the next deeper layer is tried.
                    if (OffsetY > 0)
                    {
                        break;
                    }
                }
            }
            //前面的循环没有找到，则确定A井（井1）的砂层Y坐标小于B井（井2）的当前砂层Y坐标，此时 坐标是单调递增的，直接找最大值即可
            if (OffsetY == 0)
            {
                // In this loop a later match overwrites an earlier one, so the deepest shared
                // layer above the missing one wins. If there is none, 0 is returned and the tip
                // sits at Y 0 from well B's anchor.
                foreach (LaysDataRecord Lays1 in tmpWellA.ArrayLaysData)
                {
                    if (Lays1.LeftOffset.Y >= tmpLaysDataA.LeftOffset.Y)
                    {
                        break;
                    }
                    foreach (LaysDataRecord Lays2 in tmpWellB.ArrayLaysData)
                    {
                        if (Lays1.xcname == Lays2.xcname)
                        {
                            OffsetY = Lays2.LeftOffset.Y;
                        }
                    }
                }
            }
            return OffsetY;
        }

        /// <summary>
        /// 根据井名找到井层对象
        /// </summary>
        /// <param name="WellName"></param>
        /// <returns></returns>
        private WellsConnectDataRecord GetWellsConnectByWellName(string WellName)
        {
            // Linear search by exact Wellid, comparing names exactly as they were stored.
            foreach (WellsConnectDataRecord aWellsConnectData in WellsConnectData)
            {
                if (aWellsConnectData.Wellid == WellName)
                {
                    return aWellsConnectData;
                }
            }
            return WellsConnectData[0];
        }

        /// <summary>
        /// 比较砂层深度大小的比较类
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        private int MyCompare(LaysDataRecord pt1, LaysDataRecord pt2)
        {
            // Orders layers by top depth, shallow first, for Array.Sort. Equal depths compare as
            // 0, and Array.Sort does not keep the earlier order of such ties.
            if (pt1.syds == pt2.syds)
            {
                return 0;
            }
            else if (pt1.syds < pt2.syds)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// 井层两两相连 ，遇到多砂层相同 情况下 合并为一个整体 ，暂时废弃
        /// </summary>
        /// <param name="WellsConnectData"></param>
        /// <returns></returns>
        private WellsConnectDataRecord MergeLays(WellsConnectDataRecord WellsConnectData)
        {
            WellsConnectDataRecord tmpWell = WellsConnectData;
            Array.Resize<LaysDataRecord>(ref tmpWell.ArrayLaysData, 0);

            string tmpLayName = "tmpLayName";
            int j = tmpWell.ArrayLaysData.Length;
            Array.Sort(WellsConnectData.ArrayLaysData, MyCompare);////将砂岩顶深排序
            foreach (LaysDataRecord Lays in WellsConnectData.ArrayLaysData)
            {
                if (tmpLayName != Lays.xcname)
                {
                    tmpLayName = Lays.xcname;
                    Array.Resize<LaysDataRecord>(ref tmpWell.ArrayLaysData, tmpWell.ArrayLaysData.Length + 1);
                    j = tmpWell.ArrayLaysData.Length;
                    tmpWell.ArrayLaysData[j - 1] = Lays;
                }
                else
                {
                    tmpWell.ArrayLaysData[j - 1].Height = (Lays.LeftOffset.Y - tmpWell.ArrayLaysData[j - 1].LeftOffset.Y) + Lays.Height;
                }
            }
            return tmpWell;
        }

        /// <summary>
        /// 将砂层按顶深排序，并给同名砂层加上序号
        /// </summary>
        /// <param name="WellsConnectData"></param>
        /// <returns></returns>
        private WellsConnectDataRecord MerkLays(WellsConnectDataRecord WellsConnectData)
        {
            // The sort works in place on the layer array that the stored record also references,
            // so the new order and names show up in WellsConnectData too.
            Array.Sort(WellsConnectData.ArrayLaysData, MyCompare);////将砂岩顶深排序
            WellsConnectDataRecord tmpWell = WellsConnectData;

            int j = tmpWell.ArrayLaysData.Length;
            // Resetting xcname from tsxx first is what makes repeated calls on the same well give
            // the same suffixes.
            for (int JJ = 0; JJ < j; JJ++)
            {
                tmpWell.ArrayLaysData[JJ].xcname = tmpWell.ArrayLaysData[JJ].tsxx;
            }

            int cs = 0;
            for (int k = 0; k < j; k++)
            {
                // xcID records the layer's position after sorting.
                tmpWell.ArrayLaysData[k].xcID = k;
                string tmpLayName = tmpWell.ArrayLaysData[k].xcname;

                // The counter starts from the number of shallower layers with the same name, so
                // "S1", "S2", "S1" become S1_1, S2_1 and S1_2.
                cs = 0;
                for (int i0 = 0; i0 < k; i0++)
                {
                    if (tmpWell.ArrayLaysData[i0].tsxx == tmpLayName)
                    {
                        cs = cs + 1;
                    }
                }
                // This loop always matches, at index k at the latest, where xcname still holds the
                // unsuffixed name. It only adds one to the count and appends the suffix.
                for (int i1 = 0; i1 < j; i1++)
                {
                    if (tmpLayName == WellsConnectData.ArrayLaysData[i1].xcname)
                    {
                        cs = cs + 1;
                        tmpWell.ArrayLaysData[k].xcname = tmpWell.ArrayLaysData[k].xcname + "_" + cs.ToString();
                        break;
                    }
                }
            }
            return tmpWell;
        }

        /// <summary>
        /// 给绘制砂层之间的连通图选择基准点坐标
        /// </summary>
        /// <param name="tmpLaysDataA"></param>
        /// <param name="tmpLaysDataB"></param>
        private void SetOffsetPointList(LaysDataRecord tmpLaysDataA, LaysDataRecord tmpLaysDataB)
        {
            // Vertices run A top, A bottom, B bottom, B top, tracing a closed outline that does
            // not cross itself. A's edge is the outer side of its right block (20 + 50 = 70), and
            // B's edge is the outer side of its left block (-70).
            OffsetPointList[0] = new PointF(tmpLaysDataA.RightOffset.X + tmpLaysDataA.Width, tmpLaysDataA.RightOffset.Y);
            OffsetPointList[1] = new PointF(tmpLaysDataA.RightOffset.X + tmpLaysDataA.Width, tmpLaysDataA.RightOffset.Y + tmpLaysDataA.Height);
            OffsetPointList[2] = new PointF(tmpLaysDataB.LeftOffset.X, tmpLaysDataB.LeftOffset.Y + tmpLaysDataB.Height);
            OffsetPointList[3] = new PointF(tmpLaysDataB.LeftOffset.X, tmpLaysDataB.LeftOffset.Y);
        }

        /// <summary>
        /// 批量给绘制砂层之间的连通图选择基准点坐标
        /// </summary>
        /// <param name="tmpLaysDataA"></param>
        /// <param name="OffsetY"></param>
        private void SetOffsetPointList(LaysDataRecord tmpLaysDataA, float OffsetY)
        {
            // Vertices 2 and 3 coincide at (-70, OffsetY), so the four-point polygon collapses
            // into a triangle tapering to that point.
            OffsetPointList[0] = new PointF(tmpLaysDataA.RightOffset.X + tmpLaysDataA.Width, tmpLaysDataA.RightOffset.Y);
            OffsetPointList[1] = new PointF(tmpLaysDataA.RightOffset.X + tmpLaysDataA.Width, tmpLaysDataA.RightOffset.Y + tmpLaysDataA.Height);
            OffsetPointList[2] = new PointF(tmpLaysDataA.LeftOffset.X, OffsetY);
            OffsetPointList[3] = new PointF(OffsetPointList[2].X, OffsetPointList[2].Y);
        }

        /// <summary>
        /// 设置绘制砂层组的锁定基准点的井名位置图
        /// </summary>
        /// <param name="tmpControlPointA"></param>
        /// <param name="tmpControlPointB"></param>
        private void SetControlPointList(PointF tmpControlPointA, PointF tmpControlPointB)
        {
            // Vertices 0 and 1 are measured from the first well's anchor and vertices 2 and 3 from
            // the second's, matching the vertex order set by SetOffsetPointList.
            ControlPointList[0] = new PointF(tmpControlPointA.X, tmpControlPointA.Y);
            ControlPointList[1] = new PointF(tmpControlPointA.X, tmpControlPointA.Y);
            ControlPointList[2] = new PointF(tmpControlPointB.X, tmpControlPointB.Y);
            ControlPointList[3] = new PointF(tmpControlPointB.X, tmpControlPointB.Y);
        }

        /// <summary>
        /// 设置绘制砂层能够的锁定选中的图元编号，注意，井名左右两侧的砂层属于同一井同一井层组
        /// </summary>
        /// <param name="tmpWellNameA"></param>
        /// <param name="tmpWellNameB"></param>
        private void SetParentNameList(string tmpWellNameA, string tmpWellNameB)
        {
            // The pairing is the same as in ControlPointList, so each vertex is linked to the well
            // it is measured from.
            ParentNameList[0] = tmpWellNameA;
            ParentNameList[1] = tmpWellNameA;
            ParentNameList[2] = tmpWellNameB;
            ParentNameList[3] = tmpWellNameB;
        }

        /// <summary>
        /// 绘制砂层之间的连通图，名字就是为这个方法起的
        /// </summary>
        /// <param name="tmpLaysDataA"></param>
        private void CreateConnectPolygonShape(LaysDataRecord tmpLaysDataA)
        {
            // The layer colour fills the polygon and draws its outline. AddPoint receives the
            // three shared arrays as they stand, so all three must be set before each call.
            ShapePolygonByControlPoint spbcp = new ShapePolygonByControlPoint();
            spbcp.PenColor = tmpLaysDataA.xccolor;
            spbcp.BrushColor = tmpLaysDataA.xccolor;
            spbcp.Filled = true;
            spbcp.IsClosed = true;
            spbcp.IsBcurve = false;
            spbcp.AddPoint(ControlPointList, ParentNameList, OffsetPointList);
            ShapeControl.ShapeList.Add(spbcp);
        }

        #endregion

        /// <summary>
        /// 使用鼠标移动井剖面
        /// </summary>
        /// <param name="CB"></param>
        /// <param name="x_increment"></param>
        /// <param name="y_increment"></param>
        public override void OnMouseMove(ContainerBase CB, float x_increment, float y_increment)
        {
            // Moves shapes only while the mouse button is held. Every shape whose Container is CB
            // is shifted by the same increment, so the whole section moves together.
            if (GlobleManager.shape_manager.cur_mouse_down)
            {
                for (int i = ShapeControl.ShapeList.Count - 1; i >= 0; --i)
                {
                    ShapeBase sb = ShapeControl.ShapeList[i];
                    if (sb.Container == CB)
                    {
                        sb.TranslateControlPoint(x_increment, y_increment);
                    }
                }
            }
        }
    }
}
