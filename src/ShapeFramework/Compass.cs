/*
 * Draws a north-arrow bitmap centred on the shape's single control point at the bitmap's own pixel
 * size, then stores border_rectangle around it in physical coordinates. The bitmap starts from an
 * embedded resource and can be replaced through Filename. CompassAngle stores an angle and
 * invalidates the shape, and PainAngle turns that angle into a bearing text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Utilities.Transform;
using Utilities.Geometry;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.IO;
using VELVEMEX.Properties;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// 指北针类
    /// </summary>
    [Serializable]
    class Compass : RectangleBase
    {

        /// <summary>
        /// 各componet的绘制点和长度参数
        /// </summary>
        CompassRecord _CompassParams;

        const float tmpF1 = 0.45f;
        const float tmpF2 = 0.68f;

        /// <summary>
        /// 位图
        /// </summary>
        Bitmap bmp = new Bitmap(Resources.Compass);

        /// <summary>
        /// 指北针角度
        /// </summary>
        float compass_angle = 0;
        /// <summary>
        /// Setting the angle calls Invalidate so the shape is redrawn.
        /// </summary>
        public float CompassAngle
        {
            set
            {
                compass_angle = value;
                this.Invalidate();
            }
            get
            {
                return compass_angle;
            }
        }

        /// <summary>
        /// 位图文件绝对路径
        /// </summary>
        [CategoryAttribute("Compass")]
        [DisplayName("指北针图片")]
        public string Filename
        {
            // Write-only. A path that does not exist leaves the current bitmap unchanged, and a
            // file that fails to load as an image resets it to the embedded default.
            set
            {

                String path = value;
                //文件存在
                if (File.Exists(path))
                {
                    try
                    {
                        bmp = new Bitmap(path);
                    }
                    catch (Exception ex)
                    {
                        bmp = new Bitmap(Resources.Compass);
                    }
                }
            }
        }

        public Compass(ShapeLayer shape_layer, Utilities.Geometry.Point point, string text)
            : base(shape_layer, point, text)
        {
        }

        public override void Draw(Graphics graphics, TransformMatrix matrix)
        {
            this.BeforeDraw(graphics, matrix);

            if (!Visible)
                return;

            //变换顺序 逻辑转换到视口
            logic_point = this[0].Clone();
            // this[0] is held in physical coordinates, while the image is drawn in logical space
            // at bmp.Width by bmp.Height, so its drawn size does not depend on the matrix.
            matrix.Physics_to_Logic(logic_point);

            Utilities.Geometry.Rectangle rect = Utilities.Geometry.Rectangle.FromCentralPoint(logic_point, bmp.Width / 2, bmp.Height / 2);

            graphics.DrawImage(bmp, rect.ToRectangleF());

            Utilities.Geometry.Point point = rect.CentralPoint;
            matrix.Logic_to_Physics(point);
            // The centre goes back to physical coordinates and the pixel size is multiplied by
            // matrix.resolution, so border_rectangle covers the image in the same space as the
            // control point.
            this.border_rectangle = Utilities.Geometry.Rectangle.FromCentralPoint(point, bmp.Width * matrix.resolution / 2, bmp.Height * matrix.resolution / 2);

            this.AfterDraw(graphics, matrix);
        }

        private void PainCoordLine()
        {
        }

        private void PaintBitmap()
        {
        }

        private void PainAngle()
        {
            // C# % keeps the sign, so -90 stays -90 while 450 becomes 90. Angles between 0 and 180
            // give east-of-north with the angle itself (30 gives 30), and angles above 180 give
            // west-of-north with 360 minus the angle (270 gives 90). Negative angles mirror this
            // (-90 gives west 90, -270 gives east 90), and 0 and ±180 give null.
            float tmpARC = CompassAngle % 360;
            //方向
            String strDirection;

            //角度
            if (tmpARC > 0)
            {
                if (tmpARC < 180)
                    strDirection = "北偏东" + tmpARC;
                else if (tmpARC == 180)
                    strDirection = null;
                else
                    strDirection = "北偏西" + (360 - tmpARC);
            }
            else if (tmpARC == 0)
                strDirection = null;
            else
            {
                if (tmpARC > -180)
                    strDirection = "北偏西" + (-tmpARC);
                else if (tmpARC == -180)
                    strDirection = null;
                else
                    strDirection = "北偏东" + (360 + tmpARC);
            }
        }
	}
}
