/*
 * Keeps a shape's control points in physical coordinates and draws them as one of four kinds,
 * chosen by PolygonType: a smooth closed curve, a smooth open curve, a closed polyline or an open
 * polyline. Repainting, hit testing and mouse handling first rebuild the logical (on-screen) edit
 * points from point_list through the shape manager. For the curve types those edit points are then
 * expanded into a piecewise quadratic curve with N points per span. The mouse handlers add points
 * while drawing, insert a point on double click, pick and drag one point, or move the whole shape.
 * Changes are marked in ObjectStates so that SaveShapeToTable can insert, update or delete the
 * shape's row in the 图形批注 table.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;

namespace VELVEMEX
{
    //图形的基本的算法和数据处理以及维护
    [Serializable]
    class ShapeCurve_new : ShapeBase
    {
        /// <summary>
        /// N also sets the parameter step: t runs 0, 0.05, … 0.95, so each span stops one step
        /// short of the joint where the next span begins.
        /// </summary>
        private const int N = 20;//每段两个点之间插入的点数（不包括控制点）
        /// <summary>
        /// Hit tolerance in logical units; it widens the bounds test and is the largest distance
        /// allowed to a curve point or an edge.
        /// </summary>
        private const int minDis = 15;//点击点和多边形应当触发事件的最小距离
        public int _ObjectID;
        /// <summary>
        /// Read by the drawing, hit-test, curve-building and save code; a value outside 0–3 makes
        /// Repaint draw no curve at all.
        /// </summary>
        public int PolygonType = 0;	//类型为0表示为闭合的曲线
        //类型为1表示为非闭合的曲线与线段相连接  线段都是一些  点拼接而成的
        //类型为2表示为闭合的折线				 
        //类型为3表示为非闭合的折线

        public int ObjectID
        {
            set { _ObjectID = value; }
            get { return _ObjectID; }
        }

        /// <summary>
        /// The only lasting copy of the geometry; the two logical lists below are rebuilt from it
        /// each time ResetRectangle, IsEnterShape or OnMouseDown runs.
        /// </summary>
        private List<PointF> point_list = new List<PointF>();//物理坐标系下用于存储控制点的集合！！
        //为了统一效果，物理点画出来的也是 逻辑坐标上的点，故添加如下方法来转化
        private List<PointF> LogicEditPoints = new List<PointF>();    //逻辑上的编辑点集
        /// <summary>
        /// Filled by ChangeLogicEditPointsToBCurePoints with the discrete curve used for drawing
        /// and for the curve hit test.
        /// </summary>
        private List<PointF> LogicCurePoints = new List<PointF>();    //逻辑上的曲线点集
        /// <summary>
        /// Index into both point_list and LogicEditPoints, which keep the same order; -1 means no
        /// point is picked. OnMouseDown or isOver sets it and OnMouseUp clears it.
        /// </summary>
        private int CurrentSelectedPointIndex = -1;

        /// <summary>
        /// The points passed in are taken as physical coordinates and stored as they are.
        /// </summary>
        public ShapeCurve_new(ContainerBase CB, PointF[] PolygonPoints, int polygonType, int ObjectID)
        {
            Container = CB;
            AddPoint(PolygonPoints);
            this.PolygonType = polygonType;
            this.ObjectID = ObjectID;
            this.CanDrag = true;
        }
        //为了搜索线条的 起始和终止点坐标
        public override float getX()
        {
            return X;
        }
        public override float getY()
        {
            return Y;
        }
        public override float getX1()
        {
            return X1;
        }
        public override float getY1()
        {
            return Y1;
        }



        /// <summary>
        /// 向列表中添加一个点（不用判断，因为鼠标事件已经判断过了）
        /// </summary>
        /// <param name="Point"></param>
        public void AddPoint(PointF[] points)//操作物理坐标点
        {
            for (int i = 0; i < points.Length; i++)
            {
                point_list.Add(points[i]);//记录的是物理坐标系下的 edit点
            }//物理 编辑 点  已确定  后面要求的 绘制贝塞尔 点是基于逻辑坐标的  
        }


        //铺设贝塞尔数组
        private PointF[] GetBpoints(PointF p1, PointF p2, PointF p3)
        {
            // Evaluates one quadratic uniform B-spline span. The three weights sum to 1 for every
            // t, and at t = 0 the result is the midpoint of p1 and p2, so neighbouring spans meet
            // at shared midpoints. For p1 = (0,0), p2 = (10,0), p3 = (10,10): t = 0 gives (5,0)
            // and t = 0.5 gives (8.75,1.25).
            PointF[] pts = new PointF[N];
            for (int j = 0; j < N; j++)//中间有N个点
            {
                double t = (float)j / (float)N;
                double x0 = 0.5 * Math.Pow((t - 1), 2) * p1.X;
                double x1 = 0.5 * (-2 * t * t + 2 * t + 1) * p2.X;
                double x2 = 0.5 * t * t * p3.X;
                pts[j].X = (float)(x0 + x1 + x2);
                double y0 = 0.5 * Math.Pow((t - 1), 2) * p1.Y;
                double y1 = 0.5 * (-2 * t * t + 2 * t + 1) * p2.Y;
                double y2 = 0.5 * t * t * p3.Y;
                pts[j].Y = (float)(y0 + y1 + y2);
            }//一个循环中  完成的是p1-p3之间的  贝塞尔曲线的参数方程 它的N个点的坐标

            return pts;
        }


        /// <summary>
        /// Logical points and bounds are refreshed first, so everything below draws the current
        /// physical geometry in the present view. When the shape is selected, its edit points and
        /// control polygon are drawn as well, and the curve switches to a dashed pen one unit
        /// wider.
        /// </summary>
        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            ResetRectangle();
            Pen p;
            //点编辑的时候 绘制出来的都是 逻辑 坐标上的  ----编辑点  ---OR--曲线点  都是 逻辑坐标的！！   
            if (IsSelected)
            {
                foreach (PointF pf in LogicEditPoints)//------------------------绘制点集 重画
                {
                    SolidBrush sbr = new SolidBrush(Color.Green);
                    Graphic.FillRectangle(sbr, new RectangleF(new PointF(pf.X - 3, pf.Y - 3), new SizeF(7.5F, 7.5F)));
                }
                //当前选中编辑点 改变颜色!
                if (CurrentSelectedPointIndex != -1)
                {
                    SolidBrush CurrentSelectedPointBrush = new SolidBrush(Color.Red);
                    // The picked point gets an 8×8 red square, slightly larger than the 7.5 green
                    // square drawn there just before.
                    PointF cur = LogicEditPoints[CurrentSelectedPointIndex];//逻辑上的
                    RectangleF cur_rect = new RectangleF(cur.X - 4, LogicEditPoints[CurrentSelectedPointIndex].Y - 4, 8, 8);
                    Graphic.FillRectangle(CurrentSelectedPointBrush, cur_rect);
                }
                p = new Pen(Color.Green, 1);//编辑点的线条
                //重新绘制编辑点集的 连线  分为两类封闭的或则不封闭的！！   由包含的 类型变量区分
                if (PolygonType == 0 || PolygonType == 2)
                {
                    // Types 0 and 2 close the control polygon back to the first point; types 1 and
                    // 3 leave it open.
                    Graphic.DrawPolygon(p, LogicEditPoints.ToArray());
                }
                else
                {
                    Graphic.DrawLines(p, LogicEditPoints.ToArray());
                }
                //编辑点集绘制完毕------------------------------
                //曲线的颜色设置------------------
                p = new Pen(Color.IndianRed, PenWidth + 1);
                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            }
            else//非选中的正常画笔
            {
                p = new Pen(PenColor, PenWidth);
            }
            //曲线颜色设置完毕------------

            Brush TempColor = this.getBrush();//用于放缩时用统一的笔刷

            // The curve types draw the B-spline points and the polyline types draw the edit points
            // directly; only the closed types 0 and 2 are filled, using the brush from getBrush.
            switch (PolygonType)//-----------------------------绘制曲线-----------
            {
                default:
                    break;
                case 0://平滑封闭曲线
                    ChangeLogicEditPointsToBCurePoints(LogicEditPoints, LogicCurePoints);//编辑点集转换成 贝塞尔曲线点集
                    Graphic.DrawPolygon(p, LogicCurePoints.ToArray());
                    if (Filled)
                        Graphic.FillPolygon(TempColor, LogicCurePoints.ToArray());
                    break;
                case 1://平滑非封闭曲线
                    ChangeLogicEditPointsToBCurePoints(LogicEditPoints, LogicCurePoints);//编辑点集转换成 贝塞尔曲线点集
                    Graphic.DrawLines(p, LogicCurePoints.ToArray());
                    break;

                case 2://折线封闭
                    Graphic.DrawPolygon(p, LogicEditPoints.ToArray());
                    if (Filled)
                        Graphic.FillPolygon(TempColor, LogicEditPoints.ToArray());
                    break;
                case 3://折线非封闭
                    Graphic.DrawLines(p, LogicEditPoints.ToArray());
                    break;
            }//-------------
        }

        //根据逻辑编辑点的值 重新获得逻辑上的矩形的精确值！
        private void ResetRectangle()
        {
            // This must run before the bounds are taken, because GetMaxRectangle reads the freshly
            // converted points. Rectangle is therefore in logical coordinates, while X, Y, X1 and
            // Y1 below come from the physical points.
            ChangePhysicsPointsToLogicPoints(ref LogicEditPoints);//转换成逻辑编辑点 

            float minx, maxx, miny, maxy;
            GlobleManager.GetMaxRectangle(LogicEditPoints, out minx, out maxx, out miny, out maxy);
            this.Rectangle = new RectangleF(minx, miny, maxx - minx, maxy - miny);
            ChangeLogicEditPointsToBCurePoints(LogicEditPoints, LogicCurePoints);//编辑点集转换成 贝塞尔曲线点集

            //存储图形的外接矩形、缩放比例等信息  这是关键的物理矩形的最大值！然后被传入图形放缩的属性面板值的显示！
            GlobleManager.GetMaxRectangle(point_list, out minx, out maxx, out miny, out maxy);//最大矩形尺寸
            // Y takes the largest physical y and Y1 the smallest, which is the opposite of X and
            // X1; ControlPoint is the centre of that physical box.
            X = minx;
            Y = maxy;
            X1 = maxx;
            Y1 = miny;
            this.ControlPoint = new PointF((X + X1) / 2, (Y + Y1) / 2);
        }

        /// <summary>
        /// 将直接得到的编辑点集，转换成逻辑上的贝塞尔曲线点集！
        /// </summary>
        /// <param name="LogicEditPoints"></param>
        /// <param name="LogicCurePoints"></param>
        private void ChangeLogicEditPointsToBCurePoints(List<PointF> LogicEditPoints, List<PointF> LogicCurePoints)
        {
            // Closed types build one span per edit point, wrapping indices with % num, so 4 points
            // give 4×20 = 80 points plus a repeated first point, 81 in all. Type 1 builds num − 2
            // spans without wrapping and then adds the first and last edit points at the ends, so
            // the open curve reaches them: 4 points give 2×20 + 2 = 42.
            int num = LogicEditPoints.Count;
            int PointCount = LogicEditPoints.Count;
            if (PolygonType == 1)
            {
                PointCount = num - 2;
            }
            // The target list is cleared first, so each call replaces the previous curve instead
            // of appending to it.
            LogicCurePoints.Clear();
            for (int i = 0; i < PointCount; i++)
            {
                PointF[] points = GetBpoints(LogicEditPoints[i], LogicEditPoints[(i + 1) % num], LogicEditPoints[(i + 2) % num]);
                for (int j = 0; j < points.Length; j++)
                {
                    LogicCurePoints.Add(points[j]);
                }
            }
            if (PolygonType == 1)
            {
                LogicCurePoints.Insert(0, LogicEditPoints[0]);
                LogicCurePoints.Add(LogicEditPoints[LogicEditPoints.Count - 1]);
            }
            else
            {
                LogicCurePoints.Add(LogicCurePoints[0]);
            }
        }

        /// <summary>
        /// Writes the pending ObjectStates change to the 图形批注 table and then clears the state, so
        /// each change is written once. If the table is not found, the method returns without
        /// clearing the state.
        /// </summary>
        public override void SaveShapeToTable()
        {
            System.Data.DataTable dt = GlobleManager.Data_Manage.GetDataTableByName("图形批注");
            if (dt == null)
            {
                return;
            }
            System.Data.DataRow[] datarow = null;
            switch (this.ObjectStates)
            {
                default:
                    break;
                case "":
                    break;		//对于状态不改变的直接存储
                case "I":			//对于插入的记录进行数据表的添加
                    // The new XH is one more than the largest XH already in the table; the maximum
                    // is parsed through MyStringToInt with 0 as its second argument.
                    object q = dt.Compute("MAX(XH)", "");
                    int new_aug = GlobleManager.MyStringToInt(q.ToString(), 0) + 1;
                    System.Data.DataRow dr = dt.NewRow();
                    EditDataRow(dr, new_aug);
                    dt.Rows.Add(dr);
                    break;
                case "U":
                    // Only the first row whose XH equals this shape's ObjectID is updated, taken
                    // after the rows are sorted by ZBD.
                    datarow = dt.Select("XH=" + _ObjectID, "ZBD");
                    if (datarow.Length > 0)
                    {
                        datarow[0].BeginEdit();
                        EditDataRow(datarow[0], _ObjectID);
                        datarow[0].EndEdit();
                    }
                    break;
                case "D":
                    datarow = dt.Select("XH=" + _ObjectID, "ZBD");
                    if (datarow.Length > 0)
                    {
                        datarow[0].Delete();
                    }
                    // The shape is removed from the shape manager whether or not a matching row
                    // was found.
                    GlobleManager.shape_manager.DeleteShape(this, "图形批注");
                    break;
            }
            this.ObjectStates = "";
        }

        /// <summary>
        /// Fills the columns from this shape and from the manager's current selection. NewObjectID
        /// is then written to both XH and ObjectID, so later "U" or "D" states find the same row by
        /// XH.
        /// </summary>
        private void EditDataRow(System.Data.DataRow datarow, int NewObjectID)//编辑数据行
        {
            datarow["DW"] = GlobleManager.shape_manager.CurrentSelectNews.DW;
            datarow["QC"] = GlobleManager.shape_manager.CurrentSelectNews.QC;
            datarow["HTLX"] = this.GraphicsType;
            datarow["ZBD"] = this.GetZBD();
            datarow["XYS"] = this.PenColor.ToArgb().ToString();
            datarow["XKD"] = this.PenWidth.ToString();
            datarow["XLB"] = this.LineType.ToString();
            datarow["YHM"] = GlobleManager.shape_manager.CurrentSelectNews.YHM;
            datarow["JDMC"] = GlobleManager.shape_manager.CurrentSelectNews.JDMC;
            // DateTime.Today carries a midnight time part, so only the day of the change is
            // stored.
            datarow["XGSJ"] = DateTime.Today.ToString();
            datarow["SFBH"] = this.PolygonType.ToString();
            datarow["SFTC"] = Filled ? "是" : "否";
            // Each type writes its own closed and filled state here, overriding the SFBH and SFTC
            // values set just above.
            switch (PolygonType)
            {
                case 0:
                    datarow["SFBH"] = "是";
                    datarow["SFTC"] = Filled ? "是" : "否";
                    datarow["TCYS"] = this.BrushColor.ToArgb().ToString();
                    datarow["TCLX"] = "颜色";
                    break;
                case 1:
                    datarow["SFBH"] = "否";
                    datarow["SFTC"] = "否";
                    datarow["TCYS"] = this.BrushColor.ToArgb().ToString();
                    datarow["TCLX"] = "颜色";
                    break;
                case 2:
                    datarow["SFBH"] = "是";
                    datarow["SFTC"] = Filled ? "是" : "否";
                    datarow["TCYS"] = this.BrushColor.ToArgb().ToString();
                    datarow["TCLX"] = "颜色";
                    break;
                case 3:
                    datarow["SFBH"] = "否";
                    datarow["SFTC"] = "否";
                    datarow["TCYS"] = this.BrushColor.ToArgb().ToString();
                    datarow["TCLX"] = "颜色";
                    break;
            }
            datarow["XH"] = NewObjectID;
            this.ObjectID = NewObjectID;
        }

        /// <summary>
        /// Serializes the physical control points in order as "x,y;" pairs: (1,2) and (3,4) give
        /// "1,2;3,4;", and an empty list gives an empty string.
        /// </summary>
        private string GetZBD()
        {
            string point_string = "";
            for (int i = 0; i < point_list.Count; i++)
            {
                point_string += point_list[i].X.ToString() + "," + point_list[i].Y.ToString() + ";";
            }
            return point_string;
        }

        /// <summary>
        /// P is compared with logical points, so the caller passes it in logical coordinates.
        /// </summary>
        public override bool IsEnterShape(PointF P)
        {
            // The logical points are rebuilt here, so the test follows the current view even if no
            // repaint has happened since the last change.
            ChangePhysicsPointsToLogicPoints(ref LogicEditPoints);//转换成逻辑编辑点 
            if (LogicEditPoints.Count == 0) return false;

            // The cheap bounds test runs first, but it uses the edit-point bounds widened by the hit
            // distance, so curve parts bulging further outside them cannot be hit.
            RectangleF hitBounds = Rectangle;
            hitBounds.Inflate(minDis, minDis);
            if (!hitBounds.Contains(P)) return false;
            // 折线类型按实际绘制的直线段判断
            if (PolygonType == 2 || PolygonType == 3)
            {
                // For the closed polyline the first point is appended, so the closing edge is
                // tested as well.
                List<PointF> edges = new List<PointF>(LogicEditPoints);
                if (PolygonType == 2)
                    edges.Add(LogicEditPoints[0]);
                return GlobleManager.IsSelectedLines(P, edges, minDis);
            }
            //把所有将曲线离散化得到的点来与鼠标命中点做最小距离比较
            ChangeLogicEditPointsToBCurePoints(LogicEditPoints, LogicCurePoints);
            // Only the discrete curve points are tested, not the straight gaps between them; a hit
            // needs the click within minDis of one of those points.
            foreach (PointF pf in LogicCurePoints)
            {
                double Distan = Math.Sqrt(Math.Pow(P.X - pf.X, 2) + Math.Pow(P.Y - pf.Y, 2));
                if (Distan < minDis)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Hit testing also sets IsSelected, so a miss deselects the shape.
        /// </summary>
        public override bool IsSelectedShape(PointF P)
        {
            IsSelected = IsEnterShape(P);
            return IsSelected;
        }
        //绘制编辑点 
        //点击后要出现编辑点，需IsSelecte=true,状态为编辑
        private void DrawEditPoints(List<PointF> logicPoints)
        {
            // Nothing is drawn unless the shape is selected. In the draw-curve state, squares and
            // a dashed open line are drawn first, and with fewer than two points the method stops
            // there. After that the squares are drawn again and, with more than two points, a
            // closed outline for type 0 or an open one for type 1; types 2 and 3 get no outline.
            if (!IsSelected) return;
            Pen p = new Pen(Color.YellowGreen);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            //将编辑点改为了逻辑坐标系下的了！
            if (GlobleManager.shape_manager.ControlState == ControlStates.psDrawCurve)//绘制状态下
            {
                foreach (PointF pf in logicPoints)
                {
                    SolidBrush sbr = new SolidBrush(Color.Green);
                    Graphic.FillRectangle(sbr, new RectangleF(new PointF(pf.X - 3, pf.Y - 3), new SizeF(7.5F, 7.5F)));
                }
                if (logicPoints.Count < 2)
                {
                    return;
                }
                Graphic.DrawLines(p, logicPoints.ToArray());
            }

            //编辑点的绘制------------------------
            foreach (PointF pf in logicPoints)//-----------------------绘制点
            {
                SolidBrush sbr = new SolidBrush(Color.Green);
                Graphic.FillRectangle(sbr, new RectangleF(new PointF(pf.X - 3, pf.Y - 3), new SizeF(7.5F, 7.5F)));
            }
            if (logicPoints.ToArray().Length > 2)
            {
                switch (PolygonType)
                {
                    // 封闭的多边形用Graphic.DrawPolygon 
                    // 不封闭的折线用Graphic.DrawLines
                    case 0:
                        Graphic.DrawPolygon(p, logicPoints.ToArray());
                        break;
                    case 1:
                        Graphic.DrawLines(p, logicPoints.ToArray());
                        break;
                }
            }
            //编辑点的绘制----------------------完毕
        }

        /// <summary>
        /// 重写方法,完成二次曲线图形的绘制
        /// </summary>
        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            // Only the draw-curve state adds points; in every state the logical points and bounds
            // are refreshed before the base handler runs.
            switch (GlobleManager.shape_manager.ControlState)
            {
                case ControlStates.psDrawCurve:
                    if (point_list.Count == 0)//如果没有点
                    {
                        // The first click is stored after converting the mouse position to
                        // physical coordinates.
                        PointF p = new PointF(e.X, e.Y);               //原来是绘制点在鼠标位置下第一个绘制的点
                        GlobleManager.shape_manager.Logic_to_Physics(ref p);//转换成物理点
                        point_list.Add(p);
                    }
                    else
                    {
                        PointF cur_p = new PointF(e.X, e.Y);
                        PointF p = point_list[0];
                        //基于GlobleManager.shape_manager转换的所以在作用的是   shape_manager  Px  Py
                        PointF Pp = new PointF(p.X, point_list[0].Y);
                        GlobleManager.shape_manager.Physics_to_Logic(ref Pp);//比较逻辑点之间的距离
                        // A later click within 6 logical units of the first point on both axes is
                        // ignored, so clicking back on the start adds no duplicate. With the first
                        // point at (100,100) on screen, a click at (104,97) adds nothing, while
                        // one at (108,100) is added.
                        if (Math.Abs(cur_p.X - Pp.X) > 6f || Math.Abs(cur_p.Y - Pp.Y) > 6f)//该点并不是第一个点
                        {
                            GlobleManager.shape_manager.Logic_to_Physics(ref cur_p);//转换成物理点
                            point_list.Add(cur_p);
                        }
                    }
                    break;
                case ControlStates.psEditCurve:
                    break;
                default:
                    break;
            }
            ResetRectangle();
            base.OnMouseClick(sender, e);
        }
        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            /// 通过双击添加控制点
            PointF logicPoint = new PointF(e.X, e.Y);
            // Walks the edges between consecutive logical edit points, including the edge from the
            // last point back to the first, and inserts the clicked position, converted to
            // physical, after the first edge within minDis. The indices match because
            // LogicEditPoints is built in point_list order: with A, B, C, a hit on B–C (i = 1)
            // gives A, B, new, C, and a hit on C–A puts the new point at the end.
            for (int i = 0; i < LogicEditPoints.Count; i++)
                if (GlobleManager.IsSelectedLine(logicPoint, LogicEditPoints[i], LogicEditPoints[(i + 1) % LogicEditPoints.Count], minDis))
                {
                    PointF physicPoint = logicPoint;
                    GlobleManager.shape_manager.Logic_to_Physics(ref physicPoint);
                    point_list.Insert(i + 1, physicPoint);
                    break;
                }

            base.OnMouseDoubleClick(sender, e);
        }

        /// <summary>
        /// 点击时判断是否有编辑点被选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            switch (GlobleManager.shape_manager.ControlState)
            {
                case ControlStates.psEditCurve:
                    // The pick is reset on every press, so a press away from all points leaves
                    // none selected.
                    CurrentSelectedPointIndex = -1;
                    ChangePhysicsPointsToLogicPoints(ref LogicEditPoints);
                    for (int i = 0; i < LogicEditPoints.Count; i++)
                    {
                        LogicEditPoints[i] = new PointF(LogicEditPoints[i].X, LogicEditPoints[i].Y);
                        //这里只检测x、y轴是否有足够近的点被选中,这点与create_new_shape.cs的Mouse_down中的检测x、y轴是否有足够近的点被选中的有差异
                        if (Math.Abs(e.X - LogicEditPoints[i].X) < 5)
                        {
                            if (Math.Abs(e.Y - LogicEditPoints[i].Y) < 5)
                            {
                                CurrentSelectedPointIndex = i;
                                break;
                            }
                        }
                    }
                    break;
                case ControlStates.psDrawCurve:
                    break;
                default:
                    break;
            }
            base.OnMouseDown(sender, e);
        }

        //判断是否 移动编辑点
        //-------数据维护方面---------
        public override bool isOver(MouseEventArgs e)
        {
            float dis = 0;
            // Uses the logical points from the last rebuild and a round radius of 10, which is
            // wider than OnMouseDown's ±5 square; a hit also becomes the picked point for
            // dragging.
            for (int i = 0; i < LogicEditPoints.Count; i++)
            {
                PointF currentPoint = LogicEditPoints[i];
                dis = (float)Math.Sqrt(Math.Pow(currentPoint.X - e.X, 2) + Math.Pow(LogicEditPoints[i].Y - e.Y, 2));
                if (dis < 10)
                {
                    this.CurrentSelectedPointIndex = i;
                    return true;
                }
            }
            return false;
        }
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            //点编辑面板上点击的行为！！------重定义坐标！！

            switch (GlobleManager.shape_manager.redimStatus)
            {
                // Moves the whole shape while the button is held, by the physical difference
                // between the current mouse position and the manager's last mouse-down point.
                case "C":	//变形总体
                    if (!GlobleManager.shape_manager.cur_mouse_down)
                        return;
                    PointF cur_p = new PointF(e.X, e.Y);
                    //改用shape_manager就是调用了canvas的坐标转化了！都是要转换成物理点的
                    PointF last_p = GlobleManager.shape_manager.Last_Mousedown_Point; ;
                    last_p = new PointF(last_p.X, GlobleManager.shape_manager.Last_Mousedown_Point.Y);
                    GlobleManager.shape_manager.Logic_to_Physics(ref cur_p);   //上次操作点
                    GlobleManager.shape_manager.Logic_to_Physics(ref last_p);  //上次绘制点
                    //这个平移是 ok ok的！！
                    this.TranslateControlPoint(cur_p.X - last_p.X, cur_p.Y - last_p.Y);
                    break;
                case "CP":                         //移动编辑点
                    // Dragging a point needs both a picked index and the button held; the point is
                    // replaced by the mouse position in physical coordinates.
                    if (CurrentSelectedPointIndex == -1)
                    {
                        return;
                    }
                    if (!GlobleManager.shape_manager.cur_mouse_down)
                        return;
                    PointF logicp = new PointF(e.X, e.Y);//转换成物理点 保存下来
                    GlobleManager.shape_manager.Logic_to_Physics(ref logicp);
                    point_list[CurrentSelectedPointIndex] = logicp;
                    // Only an unchanged shape becomes "U"; a shape still marked "I" keeps that
                    // state, so it is inserted rather than updated on save.
                    if (this.ObjectStates == "")
                        this.ObjectStates = "U";
                    break;
            }
            // Skipped by the early returns above; otherwise the bounds and logical points follow
            // the change at once.
            ResetRectangle();//基于物理点 转换成逻辑点之后才可以算这个矩阵
        }
        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            this.CurrentSelectedPointIndex = -1;
            base.OnMouseUp(sender, e);
        }
        /// <summary>  
        /// 通过运算，将图形的所有的笔画 向X平均 移动值x,向Y平均移动值y
        /// </summary>
        public override void TranslateControlPoint(float x_increment, float y_increment)
        {
            // Moves only the physical points; the logical points and bounds catch up at the next
            // ResetRectangle.
            for (int i = 0; i < point_list.Count; i++)
            {
                point_list[i] = new PointF(point_list[i].X + x_increment, point_list[i].Y + y_increment);
            }
        }
        #region 类型转换函数
        // 二次曲线图形内部用到的坐标变换
        private void ChangePhysicsPointsToLogicPoints(ref List<PointF> logicPoints)//转换成逻辑点
        {
            // The caller's list is cleared and refilled in point_list order, which keeps the
            // logical and physical indices aligned.
            logicPoints.Clear();
            for (int i = 0; i < point_list.Count; i++)
            {
                float x = point_list[i].X;
                float y = point_list[i].Y;
                PointF pPF = new PointF(x, y);
                GlobleManager.shape_manager.Physics_to_Logic(ref pPF);
                logicPoints.Add(pPF);
            }
        }
        #endregion

    }
}
