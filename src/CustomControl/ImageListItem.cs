/*
 * List-view item that stores an ArrayList of images alongside its text. The list is held by
 * reference, so later changes to the list that was passed in show through ImageList.
 */
using System.Windows.Forms;
using System.Collections;


namespace VELVEMEX.CustomControl
{
	public class ImageListItem : BaseItem
	{
		private ArrayList image_list;

		public ImageListItem()
		{
		}

		public ImageListItem(string text)
		{
			this.Text = text;
		}

		public ImageListItem(ArrayList images)
		{
			this.image_list = images;
		}

		public ImageListItem(string text, ArrayList images)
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
	}
}
