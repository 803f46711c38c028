/*
 * Settings panel that edits the production chart record held in the shape manager's AllParamsSet.
 * Every control change updates the local record, and WriteBack then stores the whole record
 * through the setter and repaints, so each change takes effect at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 开采现状图参数设置：油、水、注水颜色，显示方式，K 值（AllParamsSet.CakeSetParams）
    /// </summary>
    public class SetCakeParamsForm : BaseUserControl
    {
        private CakeSetParaRecord _CakeSetParams;
        private ComboBox comboShowType = new ComboBox();
        private NumericUpDown numericK = new NumericUpDown();

        /// <summary>
        /// 面板上当前的参数
        /// </summary>
        public CakeSetParaRecord CakeSetParams
        {
            get { return _CakeSetParams; }
        }

        public SetCakeParamsForm()
        {
            _CakeSetParams = GlobleManager.shape_manager.AllParamsSet.CakeSetParams;
            AddRow("油", ColorButton(_CakeSetParams.Color_oil, delegate(object sender, EventArgs e)
            {
                _CakeSetParams.Color_oil = ((Button)sender).BackColor;
                WriteBack();
            }));
            AddRow("水", ColorButton(_CakeSetParams.Color_water, delegate(object sender, EventArgs e)
            {
                _CakeSetParams.Color_water = ((Button)sender).BackColor;
                WriteBack();
            }));
            AddRow("注水", ColorButton(_CakeSetParams.Color_ZS, delegate(object sender, EventArgs e)
            {
                _CakeSetParams.Color_ZS = ((Button)sender).BackColor;
                WriteBack();
            }));
            comboShowType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboShowType.Items.AddRange(new object[] { "整圆", "半圆", "当前与累计" });
            // ShowType must be 0 to 2 to match the three items, or setting SelectedIndex throws;
            // the handler is attached afterwards so this setup does not call WriteBack.
            comboShowType.SelectedIndex = _CakeSetParams.ShowType;
            comboShowType.SelectedIndexChanged += delegate(object sender, EventArgs e)
            {
                _CakeSetParams.ShowType = comboShowType.SelectedIndex;
                WriteBack();
            };
            AddRow("显示方式", comboShowType);
            // Range and decimals are set before Value because the default maximum of 100 would
            // reject a larger stored K; the 0.01 minimum keeps K above zero for the division in
            // Production_to_R.
            numericK.DecimalPlaces = 2;
            numericK.Minimum = 0.01M;
            numericK.Maximum = 100000;
            numericK.Value = (decimal)_CakeSetParams.KvalueParams.K;
            numericK.ValueChanged += delegate(object sender, EventArgs e)
            {
                // KvalueRecord is a struct, so k is a copy that has to be stored back before
                // WriteBack.
                KvalueRecord k = _CakeSetParams.KvalueParams;
                k.K = (float)numericK.Value;
                _CakeSetParams.KvalueParams = k;
                WriteBack();
            };
            AddRow("K值", numericK);
        }

        private void WriteBack()
        {
            GlobleManager.shape_manager.AllParamsSet.CakeSetParams = _CakeSetParams;
            RePaintGraphics();
        }
    }
}
