/*
 * Owner-drawn tooltip that shows an optional title image and title above a two-column table of
 * name and value strings. Assigning TextInfo works out the popup width, the height and the
 * name-column width from the title, the images and the rows as they stand at that moment, so those
 * should be set first. The Popup handler applies the stored size. The Draw handler paints the
 * title band, a separator, one 16-pixel row per entry and a vertical divider. Handle reads the
 * base ToolTip's non-public window handle by reflection.
 */
namespace VELVEMEX.ShapeFramework
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Reflection;

    #endregion

    /// <summary>
    /// The designer toolbox shows the standard ToolTip icon for this class.
    /// </summary>
    [global::System.Drawing.ToolboxBitmapAttribute(typeof(System.Windows.Forms.ToolTip))]
    public class cToolTip : System.Windows.Forms.ToolTip
    {
        private Image m_TitleImage;
        private Image m_TextImage;

        /// <summary>
        /// Each row holds a name in column 0 and a value in column 1. Draw reads both columns of
        /// every row, while sizing reads the value only for rows whose name is not null.
        /// </summary>
        private string[,] m_Text;

        /// <summary>
        /// All three are set by getTooltipSize. m_TextWidth is the offset of the divider and value
        /// column, measured after any text image.
        /// </summary>
        private int m_TextWidth;
        private int m_Width;
        private int m_Height;

        private Font m_TitleFont = new Font("宋体", 9f, System.Drawing.FontStyle.Bold);
        private Font m_TextFont = new Font("MS Sans Serif", 8f, System.Drawing.FontStyle.Regular);

        private bool visible = true;

        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }

        public cToolTip()
        {
            this.InitOwnerDraw();
        }

        public string[,] TextInfo
        {
            set
            {
                this.m_Text = value;
                // The size is fixed here rather than at popup time, so changes to the title or
                // images made after this assignment do not affect it.
                this.getTooltipSize(ref m_Width, ref m_Height, ref m_TextWidth);
            }
        }

        public Image TitleImage
        {
            set
            {
                this.m_TitleImage = value;
            }
        }

        public Image TextImage
        {
            set
            {
                this.m_TextImage = value;
            }
        }

        private void InitOwnerDraw()
        {
            // With OwnerDraw set, the Draw event replaces default painting. The delays are in
            // milliseconds.
            this.OwnerDraw = true;
            this.ReshowDelay = 800;
            this.InitialDelay = 500;
            this.Draw += new DrawToolTipEventHandler(ToolTip_DrawAll);
            this.Popup += new PopupEventHandler(ToolTip_SetSize);
        }

        private void ToolTip_SetSize(object sender, PopupEventArgs e)
        {
            // This uses the size stored by the last TextInfo assignment; before any assignment it
            // is 0 by 0.
            e.ToolTipSize = new Size(this.m_Width, this.m_Height);
        }

        private void ToolTip_DrawAll(object sender, DrawToolTipEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle Bounds = e.Bounds;
            int offsetX = 12;										// 标题的偏移量
            int offsetY = 36;
            int LineY = 0;											// 标题下面一条线的 Y 坐标
            var TextBrush = new SolidBrush(Color.Black);
            var TitleBrush = new SolidBrush(Color.White);
            Color BeginColor = Color.White, EndColor = Color.White;

            using (LinearGradientBrush b = new LinearGradientBrush(Bounds, BeginColor, EndColor, LinearGradientMode.Vertical))
            { g.FillRectangle(b, Bounds); }

            ControlPaint.DrawBorder(g, Bounds, Color.Black, ButtonBorderStyle.Solid);

            // 绘制标题
            Rectangle TitleImageRectangle = Rectangle.Empty;
            // The title image is drawn only when no standard icon is set. It is centered on a
            // 16-pixel slot that starts 12 pixels in, and centered vertically in the 36-pixel
            // band. For example, a 24-pixel image lands at Bounds.X + 8 and Bounds.Y + 6.
            if (ToolTipIcon == ToolTipIcon.None)
            {
                if (m_TitleImage != null)
                {
                    TitleImageRectangle = new Rectangle(
                        Bounds.X + offsetX - (m_TitleImage.Width - 16) / 2,
                        Bounds.Y + (offsetY - m_TitleImage.Height) / 2,
                        m_TitleImage.Width, m_TitleImage.Height);
                    g.DrawImage(m_TitleImage, TitleImageRectangle, 0, 0, m_TitleImage.Width, m_TitleImage.Height, GraphicsUnit.Pixel);
                    // LineY becomes the image's bottom edge. Without an image it stays 0, and the
                    // separator is drawn at y 2.
                    LineY = m_TitleImage.Height + Bounds.Y + (offsetY - m_TitleImage.Height) / 2;
                }
            }

            StringFormat vcenter = new StringFormat();
            vcenter.LineAlignment = StringAlignment.Center;
            if (!string.IsNullOrEmpty(ToolTipTitle))
            {
                Rectangle TitleRectangle;
                // The title starts 3 pixels right of the image, or 12 pixels in when there is
                // none, and is centered vertically in the 36-pixel band.
                int StartX = TitleImageRectangle.IsEmpty ? offsetX : TitleImageRectangle.Right + 3;
                TitleRectangle = new Rectangle(StartX, Bounds.Y, Bounds.Width - StartX, offsetY);
                using (Brush sb = new SolidBrush(Color.Brown))
                {
                    g.DrawString(ToolTipTitle, m_TitleFont, sb, TitleRectangle, vcenter);
                }
            }
            // 绘制标题的下面线
            g.DrawLine(new Pen(Color.Black, 1), new Point(0, LineY + 2), new Point(Bounds.Width, LineY + 2));

            // 绘制文本
            LineY = LineY + 12;
            // Rows begin 12 pixels below LineY. Each row is 16 pixels tall with a light line on
            // its last pixel, and its name starts 2 pixels past any text image.
            int TextImageWidth = m_TextImage != null ? m_TextImage.Width : 0;
            int TitleImageHeight = m_TitleImage != null ? m_TitleImage.Height : 0;

            //绘制表标题
            for (int i = 0; i <= m_Text.GetLength(0) - 1; i++)
            {
                if (m_TextImage != null)
                {
                    // The text image is repeated at x 1 on every row.
                    Rectangle TextImageRectangle = new Rectangle(1, i * 16 + LineY, m_TextImage.Width, m_TextImage.Height);
                    g.DrawImage(m_TextImage, TextImageRectangle, 0, 0, m_TextImage.Width, m_TextImage.Height, GraphicsUnit.Pixel);
                }
                g.DrawString(m_Text[i, 0], m_TextFont, TextBrush, TextImageWidth + 2, LineY + 16 * i);
                g.DrawLine(SystemPens.ButtonFace, new Point(0, (16 * (i + 1) - 1) + LineY), new Point(Bounds.Width, (16 * (i + 1) - 1) + LineY));
            }
            //绘制纵分割线
            g.DrawLine(SystemPens.ButtonFace, new Point(TextImageWidth + m_TextWidth, TitleImageHeight + Bounds.Y + (offsetY - TitleImageHeight) / 2 + 2), new Point((TextImageWidth + m_TextWidth), Bounds.Height));
            //绘制表文本
            for (int i = 0; i <= m_Text.GetLength(0) - 1; i++)
            {
                // Values start 2 pixels right of the divider, which sits at TextImageWidth +
                // m_TextWidth.
                g.DrawString(m_Text[i, 1], m_TextFont, TextBrush, TextImageWidth + m_TextWidth + 2, LineY + 16 * i);
            }
        }

        private void getTooltipSize(ref int T_Width, ref int T_Height, ref int textWidth)
        {
            //计算提示标题的长度    
            int Title_Width = 0;
            T_Height = 0;
            // Title width is estimated at 7 pixels per character plus 20, so a 10-character title
            // gives 90. A title reserves 32 pixels of height.
            if (ToolTipTitle != string.Empty)
            {
                string sTitle = ToolTipTitle.ToString();
                Title_Width = sTitle.Length * 7 + 20;
                T_Height = 32;
            }
            if (ToolTipIcon == ToolTipIcon.None)
            {
                if (m_TitleImage != null)
                {
                    Title_Width = Title_Width + m_TitleImage.Width + 10;
                    // With a title image, the height is replaced by the image height + 10 rather
                    // than added to.
                    T_Height = m_TitleImage.Height + 10;
                }
            }
            //计算提示文本的长度
            int Text_Width = 0;
            int TableName_Width = 0;
            int TableNameLength, TableValueLength;

            for (int i = 0; i < m_Text.GetLength(0); i++)
            {
                if (m_Text[i, 0] != null)
                {
                    // Lengths count bytes in the system default encoding, so a character that
                    // takes two bytes there is given two 7-pixel units.
                    TableNameLength = System.Text.Encoding.Default.GetByteCount(m_Text[i, 0]);
                    TableValueLength = System.Text.Encoding.Default.GetByteCount(m_Text[i, 1]);
                    Text_Width = (Text_Width > TableNameLength + TableValueLength) ? Text_Width : TableNameLength + TableValueLength;
                    TableName_Width = (TableName_Width > TableNameLength) ? TableName_Width : TableNameLength;
                }
            }

            // For example, a widest row with a 4-byte name and a 6-byte value gives 10*7+20 = 90,
            // widened by any text image. The popup takes the larger of this and the title width.
            int length = Text_Width * 7 + 20;
            if (m_TextImage != null)
            {
                length = length + m_TextImage.Width;
            }
            // Each row adds 16 pixels, plus 10 of padding overall, so three rows under a title
            // total 32+48+10 = 90.
            T_Height = T_Height + m_Text.GetLength(0) * 16 + 10;
            T_Width = (length > Title_Width) ? length : Title_Width;
            // The name column is the longest name in bytes times 7, plus 10; Draw places the
            // divider at this width.
            textWidth = TableName_Width * 7 + 10;

        }

        protected IntPtr Handle
        {
            get
            {
                // In design mode zero is returned. Otherwise the base ToolTip's non-public Handle
                // property is read by reflection.
                if (!DesignMode)
                {
                    Type T = typeof(ToolTip);
                    PropertyInfo P = T.GetProperty("Handle", BindingFlags.Instance |
                       BindingFlags.NonPublic);
                    IntPtr h = (IntPtr)P.GetValue(this, null);
                    return h;
                }
                else return IntPtr.Zero;
            }
        }
    }
}
