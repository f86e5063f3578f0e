// Stand-in for Telerik Reporting's WPF report viewer: shows the report's pages as the PDF stand-in
// draws them (TelerikPdfRenderer), each data row an A4 page of its text and picture boxes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Reporting;
using TextBox = Telerik.Reporting.TextBox;
using Image = System.Windows.Controls.Image;

namespace Telerik.ReportViewer.Wpf
{
    public class ReportViewer : ContentControl
    {
        private const double DipsPerPoint = 96.0 / 72.0;

        public ReportSource ReportSource { get; set; }

        /// <summary>
        /// Lays out the pages of ReportSource's report, one under the other.
        /// </summary>
        public void RefreshReport()
        {
            var pages = new StackPanel { Background = Brushes.Gray };
            var report = ReportSource == null ? null : ReportSource.GetReport();
            if (report != null)
            {
                var rows = TelerikPdfRenderer.GetRows(report.DataSource);
                if (rows.Count == 0)
                {
                    rows.Add(null);
                }

                var items = new List<ReportItem>();
                TelerikPdfRenderer.CollectItems(report, items);
                foreach (var row in rows)
                {
                    // Each data row becomes one A4-sized canvas showing only text and picture
                    // boxes; Telerik's viewer shows the rendered report's own pages, sections and
                    // toolbar.
                    var page = new Canvas { Width = 595 * DipsPerPoint, Height = 842 * DipsPerPoint, Background = Brushes.White, Margin = new Thickness(10) };
                    foreach (var item in items.Where(x => x.Visible))
                    {
                        var element = CreateElement(item, row);
                        if (element != null)
                        {
                            Canvas.SetLeft(element, item.Location.X.ToPoints() * DipsPerPoint);
                            Canvas.SetTop(element, item.Location.Y.ToPoints() * DipsPerPoint);
                            page.Children.Add(element);
                        }
                    }

                    pages.Children.Add(page);
                }
            }

            Content = new ScrollViewer { Content = pages, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        private static FrameworkElement CreateElement(ReportItem item, object row)
        {
            var value = TelerikPdfRenderer.ResolveValue(item is TextBox ? ((TextBox)item).Value : ((PictureBox)item).Value, row);
            FrameworkElement element;
            if (item is TextBox)
            {
                if (value == null)
                {
                    return null;
                }

                var fontSize = item.Style.Font.Size.ToPoints();
                // Only the font size is carried over; font name, weight, color and alignment are
                // ignored, as in the PDF.
                element = new TextBlock { Text = Convert.ToString(value), FontSize = (fontSize > 0 ? fontSize : 10) * DipsPerPoint, TextWrapping = TextWrapping.Wrap };
            }
            else
            {
                var bytes = value as byte[];
                if (bytes == null || bytes.Length == 0)
                {
                    return null;
                }

                try
                {
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.StreamSource = new MemoryStream(bytes);
                    image.EndInit();
                    element = new Image { Source = image, Stretch = Stretch.Uniform };
                }
                catch (Exception)
                {
                    // Not an image WPF can read: the picture is skipped, as in the PDF.
                    return null;
                }
            }

            if (item.Width.Value > 0)
            {
                element.Width = item.Width.ToPoints() * DipsPerPoint;
            }

            if (item.Height.Value > 0 && item is PictureBox)
            {
                element.Height = item.Height.ToPoints() * DipsPerPoint;
            }

            return element;
        }
    }
}
