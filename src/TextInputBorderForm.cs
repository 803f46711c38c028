/*
 * Dialog built in code that collects annotation text and a font. On OK with non-blank text, it
 * appends a row to the dataset's annotation table, creating the table if needed. It then builds a
 * text shape from that same row, adds it to the annotation container or to the active one, and
 * requests a repaint. TextPoint must be set by the caller before OK is pressed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace VELVEMEX
{
    /// <summary>
    /// 文本注释输入框：输入文字并选字体，确定后在 TextPoint（物理坐标）处加一条“文字批注”
    /// （写入数据集的“文字批注”表，并在图上画出）
    /// </summary>
    public class TextInputBorderForm : Form
    {
        /// <summary> 文字中心点（物理坐标） </summary>
        public PointF TextPoint;

        private TextBox textBox1 = new TextBox();
        private Button buttonFont = new Button();
        private Button buttonOK = new Button();
        private Button buttonCancel = new Button();
        /// <summary>
        /// Used for both the text box and the new row; it is replaced only when the font dialog
        /// returns OK.
        /// </summary>
        private Font TextFont;

        /// <param name="text">初始文字，null 为空</param>
        /// <param name="font">初始字体，null 为宋体 12</param>
        public TextInputBorderForm(string text, Font font)
        {
            TextFont = font != null ? font : new Font("宋体", 12);
            this.Text = "添加文本注释";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(300, 130);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            textBox1.Multiline = true;
            textBox1.Text = text != null ? text : "";
            textBox1.Font = TextFont;
            textBox1.SetBounds(8, 8, 284, 80);
            buttonFont.Text = "字体...";
            buttonFont.SetBounds(8, 96, 75, 25);
            buttonFont.Click += new EventHandler(buttonFont_Click);
            buttonOK.Text = "确定";
            buttonOK.SetBounds(136, 96, 75, 25);
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.Text = "取消";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.SetBounds(217, 96, 75, 25);
            this.Controls.AddRange(new Control[] { textBox1, buttonFont, buttonOK, buttonCancel });
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
        }

        private void buttonFont_Click(object sender, EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            dlg.Font = TextFont;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                TextFont = dlg.Font;
                textBox1.Font = TextFont;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only text adds nothing, yet the dialog still returns OK;
            // non-blank text is stored untrimmed.
            if (textBox1.Text.Trim() != "")
                AddTextShape(textBox1.Text);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 在“文字批注”表中加一行，并在文字批注图层（没有时在自定义层）画出
        /// </summary>
        private void AddTextShape(string text)
        {
            ShapeManager sm = GlobleManager.shape_manager;
            DataSet ds = GlobleManager.Data_Manage.DataSet;
            DataTable table = ds.Tables["文字批注"];
            if (table == null)
            {
                // A new table gets the six columns that FromDataRow reads, all with the default
                // string type.
                table = ds.Tables.Add("文字批注");
                foreach (string column in new string[] { "PZ", "ZB", "ZTMC", "ZTDX", "ZTYS", "JD" })
                    table.Columns.Add(column);
            }
            DataRow row = table.NewRow();
            row["PZ"] = text;
            // Uses default number formatting, unlike the four-decimal format written by the
            // framework Text shape.
            row["ZB"] = TextPoint.X.ToString() + ", " + TextPoint.Y.ToString();
            row["ZTMC"] = TextFont.Name;
            row["ZTDX"] = TextFont.Size.ToString();
            row["ZTYS"] = Color.Black.ToArgb().ToString();
            row["JD"] = "0";
            table.Rows.Add(row);

            ContainerBase cb = sm.GetContainerByGraphicsType("文字批注");
            // The shape is built from the stored row so the drawing matches what was saved;
            // without an annotation container, it goes to the active container through the
            // manager.
            ShapeText shape = new ShapeText(cb != null ? cb : sm.ActiveContainer);
            shape.FromDataRow(row);
            if (cb != null)
                cb.ShapeControl.AddShapeList(shape);
            else
                sm.AddShape(shape);
            // Invalidating the canvas's parent makes the new shape appear.
            sm.canvas.parent.Invalidate();
        }
    }
}
