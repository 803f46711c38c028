/*
 * Records a freehand stroke as a chain of line segments in physical coordinates: each mouse move
 * ends the current segment at the cursor and starts a new zero-length one there. A flat array of
 * logical vertices is rebuilt from the segments, holding the first start point and every segment
 * end; it supplies the bounds, the hit test and the fill outline. While the stroke is open, a
 * dashed box appears around its start whenever the current end comes back inside it. Releasing the
 * mouse inside that box closes the shape, and a double click on a closed shape picks a fill
 * colour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// Both ends are in physical coordinates; a new segment starts with pt1 equal to pt2.
    /// </summary>
    struct Line
    {
        public PointF pt1;
        public PointF pt2;
    };

    [Serializable]
    class ShapeFreeCurve : ShapeBase
    {
        List<Line> lineSeg_list = new List<Line>();
        private Rectangle rect = new Rectangle();
        private const int minDis = 15;
        /// <summary>
        /// Logical vertices, one more than the number of segments; null until the first
        /// UpdateLineSeg.
        /// </summary>
        private PointF[] curve_pt_arry;
        private bool Filled;
        /// <summary>
        /// Excluded from serialization, so a deserialized shape has no brush and draws its outline
        /// even when Filled is set.
        /// </summary>
        [NonSerialized]
        private SolidBrush fillBrush;
        private bool isClose = false;

        public ShapeFreeCurve()
        {
            ShapeName = "FreeCurve";
            Graphic = GlobleManager.shape_manager.canvas.graphics;
            this.CanDrag = true;
        }

        public void AddLineSeg(PointF new_point)
        {
            // rect is set only once, on the first call after a segment exists; later code uses
            // just its 14×14 size as the closing box.
            if (rect.IsEmpty && lineSeg_list.Count != 0)
                rect = new Rectangle((int)lineSeg_list[0].pt1.X - 7, (int)lineSeg_list[0].pt1.Y - 7, 14, 14);
            GlobleManager.shape_manager.Logic_to_Physics(ref new_point);
            Line new_seg = new Line();
            new_seg.pt1 = new_point;
            new_seg.pt2 = new_point;
            lineSeg_list.Add(new_seg);
        }
        public void UpdateLineSeg(PointF MoveTo_point)
        {
            GlobleManager.shape_manager.Logic_to_Physics(ref MoveTo_point);
            // Needs at least one segment. The last segment's end follows the cursor, and the
            // vertex array and bounds are then rebuilt.
            int n = lineSeg_list.Count;
            Line tmp = lineSeg_list[n - 1];
            tmp.pt2 = MoveTo_point;
            lineSeg_list[n - 1] = tmp;

            SetCurvePoints();
        }

        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            // The closing box is drawn only while the stroke is open. The vertex array is
            // refreshed after drawing, so a fill uses the array from before this repaint.
            if (!isClose)
                DrawSmallRect();
            DrawCurve();
            if (curve_pt_arry != null)
                SetCurvePoints();
            base.Repaint(Graphic);
        }

        private Rectangle tmpRect;

        private void DrawSmallRect()
        {
            // The box is centred on the start point on screen; width and height stay those of rect.
            ConvertPhysics_to_Logic(lineSeg_list[0].pt1, lineSeg_list[lineSeg_list.Count - 1].pt2);
            tmpRect = new Rectangle((int)tmpPt1.X - rect.Width / 2, (int)tmpPt1.Y - rect.Height / 2,
                rect.Width, rect.Height);
            // The box is drawn only while the stroke's current end lies inside it.
            if (tmpRect.Contains(Point.Round(tmpPt2)))
            {
                Pen p = new Pen(Color.Black);
                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                Graphic.DrawRectangle(p, tmpRect);
            }
        }

        private void DrawCurve()
        {
            Pen p = new Pen(PenColor, PenWidth);
            if (isClose)
            {
                // A closed stroke gets an extra line from its last end back to its first start.
                Line endLine = lineSeg_list[lineSeg_list.Count - 1];
                ConvertPhysics_to_Logic(lineSeg_list[0].pt1, endLine.pt2);
                Graphic.DrawLine(p, tmpPt1, tmpPt2);
            }
            // With a fill brush, the polygon through the vertex array replaces the segment
            // outlines.
            if (Filled && fillBrush != null)
            {
                Graphic.FillPolygon(fillBrush, curve_pt_arry);
            }
            else
            {
                foreach (Line line_seg in lineSeg_list)
                {
                    ConvertPhysics_to_Logic(line_seg.pt1, line_seg.pt2);
                    Graphic.DrawLine(p, tmpPt1, tmpPt2);
                }
            }
        }
        /// <summary>
        /// Scratch outputs of ConvertPhysics_to_Logic; callers read them right after the call,
        /// because the next call overwrites them.
        /// </summary>
        private PointF tmpPt1;
        private PointF tmpPt2;
        private void ConvertPhysics_to_Logic(PointF pt1, PointF pt2)
        {
            tmpPt1 = pt1;
            tmpPt2 = pt2;
            GlobleManager.shape_manager.Physics_to_Logic(ref tmpPt1);
            GlobleManager.shape_manager.Physics_to_Logic(ref tmpPt2);
        }
        /// <summary>
        /// This overload sets only tmpPt1.
        /// </summary>
        private void ConvertPhysics_to_Logic(Point pt)
        {
            tmpPt1 = pt;
            GlobleManager.shape_manager.Physics_to_Logic(ref tmpPt1);
        }

        public override bool IsEnterShape(PointF P)
        {
            RectangleF hitBounds = Rectangle;
            hitBounds.Inflate(minDis, minDis);
            if (!hitBounds.Contains(P)) return false;

            // Only the vertices are tested, after the same bounds check widened by minDis.
            foreach (PointF pf in curve_pt_arry)
            {
                double Distan = Math.Sqrt(Math.Pow(P.X - pf.X, 2) + Math.Pow(P.Y - pf.Y, 2));
                if (Distan < minDis)
                    return true;
            }
            return false;
        }

        private void SetCurvePoints()
        {
            // n is one more than the segment count: 3 segments give the first start plus 3 ends, 4
            // points.
            int n = lineSeg_list.Count + 1;
            curve_pt_arry = new PointF[n];
            curve_pt_arry[0] = lineSeg_list[0].pt1;
            int i = 1;
            foreach (Line line_seg in lineSeg_list)
            {
                curve_pt_arry[i] = line_seg.pt2;
                i++;
            }
            // The array goes through the array overload of Physics_to_Logic before the bounds are
            // taken from it.
            GlobleManager.shape_manager.Physics_to_Logic(curve_pt_arry);
            SetCurveRect();//设置图形矩形
        }

        private void SetCurveRect()
        {
            List<float> xArray = new List<float>();
            List<float> yArray = new List<float>();
            foreach (PointF pf in curve_pt_arry)
            {
                xArray.Add(pf.X);
                yArray.Add(pf.Y);
            }
            // After sorting, the minimum is at index 0 and the maximum at n − 1; x values 5, 2, 9
            // give a left edge of 2 and a width of 7. Rectangle and RectangleSource receive the
            // same box.
            xArray.Sort();
            yArray.Sort();
            int n = xArray.Count;
            Rectangle =
            RectangleSource =
            new RectangleF(xArray[0], yArray[0],
                xArray[n - 1] - xArray[0], yArray[n - 1] - yArray[0]);
            //获取X/Y的最大最小值
        }

        public void End_FreeCurve(Point pt)
        {
            // tmpRect is the logical box from the last DrawSmallRect; if none was computed it is
            // empty, and nothing closes.
            if (tmpRect.Contains(pt))
                this.isClose = true;
        }

        public override void TranslateControlPoint(float x_increment, float y_increment)
        {
            // Both ends of each segment move; the vertex array catches up at the next Repaint.
            for (int i = 0; i < lineSeg_list.Count; i++)
            {
                Line temp;
                temp.pt1 = new PointF(lineSeg_list[i].pt1.X + x_increment, lineSeg_list[i].pt1.Y + y_increment);
                temp.pt2 = new PointF(lineSeg_list[i].pt2.X + x_increment, lineSeg_list[i].pt2.Y + y_increment);
                lineSeg_list[i] = temp;
            }
        }

        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.ColorDialog Dlg = new System.Windows.Forms.ColorDialog();
            // Only closed strokes respond. Filled is set even if the dialog is cancelled, in which
            // case any brush chosen earlier is kept.
            if (this.isClose)
            {
                if (Dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.fillBrush = new SolidBrush(Dlg.Color);
                }
                this.Filled = true;
            }
        }
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            PointF current_point = new PointF(e.X, e.Y);

            // The current segment is ended at the cursor before a new one starts at the same
            // point, so the chain stays connected and always ends in a zero-length segment.
            UpdateLineSeg(current_point);
            AddLineSeg(current_point);
            //invalidate method invalidate a Control by pointing out
            //witch regions need to repaint ,but here the whole control
            //need to repaint.
            GlobleManager.shape_manager.canvas.parent.Invalidate();
        }
        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);
            // The release point decides whether the stroke closes.
            End_FreeCurve(new Point(e.X, e.Y));
            this.Invalidate();
        }
    }
}
