/*
 * Modal dialog that takes a layer name, trims it, and closes with OK only when the name is
 * non-empty and, if a layer was passed in, no other layer in that layer's manager already has the
 * name.
 */
using System;
using System.Windows.Forms;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// 输入图层名称（创建新图层、重命名图层）。重命名时传入该图层，名称不能与其他图层相同。
    /// </summary>
    public class RenameForm : Form
    {
        /// <summary>
        /// Null when creating a new layer, which skips the duplicate-name check.
        /// </summary>
        private ShapeLayer shape_layer;
        private Label label1;
        private TextBox textBox1;
        private Button button_ok;
        private Button button_cancel;

        public RenameForm(string title, string text, ShapeLayer shape_layer)
        {
            InitializeComponent();
            this.Text = title;
            this.textBox1.Text = text;
            this.shape_layer = shape_layer;
        }

        /// <summary>
        /// 输入的名称
        /// </summary>
        public string NameText
        {
            get { return textBox1.Text.Trim(); }
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            if (NameText == "")
            {
                MessageBox.Show("名称不能为空");
                return;
            }
            if (shape_layer != null)
            {
                ShapeLayer other = shape_layer.ShapeManager.GetShapeLayerByName(NameText);
                // Finding the same layer is allowed, so keeping the current name passes.
                if (other != null && other != shape_layer)
                {
                    MessageBox.Show("已有图层：" + NameText);
                    return;
                }
            }
            // Setting DialogResult closes the modal form; the early returns above leave it open
            // for correction.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.button_ok = new Button();
            this.button_cancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Text = "名称:";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(60, 14);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(200, 21);
            this.textBox1.TabIndex = 0;
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(104, 48);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 1;
            this.button_ok.Text = "确定";
            this.button_ok.Click += new EventHandler(this.button_ok_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = DialogResult.Cancel;
            this.button_cancel.Location = new System.Drawing.Point(185, 48);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 2;
            this.button_cancel.Text = "取消";
            // 
            // RenameForm
            // 
            this.AcceptButton = this.button_ok;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(274, 83);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.button_cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenameForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
