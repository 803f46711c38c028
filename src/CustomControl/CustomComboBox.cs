using System.Windows.Forms;

namespace VELVEMEX.CustomControl
{
	public class CustomComboBox : ComboBox
	{
	}
}
