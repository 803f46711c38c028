/*
 * Serializable legend that draws one outlined colour box per contour level, with its elevation to
 * the right, starting at ControlPoint and stacking downward. LinkIsolines attaches the contour set
 * and places the legend. Repaint reads the levels and each level's isoline brush anew on every
 * draw.
 */
using System;
using System.Drawing;
using ContourMap;

namespace VELVEMEX
{
    /// <summary>
    /// 颜色分级：等值线各级别的色块和高程，画在画布右侧，高值在上
    /// </summary>
    [Serializable]
    class ShapeColorLevel : ShapeBase
    {
        /// <summary> 色块宽度（像素） </summary>
        private const float GridWidth = 30;
        /// <summary> 色块高度（像素） </summary>
        private const float GridHeight = 16;

        private Isolines _Isolines;

        public ShapeColorLevel()
        {
            ShapeName = "ShapeColorLevel";
            CanDrag = true;
            IsLogicCoord = true;
        }

        /// <summary>
        /// 连到等值线，只有填充色带时才显示
        /// </summary>
        public void LinkIsolines(Isolines isolines)
        {
            _Isolines = isolines;
            IsVisible = isolines.Filled;
            // Default place is 100 pixels left of the canvas's right edge and 40 pixels down.
            ControlPoint = new PointF((float)this.Canvas.Width - 100, 40);
        }

        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            if (_Isolines == null || _Isolines.levels.Count == 0)
            {
                return;
            }
            int count = _Isolines.levels.Count;
            Pen pen = new Pen(Color.Black, 1);
            Brush textbrush = new SolidBrush(Color.Black);
            for (int i = 0; i < count; i++)
            {
                // Levels are read in reverse: with 3 levels, i = 0 draws levels[2] at
                // ControlPoint.Y and i = 2 draws levels[0] 32 pixels lower.
                Level level = _Isolines.levels[count - 1 - i];
                RectangleF r = new RectangleF(ControlPoint.X, ControlPoint.Y + i * GridHeight, GridWidth, GridHeight);
                Isoline line = _Isolines.GetIsoline(level.Elevation);
                // Levels whose isoline is missing or has no brush get an outline only.
                if (line != null && line.brush != null)
                {
                    Graphic.FillRectangle(line.brush.ToBrush(), r);
                }
                Graphic.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                Graphic.DrawString(level.Elevation.ToString("F1"), Font, textbrush, r.Right + 4, r.Top + (GridHeight - Font.Height) / 2);
            }
            // 60 pixels are reserved for the elevation labels beside the 30-pixel boxes.
            RectangleSource = new RectangleF(ControlPoint.X, ControlPoint.Y, GridWidth + 60, count * GridHeight);
            base.Repaint(Graphic);
        }
    }
}
