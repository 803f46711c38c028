/*
 * Dialog that edits one contour map's drawing options. InitializeIsolineConfig must be called with
 * the isolines before the form is shown, because OK writes straight into that object; the interval
 * shown is the gap between the first two levels. OK validates the interval, stores the line and
 * fill flags and a new pen, marks the pen as changed, respaces the levels when the interval
 * differs, then invalidates the canvas so the next paint uses them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVEMEX.ConfigForm
{
    /// <summary>
    /// 设置等值线图属性：是否画线、是否填充色带、线的颜色和宽度、等值线间距
    /// </summary>
    public class IsolinesConfigForm : Form
    {
        private VELVEMEX.ShapeFramework.MainForm main_form;
        private ContourMap.Isolines isolines;

        private CheckBox checkBox_DrawLine;
        private CheckBox checkBox_Filled;
        private Label label1;
        private Button button_LineColor;
        private Label label2;
        private NumericUpDown numericUpDown_LineWidth;
        private Label label3;
        private TextBox textBox_Interval;
        private Button button_OK;
        private Button button_Cancel;

        public IsolinesConfigForm(VELVEMEX.ShapeFramework.MainForm main_form)
        {
            InitializeComponent();
            this.main_form = main_form;
        }

        /// <summary>
        /// 显示等值线图的当前设置
        /// </summary>
        public void InitializeIsolineConfig(ContourMap.Isolines isolines)
        {
            this.isolines = isolines;
            checkBox_DrawLine.Checked = isolines.IsDrawLine;
            checkBox_Filled.Checked = isolines.Filled;
            button_LineColor.BackColor = isolines.levels.Pen.Color;
            // The up-down allows 0 to 20, so a pen wider than 20 makes this assignment throw
            // ArgumentOutOfRangeException.
            numericUpDown_LineWidth.Value = (decimal)isolines.levels.Pen.Width;
            // With fewer than two levels the box stays empty, and OK then refuses until a positive
            // number is typed.
            if (isolines.levels.Count > 1)
            {
                textBox_Interval.Text = (isolines.levels[1].Elevation - isolines.levels[0].Elevation).ToString();
            }
        }

        private void button_LineColor_Click(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            dialog.Color = button_LineColor.BackColor;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                button_LineColor.BackColor = dialog.Color;
            }
        }

        /// <summary>
        /// 间距改变时，从最低级别起按新间距重排级别，直到盖住原来的最高级别
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            double interval;
            // Parsed with the current culture; zero or negative would give an endless or empty
            // level loop, so such values are refused.
            if (!double.TryParse(textBox_Interval.Text, out interval) || interval <= 0)
            {
                MessageBox.Show("等值线间距必须是正数");
                return;
            }
            isolines.IsDrawLine = checkBox_DrawLine.Checked;
            isolines.Filled = checkBox_Filled.Checked;
            isolines.levels.Pen = new Utilities.Drawing.Pen(button_LineColor.BackColor, (float)numericUpDown_LineWidth.Value);
            isolines.levels.levels_pen_changed = true;

            ContourMap.Levels levels = isolines.levels;
            // The loop runs while the previous level is below max, so the last level reaches or
            // passes max: min 0, max 10, interval 3 gives 0, 3, 6, 9, 12.
            if (levels.Count > 1 && interval != levels[1].Elevation - levels[0].Elevation)
            {
                double min = levels[0].Elevation;
                double max = levels[levels.Count - 1].Elevation;
                levels.Clear();
                for (int i = 0; min + (i - 1) * interval < max; i++)
                {
                    levels.Add(new ContourMap.Level(min + i * interval));
                }
                levels.levels_array_changed = true;
            }
            main_form.manager.ShapeManager.Canvas.Invalidate();
            // Setting DialogResult closes the modal dialog; the early return above leaves it open
            // with nothing changed.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.checkBox_DrawLine = new CheckBox();
            this.checkBox_Filled = new CheckBox();
            this.label1 = new Label();
            this.button_LineColor = new Button();
            this.label2 = new Label();
            this.numericUpDown_LineWidth = new NumericUpDown();
            this.label3 = new Label();
            this.textBox_Interval = new TextBox();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LineWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBox_DrawLine
            // 
            this.checkBox_DrawLine.Location = new Point(20, 15);
            this.checkBox_DrawLine.Name = "checkBox_DrawLine";
            this.checkBox_DrawLine.Size = new Size(120, 20);
            this.checkBox_DrawLine.Text = "绘制等值线";
            // 
            // checkBox_Filled
            // 
            this.checkBox_Filled.Location = new Point(150, 15);
            this.checkBox_Filled.Name = "checkBox_Filled";
            this.checkBox_Filled.Size = new Size(120, 20);
            this.checkBox_Filled.Text = "填充色带";
            // 
            // label1
            // 
            this.label1.Location = new Point(20, 48);
            this.label1.Name = "label1";
            this.label1.Size = new Size(80, 20);
            this.label1.Text = "线颜色:";
            // 
            // button_LineColor
            // 
            this.button_LineColor.Location = new Point(110, 45);
            this.button_LineColor.Name = "button_LineColor";
            this.button_LineColor.Size = new Size(60, 23);
            this.button_LineColor.Click += new EventHandler(this.button_LineColor_Click);
            // 
            // label2
            // 
            this.label2.Location = new Point(20, 80);
            this.label2.Name = "label2";
            this.label2.Size = new Size(80, 20);
            this.label2.Text = "线宽:";
            // 
            // numericUpDown_LineWidth
            // 
            this.numericUpDown_LineWidth.DecimalPlaces = 1;
            this.numericUpDown_LineWidth.Location = new Point(110, 77);
            this.numericUpDown_LineWidth.Maximum = 20;
            this.numericUpDown_LineWidth.Name = "numericUpDown_LineWidth";
            this.numericUpDown_LineWidth.Size = new Size(60, 21);
            // 
            // label3
            // 
            this.label3.Location = new Point(20, 112);
            this.label3.Name = "label3";
            this.label3.Size = new Size(80, 20);
            this.label3.Text = "等值线间距:";
            // 
            // textBox_Interval
            // 
            this.textBox_Interval.Location = new Point(110, 109);
            this.textBox_Interval.Name = "textBox_Interval";
            this.textBox_Interval.Size = new Size(100, 21);
            // 
            // button_OK
            // 
            this.button_OK.Location = new Point(110, 150);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(75, 25);
            this.button_OK.Text = "确定";
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(195, 150);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(75, 25);
            this.button_Cancel.Text = "取消";
            // 
            // IsolinesConfigForm
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(290, 190);
            this.Controls.Add(this.checkBox_DrawLine);
            this.Controls.Add(this.checkBox_Filled);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_LineColor);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numericUpDown_LineWidth);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox_Interval);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IsolinesConfigForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "设置等值线图属性";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_LineWidth)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
