/*
 * Builds an animated GIF in memory from System.Drawing bitmaps. The constructor makes a canvas of
 * the given size holding one blank frame. AddImage converts each bitmap, scales it to that size
 * and appends it with its delay and disposal, dropping the blank frame after the first append.
 * Image and SaveFile encode the frames collected so far.
 */
using System;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Gif;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// 动画GIF：逐帧加入位图（缩放到GIF的大小），循环播放。编码由 SixLabors.ImageSharp 完成。
    /// </summary>
    public class ImageGif
    {
        /// <summary>
        /// 帧显示后的处理方式
        /// </summary>
        public enum DisposalMethod
        {
            /// <summary>
            /// Values are cast to GifDisposalMethod by number, so this order must match that enum.
            /// </summary>
            NoDisposalSpecified,
            NoDisposalImage,
            RestoreBackground,
            RestorePrevious
        }

        private Image<Rgba32> gif;
        private bool empty = true;

        public ImageGif(ushort width, ushort height)
        {
            gif = new Image<Rgba32>(width, height);
            // A repeat count of 0 makes the GIF loop without end.
            gif.Metadata.GetGifMetadata().RepeatCount = 0;
        }

        /// <summary>
        /// 加入一帧
        /// </summary>
        /// <param name="bitmap">帧图像</param>
        /// <param name="delay">显示时间（1/100秒）</param>
        /// <param name="local_color_table">各帧是否用自己的调色板（对整个GIF有效，以最后一次为准）</param>
        /// <param name="disposal">显示后的处理方式</param>
        public void AddImage(System.Drawing.Bitmap bitmap, int delay, bool local_color_table, DisposalMethod disposal)
        {
            MemoryStream stream = new MemoryStream();
            // The bitmap goes through PNG in memory so ImageSharp can load it.
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;
            using (Image<Rgba32> frame_image = SixLabors.ImageSharp.Image.Load<Rgba32>(stream))
            {
                frame_image.Mutate(x => x.Resize(gif.Width, gif.Height));
                ImageFrame<Rgba32> frame = gif.Frames.AddFrame(frame_image.Frames.RootFrame);
                GifFrameMetadata metadata = frame.Metadata.GetGifMetadata();
                // The delay is stored as given, in hundredths of a second: 50 shows the frame for
                // half a second.
                metadata.FrameDelay = delay;
                metadata.DisposalMethod = (GifDisposalMethod)disposal;
            }
            gif.Metadata.GetGifMetadata().ColorTableMode = local_color_table ? GifColorTableMode.Local : GifColorTableMode.Global;
            // 构造时的空白帧在第一帧加入后去掉
            if (empty)
            {
                // If no frame is ever added, the blank frame remains and is what Image and
                // SaveFile output.
                gif.Frames.RemoveFrame(0);
                empty = false;
            }
        }

        /// <summary>
        /// GIF图像（可直接给 PictureBox 显示动画）
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                MemoryStream stream = new MemoryStream();
                gif.SaveAsGif(stream);
                stream.Position = 0;
                // Each call encodes the whole GIF again into a new stream.
                return System.Drawing.Image.FromStream(stream);
            }
        }

        public void SaveFile(string file_name)
        {
            // The target directory is created first, so a path into a missing folder still saves.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file_name)));
            gif.SaveAsGif(file_name);
        }
    }
}
