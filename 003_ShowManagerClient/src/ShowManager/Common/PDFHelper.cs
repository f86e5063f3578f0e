/*
 * Edits PDFs with iTextSharp, taking them as byte arrays or file paths and returning new bytes or
 * the path written. The stamping methods pair a PdfReader with a PdfStamper over a MemoryStream
 * and draw on or change page content. They read the stream only after the stamper is disposed,
 * because the stamper writes the finished file when it closes. Merge, join, extract, split and
 * invert build a new Document and import source pages into it through PdfWriter or PdfCopy. The
 * split methods first open a reader only to count pages, then call the range ExtractPages once per
 * output file, so the source is opened again for each part.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace ShowManager.Common
{
    public static class PDFHelper
    {
        /// <summary>
        /// Draws each text and image item on page 1. Item y counts down from the top of the page
        /// and is flipped to the PDF's bottom-up y as page height minus y. Items of any other type
        /// are skipped.
        /// </summary>
        public static byte[] AddItemToPdf(byte[] inputPdf, List<PdfItem> fileItems, bool showBorder)
        {
            using (var ms = new MemoryStream())
            {
                using (var reader = new PdfReader(inputPdf))
                using (var stamper = new PdfStamper(reader, ms))
                {
                    reader.SelectPages("1");
                    // GetPageSize ignores page rotation, so the flip uses the unrotated page
                    // height.
                    iTextSharp.text.Rectangle pageSize = reader.GetPageSize(1);
                    var overContent = stamper.GetOverContent(1);

                    foreach (var item in fileItems)
                    {
                        if (item is PdfTextItem)
                        {
                            PdfTextItem textItem = item as PdfTextItem;
                            iTextSharp.text.Font font = new iTextSharp.text.Font();
                            font.Size = textItem.FontSize;
                            // Only size and bold are set; the font family stays the iTextSharp
                            // default.
                            if (textItem.IsBold) font.SetStyle(Font.BOLD);

                            var x = item.x;
                            var y = item.y;

                            //wrapping
                            var LineHeight = 15;
                            // For example, on a page 792 points tall an item at y 100 gets y 692,
                            // which becomes the bottom of its text column.
                            y = (int)(pageSize.Height - item.y);
                            // Text wraps at the item's Width, measured from x.
                            var right = x + item.Width;
                            // The column is two lines (30 points) tall above the flipped y. The
                            // dry run's column reaches a page height further down, so it has room
                            // to count every line the text wraps to.
                            var top = y + 2 * LineHeight;
                            var phrase = new Phrase(textItem.Text, font);

                            var textBox = new ColumnText(overContent);
                            textBox.SetSimpleColumn(phrase, x, y - pageSize.Height, right, top, LineHeight, item.Alignment);
                            // With simulate set nothing is drawn; the run only fills LinesWritten,
                            // which decides how far the column grows below.
                            textBox.Go(simulate: true);

                            // For wrapped text, the column grows upward by (lines - 1) *
                            // LineHeight, so the last line stays where a single line would be.
                            // For example, 3 lines gives 30, so top = y + 60 and the bottom stays y.
                            if (textBox.LinesWritten > 1)
                            {
                                var heightdif = (LineHeight * textBox.LinesWritten) - LineHeight;
                                top += heightdif;
                            }

                            // This pass draws for real, with the bottom now at y rather than a
                            // page height below it.
                            textBox.SetSimpleColumn(phrase, x, y, right, top, LineHeight, item.Alignment);
                            textBox.Go();
                            if (showBorder)
                            {
                                // After Go, YLine is the vertical position the column reached, so
                                // the border runs from there up to top and spans the item's width.
                                var actualY = textBox.YLine;
                                overContent.Rectangle(x, actualY, (right - x), top - actualY);
                                overContent.Stroke();
                            }

                        }

                        if (item is PdfImageItem)
                        {
                            iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(((item as PdfImageItem).Image));

                            var x = item.x;
                            var y = item.y;
                            // SetAbsolutePosition places the image's lower-left corner, so the
                            // image rises from the flipped y rather than hanging down from the
                            // item's y.
                            y = (int)(pageSize.Height - item.y);

                            image.SetAbsolutePosition(x, y);

                            // With no Height the image keeps its natural size and Width is not
                            // used. Otherwise ScaleToFit sizes it to fit Width by Height while
                            // keeping its aspect ratio.
                            if (((PdfImageItem)item).Height != null)
                            {
                                image.ScaleToFit(((PdfImageItem)item).Width, (float)((PdfImageItem)item).Height);
                            }

                            if (showBorder)
                            {
                                // Adding the edge flags draws the top, bottom and left edges; the
                                // right edge gets no line.
                                image.Border = iTextSharp.text.Rectangle.TOP_BORDER + iTextSharp.text.Rectangle.BOTTOM_BORDER + iTextSharp.text.Rectangle.LEFT_BORDER;
                                image.BorderColor = iTextSharp.text.BaseColor.Black;
                                image.BorderWidth = 1;
                            }

                            overContent.AddImage(image);
                        }

                    }

                }

                // The bytes are read after the stamper's using block ends, since disposing the
                // stamper writes the stamped file into ms.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Each text item goes into a fixed column 20 points wide and 200 points tall above the
        /// flipped y, with 10-point leading and no dry run. Bold, item width and item alignment are
        /// not used, and images are drawn at natural size with no border.
        /// </summary>
        public static byte[] AddItemToPdfOld(byte[] inputPdf, List<PdfItem> fileItems, bool showBorder)
        {
            using (var ms = new MemoryStream())
            {
                using (var reader = new PdfReader(inputPdf))
                using (var stamper = new PdfStamper(reader, ms))
                {
                    reader.SelectPages("1");
                    iTextSharp.text.Rectangle pageSize = reader.GetPageSize(1);
                    var overContent = stamper.GetOverContent(1);

                    foreach (var item in fileItems)
                    {
                        if (item is PdfTextItem)
                        {
                            PdfTextItem textItem = item as PdfTextItem;
                            iTextSharp.text.Font font = new iTextSharp.text.Font();
                            font.Size = textItem.FontSize;

                            var x = item.x;
                            var y = item.y;

                            y = (int)(pageSize.Height - item.y);

                            var phrase = new Phrase(textItem.Text, font);
                            var column = new ColumnText(overContent);
                            var right = x + 20;
                            var top = y + 200;

                            column.SetSimpleColumn(phrase, x, y, right, top, 10, Element.ALIGN_BOTTOM);  // do not forget to set a leading
                            column.Go();

                            if (showBorder)
                            {
                                var actualY = column.YLine;
                                overContent.Rectangle(x, actualY, (right - x), (top - actualY));
                                overContent.Stroke();
                            }
                        }

                        if (item is PdfImageItem)
                        {
                            iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(((item as PdfImageItem).Image));

                            var x = item.x;
                            var y = item.y;
                            y = (int)(pageSize.Height - item.y);

                            image.SetAbsolutePosition(x, y);
                            overContent.AddImage(image);
                        }

                    }

                }

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Sets Creator, Producer and Author on the document info and keeps the other entries read
        /// from the source. The value 10240 is only the stream's starting capacity.
        /// </summary>
        public static byte[] SetDocumentProperties(byte[] sourceFile)
        {
            using (var ms = new MemoryStream(10240))
            {
                using (var reader = new PdfReader(sourceFile))
                {
                    using (var stamper = new PdfStamper(reader, ms))
                    {
                        var properties = reader.Info;
                        properties["Creator"] = "Show Manager";
                        properties["Producer"] = "Show Manager";
                        properties["Author"] = "Show Manager";

                        // The stamper writes MoreInfo into the output's info dictionary when it is
                        // disposed at the end of the using block.
                        stamper.MoreInfo = properties;
                    }
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Fills every text form field from the property of data whose name matches the field name,
        /// ignoring case; other field types are left alone. When useFieldNamesIfNull is set, a text
        /// field with no matching property, or with a null value, gets its own name as its text, so
        /// field "OwnerName" shows "OwnerName".
        /// </summary>
        public static byte[] SetPropertyFields(byte[] sourceFile, object data, bool useFieldNamesIfNull)
        {
            using (var ms = new MemoryStream())
            {
                using (var reader = new PdfReader(sourceFile))
                {
                    using (var stamper = new PdfStamper(reader, ms))
                    {
                        var form = stamper.AcroFields;

                        var classPropertyNames = data.GetPropertyNameList();

                        foreach (var field in form.Fields)
                        {

                            if (form.GetFieldType(field.Key) == AcroFields.FIELD_TYPE_TEXT)
                            {

                                // Both names are lowered, so property "ownerName" matches field
                                // "OwnerName". If two property names differ only in case, the
                                // first one listed wins.
                                var propName = classPropertyNames.FirstOrDefault(x => x.ToLower() == field.Key.ToLower());
                                if (propName != null)
                                {
                                    var value = data.GetPropValue(propName);

                                    // Values are written with ToString, so numbers and dates use
                                    // the current culture's format.
                                    if (value != null)
                                        form.SetField(field.Key, value.ToString());
                                    else if (useFieldNamesIfNull)
                                        form.SetField(field.Key, field.Key); //field name is important because it is use to link with the barcode
                                }
                                else if (useFieldNamesIfNull)
                                    form.SetField(field.Key, field.Key);

                            }
                        }
                    }
                }
                return ms.ToArray();
            }
        }


        /// <summary>
        /// Merges a list of PDF documents into a single PDF document.
        /// </summary>
        /// <param name="sourceFiles">The source files.</param>
        /// <returns></returns>
        public static byte[] MergeFiles(List<byte[]> sourceFiles)
        {
            // Draws every page of every source, in list order, as a template on a new page sized
            // to the source page with its rotation applied. Imported pages carry only page
            // content, so annotations such as form fields and links are not brought over.
            Document document = new Document();
            MemoryStream outputStream = new MemoryStream();
            try
            {
                PdfWriter writer = PdfWriter.GetInstance(document, outputStream);
                // The page events only prepare a font and the direct content layer when the
                // document opens; the other handlers do nothing.
                writer.PageEvent = new PdfPageEvents();
                document.Open();
                PdfContentByte cb = writer.DirectContent;


                for (int i = 0; i < sourceFiles.Count; i++)
                {
                    PdfReader reader = new PdfReader(sourceFiles[i]);

                    PdfImportedPage page;
                    int rotation;
                    for (int p = 1; p <= reader.NumberOfPages; p++)
                    {
                        // The size must be set before NewPage, because it applies to the page that
                        // NewPage starts.
                        document.SetPageSize(reader.GetPageSizeWithRotation(p));
                        document.NewPage();
                        page = writer.GetImportedPage(reader, p);
                        rotation = reader.GetPageRotation(p);
                        if (rotation == 90 || rotation == 270)
                        {
                            // The matrix maps (x, y) to (y, H - x), where H is the rotated height.
                            // A 612 by 792 page rotated 90 has a rotated size of 792 by 612, so
                            // source x 0..612 lands on y 612..0 and source y 0..792 lands on x
                            // 0..792, filling the landscape page.
                            cb.AddTemplate(page, 0, -1f, 1f, 0, 0, reader.GetPageSizeWithRotation(p).Height);
                        }
                        else
                        {
                            cb.AddTemplate(page, 1f, 0, 0, 1f, 0, 0);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including an unreadable source, is rethrown with the iTextSharp
                // exception as InnerException.
                throw new Exception("There has an unexpected exception occured during the pdf merging process.", e);
            }
            finally
            {
                // The document is closed even after a failure. Closing flushes the writer into
                // outputStream, so the bytes read below are complete only after this.
                document.Close();
            }
            return outputStream.ToArray();
        }

        /// <summary>
        /// Copies every page of each source in list order through PdfSmartCopy. It keeps pages as
        /// they are, rotation included, and writes resources that are the same across sources, such
        /// as fonts or images, only once.
        /// </summary>
        public static byte[] JoinFiles(List<byte[]> sourceFiles)
        {
            MemoryStream memoryStream = new MemoryStream();
            Document doc = new Document();
            PdfCopy writer = new PdfSmartCopy(doc, memoryStream);
            doc.Open();

            foreach (byte[] file in sourceFiles)
            {
                PdfReader reader = new PdfReader(file);
                for (int pageNumber = 1; pageNumber <= reader.NumberOfPages; pageNumber++)
                    writer.AddPage(writer.GetImportedPage(reader, pageNumber));
                // Each reader is closed once all its pages are added.
                reader.Close();
            }
            // Closing finishes the copy into memoryStream, so ToArray must come after it.
            doc.Close();
            return memoryStream.ToArray();
        }

        /// <summary>
        /// Gives each page a rotation of 180 and writes the pages in reverse order, so a three-page
        /// source comes out as pages 3, 2, 1, each upside down. The new value replaces any existing
        /// rotation, so a page set to 90 becomes 180.
        /// </summary>
        public static string InvertDocument(string sourcePdfPath, string outputPdfPath = null)
        {
            // With no output path, the name is the source file name plus ".Inverted.pdf" with no
            // directory. A source named Show.pdf gives Show.Inverted.pdf, written relative to the
            // current working directory.
            if (outputPdfPath == null || String.IsNullOrEmpty(outputPdfPath))
            {
                outputPdfPath = Path.GetFileNameWithoutExtension(sourcePdfPath) + String.Format(".Inverted.pdf");
            }

            try
            {
                using (FileStream fs = new FileStream(outputPdfPath, FileMode.Create))
                {
                    PdfReader reader = new PdfReader(sourcePdfPath);

                    for (int pagenumber = 1; pagenumber <= reader.NumberOfPages; pagenumber++)
                    {
                        // Rotation is set on the reader's in-memory page dictionaries before
                        // copying, so the imported pages carry it while the source file stays
                        // unchanged.
                        reader.GetPageN(pagenumber).Put(PdfName.Rotate, new PdfNumber(180));
                    }

                    // The document starts at page 1's size; PdfCopy takes each imported page's own
                    // size when adding it.
                    using (Document document = new Document(reader.GetPageSizeWithRotation(1)))
                    {
                        using (PdfCopy copy = new PdfCopy(document, fs))
                        {
                            document.Open();
                            for (int k = reader.NumberOfPages; k > 0; k--)
                            {
                                PdfImportedPage page = copy.GetImportedPage(reader, k);
                                copy.AddPage(page);
                            }
                            copy.Close();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return outputPdfPath;
        }

        /// <summary>
        /// Copies one page, counted from 1, into its own file. With no output path, page 3 of
        /// Show.pdf goes to Show.page_3.pdf, relative to the current working directory.
        /// </summary>
        public static string ExtractPage(string sourcePdfPath, int pageNumber, string outputPdfPath = null)
        {
            if (outputPdfPath == null || String.IsNullOrEmpty(outputPdfPath))
            {
                outputPdfPath = Path.GetFileNameWithoutExtension(sourcePdfPath) + String.Format(".page_{0}.pdf", pageNumber);
            }

            try
            {
                using (var reader = new PdfReader(sourcePdfPath))
                {
                    var pageRotation = reader.GetPageSizeWithRotation(pageNumber);
                    using (var document = new Document(pageRotation))
                    {
                        using (var copy = new PdfCopy(document, new FileStream(outputPdfPath, FileMode.Create)))
                        {
                            document.Open();
                            var page = copy.GetImportedPage(reader, pageNumber);

                            copy.AddPage(page);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return outputPdfPath;
        }

        /// <summary>
        /// Copies startPage through endPage inclusive, in order, so pages 3 to 5 give three pages.
        /// For Show.pdf the default name is Show.page_3-5.pdf. Here outputPdfPath is a file path.
        /// </summary>
        public static string ExtractPages(string sourcePdfPath, int startPage, int endPage, string outputPdfPath = null)
        {
            if (outputPdfPath == null || String.IsNullOrEmpty(outputPdfPath))
            {
                outputPdfPath = Path.GetFileNameWithoutExtension(sourcePdfPath) + String.Format(".page_{0}-{1}.pdf", startPage, endPage);
            }

            try
            {
                using (var reader = new PdfReader(sourcePdfPath))
                {
                    var pageRotation = reader.GetPageSizeWithRotation(startPage);
                    using (var document = new Document(pageRotation))
                    {
                        using (var copy = new PdfCopy(document, new FileStream(outputPdfPath, FileMode.Create)))
                        {
                            document.Open();
                            for (int i = startPage; i <= endPage; i++)
                            {
                                var page = copy.GetImportedPage(reader, i);
                                copy.AddPage(page);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return outputPdfPath;
        }

        /// <summary>
        /// Writes each page to its own file in a directory, which defaults to the source's
        /// directory, and returns that directory. A three-page Show.pdf gives Show_Page1.pdf,
        /// Show_Page2.pdf and Show_Page3.pdf.
        /// </summary>
        public static string ExtractAllPages(string sourcePdfPath, string outputPdfPath = null)
        {
            if (outputPdfPath == null || String.IsNullOrEmpty(outputPdfPath))
            {
                outputPdfPath = Path.GetDirectoryName(sourcePdfPath);
            }
            try
            {
                int pageCount;
                // This reader only counts pages and is closed before the loop, since each
                // ExtractPages call opens the source again.
                using (var reader = new PdfReader(sourcePdfPath))
                {
                    pageCount = reader.NumberOfPages;
                }

                string sourceFileName = Path.GetFileNameWithoutExtension(sourcePdfPath);

                for (int i = 1; i < pageCount + 1; i++)
                {
                    var ouputfilename = Path.Combine(outputPdfPath, String.Format("{0}_Page{1}.pdf", sourceFileName, i));
                    ExtractPages(sourcePdfPath, i, i, ouputfilename);
                }

            }
            catch (Exception e)
            {
                throw e;
            }
            return outputPdfPath;
        }

        /// <summary>
        /// Writes pages 1 to splitPage as _Split1 and the rest as _Split2 in a directory that
        /// defaults to the source's, then returns the directory. Ten pages split at 4 give pages
        /// 1-4 and 5-10.
        /// </summary>
        public static string SplitDocument(string sourcePdfPath, int splitPage, string outputPdfPath = null)
        {
            if (outputPdfPath == null || String.IsNullOrEmpty(outputPdfPath))
            {
                outputPdfPath = Path.GetDirectoryName(sourcePdfPath);
            }
            try
            {
                int pageCount;
                using (var reader = new PdfReader(sourcePdfPath))
                {
                    pageCount = reader.NumberOfPages;
                }

                string sourceFileName = Path.GetFileNameWithoutExtension(sourcePdfPath);

                var outputfilename = Path.Combine(outputPdfPath, sourceFileName + "_Split1.pdf");
                ExtractPages(sourcePdfPath, 1, splitPage, outputfilename);

                // A split at the last page leaves no second part, so no second file is written.
                outputfilename = Path.Combine(outputPdfPath, sourceFileName + "_Split2.pdf");
                if (splitPage < pageCount)
                    ExtractPages(sourcePdfPath, splitPage + 1, pageCount, outputfilename);
            }
            catch (Exception e)
            {
                throw e;
            }
            return outputPdfPath;
        }

        /// <summary>
        /// Writes up to three files: the pages before the range, the range itself, and the pages after
        /// it. For example, 10 pages with range 3-6 gives 1-2, 3-6 and 7-10, and range 1-6 gives
        /// 1-6 and 7-10.
        /// </summary>
        public static string SplitDocumentRange(string sourcePdfPath, int startPage, int endPage, string outputPdfPath = null)
        {
            // Here outputPdfPath is a directory, defaulting to the source's. The file names carry
            // the page ranges, so a 10-page Show.pdf split at 3-6 gives Show_SplitRange_1_2.pdf,
            // Show_SplitRange_3_6.pdf and Show_SplitRange_7_10.pdf.
            if (outputPdfPath == null || String.IsNullOrEmpty(outputPdfPath))
            {
                outputPdfPath = Path.GetDirectoryName(sourcePdfPath);
            }
            try
            {
                int pageCount;
                using (var reader = new PdfReader(sourcePdfPath))
                {
                    pageCount = reader.NumberOfPages;
                }

                string sourceFileName = Path.GetFileNameWithoutExtension(sourcePdfPath);

                // A range from page 1 has no pages before it, and a range to the last page none
                // after it; those files are not written.
                var outputfilename = Path.Combine(outputPdfPath, sourceFileName + String.Format("_SplitRange_1_{0}.pdf", startPage - 1));
                if (startPage > 1)
                    ExtractPages(sourcePdfPath, 1, startPage - 1, outputfilename);

                outputfilename = Path.Combine(outputPdfPath, sourceFileName + String.Format("_SplitRange_{0}_{1}.pdf", startPage, endPage));
                // The range itself is always written, even when it covers every page.
                ExtractPages(sourcePdfPath, startPage, endPage, outputfilename);

                outputfilename = Path.Combine(outputPdfPath, sourceFileName + String.Format("_SplitRange_{0}_{1}.pdf", endPage + 1, pageCount));
                if (endPage < pageCount)
                    ExtractPages(sourcePdfPath, endPage + 1, pageCount, outputfilename);

            }
            catch (Exception e)
            {
                throw e;
            }
            return outputPdfPath;
        }

        /// <summary>
        /// Copies the listed pages, counted from 1, in array order, so {5, 1} gives page 5 then
        /// page 1, and a page listed twice appears twice. An empty array fails with
        /// IndexOutOfRangeException at extractThesePages[0], before the output file is created.
        /// </summary>
        public static void ExtractPages(string sourcePdfPath, string outputPdfPath, int[] extractThesePages)
        {
            PdfReader reader = null;
            Document sourceDocument = null;
            PdfCopy pdfCopyProvider = null;
            PdfImportedPage importedPage = null;

            try
            {
                reader = new PdfReader(sourcePdfPath);
                // The document starts at the first listed page's size; each added page keeps its
                // own size.
                sourceDocument = new Document(reader.GetPageSizeWithRotation(extractThesePages[0]));
                // Disposed on leaving, so a failed copy does not keep the output file open.
                using var outputStream = new System.IO.FileStream(outputPdfPath, System.IO.FileMode.Create);
                pdfCopyProvider = new PdfCopy(sourceDocument, outputStream);

                sourceDocument.Open();

                foreach (int pageIndex in extractThesePages)
                {
                    importedPage = pdfCopyProvider.GetImportedPage(reader, pageIndex);
                    pdfCopyProvider.AddPage(importedPage);
                }

                // Closing the document finishes writing the copy; the reader is closed only after
                // that.
                sourceDocument.Close();
                reader.Close();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Draws the image at its natural size, with its lower-left corner at the page origin, on
        /// the under layer of every page, so the existing page content is painted over it. The same
        /// Image instance is added to each page.
        /// </summary>
        public static byte[] AddBackgroundImageToPDF(string sourcePdfPath, string templateImageFile)
        {
            PdfReader pdfReader = null;
            try
            {
                pdfReader = new PdfReader(sourcePdfPath);

                var memoryStream = new MemoryStream();
                var pdfStamper = new PdfStamper(pdfReader, memoryStream);


                // pageNumber moves in step with i, so pages 1 to numberOfPages each get the image
                // once.
                int pageNumber = 0;
                Image image = Image.GetInstance(templateImageFile);
                image.SetAbsolutePosition(0, 0);

                var numberOfPages = pdfStamper.Reader.NumberOfPages;

                for (var i = 1; i <= numberOfPages; i++)
                {
                    pageNumber++;
                    PdfContentByte pdfContentByte = pdfStamper.GetUnderContent(pageNumber);
                    pdfContentByte.AddImage(image);

                }

                // Close writes the stamped file into memoryStream, so ToArray must follow it. The
                // finally block closes the reader whether or not this succeeds.
                pdfStamper.Close();

                return memoryStream.ToArray();
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (pdfReader != null)
                {
                    pdfReader.Close();
                }
            }
        }

        /// <summary>
        /// Before each page, the image is rescaled to fit that page's rotated size with its aspect
        /// ratio kept. It is then drawn from the lower-left corner under the page content. On a 612
        /// by 792 page, a 1200 by 800 image scales to 612 by 408.
        /// </summary>
        public static byte[] AddWaterMarkFill(string sourcePdfPath, byte[] imageBytes)
        {

            var image = Image.GetInstance(imageBytes);
            image.SetAbsolutePosition(0, 0);

            using (var memoryStream = new MemoryStream(10240))
            {
                using (var reader = new PdfReader(sourcePdfPath))
                {
                    using (var stamper = new PdfStamper(reader, memoryStream))
                    {
                        for (int pageNumber = 1; pageNumber <= stamper.Reader.NumberOfPages; pageNumber++)
                        {
                            var pageRect = reader.GetPageSizeWithRotation(pageNumber);
                            image.ScaleToFit(pageRect.Width, pageRect.Height);
                            image.Alignment = Image.UNDERLYING;
                            AddWaterMark(stamper.GetUnderContent(pageNumber), reader.GetPageSizeWithRotation(pageNumber), image);
                        }
                    }
                }
                // Read after the stamper and reader are disposed, since disposing the stamper
                // writes the output.
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// SaveState and RestoreState bracket the image, so graphics state changes made while
        /// adding it do not carry into later content on the same layer.
        /// </summary>
        private static void AddWaterMark(PdfContentByte dc, Rectangle realPageSize, Image image)
        {
            dc.SaveState();
            dc.AddImage(image);
            dc.RestoreState();
        }

        /// <summary>
        /// Page events for the writer in MergeFiles. Only OnOpenDocument does any work: it loads
        /// Helvetica in the CP1252 encoding, not embedded, and keeps the writer's direct content.
        /// Every other handler is empty.
        /// </summary>
        internal class PdfPageEvents : IPdfPageEvent
        {
            private BaseFont _baseFont;
            private PdfContentByte _content;

            public void OnOpenDocument(PdfWriter writer, Document document)
            {
                _baseFont = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                _content = writer.DirectContent;
            }

            public void OnStartPage(PdfWriter writer, Document document)
            {
            }

            public void OnEndPage(PdfWriter writer, Document document)
            {
            }

            public void OnCloseDocument(PdfWriter writer, Document document)
            {
            }

            public void OnParagraph(PdfWriter writer, Document document, float paragraphPosition)
            {
            }

            public void OnParagraphEnd(PdfWriter writer, Document document, float paragraphPosition)
            {
            }

            public void OnChapter(PdfWriter writer, Document document, float paragraphPosition, Paragraph title)
            {
            }

            public void OnChapterEnd(PdfWriter writer, Document document, float paragraphPosition)
            {
            }

            public void OnSection(PdfWriter writer, Document document, float paragraphPosition, int depth, Paragraph title)
            {
            }

            public void OnSectionEnd(PdfWriter writer, Document document, float paragraphPosition)
            {
            }

            public void OnGenericTag(PdfWriter writer, Document document, Rectangle rect, string text)
            {
            }

            /// <summary>
            /// Returns the x at which 8-point text sits centred on the page: half the page width
            /// minus half the text width. On a 595-point page, text 100 points wide starts at
            /// 247.5. _baseFont is set only in OnOpenDocument, so this needs the document to be
            /// open.
            /// </summary>
            private float GetCenterTextPosition(string text, PdfWriter writer)
            {
                return writer.PageSize.Width / 2 - _baseFont.GetWidthPoint(text, 8) / 2;
            }

        }

    }
}
