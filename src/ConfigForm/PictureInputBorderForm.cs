/*
 * Dialog that edits a background image's file name and its two control points, left-top and
 * right-bottom, in map coordinates. The constructor fills the boxes from the image; Browse opens
 * in the selector's image directory and keeps only the bare file name; OK parses all four numbers
 * before touching the image, then writes them back, calls AfterControlPointChanged, marks the
 * image edited and repaints the canvas.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VELVEMEX.ShapeFramework;

namespace VELVEMEX.ConfigForm
{
    /// <summary>
    /// 背景图片的图片名称（图片目录下的文件）和左上角、右下角坐标
    /// </summary>
    public class PictureInputBorderForm : Form
    {
        private VELVEMEX.ShapeFramework.ShapeManager shape_manager;
        private BackGroundImage background_image;

        private Label label1;
        private TextBox textBox_PictureName;
        private Button button_Browse;
        private Label label2;
        private TextBox textBox_LeftTopX;
        private TextBox textBox_LeftTopY;
        private Label label3;
        private TextBox textBox_RightBottomX;
        private TextBox textBox_RightBottomY;
        private Button button_OK;
        private Button button_Cancel;

        public PictureInputBorderForm(VELVEMEX.ShapeFramework.ShapeManager shape_manager, BackGroundImage background_image)
        {
            InitializeComponent();
            this.shape_manager = shape_manager;
            this.background_image = background_image;
            textBox_PictureName.Text = background_image.PictureName;
            textBox_LeftTopX.Text = background_image[0].X.ToString();
            textBox_LeftTopY.Text = background_image[0].Y.ToString();
            textBox_RightBottomX.Text = background_image[1].X.ToString();
            textBox_RightBottomY.Text = background_image[1].Y.ToString();
        }

        private void button_Browse_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = shape_manager.Manager.SelectorInfo.Image;
            ofd.Filter = "图片文件(*.bmp;*.jpg;*.gif;*.png;*.emf;*.wmf)|*.bmp;*.jpg;*.gif;*.png;*.emf;*.wmf|所有文件 (*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // SafeFileName drops the directory, so a file picked outside the image directory
                // is stored by name only.
                textBox_PictureName.Text = ofd.SafeFileName;
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            double left, top, right, bottom;
            // All four coordinates are parsed, in the current culture, before anything is written,
            // so one bad entry leaves the image unchanged.
            if (!double.TryParse(textBox_LeftTopX.Text, out left) || !double.TryParse(textBox_LeftTopY.Text, out top) ||
                !double.TryParse(textBox_RightBottomX.Text, out right) || !double.TryParse(textBox_RightBottomY.Text, out bottom))
            {
                MessageBox.Show("坐标必须是数字");
                return;
            }
            background_image.PictureName = textBox_PictureName.Text;
            background_image[0].X = left;
            background_image[0].Y = top;
            background_image[1].X = right;
            background_image[1].Y = bottom;
            // Called only after both control points are written, so it sees the new pair together.
            background_image.AfterControlPointChanged();
            background_image.Edited = true;
            shape_manager.Canvas.Invalidate();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Shared builder for the coordinate boxes; the picture-name box is widened to 230 in
        /// InitializeComponent after creation.
        /// </summary>
        private TextBox CreateTextBox(string name, int x, int y)
        {
            TextBox text_box = new TextBox();
            text_box.Location = new Point(x, y);
            text_box.Name = name;
            text_box.Size = new Size(110, 21);
            return text_box;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox_PictureName = CreateTextBox("textBox_PictureName", 90, 15);
            this.button_Browse = new Button();
            this.label2 = new Label();
            this.textBox_LeftTopX = CreateTextBox("textBox_LeftTopX", 90, 50);
            this.textBox_LeftTopY = CreateTextBox("textBox_LeftTopY", 210, 50);
            this.label3 = new Label();
            this.textBox_RightBottomX = CreateTextBox("textBox_RightBottomX", 90, 85);
            this.textBox_RightBottomY = CreateTextBox("textBox_RightBottomY", 210, 85);
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(15, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(70, 20);
            this.label1.Text = "图片名称:";
            // 
            // textBox_PictureName
            // 
            this.textBox_PictureName.Size = new Size(230, 21);
            // 
            // button_Browse
            // 
            this.button_Browse.Location = new Point(325, 14);
            this.button_Browse.Name = "button_Browse";
            this.button_Browse.Size = new Size(50, 23);
            this.button_Browse.Text = "浏览";
            this.button_Browse.Click += new EventHandler(this.button_Browse_Click);
            // 
            // label2
            // 
            this.label2.Location = new Point(15, 53);
            this.label2.Name = "label2";
            this.label2.Size = new Size(70, 20);
            this.label2.Text = "左上角:";
            // 
            // label3
            // 
            this.label3.Location = new Point(15, 88);
            this.label3.Name = "label3";
            this.label3.Size = new Size(70, 20);
            this.label3.Text = "右下角:";
            // 
            // button_OK
            // 
            this.button_OK.Location = new Point(210, 125);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(75, 25);
            this.button_OK.Text = "确定";
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(295, 125);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(75, 25);
            this.button_Cancel.Text = "取消";
            // 
            // PictureInputBorderForm
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(390, 165);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox_PictureName);
            this.Controls.Add(this.button_Browse);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox_LeftTopX);
            this.Controls.Add(this.textBox_LeftTopY);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox_RightBottomX);
            this.Controls.Add(this.textBox_RightBottomY);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PictureInputBorderForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "背景图片";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
