/*
 * Builds a caption settings panel bound to the shared caption record. Each editor starts from the
 * record, and each change updates the record, stores it back into the parameter set and
 * invalidates the canvas parent so the caption redraws. Every handler is attached after its
 * control's starting value is set, so filling the panel does not trigger a write.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 标题参数设置：标题文字、字号、颜色、是否显示（AllParamsSet.GraphicsCaptionParams）
    /// </summary>
    public class SetGraphicsCaption : BaseUserControl
    {
        /// <summary>
        /// Record read from the parameter set at construction; all edits go into it and WriteBack
        /// stores it again.
        /// </summary>
        private GraphicsCaptionParaRecord _Params;
        private TextBox textCaption = new TextBox();
        private NumericUpDown numericFontSize = new NumericUpDown();
        private CheckBox checkShow = new CheckBox();

        public SetGraphicsCaption()
        {
            _Params = GlobleManager.shape_manager.AllParamsSet.GraphicsCaptionParams;
            textCaption.Text = _Params.GraphicsCaption;
            textCaption.TextChanged += delegate(object sender, EventArgs e)
            {
                _Params.GraphicsCaption = textCaption.Text;
                WriteBack();
            };
            AddRow("标题", textCaption);
            // Minimum and Maximum are set before Value because setting Value outside the range
            // throws; the stored font size must therefore lie between 1 and 200.
            numericFontSize.Minimum = 1;
            numericFontSize.Maximum = 200;
            numericFontSize.Value = (decimal)_Params.CaptionFont.Size;
            numericFontSize.ValueChanged += delegate(object sender, EventArgs e)
            {
                // The new Font keeps the family and style and only changes the size, e.g. a 12 pt
                // bold caption becomes 14 pt bold.
                _Params.CaptionFont = new Font(_Params.CaptionFont.FontFamily, (float)numericFontSize.Value, _Params.CaptionFont.Style);
                WriteBack();
            };
            AddRow("字号", numericFontSize);
            AddRow("颜色", ColorButton(_Params.CaptionColor, delegate(object sender, EventArgs e)
            {
                _Params.CaptionColor = ((Button)sender).BackColor;
                WriteBack();
            }));
            checkShow.Checked = _Params.IsShow;
            checkShow.CheckedChanged += delegate(object sender, EventArgs e)
            {
                _Params.IsShow = checkShow.Checked;
                WriteBack();
            };
            AddRow("显示", checkShow);
        }

        // 标题每次重画都从参数集读取，写回后重画即可
        private void WriteBack()
        {
            // Takes the position the stored record holds right now, so only text, size, colour and
            // visibility come from this panel.
            _Params.ControlPaintX = GlobleManager.shape_manager.AllParamsSet.GraphicsCaptionParams.ControlPaintX;
            _Params.ControlPaintY = GlobleManager.shape_manager.AllParamsSet.GraphicsCaptionParams.ControlPaintY;
            GlobleManager.shape_manager.AllParamsSet.GraphicsCaptionParams = _Params;
            GlobleManager.shape_manager.canvas.parent.Invalidate();
        }
    }
}
