/*
 * Subitem that draws one optional image at its natural size, centered vertically in the cell and
 * starting at x, then returns x advanced by the image width.
 */
using System.Drawing;
using System.Windows.Forms;


namespace VELVEMEX.CustomControl
{
	public class ImageSubItem : BaseSubItem
	{
		private Image image;

		public ImageSubItem()
		{
		}

		public ImageSubItem(string text)
		{
			this.Text = text;
		}

		public ImageSubItem(Image image)
		{
			this.image = image;
		}

		public ImageSubItem(string text, Image image)
		{
			this.Text = text;
			this.image = image;
		}
		public Image Image
		{
			get
			{
				return this.image;
			}
			set
			{
				this.image = value;
			}
		}

		public override int DoDraw(DrawListViewSubItemEventArgs e, int x, BaseColumnHeader ch)
		{
			// With no image nothing is drawn and x comes back unchanged, so text-only instances
			// paint nothing here.
			if (this.image != null)
			{
				Image image = this.image;
				int y = e.Bounds.Y + e.Bounds.Height / 2 - image.Height / 2;
				e.Graphics.DrawImage(image, x, y, image.Width, image.Height);
				x += image.Width;
			}
			return x;
		}
	}
}
