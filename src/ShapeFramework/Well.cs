/*
 * Defines a well symbol drawn as a filled circle, 10 by 10 by default, at its first point. When JB
 * contains the checked text, a diagonal line with a short corner mark at its lower-left end is
 * added. Each well owns one Remark child, created at the well's point and registered as a child.
 * Clone and Copy duplicate the JB text and a cloned Remark.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Utilities.Geometry;
using Utilities.Transform;
using Utilities.Drawing;
using Point = Utilities.Geometry.Point;

namespace VELVEMEX.ShapeFramework
{
    [Serializable]
    public class Well : RectangleBase
    {
        #region 井的参数界面的属性
     
        [System.ComponentModel.CategoryAttribute("Well"),
            System.ComponentModel.DisplayNameAttribute("井别")]
        public string JB
        {
            get { return jb; }
            set { jb = value; }
        }

        
        #endregion

        /// <summary>
        /// Empty by default, so the diagonal mark appears only after JB is set.
        /// </summary>
        private string jb = "";
        Remark remark = null;

        #region 图形标注，属性
        [System.ComponentModel.CategoryAttribute("Well"),
            System.ComponentModel.DisplayNameAttribute("图形标注")]
        public Remark Remark
        {
            get { return remark; }
            set { remark = value; }
        }
        #endregion

        #region 构造函数

        public Well()
        {
        }

        /// <summary>
        /// The well cannot be dragged. Its Remark gets a copy of the point, so moving one does not
        /// move the other's point object.
        /// </summary>
        public Well(ShapeLayer shape_layer, Point point, string name)
            : base(shape_layer, point, name)
        {
            this.Width = 10;
            this.Height = 10;
            this.CanDrag = false;

            this.remark = new Remark(shape_layer, point.Clone(), name);
            this.remark.Parent = this;

            this.childrens = new List<Shape>();
            this.childrens.Add(remark);
        }
        #endregion
        
        public override void Draw(Graphics graphics, TransformMatrix matrix)
        {
            // Draws nothing while hidden or while the well has no points.
            if (this.visible && this.Count > 0)
            {
               BeforeDraw(graphics, matrix);

                // The first point is cloned before conversion so the stored physical point is not
                // changed.
                Point location = this[0].Clone();
                matrix.Physics_to_Logic(location);
                if (this.JB.Contains("水井"))
                {
                    this.border_rectangle = Utilities.Geometry.Rectangle.FromCentralPoint(location, this.Width / 2, this.Height / 2);
                    graphics.FillEllipse(this.Brush.ToBrush(), this.border_rectangle.ToRectangleF());

                    
                    Utilities.Drawing.Pen pen = new Utilities.Drawing.Pen(this.Brush.Color, 1);
                    System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                    // Example with Width and Height 10: zoom gives a half-extent of 6, so the
                    // diagonal runs from (x+6, y-6) to (x-6, y+6). The two short strokes then go
                    // from (x-6, y+3) down to (x-6, y+6) and across to (x-3, y+6).
                    float zoom = 1.2f;
                    Point p1 = new Point(location.X + Width * zoom / 2, location.Y - Height * zoom / 2);
                    Point p2 = new Point(location.X - Width * zoom / 2, location.Y + Height * zoom / 2);
                    path.AddLine(p1.ToPoint(), p2.ToPoint());
                    
                    Point p3 = new Point(location.X - Width * zoom / 2, location.Y + Height * zoom / 4);
                    Point p4 = new Point(location.X - Width * zoom / 2, location.Y + Height * zoom / 2);
                    path.AddLine(p4.ToPoint(), p3.ToPoint());
                    path.AddLine(p3.ToPoint(), p4.ToPoint());

                    Point p5 = new Point(location.X - Width * zoom / 2, location.Y + Height * zoom / 2);
                    Point p6 = new Point(location.X - Width * zoom / 4, location.Y + Height * zoom / 2);
                    path.AddLine(p5.ToPoint(), p6.ToPoint());

                    graphics.DrawPath(pen.ToPen(), path);
                    
                }
                else
                {
                this.border_rectangle = Utilities.Geometry.Rectangle.FromCentralPoint(location, this.Width / 2, this.Height / 2);
                graphics.FillEllipse(this.Brush.ToBrush(), this.border_rectangle.ToRectangleF());
                }
                // After filling, the rectangle is rebuilt around the physical point with its size
                // scaled by matrix.resolution; for example, Width 10 and resolution 2 give
                // half-extents of 10. This leaves a physical-unit rectangle for the base drawing
                // and for later use.
                this.border_rectangle = Utilities.Geometry.Rectangle.FromCentralPoint(this[0], this.Width * matrix.resolution / 2, this.Height * matrix.resolution / 2);

                base.Draw(graphics, matrix);

                AfterDraw(graphics, matrix);
            }
        }
        

        #region 序列化，拷贝

        /// <summary>
        /// If the bytes do not deserialize to a Well, or deserialization throws, the base
        /// implementation is tried instead. A successful read that is not a Well returns null.
        /// </summary>
        public override Shape Deserialize(byte[] pBytes)
        {
            try
            {
                Well well = Utilities.Serialize.SerializeHelper.BinaryDeserialize(pBytes) as Well;
                return well;
            }
            catch (Exception)
            {
                return base.Deserialize(pBytes);
            }
        }

        public override Shape Clone()
        {
            Well well = new Well();
            well.Copy(this);
            return well;
        }

        /// <summary>
        /// The other shape's Remark is cloned rather than shared, so the two wells can change their
        /// remarks independently.
        /// </summary>
        public override void Copy(Shape other)
        {
            Well well = other as Well;
            base.Copy(well);
            this.JB = well.jb;
            this.Remark = well.remark.Clone() as Remark;
        }
        #endregion

        public override string ToString()
        {
            return "Well";
        }
    }
}
