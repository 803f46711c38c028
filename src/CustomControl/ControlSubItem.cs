/*
 * Subitem that only stores a Windows Forms control; its DoDraw paints nothing and returns x
 * unchanged.
 */
using System.Windows.Forms;


namespace VELVEMEX.CustomControl
{
	public class ControlSubItem : BaseSubItem
	{
		private System.Windows.Forms.Control control;

		public ControlSubItem()
		{
		}

		public Control Control
		{
			get
			{
				return this.control;
			}
			set
			{
				this.control = value;
			}
		}

		public override int DoDraw(System.Windows.Forms.DrawListViewSubItemEventArgs e, int x, BaseColumnHeader ch)
		{
			return x;
		}
	}
}
