/*
 * Implements a freehand curve annotation whose clicked points are stored in physical coordinates.
 * Each repaint or hit test converts them to logic coordinates (LogicEditPoints) and samples a
 * quadratic B-spline through them into LogicCurePoints, 20 points per segment. The manager's
 * ControlState picks the behaviour. In psDrawCurve, clicks add points until one lands near the
 * first point or a double-click ends the shape. In psEditCurve a pressed edit point follows the
 * mouse, and in psSelectShape a drag moves every point. Painting, hit testing and saving read
 * _CureDataRecord, so it must be set before they run. SaveShapeToTable inserts, updates or deletes
 * the matching DataTable row by its XH key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace VELVEMEX 
{
    [Serializable]
    class ShapeRect:ShapeBase 
    {
        /// <summary>
        /// Samples per curve segment; GetBpoints repeats this value as the literal 20f.
        /// </summary>
        private const int N = 20;
        /// <summary>
        /// Hit tolerance in logic units: IsEnterShape widens the bounds by this much on every side
        /// and accepts a click this close to a sampled curve point.
        /// </summary>
        private const int minDis = 15;
        public string _ObjectID = ""; 
        //矩形图形的状态
        public ObjectStates _ObjectStates;


        #region 对象属性
        public ObjectStates ObjectStates
        {
            get
            {
                return _ObjectStates;
            }
            set
            {
                _ObjectStates = value;
            }
        }


        private CureDataRecord _CureDataRecord;

        public string ObjectID
        {
            get
            {
                return _ObjectID;
            }
            set
            {
                this._ObjectID = value;
            }
        }


     
        /// <summary>
        /// Starts true so a newly drawn shape is finished by a double-click. Building from a record
        /// or EndCreateShape clears it, and after that a double-click opens the fill dialog.
        /// </summary>
        private bool _isEditStates=true;
        public bool isEditStates
        {
            get
            {
                return   _isEditStates;
            }
            set
            {
                _isEditStates = value;

            }

        }
       
        public CureDataRecord CureDataRecord
        {
            get
            {
                return _CureDataRecord;
            }
            set
            {
                _CureDataRecord = value;
            }
        }


        #endregion 对象属性
       
        //物理坐标点集
        private List<PointF> point_list = new List<PointF>();
        //编辑坐标点集
        private List<PointF> LogicEditPoints = new List<PointF>();
        //曲线坐标点集
        private List<PointF> LogicCurePoints = new List<PointF>();
        //当前鼠标选中的点的序号
        private int CurrentSelectedPointIndex = -1;
        /// <summary>
        /// Target of SaveShapeToTable; while it is null, saving does nothing. EndCreateShape binds
        /// it to the table named 图形批注.
        /// </summary>
        DataTable _DataTable;
        public ShapeRect()
        { 
         
        }

        public ShapeRect(DataTable aDataTable,string aGraphicType)
        {
            _DataTable = aDataTable;

            GraphicsType = aGraphicType;

        }

        /// <summary>
        /// Builds the shape from a stored record by copying its points, fill, brush and ObjectID.
        /// Because the ObjectID is copied, a later save updates the existing row instead of
        /// inserting one.
        /// </summary>
        public ShapeRect( CureDataRecord aCureDataRecord,DataTable aDataTable, string aGraphicType)
        {
            _CureDataRecord = aCureDataRecord;

          
            _DataTable = aDataTable;

            GraphicsType = aGraphicType;

            this.BrushColor = _CureDataRecord.brushColor;


            Filled = _CureDataRecord.Filled;

            CanDrag = true ;

            isEditStates=false;
             
            ObjectID = _CureDataRecord.ObjectID;

            AddPoint(_CureDataRecord.PointFList);     

        }
        public void AddPoint(PointF point)
        {
            point_list.Add(point);
            GlobleManager.shape_manager.Physics_to_Logic(ref point);//物理坐标系转换成逻辑坐标系
        }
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
        /// 求二次Berzier 坐标点 一共有20个点
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="p3"></param>
        /// <returns></returns>
        private PointF[] GetBpoints(PointF p1, PointF p2, PointF p3)
        {
            // The weights 0.5(1-u)², 0.5(-2u²+2u+1) and 0.5u² sum to 1 for every u. u runs 0, 0.05
            // … 0.95 and never reaches 1. At u=0 the sample is the midpoint of p1 and p2, and the
            // segment heads toward the midpoint of p2 and p3, where the next segment begins.
            PointF[] t = new PointF[N];
            double u;
            for (int i = 0; i < N; i++)
            {
                u = (double)(i / 20f);
                double bx1 = 0.5 * (u - 1) * (u - 1) * p1.X;
                double bx2 = 0.5 * (-2 * u * u + 2 * u + 1) * p2.X;
                double bx3 = 0.5 * u * u * p3.X;
                t[i].X = (float)(bx1 + bx2 + bx3);
                double by1 = 0.5 * (u - 1) * (u - 1) * p1.Y;
                double by2 = 0.5 * (-2 * u * u + 2 * u + 1) * p2.Y;
                double by3 = 0.5 * u * u * p3.Y;
                t[i].Y = (float)(by1 + by2 + by3);
            }
            return t;
        }
        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;

            // Nothing is drawn until the first click has stored a point.
            if (point_list.Count == 0)
            {
                return;
            }
            Pen pen = new Pen(PenColor, PenWidth);
           
            //重置逻辑坐标系下的
            ResetRectangle();
            // ResetRectangle has just refreshed LogicEditPoints, the bounding Rectangle and
            // LogicCurePoints from point_list.
            ControlStates current_shape_state = GlobleManager.shape_manager.ControlState;
            if (current_shape_state == ControlStates.psDrawCurve)
            {
                //编辑状态时，首先绘制出编辑控制点
                if (point_list.Count < 3)
                {
                    // While drawing with fewer than three points no curve is drawn; only 6×6 red
                    // markers centred on each point appear.
                    SolidBrush drawBrush = new SolidBrush(Color.Red);
                    for (int i = 0; i < point_list.Count; i++)
                    {
                        PointF phyPoint = new PointF(point_list[i].X, point_list[i].Y);
                        GlobleManager.shape_manager.Physics_to_Logic(ref phyPoint);
                        RectangleF tempRect = new RectangleF(phyPoint.X - 3, phyPoint.Y - 3, 6, 6);

                        Graphic.FillRectangle(drawBrush, tempRect);
                    }
                    return;
                }

                ChangeLogicEditPointsToBCurePoints(LogicEditPoints, LogicCurePoints);
                Graphic.DrawCurve(pen, LogicCurePoints.ToArray());//画曲线

            }
          
            // Copies the shape's brush, fill flag and remark text into the record, because the
            // record's Filled flag and colour decide below how the curve is drawn.
            ReSetCureDataRecord();

     
            //曲线点数大于2
                if (LogicCurePoints.Count>2)
                {

                    // A filled shape has its sample points filled and outlined as a polygon; an
                    // unfilled one is drawn as a cardinal spline through the samples.
                    if (_CureDataRecord.Filled)
                    {
                        SolidBrush solid = new SolidBrush(_CureDataRecord.brushColor);
                        Graphic.FillPolygon(solid, LogicCurePoints.ToArray());
                        Graphic.DrawPolygon(pen, LogicCurePoints.ToArray());

                    }
                    else
                    {
                        Graphic.DrawCurve(pen, LogicCurePoints.ToArray());//画曲
                    }

                }
               
            // Edit markers appear only when IsSelected is set, which IsSelectedShape does.
            DrawEditPoints(LogicEditPoints);

            // The point grabbed in OnMouseDown gets a red marker over its green one.
            if (CurrentSelectedPointIndex != -1)
            {
                SolidBrush drawBrush = new SolidBrush(Color.Red);

                RectangleF tempRect = new RectangleF(
                   LogicEditPoints[CurrentSelectedPointIndex].X - 3,
                   LogicEditPoints[CurrentSelectedPointIndex].Y - 3, 6, 6);

                Graphic.FillRectangle(drawBrush, tempRect);
            }
 

            // The remark text is centred in the bounding Rectangle of the edit points.
            if (_CureDataRecord.IsShowText)
            {

                Graphic.DrawString(_CureDataRecord.HintRemarks,
                _CureDataRecord.TextFont, new SolidBrush(_CureDataRecord.TextFontColor), Rectangle,
                GlobleManager.GetStringFormat(ContentAlignment.MiddleCenter));
                
            }
        }

        /// <summary>
        /// 重设矩形框
        /// </summary>
        private void ResetRectangle()
        {
            // Rebuilds LogicEditPoints from point_list, takes their bounds as Rectangle and
            // resamples the curve; Repaint and IsEnterShape read all three afterwards.
            ChangePhysicsPointsToLogicPoints(ref LogicEditPoints);
            float Xmin, Xmax, Ymin, Ymax;
            GlobleManager.GetMaxRectangle(LogicEditPoints, out Xmin, out Xmax, out Ymin, out Ymax);
            Rectangle = new RectangleF(Xmin, Ymin, Xmax - Xmin, Ymax - Ymin);
            ChangeLogicEditPointsToBCurePoints(LogicEditPoints, LogicCurePoints);
        }
        /// <summary>
        /// 将编辑点数组换成曲线点数
        /// </summary>
        /// <param name="LogicEditPoints"></param>
        /// <param name="LogicCurePoints"></param>
        private void ChangeLogicEditPointsToBCurePoints(List<PointF> LogicEditPoints, List<PointF> LogicCurePoints)
        {
            // The parameters share the fields' names and are filled in place; callers pass the
            // fields themselves.
            int EditPointsCount = LogicEditPoints.Count;
            int length=0;

            // A closed curve gets one segment per point, wrapping with modulo; an open one gets
            // count-2. Example: four points give 4 segments and 81 samples when closed, and 2
            // segments and 42 samples when open (40 plus both end points).
            if (_CureDataRecord.IsClose)
            {
                length = EditPointsCount;
            }
            else
            {
                length = EditPointsCount - 2;
            }
            // An open curve with fewer than two points leaves the previous samples untouched. With
            // exactly two points no segment is built, and the samples are just the two end points.
            if (length < 0)
            {
                return;
            }

            LogicCurePoints.Clear();
            //求出曲线点
            for (int i = 0; i < length; i++)
            {
                PointF[] pointTemp = GetBpoints(LogicEditPoints[i], 
                    LogicEditPoints[(i + 1) % EditPointsCount], LogicEditPoints[(i + 2) % EditPointsCount]);
                //绘制当前曲线
                for (int j = 0; j < pointTemp.Length; j++)
                {
                    LogicCurePoints.Add(pointTemp[j]);
                }

            }
            /*没有闭合时，对曲线点重新赋值*///修正遍历时丢失的编辑点
            if (!_CureDataRecord.IsClose)//未闭合情况
            {
                // Segments start and end at midpoints, so the first and last edit points are added
                // to make an open curve reach its ends.
                LogicCurePoints.Insert(0, LogicEditPoints[0]);
                LogicCurePoints.Add(LogicEditPoints[LogicEditPoints.Count - 1]);
            }
            else//闭合情况
            {
                // Repeating the first sample closes the loop.
                LogicCurePoints.Add(LogicCurePoints[0]);
            }

        }


        #region  保存图形信息到数据库

        public override void SaveShapeToTable()
        {

            if (_DataTable == null)
            {
                return;
            }

            // An empty ObjectID marks a shape that has no row yet. EditDataRow gives the new row
            // its XH before the row is added, so MAX(XH) does not count it.
            if (_ObjectID == "")
            {
                DataRow adatarow = _DataTable.NewRow();
                EditDataRow(adatarow, true);
                _DataTable.Rows.Add(adatarow);

            }
            else
            {
                 

                // Rows are found by their XH key, and only the first match is deleted or updated.
                // Deleting also removes the shape from the manager.
                if (IsDelete)
                {
                    DataRow[] FindRows = _DataTable.Select("XH=" + _ObjectID, "ZBD");
                    if(FindRows.Length>0)
                    FindRows[0].Delete();
                    GlobleManager.shape_manager.DeleteShape(this, "图形批注");
                }
                else
                {

                    //更新
                    DataRow[] FindRows = _DataTable.Select("XH=" + _ObjectID, "ZBD");
                    if (FindRows.Length > 0)
                    {
                        FindRows[0].BeginEdit();
                        EditDataRow(FindRows[0], false);
                        FindRows[0].EndEdit();
                    }
                }
            }


        }

        /// <summary>
        /// Writes every column from the record, the current selection info and the points; flags
        /// are stored as 是 or 否 and colours as ARGB integers in text. For a closed curve SFBH and
        /// SFTC are forced to 是 and the fill colour and type are written; otherwise SFBH is 否 and
        /// SFTC keeps the Filled value. When adding, XH becomes MAX(XH)+1: with keys 3 and 7 the
        /// row gets 8. That key also becomes ObjectID, so the next save updates the row.
        /// </summary>
        private void EditDataRow(DataRow datarow, bool IsAdded)
        {
            datarow["DW"] = GlobleManager.shape_manager.CurrentSelectNews.DW;
            datarow["QC"] = GlobleManager.shape_manager.CurrentSelectNews.QC;
            datarow["HTLX"] = GraphicsType;
            datarow["ZBD"] = this.GetZBD();
            datarow["XYS"] = _CureDataRecord.PenColor.ToArgb().ToString();
            datarow["XKD"] = _CureDataRecord.PenWidth.ToString();
            datarow["XLB"] = _CureDataRecord.DashStyle.ToString();
            datarow["YHM"] = GlobleManager.shape_manager.CurrentSelectNews.YHM;
            datarow["JDMC"] = GlobleManager.shape_manager.CurrentSelectNews.JDMC;
            if(datarow["BZ"].ToString()!= _CureDataRecord.HintRemarks)
            datarow["BZ"] = _CureDataRecord.HintRemarks;


            datarow["BZZT"] = _CureDataRecord.TextFont.Name.ToString();
            datarow["BZZTDX"] = _CureDataRecord.TextFont.Size.ToString();
             datarow["BZZTYS"] =  _CureDataRecord.TextFontColor.ToArgb().ToString();
            

            datarow["BZXS"] = _CureDataRecord.IsShowText ? "是" : "否";

            // XGSJ records today's date at midnight as text.
            datarow["XGSJ"] = DateTime.Today.ToString();
            datarow["SFBH"] = _CureDataRecord.IsClose ? "是" : "否";
            datarow["SFTC"] = _CureDataRecord.Filled ? "是" : "否";
            if (_CureDataRecord.IsClose )
            {
                datarow["SFBH"] = "是";
                datarow["SFTC"] = "是";
                datarow["TCYS"] = _CureDataRecord.brushColor.ToArgb().ToString();
                datarow["TCLX"] = "颜色";

            }
            else
            {
                datarow["SFBH"] = "否";
            }
 
            object obj = 0;

            if (IsAdded)
            {
                obj = _DataTable.Compute("MAX(XH)", "");
                int id = GlobleManager.MyStringToInt(obj.ToString(),0) + 1;
                datarow["XH"] = id;
                ObjectID = id.ToString();

            }

        }
        #endregion
        /// <summary>
        /// Serialises the physical points as "x,y;" pairs: (1,2) and (3.5,4) give "1,2;3.5,4;".
        /// </summary>
        private string GetZBD()
        {
            string result = "";
            for (int i = 0; i < point_list.Count; i++)
            {
                result = result + point_list[i].X.ToString() + "," + point_list[i].Y.ToString() + ";";

            }
            return result;
        }
        public override bool IsEnterShape(PointF P)
        {
            // Only the edit points are refreshed here; the bounds check uses the Rectangle from
            // the last ResetRectangle.
            ChangePhysicsPointsToLogicPoints(ref LogicEditPoints);
            if (LogicEditPoints.Count== 0)
            {
                return false;
            }
            RectangleF hitBounds = Rectangle;
            // Quick rejection: a point more than minDis outside the bounds cannot be within minDis
            // of a sample.
            hitBounds.Inflate(minDis, minDis);
            if (!hitBounds.Contains(P))
            {
                return false ;
            }
          

            ChangeLogicEditPointsToBCurePoints(LogicEditPoints, LogicCurePoints);

            // Distance is measured to the sampled points only, not to the segments between them.
            foreach (PointF pointTemp in LogicCurePoints)
            {
                double dis = Math.Sqrt(Math.Pow(P.X - pointTemp.X, 2) + Math.Pow(P.Y - pointTemp.Y, 2));

                if (dis < minDis)
                {
                    return true ;
                }
            }
            return false ;
             
        }

        public override bool IsSelectedShape(PointF P)
        {
            // The result is kept in IsSelected, which gates the edit markers in DrawEditPoints.
            this.IsSelected = IsEnterShape(P);

            return IsSelected;
        }
        /// <summary>
        /// 绘制编辑点
        /// </summary>
        /// <param name="logicPoints">逻辑编辑点集合</param>
        private void DrawEditPoints(List<PointF> logicPoints)
        {
            // In psDrawCurve, markers and a dashed polyline are drawn first, and the method ends
            // there with fewer than two points. Every state then draws the markers again. With
            // more than two points it also draws a dashed closed polygon or an open polyline,
            // depending on IsClose.
            if (!IsSelected)
                return;
            Pen newpen = new Pen(System.Drawing.Color.YellowGreen);
            newpen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            if (GlobleManager.shape_manager.ControlState ==
              ControlStates.psDrawCurve)
            {
                //绘制控制点
                foreach (PointF aPoint in logicPoints)
                {
                    //绘制矩形当前编辑点
                    SolidBrush brush = new SolidBrush(System.Drawing.Color.Green);

                    Graphic.FillRectangle(brush, new RectangleF(new PointF(aPoint.X - 3, aPoint.Y - 3), new SizeF(7.5f, 7.5f)));
                }


              

                //如果控制点数量小于二则无需绘制控制多边形
                if (logicPoints.Count < 2)
                {
                    return;
                }
                //绘制控制多边形
                Graphic.DrawLines(newpen, logicPoints.ToArray());
            }
            foreach (PointF aPoint in logicPoints)
            {
                //绘制矩形当前编辑点
                SolidBrush brush = new SolidBrush(System.Drawing.Color.Green);

                Graphic.FillRectangle(brush, new RectangleF(new PointF(aPoint.X - 3, aPoint.Y - 3), new SizeF(7.5f, 7.5f)));
            }
            if (logicPoints.ToArray().Length > 2)
            {
                if (_CureDataRecord.IsClose)
                {
                    Graphic.DrawPolygon(newpen, logicPoints.ToArray());
                }
                else
                { 
                    //绘制编辑线
                    Graphic.DrawLines(newpen, logicPoints.ToArray());
                }
            }
        }



        public override void  OnMouseClick(object sender, MouseEventArgs e)
        {
            switch (GlobleManager.shape_manager.ControlState)
            {
                case ControlStates.psDrawCurve:
                    // The first click is converted from logic to physical coordinates and stored
                    // without any distance check.
                    if (point_list.Count == 0)
                    {
                        PointF mousePoint = new PointF(e.X, e.Y);
                        GlobleManager.shape_manager.Logic_to_Physics(ref mousePoint);//逻辑坐标系转换成物理坐标系
                        point_list.Add(mousePoint);
                    }
                    else
                    {
                        //如果当前点和第一个编辑点之间的距离,即当前坐标点与起点坐标差值不超过6个像素,则认为图形画好，否则去监控当前坐标最后一个坐标

                        PointF mousePoint = new PointF(e.X, e.Y);
                        PointF destPoint = new PointF(point_list[0].X, point_list[0].Y);
                        GlobleManager.shape_manager.Physics_to_Logic(ref destPoint);

                        // A click within 6 pixels of the first point on both axes ends the shape
                        // as closed; any other click adds a point. Example: with the first point
                        // at (100,100) on screen, a click at (104,97) closes the shape and a click
                        // at (108,100) adds a point.
                        if (Math.Abs(mousePoint.X - destPoint.X) > 6f || Math.Abs(mousePoint.Y - destPoint.Y) > 6f)
                        {
                            GlobleManager.shape_manager.Logic_to_Physics(ref mousePoint);//逻辑坐标系转换成物理坐标系

                            point_list.Add(mousePoint);
                        }
                        else
                        {
                            EndCreateShape(true);
                        }
                    }
                    break;
                case ControlStates.psEditCurve:
                    
                    break;
                
            }
            // Runs in every state so that Rectangle and the samples follow the latest points.
            ResetRectangle();

            base.OnMouseClick(sender, e);
        }

        private void EndCreateShape(bool isClosed)
        {
            // Closing fills the shape with the canvas parent's background colour and marks the
            // record closed and filled; an open end clears both flags.
            if (isClosed)
            {
                BrushColor = this.Canvas.parent.BackColor;
                _CureDataRecord.IsClose = true;
                _CureDataRecord.Filled = true;
                this.Filled = true;

            }
            else
            {

                _CureDataRecord.IsClose = false ;
                _CureDataRecord.Filled = false;
                this.Filled = false ;
            }

            this.CanDrag = true;
            _isEditStates =false ;
            // Binding the table here lets SaveShapeToTable store the new shape. Switching to
            // psSelectShape stops further clicks from adding points.
            _DataTable = GlobleManager.Data_Manage.GetDataTableByName("图形批注");

            GlobleManager.shape_manager.ControlState = ControlStates.psSelectShape;
        }



        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
           

            // While creating, a double-click near the first point (strictly under 6 pixels on both
            // axes) ends the shape closed; anywhere else it ends it open.
            if (_isEditStates)
            {
                PointF mousePoint = new PointF(e.X, e.Y);
                PointF destPoint = new PointF(point_list[0].X, point_list[0].Y);
                GlobleManager.shape_manager.Physics_to_Logic(ref destPoint);

                if (Math.Abs(mousePoint.X - destPoint.X) < 6f && Math.Abs(mousePoint.Y - destPoint.Y) < 6f)
                {
                    EndCreateShape(true );
                }
                else
                {
                    EndCreateShape(false );
                }

            }
            else
            { 
                //显示状态
                 
                ReSetCureDataRecord();
                 
                // In display mode the record is synced first and the fill dialog is shown modally.
                // The record it returns replaces this one, and its brush colour and fill flag are
                // copied back to the shape.
                SetFillTypeForm aSetFillTypeForm = new SetFillTypeForm(_CureDataRecord, this );
                aSetFillTypeForm.ShowDialog();
                _CureDataRecord = aSetFillTypeForm.CureParams;
                this.BrushColor = _CureDataRecord.brushColor;
                Filled = _CureDataRecord.Filled;
            }
            base.OnMouseDoubleClick(sender, e);
        }


        /// <summary>
        /// Pushes the shape's brush colour, fill flag, ObjectID and HintRemarks into the record and
        /// resets it to a plain colour fill. A record without a font gets 宋体 22 in red with the
        /// text hidden, so later drawing and saving find a font.
        /// </summary>
        private void ReSetCureDataRecord()
        {
            _CureDataRecord.brushColor = this.BrushColor;

            _CureDataRecord.FillBitmap = null;
            _CureDataRecord.FillType = "颜色";

            _CureDataRecord.Filled = this.Filled;
            if (_CureDataRecord.TextFont == null)
            {
                _CureDataRecord.IsShowText = false;
                _CureDataRecord.TextFont = new Font("宋体", 22);
                _CureDataRecord.TextFontColor = Color.Red;
            }
            _CureDataRecord.LineType = "";
            _CureDataRecord.ObjectID = this.ObjectID.ToString(); ;
      
            _CureDataRecord.HintRemarks =HintRemarks;

        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            switch (GlobleManager.shape_manager.ControlState)
            {
                  
                // A press within 5 pixels of an edit point on both axes picks the first such
                // point. A press elsewhere leaves -1, so OnMouseMove ignores the drag.
                case ControlStates.psEditCurve:
                    CurrentSelectedPointIndex = -1;
                    ChangePhysicsPointsToLogicPoints(ref LogicEditPoints);
                    for (int i = 0; i < LogicEditPoints.Count; i++)
                    {
                        LogicEditPoints[i] = new PointF(LogicEditPoints[i].X, LogicEditPoints[i].Y);
                        //如果当前编辑点图标上的点的距离当前点击点的距离,则认为当前编辑点为
                        //要调整的点.编辑点图标会出现水平或垂直方向的位移, //±5个像素
                        if (Math.Abs(e.X - LogicEditPoints[i].X) < 5)
                        {
                            if (Math.Abs(e.Y - LogicEditPoints[i].Y) < 5)
                            {
                                //将当前编辑点的index记录下来
                                CurrentSelectedPointIndex = i;
                                break;
                            }
                        }
                    }
                    break;
                case ControlStates.psDrawCurve:
                  
                    break;
                
            }
            base.OnMouseDown(sender, e);
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // The shape is invalidated on every move, whether or not anything changes.
            Invalidate();
            switch (GlobleManager.shape_manager.ControlState)
            {
                 
                case ControlStates.psSelectShape :

                    // Dragging moves the whole shape by the physical distance between the current
                    // position and the last mouse-down point.
                    if (!IsDown)
                    {
                        return;
                    }
                    PointF currentPoint = new PointF(e.X, e.Y);
                    PointF lastDownPoint =GlobleManager.shape_manager.Last_Mousedown_Point ;

                    GlobleManager.shape_manager.Logic_to_Physics(ref currentPoint);
                    GlobleManager.shape_manager.Logic_to_Physics(ref lastDownPoint);

                    TranslateControlPoint(currentPoint.X - lastDownPoint.X, currentPoint.Y - lastDownPoint.Y);

                    break;
                case ControlStates.psEditCurve:

                    // Only a pressed, selected edit point follows the mouse, and its new position
                    // is stored in physical coordinates.
                    if (CurrentSelectedPointIndex == -1 || !IsDown)
                    {
                        return;
                    }
                  
                    PointF _Point = new PointF(e.X, e.Y);
                    GlobleManager.shape_manager.Logic_to_Physics(ref _Point);

                    point_list [CurrentSelectedPointIndex] = _Point;
                    break;

                
            }
            ResetRectangle();
        }

        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Releasing drops the grabbed point, so later moves edit nothing until a new press
            // hits one.
            CurrentSelectedPointIndex = -1;
            base.OnMouseUp(sender, e);
        }
          

        /// <summary>
        /// 根据两个经过空间转换的坐标按下点的坐标值，即得到的坐标位移段
        /// </summary>
        /// <param name="x_increment"></param>
        /// <param name="y_increment"></param>
        public override void TranslateControlPoint(float x_increment, float y_increment)
        {
             
            // Shifts every point by the same physical offset, which OnMouseMove supplies.
            for (int i = 0; i < point_list.Count; i++)
            { 
                point_list[i] = new PointF(point_list[i].X + x_increment, point_list[i].Y + y_increment);
            }
        }

        private void ChangePhysicsPointsToLogicPoints(ref List<PointF> logicPoints)
        {
            // The target list is emptied and refilled from point_list with one converted point per
            // stored point.
            logicPoints.Clear();
         

            for (int i = 0; i < point_list.Count; i++)
            {
                float temp_point_x = point_list[i].X, temp_point_y = point_list[i].Y;
                PointF logicPoint = new PointF(temp_point_x, temp_point_y);
                GlobleManager.shape_manager.Physics_to_Logic(ref logicPoint);//物理坐标系转换成逻辑坐标系
                logicPoints.Add(logicPoint);
            }
        }
    }
}
