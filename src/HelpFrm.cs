/*
 * Help window whose setMsg fills a read-only multiline box with a vertical scroll bar; its OK
 * button is also the accept button and returns DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 帮助窗口：显示 setMsg 给出的帮助文字
    /// </summary>
    public class HelpFrm : Form
    {
        private TextBox textBox1;
        private Button button_ok;

        public HelpFrm()
        {
            InitializeComponent();
        }

        public void setMsg(string msg)
        {
            textBox1.Text = msg;
        }

        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.button_ok = new Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox1.Location = new System.Drawing.Point(12, 12);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(360, 200);
            this.textBox1.TabIndex = 0;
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
            // HelpFrm
            // 
            this.AcceptButton = this.button_ok;
            this.ClientSize = new System.Drawing.Size(384, 257);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button_ok);
            this.MinimizeBox = false;
            this.Name = "HelpFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "帮助";
            this.ResumeLayout(false);
        }
    }
}
