/*
 * Decodes a base64 string into a BitmapImage and freezes it.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
    internal class PluginHelper
    {
        public static void SetupImage([NotNull] BitmapImage argImage, [NotNull] string argBase64)
        {
            argImage.BeginInit();
            // Invalid base64 throws FormatException here. Freeze makes the finished image
            // read-only and usable across threads.
            argImage.StreamSource = new MemoryStream(Convert.FromBase64String(argBase64));
            argImage.EndInit();
            argImage.Freeze();
        }
    }
}
