/*
 * Loads an image for binding from a file path or URI string, and returns null for null or empty
 * input. Paths ending in ".dat" are read as bytes, passed through EncryptionHelper.Unprotect and
 * decoded from memory; other strings are loaded as a URI.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace ShowManager.Client.UI.Converters
{
    public class UriToCachedImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            if (!string.IsNullOrEmpty(value.ToString()))
            {
                if (value.ToString().EndsWith(".dat"))
                {
                    using (MemoryStream ms = new MemoryStream(ShowManager.Common.EncryptionHelper.Unprotect(File.ReadAllBytes(value.ToString()))))
                    {
                        var image = new BitmapImage();
                        image.BeginInit();
                        // OnLoad makes EndInit decode the whole stream at once, so the image stays
                        // valid after the using block disposes the MemoryStream.
                        image.CacheOption = BitmapCacheOption.OnLoad;
                        image.StreamSource = ms;
                        image.EndInit();
                        return image;
                    }
                }
                else
                {
                    // Set Image Source
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.UriSource = new Uri(value.ToString());
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    // IgnoreImageCache forces a fresh read of the URI, so a file replaced at the
                    // same path shows its new content instead of a cached copy.
                    image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                    image.EndInit();
                    // Avoid cross-thread operation
                    image.Freeze();

                    // Set Image Source
                    return image;
                }
            }
            else
                return null;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Make two-way conversion impossible
            throw new NotImplementedException("Two way conversion is not supported.");
        }
    }
}
