/*
 * Draws a text label tied to an anchor point held in physical coordinates and shown at an offset
 * measured in logic coordinates. Repaint converts the anchor and adds OffsetPointF, then shifts
 * the text according to StringFormat. It records the text box in Rectangle and may draw a line
 * from the anchor to the offset point. Mouse-down turns that line on, dragging adds the mouse
 * movement since the last mouse-down to the offset, and mouse-up turns the line off again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
namespace VELVEMEX
{
    /// <summary>
    /// 图形标注
    /// </summary>
    [Description("图形标注")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    public class ShapeRemarks:ShapeBase 
    {
        /// <summary>
        /// 标注的文本
        /// </summary>
        [DisplayName("提示文本"), Category("ShapeRemarks")]
        public string RemarksText
        {
            get
            {
                return _RemarksText;
            }
            set
            {
                _RemarksText = value;
            }
        }
        private string _RemarksText = "";
        /// <summary>
        /// 标注的字体
        /// </summary>
        [DisplayName("宋体"), Category("ShapeRemarks")]
        public Font RemarksFont
        {
            get
            {
                return _RemarksFont;
            }
            set
            {
                _RemarksFont = value;
            }
        }
        private Font _RemarksFont = new Font("宋体", 10);

        /// <summary>
        /// 标注文本区域
        /// </summary>
        [DisplayName("文本区域"), Category("ShapeRemarks")]
        public RectangleF Rect
        {
            get { return _Rect; }
            set { _Rect = value; }
        }
        private RectangleF _Rect;

        public int StringFormat
        {
            get { return _StringFormat; }
            set { _StringFormat = value; }
        }
        /// <summary>
        /// Selects the text position around the anchor on a 3×3 grid numbered 1 to 9, with rows
        /// running top to bottom and columns left to right. The default 8 centres the text
        /// horizontally with its top at the anchor. Values outside 1–9 behave like 9.
        /// </summary>
        private int _StringFormat = 8;

        /// <summary>
        /// 控制点坐标
        /// </summary>
        public PointF ControlPointF 
        {
            get { return _ControlPointF; }
            set { _ControlPointF = value; }
        }
        private PointF _ControlPointF;
        /// <summary>
        /// 标注文本相对控制点的偏移量 
        /// </summary>
        public PointF OffsetPointF
        {
            get { return _OffsetPointF; }
            set { _OffsetPointF = value; }
        }

        /// <summary>
        /// Logic-coordinate offset of the label from the anchor; dragging accumulates into it.
        /// </summary>
        private PointF _OffsetPointF = new PointF(0, 0);

        public bool IsShowLinkLine
        {
            get { return _IsShowLinkLine; }
            set { _IsShowLinkLine = value; }
        }
        /// <summary>
        /// Set by mouse-down and cleared by mouse-up, so the link line shows only while the mouse
        /// is pressed.
        /// </summary>
        private bool _IsShowLinkLine = true;

      
        /// <summary>
        /// 标注颜色
        /// </summary>
        [DisplayName("连线"), Category("ShapeRemarks")]
        public Color LinkLinePenColor
        {
            get
            {
                return _LinkLinePenColor;
            }
            set
            {
                _LinkLinePenColor = value;
            }
        }
        private Color _LinkLinePenColor = Color.SlateGray;

        

        /// <summary>
        /// 构造函数，传入图形容器，绘图GDI+对象，控制点
        /// </summary>
        public ShapeRemarks(ContainerBase CB, Graphics g, PointF P, string text)
        {
            this.Container = CB;
            this.ControlPointF = new PointF(P.X, P.Y);
            this._RemarksText = "";
            // Semicolons become line breaks, so "a;b" is drawn as two lines.
            if (text.Contains(";"))
            {
                this._RemarksText = text.Replace(";","\r\n");
            }
            else
            {
                this._RemarksText = text;
            }

        }
        public ShapeRemarks(ContainerBase CB,PointF P, string text)
        {
            this.Container = CB;
            this.ControlPointF = new PointF(P.X, P.Y);
            this._RemarksText = "";
            if (text.Contains(";"))
            {
                this._RemarksText = text.Replace(";", "\r\n");
            }
            else
            {
                this._RemarksText = text;
            }

        }
        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;

            // Graphic is stored before this check, so OnMouseMove can measure text even for a
            // hidden label.
            if (!this.IsVisible)
                return;
            PointF logicPoint = new PointF(this._ControlPointF.X, _ControlPointF.Y);
            GlobleManager.shape_manager.Physics_to_Logic(ref logicPoint);//物理坐标系转换成逻辑坐标系
            float test_width, test_height, string_x, string_y;
            PointF setPoint, destPoint;

            SizeF size = Graphic.MeasureString(this._RemarksText, this._RemarksFont);
            test_width = size.Width;
            test_height = Graphic.MeasureString(this._RemarksText, this._RemarksFont).Height;
            string_x = 0;
            string_y = 0;

            // Rows 1–3 put the text above the anchor, 4–6 centre it vertically, and 7–9 put its
            // top at the anchor.
            switch (this.StringFormat)
            {
                case 1:
                case 2:
                case 3:
                    string_y = -test_height;
                    break;
                case 4:
                case 5:
                case 6:
                    string_y = -test_height / 2;
                    break;
                case 7:
                case 8:
                case 9:
                    string_y = 0;
                    break;
            }
            // Columns 1, 4 and 7 end the text at the anchor, 2, 5 and 8 centre it, and 3, 6 and 9
            // start it there. Example: a 40×12 text with format 5 gets the shift (-20,-6).
            switch (this.StringFormat)
            {
                case 1:
                case 4:
                case 7:
                    string_x = -1 * test_width;
                    break;
                case 2:
                case 5:
                case 8:
                    string_x = -1 * test_width / 2;
                    break;
                case 3:
                case 6:
                case 9:
                    string_x = 0;
                    break;
            }

            // With the anchor at (100,50), an offset of (10,0) and that example, the text box
            // starts at (90,44).
            setPoint = new PointF(logicPoint.X + this._OffsetPointF.X + string_x, logicPoint.Y + this._OffsetPointF.Y + string_y);
            this.Rectangle = new RectangleF(setPoint.X, setPoint.Y, test_width, test_height);

            // The line is drawn only for a non-zero offset. It runs from the anchor to the offset
            // point before the StringFormat shift.
            if (Math.Abs(this._OffsetPointF.X) + Math.Abs(this._OffsetPointF.Y) > 0 && this._IsShowLinkLine == true)
            {
                destPoint = new PointF(logicPoint.X + this._OffsetPointF.X, logicPoint.Y + this._OffsetPointF.Y);
                Graphic.DrawLine(new Pen(this.PenColor), logicPoint, destPoint);//link line
            }

            Graphic.DrawString(this._RemarksText, this._RemarksFont, new SolidBrush(this.FontColor), setPoint); //显示字符串

            base.Repaint(Graphic);
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Acts only while the manager reports the mouse down; the offset grows by the movement
            // since Last_Mousedown_Point, in logic units.
            if (GlobleManager.shape_manager != null && GlobleManager.shape_manager.cur_mouse_down == true)
            {
                PointF logicPoint, lastPoint;
                float x_increment, y_increment; //按下点位移量

                PointF p = ControlPointF;
                logicPoint = new PointF(p.X, ControlPointF.Y);
                GlobleManager.shape_manager.Physics_to_Logic(ref logicPoint);//物理坐标系转换成逻辑坐标系

                lastPoint = GlobleManager.shape_manager.Last_Mousedown_Point;
                x_increment = e.X - lastPoint.X;
                y_increment = e.Y - lastPoint.Y;

                this._OffsetPointF = new PointF(this._OffsetPointF.X +
                    x_increment, this._OffsetPointF.Y + y_increment);


                // Graphic is the one stored by the last Repaint, which must have run first.
                // RectangleSource is centred horizontally on the offset point and raised by a
                // quarter of the text height.
                SizeF size = Graphic.MeasureString(this._RemarksText, this._RemarksFont);
                x_increment = size.Width;
                y_increment = Graphic.MeasureString(this._RemarksText, this._RemarksFont).Height;
                this.RectangleSource = new RectangleF(logicPoint.X + this._OffsetPointF.X - (x_increment) / 2,
                    logicPoint.Y + this._OffsetPointF.Y - y_increment / 2 / 2, x_increment, y_increment);

            }
        }
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Invalidate forces a repaint so the link line appears at once; mouse-up does the same
            // to hide it.
            this._IsShowLinkLine = true;
            this.Invalidate();
            base.OnMouseDown(sender, e);
        }

        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            this._IsShowLinkLine = false;
            this.Invalidate();
            base.OnMouseUp(sender, e);
        }

        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            base.OnMouseDoubleClick(sender, e);
        }
    }

    
}
