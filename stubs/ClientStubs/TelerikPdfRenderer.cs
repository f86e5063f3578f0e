// Stand-in for Telerik Reporting's PDF rendering: draws a report's text and picture boxes into a
// plain PDF with iTextSharp, one page per data row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PdfFont = iTextSharp.text.Font;
using PdfImage = iTextSharp.text.Image;

namespace Telerik.Reporting
{
    internal static class TelerikPdfRenderer
    {
        /// <summary>
        /// Every visible TextBox and PictureBox in the report's item tree is drawn at its Location
        /// on an A4 page, once per data row; with no rows one page shows the literal values.
        /// </summary>
        internal static byte[] Render(Report report)
        {
            var rows = GetRows(report.DataSource);
            if (rows.Count == 0)
            {
                rows.Add(null);
            }

            var items = new List<ReportItem>();
            CollectItems(report, items);

            using (var ms = new MemoryStream())
            {
                // Always A4 with zero margins; Telerik Reporting takes page size and margins from
                // the report's PageSettings.
                var document = new Document(PageSize.A4, 0, 0, 0, 0);
                var writer = PdfWriter.GetInstance(document, ms);
                document.Open();
                // Each data row gets its own page, with every item drawn once on it; in Telerik
                // Reporting the detail section repeats per row and many rows can share a page.
                for (var i = 0; i < rows.Count; i++)
                {
                    if (i > 0)
                    {
                        document.NewPage();
                    }

                    // Keeps a page with nothing drawn on it from being dropped.
                    writer.PageEmpty = false;
                    foreach (var item in items.Where(x => x.Visible))
                    {
                        DrawItem(writer.DirectContent, document.PageSize.Height, item, rows[i]);
                    }
                }

                document.Close();
                return ms.ToArray();
            }
        }

        internal static List<object> GetRows(object dataSource)
        {
            var objectDataSource = dataSource as ObjectDataSource;
            var data = objectDataSource != null ? objectDataSource.DataSource : dataSource;
            if (data == null)
            {
                return new List<object>();
            }

            if (data is string || !(data is IEnumerable))
            {
                return new List<object> { data };
            }

            return ((IEnumerable)data).Cast<object>().ToList();
        }

        internal static void CollectItems(ReportItemBase parent, List<ReportItem> items)
        {
            foreach (var child in parent.Items)
            {
                if (child is TextBox || child is PictureBox)
                {
                    items.Add((ReportItem)child);
                }

                CollectItems(child, items);
            }
        }

        private static void DrawItem(PdfContentByte canvas, float pageHeight, ReportItem item, object row)
        {
            // Location is read as an offset from the page's top-left corner, not from the
            // containing section or panel as in Telerik Reporting.
            var left = (float)item.Location.X.ToPoints();
            var top = pageHeight - (float)item.Location.Y.ToPoints();
            var width = (float)item.Width.ToPoints();
            var height = (float)item.Height.ToPoints();

            var textBox = item as TextBox;
            if (textBox != null)
            {
                var fontSize = (float)textBox.Style.Font.Size.ToPoints();
                if (fontSize <= 0)
                {
                    fontSize = 10;
                }

                var leading = fontSize * 1.2f;
                if (width <= 0)
                {
                    width = PageSize.A4.Width - left;
                }

                height = Math.Max(height, leading);
                var value = ResolveValue(textBox.Value, row);
                if (value != null)
                {
                    var text = Convert.ToString(value, CultureInfo.CurrentCulture);
                    var column = new ColumnText(canvas);
                    // Always left-aligned Helvetica at the style's size; font name, bold, color
                    // and alignment, which Telerik Reporting applies, are ignored.
                    column.SetSimpleColumn(new Phrase(text, new PdfFont(PdfFont.HELVETICA, fontSize)), left, top - height, left + width, top, leading, Element.ALIGN_LEFT);
                    column.Go();
                }
            }
            else
            {
                var bytes = ResolveValue(((PictureBox)item).Value, row) as byte[];
                if (bytes != null && bytes.Length > 0)
                {
                    PdfImage image;
                    try
                    {
                        image = PdfImage.GetInstance(bytes);
                    }
                    catch (Exception)
                    {
                        // Not an image iTextSharp can read: the picture is skipped.
                        image = null;
                    }

                    if (image != null)
                    {
                        if (width > 0 && height > 0)
                        {
                            image.ScaleToFit(width, height);
                        }

                        image.SetAbsolutePosition(left, top - image.ScaledHeight);
                        canvas.AddImage(image);
                        width = width > 0 ? width : image.ScaledWidth;
                        height = height > 0 ? height : image.ScaledHeight;
                    }
                }
            }

            DrawBorders(canvas, item, left, top, width, height);
        }

        private static void DrawBorders(PdfContentByte canvas, ReportItem item, float left, float top, float width, float height)
        {
            var style = item.Style;
            var bottom = top - height;
            var right = left + width;
            var sides = new[]
            {
                new { Type = style.BorderStyle.Top, X1 = left, Y1 = top, X2 = right, Y2 = top },
                new { Type = style.BorderStyle.Left, X1 = left, Y1 = top, X2 = left, Y2 = bottom },
                new { Type = style.BorderStyle.Right, X1 = right, Y1 = top, X2 = right, Y2 = bottom },
                new { Type = style.BorderStyle.Bottom, X1 = left, Y1 = bottom, X2 = right, Y2 = bottom }
            };
            if (width <= 0 || height <= 0 || sides.All(x => x.Type == Drawing.BorderType.None))
            {
                return;
            }

            var color = style.BorderColor.Default;
            canvas.SaveState();
            canvas.SetColorStroke(new BaseColor(color.R, color.G, color.B));
            canvas.SetLineWidth((float)style.BorderWidth.Default.ToPoints());
            foreach (var side in sides.Where(x => x.Type != Drawing.BorderType.None))
            {
                canvas.MoveTo(side.X1, side.Y1);
                canvas.LineTo(side.X2, side.Y2);
            }

            canvas.Stroke();
            canvas.RestoreState();
        }

        /// <summary>
        /// "= Fields.A.B" reads the row's property path by reflection (null when the row or a
        /// property is missing); any other "= ..." gives its text without surrounding quotes; a value
        /// without "=" is itself.
        /// </summary>
        internal static object ResolveValue(object value, object row)
        {
            var text = value as string;
            if (text == null || !text.TrimStart().StartsWith("="))
            {
                return value;
            }

            var expression = text.Trim().Substring(1).Trim();
            // Only a bare Fields path or a quoted literal is evaluated, whereas Telerik Reporting
            // evaluates full expressions. Here "= Fields.A + 1" gives null, because there is no
            // property named "A + 1", and "= Sum(Fields.X)" gives back the text "Sum(Fields.X)".
            if (expression.StartsWith("Fields.", StringComparison.OrdinalIgnoreCase))
            {
                object current = row;
                foreach (var part in expression.Substring("Fields.".Length).Split('.'))
                {
                    if (current == null)
                    {
                        return null;
                    }

                    var property = current.GetType().GetProperty(part.Trim(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (property == null)
                    {
                        return null;
                    }

                    current = property.GetValue(current);
                }

                return current;
            }

            if (expression.Length >= 2 && (expression[0] == '"' || expression[0] == '\'') && expression[expression.Length - 1] == expression[0])
            {
                return expression.Substring(1, expression.Length - 2);
            }

            return expression;
        }
    }
}
