/*
 * Binds a data source to a Telerik report and then shows it, exports it as PDF or prints it; in
 * certificate mode it fills PDF certificate templates instead. ExportReport and PrintReport first
 * log the printed entries and then choose a path. When DoPrintCertificate is true and
 * CertificateModels is set, each model becomes a filled template through CreateCertificate.
 * Otherwise BindReportData pushes data, parameters, font size, borders and document-profile
 * positions onto the report's detail section before rendering. Templates come from a zipped data
 * file that is loaded once per instance, and ReportParameters persists across calls.
 */
using AutoMapper;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Data.DAL;
using ShowManager.Client.Model.Reports;
using ShowManager.Common;
using ShowManager.Server.Data.Contracts;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using System.Text.RegularExpressions;
using PdfiumViewer;
using ShowManager.Client.Properties;
using ShowManager.Client.Windows;
using ShowManager.Server.Data.Contracts.Reports;
using DocumentProfile = ShowManager.Client.Data.DAL.DocumentProfile;

namespace ShowManager.Client
{
    /// <summary>
    /// T is whatever the report binds to; UpdatePrintLog only acts when it is a sequence of
    /// IReportModel.
    /// </summary>
    public class ReportBase<T>
    {
        public ReportBase(Telerik.Reporting.Report telerikReportDocument, T reportDataSource, string reportTitle, DocumentProfile documentProfile = null)
        {
            TelerikReportDocument = telerikReportDocument;
            ReportDataSource = reportDataSource;
            ReportTitle = reportTitle;
            DocumentProfile = documentProfile;
            // The font size starts from the CertificateFontSize setting; a value of zero or below
            // turns off the font resize in BindReportData.
            DefaultFontSize = Settings.Default.CertificateFontSize;
        }

        public Telerik.Reporting.Report TelerikReportDocument { get; set; }
        public T ReportDataSource { get; set; }
        public string ReportTitle { get; set; }
        public DocumentProfile DocumentProfile { get; set; }
        // The report document the document profile was last applied to.
        private Telerik.Reporting.Report _profiledReportDocument;
        /// <summary>
        /// BindReportData reads this on every bind.
        /// </summary>
        public bool ShowItemBorder { get; set; }
        public double DefaultFontSize { get; set; }

        public string CertificateType { get; set; }

        /// <summary>
        /// These are the per-type field positions for certificates; CreateCertificate keeps only
        /// entries whose CertificateType matches the model's type exactly.
        /// </summary>
        public List<PrintCertificate> PrintPlaces { get; set; }
        /// <summary>
        /// Extra items drawn on every certificate regardless of its type, on top of the matching
        /// print places.
        /// </summary>
        public List<AdditionalPrintCertificate> AdditionalPrintCertificateList { get; set; } = new List<AdditionalPrintCertificate>();
        private Dictionary<string, byte[]> _pdfTemplates;
        /// <summary>
        /// The file is read and unzipped on first access, then cached for this instance. Its keys
        /// are looked up as the lower-case certificate type plus .pdf. A missing certificates.dat
        /// makes that first access throw.
        /// </summary>
        public Dictionary<string, byte[]> PdfTemplates
        {
            get
            {
                if (_pdfTemplates == null)
                {
                    var templateData = System.IO.File.ReadAllBytes(System.IO.Path.Combine(StringHelper.GetSpecialDataDirectoryInfo("Data", "").FullName, "certificates.dat"));
                    _pdfTemplates = FileHelper.UnZipFile(templateData);
                }

                return _pdfTemplates;
            }
        }

        /// <summary>
        /// Certificate export and printing only run when this is set; otherwise the Telerik report
        /// is rendered or printed.
        /// </summary>
        public List<PrintCertificateModel> CertificateModels { get; set; }

        private Dictionary<string, object> _reportParameters;
        /// <summary>
        /// This never returns null: if the setter stores null, the next read replaces it with a new
        /// empty dictionary.
        /// </summary>
        public Dictionary<string, object> ReportParameters
        {
            get
            {
                if (_reportParameters == null)
                {
                    _reportParameters = new Dictionary<string, object>();
                }

                return _reportParameters;
            }
            set
            {
                _reportParameters = value;
            }
        }

