/*
 * Subitem that holds a boolean whose Text mirrors it as a yes or no label; DoDraw adds nothing.
 */
using System.Windows.Forms;


namespace VELVEMEX.CustomControl
{
	public class BoolSubItem : BaseSubItem
	{
		private bool is_bool;

		public BoolSubItem()
		{
		}

		public BoolSubItem(bool val)
		{
			this.IsBool = val;
		}

		public bool IsBool
		{
			get
			{
				return this.is_bool;
			}
			// Setting the value rewrites Text too, which keeps the label in step with it.
			set
			{
				this.is_bool = value;
				this.Text = this.is_bool ? "是" : "否";
			}
		}

		public override int DoDraw(DrawListViewSubItemEventArgs e, int x, BaseColumnHeader ch)
		{
			return x;
		}
	}
}
