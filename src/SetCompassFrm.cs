/*
 * Panel with one numeric box for the compass PerAngle; each change is written to AllParamsSet at
 * once and then the canvas repaints.
 */
using System;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 指北针参数设置：每次旋转的角度（AllParamsSet.CompassParams）
    /// </summary>
    public class SetCompassFrm : BaseUserControl
    {
        private NumericUpDown numericPerAngle = new NumericUpDown();

        public SetCompassFrm()
        {
            numericPerAngle.DecimalPlaces = 1;
            // Maximum is set before Value so that a stored angle up to 360 is accepted; the
            // minimum stays at the control's default of 0.
            numericPerAngle.Maximum = 360;
            numericPerAngle.Value = (decimal)GlobleManager.shape_manager.AllParamsSet.CompassParams.PerAngle;
            numericPerAngle.ValueChanged += new EventHandler(numericPerAngle_ValueChanged);
            AddRow("旋转步长", numericPerAngle);
        }

        private void numericPerAngle_ValueChanged(object sender, EventArgs e)
        {
            CompassRecord p = GlobleManager.shape_manager.AllParamsSet.CompassParams;
            p.PerAngle = (float)numericPerAngle.Value;
            GlobleManager.shape_manager.AllParamsSet.CompassParams = p;
            GlobleManager.shape_manager.canvas.parent.Invalidate();
        }
    }
}
