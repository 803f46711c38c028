/*
 * Draws connection lines between wells and keeps them in step with a data table. In each row, JH
 * names a start well, LTJH holds a comma-separated list of wells linked to it, LXYS holds the line
 * colour as an ARGB integer and LXKD holds the width. On construction, each listed pair becomes a
 * ShapeLine between the two wells' WellsDataArray positions. User-drawn lines are matched to wells
 * through the ellipse-type shapes of the 井位图 container whose bounds contain the line's end points
 * in logical coordinates. The matched names are then written to the table, and DeleteShape removes
 * a pair.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace VELVEMEX
{
    /// <summary>
    /// 井网图
    /// </summary>
    class WellNetsContainer : ContainerBase
    {

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="vGraphicType">井位类型</param>
        public WellNetsContainer(string vGraphicType)
        {
            this.GraphicType = vGraphicType;
            // If the data source check fails, the container stays empty and both DoConversion and
            // CreateWellNets are skipped.
            if (!VerifyDataSource(vGraphicType))
            {
                return;
            }
            DoConversion();
            CreateWellNets();
        }

        public void DoConversion()
        {
        }

        /// <summary>
        /// 样板井容器中井的图形
        /// </summary>
        private void CreateWellNets()
        {
            int maxcount = DataTable.Rows.Count;
            string strWell1, strWell2;
            Color linecolor;
            double width;
            for (int i = 0; i < maxcount; i++)
            {
                strWell1 = DataTable.Rows[i]["JH"].ToString();
                strWell2 = DataTable.Rows[i]["LTJH"].ToString();
                // Rows with an empty LTJH draw nothing. A missing colour falls back to blue and a
                // missing width to 1. For example, JH = W1 with LTJH = W2,W3 yields two lines,
                // W1–W2 and W1–W3, sharing the row's colour and width.
                if (strWell2 != "")
                {
                    string colorvalue = DataTable.Rows[i]["LXYS"].ToString();
                    string linkwidth = DataTable.Rows[i]["LXKD"].ToString();

                    if (colorvalue != "")
                        linecolor = Color.FromArgb(System.Convert.ToInt32(colorvalue));
                    else
                        linecolor = Color.Blue;
                    if (linkwidth != "")
                        width = System.Convert.ToDouble(linkwidth);
                    else
                        width = 1;
                    string[] wells = strWell2.Split(',');
                    foreach (string w in wells)
                        CreateWellLine(strWell1, w, linecolor,width);
                }
            }
        }

        /// <summary>
        /// 加载线的图形
        /// </summary>
        /// <param name="Well1">井号1</param>
        /// <param name="Well2">井号2</param>
        private void CreateWellLine(string Well1, string Well2, Color color,double Width)
        {
            ShapeLine line = new ShapeLine(this);
            line.ShapeName = Well1;
            line.PenColor = color;
            line.PenWidth = (float)Width;
            line.GraphicsType = this.GraphicType;
            // The line is configured first but is added only when both names have entries in
            // WellsDataArray; otherwise it is dropped and the pair is not drawn.
            if (!WellsDataArray.ContainsKey(Well1) || !WellsDataArray.ContainsKey(Well2))
            {
                return;
            }
            line.well1 = Well1;
            line.well2 = Well2;
            // Both ends use the SJX/SJY fields of the wells' records, the same fields the well
            // container uses to place its well shapes.
            PointF p1 = new PointF(WellsDataArray[Well1].SJX, WellsDataArray[Well1].SJY);
            PointF p2 = new PointF(WellsDataArray[Well2].SJX, WellsDataArray[Well2].SJY);
            line.SetStartEndPoint(p1, p2);
            line.CanDrag = true;
            ShapeControl.AddShapeList(line);
        }

        /// <summary>
        /// OBM保存图形对象
        /// </summary>
        public override void SaveShapes()
        {
            // Lines are read from the shape manager's active container, walked from the last shape
            // to the first. Each ShapeLine is written through SaveToTable, and other shapes are
            // skipped.
            List<ShapeBase> list = GlobleManager.shape_manager.ActiveContainer.ShapeControl.ShapeList;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                ShapeLine pl = list[i] as ShapeLine;
                if (pl != null)
                {
                    SaveToTable( pl);
                }
            }
        }

        /// <summary>
        /// 绘制线时执行
        /// </summary>
        public void AddWellNet(ShapeLine current_line)
        {
            // The end points are converted from physical to logical coordinates so they can be
            // tested against the well shapes' bounds.
            PointF p1 = current_line.Point1;
            PointF p2 = current_line.Point2;
            GlobleManager.shape_manager.Physics_to_Logic(ref p1);
            GlobleManager.shape_manager.Physics_to_Logic(ref p2);
            List<ShapeBase> list = GlobleManager.shape_manager.ContainerControl.GetCBbyName("井位图").ShapeControl.ShapeList;
            // Every ellipse under p1 is paired with every ellipse under p2, and the line is added
            // once per such pair. If either end is not on a well, nothing is added.
            foreach (ShapeBase ele in list)
            {
                if (ele.ShapeType == ShapeTypes.ECLIPSE)
                {
                    if (ele.RectangleSource.Contains(p1))
                    {
                        string strwell1 = ele.ShapeName;
                        foreach (ShapeBase ele2 in list)
                        {
                            if (ele2.ShapeType == ShapeTypes.ECLIPSE)
                            {
                                if (ele2.RectangleSource.Contains(p2))
                                {
                                    string strwell2 = ele2.ShapeName;
                                    current_line.well1 = strwell1;
                                    current_line.well2 = strwell2;
                                    ShapeControl.AddShapeList(current_line);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 保存到对象
        /// </summary>
        public bool SaveToTable(ShapeLine current_line)
        {
            // Returns true once a row whose JH equals the well under the start point has been
            // updated. Returns false when either end is not on a well or no row matches. An
            // EndEdit failure is shown in a message box but still returns true. well1 is set on
            // the line as soon as the start well is found.
            PointF p1 = current_line.Point1;
            PointF p2 = current_line.Point2;
            GlobleManager.shape_manager.Physics_to_Logic(ref p1);
            GlobleManager.shape_manager.Physics_to_Logic(ref p2);
            List<ShapeBase> list = GlobleManager.shape_manager.ContainerControl.GetCBbyName("井位图").ShapeControl.ShapeList;
            foreach (ShapeBase ele in list)
            {
                if (ele.ShapeType == ShapeTypes.ECLIPSE)
                {
                    if (ele.RectangleSource.Contains(p1))
                    {
                        string strwell1 = ele.ShapeName;
                        current_line.well1 = strwell1;
                        foreach (ShapeBase ele2 in list)
                        {
                            if (ele2.ShapeType == ShapeTypes.ECLIPSE)
                            {
                                if (ele2.RectangleSource.Contains(p2))
                                {
                                    string strwell2 = ele2.ShapeName;
                                    current_line.well2 = strwell2;
                                    int lColor = current_line.PenColor.ToArgb();
                                    float lWidth = current_line.PenWidth;
                                    foreach (DataRow dr in DataTable.Rows)
                                    {
                                        dr.BeginEdit();
                                        // Only the first row whose well number matches the start
                                        // well is updated. The new well is appended to that row's
                                        // comma list unless it is already there, and the colour and
                                        // width are overwritten for the whole row.
                                        if (dr["JH"].ToString() == strwell1)
                                        {
                                            // For example, LTJH = W2 plus a new line to W3 gives
                                            // W2,W3, while a second line to W2 leaves it
                                            // unchanged. The colour is stored as the ARGB integer
                                            // text that CreateWellNets reads back.
                                            if (dr["LTJH"].ToString() == "")
                                                dr["LTJH"] = strwell2;
                                            else if (Array.IndexOf(dr["LTJH"].ToString().Split(','), strwell2) < 0)
                                                dr["LTJH"] = dr["LTJH"] + "," + strwell2;
                                            dr["LXYS"] = lColor.ToString();
                                            dr["LXKD"] = lWidth.ToString();
                                            try
                                            {
                                                dr.EndEdit();
                                            }
                                            catch
                                            {
                                                System.Windows.Forms.MessageBox.Show("修改出错！有可能是字段：连通井号长度设置不够！");
                                            }
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 有的点不会与井联，所以要增加一个方法，判断是否继续做下去。
        /// 鼠标松开及鼠标直线mouseclick事件执行。
        /// </summary>
        public bool IsSaveToTable(PointF p1, PointF p2, ShapeLine current_line)
        {
            // Uses the same matching and row update as SaveToTable, but takes the end points as
            // arguments and appends the new well without checking the list, so LTJH = W2 plus
            // another line to W2 gives W2,W2. The result tells the caller whether both ends landed
            // on wells and a row was updated.
            GlobleManager.shape_manager.Physics_to_Logic(ref p1);
            GlobleManager.shape_manager.Physics_to_Logic(ref p2);
            List<ShapeBase> list = GlobleManager.shape_manager.ContainerControl.GetCBbyName("井位图").ShapeControl.ShapeList;
            foreach (ShapeBase ele in list)
            {
                if (ele.ShapeType == ShapeTypes.ECLIPSE)
                {
                    if (ele.RectangleSource.Contains(p1))
                    {
                        string strwell1 = ele.ShapeName;
                        current_line.well1 = strwell1;
                        foreach (ShapeBase ele2 in list)
                        {
                            if (ele2.ShapeType == ShapeTypes.ECLIPSE)
                            {
                                if (ele2.RectangleSource.Contains(p2))
                                {
                                    string strwell2 = ele2.ShapeName;
                                    current_line.well2 = strwell2;
                                    int lColor = current_line.PenColor.ToArgb();
                                    float lWidth = current_line.PenWidth;
                                    foreach (DataRow dr in DataTable.Rows)
                                    {
                                        dr.BeginEdit();
                                        if (dr["JH"].ToString() == strwell1)
                                        {
                                            if (dr["LTJH"].ToString() == "")
                                                dr["LTJH"] = strwell2;
                                            else
                                                dr["LTJH"] = dr["LTJH"] + "," + strwell2;
                                            dr["LXYS"] = lColor.ToString();
                                            dr["LXKD"] = lWidth.ToString();
                                            try
                                            {
                                                dr.EndEdit();
                                            }
                                            catch
                                            {
                                                System.Windows.Forms.MessageBox.Show("修改出错！有可能是字段：连通井号长度设置不够！");
                                            }
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 删除线，要相应修改对象。
        /// </summary>
        public override void DeleteShape(ShapeBase delete_line)
        {
            ShapeLine current_line = delete_line as ShapeLine;
            if (current_line == null)
                return;
            if (current_line.well1 == "")
                return;//重新绘制出来的线，单井信息都是空白。
            // Only the first row whose JH matches well1 is changed. If LTJH is exactly well2, the
            // link, colour and width are all cleared. Otherwise the list is rebuilt without well2
            // and the colour and width stay. For example, removing C from A,B,C builds "A,B," and
            // TrimEnd gives A,B, while removing B gives A,C.
            string strWell2 = "";
            foreach (DataRow dr in DataTable.Rows)
            {
                dr.BeginEdit();
                if (dr["JH"].ToString() == current_line.well1)
                {
                    if (dr["LTJH"].ToString() == current_line.well2)
                    {
                        dr["LTJH"] = "";
                        dr["LXYS"] = "";
                        dr["LXKD"] = "";
                    }
                    else
                    {
                        string[] wells = dr["LTJH"].ToString().Split(',');
                        for (int i = 0; i < wells.Length; i++)
                        {
                            if (wells[i] != current_line.well2)
                            {
                                if (i != wells.Length - 1)
                                    strWell2 = strWell2 + wells[i] + ",";
                                else
                                    strWell2 += wells[i];
                            }
                        }
                        dr["LTJH"] = strWell2.TrimEnd(',');
                    }
                    dr.EndEdit();
                    return;
                }
            }
        }
    }
}
