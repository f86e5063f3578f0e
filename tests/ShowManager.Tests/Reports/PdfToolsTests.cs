using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ShowManager.Client.ViewModel;
using Xunit;

namespace ShowManager.Tests.Reports
{
    public class PdfToolsTests
    {
        [Fact]
        public void ThePagesJpegImagesAreWrittenBesideThePdf()
        {
            // The header of a 1 by 1 grey JPEG: all iTextSharp reads to place it as DCTDecode.
            var jpeg = new byte[] { 0xFF, 0xD8, 0xFF, 0xC0, 0, 11, 8, 0, 1, 0, 1, 1, 1, 0x11, 0, 0xFF, 0xD9 };
            var folder = Directory.CreateDirectory(Path.Combine(TestSetup.DataHome, "PdfTools")).FullName;
            var pdf = Path.Combine(folder, "logo.pdf");
            using (var document = new Document())
            {
                PdfWriter.GetInstance(document, new FileStream(pdf, FileMode.Create));
                document.Open();
                document.Add(Image.GetInstance(jpeg));
            }

            PdfImageExtractor.ExtractImages(pdf);

            var image = Assert.Single(Directory.GetFiles(folder, "logo_page1_*.jpg"));
            Assert.Equal(jpeg, File.ReadAllBytes(image));
        }
    }
}
