/*
 * Declares a contract for controls exposing a readable and writable Color.
 */
using System.Drawing;

namespace Garletor.Controls
{
    public interface IColorPicker
    {
        Color Color { get; set; }
    }
}