        /// <summary>
        /// Always returns true once the modal report window closes.
        /// </summary>
        public bool ShowDialog(Dictionary<string, object> reportParameters = null)
        {
            BindReportData(reportParameters);
            // The window receives the bound report document itself, so the binding above must
            // happen first.
            var telerikReportWindow = new TelerikReportWindow(TelerikReportDocument, ReportTitle);
            telerikReportWindow.ShowDialog();

            return true;
        }

        public bool DoPrintCertificate()
        {
            // True when the PrintEntireCertificate setting is on or the app runs in Kiosk mode.
            return Settings.Default.PrintEntireCertificate | Settings.Default.AppMode == "Kiosk";
        }

        /// <summary>
        /// Log all the items that are being printed.
        /// </summary>
        public void UpdatePrintLog()
        {
            // Any other data source type leaves the log untouched.
            if (ReportDataSource is IEnumerable<IReportModel>)
            {
                var reportDataModels = ReportDataSource as IEnumerable<IReportModel>;
                if (reportDataModels.Any())
                {
                    // The database is chosen by the first model's EventID, and all models are
                    // logged there.
                    var printingEventId = reportDataModels.First().EventID;
                    // -1 is the default if the printing event not set or -2 for printing for single event entry (certificate reprint)
                    if (printingEventId < 0) { return; }

                    using (var db = new Data.LiteDatabaseService(printingEventId))
                    {
                        foreach (var item in reportDataModels)
                        {
                            // Each entry and certificate type has at most one log. An existing log
                            // is reused and is only updated if it was not yet marked printed.
                            var existingLog = db.FindCertificatePrintLog(x => x.EventEntryID == item.EventEntryID && x.CertificateType == item.CertificateType).FirstOrDefault();
                            if (existingLog == null)
                            {
                                CertificatePrintLog certificatePrintLog = new CertificatePrintLog()
                                {
                                    EventEntryID = item.EventEntryID,
                                    CertificateType = item.CertificateType,
                                    IsPrinted = true
                                };
                                db.InsertCertificatePrintLog(certificatePrintLog);
                            }
                            else if (!existingLog.IsPrinted)
                            {
                                existingLog.IsPrinted = true;
                                db.UpdateCertificatePrintLog(existingLog);
                            }
                        }
                    }
                }
            }
        }

        public string ExportReport(string exportLocation, Dictionary<string, object> reportParameters = null, string fileName = "")
        {
            // The log is updated before the export is tried, so entries count as printed even if
            // the export then fails.
            UpdatePrintLog();

            // The certificate path returns without binding the Telerik report, so reportParameters
            // go unused there.
            if (DoPrintCertificate() && CertificateModels != null)
            {
                return ExportCertificate(exportLocation, fileName);
            }
            else
            {
                BindReportData(reportParameters);
                var reportProcessor = new ReportProcessor();
                // Renders to PDF with no device info; the result's extension names the file when
                // no name is given.
                var renderingResult = reportProcessor.RenderReport("PDF", TelerikReportDocument, null);

                if (string.IsNullOrEmpty(fileName))
                {
                    // For example, the title Results and the extension pdf give Results.pdf.
                    fileName = ReportTitle + "." + renderingResult.Extension; // "pdf";
                }
                var fullFilePath = System.IO.Path.Combine(exportLocation, fileName);
                // FileMode.Create overwrites an existing file of the same name.
                using (var fs = new FileStream(fullFilePath, FileMode.Create))
                {
                    fs.Write(renderingResult.DocumentBytes, 0, renderingResult.DocumentBytes.Length);
                }

                return fullFilePath;
            }
        }

