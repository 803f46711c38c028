/*
 * Subitem that draws the images of an ArrayList in a row, left to right from the given x, and
 * returns the x just past the last one.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Collections;


namespace VELVEMEX.CustomControl
{
	public class ImageListSubItem : BaseSubItem
	{
		private ArrayList image_list;

		public ImageListSubItem()
		{
		}

		public ImageListSubItem(string text)
		{
			this.Text = text;
		}

		public ImageListSubItem(ArrayList images)
		{
			this.image_list = images;
		}


		public ImageListSubItem(string text, ArrayList images)
		{
			this.Text = text;
			this.image_list = images;
		}
		public ArrayList ImageList
		{
			get
			{
				return this.image_list;
			}

			set
			{
				this.image_list = value;
			}
		}

		public override int DoDraw(DrawListViewSubItemEventArgs e, int x, BaseColumnHeader ch)
		{
			if (this.image_list != null && this.image_list.Count > 0)
			{
				for (int index = 0; index < this.image_list.Count; index++)
				{
					// Each element must be an Image, or this cast throws InvalidCastException.
					Image image = (Image)this.image_list[index];
					// Centers the image vertically using integer division: bounds Y 10, height 20
					// and image height 16 give y = 10 + 10 - 8 = 12.
					int y = e.Bounds.Y + e.Bounds.Height / 2 - image.Height / 2;
					e.Graphics.DrawImage(image, x, y, image.Width, image.Height);
					x += image.Width;
				}
			}
			return x;
		}
	}
}
