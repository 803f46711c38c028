/*
 * Lists line styles as drawn sample lines. InitializeDefaultLines adds one black 2-pixel row per
 * preset DashStyle, and LineSubItem.DoDraw paints each row's pen as a horizontal line across its
 * cell.
 */
using System.Drawing;

using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VELVEMEX.CustomControl
{
    public class LineListView : CustomListView
    {
        public LineListView()
        {
        }

        public void InitializeDefaultLines()
        {
            Columns.Add(new BaseColumnHeader("等级", 0));
            Columns.Add(new BaseColumnHeader("线条", 160));

            BeginUpdate();

            // Casting 0 to 4 to DashStyle gives Solid, Dash, Dot, DashDot and DashDotDot, stopping
            // before Custom.
            for (int i = 0; i < 5; i++)
            {
                System.Drawing.Pen pen = new System.Drawing.Pen(Color.Black);
                pen.DashStyle = (DashStyle)i;
                pen.Width = 2.0f;
                BaseItem lki = new BaseItem("");
                LineSubItem bsi = new LineSubItem(pen);
                lki.SubItems.Add(bsi);
                // Tag holds the System.Drawing.Pen itself, while the subitem sets its own
                // Utilities.Drawing.Pen field from it through FromPen.
                lki.Tag = pen;
                Items.Add(lki);
            }

            EndUpdate();
        }
    }

    public class LineSubItem : BaseSubItem
    {
        public Utilities.Drawing.Pen Pen { get { return pen; } set { pen = value; } }
        private Utilities.Drawing.Pen pen = new  Utilities.Drawing.Pen(Color.Black);

        public LineSubItem(Utilities.Drawing.Pen pen)
        {
            this.pen = pen;
        }
        public LineSubItem(DashStyle line_type, Color line_color, int line_width)
        {
            pen.DashStyle = line_type;
            pen.Color = line_color;
            pen.Width = line_width;
        }
        public LineSubItem(System.Drawing.Pen pen)
        {
            this.pen.FromPen(pen);
        }

        public void SetPen(DashStyle line_type, Color line_color, int line_width)
        {
            pen.DashStyle = line_type;
            pen.Color = line_color;
            pen.Width = line_width;
        }

        public override int DoDraw(DrawListViewSubItemEventArgs e, int x, BaseColumnHeader ch)
        {
            int y;
            // Centres the line vertically, moving up by half the pen width so a thick line stays
            // centred; e.g. bounds Y 20, height 16 and pen width 2 give y = 20 + 8 - 1 = 27.
            y = e.Bounds.Y + e.Bounds.Height / 2 - (int)(pen.Width / 2);
            e.Graphics.DrawLine(pen.ToPen(), x, y, x + e.Bounds.Width, y);
         
            // Returns the x just past this cell's width.
            x += e.Bounds.Width;
            return x;
        }
    }
}
