/*
 * Serializable map icon that draws a picture centred on a point and, when the picture is an
 * animated GIF, plays it. Repaint converts the point to drawing coordinates, starts animation
 * once, advances to the current frame and draws. Each frame change then invalidates the last drawn
 * rectangle, so Repaint runs again.
 */
using System;
using System.Drawing;
using System.IO;

namespace VELVEMEX
{
    /// <summary>
    /// 动画图标：在地图点上显示图片，GIF文件会播放动画
    /// </summary>
    [Serializable]
    class ShapeAnimator : ShapeBase
    {
        /// <summary>
        /// Not serialized, so a deserialized icon has no picture and draws nothing until LoadFile
        /// is called again.
        /// </summary>
        [NonSerialized]
        private Bitmap _AnimatedImage = null;
        private bool _CurrentlyAnimating = false;
        private float _ImageWidth = 0;
        private float _ImageHeight = 0;

        /// <summary>
        /// 图片宽度（像素），0时用图片本身的宽度
        /// </summary>
        public float ImageWidth
        {
            get { return _ImageWidth; }
            set { _ImageWidth = value; }
        }

        /// <summary>
        /// 图片高度（像素），0时用图片本身的高度
        /// </summary>
        public float ImageHeight
        {
            get { return _ImageHeight; }
            set { _ImageHeight = value; }
        }

        public ShapeAnimator()
        {
        }

        public ShapeAnimator(ContainerBase CB, Graphics g, PointF p, string filename)
        {
            Container = CB;
            Graphic = g;
            ControlPoint = p;
            LoadFile(filename);
        }

        /// <summary>
        /// 读入图片文件，文件不存在时不显示。经文件流读入（GIF 的各帧要用到，流不关闭）
        /// </summary>
        public void LoadFile(string filename)
        {
            if (!File.Exists(filename))
            {
                return;
            }
            _AnimatedImage = (Bitmap)Image.FromStream(File.OpenRead(filename));
        }

        /// <summary>
        /// 开始播放动画，每换一帧重绘图标所在的区域
        /// </summary>
        private void Animate()
        {
            // CanAnimate is false for single-frame pictures, so those are drawn without
            // registering; the flag stops a second registration on later repaints.
            if (!_CurrentlyAnimating && ImageAnimator.CanAnimate(_AnimatedImage))
            {
                ImageAnimator.Animate(_AnimatedImage, new EventHandler(this.OnFrameChanged));
                _CurrentlyAnimating = true;
            }
        }

        private void OnFrameChanged(object o, EventArgs e)
        {
            if (Parent != null)
            {
                // Invalidates only the rectangle stored by the previous Repaint.
                Parent.Invalidate(System.Drawing.Rectangle.Round(RectangleSource));
            }
        }

        public override void Repaint(Graphics NewGraphics)
        {
            Graphic = NewGraphics;
            if (_AnimatedImage == null)
            {
                return;
            }
            Animate();
            ImageAnimator.UpdateFrames(_AnimatedImage);

            // Example: with ImageWidth 0 and a 48 by 48 picture the size is 48 by 48; at a
            // converted point of (100, 100) the rectangle becomes (76, 76, 48, 48).
            float width = _ImageWidth > 0 ? _ImageWidth : _AnimatedImage.Width;
            float height = _ImageHeight > 0 ? _ImageHeight : _AnimatedImage.Height;
            // ControlPoint 是物理坐标，转成逻辑坐标后图片居中绘制，大小不随缩放变化
            PointF p = new PointF(ControlPoint.X, ControlPoint.Y);
            GlobleManager.shape_manager.Physics_to_Logic(ref p);
            RectangleSource = new RectangleF(p.X - width / 2, p.Y - height / 2, width, height);
            Graphic.DrawImage(_AnimatedImage, RectangleSource);
            base.Repaint(Graphic);
        }
    }
}
