/*
 * Pairs a colour with an optional display name and turns colours into readable labels. ToString
 * prefers the stored name, then the framework's known-colour name, then an "R, G, B" string.
 * GetColorName separately maps five exact opaque RGB values to fixed names.
 */
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace Garletor.Controls
{
    public struct NamedColor
    {
        private Color _Color;
        private string _Name;
        public Color Color
        {
            get { return _Color; }
            set { _Color = value; }
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public NamedColor(Color color, string name)
        {
            _Color = color;
            _Name = name;
        }
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(_Name))
            {
                return _Name;
            }
            else if (_Color.IsKnownColor)
            {
                // Only colours created from a named KnownColor qualify here; Color.FromArgb(255,
                // 0, 0) is not a known colour and falls through to "255, 0, 0".
                return _Color.ToKnownColor().ToString();
            }
            else
            {
                return GetFormattedColorString(_Color);
            }
        }        
        public static string GetColorName(Color color)
        {
            // Any translucent colour skips the name table, so FromArgb(128, 255, 0, 0) yields
            // "255, 0, 0" rather than "Red".
            if (color.A != 255)
            {
                return GetFormattedColorString(color);
            }
            if ((color.R == 0) && (color.G == 0) && (color.B == 0))
            {
                return "Black";
            }
            if ((color.R == 0xff) && (color.G == 0) && (color.B == 0))
            {
                return "Red";
            }
            if ((color.R == 0) && (color.G == 0xff) && (color.B == 0))
            {
                return "Green";
            }
            if ((color.R == 0) && (color.G == 0) && (color.B == 0xff))
            {
                return "Blue";
            }
            if ((color.R == 0xff) && (color.G == 0x66) && (color.B == 0))
            {
                return "Orange";
            }            
            return GetFormattedColorString(color);
        }
       public static string GetFormattedColorString(Color color)
       {
            // Alpha is left out of the result, and a default Color.Empty formats as "0, 0, 0".
            return color.R+ ", " + color.G+ ", " + color.B;
       }
   }
}
