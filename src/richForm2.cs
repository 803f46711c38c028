/*
 * A modal text dialog: OK's DialogResult closes ShowDialog with OK, and the caller then reads the
 * public richTextBox1.
 */
using System;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 富文本编辑器：输入文本框的内容，关闭后由调用者读 richTextBox1
    /// </summary>
    public class richForm2 : Form
    {
        public RichTextBox richTextBox1;
        private Button button_ok;

        public richForm2()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.richTextBox1 = new RichTextBox();
            this.button_ok = new Button();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.richTextBox1.Location = new System.Drawing.Point(12, 12);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(360, 200);
            this.richTextBox1.TabIndex = 0;
            // 
            // button_ok
            // 
            this.button_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_ok.DialogResult = DialogResult.OK;
            this.button_ok.Location = new System.Drawing.Point(297, 222);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 1;
            this.button_ok.Text = "确定";
            // 
            // richForm2
            // 
            this.ClientSize = new System.Drawing.Size(384, 257);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.button_ok);
            this.MinimizeBox = false;
            this.Name = "richForm2";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "文本编辑";
            this.ResumeLayout(false);
        }
    }
}
