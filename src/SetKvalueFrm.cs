/*
 * Modal dialog that edits K and the coefficient a, either for a given ShapeKValue or, when none is
 * given, for the shared parameter set. Confirming writes the values to the ShapeKValue if there is
 * one, always into the shared set, saves the set and repaints. Cancel closes through its
 * DialogResult without writing.
 */
using System;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// K值设置：开采现状图饼图的K值和注水井系数a（AllParamsSet.KvalueParams）。
    /// 由K值图版打开时同时改这个图版。
    /// </summary>
    public class SetKvalueFrm : Form
    {
        private ShapeKValue _ShapeKValue;
        private Label label1;
        private Label label2;
        private NumericUpDown numericK;
        private NumericUpDown numericA;
        private Button button_ok;
        private Button button_cancel;

        internal SetKvalueFrm(ShapeKValue shape)
        {
            InitializeComponent();
            _ShapeKValue = shape;
            // Both fields accept 0 to 100000, so a stored K or a outside that range throws when
            // assigned here.
            KvalueRecord KvalueParams = shape != null ? shape.KvalueParams : GlobleManager.shape_manager.AllParamsSet.KvalueParams;
            numericK.Value = (decimal)KvalueParams.K;
            numericA.Value = (decimal)KvalueParams.a;
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            ReadAndWriteParamsSet AllParamsSet = GlobleManager.shape_manager.AllParamsSet;
            KvalueRecord KvalueParams = _ShapeKValue != null ? _ShapeKValue.KvalueParams : AllParamsSet.KvalueParams;
            KvalueParams.K = (float)numericK.Value;
            KvalueParams.a = (float)numericA.Value;
            if (_ShapeKValue != null)
            {
                _ShapeKValue.KvalueParams = KvalueParams;
            }
            // Whether or not a ShapeKValue was given, the same values also become the shared
            // values and are saved.
            AllParamsSet.KvalueParams = KvalueParams;
            AllParamsSet.SaveParams();
            GlobleManager.shape_manager.canvas.parent.Invalidate();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.numericK = new NumericUpDown();
            this.numericA = new NumericUpDown();
            this.button_ok = new Button();
            this.button_cancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Text = "K值:";
            // 
            // numericK
            // 
            this.numericK.DecimalPlaces = 3;
            this.numericK.Increment = 0.1M;
            this.numericK.Minimum = 0;
            this.numericK.Maximum = 100000;
            this.numericK.Location = new System.Drawing.Point(100, 14);
            this.numericK.Name = "numericK";
            this.numericK.Size = new System.Drawing.Size(120, 21);
            this.numericK.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 48);
            this.label2.Name = "label2";
            this.label2.Text = "注水井系数a:";
            // 
            // numericA
            // 
            this.numericA.DecimalPlaces = 3;
            this.numericA.Increment = 0.1M;
            this.numericA.Minimum = 0;
            this.numericA.Maximum = 100000;
            this.numericA.Location = new System.Drawing.Point(100, 44);
            this.numericA.Name = "numericA";
            this.numericA.Size = new System.Drawing.Size(120, 21);
            this.numericA.TabIndex = 1;
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(64, 80);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 2;
            this.button_ok.Text = "确定";
            this.button_ok.Click += new EventHandler(this.button_ok_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = DialogResult.Cancel;
            this.button_cancel.Location = new System.Drawing.Point(145, 80);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 3;
            this.button_cancel.Text = "取消";
            // 
            // SetKvalueFrm
            // 
            this.AcceptButton = this.button_ok;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(234, 115);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numericK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numericA);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.button_cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetKvalueFrm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "K值设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
