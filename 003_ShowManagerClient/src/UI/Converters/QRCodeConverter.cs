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

            // Gives a 250 by 250 image with no added margin. The text is encoded as UTF-8 without
            // an ECI marker, so non-ASCII text keeps its characters.
            ZXing.QrCode.QrCodeEncodingOptions options = new ZXing.QrCode.QrCodeEncodingOptions
            {
                Height = 250,
                Width = 250,
                Margin = 0,
                DisableECI = true,
                CharacterSet = "UTF-8"
            };

            ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter();
            writer.Format = ZXing.BarcodeFormat.QR_CODE;
            writer.Options = options;

            ZXing.BarcodeWriter barcodeWriter = new ZXing.BarcodeWriter();
            barcodeWriter.Options = options;
            barcodeWriter.Format = ZXing.BarcodeFormat.QR_CODE;
            // Any value is encoded through ToString(), so the caller decides the payload by what
            // it binds.
            return (ShowManager.Common.ImageHelper.ToBitmapImage(new System.Drawing.Bitmap(barcodeWriter.Write(value.ToString()))));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
