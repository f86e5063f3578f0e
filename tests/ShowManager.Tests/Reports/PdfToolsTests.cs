/*
 * Builds small PDFs with iTextSharp and runs them through PDFHelper's merge, join, range split and
 * text stamping, and through PdfImageExtractor. The tests then check page counts, output file
 * names, raw content-stream operators and extracted image bytes. Pages(count) supplies the source
 * documents: each page shows its own number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ShowManager.Client.ViewModel;
using ShowManager.Common;
using Xunit;

namespace ShowManager.Tests.Reports
{
    public class PdfToolsTests
    {
        /// <summary>
        /// A PDF whose pages show their numbers.
        /// </summary>
        private static byte[] Pages(int count)
        {
            using (var ms = new MemoryStream())
            {
                var document = new Document(PageSize.A4);
                PdfWriter.GetInstance(document, ms);
                document.Open();
                for (var page = 1; page <= count; page++)
                {
                    // iTextSharp ignores NewPage on a page that is still empty, so calling it
                    // before the first page does not add a blank one.
                    document.NewPage();
                    document.Add(new Paragraph("Page " + page));
                }
                document.Close();
                return ms.ToArray();
            }
        }

        [Fact]
        public void MergedAndJoinedPdfsEndWithTheDocument()
        {
            var sources = new List<byte[]> { Pages(1), Pages(2) };

            // Both helpers get the same one-page and two-page sources.
            foreach (var pdf in new[] { PDFHelper.MergeFiles(sources), PDFHelper.JoinFiles(sources) })
            {
                // The output must end exactly with "%%EOF\n", compared ordinally.
                Assert.EndsWith("%%EOF\n", Encoding.Latin1.GetString(pdf), StringComparison.Ordinal);
                // 1 + 2 source pages give 3.
                Assert.Equal(3, new PdfReader(pdf).NumberOfPages);
            }
        }

        [Fact]
        public void RangeSplitFromTheFirstOrToTheLastPageWritesTheOtherParts()
        {
            var folder = Directory.CreateDirectory(Path.Combine(TestSetup.DataHome, "SplitRange")).FullName;
            var pdf = Path.Combine(folder, "doc.pdf");
            File.WriteAllBytes(pdf, Pages(4));

            // Splits at the start and at the end of a four-page file. Only the requested ranges
            // are written as doc_SplitRange_<from>_<to>.pdf, and the source file is kept.
            PDFHelper.SplitDocumentRange(pdf, 1, 2);
            PDFHelper.SplitDocumentRange(pdf, 3, 4);

            Assert.Equal(new[] { "doc.pdf", "doc_SplitRange_1_2.pdf", "doc_SplitRange_3_4.pdf" },
                Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(x => x, StringComparer.Ordinal));
        }

        [Fact]
        public void TextThatWrapsToThreeLinesIsDrawnOnceAndWhole()
        {
            // 40 points holds one of these words a line at 12 points.
            var item = new PdfTextItem { x = 50, y = 300, Width = 40, Text = "aaa bbb ccc" };

            // Stamps the wrapped text onto a fresh one-page document.
            var pdf = PDFHelper.AddItemToPdf(Pages(1), new List<PdfItem> { item }, false);

            // Lines 15 apart, the last where a single line sits: 842 - 300 + 15.
            var content = Encoding.Latin1.GetString(new PdfReader(pdf).GetPageContent(1));
            // The pattern captures the y operand of each text matrix at x 50 and the three-letter
            // word drawn after it. The font operator is optional so that lines with or without
            // their own "12 Tf" both match.
            Assert.Equal(new[] { "587 aaa", "572 bbb", "557 ccc" },
                Regex.Matches(content, @"50 (\d+) Tm\s+(/\w+ 12 Tf\s+)?\((\w{3})\)Tj").Select(x => x.Groups[1].Value + " " + x.Groups[3].Value));
        }

        [Fact]
        public void ThePagesJpegImagesAreWrittenBesideThePdf()
        {
            // The header of a 1 by 1 grey JPEG: all iTextSharp reads to place it as DCTDecode.
            var jpeg = new byte[] { 0xFF, 0xD8, 0xFF, 0xC0, 0, 11, 8, 0, 1, 0, 1, 1, 1, 0x11, 0, 0xFF, 0xD9 };
            var folder = Directory.CreateDirectory(Path.Combine(TestSetup.DataHome, "PdfTools")).FullName;
            var pdf = Path.Combine(folder, "logo.pdf");
            // Disposing the Document closes it, which finishes the PDF before extraction reads it.
            using (var document = new Document())
            {
                PdfWriter.GetInstance(document, new FileStream(pdf, FileMode.Create));
                document.Open();
                document.Add(Image.GetInstance(jpeg));
            }

            PdfImageExtractor.ExtractImages(pdf);

            // Extracted images sit in the PDF's folder as "<name>_page<n>_*.jpg", one per image.
            // Byte equality means the JPEG is written out unchanged.
            var image = Assert.Single(Directory.GetFiles(folder, "logo_page1_*.jpg"));
            Assert.Equal(jpeg, File.ReadAllBytes(image));
        }
    }
}
