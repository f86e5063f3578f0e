/*
 * Holds a printer name, a certificate type and that printer's error messages as one record.
 */
using System.Collections.Generic;

namespace ShowManager.Client.ViewModel
{
    public class PrinterErrorHelper
    {
        public string PrinterName { get; set; }

        public string CertificateType { get; set; }

        public List<string> Errors { get; set; }
    }
}
