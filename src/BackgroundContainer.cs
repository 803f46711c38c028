/*
 * Builds a background layer holding one image shape that stretches a map picture across the whole
 * canvas. The constructor records the layer type, calls DoConversion, then adds the image shape to
 * the inherited ShapeControl. If the picture file is absent, the layer stays empty.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Utilities.Geometry;
using DevExpress.XtraTreeList.Nodes;
using System.IO;

namespace VELVEMEX
{
    /// <summary>
    /// 背景图层
    /// </summary>
    [Serializable]
    internal class BackgroundContainer : ContainerBase
    {
        public BackgroundContainer(string GraphicType)
        {
            this.GraphicType = GraphicType;
            DoConversion();
            this.CreateBackGroundImageShapes();
        }

        public void DoConversion()
        {            

        }

        /// <summary>
        /// 根据程序目录下的背景图片文件生成背景
        /// </summary>
        private void CreateBackGroundImageShapes()
        {
            // The loop body runs exactly once, for i equal to 0.
            for (int i = 0; i < 1; i++)
            {
                PointF LeftTopPoint = new PointF(0, 0);
                PointF RightBottomPoint = new PointF((float)GlobleManager.shape_manager.canvas.Width, (float)GlobleManager.shape_manager.canvas.Height);
                // Both corners are passed to Logic_to_Physics by reference, so the shape receives
                // the converted values.
                GlobleManager.shape_manager.Logic_to_Physics(ref LeftTopPoint);
                GlobleManager.shape_manager.Logic_to_Physics(ref RightBottomPoint);

                String FileName = Application.StartupPath + @"\image\VELVEMEX\map.jpg";
                // The picture is looked up under the application's startup directory. A missing
                // file adds no shape and raises no error.
                if (File.Exists(FileName))
                {
                    ShapeImage shape = new ShapeImage(this, FileName,
                        LeftTopPoint,
                        RightBottomPoint);
                    // The corners are already converted, so the shape is marked as not using
                    // logical coordinates.
                    shape.IsLogicCoord = false;
                    this.ShapeControl.AddShapeList(shape);
                }
            }
        }
    }
}
