using System.IO;
using System.Windows.Media.Imaging;

namespace GARTARO.C1.Framework.Extensions
{
    /// <summary>
    /// Conversions between image bytes and WPF images.
    /// </summary>
    public static class ImageExtensions
    {
        public static BitmapImage ToBitmapImage(this byte[] argBytes)
        {
            var image = new BitmapImage();
            using (var stream = new MemoryStream(argBytes))
            {
                image.BeginInit();
                // OnLoad decodes the stream during EndInit, so it can be closed afterwards.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
            }
            image.Freeze();
            return image;
        }

        public static byte[] ImageToByte(this BitmapSource argImage)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(argImage));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }
    }
}
