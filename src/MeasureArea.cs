/*
 * Lets the user outline a polygon on a control and shows its area while points are placed. Mouse
 * handlers on the parent control fill two arrays of equal length: screen points for drawing, and
 * the same points converted by the shape manager for measuring. Mouse moves invalidate the shape,
 * and Repaint then fills the polygon and labels it with the text from CalculateArea. Nothing is
 * collected or drawn unless m_IsPause is true, and a left double-click clears it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VELVEMEX.Properties;

namespace VELVEMEX
{
    class MeasureArea: ShapeBase
    {
        /// <summary>
        /// True means points are being collected. Setting it true also releases any mouse capture
        /// the parent holds, but the double-click handler clears the field directly and skips this.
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
        private string m_Area;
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
        private PointF[] m_Pointes = new PointF[1];
        /// <summary>
        /// Index i holds the converted coordinates of screen point i in m_Pointes. The last slot of
        /// both arrays is a floating point that tracks the cursor, not a placed vertex.
        /// </summary>
        private PointF[] m_Vales = new PointF[1];

        //构造函数

        public MeasureArea(Control parent)
        {
            m_ParentControl = parent;
            m_Image = Resources._048.ToBitmap();
            m_ParentControl.MouseClick += new MouseEventHandler(m_ParentControl_MouseClick);
            m_ParentControl.MouseMove += new MouseEventHandler(m_ParentControl_MouseMove);
            m_ParentControl.MouseDoubleClick += new MouseEventHandler(m_ParentControl_MouseDoubleClick);
        }

        void m_ParentControl_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_IsPause)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Fixes the floating slot at the click, then grows both arrays by one so the
                    // new last slot floats. After two clicks the arrays hold three entries.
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
            if (m_IsPause)
            {
                if (e.Button == MouseButtons.Left)
                {
                    m_IsPause = false;
                }

            }
        }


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
            if (m_IsPause == true)
            {

                // The floating point is included, so the area shown is for the polygon closed
                // through the cursor.
                m_Area = CalculateArea(m_Vales);
                // Length 2 is one placed point plus the cursor, which can only be drawn as a line.
                // From length 3 the polygon is filled and labelled 10 pixels right of and below
                // the cursor.
                if (m_Pointes.Length == 2)
                {
                    Graphic.DrawLine(new Pen(Color.FromArgb(100, 0, 100, 255), 1), m_Pointes[m_Pointes.Length - 2], m_Pointes[m_Pointes.Length - 1]);
                }
                if (m_Pointes.Length > 2)
                {
                    Brush brush = new SolidBrush(Color.FromArgb(100, 0, 100, 255));
                    Graphic.FillPolygon(brush, m_Pointes);
                    Graphic.DrawString(m_Area, new Font("宋体", 16), new SolidBrush(Color.Black), new Point((int)m_Pointes[m_Pointes.Length - 1].X + 10, (int)m_Pointes[m_Pointes.Length - 1].Y + 10));
                }
                // Stops before the floating slot, so markers go on placed points only, each
                // shifted 8 pixels up and left.
                for (int i = 0; i < m_Pointes.Length - 1; i++)
                {
                    Graphic.DrawImage(m_Image, new Point((int)m_Pointes[i].X - 8, (int)m_Pointes[i].Y - 8));
                }
            }
            base.Repaint(Graphic);
        }
        private string CalculateArea(PointF[] pp)
        {
            double Area;
            double PolygonLength = 0;
            int digits = 3;//可以修改为参数，设计为按1000进制转换
            if (pp.Length < 3)
            {
                PolygonLength = Convert.ToDouble(string.Format("{0:F" + digits + "}", PolygonLength));
                return string.Empty;
            }
            Area = 0;
            // Shoelace formula: sum each edge's cross term, including the closing edge from the
            // last point back to the first, then halve the absolute value. For
            // (0,0),(10,0),(10,10),(0,10) the terms are 0, 100, 100 and 0, giving 100.
            for (int i = 0; i < pp.Length - 1; i++)
            {
                Area += pp[i].X * pp[i + 1].Y - pp[i + 1].X * pp[i].Y;
            }
            Area += pp[pp.Length - 1].X * pp[0].Y - pp[0].X * pp[pp.Length - 1].Y;
            Area = Math.Abs(Area * 0.5);

            //计算周长
            for (int i = 1; i < pp.Length + 1; i++)
            {
                if (i == 1)
                {
                    PolygonLength = Math.Sqrt((Math.Pow((pp[0].X - pp[i].X), 2) + Math.Pow((pp[0].Y - pp[i].Y), 2)));
                }
                else if (i < pp.Length)
                {
                    PolygonLength = PolygonLength + Math.Sqrt((Math.Pow((pp[i - 1].X - pp[i].X), 2) + Math.Pow((pp[i - 1].Y - pp[i].Y), 2)));
                }
                else if (i == pp.Length)
                {
                    PolygonLength = PolygonLength + Math.Sqrt((Math.Pow((pp[0].X - pp[i - 1].X), 2) + Math.Pow((pp[0].Y - pp[i - 1].Y), 2)));
                }
            }

            string sArea = string.Empty;
            // Areas below 100000 are shown with three decimals and ㎡. Larger ones are divided by
            // 1000000 and marked k㎡, so 250000 becomes 0.250k㎡.
            if (Area < 100000)
            {
                sArea = string.Format("{0:F" + digits + "}", Area) + "㎡";
            }
            else
            {
                sArea = string.Format("{0:F" + digits + "}", (Area / 1000000)) + "k㎡";
            }
            return sArea;
        }
    }
}
