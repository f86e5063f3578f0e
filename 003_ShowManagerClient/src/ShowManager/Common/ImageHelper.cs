/*
 * Converts System.Drawing images to and from WPF BitmapImage objects, byte arrays and streams, and
 * also resizes them, makes a black-and-white copy and looks up image formats. Bytes go to
 * BytesToResizeImage, which wraps them in a MemoryStream and passes it to StreamToResizeImage.
 * That method shrinks any image wider than the target width and applies the EXIF orientation to
 * the shrunk copy. Images go back to bytes or streams through ImageToStream or a PNG save. Every
 * member is static and no state is shared; callers must dispose the images and streams these
 * methods return.
 */
namespace ShowManager.Common
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Media.Imaging;
    using Drawing = System.Drawing;

    public static class ImageHelper
    {
        /// <summary>
        /// Tag number of the EXIF orientation property; the constants below are the orientation
        /// codes that StreamToResizeImage compares with the tag's value.
        /// </summary>
        const int OrientationKey = 0x0112;
        const int NotSpecified = 0;
        const int NormalOrientation = 1;
        const int MirrorHorizontal = 2;
        const int UpsideDown = 3;
        const int MirrorVertical = 4;
        const int MirrorHorizontalAndRotateRight = 5;
        const int RotateLeft = 6;
        const int MirorHorizontalAndRotateLeft = 7;
        const int RotateRight = 8;

        /// <summary>
        /// Turns a GDI+ bitmap into a WPF image by encoding it as PNG in memory and decoding that
        /// PNG.
        /// </summary>
        public static BitmapImage ToBitmapImage(this Drawing.Bitmap bitmap)
        {
            using (var memory = new MemoryStream())
            {
                bitmap.Save(memory, Drawing.Imaging.ImageFormat.Png);

                // Save leaves the stream at its end, so it is rewound first or BitmapImage would
                // read nothing.
                memory.Position = 0;
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                // OnLoad makes EndInit read the whole stream at once, which lets the using block
                // dispose the stream before the image is returned.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                // A frozen image is read-only and can be used from threads other than the one that
                // created it.
                bitmapImage.Freeze();

                return bitmapImage;
            }
        }

        /// <summary>
        /// Decodes the bytes, runs the overload below on them and writes the PNG it returns to
        /// imagePath, replacing any file already there.
        /// </summary>
        public static void ConvertImageToBlackAndWhite(byte[] imageBytes, string imagePath)
        {
            using (MemoryStream memStream = new MemoryStream(imageBytes))
            using (Drawing.Image image = Drawing.Image.FromStream(memStream))
            {
                byte[] blackAndWhiteImage = ConvertImageToBlackAndWhite(image);
                File.WriteAllBytes(imagePath, blackAndWhiteImage);
            }
        }

        /// <summary>
        /// Draws sourceImage over itself through a grayscale matrix and a threshold, so the
        /// caller's image is changed in place. It then copies the image, makes white pixels
        /// transparent and returns the PNG bytes, which leaves color pixels either black or
        /// transparent.
        /// </summary>
        public static byte[] ConvertImageToBlackAndWhite(Drawing.Image sourceImage)
        {
            using (Drawing.Graphics graphics = Drawing.Graphics.FromImage(sourceImage))
            {
                // Each of the first three output channels becomes 0.299 R + 0.587 G + 0.114 B, the
                // luma weights, and alpha passes through; for pure red (1,0,0) every channel
                // becomes 0.299.
                float[][] colorMatrixElements = {
                        new float[] {0.299f, 0.299f, 0.299f, 0, 0},
                        new float[] {0.587f, 0.587f, 0.587f, 0, 0},
                        new float[] {0.114f, 0.114f, 0.114f, 0, 0},
                        new float[] {      0,       0,       0, 1, 0},
                        new float[] {      0,       0,       0, 0, 1} };

                using Drawing.Imaging.ImageAttributes attributes = new Drawing.Imaging.ImageAttributes();
                attributes.SetColorMatrix(new Drawing.Imaging.ColorMatrix(colorMatrixElements));
                // After the matrix, channels above 0.8 are set to full and lower ones to zero, so
                // pure red's 0.299 turns black and a light gray of 0.9 turns white.
                attributes.SetThreshold(0.8f);
                Drawing.Rectangle drawingRectangle = new Drawing.Rectangle(0, 0, sourceImage.Width, sourceImage.Height);
                // Source and destination are both the full image, so each pixel is redrawn over
                // itself with the attributes applied.
                graphics.DrawImage(sourceImage, drawingRectangle, 0, 0, sourceImage.Width, sourceImage.Height, Drawing.GraphicsUnit.Pixel, attributes);
            }

            using Drawing.Bitmap bitmapImage = new Drawing.Bitmap(sourceImage);
            // Every pure white pixel, which after the threshold means every light pixel, becomes
            // fully transparent.
            bitmapImage.MakeTransparent(Drawing.Color.White);

            MemoryStream memoryStream = new MemoryStream();
            bitmapImage.Save(memoryStream, Drawing.Imaging.ImageFormat.Png);
            return memoryStream.ToArray();
        }

        /// <summary>
        /// Stretches the whole image to exactly width by height, without keeping the aspect ratio,
        /// into a new bitmap the caller owns; for example, 400x300 drawn into 100x100 is squashed
        /// more in width than in height.
        /// </summary>
        public static Drawing.Bitmap ResizeImage(Drawing.Image image, int width, int height)
        {
            var destRect = new Drawing.Rectangle(0, 0, width, height);
            var destImage = new Drawing.Bitmap(width, height);

            // Copies the source DPI so the new bitmap keeps the source's resolution metadata
            // instead of the default.
            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (var graphics = Drawing.Graphics.FromImage(destImage))
            {
                // SourceCopy writes the drawn pixels straight into the bitmap instead of blending
                // them with its transparent starting pixels.
                graphics.CompositingMode = Drawing.Drawing2D.CompositingMode.SourceCopy;
                graphics.CompositingQuality = Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                using (var wrapMode = new Drawing.Imaging.ImageAttributes())
                {
                    // Mirrors the image past its borders for the bicubic filter, so edge pixels
                    // aren't blended with samples from outside the image.
                    wrapMode.SetWrapMode(Drawing.Drawing2D.WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, Drawing.GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }
        /// <summary>
        /// Decodes the stream. An image wider than pixelWidth comes back as a scaled copy with its
        /// EXIF orientation applied. Any other image is returned as decoded, with no orientation
        /// change.
        /// </summary>
        public static Drawing.Image StreamToResizeImage(Stream stream, int pixelWidth)
        {
            Drawing.Image returnItem = new Drawing.Bitmap(stream);

            if (returnItem.Width > pixelWidth)
            {
                // The height keeps the aspect ratio: a 1000x333 image at pixelWidth 500 gives
                // ratio 0.5 and 166.5, which Convert.ToInt32 rounds to the even 166.
                float ratio = (float)pixelWidth / returnItem.Width;
                float targetHeight = returnItem.Height * ratio;
                // Scales the decoded image to the target size; the orientation is then read from
                // the original, returnItem.
                var resizedBitmap = new Drawing.Bitmap(returnItem, new Drawing.Size
                    {
                        Width = pixelWidth,
                        Height = Convert.ToInt32(targetHeight)
                    });

                // Images without an orientation tag are returned scaled but not rotated.
                if (returnItem.PropertyIdList.Contains(OrientationKey))
                {
                    // Only the first byte of the tag's value is taken as the orientation code.
                    int orientation = returnItem.GetPropertyItem(OrientationKey).Value[0];
                    switch (orientation)
                    {
                        case NotSpecified: // Assume it is good.
                        case NormalOrientation:
                            // No rotation required.
                            break;
                        case MirrorHorizontal:
                            resizedBitmap.RotateFlip(Drawing.RotateFlipType.RotateNoneFlipX);
                            break;
                        case UpsideDown:
                            resizedBitmap.RotateFlip(Drawing.RotateFlipType.Rotate180FlipNone);
                            break;
                        case MirrorVertical:
                            resizedBitmap.RotateFlip(Drawing.RotateFlipType.Rotate180FlipX);
                            break;
                        case MirrorHorizontalAndRotateRight:
                            resizedBitmap.RotateFlip(Drawing.RotateFlipType.Rotate90FlipX);
                            break;
                        case RotateLeft:
                            resizedBitmap.RotateFlip(Drawing.RotateFlipType.Rotate90FlipNone);
                            break;
                        case MirorHorizontalAndRotateLeft:
                            resizedBitmap.RotateFlip(Drawing.RotateFlipType.Rotate270FlipX);
                            break;
                        case RotateRight:
                            resizedBitmap.RotateFlip(Drawing.RotateFlipType.Rotate270FlipNone);
                            break;
                        default:
                            // Codes other than 0 to 8 throw instead of returning an image.
                            throw new NotImplementedException("An orientation of " + orientation +
                                " isn't implemented.");
                    }
                }
                // The full-size image is no longer needed once the orientation is read.
                returnItem.Dispose();
                return resizedBitmap;
            }

            return returnItem;
        }

        /// <summary>
        /// Returns null for an empty array; a null array throws NullReferenceException when Length
        /// is read.
        /// </summary>
        public static Drawing.Image BytesToResizeImage(byte[] imageBytes, int pixelWidth)
        {
            if ((imageBytes.Length > 0))
            {
                // The stream is left open: an image returned at its own size reads from it for as
                // long as the image is used.
                MemoryStream ms = new MemoryStream(imageBytes, true);
                return StreamToResizeImage(ms, pixelWidth);
            }

            return null;
        }

        public static byte[] ImageToByte(Drawing.Image Image, Drawing.Imaging.ImageFormat ImageFormat)
        {
            // Encodes in the given format; ToArray copies the whole buffer whatever the stream
            // position.
            return ImageToStream(Image, ImageFormat).ToArray();
        }

        /// <summary>
        /// Returns a stream the caller owns, rewound to the start so reading begins at the first
        /// encoded byte.
        /// </summary>
        public static MemoryStream ImageToStream(Drawing.Image Image, Drawing.Imaging.ImageFormat ImageFormat)
        { 
            MemoryStream stream = new MemoryStream();
            Image.Save(stream, ImageFormat);
            stream.Seek(0, SeekOrigin.Begin);
            return stream; 
        }

        /// <summary>
        /// Matches the lowercased extension against each format's lowercased name, so "photo.PNG"
        /// gives "png" and ImageFormat.Png. Since the name is "jpeg", "jpg" needs its own branch.
        /// Unmatched extensions return null, and a name with no extension makes Substring(1) throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static Drawing.Imaging.ImageFormat GetImageFormatFromName(string imageName)
        {
            var ext = Path.GetExtension(imageName).Substring(1).ToLower();
            if (ext == Drawing.Imaging.ImageFormat.Bmp.ToString().ToLower())
            {
                return Drawing.Imaging.ImageFormat.Bmp;
            }
            else if (ext == Drawing.Imaging.ImageFormat.Emf.ToString().ToLower())
            {
                return Drawing.Imaging.ImageFormat.Bmp;
            }
            else if (ext == Drawing.Imaging.ImageFormat.Exif.ToString().ToLower())
            {
                return Drawing.Imaging.ImageFormat.Exif;
            }
            else if (ext == Drawing.Imaging.ImageFormat.Gif.ToString().ToLower())
            {
                return Drawing.Imaging.ImageFormat.Gif;
            }
            else if (ext == Drawing.Imaging.ImageFormat.Icon.ToString().ToLower())
            {
                return Drawing.Imaging.ImageFormat.Icon;
            }
            else if (ext == Drawing.Imaging.ImageFormat.Jpeg.ToString().ToLower())
            {
                return Drawing.Imaging.ImageFormat.Jpeg;
            }
            else if (ext == "jpg")
            {
                return Drawing.Imaging.ImageFormat.Jpeg;
            }
            else if (ext == Drawing.Imaging.ImageFormat.MemoryBmp.ToString().ToLower())
            {
                return Drawing.Imaging.ImageFormat.MemoryBmp;
            }
            else if (ext == Drawing.Imaging.ImageFormat.Png.ToString().ToLower())
            {
                return Drawing.Imaging.ImageFormat.Png;
            }
            else if (ext == Drawing.Imaging.ImageFormat.Tiff.ToString().ToLower())
            {
                return Drawing.Imaging.ImageFormat.Tiff;
            }
            else if (ext == Drawing.Imaging.ImageFormat.Wmf.ToString().ToLower())
            {
                return Drawing.Imaging.ImageFormat.Wmf;
            }
            return null;
        }

        /// <summary>
        /// Compares RawFormat with each built-in format and returns the matching static instance,
        /// or null if none match. Bitmaps made in memory, such as those from ResizeImage or a
        /// scaled StreamToResizeImage result, report MemoryBmp.
        /// </summary>
        public static Drawing.Imaging.ImageFormat GetImageFormat(Drawing.Image image)
        {
            if (image.RawFormat.Equals(Drawing.Imaging.ImageFormat.Bmp))
            {
                return Drawing.Imaging.ImageFormat.Bmp;
            }
            else if (image.RawFormat.Equals(Drawing.Imaging.ImageFormat.Emf))
            {
                return Drawing.Imaging.ImageFormat.Bmp;
            }
            else if (image.RawFormat.Equals(Drawing.Imaging.ImageFormat.Exif))
            {
                return Drawing.Imaging.ImageFormat.Exif;
            }
            else if (image.RawFormat.Equals(Drawing.Imaging.ImageFormat.Gif))
            {
                return Drawing.Imaging.ImageFormat.Gif;
            }
            else if (image.RawFormat.Equals(Drawing.Imaging.ImageFormat.Icon))
            {
                return Drawing.Imaging.ImageFormat.Icon;
            }
            else if (image.RawFormat.Equals(Drawing.Imaging.ImageFormat.Jpeg))
            {
                return Drawing.Imaging.ImageFormat.Jpeg;
            }
            else if (image.RawFormat.Equals(Drawing.Imaging.ImageFormat.MemoryBmp))
            {
                return Drawing.Imaging.ImageFormat.MemoryBmp;
            }
            else if (image.RawFormat.Equals(Drawing.Imaging.ImageFormat.Png))
            {
                return Drawing.Imaging.ImageFormat.Png;
            }
            else if (image.RawFormat.Equals(Drawing.Imaging.ImageFormat.Tiff))
            {
                return Drawing.Imaging.ImageFormat.Tiff;
            }
            else if (image.RawFormat.Equals(Drawing.Imaging.ImageFormat.Wmf))
            {
                return Drawing.Imaging.ImageFormat.Wmf;
            }
            return null;
        }

    }
}
