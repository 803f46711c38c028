/*
 * Builds a settings panel for one of four auxiliary line records, chosen by the layer name passed
 * in. ReadParams picks the record for that name and the editors are filled from it. Every change
 * updates the record and hands it to WriteBack, which stores it under the same name and calls
 * RePaintGraphics. ReadParams and WriteBack must map names identically, or edits would land in
 * another layer's record.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 辅助线图层（含油面积、有效厚度线、断层线、底部构造）参数设置
    /// </summary>
    public class SetHYMJParamsForm : BaseUserControl
    {
        /// <summary>
        /// Selects the record in both ReadParams and WriteBack; any name other than the three
        /// matched ones falls to HYMJSetParams.
        /// </summary>
        private string LayerName;
        private SubsidiaryLinesSetParaRecord _Params;
        private CheckBox checkVisible = new CheckBox();
        private NumericUpDown numericPenWidth = new NumericUpDown();
        private CheckBox checkFilled = new CheckBox();
        private CheckBox checkClosed = new CheckBox();

        public SetHYMJParamsForm(string layerName)
        {
            LayerName = layerName;
            _Params = ReadParams();
            checkVisible.Checked = _Params.IsVisible;
            checkVisible.CheckedChanged += delegate(object sender, EventArgs e)
            {
                _Params.IsVisible = checkVisible.Checked;
                WriteBack();
            };
            AddRow("显示", checkVisible);
            // No range is set here, so the default NumericUpDown range of 0 to 100 applies and the
            // stored pen width must lie in it, otherwise setting Value throws.
            numericPenWidth.Value = (decimal)_Params.PenWidth;
            numericPenWidth.ValueChanged += delegate(object sender, EventArgs e)
            {
                _Params.PenWidth = (float)numericPenWidth.Value;
                WriteBack();
            };
            AddRow("线宽", numericPenWidth);
            AddRow("线色", ColorButton(_Params.PenColor, delegate(object sender, EventArgs e)
            {
                _Params.PenColor = ((Button)sender).BackColor;
                WriteBack();
            }));
            // Any nonzero fill type shows as checked, but the box only writes 1 or 0, so a stored
            // 2 becomes 1 after the box is cleared and checked again.
            checkFilled.Checked = _Params.FillType != 0;
            checkFilled.CheckedChanged += delegate(object sender, EventArgs e)
            {
                _Params.FillType = checkFilled.Checked ? 1 : 0;
                WriteBack();
            };
            AddRow("填充", checkFilled);
            AddRow("填充色", ColorButton(_Params.BrushColor, delegate(object sender, EventArgs e)
            {
                _Params.BrushColor = ((Button)sender).BackColor;
                WriteBack();
            }));
            checkClosed.Checked = _Params.IsClosed;
            checkClosed.CheckedChanged += delegate(object sender, EventArgs e)
            {
                _Params.IsClosed = checkClosed.Checked;
                WriteBack();
            };
            AddRow("闭合", checkClosed);
        }

        private SubsidiaryLinesSetParaRecord ReadParams()
        {
            ReadAndWriteParamsSet all = GlobleManager.shape_manager.AllParamsSet;
            // Keep these cases in step with WriteBack; the default branch covers HYMJSetParams and
            // unknown names alike.
            switch (LayerName)
            {
                case "有效厚度线":
                    return all.YXHDSetParams;
                case "断层线":
                    return all.DCXSetParams;
                case "底部构造":
                    return all.DBGZSetParams;
                default:
                    return all.HYMJSetParams;
            }
        }

        private void WriteBack()
        {
            ReadAndWriteParamsSet all = GlobleManager.shape_manager.AllParamsSet;
            switch (LayerName)
            {
                case "有效厚度线":
                    all.YXHDSetParams = _Params;
                    break;
                case "断层线":
                    all.DCXSetParams = _Params;
                    break;
                case "底部构造":
                    all.DBGZSetParams = _Params;
                    break;
                default:
                    all.HYMJSetParams = _Params;
                    break;
            }
            RePaintGraphics();
        }
    }
}
