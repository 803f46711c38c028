/*
 * Swallows mouse-wheel input: the empty override skips both scrolling and the MouseWheel event.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace VELVEMEX
{
	/// <summary>
	/// 无滚轮鼠标Panel
	/// </summary>
	internal class NoMouseWheelPanel : Panel
	{
		protected override void OnMouseWheel(MouseEventArgs e)
		{
		}
	}
}
