/*
 * Stores a list of vertices in physical coordinates and draws them as a line, an open or closed
 * polyline, a smooth curve or a filled polygon. Each repaint, bounding box build and hit test
 * copies the vertices and maps the copy to logic coordinates. Because PointF is a value type, the
 * stored list is never changed. Vertices are added one at a time, and SetLastPoint lets the last
 * one follow the pointer while the shape is drawn. Hit testing works on the segments with a
 * 10-unit tolerance, and IsSelectedShape stores the result as the selection state.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace VELVEMEX
{
    [Serializable]
    class ShapePolygon : ShapeBase
    {
        /// <summary>
        /// Vertices in physical coordinates, in drawing order.
        /// </summary>
        List<PointF> point_list = new List<PointF>();
        List<PointF> OffsetPoint_list = new List<PointF>();

        private bool is_closed = false;   // if ture,draw a close polygon else a open polygon
        public bool IsClosed
        {
            get { return is_closed; }
            set { is_closed = value; }
        }

        private bool _IsBcurve = false;
        public bool IsBcurve 
        {
            get { return _IsBcurve; }
            set { _IsBcurve = value; }
        }

        public ShapePolygon(ContainerBase CB)
        {
            Container = CB;
        }
        public void AddPoint(PointF point)
        {
            point_list.Add(point);
        }
        public void AddPoint(PointF[] points)
        {
            for (int i = 0; i < points.Length;i++ )
                point_list.Add(points[i]);
        }

        public void AddOffsetPoints(PointF[] points)
        {
            for (int i = 0; i < points.Length; i++)
                OffsetPoint_list.Add(points[i]);
        }

        /// <summary>
        /// With 0 or 1 points it appends; otherwise it replaces the last point. Example: [A] with B
        /// gives [A,B], and then with C gives [A,C].
        /// </summary>
        public void SetLastPoint(PointF point)
        {
            if (point_list.Count > 1)
                point_list[point_list.Count - 1] = new PointF(point.X,point.Y);
            else
                AddPoint(point);
        }

        public int GetPointCount()
        {
            return point_list.Count;
        }

        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            float Xmin, Xmax, Ymin, Ymax;
            
            Pen trush = new Pen(PenColor, PenWidth);
            trush.DashStyle = LineType;
            Brush fillBrush = new SolidBrush(BrushColor);
            // RectangleSource is built from the unmapped physical points, unlike Rectangle in
            // GenerateSelectBorderRectangle.
            GlobleManager.GetMaxRectangle(point_list, out Xmin, out Xmax, out Ymin, out Ymax);
            RectangleSource = new RectangleF(Xmin, Ymin, Xmax - Xmin, Ymax - Ymin);    

            List<PointF> tmpPoints = new List<PointF>(point_list.Count);
            for (int i = 0; i < point_list.Count; i++)
            {
                tmpPoints.Add(point_list[i]);
            }
            // The mapping is skipped when the current transform is the identity, because the copy
            // is already correct then.
            if (!GlobleManager.shape_manager.GetCurrentTransformMatrix().IsIdentity)
            {
                GlobleManager.shape_manager.Physics_to_Logic(tmpPoints);
            }

            // Exactly two points always draw one plain segment and return, so no vertex handles
            // are shown and the base class does not paint.
            if (tmpPoints.Count == 2)
            {
                Graphic.DrawLine(trush, tmpPoints[0], tmpPoints[1]);
                return;
            }
            
            // In curve mode with fill on, the polygon is filled and outlined with straight edges.
            // Without fill it is drawn as a smooth curve through the points.
            if (tmpPoints.Count > 2 && _IsBcurve)
            {
               
                if (Filled)
                {
                    Graphic.FillPolygon(fillBrush, tmpPoints.ToArray());
                    Graphic.DrawPolygon(trush, tmpPoints.ToArray());
                }
                else
                    Graphic.DrawCurve(trush, tmpPoints.ToArray());
            }
            else
            {
                // Each point joins the next one. The last point joins back to the first only when
                // the polygon is closed. A single point draws nothing.
                for (int i = 0; i < tmpPoints.Count; i++)
                {
                    PointF P0 = tmpPoints[i];
                    if (i != tmpPoints.Count - 1)
                    {
                        PointF P1 = tmpPoints[i + 1];
                        Graphic.DrawLine(trush, (float)P0.X, (float)P0.Y, (float)P1.X, (float)P1.Y);
                    }
                    else if (is_closed)
                    {
                        Graphic.DrawLine(trush, (float)tmpPoints[0].X, (float)tmpPoints[0].Y, (float)P0.X, (float)P0.Y);
                    }
                }
            }

            if(IsSelected)
                DrawPoints(tmpPoints, false);
            base.Repaint(Graphic);
        }

        /// <summary>
        /// Rebuilds the selection rectangle from the logic-space points only when the shape can be
        /// dragged; otherwise Rectangle keeps its previous value.
        /// </summary>
        public override void GenerateSelectBorderRectangle()
        {
            List<PointF> tmpPoints = new List<PointF>(point_list.Count);
            for (int i = 0; i < point_list.Count; i++)
            {
                tmpPoints.Add(point_list[i]);
            }
            if (!GlobleManager.shape_manager.GetCurrentTransformMatrix().IsIdentity)
            {
                GlobleManager.shape_manager.Physics_to_Logic(tmpPoints);
            }
            if (CanDrag)
            {
                float Xmin, Xmax, Ymin, Ymax;
                GlobleManager.GetMaxRectangle(tmpPoints, out Xmin, out Xmax, out Ymin, out Ymax);
                Rectangle = new RectangleF(Xmin, Ymin, Xmax - Xmin, Ymax - Ymin);
            }        
        }


        public override bool IsEnterShape(PointF P)
        {
            List<PointF> tmpPoints = new List<PointF>(point_list.Count);
            for (int i = 0; i < point_list.Count; i++)
            {
                tmpPoints.Add(point_list[i]);
            }
            // Unlike the paint path, this maps the points even when the transform is the identity.
            GlobleManager.shape_manager.Physics_to_Logic(tmpPoints);
            return GlobleManager.IsSelectedLines(P, tmpPoints, 10);  
        }


        /// <summary>
        /// Updates IsSelected as a side effect, so a miss also clears the selection.
        /// </summary>
        public override bool IsSelectedShape(PointF P)
        {
            IsSelected = IsEnterShape(P);
            return IsSelected;
        }
        
    }


}
