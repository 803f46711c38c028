/*
 * Draws a small bar chart at each well's position. Each bar is one of oil, water or gas. The
 * constructor stores the graphic type and checks the data source, stopping if the check fails. It
 * then turns each data-table row into a record keyed by well name and adds three filled 8-wide
 * rectangles per well to the shape list. DoConversion must run before CreateHistogram, because it
 * creates the three brushes and fills the dictionary that CreateHistogram reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using VELVEMEX.ShapeFramework;

namespace VELVEMEX
{
    /// <summary>
    /// 对象容器
    /// </summary>
    class HistogramShapeContainer:ContainerBase
    {
        [NonSerialized()]
        private SolidBrush ShapeBrushOil;
        [NonSerialized()]
        private SolidBrush ShapeBrushWater;
        [NonSerialized()]
        private SolidBrush ShapeBrushGas;

        /// <summary>
        /// Keyed by well name, so each well gets one set of bars. When the table holds several rows
        /// for the same well, the last row read replaces the earlier ones.
        /// </summary>
        Dictionary<string, HistogramDataRecord> HistogramDataList = new Dictionary<string, HistogramDataRecord>();

        /// <summary>
        /// 直方图
        /// </summary>
        /// <param name="GraphicType">数据类型</param>
        public HistogramShapeContainer(string GraphicType)
        {
            this.GraphicType = GraphicType;
            if (!VerifyDataSource(GraphicType)) return;
            DoConversion();
            CreateHistogram();
        }

        /// <summary>
        /// 数据转化
        /// </summary>
        private void DoConversion()
        {
            // Only the colours of the brushes are used later, when CreateRect copies them into
            // each rectangle's BrushColor.
            CakeSetParaRecord ParamSet = AllParamsSet.CakeSetParams;
            ShapeBrushOil = new SolidBrush(ParamSet.Color_oil);
            ShapeBrushWater = new SolidBrush(ParamSet.Color_water);
            ShapeBrushGas = new SolidBrush(ParamSet.Color_gas);

            for (int index=0; index < DataTable.Rows.Count; index++)
            {
                string strWellName = DataTable.Rows[index]["井号"].ToString();
                // The well's drawing position comes from the SJX/SJY coordinates of its record in
                // WellsDataArray, looked up directly by the row's well name.
                WellsDataRecord wellRecord = WellsDataArray[strWellName];

                HistogramDataRecord HistogramData;
                HistogramData.WellID = strWellName;
                HistogramData.WellPoint = new PointF(wellRecord.SJX, wellRecord.SJY);
                // Raw values are divided by 10 to get drawing heights; for example "150" gives a
                // bar 15 units high. Blank cells read as "0", but text that is not a number makes
                // Convert.ToSingle throw a FormatException.
                HistogramData.OilHeight = Convert.ToSingle(GetValueByIndexAndFieldName(index, "值1")) / 10f;
                HistogramData.WaterHeight = Convert.ToSingle(GetValueByIndexAndFieldName(index, "值2")) / 10f;
                HistogramData.GasHeight = Convert.ToSingle(GetValueByIndexAndFieldName(index, "值3")) / 10f;

                if (!HistogramDataList.ContainsKey(strWellName)) HistogramDataList.Add(strWellName, HistogramData);
                else HistogramDataList[strWellName] = HistogramData;
            }
        }

        private string GetValueByIndexAndFieldName(int i, string FieldName)
        {
            string temp = "0";
            // A database null is stored as DBNull, not null. Its ToString() gives an empty string,
            // so such cells are caught by the empty check below and become "0".
            if (DataTable.Rows[i][FieldName] != null)
            {
                temp = DataTable.Rows[i][FieldName].ToString();
            }
            if (temp == "")
            {
                temp = "0";
            }
            return temp;
        }

        private void CreateHistogram()
        {
            foreach (KeyValuePair<string, HistogramDataRecord> well in HistogramDataList)
            {
                CreateRect("oil", well.Key, well.Value);
                CreateRect("water", well.Key, well.Value);
                CreateRect("gas", well.Key, well.Value);
            }
        }

        private void CreateRect(string type, string strWellName, HistogramDataRecord HistogramData)
        {
            ShapeRectangle NewShape = new ShapeRectangle(this);
            NewShape.Filled = true;
            NewShape.Graphic = GlobleManager.shape_manager.canvas.graphics;
            NewShape.width = 8;
            NewShape.ShapeName = strWellName;

            NewShape.ControlPoint = new PointF(HistogramData.WellPoint.X, HistogramData.WellPoint.Y);
            switch(type)
            {
                case "oil":
                    // Each bar gets a negative y offset equal to its own height. The x offsets of
                    // 0, 8 and 16 match the width of 8, so the oil, water and gas bars sit side by
                    // side starting at the well point.
                    NewShape.Offset = new PointF(0, -HistogramData.OilHeight);
                    NewShape.BrushColor = ShapeBrushOil.Color; NewShape.height = HistogramData.OilHeight; break;
                case "water":
                    NewShape.Offset = new PointF(8, -HistogramData.WaterHeight);
                    NewShape.BrushColor = ShapeBrushWater.Color; NewShape.height = HistogramData.WaterHeight; break;
                case "gas":
                    NewShape.Offset = new PointF(16, -HistogramData.GasHeight);
                    NewShape.BrushColor = ShapeBrushGas.Color; NewShape.height = HistogramData.GasHeight; break;
                default:
                    break;
            }
            // Bars 1 unit high or lower are left out. A raw value of 10 gives exactly 1 and is not
            // drawn; a raw value of 11 gives 1.1 and is drawn.
            if (NewShape.height > 1)
                ShapeControl.ShapeList.Add(NewShape);
        }

        /// <summary>
        /// This is a value type. DoConversion declares it without new and sets all five fields
        /// before storing it, which C# requires before the struct can be used.
        /// </summary>
        private struct HistogramDataRecord
        {
            public string WellID;
            public PointF WellPoint;
            public float WaterHeight;
            public float OilHeight;
            public float GasHeight;
        }
    }
}
