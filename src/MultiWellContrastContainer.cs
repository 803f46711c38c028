/*
 * Builds a multi-well comparison view. Assigning ContectedString splits the connection text into
 * adjacent well pairs and into a numbered list of distinct wells. ParseLayerOfWells then reads
 * each listed well's sand layers from DataTable and records its depth span. WellsDataArraySort
 * spreads the wells evenly across the canvas, and CreateShapes adds one well body per well that
 * has layers. On each repaint, filled polygons are drawn between layers with matching aliases in
 * every adjacent pair. These polygons are built fresh each time from the well shapes currently in
 * the shape list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using VELVEMEX.ShapeFramework;

namespace VELVEMEX
{
    /// <summary>
    /// 多井对比属性容器
    /// </summary>
    class MultiWellContrastContainer : ContainerBase
    {
        #region 变量类定义
        // 图层区域
        class WellsLayerRegion:System.Collections.SortedList
        {

        }

        /// <summary>
        /// Holds the connecting polygons for all well pairs that share one average height.
        /// </summary>
        class WellLayerRegion 
        {
            public List<LayerRegion> layer_region_list = new List<LayerRegion>();
        };

        /// <summary>
        /// Pen and brush are not serialized; only the polygon points are.
        /// </summary>
        [Serializable()]
        class LayerRegion
        {
            [NonSerialized()]
            public Pen pen;
            [NonSerialized()]
            public Brush brush;
            /// <summary>
            /// CreateLayerConnectedRegion fills this with five points, the last repeating the first
            /// so the outline is closed.
            /// </summary>
            public List<PointF> point_list = new List<PointF>();
        };
        #endregion

        #region 变量定义

        /// <summary>
        /// 对比序列
        /// </summary>
        private string _ContectedString;
        
        /// <summary>
        /// 保存每口井的层位数据
        /// </summary>
        private Dictionary<string, WellsConnectDataRecord> _WellLayersDictionary = new Dictionary<string, WellsConnectDataRecord>();

        /// <summary>
        /// 保存每口井的层位数据对应颜色
        /// </summary>
        private Dictionary<string, Color> _WellLayersColorDictionary = new Dictionary<string, Color>();

        /// <summary>
        /// 保存每个井对比的两口井名的序列
        /// </summary>
        private string[]  _TwoWellsList;

        /// <summary>
        /// 每口井对比区间字符串拆分保存到字典里，井名称与井号对照字典
        /// </summary>
        private Dictionary<int, string> WellDictionary = new Dictionary<int, string>();
        
        /// <summary>
        /// 对比井最小的井的井深
        /// </summary>
        public float min_well_depth = 0;
        /// <summary>
        /// 对比井最大的井的井深
        /// </summary>
        public float max_well_depth = 0;

        //数据集显示比例
        public float zoom_scale = 1;

        /// <summary>
        /// 起始位置距左边界距离
        /// </summary>
        float start_left = 200;

        /// <summary>
        /// 起始位置距上边界距离
        /// </summary>
        float start_height = 180;

        #endregion

        #region 属性定义
        /// <summary>
        /// Setting the value re-parses it at once. _TwoWellsList is replaced each time, but
        /// WellDictionary is never cleared, so each set only adds wells not already listed.
        /// </summary>
        public string ContectedString
        {
            get
            {
                return _ContectedString;
            }
            set
            {
                _ContectedString = value;
                ParseContectedString();
            }
        }

        /// <summary>
        /// 得到相应层对应的颜色
        /// </summary>
        /// <param name="well_name"></param>
        /// <returns></returns>
        public Color ColorOfLayer(string well_name)
        {
            // The name passed in is a layer name (xcname) at the call sites. Each name gets one
            // random colour, cached on first use, so the same layer has the same colour in every
            // well pair and on every repaint.
            if (_WellLayersColorDictionary.ContainsKey(well_name))
                return _WellLayersColorDictionary[well_name];
            int r = GlobleManager.autoRand.Next(256);
            int g = GlobleManager.autoRand.Next(256);
            int b = GlobleManager.autoRand.Next(256);
            Color c = Color.FromArgb(r,g,b);
            _WellLayersColorDictionary.Add(well_name,c);
            return c;
        }

        #endregion

        #region 函数定义

        /// <summary>
        /// 多井对比属性容器
        /// </summary>
        /// <param name="GraphicType">数据类型</param>
        public MultiWellContrastContainer(string GraphicType)
        {
            this.GraphicType = GraphicType;
            if (!VerifyDataSource(GraphicType)) return;
            // The order of these calls matters. Parsing fills WellDictionary and _TwoWellsList,
            // which the layer reading and the layout use, and the shapes need the parsed layer
            // data.
            ContectedString = GlobleManager.shape_manager.CurrentSelectNews.JH;
            ParseLayerOfWells();
            WellsDataArraySort();
            CreateShapes();
        }

        /// <summary>
        /// 根据字符串里面的井号对井位数组进行排序
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        private int MyCompare(WellsDataRecord pt1, WellsDataRecord pt2)
        {
            // Wells are ordered by where their ID first appears in the connection text. For
            // "A-B,C", A is at 0, B at 2 and C at 4. A well that does not appear gets -1 and sorts
            // first.
            if (_ContectedString.IndexOf(pt1.WellID) == _ContectedString.IndexOf(pt2.WellID))
            {
                return 0;
            }
            else if (_ContectedString.IndexOf(pt1.WellID) < _ContectedString.IndexOf(pt2.WellID))
            {
                return -1;
            }
            else
                return 1;
        }


        private void WellsDataArraySort()
        {   
            // 1.按照数据库里面的井进行排序
            if (WellsDataArray != null && WellsDataArray.Count > 0)
            {
                // The values are copied into an array so Array.Sort can order them with MyCompare.
                WellsDataRecord[] well_table = new WellsDataRecord[WellsDataArray.Count];
                int i = 0;
                foreach (WellsDataRecord signal_well in WellsDataArray.Values)
                {
                    well_table[i] = signal_well;
                    i++;
                }

                Array.Sort(well_table, MyCompare);

                for (int j = 0; j < WellsDataArray.Count; j++)
                {
                    // Wells are spaced by the canvas width divided by the well count, starting 200
                    // from the left. With a width of 1000 and 4 wells, X comes out as 200, 450,
                    // 700 and 950, and Y is always 180. Each record is written back under its ID
                    // so the collection holds the new coordinates.
                    well_table[j].XDX = ((float)GlobleManager.shape_manager.canvas.Width / WellsDataArray.Count) * j + start_left;
                    well_table[j].XDY = start_height;
                    WellsDataArray[well_table[j].WellID] = well_table[j];
                }
            }
            else  // 2. 按照对比图里面的井数组进行排序
            {
                int NumberOfContrastPoint = _TwoWellsList.Length;
                // With no stored wells, the list is rebuilt from the pair list. Each well appears
                // once, in the order it first shows up.
                WellsDataArray.Clear();

                List<string> well_id_list = new List<string>();

                for (int i = 0; i < NumberOfContrastPoint; i++)
                {
                    string[] contrast_wells = _TwoWellsList[i].Split('-');
                    for (int j = 0; j < contrast_wells.Length; j++)
                    {
                        if (!well_id_list.Contains(contrast_wells[j]))
                            well_id_list.Add(contrast_wells[j]);
                    }
                }

                for (int k = 0; k < well_id_list.Count; k++)
                {
                    WellsDataRecord well = new WellsDataRecord();
                    well.WellID = well_id_list[k];
                    // The same even spacing as the other branch, using the number of distinct
                    // wells named in the pairs.
                    well.XDX = ((float)GlobleManager.shape_manager.canvas.Width / (well_id_list.Count)) * k + start_left;
                    well.XDY = start_height;
        
                    if (!WellsDataArray.ContainsKey(well.WellID))
                        WellsDataArray.Add(well.WellID, well);
                }
            }
        }

        /// <summary>
        /// 得到对比屏第一口井的字符串
        /// </summary>
        private void ParseContectedString()
        {
            string contected_string = (string)_ContectedString.Clone();
            // Only one trailing ',' or ';' is removed.
            if (contected_string.EndsWith(",") || contected_string.EndsWith(";"))
            {
                contected_string = contected_string.Substring(0, contected_string.Length - 1);
            }

            //解成两两相连的
            string _WellsOrder = "";
            // Groups are split on ',' only. Each '-' chain then becomes consecutive pairs:
            // "A-B-C,D-E" gives "A-B,B-C,D-E". A group with one well gives no pair.
            string[] contrased_string = contected_string.Split(',');
            for (int j = 0; j < contrased_string.Length; j++)
            {
                string[] allwellname = contrased_string[j].Split('-');
                for (int i = 0; i < allwellname.Length - 1; i++)
                {
                    _WellsOrder = _WellsOrder + allwellname[i] + "-" + allwellname[i + 1] + ",";
                }
            }
            // If there are no pairs, _WellsOrder stays empty, and Split then returns one empty
            // entry. CreateLayerConnectedRegion skips that entry because it does not split into
            // two names.
            if (_WellsOrder.Length > 0)
                _WellsOrder = _WellsOrder.Substring(0, _WellsOrder.Length - 1);
            _TwoWellsList = _WellsOrder.Split(',');
            for (int i = 0; i < _TwoWellsList.Length; i++)
            {
                _TwoWellsList[i] = _TwoWellsList[i].Trim();
            }


            //解成单井的
            _WellsOrder = contected_string.Replace(";", ",");
            // For the single-well list, ';' and '-' are both treated as separators.
            _WellsOrder = _WellsOrder.Replace("-", ",");

            string[] _ContectWells = _WellsOrder.Split(',');//这是逐个站的，包括重复的
            for (int i = 0; i < _ContectWells.Length; i++)
            {
                if (!WellDictionary.ContainsValue(_ContectWells[i].Trim()))
                {
                    // Keys start at 1 and follow first appearance, trimmed and without duplicates.
                    // "A-B-C,D-E" gives 1:A, 2:B, 3:C, 4:D, 5:E. ParseLayerOfWells relies on these
                    // keys being exactly 1 through Count.
                    WellDictionary.Add(WellDictionary.Count + 1, _ContectWells[i].Trim());
                }
            }
        }

        /// <summary>
        /// 从数据库里读取每口井的砂组数据
        /// </summary>
        public void ParseLayerOfWells()
        {
            // When there are no parameters, nothing is read and the minimum and maximum depths are
            // not recomputed.
            if (AllParamsSet == null)
            {
                return;
            }
            PubSetParams = AllParamsSet.PublicSetParams;
            for (int i = 0; i < WellDictionary.Count; i++)
            {
                // Selects the rows for this well with a sand thickness greater than 0, ordered by
                // sand top depth from shallow to deep. Single quotes in the name are doubled so
                // the filter expression stays valid.
                DataRow[] drs = DataTable.Select("井号 = '" + WellDictionary[i + 1].Replace("'", "''") + "' and 砂层厚度 >0 ", "砂岩顶深");
                if (drs.Length != 0)
                {
                    WellsConnectDataRecord ArrayWellData = new WellsConnectDataRecord();

                    string wellId = WellDictionary[i + 1];
                    ArrayWellData.Wellid = wellId;
                    // TopSyds is the top depth of the shallowest selected layer.
                    ArrayWellData.TopSyds = GlobleManager.MyStringToFloat(drs[0]["砂岩顶深"].ToString(), 0);
                    LaysDataRecord[] ArrayWellLayersData = new LaysDataRecord[drs.Length];
                    for (int j = 0; j < drs.Length; j++)
                    {
                        ArrayWellLayersData[j] = new LaysDataRecord();
                        ArrayWellLayersData[j].xcname = drs[j]["砂层名称"].ToString();
                        ArrayWellLayersData[j].schd = GlobleManager.MyStringToFloat(drs[j]["砂层厚度"].ToString(), 0);
                        ArrayWellLayersData[j].syds = GlobleManager.MyStringToFloat(drs[j]["砂岩顶深"].ToString(), 0);
                        ArrayWellLayersData[j].tsxx = drs[j]["砂层名称"].ToString();
                    }
                    ArrayWellData.ArrayLaysData = ArrayWellLayersData;
                    // 计算井深
                    float WellDepth = 0;
                    if (ArrayWellData.ArrayLaysData.Length > 0)
                    {
                        LaysDataRecord layer_first = ArrayWellData.ArrayLaysData[0];
                        LaysDataRecord layer_last = ArrayWellData.ArrayLaysData[ArrayWellData.ArrayLaysData.Length - 1];
                        // The depth span runs from the top of the first layer to the bottom of the
                        // last one. For example, a first top of 1000 and a last layer with top
                        // 1050 and thickness 5 give 1055 - 1000 = 55.
                        WellDepth = (layer_last.schd + layer_last.syds) - layer_first.syds;
                    }
                    ArrayWellData.WellDepth = WellDepth;
                    // Wells with no matching rows are never added, so they get no well shape and
                    // no connecting regions.
                    _WellLayersDictionary.Add(wellId, ArrayWellData);
                }
            }
            //计算出最大和最小井深
            ComputeMinMaxLayers();
        }

        /// <summary>
        /// 计算出最大和最小井深
        /// </summary>
        public void ComputeMinMaxLayers()
        {
            // The extreme values act as "not yet set" markers, and the first record replaces both.
            // With no records, min_well_depth stays float.MinValue and max_well_depth stays
            // float.MaxValue.
            float 本对比最小井深 = float.MinValue;
            float 本对比最大井深 = float.MaxValue;
            foreach (WellsConnectDataRecord wd in _WellLayersDictionary.Values)
            {
                if (本对比最小井深 == float.MinValue)
                {
                    本对比最小井深 = wd.WellDepth;
                }
                if (本对比最大井深 == float.MaxValue)
                {
                    本对比最大井深 = wd.WellDepth;
                }
                if (本对比最小井深 > wd.WellDepth)
                {
                    本对比最小井深 = wd.WellDepth;
                }
                if (本对比最大井深 < wd.WellDepth)
                {
                    本对比最大井深 = wd.WellDepth;
                }
            }
            min_well_depth = 本对比最小井深;
            max_well_depth = 本对比最大井深;
        }

        /// <summary>
        /// 创建显示形体
        /// </summary>
        public void CreateShapes()
        {

            List<string> wellid_list = new List<string>();
            foreach (WellsConnectDataRecord wellLayer in _WellLayersDictionary.Values)
            {
                // One well-body shape is created per well that has layer data, and its ID is
                // collected for the batch load below.
                ShapeWellBodyInMutiWell well = new ShapeWellBodyInMutiWell(this, wellLayer);
                AddShape(well);
                wellid_list.Add(wellLayer.Wellid);
            }
            // 为了加速读取井曲线数据库修改为批量读取井曲线数据
            LoggingCurveManager.Instance.PatchLoadLoadWellLoggingCurveData(wellid_list);
        }

        /// <summary>
        /// 对比图重绘井图时调用，井图被重绘了2次
        /// </summary>
        public override void Repaint()
        {
            // The connecting regions are drawn after the base repaint, directly onto the shape
            // manager's canvas graphics.
            base.Repaint();
            CreateLayerConnectedRegion();
        }

        public override void Repaint(Graphics NewGraphics)
        {
            // Follows the same path as Repaint(), drawing on the shape manager's canvas graphics.
            base.Repaint();
            CreateLayerConnectedRegion();
        }

        public ShapeWellBodyInMutiWell GetShapeByName(string well_name)
        {
            // The list is searched from the end, so if two well bodies share a name, the one added
            // last is returned. Returns null when no well body has that name.
            for (int i = ShapeControl.ShapeList.Count - 1; i >= 0; i--)
            {
                ShapeWellBodyInMutiWell well_shape = ShapeControl.ShapeList[i] as ShapeWellBodyInMutiWell;
                if (well_shape != null)                   
                {
                    if(well_shape.WellName == well_name)
                        return well_shape;
                }
            }
            return null;
        }

        // 画两口井相同砂组的区域
        public void CreateLayerConnectedRegion()
        {
            // A SortedList keyed by the pair's average height, so the drawing loop at the end
            // visits the groups in ascending height order.
            WellsLayerRegion wells_layers = new WellsLayerRegion();

            for (int i = 0; i < _TwoWellsList.Length; i++)
            {
                string well = _TwoWellsList[i];
                string[] twoWells = well.Split('-');
                // Only entries that split into exactly two names are drawn. A pair where either
                // well has no shape is skipped.
                if (twoWells.Length == 2)
                {
                    ShapeWellBodyInMutiWell shape1 = GetShapeByName(twoWells[0]);
                    ShapeWellBodyInMutiWell shape2 = GetShapeByName(twoWells[1]);

                    if (shape1 != null && shape2 != null)
                    {
                        // 计算两口井砂组区域的平均高度
                        PointF point1 = new PointF(shape1.ControlPoint.X, shape1.ControlPoint.Y);
                        PointF point2 = new PointF(shape2.ControlPoint.X, shape2.ControlPoint.Y);

                        // Both control points are converted to logical coordinates. Their X values
                        // decide which well is on the left, and their Y values give the average
                        // height used as the group key.
                        GlobleManager.shape_manager.Physics_to_Logic(ref point1);
                        GlobleManager.shape_manager.Physics_to_Logic(ref point2);
                        float av_height = (point1.Y + point2.Y) / 2;
                        // 获取当前平均高度对应的区域
                        WellLayerRegion layer_region_list;
                        if (!wells_layers.ContainsKey(av_height))
                        {
                            layer_region_list = new WellLayerRegion();
                            wells_layers.Add(av_height, layer_region_list);
                        }
                        else
                        {
                            layer_region_list = wells_layers[av_height] as WellLayerRegion;
                        }

                        if (shape1 != null && shape2 != null)
                        {
                            // 修改砂组层名称别名防止单井里面砂组层名称相同引起的问题
                            RenameShapeLayersNameAlias(shape1);
                            // Aliases are renumbered on each call, so layers are matched by name
                            // and by position within a run of the same name.
                            RenameShapeLayersNameAlias(shape2);

                            for (int k = 0; k < shape1.Layers.Length; k++)
                            {
                                LaysDataRecord xc1 = shape1.Layers[k];
                                for (int l = 0; l < shape2.Layers.Length; l++)
                                {
                                    LaysDataRecord xc2 = shape2.Layers[l];
                                    // A layer from the second well is only considered if its Used
                                    // flag is not set.
                                    if (!xc2.Used)
                                    {
                                        // Every matching pair of aliases produces one polygon.
                                        if (xc1.xcname_alias == xc2.xcname_alias)
                                        {
                                            RectangleF xc1LeftRect;
                                            RectangleF xc1RightRect;
                                            RectangleF xc2LeftRect;
                                            RectangleF xc2RightRect;
                                            // Each well shape returns the left and right
                                            // rectangles of the named layer. The polygon joins the
                                            // right edge of the left-hand well to the left edge of
                                            // the right-hand well.
                                            shape1.GetLayerRectangle(xc1.xcname_alias, out xc1LeftRect, out xc1RightRect);
                                            shape2.GetLayerRectangle(xc2.xcname_alias, out xc2LeftRect, out xc2RightRect);
                                            // 分两口井为左右进行分类
                                            if (point1.X < point2.X)
                                            {
                                                // The points run from the top-right of the left
                                                // well's layer, to the top-left of the right well's
                                                // layer, down its left edge, back to the
                                                // bottom-right of the left well's layer, and then to
                                                // the start.
                                                List<PointF> point_list = new List<PointF>(5);
                                                point_list.Add(new PointF(xc1RightRect.X + xc1RightRect.Width, xc1RightRect.Y));
                                                point_list.Add(new PointF(xc2LeftRect.X, xc2LeftRect.Y));
                                                point_list.Add(new PointF(xc2LeftRect.X, xc2LeftRect.Y + xc2LeftRect.Height));
                                                point_list.Add(new PointF(xc1RightRect.X + xc1RightRect.Width, xc1RightRect.Y + xc1RightRect.Height));
                                                point_list.Add(new PointF(xc1RightRect.X + xc1RightRect.Width, xc1RightRect.Y));

                                                LayerRegion layer_shape = new LayerRegion();
                                                // The colour is taken from the first well's plain
                                                // layer name, not its alias, so all runs of that
                                                // name share one colour.
                                                layer_shape.brush = new SolidBrush(ColorOfLayer(xc1.xcname));
                                                layer_shape.pen = new Pen(ColorOfLayer(xc1.xcname));
                                                layer_shape.point_list = point_list;

                                                layer_region_list.layer_region_list.Add(layer_shape);
                                            }
                                            else
                                            {
                                                // When point1.X is not less than point2.X, the
                                                // second well is treated as the left one, and the
                                                // same five points are built with the two wells
                                                // swapped.
                                                List<PointF> point_list = new List<PointF>(5);
                                                point_list.Add(new PointF(xc2RightRect.X + xc2RightRect.Width, xc2RightRect.Y));
                                                point_list.Add(new PointF(xc1LeftRect.X, xc1LeftRect.Y));
                                                point_list.Add(new PointF(xc1LeftRect.X, xc1LeftRect.Y + xc1LeftRect.Height));
                                                point_list.Add(new PointF(xc2RightRect.X + xc2RightRect.Width, xc2RightRect.Y + xc2RightRect.Height));
                                                point_list.Add(new PointF(xc2RightRect.X + xc2RightRect.Width, xc2RightRect.Y));

                                                LayerRegion layer_shape = new LayerRegion();
                                                layer_shape.brush = new SolidBrush(ColorOfLayer(xc1.xcname));
                                                layer_shape.pen = new Pen(ColorOfLayer(xc1.xcname));
                                                layer_shape.point_list = point_list;

                                                layer_region_list.layer_region_list.Add(layer_shape);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // 重绘
            for (int i = 0; i < wells_layers.Count; i++)
            {
                WellLayerRegion wlr = wells_layers.GetByIndex(i) as WellLayerRegion;
                for (int j = 0; j < wlr.layer_region_list.Count; j++)
                {
                    // Each polygon is filled and then outlined with a pen of the same colour.
                    GlobleManager.shape_manager.canvas.graphics.FillPolygon(wlr.layer_region_list[j].brush, wlr.layer_region_list[j].point_list.ToArray());
                    if(wlr.layer_region_list[j].brush is SolidBrush)
                        GlobleManager.shape_manager.canvas.graphics.DrawPolygon(wlr.layer_region_list[j].pen, wlr.layer_region_list[j].point_list.ToArray());
                }
            }
        }

        /// <summary>
        /// Gives each layer the alias "name_n", where n counts consecutive layers with the same
        /// name. S1, S1, S2, S1 become S1_1, S1_2, S2_1, S1_1, so the count restarts whenever the
        /// name changes. Nothing is changed when the first layer's alias is empty.
        /// </summary>
        private static void RenameShapeLayersNameAlias(ShapeWellBodyInMutiWell shape)
        {
            // 只有计算了砂组厚度才会进行处理
            if (shape.Layers[0].xcname_alias != "")
            {
                int length = shape.Layers.Length;
                int count = 0;
                for (int i = 0; i < length; i++)
                {
                    string name = shape.Layers[i].xcname;
                    // The count goes back to zero at the first layer and whenever the name differs
                    // from the previous layer's name.
                    if(i == 0 || name != shape.Layers[i-1].xcname)
                        count = 0;
                    count++;
                    shape.Layers[i].xcname_alias = name + "_" + count.ToString();
                }
            }
        }
        #endregion
    }
}
