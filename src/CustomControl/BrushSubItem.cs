/*
 * Subitem that paints a brush swatch into its cell and reports the brush color when it is a solid
 * brush.
 */
using System.Windows.Forms;
using System.Drawing;
using Utilities.Drawing;

namespace VELVEMEX.CustomControl
{
	public class BrushSubItem : BaseSubItem
	{
		private Utilities.Drawing.Brush brush;

		public BrushSubItem(Utilities.Drawing.Brush brush)
		{
			this.brush = brush;
		}

		public Utilities.Drawing.Brush Brush
		{
			get
			{
				return this.brush;
			}

			set
			{
				this.brush = value;
			}
		}

		public Color Color
		{
			get
			{
				// Any non-solid brush, or a null one, reports Black.
				if(this.brush is Utilities.Drawing.SolidBrush)
                    return (this.brush as Utilities.Drawing.SolidBrush).Color;
				else
					return Color.Black;
			}
		}

		public override int DoDraw(DrawListViewSubItemEventArgs e, int x, BaseColumnHeader ch)
		{
			if(this.brush != null)
			{
				Rectangle rect = e.Bounds;
                // Shrinks the cell by 4 pixels per side, so a 100x20 cell gives a 92x12 swatch.
                rect.Inflate(-4, -4);
				e.Graphics.FillRectangle(this.Brush.ToBrush(), rect);
				// Advances by the full cell width. With no brush, x is returned unchanged.
				x += e.Bounds.Width;
			}
			return x;
		}
	}
}
