using System.IO;
using iTextSharp.text.pdf;

namespace ShowManager.Client.ViewModel
{
    /// <summary>
    /// Writes the images on a PDF's pages as files beside the PDF, named
    /// {pdf name}_page{page}_{image name}.jpg. Only images the PDF holds as whole JPEG files
    /// (DCTDecode) are written; other image data is raw pixels with no file format of its own.
    /// </summary>
    public static class PdfImageExtractor
    {
        public static void ExtractImages(string sourcePdfPath)
        {
            using (var reader = new PdfReader(sourcePdfPath))
            {
                for (int pageNumber = 1; pageNumber <= reader.NumberOfPages; pageNumber++)
                {
                    var xObjects = reader.GetPageN(pageNumber).GetAsDict(PdfName.Resources)?.GetAsDict(PdfName.Xobject);
                    if (xObjects == null)
                        continue;

                    foreach (PdfName name in xObjects.Keys)
                    {
                        var stream = xObjects.GetDirectObject(name) as PrStream;
                        if (stream != null && PdfName.Image.Equals(stream.Get(PdfName.Subtype)) && PdfName.Dctdecode.Equals(stream.Get(PdfName.Filter)))
                        {
                            var imagePath = Path.Combine(Path.GetDirectoryName(sourcePdfPath), $"{Path.GetFileNameWithoutExtension(sourcePdfPath)}_page{pageNumber}_{name.ToString().TrimStart('/')}.jpg");
                            File.WriteAllBytes(imagePath, PdfReader.GetStreamBytesRaw(stream));
                        }
                    }
                }
            }
        }
    }
}
