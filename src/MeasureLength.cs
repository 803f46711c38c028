/*
 * Lets the user draw a polyline on a control and shows its total length beside the cursor. Clicks
 * append points to two arrays kept the same length: screen points for drawing, and
 * manager-converted points for measuring. The last slot of both always follows the mouse, and
 * mouse moves invalidate the shape so Repaint redraws it. Nothing is collected or drawn unless
 * m_IsPause is true, and a left double-click clears it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VELVEMEX.Properties;

namespace VELVEMEX
{
    class MeasureLength: ShapeBase
    {
        /// <summary>
        /// Setting true releases any mouse capture the parent control holds. The double-click
        /// handler clears the backing field directly, so that path skips this setter.
        /// </summary>
        public bool IsPause
        {
            get { return m_IsPause; }
            set
            {
                m_IsPause = value;
                if (m_IsPause && m_ParentControl.Capture)
                    m_ParentControl.Capture = false;
            }
        }
        private Control m_ParentControl;
        private Graphics m_Graphics;
        private string m_Length;
        private Image m_Image;
        private bool m_IsPause;

        /// <summary>
        /// 转换成变量
        /// </summary>
        public Graphics Graphic
        {
            get { return GlobleManager.shape_manager.canvas.graphics; }
            set { GlobleManager.shape_manager.canvas.graphics = value; }
        }

        //变量
        /// <summary>
        /// 存贮点的屏幕坐标（非空间坐标）值
        /// </summary>
        private PointF[] m_Pointes = new PointF[1];
        /// <summary>
        /// 存储换算得到的点的物理坐标值
        /// </summary>
        private PointF[] m_Vales = new PointF[1];


        //构造函数

        public MeasureLength(Control parent)
        {
            m_ParentControl = parent;
            m_Image = Resources._048.ToBitmap();
            m_ParentControl.MouseClick += new MouseEventHandler(m_ParentControl_MouseClick);
            m_ParentControl.MouseMove += new MouseEventHandler(m_ParentControl_MouseMove);
            m_ParentControl.MouseDoubleClick += new MouseEventHandler(m_ParentControl_MouseDoubleClick);

        }

        /// <summary>
        /// Any mouse button fixes the floating last slot at the click and appends a new floating
        /// slot to both arrays.
        /// </summary>
        void m_ParentControl_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_IsPause)
            {
                {
                    m_Pointes[m_Pointes.Length - 1].X = e.X;
                    m_Pointes[m_Pointes.Length - 1].Y = e.Y;
                    PointF pff = new PointF(e.X, e.Y);
                    GlobleManager.shape_manager.Logic_to_Physics(ref pff);
                    m_Vales[m_Vales.Length - 1].X = pff.X;
                    m_Vales[m_Vales.Length - 1].Y = pff.Y;
                    Array.Resize(ref m_Vales, m_Vales.Length + 1);
                    Array.Resize(ref m_Pointes, m_Pointes.Length + 1);
                }
            }
        }
        void m_ParentControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (m_IsPause && e.Button == MouseButtons.Left)
            {
                {
                    if (m_IsPause == true)
                        m_IsPause = false;
                }

            }
        }


        /// <summary>
        /// Moves only the floating last slot, so the last segment follows the cursor.
        /// </summary>
        void m_ParentControl_MouseMove(object sender, MouseEventArgs e)
        {

            if (m_IsPause)
            {

                m_Pointes[m_Pointes.Length - 1].X = e.X;
                m_Pointes[m_Pointes.Length - 1].Y = e.Y;
                PointF pff = new PointF(e.X, e.Y);
                GlobleManager.shape_manager.Logic_to_Physics(ref pff);
                m_Vales[m_Vales.Length - 1].X = pff.X;
                m_Vales[m_Vales.Length - 1].Y = pff.Y;

                Invalidate();
            }

        }
        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            // Two entries are the minimum for a line: one placed point plus the cursor.
            if (m_IsPause == true && m_Pointes.Length >= 2)
            {
                m_Length = CalculateLength(m_Vales);
                Brush brush = new SolidBrush(Color.Black);

                // The polyline runs through the placed points and the cursor. Markers go on placed
                // points only, each shifted 8 pixels up and left.
                Graphic.DrawLines(new Pen(brush, 1), m_Pointes);
                // The label sits 10 pixels right of and below the cursor.
                Graphic.DrawString(m_Length, new Font("宋体", 16), new SolidBrush(Color.Black), new Point((int)m_Pointes[m_Pointes.Length - 1].X + 10, (int)m_Pointes[m_Pointes.Length - 1].Y + 10));
                for (int i = 0; i < m_Pointes.Length - 1; i++)
                {
                    Graphic.DrawImage(m_Image, new Point((int)m_Pointes[i].X - 8, (int)m_Pointes[i].Y - 8));
                }
            }
            base.Repaint(Graphic);
        }

        /// <summary>
        /// 传递参数转换后得到的值Vales（物理坐标值）
        /// </summary>
        /// <param name="pf"></param>
        /// <returns></returns>
        private string CalculateLength(PointF[] pf)
        {
            double x;//(实际上PointF的属性 X 和Y为单精度浮点型)
            double y;
            double PolygonLength = 0;//PolygonLength 多边形长度
            int digits = 3; //可以修改为参数，设计为按1000进制转换

            // Adds the straight distance between each pair of consecutive converted points,
            // without closing the path. For (0,0),(300,400),(300,1000) this gives 500 + 600 =
            // 1100.
            for (int i = 0; i < pf.Length - 1; i++)
            {
                x = Math.Abs(pf[i].X - pf[i + 1].X);
                y = Math.Abs(pf[i].Y - pf[i + 1].Y);
                PolygonLength = PolygonLength + Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2));
            }
            string strLength = string.Empty;
            // Below 1000 the total is shown with three decimals and 米. Otherwise it is divided by
            // 1000 and marked 公里, so 1100 becomes 1.100公里.
            if (PolygonLength < 1000)
            {
                strLength = string.Format("{0:F" + digits + "}", PolygonLength) + "米";
            }
            else
            {
                strLength = string.Format("{0:F" + digits + "}", (PolygonLength / 1000)) + "公里";
            }
            return strLength;

        }
    }
}
