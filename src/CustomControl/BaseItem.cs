/*
 * List-view item base class; the text constructor sets the displayed Text.
 */
using System.Windows.Forms;

namespace VELVEMEX.CustomControl
{
	public class BaseItem : ListViewItem
	{
		public BaseItem()
		{
		}

		public BaseItem(string text)
		{
			this.Text = text;
		}
	}
}
