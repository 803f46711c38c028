/*
 * List-view item that stores an optional image alongside its text; the single-argument
 * constructors set only one of the two and leave the other unset.
 */
using System.Windows.Forms;
using System.Drawing;

namespace VELVEMEX.CustomControl
{
	public class ImageItem : BaseItem
	{
		private Image image;

		public ImageItem()
		{
		}

		public ImageItem(string text)
		{
			this.Text = text;
		}

		public ImageItem(Image image)
		{
			this.image = image;
		}


		public ImageItem(string text, Image image)
		{
			this.image = image;
			this.Text = text;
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
	}
}
