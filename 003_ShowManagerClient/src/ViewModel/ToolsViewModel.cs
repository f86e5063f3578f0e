/*
 * Backs a tools screen for PDF work. One source file plus a set of mode flags drives the LoadFile
 * command, and a separate list of files drives MergeFiles. Every property setter calls
 * ViewModelCommand.RaiseCanExecuteChanged, so CanExecuteViewModelCommand re-evaluates after each
 * edit and enables LoadFile only when the chosen file exists and the page numbers suit the active
 * mode. ExecuteViewModelCommand then hands the path and page numbers to PDFHelper and offers to
 * open the result through the shell. The mode flags are independent booleans, so when several are
 * set, the first one in the execute chain wins.
 */
using ShowManager.Client.Data;
using System.Windows;

using ShowManager.Common;
using System.Linq;
using System.IO;
using System.Collections.ObjectModel;
using ShowManager.Client.Model;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace ShowManager.Client.ViewModel
{
    public class ToolsViewModel : SMViewModelBase
    {
        /// <summary>
        /// Starts true, so with no flag changed LoadFile runs the document split from StartPage.
        /// Every mode after it in the execute chain runs only once this is cleared; only
        /// ExtractSinglePage, which is checked first, can run before it.
        /// </summary>
        private bool _splitDocument = true;

        public ToolsViewModel(SmClientDomainModel dm) : base(dm)
        {

        }

        /// <summary>
        /// These three overrides repeat the values of ToolsMenuModel.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return "Tools";
            }
        }

        public override string ViewModelName
        {
            get
            {
                return $"ToolsViewModel";
            }
        }

        public override object ButtonIconURI
        {
            get
            {
                return "/UI/ButtonImages/appbar.tools.png";
            }
        }


        #region Properties
       
        private ObservableCollection<string> _pdfFileList = null;
        /// <summary>
        /// Created on first read, so the getter never returns null and MergeFiles can use it
        /// without a check. Files stay in the order they were added, which is the order they are
        /// merged in.
        /// </summary>
        public ObservableCollection<string> PDFFileList
        {
            get
            {
                if (this._pdfFileList == null)
                {
                    this._pdfFileList = new ObservableCollection<string>();
                }

                return this._pdfFileList;
            }
        }

        private int _startPage = 0;
        /// <summary>
        /// Passed to PDFHelper by the single-page, split and both range modes. Zero, the default,
        /// keeps all of those modes disabled because CanExecute requires a value above zero.
        /// </summary>
        public int StartPage
        {
            get
            {
                return this._startPage;
            }
            set
            {
                this._startPage = value;

                RaisePropertyChanged(() => StartPage);

                // Re-queries CanExecute so the command buttons follow the new value; every setter
                // below does the same.
                this.ViewModelCommand.RaiseCanExecuteChanged();
            }
        }

        private int _endPage = 0;
        /// <summary>
        /// Read only by the two range modes, where it must be strictly greater than StartPage; for
        /// example, 2 to 5 is accepted and 4 to 4 is not.
        /// </summary>
        public int EndPage
        {
            get
            {
                return this._endPage;
            }
            set
            {
                this._endPage = value;

                RaisePropertyChanged(() => EndPage);

                this.ViewModelCommand.RaiseCanExecuteChanged();

            }
        }

        
        private bool _extractAllPages = false;
        /// <summary>
        /// Checked last in the execute chain, so it runs only when every other mode flag is false;
        /// it needs no page numbers.
        /// </summary>
        public bool ExtractAllPages
        {
            get
            {
                return this._extractAllPages;
            }
            set
            {
                this._extractAllPages = value;

                RaisePropertyChanged(() => ExtractAllPages);

                this.ViewModelCommand.RaiseCanExecuteChanged();

            }
        }

        private bool _extractSinglePage = false;
        /// <summary>
        /// Checked first in the execute chain, so it wins even while SplitDocument keeps its
        /// default of true.
        /// </summary>
        public bool ExtractSinglePage
        {
            get
            {
                return this._extractSinglePage;
            }
            set
            {
                this._extractSinglePage = value;
                RaisePropertyChanged(() => ExtractSinglePage);

                this.ViewModelCommand.RaiseCanExecuteChanged();

            }
        }

        private bool _invertDocument = false;
        /// <summary>
        /// Needs no page numbers. CanExecute lets it through early only when none of the four
        /// page-based flags is also set, since any of those would run instead.
        /// </summary>
        public bool InvertDocument
        {
            get
            {
                return this._invertDocument;
            }
            set
            {
                this._invertDocument = value;

                RaisePropertyChanged(() => InvertDocument);

                this.ViewModelCommand.RaiseCanExecuteChanged();
            }
        }

        private bool _addWatermark = false;
        /// <summary>
        /// Its CanExecute branch accepts without an image, so the execute branch checks
        /// WatermarkImageFilePath itself, reports when it is missing and stops.
        /// </summary>
        public bool AddWatermark
        {
            get
            {
                return this._addWatermark;
            }
            set
            {
                this._addWatermark = value;

                RaisePropertyChanged(() => AddWatermark);

                this.ViewModelCommand.RaiseCanExecuteChanged();
            }
        }

        private bool _extractPageRange = false;
        public bool ExtractPageRange
        {
            get
            {
                return this._extractPageRange;
            }
            set
            {
                this._extractPageRange = value;

                RaisePropertyChanged(() => ExtractPageRange);
                // Page2IsVisible is computed from this flag and SplitPageRange, so both setters
                // announce it.
                RaisePropertyChanged(() => Page2IsVisible);

                this.ViewModelCommand.RaiseCanExecuteChanged();
            }
        }

        private bool _splitPageRange = false;
        public bool SplitPageRange
        {
            get
            {
                return this._splitPageRange;
            }
            set
            {
                this._splitPageRange = value;

                RaisePropertyChanged(() => SplitPageRange);
                RaisePropertyChanged(() => Page2IsVisible);

                this.ViewModelCommand.RaiseCanExecuteChanged();
            }
        }

        public bool SplitDocument
        {
            get
            {
                return this._splitDocument;
            }
            set
            {
                this._splitDocument = value;

                RaisePropertyChanged(() => SplitDocument);

                this.ViewModelCommand.RaiseCanExecuteChanged();
            }

        }


        /// <summary>
        /// Has no setter and no field, so it relies on the two range setters to announce its
        /// changes.
        /// </summary>
        public bool Page2IsVisible
        {
            get
            {
                return this.ExtractPageRange || this.SplitPageRange;
            }
        }


        private string _pdfFileToSplit = null;

        /// <summary>
        /// Holds the source path for every LoadFile mode; CanExecute checks both that it is
        /// non-empty and that the file exists.
        /// </summary>
        public string PdfFileToSplit
        {
            get
            {
                return this._pdfFileToSplit;
            }
            set
            {
                this._pdfFileToSplit = value;

                RaisePropertyChanged(() => PdfFileToSplit);


                this.ViewModelCommand.RaiseCanExecuteChanged();
            }

        }

        private string _watermarkImageFile = null;

        /// <summary>
        /// Only the watermark mode reads it, and that mode writes its output PDF next to this
        /// image, not next to the source.
        /// </summary>
        public string WatermarkImageFilePath
        {
            get
            {
                return this._watermarkImageFile;
            }
            set
            {
                this._watermarkImageFile = value;

                RaisePropertyChanged(() => WatermarkImageFilePath);

                this.ViewModelCommand.RaiseCanExecuteChanged();
            }

        }

        #endregion


        #region Methods

        /// <summary>
        /// Dispatches on the parameter string. Parameters not matched here do nothing, because
        /// base.ExecuteViewModelCommand is not called.
        /// </summary>
        public override void ExecuteViewModelCommand(string parameter)
        {
            if(parameter == "FindImageFile")
            {
                // The dialog has no filter, so any file type can be picked as the watermark image;
                // cancelling keeps the previous path.
                var op = new Microsoft.Win32.OpenFileDialog();
                if (op.ShowDialog() == true)
                {
                    this.WatermarkImageFilePath = op.FileName;
                }

                // Refreshes command state even after a cancel, when the setter never ran.
                this.ViewModelCommand.RaiseCanExecuteChanged();
            }
            else if (parameter == "FindFile")
            {
                var op = new Microsoft.Win32.OpenFileDialog();
                // Limits the picker to .pdf files. A chosen path replaces PdfFileToSplit, whose
                // setter re-evaluates LoadFile.
                op.DefaultExt = ".pdf";
                op.Filter = "PDF File (.pdf)|*.pdf";

                if (op.ShowDialog() == true)
                {
                    this.PdfFileToSplit = op.FileName;
                }

                this.ViewModelCommand.RaiseCanExecuteChanged();
            }
            else if (parameter == "LoadFile")
            {
                
                // Only one mode runs per LoadFile, the first true flag in this order: single page,
                // split, range extract, range split, invert, watermark, all pages. CanExecute
                // checks the last two the other way round, but it accepts both, so the outcome is
                // the same.
                if (this.ExtractSinglePage == true )
                {
                    var resultPath = PDFHelper.ExtractPage(this.PdfFileToSplit, this.StartPage);
                    ShowMessageBox("Extract Complete, would you like to view the file?", "Extract Complete"
                                ,(x) =>
                                {
                                    if (x == MessageBoxResult.Yes)
                                    {
                                        // Runs only after a Yes answer. UseShellExecute lets the
                                        // operating system open the returned path with its
                                        // associated program.
                                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(resultPath) { UseShellExecute = true });
                                    }
                                },MessageBoxImage.Information,MessageBoxButton.YesNo
                                );
                }
                else if(this.SplitDocument)
                {
                    var resultPath = PDFHelper.SplitDocument(this.PdfFileToSplit, this.StartPage);
                    ShowMessageBox("Extract Complete, would you like to view the files?", "Extract Complete"
                                , (x) =>
                                {
                                    if (x == MessageBoxResult.Yes)
                                    {
                                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(resultPath) { UseShellExecute = true });
                                    }
                                }
                                , MessageBoxImage.Information, MessageBoxButton.YesNo
                                );
                }
                else if (this.ExtractPageRange)
                {
                    // Start and end pages are passed unchanged; CanExecute enables this mode only
                    // when 0 < StartPage < EndPage.
                    var resultPath = PDFHelper.ExtractPages(this.PdfFileToSplit, StartPage, EndPage);
                    ShowMessageBox("Extract Complete, would you like to view the file?", "Extract Complete"
                                , (x) =>
                                {
                                    if (x == MessageBoxResult.Yes)
                                    {
                                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(resultPath) { UseShellExecute = true });
                                    }
                                }
                                , MessageBoxImage.Information, MessageBoxButton.YesNo
                                );
                }
                else if (this.SplitPageRange)
                {
                    var resultPath = PDFHelper.SplitDocumentRange(this.PdfFileToSplit, StartPage, EndPage);
                    ShowMessageBox("Extract Complete, would you like to view the files?", "Extract Complete"
                                , (x) =>
                                {
                                    if (x == MessageBoxResult.Yes)
                                    {
                                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(resultPath) { UseShellExecute = true });
                                    }
                                }
                                , MessageBoxImage.Information, MessageBoxButton.YesNo
                                );
                }
                else if (this.InvertDocument)
                {
                    var resultPath = PDFHelper.InvertDocument(this.PdfFileToSplit);
                    ShowMessageBox("Extract Complete, would you like to view the files?", "Extract Complete"
                                , (x) =>
                                {
                                    if (x == MessageBoxResult.Yes)
                                    {
                                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(resultPath) { UseShellExecute = true });
                                    }
                                }
                                , MessageBoxImage.Information, MessageBoxButton.YesNo
                                );
                }
                else if (this.AddWatermark)
                {
                    // This check is needed here because the watermark branch of CanExecute never
                    // looks at the image path.
                    if (string.IsNullOrEmpty(this.WatermarkImageFilePath))
                    {
                        ShowMessageBox("No image file selected", "No File"
                                , (x) =>
                                {
                                    
                                }
                                , MessageBoxImage.Information, MessageBoxButton.OK
                                );

                        return;
                    }

                    PdfImageExtractor.ExtractImages(PdfFileToSplit);

                    var watermarkedBytes = PDFHelper.AddBackgroundImageToPDF(PdfFileToSplit, WatermarkImageFilePath);
                    // For example, image C:\img\logo.png gives C:\img\logo.png_watermark.pdf. The
                    // source PDF's name plays no part, and File.WriteAllBytes overwrites any
                    // existing file of that name.
                    var newFile = this.WatermarkImageFilePath + "_watermark.pdf";
                    File.WriteAllBytes(newFile, watermarkedBytes);

                    ShowMessageBox("Extract Complete, would you like to view the files?", "Extract Complete"
                                , (x) =>
                                {
                                    if (x == MessageBoxResult.Yes)
                                    {
                                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(newFile) { UseShellExecute = true });
                                    }
                                }
                                , MessageBoxImage.Information, MessageBoxButton.YesNo
                                );
                }
                else if (this.ExtractAllPages)
                {
                    var resultPath = PDFHelper.ExtractAllPages(this.PdfFileToSplit);
                    ShowMessageBox("Extract Complete, would you like to view the files?", "Extract Complete"
                                , (x) =>
                                {
                                    if (x == MessageBoxResult.Yes)
                                    {
                                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(resultPath) { UseShellExecute = true });
                                    }
                                }
                                , MessageBoxImage.Information, MessageBoxButton.YesNo
                                );
                }
            }
            else if (parameter == "MergeFiles")
            {
                // The suggested name appends ".join.pdf" to the full path of the first listed
                // file, so "C:\a.pdf" suggests "C:\a.pdf.join.pdf". CanExecuteViewModelCommand
                // keeps this command disabled until the list has a file.
                var savef = new System.Windows.Forms.SaveFileDialog();
                savef.FileName = $"{this.PDFFileList.First()}.join.pdf";

                if (savef.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The path is captured here so the later Yes callback opens the file just
                    // written.
                    var finalFileName = savef.FileName;
                    var byteArrayList = new List<byte[]>();
                    // Each listed file is read fully into memory, in list order, before
                    // PDFHelper.MergeFiles combines the byte arrays.
                    this.PDFFileList.ToList().ForEach(x => byteArrayList.Add(FileHelper.CreateBytesFromFile(x)));
                    FileHelper.SaveFileFromBytes(PDFHelper.MergeFiles(byteArrayList), finalFileName);

                    ShowMessageBox("Merge Complete, would you like to view the file?", "Merge Complete"
                                , (x) =>
                                {
                                    if (x == MessageBoxResult.Yes)
                                    {
                                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(finalFileName) { UseShellExecute = true });
                                    }
                                }
                                , MessageBoxImage.Information, MessageBoxButton.YesNo
                                );
                }
            }
            else if (parameter == "ClearAllFiles")
            {
                // Emptying the list disables MergeFiles through the re-query that follows.
                this.PDFFileList.Clear();

                this.ViewModelCommand.RaiseCanExecuteChanged();
            }
            else if (parameter == "AddDocument")
            {
                var of = new Microsoft.Win32.OpenFileDialog();
                of.DefaultExt = ".pdf";
                of.Filter = "Pdf File (.pdf)|*.pdf";
                // One file per pick; the same path can be added more than once, because nothing
                // checks for it.
                of.Multiselect = false;


                if (of.ShowDialog() == true)
                {
                    this.PDFFileList.Add(of.FileName);
                }

                RaisePropertyChanged(() => PDFFileList);

                this.ViewModelCommand.RaiseCanExecuteChanged();
            }
        }


        /// <summary>
        /// For LoadFile, every case not matched below returns false, including when no mode flag is
        /// set.
        /// </summary>
        public override bool CanExecuteViewModelCommand(string parameter)
        {
            if (parameter == "LoadFile")
            {
                if(string.IsNullOrEmpty(this.PdfFileToSplit) == true)
                {
                    return false;
                }

                // File.Exists runs on every re-query, so a file removed after it was chosen
                // disables the command at the next refresh.
                if(File.Exists(PdfFileToSplit) == false)
                {
                    return false;
                }

                // Invert mode needs only an existing file and skips every page check, once no mode
                // that runs before it is set.
                if(this.InvertDocument == true && !this.ExtractSinglePage && !this.SplitDocument && !this.ExtractPageRange && !this.SplitPageRange)
                {
                    return true;
                }

                // Same precedence as the execute chain: single page and split both need only
                // StartPage above zero.
                if (this.ExtractSinglePage == true ||
                    this.SplitDocument == true)
                {
                    return this.StartPage > 0;
                }
                else if (this.ExtractPageRange == true ||
                    this.SplitPageRange == true)
                {
                    // Example: StartPage 2 and EndPage 5 enable the command; 5 and 5, or EndPage
                    // left at 0, do not.
                    return this.StartPage > 0 && this.EndPage > 0 && this.EndPage > this.StartPage;
                }
                else if(this.ExtractAllPages == true)
                {
                    return true;
                }
                else if (this.AddWatermark == true)
                {
                    
                    return true;
                }

                return false;
            }
            else if(parameter == "SplitDocument")
            {
                // The SplitDocument parameter has its own rule, needing only StartPage above zero.
                return this.StartPage > 0;
            }
            else if (parameter == "MergeFiles")
            {
                // Merging needs at least one listed file.
                return this.PDFFileList.Any();
            }

            // Parameters not handled here use the base class rule.
            return base.CanExecuteViewModelCommand(parameter);
        }
        #endregion

    }
}
