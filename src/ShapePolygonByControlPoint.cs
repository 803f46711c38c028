/*
 * Draws a polygon or smoothed curve through control points that are each tied to a named parent,
 * with per-point offsets added at paint time. The array AddPoint keeps three index-aligned lists
 * (points, parent names and offsets) and appends each name plus ";" to ParentShapename.
 * TranslateControlPoint then moves only the points owned by one parent. Repaint copies the
 * physical points and converts them to logic coordinates unless the transform is identity. It then
 * applies the offsets and fills, outlines or curves the result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VELVEMEX
{
     [Serializable]
    class ShapePolygonByControlPoint:ShapeBase 
    {

        //存储多边形端点的坐标值
        private List<PointF> point_list = new List<PointF>();

         //存储多边形端点坐标对应的曲线编号
        private List<string> ParentNameList = new List<string>();

        //存储多边形端点相对于花邻名（端点处井名）的偏移量
        private List<PointF> OffsetPoint_list = new List<PointF>();

        private bool is_closed;
        public bool IsClosed
        {
            get { return is_closed; }
            set { is_closed = value; }
        }
        /// <summary>
        /// In Repaint this picks DrawCurve over DrawPolygon for an unfilled shape; a filled shape
        /// uses FillPolygon either way.
        /// </summary>
        private bool _IsBcurve;
        public bool IsBcurve
        {
            get { return _IsBcurve; }
            set { _IsBcurve = value; }
        }
        /// <summary>
        /// 在物理坐标系下　获取当前多边形由控制点组成的多边形共有几个控制点
        /// </summary>
        /// <returns></returns>
        public int GetPointCount()
        {
            return point_list.Count;
        }

        
        /// <summary>
        /// 在物理坐标系下添加新的控制点
        /// </summary>
        /// <param name="point"></param>
        public void AddPoint(PointF point)
        {
            point_list.Add(point);
        }
         /// <summary>
        /// 在物理坐标系下添加新的控制点集
        /// </summary>
        /// <param name="points"></param>
        public void AddPoint(PointF[] ControlPointList,string[] wellNames,PointF[] OffsetPointlist)
        {
            // Each of the other two arrays must be at least as long as ControlPointList. Example:
            // wells "A" and "B" append "A;B;" to ParentShapename.
            for (int i = 0; i < ControlPointList.Length; i++)
            {
                point_list .Add(ControlPointList[i]);

                ParentNameList.Add(wellNames[i]);

                OffsetPoint_list.Add(OffsetPointlist[i]);

                ParentShapename =ParentShapename+wellNames[i] +";";
            }
        }
        /// <summary>
        /// 在物理坐标系下　设置从最后一个控制点的坐标值
        /// </summary>
        /// <param name="point"></param>
        public void SetLastPoint(PointF point)
        {
           
            // With zero or one stored point this appends instead of replacing, so the first two
            // calls both add a point and only later calls overwrite the last one.
            if (point_list.Count > 1)
            {
                point_list[point_list.Count - 1] = new PointF(point.X, point.Y);
            }
            else
            {
                AddPoint(point);
            }
        }


        //平案图图形的父名称
        public override void TranslateControlPoint(string CurrentShapeParentName, float x_increment, float y_increment)
        {
            for (int i = 0; i < point_list.Count; i++)
            {
                // Relies on ParentNameList being index-aligned with point_list, as the three-array
                // AddPoint keeps it; points with another parent stay where they are.
                if (ParentNameList[i] == CurrentShapeParentName)
                { 
                 point_list[i] = new PointF(point_list[i].X + x_increment, point_list[i].Y + y_increment);
                }
            }
        }
        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            Pen pen = new Pen(PenColor, PenWidth);
            Brush brush = new SolidBrush(BrushColor);
            float xmin, xmax, ymin, ymax;
            // RectangleSource holds the bounds of the physical points, taken before any transform
            // or offset.
            GlobleManager.GetMaxRectangle(point_list,out xmin, out xmax, out ymin, out ymax);
            RectangleSource = new RectangleF(xmin, ymin, xmax-xmin,ymax-ymin );
            // The conversion and offsets below act on this copy, so point_list keeps its physical
            // values.
            List<PointF> new_point_list = new List<PointF>(point_list.Count);
            for (int i = 0; i < point_list.Count; i++)
            {
                new_point_list.Add(point_list[i]);
            }
            if (!GlobleManager.shape_manager.GetCurrentTransformMatrix().IsIdentity)
            {
                GlobleManager.shape_manager.Physics_to_Logic(new_point_list);
            }

            float nx, ny;

            float sign;

            // Index 2 is read, so at least three points are required. sign is +1 when the first
            // point lies left of the third and -1 otherwise, which mirrors the X offsets. With X
            // values 10 and 50 and an offset X of 5, the first point moves to 15; with 50 and 10
            // it moves to 45.
            PointF temp=new_point_list[0];

            sign = temp.X < (new_point_list[2].X) ? 1 : -1;

            for (int i = 0; i < new_point_list.Count; i++)
            {
                if (i < OffsetPoint_list.Count)
                {
                    nx = (new_point_list[i].X) + sign * OffsetPoint_list[i].X;
                    ny = (new_point_list[i].Y) + OffsetPoint_list[i].Y;
                    new_point_list[i] = new PointF(nx, ny);
                }
                else
                {
                    new_point_list[i] = new PointF(new_point_list[i].X, new_point_list[i].Y);
                }
            }
            // With exactly four offsets where the third equals the fourth, both of those points
            // collapse to the midpoint of points 0 and 2: (0,0) and (10,20) give (5,10).
            if (OffsetPoint_list.Count == 4)
            {
                if (OffsetPoint_list[2].X == OffsetPoint_list[3].X && OffsetPoint_list[2].Y == OffsetPoint_list[3].Y)
                {
                    nx = (new_point_list[0].X + new_point_list[2].X) / 2;
                    ny = (new_point_list[0].Y + new_point_list[2].Y) / 2;
                    new_point_list[2] = new PointF(nx, ny);
                    new_point_list[3] = new PointF(nx, ny);
                }
            }    

         
            if (_IsBcurve)
            {
                if (Filled)
                {
                    Graphic.FillPolygon(brush, new_point_list.ToArray());
                }
                else
                {
                    Graphic.DrawCurve(pen, new_point_list.ToArray());
                }
            }
            else
            {
                if (Filled)
                {
                    Graphic.FillPolygon(brush, new_point_list.ToArray());
                    return;
                }
                 Graphic.DrawPolygon(pen, new_point_list.ToArray());
                 return;
            }
               // Only the curve branch reaches this call; the other branch returns before it.
               base.Repaint(Graphic);
        }
    }
}
