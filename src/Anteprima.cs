/*
 * Print-preview window whose preview control fills the client area; InitializeComponent creates
 * docToPrint but leaves the control's Document and the PrintPage handler to the caller.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 打印预览窗口：PrintPreviewControl1 显示 docToPrint，调用者设置文档并挂接 PrintPage
    /// </summary>
    public class Anteprima : Form
    {
        public PrintPreviewControl PrintPreviewControl1;
        public PrintDocument docToPrint;

        public Anteprima()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.PrintPreviewControl1 = new PrintPreviewControl();
            this.docToPrint = new PrintDocument();
            this.SuspendLayout();
            // 
            // PrintPreviewControl1
            // 
            this.PrintPreviewControl1.Dock = DockStyle.Fill;
            this.PrintPreviewControl1.Location = new System.Drawing.Point(0, 0);
            this.PrintPreviewControl1.Name = "PrintPreviewControl1";
            this.PrintPreviewControl1.TabIndex = 0;
            // 
            // Anteprima
            // 
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.PrintPreviewControl1);
            this.Name = "Anteprima";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "打印预览";
            this.ResumeLayout(false);
        }
    }
}
