/*
 * Abstract list-view subitem whose subclasses draw themselves through DoDraw, which takes a
 * starting x and returns an x.
 */
using System.Windows.Forms;

namespace VELVEMEX.CustomControl
{
	public abstract class BaseSubItem : ListViewItem.ListViewSubItem
	{
		public abstract int DoDraw(DrawListViewSubItemEventArgs e, int x, BaseColumnHeader ch);

		public BaseSubItem()
		{
		}

		public BaseSubItem(string text)
		{
			this.Text = text;
		}
	}
}
