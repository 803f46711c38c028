/*
 * Declares group-resize and option-state enums and two event delegate signatures, each taking a
 * sender and typed arguments.
 */
using System.Windows.Forms;

namespace VELVEMEX
{
    public enum OnGroupResize
    {
        Move,
        Resize,
        Nothing
    };

    public enum OptionStates
    {
        OS_Select,
        OS_Drag,
        OS_New
    };
    public delegate void ObjectSelected(object sender, PropertyEventArgs e);
    public delegate void OptionChanged(object sender, OptionEventArgs e);

}
