/*
 * Renders the bound value's string form as a 250×250 QR code image for WPF, or returns null for a
 * null value; conversion is one-way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ShowManager.Client.UI.Converters
{
    public class QRCodeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            // A zero margin drops the quiet zone around the code, and UTF-8 with ECI disabled
            // encodes text as UTF-8 bytes without writing an ECI marker into the symbol.
            ZXing.QrCode.QrCodeEncodingOptions options = new ZXing.QrCode.QrCodeEncodingOptions
            {
                Height = 250,
                Width = 250,
                Margin = 0,
                DisableECI = true,
                CharacterSet = "UTF-8"
            };

            var barcodeWriter = new ZXing.BarcodeWriterPixelData();
            barcodeWriter.Options = options;
            barcodeWriter.Format = ZXing.BarcodeFormat.QR_CODE;
            var pixelData = barcodeWriter.Write(value.ToString());
            var bitmap = new System.Drawing.Bitmap(pixelData.Width, pixelData.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            var bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, pixelData.Width, pixelData.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            // The pixel buffer is copied in one block because each row of a 32bpp bitmap is
            // exactly width×4 bytes, which matches the writer's packed four-byte-per-pixel layout.
            System.Runtime.InteropServices.Marshal.Copy(pixelData.Pixels, 0, bitmapData.Scan0, pixelData.Pixels.Length);
            bitmap.UnlockBits(bitmapData);
            return (ShowManager.Common.ImageHelper.ToBitmapImage(bitmap));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
