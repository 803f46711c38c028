/*
 * Draws one bitmap stretched into a rectangle given in logical coordinates, and falls back to a
 * bundled map image when the given file name is empty or missing.
 */
using System;
using System.Drawing;

namespace VELVEMEX
{
    [Serializable]
    class ShapeImage : ShapeBase
    {
        private Bitmap bmp;
        private string _PictureName = System.Windows.Forms.Application.StartupPath + "\\image\\VELVEMEX\\map.jpg";

        public ShapeImage(ContainerBase CB, string filename, PointF LP, PointF RP)
        {
            Container = CB;
            if (filename != "" && System.IO.File.Exists(filename) == true)
            {
                _PictureName = filename;
            }
            // The bitmap is loaded once here; setting PictureName later changes only the stored
            // path.
            bmp = (Bitmap)(Image.FromFile(_PictureName));
            RectangleSource = new RectangleF(LP.X, LP.Y, RP.X - LP.X, RP.Y - LP.Y);
        }

        public string PictureName
        {
            get
            {
                return _PictureName;
            }
            set
            {
                _PictureName = value;
            }
        }

        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            base.Repaint(Graphic);

            Graphic.Transform = GlobleManager.shape_manager.viewport.TransformMatrix.matrix;
            Graphic.DrawImage(bmp, RectangleSource);
            // Resetting stops the viewport transform from affecting later drawing.
            Graphic.ResetTransform();
        }
    }
}
