/*
 * Draws a straight segment from a control point and two offsets, with the same distance hit test
 * and eight-handle selection marks as the line shape. Only the control point is mapped to logic
 * coordinates. The first offset is added to it to get the start, and the second offset is added to
 * the start to get the end, so the offsets are not scaled by the transform. GetTwoNewPoints
 * computes those ends in the constructor and on each repaint, and the hit test and handles use
 * whatever it last computed.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;


namespace VELVEMEX
{
    [Serializable]
    class ShapeVector : ShapeBase
    {
        const int minDis = 10;//辨别是否选择了
 
        private PointF _Offset2;
        private PointF LogicControlPoint;
        private PointF _tmpP1;
        private PointF _tmpP2;

        /// <summary>
        /// P0 is the control point in physical coordinates, P1 is the offset from it to the start,
        /// and P2 is the offset from the start to the end.
        /// </summary>
        public ShapeVector(PointF P0, PointF P1, PointF P2)
        {
            ControlPoint = new PointF(P0.X, P0.Y);
            Offset = new PointF(P1.X, P1.Y);
            Offset2 = new PointF(P2.X, P2.Y); 
            GetTwoNewPoints();
        }

        public PointF Offset2
        {
            get { return _Offset2; }
            set { _Offset2 = value; }
        }

        /// <summary>
        /// Uses the ends from the latest GetTwoNewPoints call and does not recompute them. The
        /// padding here is minDis, while the line shape uses twice that. A zero-length vector gives
        /// NaN or infinity in the division, so it is never hit.
        /// </summary>
        public override bool IsEnterShape(PointF P)
        {
            
            // The box is padded by minDis on every edge, so any point within the tolerance
            // of the line lies inside this box.
            float Xmin =(_tmpP1.X > _tmpP2.X)?_tmpP2.X:_tmpP1.X; ;
            float Xmax =(_tmpP1.X > _tmpP2.X)? _tmpP1.X:_tmpP2.X;
            float Ymin = (_tmpP1.Y > _tmpP2.Y) ? _tmpP2.Y : _tmpP1.Y;
            float Ymax = (_tmpP1.Y > _tmpP2.Y) ? _tmpP1.Y : _tmpP2.Y;
            Rectangle = new RectangleF(Xmin - minDis, Ymin - minDis, Xmax - Xmin + 2 * minDis, Ymax - Ymin + 2 * minDis);
            if (Rectangle.Contains(P))
            {
                double lenTmp = Math.Sqrt(Math.Pow(_tmpP2.X - _tmpP1.X, 2) + Math.Pow(_tmpP2.Y - _tmpP1.Y, 2));
                double DistanceToPoint1ToPoint2 = Math.Abs((_tmpP2.Y - _tmpP1.Y) * P.X - (_tmpP2.X - _tmpP1.X) * P.Y + _tmpP2.X * _tmpP1.Y - _tmpP1.X * _tmpP2.Y);
                if (DistanceToPoint1ToPoint2/lenTmp < minDis)
                {
                        return true;
                }
                else
                {
                    return false;
                }
            }
            else 
                return false;
        }

         /// <summary>
         /// Draws on Graphic as stored by Repaint, with the handle layout explained for the line
         /// shape.
         /// </summary>
         public override void PaintSelectBorder()
         {

             if (!IsSelected) return;
             SolidBrush br = new SolidBrush(Color.Green);
             PointF P1 = new PointF(_tmpP1.X, _tmpP1.Y - minDis);//1
             RectangleF rect1 = new RectangleF(P1.X - 6, P1.Y - 6, 6, 6);
             Graphic.FillRectangle(br, rect1);
             PointF PTmp = new PointF((_tmpP1.X + _tmpP2.X) / 2, (_tmpP1.Y + _tmpP2.Y) / 2 - minDis);//2
             RectangleF rectTmp = new RectangleF(PTmp.X - 3, PTmp.Y - 6, 6, 6);
             Graphic.FillRectangle(br, rectTmp);
             PointF P2 = new PointF(_tmpP2.X, _tmpP2.Y - minDis);//3
             RectangleF rect2 = new RectangleF(P2.X, P2.Y - 6, 6, 6);
             Graphic.FillRectangle(br, rect2);
             PointF P1_1 = new PointF(_tmpP1.X, _tmpP1.Y);//4
             RectangleF rect1_1 = new RectangleF(P1_1.X - 6, P1_1.Y - 3, 6, 6);
             Graphic.FillRectangle(br, rect1_1);
             PointF P2_1 = new PointF(_tmpP2.X, _tmpP2.Y);//5
             RectangleF rect2_1 = new RectangleF(P2_1.X, P2_1.Y - 3, 6, 6);
             Graphic.FillRectangle(br, rect2_1);
             PointF P1_2 = new PointF(_tmpP1.X, _tmpP1.Y + minDis);//6
             RectangleF rect1_2 = new RectangleF(P1_2.X - 6, P1_2.Y, 6, 6);
             Graphic.FillRectangle(br, rect1_2);
             PointF PTmp1_2 = new PointF((_tmpP1.X + _tmpP2.X) / 2, (_tmpP1.Y + _tmpP2.Y) / 2 + minDis);//7
             RectangleF rectTmp1_2 = new RectangleF(PTmp1_2.X - 3, PTmp1_2.Y, 6, 6);
             Graphic.FillRectangle(br, rectTmp1_2);
             PointF P2_2 = new PointF(_tmpP2.X, _tmpP2.Y + minDis);//8
             RectangleF rect2_2 = new RectangleF(P2_2.X, P2_2.Y, 6, 6);
             Graphic.FillRectangle(br, rect2_2);
         }

         public override void Repaint(Graphics NewGraphics)
         {
             Graphic = NewGraphics;
             GetTwoNewPoints();
             Pen PenBaseLine = new Pen(PenColor, PenWidth);
             //画基线
             Graphic.DrawLine(PenBaseLine, _tmpP1, _tmpP2);
             PaintSelectBorder();
         }
         /// <summary>
         /// Example: a control point mapping to (100,100), Offset (5,0) and Offset2 (20,10) give a
         /// start of (105,100) and an end of (125,110).
         /// </summary>
         private void GetTwoNewPoints()
         {
             LogicControlPoint = new PointF(ControlPoint.X, ControlPoint.Y);
             GlobleManager.shape_manager.Physics_to_Logic(ref LogicControlPoint);//DevMain 物理坐标系-->逻辑坐标系
             _tmpP1 = new PointF(LogicControlPoint.X + Offset.X, LogicControlPoint.Y + Offset.Y);
             _tmpP2 = new PointF(_tmpP1.X + Offset2.X, _tmpP1.Y + Offset2.Y);
         }
    }
}
