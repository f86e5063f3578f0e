// Stand-in for Telerik Reporting (not served here): the report object model the client builds and
// binds, a processor that renders it as a plain PDF (see TelerikPdfRenderer.cs) or prints it into
// the printer folder, and the WPF viewer (see TelerikReportViewer.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Linq;
using ClientStubs;

namespace Telerik.Reporting.Drawing
{
    public enum UnitType
    {
        Pixel,
        Point,
        Inch,
        Mm,
        Cm
    }

    /// <summary>
    /// A length with its unit. PDF output uses 72 points per inch and 96 pixels per inch.
    /// </summary>
    public struct Unit
    {
        public Unit(double value, UnitType type)
        {
            Value = value;
            Type = type;
        }

        public double Value { get; private set; }

        public UnitType Type { get; private set; }

        public static Unit Point(double value)
        {
            return new Unit(value, UnitType.Point);
        }

        public static Unit Cm(double value)
        {
            return new Unit(value, UnitType.Cm);
        }

        /// <summary>
        /// The sum is in the left operand's unit, or in the right one's when the left is zero.
        /// </summary>
        public static Unit operator +(Unit left, Unit right)
        {
            if (left.Value == 0)
            {
                return right;
            }

            return new Unit(left.Value + right.ToPoints() / PointsPerUnit(left.Type), left.Type);
        }

        internal double ToPoints()
        {
            return Value * PointsPerUnit(Type);
        }

        private static double PointsPerUnit(UnitType type)
        {
            switch (type)
            {
                case UnitType.Pixel:
                    return 0.75;
                case UnitType.Inch:
                    return 72;
                case UnitType.Mm:
                    return 72 / 25.4;
                case UnitType.Cm:
                    return 72 / 2.54;
                default:
                    return 1;
            }
        }
    }

    public struct PointU
    {
        public PointU(Unit x, Unit y)
        {
            X = x;
            Y = y;
        }

        public Unit X { get; private set; }

        public Unit Y { get; private set; }
    }

    public enum BorderType
    {
        None,
        Solid
    }

    public class Style
    {
        public Style()
        {
            Font = new Font();
            BorderStyle = new BorderStyle();
            BorderColor = new BorderColor();
            BorderWidth = new BorderWidth();
        }

        public Font Font { get; private set; }

        public BorderStyle BorderStyle { get; private set; }

        public BorderColor BorderColor { get; private set; }

        public BorderWidth BorderWidth { get; private set; }
    }

    public class Font
    {
        public Font()
        {
            Size = Unit.Point(10);
        }

        public Unit Size { get; set; }
    }

    public class BorderStyle
    {
        public BorderType Top { get; set; }

        public BorderType Left { get; set; }

        public BorderType Right { get; set; }

        public BorderType Bottom { get; set; }
    }

    public class BorderColor
    {
        public BorderColor()
        {
            Default = System.Drawing.Color.Black;
        }

        public System.Drawing.Color Default { get; set; }
    }

    public class BorderWidth
    {
        public BorderWidth()
        {
            Default = Unit.Point(1);
        }

        public Unit Default { get; set; }
    }
}

namespace Telerik.Reporting
{
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// Anything that can sit in a report's item tree.
    /// </summary>
    public class ReportItemBase
    {
        public ReportItemBase()
        {
            Items = new ItemCollection();
        }

        public string Name { get; set; }

        public ItemCollection Items { get; private set; }

        public class ItemCollection : Collection<ReportItemBase>
        {
            /// <summary>
            /// Items whose Name equals name (ignoring case), depth first; with recursive also those
            /// below the direct children.
            /// </summary>
            public ReportItemBase[] Find(string name, bool recursive)
            {
                var found = new List<ReportItemBase>();
                foreach (var item in this)
                {
                    if (string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        found.Add(item);
                    }

                    if (recursive)
                    {
                        found.AddRange(item.Items.Find(name, true));
                    }
                }

                return found.ToArray();
            }
        }
    }

    /// <summary>
    /// A positioned item. Location is measured from the top left of the page.
    /// </summary>
    public class ReportItem : ReportItemBase
    {
        public ReportItem()
        {
            Visible = true;
            Style = new Style();
        }

        public PointU Location { get; set; }

        public Unit Width { get; set; }

        public Unit Height { get; set; }

        public bool Visible { get; set; }

        public Style Style { get; private set; }
    }

    /// <summary>
    /// Value is a literal or an expression such as "= Fields.DogName".
    /// </summary>
    public class TextBox : ReportItem
    {
        public string Value { get; set; }
    }

    /// <summary>
    /// Value is image bytes or an expression such as "= Fields.JudgeSignatureData" giving them.
    /// </summary>
    public class PictureBox : ReportItem
    {
        public object Value { get; set; }
    }

    public class DetailSection : ReportItemBase
    {
    }

    /// <summary>
    /// Rendered on A4 portrait, one page per data row.
    /// </summary>
    public class Report : ReportItemBase
    {
        public Report()
        {
            ReportParameters = new ReportParameterCollection();
        }

        /// <summary>
        /// An ObjectDataSource, or the data itself: one object or an IEnumerable of them.
        /// </summary>
        public object DataSource { get; set; }

        public ReportParameterCollection ReportParameters { get; private set; }
    }

    public class ReportParameter
    {
        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class ReportParameterCollection : Collection<ReportParameter>
    {
        public bool Contains(string name)
        {
            return this.Any(x => x.Name == name);
        }

        public ReportParameter this[string name]
        {
            get { return this.FirstOrDefault(x => x.Name == name); }
        }
    }

    /// <summary>
    /// Holds the data until rendering; disposing it leaves the data in place.
    /// </summary>
    public class ObjectDataSource : IDisposable
    {
        public object DataSource { get; set; }

        public void Dispose()
        {
        }
    }

    public abstract class ReportSource
    {
        internal abstract Report GetReport();
    }

    public class InstanceReportSource : ReportSource
    {
        public Report ReportDocument { get; set; }

        internal override Report GetReport()
        {
            return ReportDocument;
        }
    }
}

namespace Telerik.Reporting.Processing
{
    public class ReportProcessor
    {
        /// <summary>
        /// Kept for the caller; printing never reaches a print controller.
        /// </summary>
        public PrintController PrintController { get; set; }

        /// <summary>
        /// Only "PDF" is supported; deviceInfo is ignored.
        /// </summary>
        public RenderingResult RenderReport(string format, Report report, Hashtable deviceInfo)
        {
            if (!string.Equals(format, "PDF", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("Only PDF rendering is supported, not " + format + ".");
            }

            return new RenderingResult(TelerikPdfRenderer.Render(report), "pdf");
        }

        /// <summary>
        /// Renders the PDF and writes it into the folder of printerSettings.PrinterName.
        /// </summary>
        public void PrintReport(ReportSource reportSource, PrinterSettings printerSettings)
        {
            var bytes = TelerikPdfRenderer.Render(reportSource.GetReport());
            PrinterFolder.Write(printerSettings, bytes);
        }
    }

    public class RenderingResult
    {
        internal RenderingResult(byte[] documentBytes, string extension)
        {
            DocumentBytes = documentBytes;
            Extension = extension;
        }

        public byte[] DocumentBytes { get; private set; }

        public string Extension { get; private set; }
    }
}
