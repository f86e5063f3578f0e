// Stand-in for PdfiumViewer (not served here): holds a loaded PDF and "prints" it by writing it into
// the printer's folder (see PrinterFolder) instead of sending it to the spooler.
using System;
using System.Drawing.Printing;
using System.IO;
using ClientStubs;

namespace PdfiumViewer
{
    public enum PdfPrintMode
    {
        AdjustMargin
    }

    public class PdfDocument : IDisposable
    {
        private byte[] _bytes;

        private PdfDocument(byte[] bytes)
        {
            _bytes = bytes;
        }

        /// <summary>
        /// Reads the stream from its current position to the end.
        /// </summary>
        public static PdfDocument Load(Stream stream)
        {
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return new PdfDocument(ms.ToArray());
            }
        }

        public PdfPrintDocument CreatePrintDocument(PdfPrintMode printMode)
        {
            return new PdfPrintDocument(_bytes);
        }

        public void Dispose()
        {
            _bytes = null;
        }
    }

    /// <summary>
    /// Printing writes the loaded PDF into the folder of PrinterSettings.PrinterName and never
    /// reaches the operating system's spooler.
    /// </summary>
    public class PdfPrintDocument : PrintDocument
    {
        private readonly byte[] _bytes;

        internal PdfPrintDocument(byte[] bytes)
        {
            _bytes = bytes;
        }

        /// <summary>
        /// Hides PrintDocument.Print, which would start a job through the PrintController.
        /// </summary>
        public new void Print()
        {
            PrinterFolder.Write(PrinterSettings, _bytes);
        }

        /// <summary>
        /// Reached when Print is called through a PrintDocument reference: writes the file and
        /// cancels the job before the PrintController opens the printer.
        /// </summary>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            PrinterFolder.Write(PrinterSettings, _bytes);
            e.Cancel = true;
        }
    }
}
