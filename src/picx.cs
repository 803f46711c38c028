/*
 * Displays an animated bitmap, loaded from a file, at a fixed point inside a PictureBox that fills
 * its parent. Painting starts the animation on first use; each frame change invalidates the
 * control so the next paint draws the current frame, and disposal stops the animation.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using ParamParse;

namespace VELVEMEX
{
    public class picx : PictureBox
    {
        Point PicPoint;
        public picx(string iPicName, Point P,PictureBox myPictureBox)
        {
            this.Parent = myPictureBox;
            this.Dock = DockStyle.Fill;

            animatedImage = new Bitmap(iPicName);

            PicPoint = new Point(P.X, P.Y);

        }
        Bitmap animatedImage;
        bool currentlyAnimating = false;
        public void Animate()
        {
            // The flag keeps the handler from being registered again, since OnPaint calls this on
            // every paint.
            if (!currentlyAnimating)
            {
                ImageAnimator.Animate(animatedImage, new EventHandler(this.OnFrameChanged));
                currentlyAnimating = true;
            }
        }

        private void OnFrameChanged(object o, EventArgs e)
        {
            //	Force a call to OnPaint.
            this.Invalidate();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Animate();
            // Moves the bitmap to its current frame before it is drawn.
            ImageAnimator.UpdateFrames();

            //	Draw the next frame in the animation.
            e.Graphics.DrawImage(this.animatedImage, PicPoint);
        }
        protected override void Dispose(bool disposing)
        {
            // Unregisters the handler only if Animate registered it.
            if (disposing && currentlyAnimating)
            {
                ImageAnimator.StopAnimate(animatedImage, new EventHandler(this.OnFrameChanged));
                currentlyAnimating = false;
            }
            base.Dispose(disposing);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Only clicks with X from 96 to 104 pixels show the message.
            if (e.X > 95 && e.X < 105)
            {
                MessageBox.Show("asldjflad");                
            }
        }
       
    }

}
