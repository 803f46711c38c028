/*
 * Holds an editable polyline or closed polygon shape whose vertices are kept in physical
 * coordinates and converted to on-screen logical coordinates on every redraw or hit test. Mouse
 * handlers build the shape click by click, close it when a click lands near the first vertex, and
 * later let the user drag the whole shape, drag single vertices or insert vertices on a segment.
 * ChangePhysicsPointsToLogicPoints rebuilds the cached logical lists that Repaint, IsEnterShape,
 * OnMouseDoubleClick and OnMouseDown read, so vertex edits must be followed by it (usually through
 * ResetRectangle) before those lists are used. SaveShapeToTable writes the shape to a DataTable
 * row only after an edit has set isEditStates, then clears that flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Data;
using Utilities;

namespace VELVEMEX
{
    [Serializable]
    internal class ShapeLines : ShapeBase
    {
        /// <summary>
        /// Vertices in physical coordinates; this is the only authoritative point data, serialized
        /// by GetZBD and changed by the mouse handlers.
        /// </summary>
        private List<PointF> point_list = new List<PointF>();
        /// <summary>
        /// Hit tolerance in logical units, used both to grow the bounding box in IsEnterShape and
        /// as the line distance for segment hits.
        /// </summary>
        const int minDis = 10;
        /// <summary>
        /// Logical copy of point_list, rebuilt in the same order so an index here names the same
        /// vertex in point_list.
        /// </summary>
        private List<PointF> LogicEditPoints = new List<PointF>();//控制点
        /// <summary>
        /// Points actually stroked or filled: either a smoothed curve from LogicEditPoints or a
        /// plain copy of them, depending on _IsBFit.
        /// </summary>
        private List<PointF> LogicCurvePoints = new List<PointF>();//曲线点

        /// <summary>
        /// When true, ChangePhysicsPointsToLogicPoints builds LogicCurvePoints through the curve
        /// helper instead of copying the edit points.
        /// </summary>
        private bool _IsBFit = false;//是否应用贝塞尔曲线
        public bool IsBFit
        {
            get { return _IsBFit; }
            set { _IsBFit = value; }
        }

        private CureDataRecord _CureDataRecord;
        public CureDataRecord CureDataRecord
        {
            get { return _CureDataRecord; }
            set { _CureDataRecord = value; }
        }
        private DataTable _DataTable = null;
        /// <summary>
        /// Index of the vertex picked by a left press in edit mode; -1 means no vertex is selected,
        /// which makes Delete remove the whole shape.
        /// </summary>
        private int CurrentSelectedPointIndex = -1;
        /// <summary>
        /// 构建函数
        /// </summary>
        /// <param name="CB"></param>
        /// <param name="aCureDataRecord"></param>
        /// <param name="aDataTable"></param>
        /// <param name="aGraphicType"></param>
        public ShapeLines(ContainerBase CB, CureDataRecord aCureDataRecord, DataTable aDataTable, string aGraphicType)
        {
            // The stored record's points are treated as already physical and copied straight into
            // point_list without conversion.
            this.Container = CB as ContainerBase;
            _CureDataRecord = aCureDataRecord;
            _DataTable = aDataTable;
            this.GraphicsType = aGraphicType;

            this.CanDrag = true;
            this.isEditStates = false;
            this.AddPoint(_CureDataRecord.PointFList);

        }

        public void AddPoint(PointF point)
        {
            // The point is stored as given; the conversion below works on the local copy only and
            // does not alter the stored value.
            point_list.Add(point);
            GlobleManager.shape_manager.Physics_to_Logic(ref point);
        }

        /// <summary>
        /// Appends in array order; the new vertices become visible in the logical lists only after
        /// the next ResetRectangle.
        /// </summary>
        public void AddPoint(PointF[] points)
        {
            for (int i = 0; i < points.Length; i++)
            {
                point_list.Add(points[i]);
            }
        }

        public void AddPoint(List<PointF> points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                point_list.Add(points[i]);
            }
        }
        /// <summary>
        /// 划线
        /// </summary>
        /// <param name="NewGraphics"></param>
        public override void Repaint(System.Drawing.Graphics NewGraphics)
        {
            //重画
            this.Graphic = NewGraphics;
            // With no vertices there is nothing to bound or draw, and ResetRectangle would get an
            // empty list.
            if (point_list.Count <= 0)
            {//没有点，返回
                return;
            }
            Pen mypen = new Pen(_CureDataRecord.PenColor, _CureDataRecord.PenWidth);
            mypen.DashStyle = (DashStyle)_CureDataRecord.DashStyle;
            // Refreshes LogicEditPoints, LogicCurvePoints and the bounding Rectangle from
            // point_list before anything is drawn.
            ResetRectangle();
            // Copies the shape's fill, color and text settings into the record and overwrites the
            // font, text color and text visibility with fixed values on every repaint.
            ReSetCureDataRecord();
            ControlStates liestate = GlobleManager.shape_manager.ControlState;
            if (liestate == ControlStates.psDrawCurve)
            {
                // While the shape is still being drawn with one or two vertices, each is shown as
                // a 6x6 red square centered on its logical position; for a vertex at logical
                // (50,40) the square is (47,37,6,6).
                if (point_list.Count < 3)//少于三个点时，只画出各点
                {
                    SolidBrush brush = new SolidBrush(Color.Red);
                    for (int i = 0; i < point_list.Count; i++)
                    {
                        PointF p = point_list[i];
                        PointF newp = new PointF(p.X, point_list[i].Y);
                        GlobleManager.shape_manager.Physics_to_Logic(ref newp);
                        RectangleF rect = new RectangleF(newp.X - 3, newp.Y - 3, 6, 6);
                        this.Graphic.FillRectangle(brush, rect);
                    }
                    return;
                }
                GlobleManager.ChangeLogicEditPointsToBCurePoints(LogicEditPoints, ref LogicCurvePoints, _CureDataRecord.IsClose);
                this.Graphic.DrawCurve(mypen, LogicCurvePoints.ToArray());//绘制曲线
            }
 
            // Three or more curve points draw a polygon (filled then outlined) when the record is
            // filled, otherwise an open polyline; exactly two draw one segment, and fewer draw no
            // line.
            if (LogicCurvePoints.Count > 2)
            {
                if (_CureDataRecord.Filled)
                {
                    this.Graphic.FillPolygon(new SolidBrush(_CureDataRecord.brushColor), LogicCurvePoints.ToArray());
                    this.Graphic.DrawPolygon(mypen, LogicCurvePoints.ToArray());
                }
                else
                {
                    this.Graphic.DrawLines(mypen, LogicCurvePoints.ToArray());
                }
            }
            else if (LogicCurvePoints.Count == 2)
            {
                this.Graphic.DrawLines(mypen, LogicCurvePoints.ToArray());
            }
            // Vertex handles are drawn last so they sit on top of the line or fill.
            base.DrawPoints(LogicEditPoints,_CureDataRecord.IsClose);
            // The index comes from OnMouseDown's scan of LogicEditPoints, which ResetRectangle
            // above has just rebuilt from point_list in the same order.
            if (CurrentSelectedPointIndex != -1)
            {
                base.DrawSelectedPoint(LogicEditPoints[CurrentSelectedPointIndex]);
            }
            if (_CureDataRecord.IsShowText)
            {
                Graphic.DrawString(_CureDataRecord.HintRemarks, _CureDataRecord.TextFont, new SolidBrush(_CureDataRecord.TextFontColor), this.Rectangle, GlobleManager.GetStringFormat(ContentAlignment.MiddleCenter));
            }
        }

        /// <summary>
        /// Rebuilds the logical lists first so the box always matches the current vertices; the box
        /// is the tight min/max extent of the edit points, not of the smoothed curve.
        /// </summary>
        private void ResetRectangle()
        {
            ChangePhysicsPointsToLogicPoints();

            float X_Min, X_Max, Y_Min, Y_Max;

            GlobleManager.GetMaxRectangle(LogicEditPoints, out X_Min, out X_Max, out Y_Min, out Y_Max);

            this.Rectangle = new RectangleF(X_Min, Y_Min, X_Max - X_Min, Y_Max - Y_Min);
        }

        /// <summary>
        /// 删除目标
        /// </summary>
        public override void Delete()
        {
            // No selected vertex means the delete applies to the whole shape through the base
            // class; otherwise only the selected vertex is removed and the selection cleared. Both
            // paths mark the shape edited so the next save acts.
            if (CurrentSelectedPointIndex == -1)
            {
                base.Delete();
                isEditStates = true;
                return;
            }
            point_list.RemoveAt(CurrentSelectedPointIndex);
            CurrentSelectedPointIndex = -1;
            isEditStates = true;
        }

        /// <summary>
        /// 保存对象到数据库
        /// </summary>
        public override void SaveShapeToTable()
        {
            // Nothing is written without a table or without an edit since the last save.
            if (_DataTable == null || !isEditStates)//为空或没编辑
            {
                return;
            }
            // 如果不存在，那么为新增记录
            if (_CureDataRecord.ObjectID == "")
            {
                if (IsDelete)
                {
                    GlobleManager.shape_manager.DeleteShape(this, GraphicsType);
                }
                else
                {
                    DataRow myrow = _DataTable.NewRow();
                    this.EditDataRow(myrow,true);
                    //将数据加入表中
                    _DataTable.Rows.Add(myrow);
                }
            }
            else
            {                             
                if (IsDelete)
                {
                    // Rows are matched on XH equal to the ObjectID; only the first match is
                    // deleted or edited.
                    DataRow[] drs = _DataTable.Select("XH='" + _CureDataRecord.ObjectID + "'", "ZBD");
                    if (drs.Length>0)
                    {
                        drs[0].Delete();
                    }
                    GlobleManager.shape_manager.DeleteShape(this, GraphicsType);
                }
                else
                {
                    DataRow[] drs = _DataTable.Select("XH='" + _CureDataRecord.ObjectID+"'","ZBD");
                    if (drs.Length > 0)
                    {
                        // BeginEdit/EndEdit group the field writes into a single row change.
                        drs[0].BeginEdit();
                        this.EditDataRow(drs[0],false);
                        drs[0].EndEdit();
                    }
                }
            }                 
            // Clearing the flag means a repeated save does nothing until another edit.
            isEditStates = false;
        }

        private void EditDataRow(DataRow datarow,bool IsAdded)
        {
            // The unit, user and node fields come from the manager's current selection, not from
            // the shape record.
            SelectNews news = GlobleManager.shape_manager.CurrentSelectNews;

            EditDataRowByFieldName(datarow, "DW", news.DW);
            EditDataRowByFieldName(datarow, "QC", news.QC);
            EditDataRowByFieldName(datarow, "HTLX", this.GraphicsType);
            // ZBD holds every vertex as text, so the row always reflects the full current
            // geometry.
            EditDataRowByFieldName(datarow, "ZBD", this.GetZBD());
            EditDataRowByFieldName(datarow, "XYS", _CureDataRecord.PenColor.ToArgb().ToString());
            EditDataRowByFieldName(datarow, "XKD", _CureDataRecord.PenWidth.ToString());
            EditDataRowByFieldName(datarow, "XLB", _CureDataRecord.DashStyle.ToString());
            EditDataRowByFieldName(datarow, "YHM", news.YHM);
            EditDataRowByFieldName(datarow, "JDMC", news.JDMC);

            EditDataRowByFieldName(datarow, "BZ", _CureDataRecord.HintRemarks);
            EditDataRowByFieldName(datarow, "BZZT",_CureDataRecord.TextFont.Name.ToString());
            EditDataRowByFieldName(datarow, "BZZTDX", _CureDataRecord.TextFont.Size.ToString());
            EditDataRowByFieldName(datarow, "BZZTYS", _CureDataRecord.TextFontColor.ToArgb().ToString());
            EditDataRowByFieldName(datarow, "BZXS",_CureDataRecord.IsShowText?"是":"否");
            EditDataRowByFieldName(datarow, "XGSJ", DateTime.Today.ToString());
            EditDataRowByFieldName(datarow, "SFBH", this._CureDataRecord.IsClose?"是":"否");
            EditDataRowByFieldName(datarow, "SFTC", this._CureDataRecord.Filled ? "是" : "否");
            EditDataRowByFieldName(datarow, "BZZTYS", _CureDataRecord.TextFontColor.ToArgb().ToString());
            EditDataRowByFieldName(datarow, "BZZTYS", _CureDataRecord.TextFontColor.ToArgb().ToString());
            // This runs after the generic writes, so for a closed shape SFBH always ends up as 是,
            // and SFTC follows the fill flag.
            if (this._CureDataRecord.IsClose)
            {
                datarow["SFBH"]="是";
                datarow["SFTC"] = this._CureDataRecord.Filled ? "是" : "否";
            }
            else
            {
                datarow["SFBH"]="否";
            }
            // A new row gets XH one above the table's current maximum, for example MAX(XH) of 7
            // gives 8, and the same number is written back as the record's ObjectID so later saves
            // find the row.
            if (IsAdded)
            {
                object maxobj = _DataTable.Compute("MAX(XH)", "");
                int ID = GlobleManager.MyStringToInt(maxobj.ToString(), 0) + 1;
                datarow["XH"] = ID;
                _CureDataRecord.ObjectID = ID.ToString();
            }
        }

        /// <summary>
        /// Writes only when the column exists, so the same code fills tables with differing column
        /// sets and silently skips absent fields.
        /// </summary>
        private static void EditDataRowByFieldName(DataRow datarow, string fieldname, string fieldvalue)
        {
            if (datarow.Table.Columns.Contains(fieldname))
            {
                datarow[fieldname] = fieldvalue;
            }
        }

        /// <summary>
        /// Serializes vertices as "X,Y;" pairs in physical coordinates, for example (1.5,2) and
        /// (3,4) give "1.5,2;3,4;"; an empty shape gives an empty string.
        /// </summary>
        private string GetZBD()
        {
            string zbd = "";
            for (int i = 0; i < point_list.Count; i++)
            {
                zbd += point_list[i].X.ToString() + "," + point_list[i].Y.ToString() + ";";
            }
            return zbd;
        }

        /// <summary>
        /// A cheap bounding box test runs first: the box is grown by minDis on every side, so
        /// (20,30,100,50) becomes (10,20,120,70). Only points inside it reach the per-segment
        /// distance test on the drawn curve points.
        /// </summary>
        public override bool IsEnterShape(PointF P)
        {
            ResetRectangle();
            RectangleF hitRect = this.Rectangle;
            hitRect.Inflate(minDis, minDis);
            if (!hitRect.Contains(P))
            {//没有进入矩形区域
                return false;
            }
            return GlobleManager.IsSelectedLines(P, LogicCurvePoints, minDis);
        }

        public override bool IsSelectedShape(PointF P)
        {
            // Selection state is overwritten on every call, so a miss deselects the shape.
            this.IsSelected = this.IsEnterShape(P);
            return IsSelected;
        }
        /// <summary>
        /// 鼠标单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            switch (GlobleManager.shape_manager.ControlState)
            {
                case ControlStates.psDrawCurve:
                    {
                        // The first click only stores a vertex; mouse positions are logical and
                        // are converted to physical before storing.
                        if (point_list.Count == 0)
                        {
                            PointF NewP = new PointF(e.X, e.Y);
                            GlobleManager.shape_manager.Logic_to_Physics(ref NewP);
                            point_list.Add(NewP);
                        }
                        else
                        {
                            PointF RightEndPoint = new PointF(e.X, e.Y);
                            PointF FirstPoint = new PointF(point_list[0].X,point_list[0].Y);
                            GlobleManager.shape_manager.Physics_to_Logic(ref FirstPoint);
                            // The first vertex is converted to logical so the comparison is in
                            // screen units. If the click is more than 6 away on either axis it
                            // adds a vertex, otherwise the shape is closed: with the first vertex
                            // at (100,100), a click at (104,103) closes it and one at (107,100)
                            // adds a point.
                            if (Math.Abs(RightEndPoint.X - FirstPoint.X) > 6 || Math.Abs(RightEndPoint.Y - FirstPoint.Y) > 6)
                            {
                                GlobleManager.shape_manager.Logic_to_Physics(ref RightEndPoint);
                                point_list.Add(RightEndPoint);
                            }
                            else
                            {
                                EndCreateShape(true);
                            }
                        }
                        break;
                    }
                case ControlStates.psEditCurve:
                    {
                        break;
                    }
            }
            // Recomputed after every click so the bounds include any vertex just added.
            ResetRectangle();
            base.OnMouseClick(sender, e);
        }

        /// <summary>
        /// 结束创建图形
        /// </summary>
        private void EndCreateShape(bool isClosed)
        {
            // A closed shape is filled with the parent control's background color; an open one is
            // unfilled.
            if (isClosed)
            {
                this._CureDataRecord.brushColor = this.Canvas.parent.BackColor;
                this._CureDataRecord.IsClose = true;
                this._CureDataRecord.Filled = true;
                this.Filled = true;
            }
            else
            {
                this._CureDataRecord.IsClose = false;
                this._CureDataRecord.Filled = false;
                this.Filled = false;
            }

            this.CanDrag = true;
            // Creation ends with the edit flag cleared, so SaveShapeToTable skips the shape until
            // a later move, delete or drag sets it.
            this.isEditStates = false;
            // The target table is looked up by the shape's graphics type once creation ends.
            _DataTable = GlobleManager.Data_Manage.GetDataTableByName(GraphicsType);
          
            // Returning the manager to selection mode makes later mouse moves drag the whole
            // shape.
            GlobleManager.shape_manager.ControlState = ControlStates.psSelectShape;

        }

        /// <summary>
        /// 鼠标双击，在线段上插入点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            PointF mousePoint = new PointF(e.X, e.Y);
            if (isEditStates && !isCreating)
            {//编辑态下，不是创建连线状态
                // Segments are tested in order, including the closing segment from the last vertex
                // back to the first through the modulo; the point is inserted after the segment's
                // start vertex and only the first hit is used. With four vertices a hit on segment
                // 3 to 0 inserts at index 4, the end of the list.
                for (int i = 0; i < LogicEditPoints.Count; i++)
                {
                    if (GlobleManager.IsSelectedLine(mousePoint, LogicEditPoints[i], LogicEditPoints[(i + 1) % LogicEditPoints.Count], minDis))
                    {
                        GlobleManager.shape_manager.Logic_to_Physics(ref mousePoint);
                        point_list.Insert(i + 1, mousePoint);
                        break;
                    }
                }
            }
            
            base.OnMouseDoubleClick(sender, e);
        }

        /// <summary>
        /// Runs on every Repaint, so record values such as IsShowText, LineType and TextFont set
        /// elsewhere are overwritten before drawing.
        /// </summary>
        private void ReSetCureDataRecord()
        {
            _CureDataRecord.brushColor = this.BrushColor;
            _CureDataRecord.FillBitmap = null;
            _CureDataRecord.FillType = "颜色";
            _CureDataRecord.Filled = this.Filled;
            _CureDataRecord.IsShowText = false;
            _CureDataRecord.LineType = "";
            _CureDataRecord.HintRemarks = this.HintRemarks;
            _CureDataRecord.TextFont = new Font("宋体",22);
            _CureDataRecord.TextFontColor = Color.Red;
        }

        /// <summary>
        /// 鼠标按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)//右键按下
            {
                // A right press always switches to curve editing, whether or not the shape is
                // being created.
                GlobleManager.shape_manager.ControlState = ControlStates.psEditCurve;

                if (this.isEditStates && this.isCreating)
                {//可编辑 && 创建线状态)
                    PointF RightEndPoint = new PointF(e.X, e.Y);
                    // This reads point_list[0], so it relies on at least one vertex existing while
                    // creating. Here the closing test is strict, under 6 on both axes, and a right
                    // press anywhere else still ends creation, leaving an open line.
                    PointF FirstPoint = new PointF(point_list[0].X,point_list[0].Y);
                    GlobleManager.shape_manager.Physics_to_Logic(ref FirstPoint);
                    if (Math.Abs(RightEndPoint.X - FirstPoint.X) < 6 && Math.Abs(RightEndPoint.Y - FirstPoint.Y) < 6)
                    {
                        EndCreateShape(true);
                    }
                    else
                    {
                        EndCreateShape(false);
                    }
                    return;
                }
            }
            else
            {//左键按下
                switch (GlobleManager.shape_manager.ControlState)
                {
                    case ControlStates.psEditCurve:
                        {
                            // A left press in edit mode first clears the selection, then refreshes
                            // the logical points so the scan matches the current vertices.
                            this.CurrentSelectedPointIndex = -1;
                            this.ChangePhysicsPointsToLogicPoints();//Change To Logic Point Here
                            for (int i = 0; i < LogicEditPoints.Count; i++)
                            {
                                LogicEditPoints[i] = new PointF(LogicEditPoints[i].X, LogicEditPoints[i].Y);
                                // A vertex is picked when the press is within 5 units on both
                                // axes, strictly; the first vertex in list order that qualifies
                                // wins.
                                if (Math.Abs(e.X - LogicEditPoints[i].X) < 5)
                                {
                                    if (Math.Abs((int)e.Y - LogicEditPoints[i].Y) < 5)
                                    {
                                        CurrentSelectedPointIndex = i;
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    case ControlStates.psDrawCurve:
                        {
                            break;
                        }
                }

                // Only left presses reach the base handler; a right press never does.
                base.OnMouseDown(sender, e);
            }
        }

        /// <summary>
        /// 移动目标点，或重绘编辑模式下的线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The shape is invalidated on each move so it is redrawn even when the state below
            // returns early.
            Invalidate();
            switch (GlobleManager.shape_manager.ControlState)
            {
                case ControlStates.psSelectShape:
                    {
                        // Whole-shape dragging only happens while the button is held.
                        if (!IsDown)
                            return;
                        //将点击的点坐标转成实地位置，然后计算距离变化
                        PointF NewPoint = new PointF(e.X, e.Y);
                        PointF LastPoint=new PointF(GlobleManager.shape_manager.Last_Mousedown_Point.X,GlobleManager.shape_manager.Last_Mousedown_Point.Y);

                        // Both points are converted to physical coordinates so the offset is
                        // applied in the same space as point_list.
                        GlobleManager.shape_manager.Logic_to_Physics(ref NewPoint);
                        GlobleManager.shape_manager.Logic_to_Physics(ref LastPoint);
 
                        // The offset is measured from the recorded mouse-down point, not from the
                        // previous move.
                        TranslateControlPoint(NewPoint.X - LastPoint.X, NewPoint.Y - LastPoint.Y);
                        break;
                    }
                case ControlStates.psEditCurve:
                    {
                        // Vertex dragging needs both a selected vertex and a held button.
                        if (CurrentSelectedPointIndex == -1 || !IsDown)
                            return;
                        PointF NewPoint = new PointF(e.X, e.Y);
                        GlobleManager.shape_manager.Logic_to_Physics(ref NewPoint);
                        // The selected vertex is replaced by the converted mouse position, so it
                        // snaps to the cursor rather than moving by an offset.
                        point_list[CurrentSelectedPointIndex] = NewPoint;
                        break;
                    }
            }

            // Any move that gets this far, including in states with no case above, refreshes the
            // bounds and marks the shape edited.
            ResetRectangle();
            this.isEditStates = true;
        }

        /// <summary>
        /// 鼠标弹起，不细分
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {          
            base.OnMouseUp(sender, e);
        }

        /// <summary>
        /// Adds the same offset to every physical vertex; (5,-2) moves (10,10) to (15,8). The
        /// logical lists stay stale until the next ResetRectangle.
        /// </summary>
        public override void TranslateControlPoint(float x_increment, float y_increment)
        {
            for (int i = 0; i < point_list.Count; i++)
            {
                point_list[i] = new PointF(point_list[i].X + x_increment, point_list[i].Y + y_increment);
            }
        }

        /// <summary>
        /// Both logical lists are cleared and refilled on every call, so they never keep vertices
        /// that were removed from point_list.
        /// </summary>
        private void ChangePhysicsPointsToLogicPoints()
        {
            LogicEditPoints.Clear();
            for (int i = 0; i < point_list.Count; i++)
            {
                float x = point_list[i].X;
                float y = point_list[i].Y;
                // A fresh copy is converted because Physics_to_Logic works by ref and must not
                // change the stored physical vertex.
                PointF NewPoint=new PointF(x,y);
                GlobleManager.shape_manager.Physics_to_Logic(ref NewPoint);
                LogicEditPoints.Add(NewPoint);
            }
            if (_IsBFit)
            {
                GlobleManager.ChangeLogicEditPointsToBCurePoints(LogicEditPoints, ref LogicCurvePoints, _CureDataRecord.IsClose);
            }
            else
            {
                this.LogicCurvePoints.Clear();
                for (int i = 0; i < LogicEditPoints.Count; i++)
                {
                    LogicCurvePoints.Add(LogicEditPoints[i]);
                }
            }
        }

    }
}
