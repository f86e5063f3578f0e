// Shared helper of the stand-ins for printing (Telerik Reporting, PdfiumViewer): printers are devices
// here, so what would be printed is written as a PDF into a folder named after the printer.
using System;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Threading;

namespace ClientStubs
{
    /// <summary>
    /// Writes printed PDFs to
    /// %LOCALAPPDATA%/ShowManager/Printers/&lt;printer&gt;/&lt;yyyyMMdd-HHmmss-fff&gt;-&lt;n&gt;[-&lt;tray&gt;].pdf.
    /// </summary>
    internal static class PrinterFolder
    {
        private static int _sequence;

        /// <summary>
        /// Reads the printer and tray from the settings. Either read may need the operating
        /// system's printer list; when that fails the default printer folder is used and no tray is
        /// added.
        /// </summary>
        internal static string Write(PrinterSettings printerSettings, byte[] pdf)
        {
            string printerName = null;
            string trayName = null;
            if (printerSettings != null)
            {
                try
                {
                    printerName = printerSettings.PrinterName;
                }
                catch (Exception)
                {
                    printerName = null;
                }

                try
                {
                    trayName = printerSettings.DefaultPageSettings.PaperSource.SourceName;
                }
                catch (Exception)
                {
                    trayName = null;
                }
            }

            return Write(printerName, trayName, pdf);
        }

        internal static string Write(string printerName, string trayName, byte[] pdf)
        {
            var folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "ShowManager",
                "Printers",
                CleanName(string.IsNullOrEmpty(printerName) ? "Default" : printerName));
            Directory.CreateDirectory(folder);

            var fileName = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff", CultureInfo.InvariantCulture) + "-" + Interlocked.Increment(ref _sequence);
            if (!string.IsNullOrEmpty(trayName))
            {
                fileName += "-" + CleanName(trayName);
            }

            var path = Path.Combine(folder, fileName + ".pdf");
            File.WriteAllBytes(path, pdf ?? new byte[0]);
            return path;
        }

        private static string CleanName(string name)
        {
            foreach (var invalid in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(invalid, '_');
            }

            return name;
        }
    }
}
