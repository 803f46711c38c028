/*
 * Holds the current drawing settings (font, pen, fill brush, line width and colour), defaulting to
 * black at width 1. The LineWidth and Color setters push their value into the pen, and Color also
 * replaces the brush, so the pen, brush and stored values stay consistent. The pen and brush are
 * not serialized and are rebuilt from the stored colour and width.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace VELVEMEX
{
    [Serializable]
    class CurrentOperateState
    {
        public Font Font
        {
            get
            {
                return this._font;
            }
            set
            {
                this._font = value;                
            }
        }
        public Pen Pen
        {
            get
            {
                return this._pen;
            }
            set
            {
                this._pen = value;              
            }
        }
        public Brush ShapeBrush
        {
            get
            {
                return this._shapebrush;
            }
            set
            {
                this._shapebrush = value;               
            }
        }
        public float LineWidth
        {
            get
            {
                return this._lineWidth;
            }
            set
            {
                _lineWidth = value;
                // The pen can be null after deserialization because its field is NonSerialized, so
                // it is recreated from the stored colour before the width is applied.
                if (_pen == null) _pen = new Pen(_color, value);
                _pen.Width = value;
            }
        }
        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
                if (_pen == null) _pen = new Pen(_color, _lineWidth);
                _pen.Color = _color;
                // A new SolidBrush is made on each colour change, so ShapeBrush matches Color
                // after this setter runs.
                _shapebrush = new SolidBrush(_color);
            }
        }
        #region 成员变量
        private Font _font = new Font("宋体", 8, FontStyle.Regular);
        [NonSerialized]
        private Pen _pen = new Pen(Color.Black, 1);
        [NonSerialized]
        private Brush _shapebrush = new SolidBrush(Color.Black);
        private float _lineWidth = 1;
        private Color _color = Color.Black;
        
        #endregion

        public CurrentOperateState()
        {
 
        }
    }
}
