/*
 * Shows an image file as a marker centred on the shape's first point, sized in screen pixels.
 * LoadFile resolves the name, against the SelectorInfo image folder if it is not an existing path.
 * It picks metafile, animated GIF or bitmap handling by extension, and it can take the image's own
 * size. Draw paints whichever image matches picture_type. For GIFs, the animator's frame callback
 * repaints the area around the last drawn position.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Utilities.Drawing;
using Utilities.Geometry;
using Utilities.Transform;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using Point = Utilities.Geometry.Point;
using Rectangle = Utilities.Geometry.Rectangle;

namespace VELVEMEX.ShapeFramework
{
    [Serializable]
    public class Warning : RectangleBase
    {
        private PictureType picture_type = PictureType.GifFile;
        private const string DefaultPictureName = "Default.gif";
        /// <summary>
        /// One of these three fields holds the image matching picture_type. The others keep
        /// whatever an earlier load left in them.
        /// </summary>
        Metafile emf = null;
        Bitmap bitmap = null;
        Bitmap bmp = null;
        string picture_name = DefaultPictureName;
        [DisplayName("图标名称"), Category("Warning")]
        public string PictureName
        {
            get { return picture_name; }
            // Setting the name reloads the image at once. Changing UseDefaultSize alone takes
            // effect only at the next load.
            set { picture_name = value; LoadFile(); }
        }
        bool use_default_size = true;
        [DisplayName("使用默认大小"), Category("Warning")]
        public bool UseDefaultSize
        {
            get { return use_default_size; }
            set { use_default_size = value; }
        }
        /// <summary>
        /// Names that are not existing paths can load only if a layer is attached.
        /// </summary>
        public Warning(Point point, string picture_name)
        {
            this.Add(point);
            this.picture_name = picture_name;
            LoadFile();
        }

        public Warning(ShapeLayer shape_layer, Point point, string name, string picture_name):base(shape_layer, point, name)
        {
            this.picture_name = picture_name;
            LoadFile();
        }

        private void LoadFile()
        {
            // If neither path exists, the method returns and keeps the image and type loaded
            // before.
            if (!File.Exists(picture_name))
            {
                if (shape_layer == null) return;
                string full_name = shape_layer.ShapeManager.Manager.SelectorInfo.Image + picture_name;
                if (!File.Exists(full_name)) return;
                picture_name = full_name;
            }
            // The extension check ignores case. Anything other than EMF, WMF or GIF is loaded as a
            // bitmap.
            if (picture_name.ToUpper().EndsWith(".EMF") || picture_name.ToUpper().EndsWith(".WMF"))
            {
                picture_type = PictureType.MetaFile;
                // A load failure is swallowed, so the field stays as it was and width and height
                // keep their earlier values.
                try
                {
                    emf = new Metafile(picture_name);
                    if (this.UseDefaultSize)
                    {
                        width = emf.Width;
                        height = emf.Height;
                    }
                }
                catch
                {
                }
            }
            else if(picture_name.ToUpper().EndsWith(".GIF"))
            {
                picture_type = PictureType.GifFile;
                try
                {
                    bmp = Image.FromFile(picture_name) as Bitmap;
                    if (this.UseDefaultSize)
                    {
                        width = bmp.Width;
                        height = bmp.Height;
                        // The GIF is registered for animation only when the default size is used.
                        ImageAnimator.Animate(bmp, OnFrameChanged);
                    }
                }
                catch
                {
                }
            }
            else
            {
                picture_type = PictureType.BmpFile;
                try
                {
                    bitmap = Image.FromFile(picture_name) as Bitmap;
                    if (this.UseDefaultSize)
                    {
                        width = bitmap.Width;
                        height = bitmap.Height;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Invalidates the logic rectangle around logic_point so that each new GIF frame is
        /// repainted. It does nothing until Draw has set logic_point.
        /// </summary>
        private void OnFrameChanged(object o, EventArgs e)
        {
            if (this.logic_point != null)
            {
                Rectangle rectangle = Rectangle.FromCentralPoint(logic_point.X, logic_point.Y, this.Width / 2.0, this.Height / 2.0);
                this.Invalidate(rectangle);
            }
        }

        public override void Draw(Graphics graphics, TransformMatrix matrix)
        {
            if (!this.visible) return;
            if (this.Count <= 0) return;
            BeforeDraw(graphics, matrix);

            //计算绘制坐标
            logic_point = this[0].Clone();
            matrix.Physics_to_Logic(logic_point);

            // The image box is centred on the transformed point, and width and height are used
            // directly as pixels.
            Rectangle logic_rectangle = Rectangle.FromCentralPoint(logic_point.X, logic_point.Y, this.width/ 2.0, this.Height / 2.0);

            switch (picture_type)
            {
                case PictureType.BmpFile:
                    if (bitmap != null)
                    {
                        graphics.DrawImage(bitmap, logic_rectangle.ToRectangleF());
                    }
                    break;
                case PictureType.MetaFile:
                    if (emf != null)
                    {
                        // Metafiles are drawn at their own size and clipped to the box rather than
                        // scaled into it.
                        graphics.DrawImageUnscaledAndClipped(emf, logic_rectangle.ToRectangle());
                    }
                    break;
                case PictureType.GifFile:
                    if (bmp != null)
                    {
                        // Advances animated images to their current frame before drawing.
                        ImageAnimator.UpdateFrames();
                        graphics.DrawImage(this.bmp, logic_rectangle.ToRectangleF());
                    }
                    break;
            }


            // The border rectangle is kept in physical units by converting the pixel size through
            // matrix.resolution.
            this.border_rectangle = Rectangle.FromCentralPoint(this[0], this.Width * matrix.resolution / 2.0, this.Height * matrix.resolution/ 2.0);

            AfterDraw(graphics, matrix);
        }
    }
}
