/*
 * Backs the show tools screen, which offers maintenance actions on the local event data: replacing
 * or syncing results from an exported event file, uploading a backup, pushing all results to the
 * server, and resetting certificate print status. OnLoad fills in the title and counts the stored
 * certificate print logs for the show. ExecuteViewModelCommand dispatches on a command string. It
 * puts destructive actions behind a Yes/No dialog and runs the follow-up work in that dialog's
 * callback. Uploads show busy text while running and report the outcome as a success toast or as
 * WarningText.
 */
using GalaSoft.MvvmLight.CommandWpf;
using ShowManager.Client.Data;
using ShowManager.Client.Data.DAL;
using ShowManager.Client.Messages;
using ShowManager.Client.Model;
using ShowManager.Client.Windows;
using ShowManager.Catalogue.Data.Contracts;
using Microsoft.Win32;
using PdfiumViewer;
using ToastNotifications;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ShowManager.Client.ViewModel
{
    public class ShowToolsViewModel : SMViewModelBase
    {
        #region Constructor
        private string _printLog;
        public ShowToolsViewModel(Data.SmClientDomainModel dm) : base(dm)
        {
        }

        public override void OnLoad()
        {
            TitleName = string.Format("{0} - {1}", DisplayName, EventExport.Show.DisplayName);
            // The local store is opened for this show's ID and disposed straight after counting,
            // so no handle stays open while the screen is shown.
            using (LiteDatabaseService repo = new LiteDatabaseService(EventExport.Show.ShowID))
            {
                List<CertificatePrintLog> logs = repo.GetCertificatePrintLogList();
                // Reports how many print-log records exist for this show; for example, 12 logs
                // give "12 certificates printed."
                PrintLog = string.Format("{0} certificates printed.", logs.Count);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Reads through to the domain model on every access, so it reflects whichever export the
        /// model currently holds.
        /// </summary>
        public EventExport EventExport
        {
            get { return LocalDomainModel.EventExportData; }
        }

        public override string DisplayName
        {
            get { return "Tools"; }
        }

        public string PrintLog
        {
            get => _printLog;
            set { _printLog = value; RaisePropertyChanged(nameof(PrintLog)); }
        }

        public override string ViewModelName
        {
            get { return nameof(ShowToolsViewModel); }
        }

        public override object ButtonIconURI
        {
            get { return "/UI/ButtonImages/appbar.tools.png"; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Dispatches on the exact command string; an unrecognised parameter does nothing.
        /// </summary>
        public override void ExecuteViewModelCommand(string parameter)
        {
            if (parameter == "MergeResults")
            {
                // The file dialog and the merge run only from the Yes branch of the confirmation
                // callback.
                ShowMessageBox("Running this step will CLEAR and REPLACE all the current results with the results from the selected file. Are you sure you want to proceed?", "Sure?", (res) =>
                {
                    if (res == MessageBoxResult.Yes)
                    {
                        OpenFileDialog dlg = new OpenFileDialog();
                        // Default file extension 
                        dlg.DefaultExt = ".pdf"; 
                        dlg.Filter = "Event Export File (.EventExport.dat)|*.EventExport.dat";
                        dlg.Multiselect = false;
                        bool? result = dlg.ShowDialog(); 
                        // ShowDialog returns a nullable bool, so both cancel (false) and no result
                        // (null) skip the merge.
                        if (result == true) 
                        {
                            //Request to merge the results
                            LocalDomainModel.MergeResults(dlg.FileName);

                            //Notify the client
                            ShowMessageBox("Merge Complete, All the results have been updated.", "Merge Complete",
                                (x) => { },
                                MessageBoxImage.Information, MessageBoxButton.OK);
                        }
                    }
                }, MessageBoxImage.Warning, MessageBoxButton.YesNo);
                // Asks bound controls to check again whether the command can run.
                this.ViewModelCommand.RaiseCanExecuteChanged();
            }
            else if (parameter == "SyncResults")
            {
                // Follows the same confirm, pick-file and MergeResults steps as the merge option,
                // with different dialog wording.
                ShowMessageBox("Running this step will SYNC all the current results with the results from the selected file. Are you sure you want to proceed?", "Sure?", (res) =>
                {
                    if (res == MessageBoxResult.Yes)
                    {
                        OpenFileDialog dlg = new OpenFileDialog();
                        // Default file extension 
                        dlg.DefaultExt = ".pdf"; 
                        dlg.Filter = "Event Export File (.EventExport.dat)|*.EventExport.dat";
                        dlg.Multiselect = false;
                        bool? result = dlg.ShowDialog(); 
                        if (result == true) 
                        {
                            //Request to sync the files
                            LocalDomainModel.MergeResults(dlg.FileName);

                            //Notify the client
                            ShowMessageBox("Sync Complete, All the results have been updated.", "Merge Complete",
                                (x) => { },
                                MessageBoxImage.Information, MessageBoxButton.OK);
                        }
                    }
                }, MessageBoxImage.Warning, MessageBoxButton.YesNo);
                this.ViewModelCommand.RaiseCanExecuteChanged();
            }
            else if (parameter == "SendBackup")
            {
                // UploadBackup is asynchronous and not awaited here, so this call returns at its
                // first await, and the busy state and outcome are set later.
                UploadBackup();
            }
            else if (parameter == "ForceSend")
            {
                ForceSend();
            }
            else if (parameter == "ResetCertificates")
            {
                ShowMessageBox("Running this step will Reset all certificates so they are not printed. Are you sure you want to proceed?", "Sure?", (res) =>
                {
                    if (res == MessageBoxResult.Yes)
                    {
                        // The reset itself is delegated to the domain model, using the current
                        // show's ID.
                        LocalDomainModel.ResetPrintLog(this.EventExport.Show.ShowID);
                        //Notify the client
                        ShowMessageBox("Reset Complete, All the certificates are marked as Not Printed.", "Reset Complete",
                            (x) => { },
                            MessageBoxImage.Information, MessageBoxButton.OK);
                    }
                }, MessageBoxImage.Warning, MessageBoxButton.YesNo);
                this.ViewModelCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The upload starts from the dialog's Yes answer; any other answer sends nothing.
        /// </summary>
        private void ForceSend()
        {
            ShowMessageBox("Force Send will send all results and update the server and make the server results the same . Are you sure you want to proceed?", 
                "Do Send?", (x) => {
                    if (x == MessageBoxResult.Yes)
                    {
                        // The upload runs on a worker thread so the UI stays responsive. Wait
                        // blocks that worker until the sync finishes. If the sync fails, Wait
                        // throws an AggregateException, which is why the completion handler
                        // reports the message from GetBaseException.
                        BackgroundWorker bgw = new BackgroundWorker();
                        bgw.DoWork += (o, ea) =>
                        {
                            // Get the data to send
                            EventFileModel model = new EventFileModel(new System.IO.FileInfo(this.LocalDomainModel.EventExportFile));

                            //Sync the event to the Server
                            LocalDomainModel.SyncEventExportToShowManager(model, true).Wait();

                            // The toast goes through ExecuteOnUIThread because DoWork runs off the
                            // UI thread.
                            ExecuteOnUIThread(() => { ShowSuccessToast("Send Complete!"); });
                        };
                        // RunWorkerCompleted fires even when DoWork throws, so the busy text is
                        // cleared on failure as well, and the failure is shown as a warning.
                        bgw.RunWorkerCompleted += (o, ea) =>
                        {
                            HideBusyText();
                            WarningText = ea.Error == null ? string.Empty : "Send failed, " + ea.Error.GetBaseException().Message;
                        };
                        // The busy text is shown before the worker starts, and the completion
                        // handler hides it.
                        ShowBusyText("Uploading data, please wait....");
                        bgw.RunWorkerAsync();
                    }
                }, 
                MessageBoxImage.Question, MessageBoxButton.YesNo);
        }

        private async Task UploadBackup()
        {
            // The busy state is announced here by message, while the end of the upload clears it
            // through IsBusy directly.
            base.MessengerInstance.Send<IsBusyMessage>(new IsBusyMessage("Uploading data, please wait..."));
            // The domain model reports success as a bool; false produces a warning instead of a
            // toast.
            if (await LocalDomainModel.SendEventExportBackupToShowManager())
            {
                ShowSuccessToast("Backup sent to Show Manager");
            }
            else
            {
                WarningText = "Backup failed to send";
            }
            base.IsBusy = false;
        }

        /// <summary>
        /// Adds no rules of its own; availability is whatever the base class decides.
        /// </summary>
        public override bool CanExecuteViewModelCommand(string parameter)
        {
            return base.CanExecuteViewModelCommand(parameter);
        }
        #endregion
    }

}
