using System;
using System.Data;

namespace VELVEMEX
{
    /// <summary>
    /// 数据管理：宿主给的数据集，以及每种图形类型由哪些图层组成（按绘制顺序）。
    /// 图层只有在 TableNameToSjyidList 中有数据源（背景图除外）时才创建；ShapePublic 的图层每种图形都创建（多井对比图除外）。
    /// </summary>
    public class DataManager
    {
        private DataSet _DataSet;

        /// <summary> 开采现状图 </summary>
        public string[] ShapeCake = new string[] { "背景图", "含油面积", "有效厚度线", "底部构造", "断层线", "井位图", "开采现状图", "图形批注", "文字批注" };
        /// <summary> 开采现状图_柱状图 </summary>
        public string[] ShapeHistogram = new string[] { "背景图", "含油面积", "有效厚度线", "底部构造", "断层线", "井位图", "开采现状图_柱状图", "图形批注", "文字批注" };
        /// <summary> 井位预警图 </summary>
        public string[] ShapeWellWarning = new string[] { "背景图", "含油面积", "断层线", "井位图", "井位预警图", "图形批注", "文字批注" };
        /// <summary> 等值线图 </summary>
        public string[] ShapeIsoline = new string[] { "背景图", "等值线图", "断层线", "井位图", "图形批注", "文字批注" };
        /// <summary> 井网图 </summary>
        public string[] ShapeWellNets = new string[] { "背景图", "含油面积", "断层线", "井位图", "井网图", "图形批注", "文字批注" };
        /// <summary> 连井栅状图 </summary>
        public string[] ShapeMullionStructure = new string[] { "连井栅状图" };
        /// <summary> 多井对比图 </summary>
        public string[] ShapeMultiWell = new string[] { "多井对比图" };
        /// <summary> 井位图 </summary>
        public string[] ShapeWell = new string[] { "背景图", "含油面积", "有效厚度线", "底部构造", "断层线", "管线图", "井位图", "图形批注", "文字批注" };
        /// <summary> 含油动态 </summary>
        public string[] ShapeOillTrends = new string[] { "背景图", "含油面积", "断层线", "井位图", "开发曲线" };
        /// <summary> 公用图层 </summary>
        public string[] ShapePublic = new string[] { "标题", "图例", "指北针", "比例尺" };

        public DataManager()
        {
        }

        /// <summary>
        /// 宿主给的数据集，表名为数据源编号
        /// </summary>
        public DataSet DataSet
        {
            get { return _DataSet; }
            set { _DataSet = value; }
        }

        /// <summary>
        /// 按图层名取数据表：有图层名到数据源编号的对照时按编号取（对照中没有的图层取不到），没有对照时直接按图层名取
        /// </summary>
        public DataTable GetDataTableByName(string table_name)
        {
            string table_tagname = "";
            if (GlobleManager.TableNameToSjyidList.Count != 0)
            {
                if (GlobleManager.TableNameToSjyidList.ContainsKey(table_name))
                {
                    table_tagname = GlobleManager.TableNameToSjyidList[table_name];
                }//endif
            }
            else
            {
                table_tagname = table_name;
            }//endif

            if (_DataSet.Tables.Contains(table_tagname))
            {
                return _DataSet.Tables[table_tagname];
            }//endif

            return null;
        }
    }
}
