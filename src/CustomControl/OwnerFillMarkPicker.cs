/*
 * A drop-down picker that shows the chosen fill brush in its anchor area; the drop-down hosts a
 * list of fill-mark images, and double-clicking a brush sub-item stores that brush and closes the
 * list, so later paints fill the anchor with it.
 */
using System.Drawing;
using System.Windows.Forms;
using Garletor.Controls;
using VELVEMEX.CustomControl;
namespace VELVEMEX.CustomControl
{
    public partial class OwnerFillMarkPicker : DropDownControl
    {
        private Utilities.Drawing.Brush brush;
        public Utilities.Drawing.Brush Brush
        {
            get { return brush; }
            set { brush = value; }
        }


        public OwnerFillMarkPicker()
        {
            InitializeComponent();
            // InitializeComponent must run first so that fillMarkListView1 exists before it is
            // registered as the drop-down content.
            InitializeDropDown(fillMarkListView1);
            fillMarkListView1.InitializeDefaultFillMarkImages();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Until a brush is picked or assigned, only the base drawing appears.
            if (brush != null)
            {
                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                path.AddRectangle(AnchorClientBounds);
                e.Graphics.FillPath(brush.ToBrush(), path);
            }
        }

        private void fillMarkListView1_subitemDoubleClicked(object sender, CustomListView.SubItemEventArgs e)
        {
            // Other sub-item types leave the brush unchanged, but the drop-down still closes.
            BrushSubItem item = e.SubItem as BrushSubItem;
            if (item != null)
            {
                brush = ((BrushSubItem)item).Brush;
            }
            CloseDropDown();
        }
    }
}
