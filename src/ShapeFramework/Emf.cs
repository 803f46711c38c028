/*
 * Shape that shows a metafile image centred on its reference point. The image is loaded by the
 * constructor from the selector's Image prefix plus the text, or later through the write-only
 * Filename property. Draw paints it in logical coordinates and then stores a border rectangle in
 * physical coordinates.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Utilities.Geometry;
using Point = System.Drawing.Point;
using Utilities.Drawing;
using DevExpress.XtraBars;
using System.Windows.Forms;
using Utilities.Transform;
using Utilities.Log;
using Graphics = System.Drawing.Graphics;

namespace VELVEMEX.ShapeFramework
{
    [Serializable]
    public class Emf : RectangleBase
    {
        private Metafile emf;
        [System.ComponentModel.Category("Emf")]
        [System.ComponentModel.DisplayName("图片")]
        public string Filename
        {
            set
            {
                string path = value;
                // A missing file, or one that fails to load, leaves the current metafile in place,
                // because the exception is swallowed.
                if (System.IO.File.Exists(path))
                {
                    try
                    {
                        this.emf = new Metafile(path);
                    }
                    catch
                    { }
                }
            }
        }
        /************************** 构造函数 ***********************/
        #region 构造函数
        public Emf(ShapeLayer shape_layer, Utilities.Geometry.Point point, string text)
            : base(shape_layer, point, text)
	    {
            // The path is the selector's Image string joined directly to text. If no file exists
            // there, emf stays null and Draw paints nothing.
            string s_path = shape_layer.ShapeManager.Manager.SelectorInfo.Image + text;
            if (System.IO.File.Exists(s_path))
            {
                this.emf = new Metafile(s_path);
            }
        }
        #endregion

        /*************** 成员方法 **********************************/
        #region 成员方法

        /// <summary>
        /// 重绘图形
        /// </summary>
        /// <param name="graphics">GDI绘图图面</param>
        /// <param name="matrix">坐标转换矩阵</param>
        public override void Draw(Graphics graphics, TransformMatrix matrix)
        {
            if (!Visible) return;

            if (emf != null)
            {
                BeforeDraw(graphics, matrix);

                // 将物理坐标系下的参考点，转换到逻辑坐标系下
                logic_point = this[0].Clone();
                matrix.Physics_to_Logic(logic_point);

                // 计算绘制区域
                Utilities.Geometry.Rectangle rect = Utilities.Geometry.Rectangle.FromCentralPoint(logic_point,
                    emf.Width / 2,emf.Height / 2);

                graphics.DrawImage(emf, rect.ToRectangleF());

                // 基于物理坐标系下的参考点，计算边框矩形
                Utilities.Geometry.Point center = rect.CentralPoint;
                // The border rectangle is rebuilt on every visible draw: the drawn rectangle's
                // centre goes back to physical coordinates, and the image's half-size is
                // multiplied by matrix.resolution.
                matrix.Logic_to_Physics(center);
                
                border_rectangle = Utilities.Geometry.Rectangle.FromCentralPoint(center,
                    emf.Width*matrix.resolution / 2, emf.Height*matrix.resolution/ 2);

                AfterDraw(graphics, matrix);
            }
        }
        #endregion
    }
}
