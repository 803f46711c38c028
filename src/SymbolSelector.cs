/*
 * Binds two picture boxes and the pen controls to the global symbol set. pictureBox2 shows the
 * whole set as a clickable grid, and pictureBox1 previews cur_symbol, the working symbol. Clicking
 * a cell, changing the pen color or editing the width rebuilds cur_symbol from the selected set
 * entry with those pen settings. The file button replaces cur_symbol with a picture symbol.
 * Registor must be called before Initialize or any of these events fire, because they read the
 * registered controls.
 */
using System;
using System.Windows.Forms;
using System.Windows;
using Utilities.Geometry;
using System.Drawing;

namespace VELVEMEX
{
    public class SymbolSelector
    {
        private Symbol cur_symbol;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private Garletor.Controls.OwnerColorPicker ownerColorPickerPenColor;
        private TextBox textBoxPenWidth;
        private Button btnOpenFileDialog;

        public SymbolSelector(PictureBox pictureBox1, PictureBox pictureBox2)
        {
            // This may be null, because the set starts with no selection.
            this.cur_symbol = GlobleManager.symbol_set.GetSelectedSymbol();
            this.pictureBox1 = pictureBox1;
            this.pictureBox1.Paint += new PaintEventHandler(this.pictureBox1_OnPaint);

            this.pictureBox2 = pictureBox2;
            this.pictureBox2.MouseMove += new MouseEventHandler(this.pictureBox2_OnMouseMove);
            this.pictureBox2.MouseDown += new MouseEventHandler(this.pictureBox2_OnMouseDown);
            this.pictureBox2.Paint += new PaintEventHandler(this.pictureBox2_OnPaint);
        }

        public void Registor(Garletor.Controls.OwnerColorPicker ownerColorPickerPenColor,
            TextBox textBoxPenWidth,
            Button btnOpenFileDialog)
        {
            this.ownerColorPickerPenColor = ownerColorPickerPenColor;
            // Assigned before the handler is attached, so this default does not rebuild the
            // symbol.
            this.ownerColorPickerPenColor.Color= Color.Black;
            this.ownerColorPickerPenColor.ColorChanged += new EventHandler(this.ownerColorPickerPenColor_OnColorChanged);

            this.textBoxPenWidth = textBoxPenWidth;
            this.textBoxPenWidth.TextChanged += new EventHandler(this.textBoxPenWidth_OnTextChanged);

            this.btnOpenFileDialog = btnOpenFileDialog;
            this.btnOpenFileDialog.Click += new EventHandler(this.openFileDialog_OnClick);
        }

        public void Initialize(Symbol symbol)
        {
            if (symbol != null)
            {
                this.cur_symbol = symbol;
                // Selects the set entry this symbol came from, matched by id. A null parent_symbol
                // leaves the selection unchanged.
                GlobleManager.symbol_set.SetSelectedSymbol(this.cur_symbol.parent_symbol);
                this.ownerColorPickerPenColor.SetColor(this.cur_symbol.PenColor);
                // Setting Text raises TextChanged when the value differs. That runs
                // OnSelectedSymbolChanged, which replaces cur_symbol with a clone of the selected
                // set entry carrying the picker color and parsed width.
                this.textBoxPenWidth.Text = this.cur_symbol.PenWidth.ToString();

                this.pictureBox1.Invalidate();
                this.pictureBox2.Invalidate();
            }
        }

        /// <summary>
        /// 获取当前选择的符号
        /// </summary>
        /// <returns></returns>
        public Symbol GetCurSymbol()
        {
            return this.cur_symbol;
        }

        /// <summary>
        /// 改变了当前选择的符号，就更新今当前的符号及相关控件
        /// </summary>
        private void OnSelectedSymbolChanged()
        {
            if (GlobleManager.symbol_set.GetSelectedSymbol() == null)
            {
                return;
            }
            this.cur_symbol = GlobleManager.symbol_set.GetSelectedSymbol().Clone();
            if (this.cur_symbol != null)
            {
                // parent_symbol points back to the set entry, so Initialize can reselect it later.
                this.cur_symbol.parent_symbol = GlobleManager.symbol_set.GetSelectedSymbol();
                this.cur_symbol.PenColor = this.ownerColorPickerPenColor.Color;

                int result = 1;
                // Empty or non-numeric text leaves the clone's own width.
                if (int.TryParse(this.textBoxPenWidth.Text, out result))
                {
                    this.cur_symbol.PenWidth = result;
                }
                // Only the preview is repainted; the grid highlight is repainted by the mouse
                // handler.
                this.pictureBox1.Invalidate();
            }
        }

        #region 绘图控件事件
        private void pictureBox1_OnPaint(object sender, PaintEventArgs e)
        {
            if (this.cur_symbol != null)
            {
                // The whole client area is used for the preview.
                RectangleF rect = new RectangleF(this.pictureBox1.ClientRectangle.Left,
                                this.pictureBox1.ClientRectangle.Top, 
                                this.pictureBox1.ClientRectangle.Width, 
                                this.pictureBox1.ClientRectangle.Height);

                this.cur_symbol.Draw(e.Graphics, rect);
            }
        }
           
        private void pictureBox2_OnPaint(object sender, PaintEventArgs e)
        {
            //绘制背景
            GlobleManager.symbol_set.Draw(e.Graphics, (RectangleF)pictureBox2.ClientRectangle);
        }

        private void pictureBox2_OnMouseDown(object sender, MouseEventArgs e)
        {
            // OnMouseDown returns true only when a cell was hit and selected. The grid is redrawn
            // to move the red border before the working symbol is rebuilt.
            if (GlobleManager.symbol_set.OnMouseDown(e, this.pictureBox2.ClientRectangle))
            {
                this.pictureBox2.Invalidate();
                this.OnSelectedSymbolChanged();
            }
        }      

        private void pictureBox2_OnMouseMove(object sender, MouseEventArgs e)
        {
        }
        #endregion

        #region 参数变化事件
        private void ownerColorPickerPenColor_OnColorChanged(object sender, EventArgs e)
        {
            this.OnSelectedSymbolChanged();
        }

        private void ownerColorPickerBrushColor_OnColorChanged(object sender, EventArgs e)
        {
            this.OnSelectedSymbolChanged();
        }

        private void textBoxPenWidth_OnTextChanged(object sender, EventArgs e)
        {
            this.OnSelectedSymbolChanged();
        }
        #endregion

        /// <summary>
        /// 符号选择框中的“…”按鈕事件，打开图像选择对话框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void openFileDialog_OnClick(object sender, EventArgs e)
        {
            Bitmap bitmap = null;
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Filter = "Image Files(*.BMP;*.JPG;*.GIF)|*.BMP;*.JPG;*.GIF|All files (*.*)|*.*";
            openFileDialog.RestoreDirectory = true;

            System.IO.Stream imageStream = null;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    if ((imageStream = openFileDialog.OpenFile()) != null)
                    {
                        using (imageStream)
                        {
                            bitmap = Image.FromStream(imageStream) as Bitmap;
                            // The picture symbol replaces cur_symbol without a parent_symbol and
                            // without the current pen color or width.
                            cur_symbol = new Symbol(SymbolBase.SymbolType.ePicture);
                            // The stream is still open while the image is copied into a new
                            // Bitmap, so the symbol's image does not depend on the stream after
                            // the using block closes it.
                            this.cur_symbol.Image = new Bitmap(bitmap);
                            this.pictureBox1.Invalidate();                           
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception while opening or reading the file is reported in a message box
                    // instead of propagating.
                    MessageBox.Show("错误: 无法读取磁盘. error: " + ex.Message);
                }
            }
        }
       }
}