        public bool PrintReport(string printerName = "", Dictionary<string, object> reportParameters = null, string trayName = "")
        {
            // Entries are logged before printing, whether or not printing succeeds.
            UpdatePrintLog();

            // Certificate mode with no models falls back to printing the Telerik report.
            if (DoPrintCertificate() && CertificateModels != null)
            {
                // Returns the certificate result, which is false when any certificate was skipped
                // or printing failed.
                return PrintCertificate(printerName, trayName);
            }
            else
            {
                BindReportData(reportParameters);
                var settings = new PrinterSettings();
                // The Telerik report always prints in monochrome, while certificates use their own
                // colour setting.
                settings.DefaultPageSettings.Color = false;

                // Printer and tray are applied only when the named printer is installed. With an
                // empty or unknown printer name, the default printer is used and the tray is
                // ignored.
                if ((!string.IsNullOrEmpty(printerName) | !string.IsNullOrEmpty(trayName)) && PrinterSettings.InstalledPrinters.Cast<string>().ToList().Contains(printerName))
                {
                    settings.PrinterName = printerName;
                    foreach (PaperSource source in settings.PaperSources)
                    {
                        // Only sources with RawKind below 1000 whose name matches the tray exactly
                        // are taken; if several match, the last one wins.
                        if (source.RawKind < 1000 && source.SourceName == trayName)
                        {
                            settings.DefaultPageSettings.PaperSource = source;
                        }
                    }
                }

                // A4 is picked if the printer lists it; otherwise the printer's default paper size
                // stays.
                foreach (PaperSize size in settings.PaperSizes)
                {
                    if (size.PaperName == "A4")
                    {
                        settings.DefaultPageSettings.PaperSize = size;
                    }
                }

                // StandardPrintController prints without the progress dialog that the default
                // controller shows.
                System.Drawing.Printing.StandardPrintController standardPrintController = new StandardPrintController();
                var telerikPrinting = new ReportProcessor();
                var reportSource = new InstanceReportSource();
                reportSource.ReportDocument = TelerikReportDocument;
                telerikPrinting.PrintController = standardPrintController;
                // The report source wraps the same document instance that BindReportData changed.
                telerikPrinting.PrintReport(reportSource, settings);

                // Returns true once PrintReport returns; printing errors propagate to the caller.
                return true;
            }
        }

