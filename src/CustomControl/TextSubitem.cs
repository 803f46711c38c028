/*
 * Plain text subitem whose DoDraw draws nothing and returns the given x unchanged.
 */
using System.Windows.Forms;


namespace VELVEMEX.CustomControl
{
	public class TextSubItem : BaseSubItem
	{
		public TextSubItem()
		{
		}

		public TextSubItem(string text)
		{
			this.Text = text;
		}

		public override int DoDraw(DrawListViewSubItemEventArgs e, int x, BaseColumnHeader ch)
		{
			return x;
		}
	}
}
