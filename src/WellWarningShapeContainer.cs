/*
 * Reads warning rows from the data table into a dictionary keyed by the 井号 value, then creates one
 * animated icon shape per entry with its size, hint text and visible label. Rows without an icon
 * name are skipped. A well found in WellsDataArray takes that record's SJX/SJY position; otherwise
 * the row's own 横坐标/纵坐标 values are used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace VELVEMEX
{
    /// <summary>
    /// 井预警容器对象
    /// </summary>
    class WellWarningShapeContainer : ContainerBase
    {
        private Dictionary<string, WellWarningRecord> WellWarningDataList = new Dictionary<string, WellWarningRecord>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="vGraphicType">井位类型</param>
        public WellWarningShapeContainer(string vGraphicType)
        {
            GraphicType = vGraphicType;
            if (!VerifyDataSource(vGraphicType))
            {
                return;
            }
            DoConversion();
            CreateGifShapes();
        }


        /// <summary>
        /// 数据读取器。
        /// </summary>
        private void DoConversion()
        {
            int maxcount = DataTable.Rows.Count;
            string picurl = string.Empty;
            WellWarningDataList.Clear();
            // One record value is reused for every row. Because WellWarningRecord is a struct,
            // storing it in the dictionary copies it, so later rows do not alter entries already
            // stored.
            WellWarningRecord well = new WellWarningRecord();
            for (int i = 0; i < maxcount; i++)
            {
                // Rows are read only when the table has a 井号 column.
                if (DataTable.Rows.Count > 0 && DataTable.Columns.Contains("井号"))
                {
                    if (DataTable.Rows[i]["图标名"] != null)
                        picurl = DataTable.Rows[i]["图标名"].ToString();
                    if (!string.IsNullOrEmpty(picurl))
                    {
                        well.WellID = DataTable.Rows[i]["井号"].ToString();
                        // PictureName holds a full path under the application's image folder, not
                        // just the file name.
                        well.PictureName = Application.StartupPath + @"\image\VELVEMEX\图例\" + DataTable.Rows[i]["图标名"].ToString();
                        if (WellsDataArray.ContainsKey(well.WellID))
                        {
                            well.ControlPoint = new PointF(WellsDataArray[well.WellID].SJX, WellsDataArray[well.WellID].SJY);
                        }
                        else
                        {
                            float posx = GlobleManager.MyStringToFloat(DataTable.Rows[i]["横坐标"].ToString(), 0);
                            float posy = GlobleManager.MyStringToFloat(DataTable.Rows[i]["纵坐标"].ToString(), 0);
                            well.ControlPoint = new PointF(posx, posy);
                        }
                        // The size is read only when both the 宽度 and 高度 columns exist, passing 20
                        // as the second argument for each.
                        if (DataTable.Columns.Contains("宽度") && DataTable.Columns.Contains("高度"))
                        {
                            well.Width = GlobleManager.MyStringToFloat(DataTable.Rows[i]["宽度"].ToString(), 20);
                            well.Height = GlobleManager.MyStringToFloat(DataTable.Rows[i]["高度"].ToString(), 20);
                        }
                        well.Text = DataTable.Rows[i]["备注"].ToString();
                        picurl = DataTable.Rows[i]["井号"].ToString();
                        // A later row for the same well number replaces the earlier one.
                        WellWarningDataList[well.WellID] = well;
                    }
                }
            }
        }

        private void CreateGifShapes()
        {
            foreach (KeyValuePair<string, WellWarningRecord> item in WellWarningDataList)
            {
                // Each entry becomes one animator at its control point, given the entry's size and
                // hint, and added straight to the shape list.
                ShapeAnimator shape = new ShapeAnimator(this, GlobleManager.shape_manager.canvas.graphics, new PointF(item.Value.ControlPoint.X, item.Value.ControlPoint.Y), item.Value.PictureName);
                shape.ImageWidth = item.Value.Width;
                shape.ImageHeight = item.Value.Height;
                shape.HintRemarks = item.Value.Text;
                shape.IsShowText = true;
                ShapeControl.ShapeList.Add(shape);
            }
        }

        /// <summary>
        /// 读出来的井预警的数据结果
        /// </summary>
        private struct WellWarningRecord
        {
            public string WellID;
            public string Text;
            public PointF ControlPoint;
            public float Width;
            public float Height;
            public string PictureName;
        }
    }
}