        /// <summary>
        /// Rebinds data, parameters and layout on every call. Location, size and font changes are
        /// made to the shared report object, so the document profile is applied to a report
        /// document only once, or its relative adjustments would be added again.
        /// </summary>
        private void BindReportData(Dictionary<string, object> reportParameters = null)
        {
            using (var objectDataSource = new ObjectDataSource())
            {
                // Data binding is set here because we use the constructor in the inheriting class to pass in the data.
                objectDataSource.DataSource = ReportDataSource;

                // Rebinding replaces any earlier data source, so a new ReportDataSource is picked
                // up on the next call.
                TelerikReportDocument.DataSource = objectDataSource;

                // Bind parameters, need to use ToList to prevent error
                MergeParameters(reportParameters);

                // Dynamically bind the extracted parameters to the report
                ReportParameters.ToList().ForEach(x =>
                {
                    // Only parameters the report declares are set. For example, {Title, Year}
                    // against a report that declares only Year sets just Year.
                    if (TelerikReportDocument.ReportParameters.Contains(x.Key))
                    {
                        TelerikReportDocument.ReportParameters[x.Key].Value = x.Value;
                    }
                });

                // Only detail-section text boxes with content and a font size strictly between 10
                // and 20 are resized. A 12 pt field becomes DefaultFontSize, while an 8 pt or 24
                // pt field keeps its size. Find expects a section named detail; without one, the
                // index throws.
                if (DefaultFontSize > 0)
                {
                    foreach (var item in (TelerikReportDocument.Items.Find("detail", true)[0] as DetailSection).Items)
                    {
                        if (item is TextBox)
                        {
                            var textbox = item as TextBox;
                            if (!string.IsNullOrEmpty(textbox.Value))
                            {
                                if (textbox.Style.Font.Size.Value > 10 && textbox.Style.Font.Size.Value < 20)
                                {
                                    textbox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(DefaultFontSize);
                                }
                            }
                        }
                    }
                }

                // Outlines each text box with content and each picture box with a value, using a
                // thin gray solid border; empty items are left as they are.
                if (ShowItemBorder)
                {
                    foreach (var item in (TelerikReportDocument.Items.Find("detail", true)[0] as DetailSection).Items)
                    {
                        if (item is TextBox)
                        {
                            var textbox = item as TextBox;
                            if (!string.IsNullOrEmpty(textbox.Value))
                            {
                                textbox.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
                                textbox.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Solid;
                                textbox.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
                                textbox.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
                                textbox.Style.BorderColor.Default = System.Drawing.Color.Gray;
                                textbox.Style.BorderWidth.Default = new Telerik.Reporting.Drawing.Unit(0.25, Telerik.Reporting.Drawing.UnitType.Pixel);
                            }
                        }
                        else if (item is PictureBox)
                        {
                            var pictureBox = item as PictureBox;
                            if (pictureBox.Value != null)
                            {
                                pictureBox.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
                                pictureBox.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Solid;
                                pictureBox.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
                                pictureBox.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
                                pictureBox.Style.BorderColor.Default = System.Drawing.Color.Gray;
                                pictureBox.Style.BorderWidth.Default = new Telerik.Reporting.Drawing.Unit(0.25, Telerik.Reporting.Drawing.UnitType.Pixel);
                            }
                        }
                    }
                }

                // The reference check is against the last profiled document, so assigning a new
                // report to TelerikReportDocument lets the profile be applied to it once.
                if (DocumentProfile != null && _profiledReportDocument != TelerikReportDocument)
                {
                    _profiledReportDocument = TelerikReportDocument;
                    foreach (var item in (TelerikReportDocument.Items.Find("detail", true)[0] as DetailSection).Items)
                    {
                        if (item is TextBox)
                        {
                            var textbox = item as TextBox;
                            if (!string.IsNullOrEmpty(textbox.Value))
                            {
                                // The cleaned expression is the key matched against the profile's
                                // FieldName; for example, '= Fields.Name' gives 'Name'. Items with
                                // no match keep their designed layout.
                                var fieldName = GetCleanFieldName(textbox.Value);
                                // Only the first setting with a matching name is used.
                                var fieldSetting = DocumentProfile.DocumentFieldSettings.Where(x => x.FieldName == fieldName).FirstOrDefault();
                                if (fieldSetting != null)
                                {
                                    // Actual-position mode treats the adjustments as absolute
                                    // centimetres. X 3, Y 5 and Width 4 put the box at (3 cm, 5
                                    // cm), 4 cm wide, and a Width of 0 or below hides it.
                                    if (DocumentProfile.IsActualPosition)
                                    {
                                        var xAdjustment = new Telerik.Reporting.Drawing.Unit((double)fieldSetting.XAdjustment, Telerik.Reporting.Drawing.UnitType.Cm);
                                        var yAdjustment = new Telerik.Reporting.Drawing.Unit((double)fieldSetting.YAdjustment, Telerik.Reporting.Drawing.UnitType.Cm);
                                        textbox.Location = new Telerik.Reporting.Drawing.PointU(xAdjustment, yAdjustment);
                                        if (fieldSetting.Width > 0)
                                        {
                                            textbox.Width = new Telerik.Reporting.Drawing.Unit((double)fieldSetting.Width, Telerik.Reporting.Drawing.UnitType.Cm);
                                        }

                                        if (fieldSetting.Width <= 0)
                                        {
                                            textbox.Visible = false;
                                        }
                                    }
                                    else
                                    {
                                        // Relative mode shifts the box from its designed position:
                                        // a box at (2 cm, 3 cm) with adjustments 0.5 and -1 moves
                                        // to (2.5 cm, 2 cm). The width is left unchanged.
                                        var xAdjustment = textbox.Location.X + new Telerik.Reporting.Drawing.Unit((double)fieldSetting.XAdjustment, Telerik.Reporting.Drawing.UnitType.Cm);
                                        var yAdjustment = textbox.Location.Y + new Telerik.Reporting.Drawing.Unit((double)fieldSetting.YAdjustment, Telerik.Reporting.Drawing.UnitType.Cm);
                                        textbox.Location = new Telerik.Reporting.Drawing.PointU(xAdjustment, yAdjustment);
                                    }
                                }
                            }
                        }
                        else if (item is PictureBox)
                        {
                            var pictureBox = item as PictureBox;
                            if (pictureBox.Value != null)
                            {
                                // Picture boxes follow the same two modes as text boxes, keyed on
                                // the string form of their Value.
                                var fieldName = GetCleanFieldName(pictureBox.Value.ToString());
                                var fieldSetting = DocumentProfile.DocumentFieldSettings.Where(x => x.FieldName == fieldName).FirstOrDefault();
                                if (fieldSetting != null)
                                {
                                    if (DocumentProfile.IsActualPosition)
                                    {
                                        var xAdjustment = new Telerik.Reporting.Drawing.Unit((double)fieldSetting.XAdjustment, Telerik.Reporting.Drawing.UnitType.Cm);
                                        var yAdjustment = new Telerik.Reporting.Drawing.Unit((double)fieldSetting.YAdjustment, Telerik.Reporting.Drawing.UnitType.Cm);
                                        pictureBox.Location = new Telerik.Reporting.Drawing.PointU(xAdjustment, yAdjustment);
                                        if (fieldSetting.Width > 0)
                                        {
                                            pictureBox.Width = new Telerik.Reporting.Drawing.Unit((double)fieldSetting.Width, Telerik.Reporting.Drawing.UnitType.Cm);
                                        }

                                        if (fieldSetting.Width <= 0)
                                        {
                                            pictureBox.Visible = false;
                                        }
                                    }
                                    else
                                    {
                                        var xAdjustment = pictureBox.Location.X + new Telerik.Reporting.Drawing.Unit((double)fieldSetting.XAdjustment, Telerik.Reporting.Drawing.UnitType.Cm);
                                        var yAdjustment = pictureBox.Location.Y + new Telerik.Reporting.Drawing.Unit((double)fieldSetting.YAdjustment, Telerik.Reporting.Drawing.UnitType.Cm);
                                        pictureBox.Location = new Telerik.Reporting.Drawing.PointU(xAdjustment, yAdjustment);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void MergeParameters(Dictionary<string, object> parameters)
        {
            // A null argument leaves ReportParameters as it is.
            if (parameters != null)
            {
                parameters.ToList().ForEach(p =>
                {
                    // Only keys already in ReportParameters are overwritten and new keys are
                    // dropped, so with an empty ReportParameters nothing passed here reaches the
                    // report.
                    if (ReportParameters.ContainsKey(p.Key))
                    {
                        ReportParameters[p.Key] = p.Value;
                    }
                });
            }
        }

        /// <summary>
        /// Lists the cleaned field names of detail-section text boxes and picture boxes in item
        /// order; duplicate names are kept.
        /// </summary>
        public List<string> GetReportProperties()
        {
            var reportFields = new List<string>();
            //find the textbox values
            foreach (var item in (TelerikReportDocument.Items.Find("detail", true)[0] as DetailSection).Items)
            {
                if (item is TextBox)
                {
                    var value = (item as TextBox).Value;
                    if (!string.IsNullOrEmpty(value))
                    {
                        reportFields.Add(GetCleanFieldName(value));
                    }
                }
                else if (item is PictureBox)
                {
                    var value = (item as PictureBox).Value;
                    if (value != null)
                    {
                        reportFields.Add(GetCleanFieldName(value.ToString()));
                    }
                }
            }

            return reportFields;
        }

        /// <summary>
        /// Maps each cleaned field name to its report item; two items with the same cleaned name
        /// make Dictionary.Add throw ArgumentException.
        /// </summary>
        public Dictionary<string, Telerik.Reporting.ReportItem> GetReportItemProperties()
        {
            var reportFields = new Dictionary<string, Telerik.Reporting.ReportItem>();
            //find the textbox values
            foreach (var item in (TelerikReportDocument.Items.Find("detail", true)[0] as DetailSection).Items)
            {
                if (item is TextBox)
                {
                    var textbox = (item as TextBox);
                    var value = textbox.Value;
                    if (!string.IsNullOrEmpty(value))
                    {
                        reportFields.Add(GetCleanFieldName(value), textbox);
                    }
                }
                else if (item is PictureBox)
                {
                    var pictureBox = (item as PictureBox);
                    var value = pictureBox.Value;
                    if (value != null)
                    {
                        reportFields.Add(GetCleanFieldName(value.ToString()), pictureBox);
                    }
                }
            }

            return reportFields;
        }

        private string GetCleanFieldName(string fieldName)
        {
            // Removes '= ' and then 'fields.' anywhere in the string, ignoring case. '=
            // Fields.FirstName' becomes 'FirstName', while '=Fields.FirstName', with no space,
            // becomes '=FirstName'.
            fieldName = Regex.Replace(fieldName, "= ", "", RegexOptions.IgnoreCase);
            fieldName = Regex.Replace(fieldName, "fields.", "", RegexOptions.IgnoreCase);
            return fieldName;
        }

        public string ExportCertificate(string exportLocation, string fileName)
        {
            // Unlike ExportReport, the default name here always ends in .pdf.
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = ReportTitle + ".pdf";
            }

            var fullFilePath = System.IO.Path.Combine(exportLocation, fileName);

            var certBytes = new List<byte[]>();
            // Certificates are collected in CertificateModels order and handed to
            // PDFHelper.JoinFiles as one list.
            foreach (var certItem in CertificateModels)
            {
                // If no print places exist for a type, CreateCertificate returns null and that
                // certificate is left out.
                var certificate = CreateCertificate(PdfTemplates, PrintPlaces, certItem, false);
                if (certificate != null)
                {
                    certBytes.Add(certificate);
                }
            }

            // Left-out certificates leave no trace in the file, and an empty list is still passed
            // on.
            var combinedBytes = PDFHelper.JoinFiles(certBytes);
            // WriteAllBytes overwrites any existing file at that path.
            File.WriteAllBytes(fullFilePath, combinedBytes);

            return fullFilePath;
        }

        public bool PrintCertificate(string printerName = "", string trayName = "")
        {
            try
            {
                var settings = new PrinterSettings();
                // Colour comes from the PrintEntireCertificateInColour setting, unlike the
                // monochrome Telerik path.
                settings.DefaultPageSettings.Color = Settings.Default.PrintEntireCertificateInColour;
                // Printer, tray and A4 selection follow the same rules as PrintReport.
                if ((!string.IsNullOrEmpty(printerName) | !string.IsNullOrEmpty(trayName)) && PrinterSettings.InstalledPrinters.Cast<string>().ToList().Contains(printerName))
                {
                    settings.PrinterName = printerName;
                    foreach (PaperSource source in settings.PaperSources)
                    {
                        if (source.RawKind < 1000 && source.SourceName == trayName)
                        {
                            settings.DefaultPageSettings.PaperSource = source;
                        }
                    }
                }

                foreach (PaperSize size in settings.PaperSizes)
                {
                    if (size.PaperName == "A4")
                    {
                        settings.DefaultPageSettings.PaperSize = size;
                    }
                }

                var printed = true;
                // Each certificate goes to PdfiumViewer as its own print job with the shared
                // settings.
                foreach (var certItem in CertificateModels)
                {
                    var payload = CreateCertificate(PdfTemplates, PrintPlaces, certItem, false);
                    // A type with no print places gives no certificate; the rest still print and
                    // the result tells that one did not.
                    if (payload == null)
                    {
                        printed = false;
                        continue;
                    }

                    using (PdfDocument document = PdfiumViewer.PdfDocument.Load(new MemoryStream(payload)))
                    using (var printDocument = document.CreatePrintDocument(PdfPrintMode.AdjustMargin))
                    {
                        printDocument.PrinterSettings = settings;
                        printDocument.PrintController = new StandardPrintController();
                        printDocument.Print();
                    }
                }

                return printed;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as false, including a missing template or
                // certificate type; certificates already sent stay printed.
                StringHelper.Log.Error(ex.Message, ex);
                return false;
            }
        }

        private byte[] CreateCertificate(Dictionary<string, byte[]> pdfTemplates, List<PrintCertificate> printPlaces, PrintCertificateModel certModel, bool isBlank = false)
        {
            //get the certificate template type
            if (string.IsNullOrEmpty(certModel.CertificateType))
            {
                // A model without a type throws here. PrintCertificate catches this, but
                // ExportCertificate does not.
                throw new Exception("Unable to create certificate as there is no certificate type defined.");
            }
            else
            {
                // The template key is the lower-cased type plus .pdf, so 'Merit' looks up
                // 'merit.pdf'; a missing key throws KeyNotFoundException.
                var templateId = certModel.CertificateType.ToLower() + ".pdf";

                //get the certificate template and setup for creation
                var template = pdfTemplates[templateId];
                // Print places match the type case-sensitively, unlike the template lookup.
                var certItemSettings = printPlaces.Where(x => x.CertificateType == certModel.CertificateType).ToList();
                if (certItemSettings.Any() == false) return null;

                // define text itens to add to pdf
                var textItems = new List<PdfItem>();
                // process the text items
                foreach (var item in certItemSettings.Where(x => x.IsVisible).ToList())
                {
                    // isBlank shifts only print-place items, not the additional items; both
                    // callers here pass false.
                    var y = item.y;
                    var x = item.x;
                    if (isBlank)
                    {
                        y -= 25;
                        x -= 22;
                    }

                    if (item.IsImage)
                    {
                        // The property must hold a byte array: a null value skips the item, and
                        // any other type fails the cast.
                        var value = certModel.GetPropValue(item.PropertyName);
                        if (value != null)
                        {
                            var imageItem = new PdfImageItem()
                            {
                                x = x,
                                y = y,
                                Image = (byte[])value
                            };
                            // Width, height and alignment are copied only when set; otherwise the
                            // item keeps its own values.
                            if (item.Width.HasValue)
                            {
                                imageItem.Width = item.Width.Value;
                            }

                            if (item.Height.HasValue)
                            {
                                imageItem.Height = item.Height.Value;
                            }

                            if (item.Alignment.HasValue)
                            {
                                imageItem.Alignment = item.Alignment.Value;
                            }

                            textItems.Add(imageItem);
                        }
                    }
                    else
                    {
                        // Null properties are skipped; any other value is drawn as its ToString
                        // text.
                        var value = certModel.GetPropValue(item.PropertyName);
                        if (value != null)
                        {
                            var text = value.ToString();
                            var textItem = new PdfTextItem()
                            {
                                x = x,
                                y = y,
                                IsBold = item.IsBold,
                                Text = text
                            };
                            if (item.Width.HasValue)
                            {
                                textItem.Width = item.Width.Value;
                            }

                            if (item.Height.HasValue)
                            {
                                textItem.Height = item.Height.Value;
                            }

                            if (item.Alignment.HasValue)
                            {
                                textItem.Alignment = item.Alignment.Value;
                            }

                            // Font size applies only to text items; when unset, the PdfTextItem
                            // keeps its default.
                            if (item.FontSize.HasValue)
                            {
                                textItem.FontSize = item.FontSize.Value;
                            }

                            textItems.Add(textItem);
                        }
                    }
                }

                // process additional
                if (AdditionalPrintCertificateList != null)
                {
                    // Additional items are added to every certificate whatever its type.
                    foreach (var item in AdditionalPrintCertificateList.Where(x => x.IsVisible).ToList())
                    {
                        if (item.IsImage)
                        {
                            var value = item.ImageBytes;
                            if (value != null)
                            {
                                var imageItem = new PdfImageItem()
                                {
                                    x = item.x,
                                    y = item.y,
                                    Image = value
                                };
                                if (item.Width.HasValue)
                                {
                                    imageItem.Width = item.Width.Value;
                                }

                                if (item.Height.HasValue)
                                {
                                    imageItem.Height = item.Height.Value;
                                }

                                if (item.Alignment.HasValue)
                                {
                                    imageItem.Alignment = item.Alignment.Value;
                                }

                                textItems.Add(imageItem);
                            }
                        }
                        else
                        {
                            // A fixed TextValue wins. When it is null or empty, the model property
                            // named by PropertyName is used instead.
                            object value = item.TextValue;
                            if (string.IsNullOrEmpty(item.TextValue))
                            {
                                value = certModel.GetPropValue(item.PropertyName);
                            }

                            if (value != null)
                            {
                                // turn value into text
                                var text = value.ToString();
                                var textItem = new PdfTextItem()
                                {
                                    x = item.x,
                                    y = item.y,
                                    IsBold = item.IsBold,
                                    Text = text
                                };
                                if (item.Width.HasValue)
                                {
                                    textItem.Width = item.Width.Value;
                                }

                                if (item.Height.HasValue)
                                {
                                    textItem.Height = item.Height.Value;
                                }

                                if (item.Alignment.HasValue)
                                {
                                    textItem.Alignment = item.Alignment.Value;
                                }

                                if (item.FontSize.HasValue)
                                {
                                    textItem.FontSize = item.FontSize.Value;
                                }

                                textItems.Add(textItem);
                            }
                        }
                    }
                }

                //convert text items to certificate
                return PDFHelper.AddItemToPdf(template, textItems, false);
            }
        }
    }
}
