/*
 * Owner-drawn ToolTip that shows an optional title and image, a divider, and a two-column table of
 * text rows with an optional per-row icon. Assigning TextInfo stores the rows and immediately
 * estimates the popup size and the left column width. The Popup handler applies that size, and the
 * Draw handler lays out the table from the same fields. The estimate reads ToolTipTitle,
 * ToolTipIcon and both images at that moment, so set them before TextInfo, or the size will not
 * reflect them.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;

namespace VELVEMEX
{
    [ToolboxBitmap(typeof(ToolTip))]
    public class cToolTip:ToolTip
    {
        //标题字体
        Font m_TitleFont = new Font("宋体", 9, FontStyle.Bold);
        //正文字体
        Font m_TextFont = new Font("MS Sans Serif", 8, FontStyle.Regular);
        //标题ICO
        Image m_TitleImage;
        //正文ICO
        Image m_TextImage;
        //正文
        String[,] m_Text;
        //正文最大像素长度
        int m_TextWidth;
        //宽
        int m_Width;
        //高
        int m_Height;

        bool visible = true;
        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        //设置标题ico
        public Image TitleImage
        {
            set { m_TitleImage = value; }
        }
        //设置正文ico
        public Image TextImage
        {
            set { m_TextImage = value; }
        }
        //设置正文
        public String[,] TextInfo
        {
            set
            {
                // Column 0 of each row is the left cell and column 1 the right cell; the size is
                // computed here because Popup only reuses the cached width and height.
                m_Text = value;
                // 得到tooltip宽高
                getTooltipSize(ref m_Width, ref m_Height,ref m_TextWidth);
            }
        }
        //构造函数
        public cToolTip()
        {
            InitOwnerDraw();
        }

        private void InitOwnerDraw()
        {
            // With OwnerDraw on, the base ToolTip raises Draw instead of drawing itself, so both
            // handlers must stay attached for the custom size and layout to apply.
            OwnerDraw = true;
            ReshowDelay = 800;
            InitialDelay = 500;
            Draw += new DrawToolTipEventHandler(cToolTip_Draw);
            Popup += new PopupEventHandler(cToolTip_Popup);
        }

        void cToolTip_Popup(object sender, PopupEventArgs e)
        {
            e.ToolTipSize = new Size(m_Width, m_Height);
        }
        
        //绘图
        void cToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle bounds = e.Bounds;
            Point point1;
            Point point2;
            int textOffset = 12;
            int ty = 36;
            int h = 0;
            //标题文字画刷
            Brush b = new SolidBrush(Color.Black);
            Brush b2 = new SolidBrush(Color.White);
            //标题区域背景画刷
            Color col2 = Color.White;
            Color col1 = Color.White;
            using (LinearGradientBrush b3 = new LinearGradientBrush(bounds, col1, col2, LinearGradientMode.Vertical))
            {
                g.FillRectangle(b3, bounds);
            }
            ControlPaint.DrawBorder(g, bounds, Color.Black, ButtonBorderStyle.Solid);
            //标题icon
            Rectangle imgRectangle = Rectangle.Empty;
            // The title image is drawn only when no standard ToolTipIcon is set. A wider image
            // shifts left so it stays centred on a 16-pixel slot at x=12, and it is centred
            // vertically in the 36-pixel title band; h then becomes its bottom edge.
            if (ToolTipIcon == ToolTipIcon.None)
            {
                if (m_TitleImage != null)
                {
                    imgRectangle = new Rectangle(bounds.X + textOffset - (m_TitleImage.Width - 16) / 2, bounds.Y + (ty - m_TitleImage.Height) / 2, m_TitleImage.Width, m_TitleImage.Height);
                    g.DrawImage(m_TitleImage, imgRectangle, 0, 0,
                        m_TitleImage.Width, m_TitleImage.Height, GraphicsUnit.Pixel);
                    h = m_TitleImage.Height + bounds.Y + (ty - m_TitleImage.Height) / 2;
                }
            }

            //标题
            Rectangle rectangle;
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            if (!string.IsNullOrEmpty(ToolTipTitle))
            {
                int left = imgRectangle.IsEmpty ? textOffset : imgRectangle.Right + 3;
                rectangle = new Rectangle(left, bounds.Y, bounds.Width - left, ty);
                using (Brush fontBrush = new SolidBrush(System.Drawing.Color.Brown))
                {
                    g.DrawString(ToolTipTitle, m_TitleFont, fontBrush, rectangle, format);
                }
            }
            //画线
            g.DrawLine(new Pen(Color.Black, 1), new Point(0, h + 2), new Point(bounds.Width, h + 2));
            // The divider sits at h+2, and body rows begin 12 pixels lower. Row i is drawn at y =
            // h + 16*i with a light rule on its last pixel row; with no title image h becomes 12,
            // so row 0's rule is at y=27.
            h += 12;
            int textImageWidth = m_TextImage != null ? m_TextImage.Width : 0;
            //正文
            for (int i = 0; i < m_Text.GetLength(0); i++)
            {
                if (m_TextImage != null)
                {
                    Rectangle r1 = new Rectangle(1, i * 16 + h, m_TextImage.Width,
                       m_TextImage.Height);
                    g.DrawImage(m_TextImage, r1, 0, 0, m_TextImage.Width,
                        m_TextImage.Height, GraphicsUnit.Pixel);
                }

                g.DrawString(m_Text[i, 0], m_TextFont, b, (float)(textImageWidth + 2), (float)(h + 16 * i));

                g.DrawLine(SystemPens.ButtonFace, new Point(0, h + 16 * i + 16 - 1), new Point(bounds.Width, h + 16 * i + 16 - 1));
            }
            //竖线
            g.DrawLine(SystemPens.ButtonFace, new Point(textImageWidth + m_TextWidth, m_TitleImage != null ? m_TitleImage.Height + bounds.Y + (ty - m_TitleImage.Height) / 2 + 2 : h - 10), new Point(textImageWidth + m_TextWidth, bounds.Height));

            //正文
            for (int i = 0; i < m_Text.GetLength(0); i++)
            {
                // Right cells start 2 pixels past the column boundary at textImageWidth +
                // m_TextWidth, the same x as the vertical separator drawn before this loop.
                g.DrawString(m_Text[i, 1], m_TextFont, b, (float)(textImageWidth + m_TextWidth + 2), (float)(h + 16 * i));
            }
        }
        //得到tooltip的宽高
        private void getTooltipSize(ref int T_Width, ref int T_Height,ref int textWidth)
        {
            // Estimates the size from string lengths instead of measuring with the fonts. A title
            // adds 10 pixels per character plus 20 and sets a 32-pixel band, and a title image
            // replaces that band height with its own height plus 10.
            T_Height = 0;
            textWidth = 0;
            //标题大小
            int TitleWidth = 0;
            if (ToolTipTitle != string.Empty)
            {
                string str = ToolTipTitle.ToString();
                TitleWidth = str.Length * 10 + 20;
                T_Height = 32;
            }
            if ((ToolTipIcon == ToolTipIcon.None) && (m_TitleImage != null))
            {
                TitleWidth += m_TitleImage.Width + 10;
                T_Height = m_TitleImage.Height + 10;
            }
            //正文大小
            int maxLength = 0;
            for (int i = 0; i < m_Text.GetLength(0); i++)
            {
                // Rows with a null left cell are ignored for width but still count toward height.
                // Byte counts under Encoding.Default serve as the character measure, so characters
                // that take more bytes widen the estimate.
                if (m_Text[i, 0] != null)
                {
                    int a = Encoding.Default.GetByteCount(m_Text[i, 0]);
                    int b = Encoding.Default.GetByteCount(m_Text[i, 1]);
                    maxLength = maxLength > a + b ? maxLength : (a + b);
                    textWidth = textWidth > a ? textWidth : a;
                }
            }

            int TextWidth = maxLength * 10 + 20;
            if (m_TextImage != null)
                TextWidth += m_TextImage.Width;
            T_Height = T_Height + m_Text.GetLength(0) * 16 + 10;
            T_Width = TextWidth > TitleWidth ? TextWidth : TitleWidth;
            // For example, title "Info" and rows ("Name","Alpha") and ("Id","7") with no images
            // give TitleWidth 60, maxLength 9, width 110, height 32+2*16+10=74, and a left column
            // of 4*7+10=38 pixels.
            textWidth = textWidth * 7 + 10;
        }

        protected IntPtr Handle
        {
            get
            {
                // Reads the base ToolTip's non-public Handle through reflection; in design mode it
                // returns IntPtr.Zero without touching it.
                if (!this.DesignMode)
                {
                    Type t = typeof(ToolTip);
                    PropertyInfo hwnd = t.GetProperty("Handle",
                        BindingFlags.NonPublic | BindingFlags.Instance);
                    IntPtr h = (IntPtr)hwnd.GetValue(this, null);
                    return h;
                }
                return IntPtr.Zero;
            }
        }
    } 
}
