/*
 * Draws a straight line shape that a user can select, drag and delete, and that is linked to a
 * pair of well names. Point1 and Point2 hold the line as first drawn, and ControlPoint is where
 * the start has since been moved, so the current line is ControlPoint plus the vector Point2 minus
 * Point1. ChangePhysics_to_Logic turns that into screen-side endpoints and a padded hit box, and
 * hit testing, painting and handle drawing each call it first so they never use stale values.
 * Deleting the line also removes the second well from the first well's row in the well table.
 * Saving folds any drag into the stored endpoints.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Data;
using System.Globalization;


namespace VELVEMEX
{
    [Serializable]
    class ShapeLine : ShapeBase
    {
        /// <summary>
        /// Key prefixes for the serialized endpoints; the shape's order number is appended, so
        /// order 3 gives "Start3" and "End3".
        /// </summary>
        const string entryStart = "Start";
        const string entryEnd = "End" ;
        /// <summary>
        /// Hit tolerance in logic units; it also sets how far the selection handles sit from the
        /// line and the hit box padding.
        /// </summary>
        const int minDis = 10;//辨别是否选择了
        public PointF Point1;       // start point coordinate
        public PointF Point2;       // end point coordinate
        /// <summary>
        /// Logic-space endpoints cached by ChangePhysics_to_Logic; they are only valid right after
        /// that call.
        /// </summary>
        private PointF _tmpP1;
        private PointF _tmpP2;
        /// <summary>
        /// Well names at the two ends; Delete uses them to edit the well table, and an empty well1
        /// makes Delete skip that step.
        /// </summary>
        public string well1 = "";
        public string well2 = "";
        /// <summary>
        /// Table looked up once per instance, when the shape is created; Delete edits its rows in
        /// place.
        /// </summary>
        private DataTable _DataTable = GlobleManager.Data_Manage.GetDataTableByName("井网图");


        public ShapeLine(ContainerBase CB)
        {
            Container = CB;
            ShapeName = "Line";
            Graphic = GlobleManager.shape_manager.canvas.graphics;
            Parent = GlobleManager.shape_manager.canvas.parent;
            CanDrag = true;
        }

        /// <summary>
        /// True when P is inside the padded box and within minDis of the infinite line through the
        /// endpoints. The box limits hits beyond the ends. Example: ends (0,0) and (10,0), P (5,3):
        /// numerator |0·5 − 10·3 + 0 − 0| = 30, length 10, distance 3 &lt; 10, so it is a hit.
        /// </summary>
        public override bool IsEnterShape(PointF P)
        {
            ChangePhysics_to_Logic();
            if(Rectangle.Contains(P))
            {
                // If both endpoints are the same, this length is 0 and the division below gives
                // NaN or infinity, so the test fails and the line cannot be hit.
                double lenTmp = Math.Sqrt(Math.Pow(_tmpP2.X - _tmpP1.X, 2) + Math.Pow(_tmpP2.Y - _tmpP1.Y, 2));
                double DistanceToPoint1ToPoint2 = Math.Abs((_tmpP2.Y - _tmpP1.Y) * P.X - (_tmpP2.X - _tmpP1.X) * P.Y + _tmpP2.X * _tmpP1.Y - _tmpP1.X * _tmpP2.Y); ;
                if (DistanceToPoint1ToPoint2 / lenTmp < minDis)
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
         /// Draws eight 6×6 green handles: above, on and below each end and above and below the
         /// midpoint, offset by minDis vertically. Start handles extend left of the point and end
         /// handles extend right. It returns at once when the line is not selected.
         /// </summary>
         public override void PaintSelectBorder()
         {

             if (!IsSelected) return;
             ChangePhysics_to_Logic();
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

         /// <summary>
         /// Resets ControlPoint to the start, so the drag offset is zero and the line runs exactly
         /// from p1 to p2.
         /// </summary>
         public void SetStartEndPoint(PointF p1, PointF p2)
         {
             Point1.X=p1.X;
             Point1.Y=p1.Y;
             Point2.X = p2.X;
             Point2.Y = p2.Y;
             ControlPoint = new PointF(p1.X, p1.Y);
         }

         /// <summary>
         /// The graphics object is stored first because PaintSelectBorder draws on Graphic, not on
         /// the argument.
         /// </summary>
         public override void Repaint(Graphics NewGraphics)
         {
             Graphic = NewGraphics;
             if (IsVisible)
             {
                 ChangePhysics_to_Logic();
                 Pen PenLine = new Pen(PenColor, PenWidth);
                 Graphic.DrawLine(PenLine, _tmpP1, _tmpP2);
                 PaintSelectBorder();
             }
         }

        /// <summary>
        /// Example: Point1 (0,0), Point2 (30,40), ControlPoint (5,5) give physical ends (5,5) and
        /// (35,45) before mapping. The box is then grown by 2·minDis = 20 on every side.
        /// </summary>
        private void ChangePhysics_to_Logic()
        {
            _tmpP1 = new PointF(ControlPoint.X, ControlPoint.Y);
            _tmpP2 = new PointF(ControlPoint.X + Point2.X - Point1.X, ControlPoint.Y + Point2.Y - Point1.Y);
            GlobleManager.shape_manager.Physics_to_Logic(ref _tmpP1);
            GlobleManager.shape_manager.Physics_to_Logic(ref _tmpP2);
            float Xmin = (_tmpP1.X > _tmpP2.X) ? _tmpP2.X : _tmpP1.X;
            float Xmax = (_tmpP1.X > _tmpP2.X) ? _tmpP1.X : _tmpP2.X;
            float Ymin = (_tmpP1.Y > _tmpP2.Y) ? _tmpP2.Y : _tmpP1.Y;
            float Ymax = (_tmpP1.Y > _tmpP2.Y) ? _tmpP1.Y : _tmpP2.Y;
            Rectangle = new RectangleF(Xmin-minDis*2,Ymin-minDis*2,Xmax-Xmin+minDis*4,Ymax-Ymin+minDis*4);
        }

        public override void SaveShapeToTable()
        {
            base.SaveShapeToTable();
        }

        /// <summary>
        /// Finds the first row whose JH is well1. If its LTJH equals well2 exactly, it clears LTJH,
        /// LXYS and LXKD. Otherwise it removes every entry equal to well2 from the comma list in
        /// LTJH. It stops after that row.
        /// </summary>
        public override void Delete()
        {
            base.Delete();
            if (well1 == "")
                return;
            string temp = "";
            foreach (DataRow row in _DataTable.Rows)
            {
                row.BeginEdit();
                if (row["JH"].ToString() == well1)
                {
                    if (row["LTJH"].ToString() == well2)//唯一一个
                    {
                        row["LTJH"] = "";
                        row["LXYS"] = "";
                        row["LXKD"] = "";
                    }
                    else
                    {
                        // Example: "A,B,C" without "B" builds "A," then "A,C". Without "C" it
                        // builds "A,B,", and the TrimEnd below gives "A,B".
                        String[] aryTemp = row["LTJH"].ToString().Split(',');
                        for (int k = 0; k < aryTemp.Length; k++)
                        {
                            if (aryTemp[k] != well2)
                            {
                                if (k != aryTemp.Length - 1)
                                    temp = temp + aryTemp[k] + ",";
                                else
                                    temp += aryTemp[k];
                            }
                        }
                        temp = temp.TrimEnd(',');
                        row["LTJH"] = temp;
                    }
                    row.EndEdit();
                    return;
                }

            }
        }

        /// <summary>
        /// The stored start is ControlPoint and the stored end is shifted by the same drag, so the
        /// saved line already includes any move.
        /// </summary>
        public override void SaveToStream(SerializationInfo info, int orderNumber)
        {
            _tmpP2 = new PointF(ControlPoint.X + Point2.X - Point1.X, ControlPoint.Y + Point2.Y - Point1.Y);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryStart, orderNumber), ControlPoint);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryEnd, orderNumber), _tmpP2);
            base.SaveToStream(info, orderNumber);
        }




        /// <summary>
        /// Load sets ControlPoint equal to Point1, which gives the reloaded line a zero drag
        /// offset, matching how SaveToStream wrote it.
        /// </summary>
        public override void LoadFromStream(SerializationInfo info, int orderNumber)
        {
            Point1 = (PointF)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryStart, orderNumber), typeof(PointF));
            ControlPoint = new PointF(Point1.X, Point1.Y);
            Point2 = (PointF)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryEnd, orderNumber), typeof(PointF));
            base.LoadFromStream(info, orderNumber);
        }
    }
}
