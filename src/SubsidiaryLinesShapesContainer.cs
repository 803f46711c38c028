/*
 * Builds auxiliary-line polygons from rows that each hold one point and the line ID it belongs to.
 * The constructor sets GraphicType, verifies the source, and then runs DoConversion and
 * CreateLinesShapes in that order. DoConversion first calls SetPenAndBrush to pick a parameter set
 * from GraphicType, then loads the points into PointLinesList. CreateLinesShapes groups
 * consecutive points that share a line ID into one ShapePolygon each, and finally adds one
 * ShapeString for any special-info texts.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VELVEMEX
{
    /// <summary>
    /// 辅助线ShapeObj集合 20120331
    /// </summary>
    [Serializable]
    class SubsidiaryLinesShapesContainer : ContainerBase
    {
        #region 属性
        private SubsidiaryLinesSetParaRecord _SubsidiaryLinesSetParams;
        public SubsidiaryLinesSetParaRecord SubsidiaryLinesSetParams
        {
            get { return _SubsidiaryLinesSetParams; }
            set { _SubsidiaryLinesSetParams = value; }
        }
        #endregion
        //点线数据结构
        [Serializable]
        private struct PointLineRecord
        {
            public string LineType;
            public int PointID;
            public float SJX;
            public float SJY;
            public string LineID;
            public string TSXX;//特殊信息
        }
        /// <summary>
        /// Keys are the row index as a string, from "0" to Rows.Count-1, which CreateLinesShapes
        /// uses to walk the points in row order.
        /// </summary>
        private Dictionary<string, PointLineRecord> PointLinesList = new Dictionary<string, PointLineRecord>();

        public SubsidiaryLinesShapesContainer(string vGraphicType)
        {
            GraphicType = vGraphicType;
            if (!VerifyDataSource(vGraphicType))
                return;
            DoConversion();
            CreateLinesShapes();
        }

        /// <summary>
        /// 管线 reuses the same parameter set as 断层线. For any other GraphicType the field keeps
        /// whatever value it already held.
        /// </summary>
        private void SetPenAndBrush()
        {
            switch (GraphicType)
            {
                case "含油面积":
                    _SubsidiaryLinesSetParams = AllParamsSet.HYMJSetParams; break;
                case "底部构造":
                    _SubsidiaryLinesSetParams = AllParamsSet.DBGZSetParams; break;
                case "有效厚度线":
                    _SubsidiaryLinesSetParams = AllParamsSet.YXHDSetParams; break;
                case "断层线":
                    _SubsidiaryLinesSetParams = AllParamsSet.DCXSetParams; break;
                case "管线":
                    _SubsidiaryLinesSetParams = AllParamsSet.DCXSetParams; break;

                default: break;
            }
        }
        public void DoConversion()
        {
            SetPenAndBrush();

            // When the chosen parameter set is not visible, no points are loaded and
            // CreateLinesShapes returns immediately.
            if (_SubsidiaryLinesSetParams.IsVisible)
            {
                // Rows are read in table order rather than sorted, so points of one line must sit
                // in consecutive rows to form a single polygon.
                for (int i = 0; i < DataTable.Rows.Count; i++)
                {
                    PointLineRecord MypointLineRecord = new PointLineRecord();
                    MypointLineRecord.PointID = GlobleManager.MyStringToInt(DataTable.Rows[i]["序号"].ToString(), 0);
                    MypointLineRecord.SJX = GlobleManager.MyStringToFloat(DataTable.Rows[i]["横坐标"].ToString(), 0);
                    MypointLineRecord.SJY = GlobleManager.MyStringToFloat(DataTable.Rows[i]["纵坐标"].ToString(), 0);
                    MypointLineRecord.LineID = DataTable.Rows[i]["线ID"].ToString();
                    MypointLineRecord.TSXX = "";
                    PointLinesList.Add(i.ToString(), MypointLineRecord);
                }
            }
        }

        //创建等值线形状
        private void CreateLinesShapes()
        {
            if (PointLinesList.Count < 1)
                return;

            PointF[] TmpPointArray = new PointF[] { };
            // Grouping starts from the line ID of the first point, which exists because the count
            // check above guarantees at least one entry.
            string TmpLineID = PointLinesList["0"].LineID;
            int PointCount = PointLinesList.Count;
            int i = 1;

            //按线ID创建线
            for (i = 0; i <= PointCount; i++)
            {
                // The point at the boundary row is appended only after the flush, so it begins the
                // next line; one pass past the last row flushes the final line.
                if (i == PointCount || TmpLineID != PointLinesList[i.ToString()].LineID)//转到另外一条线时创建
                {
                    ShapePolygon myShapePolygon = new ShapePolygon(this);
                    myShapePolygon.PenWidth = _SubsidiaryLinesSetParams.PenWidth;
                    myShapePolygon.PenColor = _SubsidiaryLinesSetParams.PenColor;
                    myShapePolygon.LineType = (DashStyle)_SubsidiaryLinesSetParams.LineType;
                    myShapePolygon.BrushColor = _SubsidiaryLinesSetParams.BrushColor;
                    // Any FillType other than 0 turns filling on.
                    myShapePolygon.Filled = _SubsidiaryLinesSetParams.FillType == 0 ? false : true;
                    myShapePolygon.IsClosed = _SubsidiaryLinesSetParams.IsClosed;
                    myShapePolygon.IsBcurve = true;
                    myShapePolygon.ShapeName = GraphicType.ToString();
                    myShapePolygon.AddPoint(TmpPointArray);
                    this.ShapeControl.AddShapeList(myShapePolygon);//添加一条曲线
                    if (i == PointCount)
                        break;

                    //重建线数据
                    TmpLineID = PointLinesList[i.ToString()].LineID;
                    Array.Resize(ref TmpPointArray, 0);
                }

                // The array grows by one element for each point. For example, line IDs A, A, B
                // give a polygon with two points when the loop reaches index 2, then one with a
                // single point at i == PointCount.
                Array.Resize(ref TmpPointArray, TmpPointArray.Length + 1);
                TmpPointArray[TmpPointArray.Length - 1] = new PointF(PointLinesList[i.ToString()].SJX, PointLinesList[i.ToString()].SJY);
            }

            //统一创建特殊信息
            ShapeString myShapeString = new ShapeString();
            myShapeString.Font = new Font("宋体", 12, FontStyle.Regular);
            myShapeString.BrushColor = System.Drawing.Color.Blue;
            for (int iIndex = 0; iIndex < PointCount; iIndex++)
            {
                string strText = PointLinesList[iIndex.ToString()].TSXX;
                if (strText != "")
                {
                    PointF MyPtF = new PointF(PointLinesList[iIndex.ToString()].SJX, PointLinesList[iIndex.ToString()].SJY);
                    myShapeString.AddText(MyPtF, strText);
                }
            }

            this.ShapeControl.AddShapeList(myShapeString);
        }
    }
}
