// Stand-in for DevExpress XtraTab (not available here): the tab page a host puts a main control in,
// a WinForms tab page.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
    }
}
