using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace VELVEMEX.ConfigForm
{
    /// <summary>
    /// 样品点设置：列出等值线图的样品点（数据集中的“等值线图”表），可直接修改
    /// </summary>
    public class SetSamplesForm : Form
    {
        private DataGridView dataGridView1 = new DataGridView();
        private Button buttonOK = new Button();

        public SetSamplesForm()
        {
            this.Text = "样品点设置";
            this.ClientSize = new Size(400, 300);
            this.StartPosition = FormStartPosition.CenterParent;
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.DataSource = GlobleManager.Data_Manage.GetDataTableByName("等值线图");
            buttonOK.Text = "确定";
            buttonOK.Dock = DockStyle.Bottom;
            buttonOK.DialogResult = DialogResult.OK;
            this.Controls.Add(dataGridView1);
            this.Controls.Add(buttonOK);
            this.AcceptButton = buttonOK;
        }
    }
}
