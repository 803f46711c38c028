/*
 * Panel with one number field for the scale denominator. Each change is stored in the shared scale
 * record, copied to the map's scale shape when one exists, and the canvas is repainted.
 */
using System;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 比例尺参数设置：比例尺分母（AllParamsSet.ScaleParams 与图上的比例尺）
    /// </summary>
    public class SetScaleFrm : BaseUserControl
    {
        private NumericUpDown numericScale = new NumericUpDown();

        public SetScaleFrm(int scale)
        {
            // Raising Maximum to int.MaxValue keeps the later cast to int from overflowing; the
            // default Minimum of 0 still applies.
            numericScale.Maximum = int.MaxValue;
            numericScale.Value = scale;
            numericScale.ValueChanged += new EventHandler(numericScale_ValueChanged);
            AddRow("比例 1:", numericScale);
        }

        private void numericScale_ValueChanged(object sender, EventArgs e)
        {
            ShapeManager sm = GlobleManager.shape_manager;
            ScaleParaRecord p = sm.AllParamsSet.ScaleParams;
            p.Scale = (int)numericScale.Value;
            sm.AllParamsSet.ScaleParams = p;
            if (sm.MyScale != null)
                sm.MyScale.Scale = p.Scale;
            sm.canvas.parent.Invalidate();
        }
    }
}
