/*
 * Draws one caption string centred on a control point that is stored as fractions of the canvas
 * width and height, so the caption keeps its relative place when the canvas size changes. The
 * caption's settings live in the shared parameter set on the global shape manager. The text setter
 * and mouse-up push the local copy into that set, and Repaint reloads from it before drawing, so
 * the drawing follows the shared set. TreatControlPoint turns a dragged pixel position back into
 * fractions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 注释类
    /// </summary>
    [Serializable()]
    class ShapeCaption : ShapeBase
    {
        /// <summary>
        /// 注释文本
        /// </summary>
        private string _CaptionText;
        /// <summary>
        /// 标注属性参数
        /// </summary>
        private GraphicsCaptionParaRecord _GraphicsCaptionParams;

        /// <summary>
        /// 注释文本
        /// </summary>
        public string CaptionText
        {
            get { return _CaptionText; }
            set
            {
                // The text goes into the local parameters and is then copied to the shared set
                // before Repaint, because Repaint reloads the parameters from the shared set and
                // would otherwise draw the old text.
                _CaptionText = value;
                _GraphicsCaptionParams.GraphicsCaption = _CaptionText;
                GlobleManager.shape_manager.AllParamsSet.GraphicsCaptionParams = _GraphicsCaptionParams;
                Repaint(Graphic);
            }
        }

        /// <summary>
        /// 标注属性参数
        /// </summary>
        public GraphicsCaptionParaRecord GraphicsCaptionParams
        {
            get { return _GraphicsCaptionParams; }
            set
            {
                _GraphicsCaptionParams = value;
                Repaint(Graphic);
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ShapeCaption(ContainerBase CB)
        {
            Container = CB;
            // The starting parameters and the control point both come from the shared set.
            // ControlPaintX and ControlPaintY are fractions, so 0.5 on an 800-pixel-wide canvas
            // gives X = 400.
            this._GraphicsCaptionParams = GlobleManager.shape_manager.AllParamsSet.GraphicsCaptionParams;

            ShapeName = "ShapeCaption";

            this.Canvas = GlobleManager.shape_manager.canvas;
            this.CanDrag = true;
            this.IsLogicCoord = true;
            float CanvasX = (float)this.Canvas.Width * this._GraphicsCaptionParams.ControlPaintX;
            float CanvasY = (float)this.Canvas.Height * this._GraphicsCaptionParams.ControlPaintY;
            ControlPoint = new PointF(CanvasX, CanvasY);
        }

        /// <summary>
        /// 将实际点转成逻辑点
        /// </summary>
        public override void TreatControlPoint()
        {
            base.TreatControlPoint();
            // Pixels are turned back into fractions rounded to four places; for example, X = 250
            // on a 600-pixel canvas gives 0.4167. The result is stored in the shared set so the
            // next Repaint places the caption there.
            _GraphicsCaptionParams.ControlPaintX = (float)System.Math.Round(ControlPoint.X / this.Canvas.Width,4);
            _GraphicsCaptionParams.ControlPaintY = (float)System.Math.Round(ControlPoint.Y / this.Canvas.Height,4);
            GlobleManager.shape_manager.AllParamsSet.GraphicsCaptionParams = _GraphicsCaptionParams;
        }

        /// <summary>
        /// 获取标注对象的外接矩形，并绘制出来，激活选择状态
        /// </summary>
        /// <param name="NewGraphics"></param>        
        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            this._GraphicsCaptionParams = GlobleManager.shape_manager.AllParamsSet.GraphicsCaptionParams;
            float CanvasX = (float)this.Canvas.Width * this._GraphicsCaptionParams.ControlPaintX;
            float CanvasY = (float)this.Canvas.Height * this._GraphicsCaptionParams.ControlPaintY;
            ControlPoint = new PointF(CanvasX, CanvasY);
            if (_GraphicsCaptionParams.IsShow)
            {
                //重绘外界矩形
                float start_x, start_y, width, height;
                string strText;
                Brush b_color;
                strText = _GraphicsCaptionParams.GraphicsCaption;
                // The text is measured with the passed Graphics but drawn on the canvas's own
                // graphics. The start corner moves back by half the size to centre the text, so an
                // 80×20 string at (400, 300) starts at (360, 290).
                SizeF sz = NewGraphics.MeasureString(strText, _GraphicsCaptionParams.CaptionFont);
                width = sz.Width;
                height = NewGraphics.MeasureString(strText, _GraphicsCaptionParams.CaptionFont).Height;

                //Draw the string to the canvas
                start_x = ControlPoint.X - width / 2;
                start_y = ControlPoint.Y - height / 2;
                b_color = new SolidBrush(_GraphicsCaptionParams.CaptionColor);
                this.Canvas.graphics.DrawString(strText, _GraphicsCaptionParams.CaptionFont, b_color, new PointF(start_x, start_y));

                // The bounds change only while the caption is shown; a hidden caption keeps its
                // previous bounds, and the base repaint still runs.
                RectangleSource = new RectangleF(start_x, start_y, width, height);
            }
            base.Repaint(Graphic);
        }

        /// <summary>
        /// 鼠标双击事件
        /// </summary>
        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            new SetGraphicsCaption();
        }

        /// <summary>
        /// 鼠标释放事件
        /// </summary>
        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            // When a drag ends, the local parameters are pushed to the shared set and persisted
            // through SaveParams.
            GlobleManager.shape_manager.AllParamsSet.GraphicsCaptionParams = _GraphicsCaptionParams;
            GlobleManager.shape_manager.AllParamsSet.SaveParams();
        }

        /// <summary>
        /// 弹出菜单移动过程中越过这个事件
        /// </summary>
        public override bool OnPopupMenu(object sender, EventArgs e)
        {

            // The caption menu item is shown only when the sender is the main form, and the method
            // returns true in every case.
            VelvemexMainForm ParentForm = sender as VelvemexMainForm;
            if (ParentForm != null)
            {
                ParentForm.Caption_MenuItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            }
            return true;
        }
    }
}
