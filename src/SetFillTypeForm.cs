/*
 * Dialog that loads a shape's pen settings and a curve record's close, fill and brush settings
 * into controls. On OK it writes every value back to the record and writes pen, line type, fill
 * and brush colour to the shape. Cancel leaves both untouched, because the colour buttons change
 * only their own BackColor until OK.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 线型和填充设置：线的颜色、宽度、线型，是否闭合、是否填充和填充色。
    /// 确定后写入 CureParams 和曲线本身。
    /// </summary>
    public class SetFillTypeForm : Form
    {
        private CureDataRecord _CureParams;
        private ShapeRect _ShapeRect;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Button buttonPenColor;
        private NumericUpDown numericPenWidth;
        private ComboBox comboDashStyle;
        private CheckBox checkClose;
        private CheckBox checkFilled;
        private Button buttonFillColor;
        private Button button_ok;
        private Button button_cancel;

        internal SetFillTypeForm(CureDataRecord CureParams, ShapeRect shape)
        {
            InitializeComponent();
            _CureParams = CureParams;
            _ShapeRect = shape;
            buttonPenColor.BackColor = shape.PenColor;
            // The width is clamped to 1..20 because numericPenWidth rejects values outside its
            // range; a width of 0.5 shows as 1 and is saved as 1 on OK.
            numericPenWidth.Value = (decimal)Math.Max(1, Math.Min(20, shape.PenWidth));
            // Indices 0..4 match DashStyle Solid through DashDotDot, and Custom (5) falls back to
            // solid.
            comboDashStyle.SelectedIndex = (int)shape.LineType <= 4 ? (int)shape.LineType : 0;
            checkClose.Checked = CureParams.IsClose;
            checkFilled.Checked = CureParams.Filled;
            buttonFillColor.BackColor = CureParams.brushColor;
        }

        /// <summary>
        /// 设置后的曲线参数；取消时是打开前的参数
        /// </summary>
        public CureDataRecord CureParams
        {
            get { return _CureParams; }
        }

        /// <summary>
        /// Both colour buttons share this handler; the chosen colour is kept only as the button's
        /// BackColor until OK reads it.
        /// </summary>
        private void ColorButton_Click(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            dialog.Color = ((Button)sender).BackColor;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ((Button)sender).BackColor = dialog.Color;
            }
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            _CureParams.PenColor = buttonPenColor.BackColor;
            _CureParams.PenWidth = (float)numericPenWidth.Value;
            _CureParams.DashStyle = comboDashStyle.SelectedIndex;
            _CureParams.IsClose = checkClose.Checked;
            _CureParams.Filled = checkFilled.Checked;
            _CureParams.brushColor = buttonFillColor.BackColor;
            // 曲线每次重画时按自身的属性重设填充，所以也写到曲线上
            _ShapeRect.PenColor = _CureParams.PenColor;
            _ShapeRect.PenWidth = _CureParams.PenWidth;
            _ShapeRect.LineType = (DashStyle)_CureParams.DashStyle;
            _ShapeRect.Filled = _CureParams.Filled;
            _ShapeRect.BrushColor = _CureParams.brushColor;
            // Setting DialogResult closes a form shown with ShowDialog; the closed flag goes only
            // into CureParams, not onto the shape.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.buttonPenColor = new Button();
            this.numericPenWidth = new NumericUpDown();
            this.comboDashStyle = new ComboBox();
            this.checkClose = new CheckBox();
            this.checkFilled = new CheckBox();
            this.buttonFillColor = new Button();
            this.button_ok = new Button();
            this.button_cancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Text = "线颜色:";
            // 
            // buttonPenColor
            // 
            this.buttonPenColor.Location = new System.Drawing.Point(80, 13);
            this.buttonPenColor.Name = "buttonPenColor";
            this.buttonPenColor.Size = new System.Drawing.Size(120, 23);
            this.buttonPenColor.TabIndex = 0;
            this.buttonPenColor.Click += new EventHandler(this.ColorButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 48);
            this.label2.Name = "label2";
            this.label2.Text = "线宽:";
            // 
            // numericPenWidth
            // 
            this.numericPenWidth.Minimum = 1;
            this.numericPenWidth.Maximum = 20;
            this.numericPenWidth.Location = new System.Drawing.Point(80, 44);
            this.numericPenWidth.Name = "numericPenWidth";
            this.numericPenWidth.Size = new System.Drawing.Size(120, 21);
            this.numericPenWidth.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 78);
            this.label3.Name = "label3";
            this.label3.Text = "线型:";
            // 
            // comboDashStyle
            // 
            this.comboDashStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboDashStyle.Items.AddRange(new object[] { "实线", "划线", "点线", "点划线", "双点划线" });
            this.comboDashStyle.Location = new System.Drawing.Point(80, 74);
            this.comboDashStyle.Name = "comboDashStyle";
            this.comboDashStyle.Size = new System.Drawing.Size(120, 21);
            this.comboDashStyle.TabIndex = 2;
            // 
            // checkClose
            // 
            this.checkClose.AutoSize = true;
            this.checkClose.Location = new System.Drawing.Point(14, 106);
            this.checkClose.Name = "checkClose";
            this.checkClose.TabIndex = 3;
            this.checkClose.Text = "闭合";
            // 
            // checkFilled
            // 
            this.checkFilled.AutoSize = true;
            this.checkFilled.Location = new System.Drawing.Point(80, 106);
            this.checkFilled.Name = "checkFilled";
            this.checkFilled.TabIndex = 4;
            this.checkFilled.Text = "填充";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 138);
            this.label4.Name = "label4";
            this.label4.Text = "填充色:";
            // 
            // buttonFillColor
            // 
            this.buttonFillColor.Location = new System.Drawing.Point(80, 133);
            this.buttonFillColor.Name = "buttonFillColor";
            this.buttonFillColor.Size = new System.Drawing.Size(120, 23);
            this.buttonFillColor.TabIndex = 5;
            this.buttonFillColor.Click += new EventHandler(this.ColorButton_Click);
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(44, 170);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 6;
            this.button_ok.Text = "确定";
            this.button_ok.Click += new EventHandler(this.button_ok_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = DialogResult.Cancel;
            this.button_cancel.Location = new System.Drawing.Point(125, 170);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 7;
            this.button_cancel.Text = "取消";
            // 
            // SetFillTypeForm
            // 
            this.AcceptButton = this.button_ok;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(214, 205);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonPenColor);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numericPenWidth);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboDashStyle);
            this.Controls.Add(this.checkClose);
            this.Controls.Add(this.checkFilled);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonFillColor);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.button_cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetFillTypeForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "线型和填充";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
