/*
 * Lets the user pick a judge from the loaded event and attach, crop or reprocess that judge's
 * signature image. OnLoad fills the bound judge collection from the event export. Choosing a judge
 * clears the shown image and then shows the judge's stored signature only if that file exists on
 * disk. Every string command from the view goes through ExecuteViewModelCommand, and each path
 * that stores an image calls the domain model's SaveJudgeImageFile. Except for SaveFile, the path
 * that call returns becomes JudgeImageFile, so the view shows the stored copy rather than the
 * picked one.
 */
using CroppingImageLibrary;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using ShowManager.Client.Data;
using ShowManager.Client.Messages;
using ShowManager.Client.Windows;
using ShowManager.Catalogue.Data.Contracts;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace ShowManager.Client.ViewModel
{
    public class AddJudgeSignatureViewModel : SMViewModelBase
    {
        #region Member Storage Variables
        private ObservableCollection<Judge> _judges;
        private Judge _selectedJudge;
        /// <summary>
        /// True exactly while a judge is selected; the SelectedJudge setter keeps it in step and
        /// OnLoad resets it to false.
        /// </summary>
        private bool _hasJudge;        
        private string _saveStatus;
        /// <summary>
        /// Path of the image the view displays, or null when there is none; the commands below
        /// check it is non-empty and still on disk before using it.
        /// </summary>
        private string _judgeImageFile;
        /// <summary>
        /// Starts true and is passed to SaveJudgeImageFile only on the FindFile path; the other
        /// commands pass their own fixed value.
        /// </summary>
        private bool _removeBackground = true;
        #endregion

        /// <summary>
        /// Initializes a new instance of the AddJudgeSignatureViewModel class.
        /// </summary>
        public AddJudgeSignatureViewModel(SmClientDomainModel domainModel)
            : base(domainModel)
        {
        }

        /// <summary>
        /// Rebuilds the list on every load. Clearing first means a reload does not add each judge a
        /// second time. A null JudgeList leaves the collection empty.
        /// </summary>
        public override void OnLoad()
        {
            HasJudge = false;
            Judges.Clear();
            if (LocalDomainModel.EventExportData.JudgeList != null)
            {
                LocalDomainModel.EventExportData.JudgeList.ForEach(x => Judges.Add(x));
            }
        }

        #region Public Properties
        /// <summary>
        /// Created on first read and then kept, so bindings always see the same collection instance
        /// while OnLoad refills it.
        /// </summary>
        public ObservableCollection<Judge> Judges
        {
            get
            {
                if (_judges == null)
                {
                    _judges = new ObservableCollection<Judge>();
                }
                return _judges;
            }
        }

        public Judge SelectedJudge
        {
            get
            {
                return _selectedJudge;
            }
            set
            {
                // The previous judge's image is cleared right after the selection changes, so a
                // judge without a usable file shows no image instead of the last judge's
                // signature.
                Set(() => SelectedJudge, ref _selectedJudge, value);
                JudgeImageFile = null;
                HasJudge = _selectedJudge != null;
                RaisePropertyChanged("JudgeImageFile");
                SaveStatus = string.Empty;

                // The stored path is used only when it is non-empty and the file exists; otherwise
                // JudgeImageFile stays null and the status stays empty.
                if (_selectedJudge != null && !string.IsNullOrEmpty(_selectedJudge.SignatureFileName) && File.Exists(_selectedJudge.SignatureFileName))
                {
                    JudgeImageFile = _selectedJudge.SignatureFileName;
                }

            }
        }

        public bool HasJudge
        {
            get
            {
                return _hasJudge;
            }
            set
            {
                _hasJudge = value;
                RaisePropertyChanged("HasJudge");
            }
        }

        public string SaveStatus
        {
            get
            {
                return _saveStatus;
            }
            set
            {
                _saveStatus = value;
                RaisePropertyChanged("SaveStatus");
            }
        }

        public string JudgeImageFile
        {
            get
            {
                return _judgeImageFile;
            }
            set
            {
                _judgeImageFile = value;
                RaisePropertyChanged("JudgeImageFile");
            }
        }

        public bool RemoveBackground
        {
            get
            {
                return _removeBackground;
            }
            set
            {
                _removeBackground = value;
                RaisePropertyChanged("RemoveBackground");
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Dispatches on the command string; any string not handled here is passed on to the base
        /// class.
        /// </summary>
        public override void ExecuteViewModelCommand(string parameter)
        {
            switch (parameter)
            {
                case "FindFile":
                    OpenFileDialog dlg = new OpenFileDialog();
                    // Limits the picker to jpg, jpeg and png files.
                    dlg.Filter = "Image files (*.jpg, *.jpeg, *.png) | *.jpg; *.jpeg; *.png";
                    if (dlg.ShowDialog() == true)
                    {
                        if (!string.IsNullOrEmpty(dlg.FileName) && File.Exists(dlg.FileName))
                        {
                            // Stores the picked file for the selected judge, with background
                            // removal when RemoveBackground is true, then shows the stored copy at
                            // the returned path.
                            string newFileName = LocalDomainModel.SaveJudgeImageFile(SelectedJudge.JudgeID, dlg.FileName, RemoveBackground);
                            ShowSuccessToast("Judge Signature has been saved!");
                            SaveStatus = SelectedJudge.JudgeName + " Signature Saved!";
                            JudgeImageFile = newFileName;
                        }
                    }
                    break;
                case "DownloadSignatures":
                    // The download runs on a worker thread and waits there, so the window stays
                    // responsive. RunWorkerCompleted is raised back on the thread that started the
                    // worker, and IsBusy is reset there. A download that throws or reports false
                    // is shown as failed.
                    BackgroundWorker dl = new BackgroundWorker();
                    dl.DoWork += delegate (object o, DoWorkEventArgs ea)
                    {
                        ea.Result = LocalDomainModel.DownloadJudgeSignatures().Result;
                    };
                    dl.RunWorkerCompleted += delegate (object o, RunWorkerCompletedEventArgs ea)
                    {
                        IsBusy = false;
                        if (ea.Error != null || !(bool)ea.Result)
                            ShowMessageBox("Download Judge Signatures Failed" + (ea.Error != null ? ", " + ea.Error.GetBaseException().Message : "."), "Download Failed", null, MessageBoxImage.Asterisk, MessageBoxButton.OK);
                        else
                            ShowMessageBox("Download Judge Signatures Complete, please click on each judge name to check the judge has a signature.", "Download Complete", null, MessageBoxImage.Asterisk, MessageBoxButton.OK);
                    };
                    ShowBusyText("Loading Data, please wait...");
                    dl.RunWorkerAsync();
                    break;
                // Re-stores the image already shown, without background removal; the returned path
                // is not used. With no image on disk it falls back to the file picker.
                case "SaveFile":
                    if (!string.IsNullOrEmpty(JudgeImageFile) && File.Exists(JudgeImageFile))
                    {
                        LocalDomainModel.SaveJudgeImageFile(SelectedJudge.JudgeID, JudgeImageFile, false);
                        ShowMessageBox("Save Complete", "Save", null, MessageBoxImage.Asterisk, MessageBoxButton.OK);
                    }
                    else
                    {
                        ExecuteViewModelCommand("FindFile");
                    }
                    break;
                // Stores the judge's current signature file again with background removal on and
                // shows the resulting file.
                case "blackandwhite":
                    string fileName = LocalDomainModel.SaveJudgeImageFile(SelectedJudge.JudgeID, SelectedJudge.SignatureFileName, true);
                    JudgeImageFile = fileName;
                    break;
                // JudgeImageFile is set to null while the crop runs. At the end it is set to the
                // original path when the dialog is cancelled or the selection is empty, and to the
                // stored crop otherwise.
                case "CropImage":

                    if (!string.IsNullOrEmpty(JudgeImageFile) && File.Exists(JudgeImageFile))
                    {
                        string imageFilepath = JudgeImageFile;
                        JudgeImageFile = null;

                        // Reads the whole file into memory first, so the GDI+ image holds no
                        // handle on the file. A protected .dat signature is read unprotected.
                        byte[] imageBytes = System.IO.File.ReadAllBytes(imageFilepath);
                        if (imageFilepath.EndsWith(".dat"))
                            imageBytes = ShowManager.Common.EncryptionHelper.Unprotect(imageBytes);
                        using (MemoryStream fileStream = new MemoryStream(imageBytes))
                        {
                            using (Image originalImage = Image.FromStream(fileStream))
                            {
                                // A second stream over the same bytes feeds the WPF image for the
                                // cropping window. OnLoad caching decodes it during EndInit, so
                                // the stream can be disposed straight after, and Freeze makes the
                                // bitmap read-only.
                                BitmapImage tmpImage = new BitmapImage();
                                using (var ms = new MemoryStream(imageBytes))
                                {
                                    tmpImage = new BitmapImage();
                                    tmpImage.BeginInit();
                                    tmpImage.StreamSource = ms;
                                    tmpImage.CacheOption = BitmapCacheOption.OnLoad;
                                    tmpImage.EndInit();
                                    tmpImage.Freeze();
                                }
                                CroppingWindow cw = new CroppingWindow(tmpImage);
                                cw.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                                // The cropping window is given the image's own height and width as
                                // its size.
                                cw.Height = tmpImage.Height;
                                cw.Width = tmpImage.Width;
                                // ShowDialog returns a nullable bool; only a true result goes on
                                // to crop.
                                if (cw.ShowDialog().Value)
                                {
                                    var originalArea = cw.CropTool.CropService.GetCroppedArea();
                                    // The selection's absolute coordinates are truncated to whole
                                    // pixels; for example X 10.7 and Width 200.4 become 10 and
                                    // 200.
                                    System.Drawing.Rectangle crop = new System.Drawing.Rectangle((int)originalArea.CroppedRectAbsolute.X, (int)originalArea.CroppedRectAbsolute.Y, (int)originalArea.CroppedRectAbsolute.Width, (int)originalArea.CroppedRectAbsolute.Height);
                                    // A rectangle with no width or height means no area was
                                    // selected, so nothing is written.
                                    if (crop.Width > 0 && crop.Height > 0)
                                    {
                                        var newImage = new Bitmap(crop.Width, crop.Height);
                                        using (var gr = Graphics.FromImage(newImage))
                                        {
                                            // Copies the source rectangle onto the whole new
                                            // bitmap at the same size, so a 200 by 80 selection at
                                            // (10, 20) yields a 200 by 80 image of exactly those
                                            // pixels.
                                            gr.DrawImage(originalImage, new System.Drawing.Rectangle(0, 0, newImage.Width, newImage.Height), crop, System.Drawing.GraphicsUnit.Pixel);
                                        }
                                        // Hands the crop over as a plain image file (not .dat),
                                        // without background removal, and drops that file. The
                                        // returned path becomes the displayed image.
                                        var cropFile = Path.GetTempFileName();
                                        newImage.Save(cropFile);
                                        newImage.Dispose();
                                        imageFilepath = LocalDomainModel.SaveJudgeImageFile(SelectedJudge.JudgeID, cropFile, false);
                                        File.Delete(cropFile);
                                    }
                                }
                            }
                        }
                        // Puts the path back so the view shows the original or the newly cropped
                        // image.
                        JudgeImageFile = imageFilepath;
                    }
                    else
                    {
                        ExecuteViewModelCommand("FindFile");
                    }
                    break;
                default:
                    base.ExecuteViewModelCommand(parameter);
                    break;
            }
        }

        /// <summary>
        /// Every command of this screen is enabled at all times.
        /// </summary>
        public override bool CanExecuteViewModelCommand(string parameter)
        {
            return true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Writes the event export data to file through the domain model.
        /// </summary>
        private void SaveShowManagerExportFile()
        {
            LocalDomainModel.SaveEventExportDataToFile(false);
        }
        #endregion

        #region Menu names and Faux Properties        
        /// <summary>
        /// Title, registration name and menu icon used for this screen.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return "Add Judge Signature";
            }
        }

        public override string ViewModelName
        {
            get
            {
                return "AddJudgeSignatureViewModel";
            }
        }

        public override object ButtonIconURI
        {
            get
            {
                return "/UI/ButtonImages/appbar.page.multiple.png";
            }
        }
        #endregion
    }
}
