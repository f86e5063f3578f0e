/*
 * Drives the client's home page, where locally stored show data files are listed, loaded,
 * downloaded, synced, backed up, deleted or opened in the tools page. The file list comes from the
 * domain model, is split by today's date into upcoming and past shows, and is bound through two
 * observable collections. Loading a file sets the domain model's export path and persisted
 * settings, then stamps missing modification times and judge signature paths and saves them back.
 * Most user actions arrive as string parameters to ExecuteViewModelCommand, while per-file actions
 * use cached relay commands. MainShowMenuModel and EventReportsMenuModel supply the menu entries
 * for this page and the reports page.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.AspNetCore.SignalR.Client;
using Ionic.Zip;
using ShowManager.Client.Data;
using ShowManager.Client.Messages;
using ShowManager.Client.Model;
using ShowManager.Client.Properties;
using ShowManager.Common;
using ShowManager.Catalogue.Data.Contracts;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using ShowManager.Blazor.Contracts;
using BreedGenderSection = ShowManager.Catalogue.Data.Contracts.BreedGenderSection;
using Judge = ShowManager.Catalogue.Data.Contracts.Judge;

namespace ShowManager.Client.ViewModel
{
    /// <summary>
    /// Home page view model; it holds no show data itself and reads and changes the shared
    /// SmClientDomainModel through LocalDomainModel.
    /// </summary>
    public class MainShowViewModel : SMViewModelBase
    {
        /// <summary>
        /// Backing field for ShowUpdateText; nothing in this class sets it other than that
        /// property's setter.
        /// </summary>
        private bool _needsDatabaseUpdate = false;
        private string _statusMessage;
        private string _updateText;
        /// <summary>
        /// Path picked in the file dialog, kept until an import succeeds and clears it.
        /// </summary>
        private string _exportFile = null;
        private ObservableCollection<EventFileModel> _currentFiles;
        private ObservableCollection<EventFileModel> _pastFiles;
        /// <summary>
        /// Show ID and access code typed in for a download; both are cleared after a successful
        /// download.
        /// </summary>
        private int? _showID;
        private string _showPin;
        private RelayCommand<EventFileModel> _openFileCommand;
        private RelayCommand<EventFileModel> _syncFileCommand;
        private RelayCommand<EventFileModel> _deleteFileCommand;
        private RelayCommand<EventFileModel> _toolsMenuCommand;

        /// <summary>
        /// Sets the opening prompt and asks the domain model to clean up before the page is used.
        /// </summary>
        public MainShowViewModel(SmClientDomainModel dm)
            : base(dm)
        {
            StatusMessage = "Click on the show name to load the show.";
            dm.Cleanup();
        }

        public override string ViewModelName
        {
            get
            {
                return "MainShowViewModel";
            }
        }

        public override string DisplayName
        {
            get
            {
                return "Home";
            }
        }

        public string UpdateText
        {
            get
            {
                return this._updateText;
            }
            set
            {
                this._updateText = value;
                this.RaisePropertyChanged(() => this.UpdateText);
            }
        }

        /// <summary>
        /// Computed from the collection, so it is raised by hand at the end of LoadDataFiles rather
        /// than by a setter.
        /// </summary>
        public bool HasPastFiles
        {
            get
            {
                return this.PastEventFiles.Count() > 0;
            }
        }

        public string StatusMessage
        {
            get
            {
                return this._statusMessage;
            }
            set
            {
                this._statusMessage = value;
                this.RaisePropertyChanged(() => this.StatusMessage);
            }
        }

        public bool ShowUpdateText
        {
            get
            {
                return this._needsDatabaseUpdate;
            }
            set
            {
                this._needsDatabaseUpdate = value;
                this.RaisePropertyChanged(() => this.ShowUpdateText);
            }
        }

        /// <summary>
        /// True for any non-null path, including the empty string that UnloadEvent writes, whereas
        /// ShowUnloadButton needs a non-empty path.
        /// </summary>
        public bool ShowBackupButton
        {
            get
            {
                return LocalDomainModel.EventExportFile != null;
            }
        }

        public bool ShowUnloadButton
        {
            get
            {
                return !string.IsNullOrEmpty(this.LocalDomainModel.EventExportFile);
            }
        }

        public bool IsBeta
        {
            get
            {
                return Settings.Default.IsBeta;
            }
        }

        public int? ShowID
        {
            get
            {
                return this._showID;
            }
            set
            {
                this._showID = value;
                this.RaisePropertyChanged(() => this.ShowID);
            }
        }

        public string ShowPin
        {
            get
            {
                return this._showPin;
            }
            set
            {
                this._showPin = value;
                this.RaisePropertyChanged(() => this.ShowPin);
            }
        }

        public string ExportFile
        {
            get
            {
                return this._exportFile;
            }
            set
            {
                this._exportFile = value;
                this.RaisePropertyChanged(() => this.ExportFile);
            }
        }

        /// <summary>
        /// Shows the busy overlay by message, sends the loaded export to the server, reports the
        /// outcome as a toast or warning, and clears IsBusy in both cases.
        /// </summary>
        private async Task UploadBackup()
        {
            this.MessengerInstance.Send(new IsBusyMessage("Uploading data, please wait..."));
            if (await this.LocalDomainModel.SendEventExportBackupToShowManager())
            {
                this.StatusMessage = "Backup sent to Show Manager";
                this.ShowSuccessToast(this.StatusMessage);
            }
            else
            {
                this.WarningText = "Backup failed to send";
            }
            this.IsBusy = false;
        }

        /// <summary>
        /// Each time the page loads, the file list is read again, so files added or removed
        /// elsewhere appear.
        /// </summary>
        public override void OnLoad()
        {
            this.LoadDataFiles();
        }

        public override object ButtonIconURI
        {
            get
            {
                return "/UI/ButtonImages/appbar.home.png";
            }
        }

        /// <summary>
        /// Handles the page's string commands; it is async void, so callers cannot wait for
        /// DownloadEvent to finish.
        /// </summary>
        public override async void ExecuteViewModelCommand(string parameter)
        {
            switch (parameter)
            {
                case "RemoteSupport":
                    // UseShellExecute lets the shell open the address with the default handler;
                    // without it, Process.Start on .NET Core tries to run the address as a
                    // program.
                    Process.Start(new ProcessStartInfo("http://get.teamviewer.com/showmanager") { UseShellExecute = true });
                    break;
                case "DownloadManual":
                    Process.Start(new ProcessStartInfo(Settings.Default.ManualURL) { UseShellExecute = true });
                    break;
                // Clears the loaded show from the domain model and from the persisted settings, so
                // the next start does not reload it, and resets title, warning, error flag and
                // prompt.
                case "UnloadEvent":
                    this.LocalDomainModel.EventExportData = null;
                    this.LocalDomainModel.EventExportFile = string.Empty;
                    Settings.Default.LoadedEventExportFile = string.Empty;
                    Settings.Default.Save();
                    this.TitleName = "Home";
                    this.WarningText = string.Empty;
                    this.HasError = false;
                    this.StatusMessage = "Click on the show name to load the show.";
                    this.RaisePropertyChanged(() => ShowUnloadButton);
                    this.ShowSuccessToast("Show Unloaded");
                    break;
                case "DownloadEvent":
                    try
                    {
                        // Both the ID and the access code are needed; for example an ID with an
                        // empty code only shows the error box and starts no download.
                        if (!this.ShowID.HasValue || string.IsNullOrEmpty(this.ShowPin))
                        {
                            this.ShowMessageBox("Show ID or Access Code is not complete", "Error", null);
                        }
                        else
                        {
                            if (this.LocalDomainModel != null)
                            {
                                if (!string.IsNullOrEmpty(this.LocalDomainModel.EventExportFile))
                                {
                                    // Refuses to overwrite the show that is loaded now; the break
                                    // leaves the switch, so DownloadEventFile is not called.
                                    if (this.LocalDomainModel.EventExportData.Show.ShowID == ShowID)
                                    {
                                        this.ShowMessageBox("Unable to download the show data. The show with the same Show ID is currently loaded.", "Download Failed", null, MessageBoxImage.Asterisk);
                                        break;
                                    }
                                }
                            }
                            await this.DownloadEventFile();
                        }
                    }
                    catch (Exception e)
                    {
                        this.ShowMessageBox("Error Downloading the data, " + e.Message.ToString(), "Error", null);
                        this.IsBusy = false;
                    }
                    break;
                case "FindFile":
                    Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                    dlg.DefaultExt = ".xlsx";
                    // Only files ending in .EventExport.dat or .smgr are offered.
                    dlg.Filter = "Event Data (*.EventExport.dat;*.smgr)|*.EventExport.dat;*.smgr"; // Filter files by extension

                    // ShowDialog returns a nullable bool, so a cancelled or closed dialog (false
                    // or null) leaves ExportFile unchanged.
                    if (dlg.ShowDialog() == true)
                        this.ExportFile = dlg.FileName;

                    // Lets controls bound to ViewModelCommand re-check whether they are enabled
                    // now that ExportFile may have changed.
                    this.ViewModelCommand.RaiseCanExecuteChanged();
                    break;
                case "LoadExportFile":
                    // With no path chosen yet, the file dialog is opened first and its result used
                    // for the import below.
                    if (string.IsNullOrEmpty(this.ExportFile))
                        ExecuteViewModelCommand("FindFile");

                    // Only a successful import clears the chosen path and reloads the list; on
                    // failure the path stays for another attempt.
                    if (LocalDomainModel.ImportEventExport(this.ExportFile))
                    {
                        this.ExportFile = string.Empty;
                        this.LoadDataFiles();
                    }

                    this.RaisePropertyChanged(() => ShowBackupButton);

                    break;
                case "SendBackup":
                    this.UploadBackup();
                    break;
            }

        }

        /// <summary>
        /// Downloads the show for the typed ID and code, then fetches certificate data when the
        /// domain model reports its version is out of date.
        /// </summary>
        private async Task DownloadEventFile()
        {
            Log.InfoFormat("Before DM Call, ID {0}", this.ShowID);
            this.MessengerInstance.Send(new IsBusyMessage("Downloading data, please wait..."));
            if (await this.LocalDomainModel.DownloadEventExport(this.ShowID.GetValueOrDefault(), this.ShowPin))
            {
                if (await LocalDomainModel.CertificateVersionNeedsUpdate())
                {
                    this.MessengerInstance.Send(new IsBusyMessage("Downloading Certificate Data..."));
                    await LocalDomainModel.UpdateCertificateData();
                }

                // The list is reloaded before the inputs are cleared, so the new file is visible
                // when the form resets; IsBusy is cleared whether or not the download succeeded.
                await LoadDataFiles();
                this.ShowID = null;
                this.ShowPin = string.Empty;
            }
            this.IsBusy = false;
        }

        /// <summary>
        /// Rebuilds both lists from the domain model's file list, using the local date as the
        /// cut-off between upcoming and past shows.
        /// </summary>
        private async Task LoadDataFiles()
        {
            this.IsBusy = true;
            this.BusyText = "Loading Report Files...";
            List<EventFileModel> eventFiles = await LocalDomainModel.GetEventFileListTaskAsync();
            // The collections are cleared in place instead of replaced, so the bound views keep
            // the same instances and just see the changes.
            this.CurrentEventFiles.Clear();
            this.PastEventFiles.Clear();

            // A show dated today counts as current; for example, with today as the 10th, an event
            // on the 10th is current and one on the 9th is past.
            List<EventFileModel> current = eventFiles.Where(x => x.EventDate >= DateTime.Now.Date).ToList();
            List<EventFileModel> past = eventFiles.Where(x => x.EventDate < DateTime.Now.Date).ToList();
            // Current shows are listed soonest first, past shows most recent first.
            current.OrderBy(x => x.EventDate).ToList().ForEach(f =>
            {
                this.CurrentEventFiles.Add(f);
            });

            past.OrderByDescending(x => x.EventDate).ToList().ForEach(f =>
            {
                this.PastEventFiles.Add(f);
            });

            this.HideBusyText();
            this.RaisePropertyChanged(() => HasPastFiles);
        }

        /// <summary>
        /// Created once on first access and kept, so bindings and LoadDataFiles always use the same
        /// collection.
        /// </summary>
        public ObservableCollection<EventFileModel> CurrentEventFiles
        {
            get
            {
                if (this._currentFiles == null)
                {
                    this._currentFiles = new ObservableCollection<EventFileModel>();
                }

                return this._currentFiles;
            }
        }

        public ObservableCollection<EventFileModel> PastEventFiles
        {
            get
            {
                if (this._pastFiles == null)
                {
                    this._pastFiles = new ObservableCollection<EventFileModel>();
                }

                return this._pastFiles;
            }
        }

        /// <summary>
        /// Each command is created on first use and cached; the parameter is the file row the
        /// command was invoked from.
        /// </summary>
        public RelayCommand<EventFileModel> OpenFileCommand
        {
            get
            {
                if (this._openFileCommand == null)
                {
                    this._openFileCommand = new RelayCommand<EventFileModel>(x =>
                    {
                        this.LoadShowManagerExportFile(x.EventFileInfo.FullName);
                    });
                }

                return this._openFileCommand;
            }
        }

        public RelayCommand<EventFileModel> SyncFileCommand
        {
            get
            {
                if (this._syncFileCommand == null)
                {
                    this._syncFileCommand = new RelayCommand<EventFileModel>(x =>
                    {
                        this.SyncShowManagerExportFile(x);
                    });
                }

                return this._syncFileCommand;
            }
        }

        public RelayCommand<EventFileModel> DeleteFileCommand
        {
            get
            {
                if (this._deleteFileCommand == null)
                {
                    this._deleteFileCommand = new RelayCommand<EventFileModel>(x =>
                    {
                        try
                        {
                            // Deleting the loaded show's file unloads it first, so the domain
                            // model no longer points at a file about to be moved.
                            if(x.EventFileInfo.FullName == this.LocalDomainModel.EventExportFile)
                            {
                                ExecuteViewModelCommand("UnloadEvent");
                            }

                            this.ShowMessageBox("Are you sure you want to delete the data file?", "Delete File", new Action<MessageBoxResult>(r =>
                            {
                                // Nothing happens unless the user answers Yes and the file still
                                // exists on disk.
                                if (r == MessageBoxResult.Yes && x.EventFileInfo.Exists)
                                {
                                    // The file is archived rather than deleted: its new name is a
                                    // 14-digit local timestamp, an underscore and the old name,
                                    // inside the ArchiveData folder.
                                    string archiveFile = Path.Combine(StringHelper.GetSpecialDataDirectoryInfo("ArchiveData").FullName, string.Format(DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + x.EventFileInfo.Name));
                                    File.Move(x.EventFileInfo.FullName, archiveFile);
                                    // The results database for the event is removed after the
                                    // move, and the list is reloaded so the row disappears.
                                    this.LocalDomainModel.DeleteResultsDB(x.EventID);
                                    LoadDataFiles();
                                }
                            }), MessageBoxImage.Question, MessageBoxButton.YesNo);
                        }
                        catch(Exception e)
                        {
                            // Errors are shown in a message box, and the list is reloaded once it
                            // is closed so it matches what is on disk.
                            this.ShowMessageBox(e.Message.ToString(), "Error Deleting file", new Action<MessageBoxResult>(q => {
                                this.LoadDataFiles();
                            }), MessageBoxImage.Asterisk);
                        }
                    });
                }

                return this._deleteFileCommand;
            }
        }



        public RelayCommand<EventFileModel> ToolsMenuCommand
        {
            get
            {
                if (this._toolsMenuCommand == null)
                {
                    this._toolsMenuCommand = new RelayCommand<EventFileModel>(x =>
                    {
                        this.OpenToolsMenu(x);
                    });
                }

                return this._toolsMenuCommand;
            }
        }

        /// <summary>
        /// Loads the chosen file in the same way as LoadShowManagerExportFile's first steps but
        /// without the fix-ups there, then switches the shell to the tools page.
        /// </summary>
        private void OpenToolsMenu(EventFileModel eventFileModel)
        {
            this.ExecuteViewModelCommand("UnloadEvent");

            Settings.Default.LoadedEventExportFile = eventFileModel.EventFileInfo.FullName;
            Settings.Default.EncryptSignature = true;
            Settings.Default.Save();
            // Clearing the data and path before assigning the new path means the assignment starts
            // from no loaded show; EventExportData is read on the next line without being assigned
            // in this method.
            this.LocalDomainModel.EventExportData = null;
            this.LocalDomainModel.EventExportFile = string.Empty;
            this.LocalDomainModel.EventExportFile = eventFileModel.EventFileInfo.FullName;
            // Title text is the show name, then the date as weekday name, two-digit day,
            // abbreviated month and four-digit year.
            string setTitle = string.Format("{0} - {1}", this.LocalDomainModel.EventExportData.Show.ShowName, this.LocalDomainModel.EventExportData.Show.ShowDate.ToString("dddd dd MMM yyyy"));
            this.StatusMessage = string.Format("{0} Loaded!", setTitle);
            this.TitleName = "Home - " + setTitle;
            this.ShowSuccessToast(this.StatusMessage);
            // Navigation is by message, so the page to show is named by string and resolved by
            // whoever receives it.
            this.MessengerInstance.Send(new ChangeViewModelMessage() { ViewModelName = "ShowToolsViewModel" });
        }

        /// <summary>
        /// Asks for confirmation, unloads the current show, then syncs the chosen file with the
        /// server on a background thread.
        /// </summary>
        private void SyncShowManagerExportFile(EventFileModel eventFileModel)
        {
            this.ShowMessageBox("Sync Data will synchronise the data with any data on the server or any changes to entries made on the server. If you are entering the results on more than one computer please wait until the synchronisation has completed on the other computer before you start on this computer. Are you sure you want to proceed?",
                "Do Sync?", new Action<MessageBoxResult>(r =>
                 {
                     if (r == MessageBoxResult.Yes)
                     {
                         this.ExecuteViewModelCommand("UnloadEvent");
                         BackgroundWorker worker = new BackgroundWorker();
                         worker.DoWork += (s, ea) =>
                         {
                             // Wait blocks the worker thread, not the UI; a failure surfaces as an
                             // exception wrapped in an AggregateException, which is why the
                             // completion handler uses GetBaseException.
                             this.LocalDomainModel.SyncEventExportToShowManager(eventFileModel).Wait();
                             this.StatusMessage = "Sync Complete.";
                             // The toast is raised on the UI thread because DoWork runs on a
                             // background thread.
                             ExecuteOnUIThread(() =>
                             {
                                 ShowSuccessToast(StatusMessage);
                             });
                         };
                         // RunWorkerCompleted also fires when DoWork throws, so the busy text is
                         // always hidden, and a failed sync is shown as a warning.
                         worker.RunWorkerCompleted += (s, ea) =>
                         {
                             this.HideBusyText();
                             if (ea.Error != null)
                                 this.WarningText = "Sync failed, " + ea.Error.GetBaseException().Message;
                         };
                         // The busy text is shown before the worker starts, so it is already
                         // visible when the completion handler hides it.
                         this.ShowBusyText("Uploading data, please wait....");
                         worker.RunWorkerAsync();
                     }
                 }), MessageBoxImage.Question, MessageBoxButton.YesNo);
        }

        /// <summary>
        /// Loads a data file as the current show, merges local results into it, and repairs missing
        /// data in the file before the user works on it.
        /// </summary>
        private void LoadShowManagerExportFile(string exportFile)
        {            
            // The path is persisted with signature encryption switched on, so the same show is
            // remembered as loaded across runs.
            Settings.Default.LoadedEventExportFile = exportFile;
            Settings.Default.EncryptSignature = true;
            Settings.Default.Save();
            this.LocalDomainModel.EventExportData = null;
            this.LocalDomainModel.EventExportFile = string.Empty;
            this.LocalDomainModel.EventExportFile = exportFile;
            // Local results are applied to the freshly loaded export data before any of the checks
            // below read it.
            this.LocalDomainModel.UpdateEventExportFromResults(this.LocalDomainModel.EventExportData, false);
            string setTitle = string.Format("{0} - {1}", this.LocalDomainModel.EventExportData.Show.ShowName, this.LocalDomainModel.EventExportData.Show.ShowDate.ToString("dddd dd MMM yyyy"));
            this.StatusMessage = string.Format("{0} Loaded!", setTitle);
            this.TitleName = "Home - " + setTitle;
            // The date check compares against today's local date; a show on any other day only
            // gets a warning and still loads.
            if (this.LocalDomainModel.EventExportData.Show.ShowDate != DateTime.Now.Date)
            {
                this.WarningText = "Event selected has a different date to your computer date, please check you have selected the correct event.";
            }
            else
            {
                this.WarningText = string.Empty;
            }

            // Judge signature paths are filled in only when at least one judge lacks one, by
            // matching files in the JudgeSignature folder.
            if (this.LocalDomainModel.EventExportData.JudgeList.Any(x => string.IsNullOrEmpty(x.SignatureFileName)))
            {
                DirectoryInfo judgeSignatures = StringHelper.GetSpecialDataDirectoryInfo("JudgeSignature");
                bool hasUpdated = false;
                foreach (FileInfo fi in judgeSignatures.GetFiles())
                {
                    // The judge ID comes from the file name without extension: 123.png gives 123,
                    // and 45_sig.jpg gives 45 from the part before the first underscore.
                    string fName = fi.Name.Replace(fi.Extension, "");
                    // A name with no numeric part leaves the ID at 0, which only matches a judge
                    // whose JudgeID is 0.
                    int judgeId = 0;
                    if (NumberHelper.IsNumeric(fName))
                    {
                        judgeId = Convert.ToInt32(fName);
                    }
                    else
                    {
                        string judgeStr = fName.Split('_')[0];
                        if (NumberHelper.IsNumeric(judgeStr))
                        {
                            judgeId = Convert.ToInt32(judgeStr);
                        }
                    }

                    Judge j = this.LocalDomainModel.EventExportData.JudgeList.Where(x => x.JudgeID == judgeId).FirstOrDefault();
                    // An existing signature path is never overwritten; the first matching file
                    // found for a judge wins.
                    if(j != null && string.IsNullOrEmpty(j.SignatureFileName))
                    {
                        j.SignatureFileName = fi.FullName;
                        hasUpdated = true;
                    }
                }

                // The file is saved once after the loop, and only if at least one judge was
                // changed.
                if(hasUpdated)
                {
                    LocalDomainModel.SaveEventExportDataToFile();
                }
            }

            // Any signature data held on a judge is cleared on every judge, and the file is saved
            // so it no longer stores it.
            if (this.LocalDomainModel.EventExportData.JudgeList.Any(x => x.JudgeSignature != null)){
                this.LocalDomainModel.EventExportData.JudgeList.ForEach(x => {
                    x.JudgeSignature = null;
                });
                LocalDomainModel.SaveEventExportDataToFile();
            }

            // Every breed gender section without a client modification time gets the current UTC
            // time, then the file is saved once.
            List<BreedGenderSection> missingDates = this.LocalDomainModel.EventExportData.BreedList.SelectMany(x => x.BreedGenderSections).Where(x => !x.ClientModifiedDateTime.HasValue).ToList();
            if(missingDates.Count > 0)
            {
                missingDates.ForEach(x => {
                    x.ClientModifiedDateTime = DateTime.UtcNow;
                });
                LocalDomainModel.SaveEventExportDataToFile();
            }

            // Likewise, entries that have a result but no client modification time are stamped
            // with the current UTC time.
            List<EntryExport> missingResultDates = 
                this.LocalDomainModel.EventExportData.EntryList.Where(x => x.HasResult() && !x.ClientModifiedDateTime.HasValue).ToList();
            if (missingResultDates.Count > 0)
            {
                missingResultDates.ForEach(x => {
                    x.ClientModifiedDateTime = DateTime.UtcNow;
                });
                LocalDomainModel.SaveEventExportDataToFile();
            }

            // NSW/SA - Check is client default certificate is set.
            if (string.IsNullOrEmpty(Settings.Default.GroupCertificateType) && 
                !string.IsNullOrEmpty(this.LocalDomainModel.EventExportData.Show.ShowStateCode) &&
                (this.LocalDomainModel.EventExportData.Show.ShowStateCode.ToLower() == "sa" || this.LocalDomainModel.EventExportData.Show.ShowStateCode.ToLower() == "nsw"))
            {
                Settings.Default.GroupCertificateType = "EVLAVIKCh";
                Settings.Default.Save();
            }

            // NSW/SA - Check is client default certificate is set.
            if (string.IsNullOrEmpty(Settings.Default.ShowCertificateType) &&
                !string.IsNullOrEmpty(this.LocalDomainModel.EventExportData.Show.ShowStateCode) &&
                (this.LocalDomainModel.EventExportData.Show.ShowStateCode.ToLower() == "sa" || this.LocalDomainModel.EventExportData.Show.ShowStateCode.ToLower() == "nsw"))
            {
                Settings.Default.ShowCertificateType = "EVLAVIKCh";
                Settings.Default.Save();
            }

            // The file is saved only when filling the breed sections reports a change.
            if (LocalDomainModel.FillBreedSections())
            {
                LocalDomainModel.SaveEventExportDataToFile(false);
            }

            LocalDomainModel.CheckForUpdateEventResultsFromEventExport();

            // The success toast comes last, after all the fix-ups and saves have finished.
            this.ShowSuccessToast(this.StatusMessage);
            this.RaisePropertyChanged(() => ShowUnloadButton);
        }

        /// <summary>
        /// Adds no rules of its own; every command is allowed or blocked by the base class.
        /// </summary>
        public override bool CanExecuteViewModelCommand(string parameter)
        {
            return base.CanExecuteViewModelCommand(parameter);
        }
    }

    /// <summary>
    /// Menu entry for the start page, with the values MainShowViewModel itself gives.
    /// </summary>
    public class MainShowMenuModel : MainMenuModelBase
    {
        public override string DisplayName
        {
            get { return "Home"; }
        }

        public override string ViewModelName
        {
            get { return nameof(MainShowViewModel); }
        }

        public override object ButtonIconURI
        {
            get { return "/UI/ButtonImages/appbar.home.png"; }
        }
    }

    /// <summary>
    /// Menu entry for the reports page, naming its view model by string.
    /// </summary>
    public class EventReportsMenuModel : MainMenuModelBase
    {
        public override string DisplayName
        {
            get { return "Reports"; }
        }

        public override string ViewModelName
        {
            get { return "EventReportsViewModel"; }
        }

        public override object ButtonIconURI
        {
            get
            {
                return "/UI/ButtonImages/appbar.page.multiple.png";
            }
        }
    }
}
