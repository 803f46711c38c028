/*
 * A drop-down line picker that draws a horizontal sample line with its current pen across the
 * anchor area; the drop-down lists default lines, and double-clicking a line sub-item replaces the
 * pen, forwards the event to subscribers, then closes the list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garletor.Controls;
using Utilities.Drawing;
using VELVEMEX.CustomControl;
using System.Drawing.Drawing2D;
namespace CustomDropDownControl
{
    [Serializable]
    public partial class OwnerLinePicker : DropDownControl
    {
        /// <summary>
        /// Starts as a black pen so the anchor shows a line before any selection.
        /// </summary>
        Utilities.Drawing.Pen pen = new Utilities.Drawing.Pen(Color.Black);

        public Utilities.Drawing.Pen Pen
        {
            get
            {
                return pen;
            }
        }
        /// <summary>
        /// DashStyle, Color and Width read and change whichever pen object is current, including
        /// one taken from a list item.
        /// </summary>
        public DashStyle DashStyle
        {
            get { return pen.DashStyle; }
            set { pen.DashStyle = value; }
        }

        public Color Color
        {
            get
            {
                return pen.Color;
            }
            set
            {
                pen.Color = value;
            }
        }

        public int Width
        {
            get
            {
                // The cast truncates a fractional pen width, so 2.5 reads back as 2.
                return (int)pen.Width;
            }
            set
            {
                pen.Width = value;
            }
        }

        public delegate void SubitemDoubleClickedEventHandler(object sender, CustomListView.SubItemEventArgs e);

        public event SubitemDoubleClickedEventHandler SubitemDoubleClicked;

        public OwnerLinePicker()
        {
            InitializeComponent();
            InitializeDropDown(lineListView1);
            lineListView1.InitializeDefaultLines();
            
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (pen != null)
            {
                    int x, y;
                    x = AnchorClientBounds.X;
                    // The line starts at the row's middle, raised by half the pen width; with Y 0,
                    // Height 21 and pen width 4, y is 0 + 10 - 2 = 8.
                    y = AnchorClientBounds.Y + AnchorClientBounds.Height / 2 - (int)(pen.Width / 2);
                    e.Graphics.DrawLine(pen.ToPen(), x, y, x + AnchorClientBounds.Width, y);   
            }

        }

        private void lineListView1_subitemDoubleClicked(object sender, CustomListView.SubItemEventArgs e)
        {
            LineSubItem item = e.SubItem as LineSubItem;
            if (item != null)
            {
                pen = item.Pen;
            }

            // Subscribers get the picker as sender and the list view's arguments, even when the
            // sub-item was not a LineSubItem, and before the drop-down closes.
            if(SubitemDoubleClicked != null)
            {
                SubitemDoubleClicked(this, e);
            }

            CloseDropDown();
        }

        private void lineListView1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
