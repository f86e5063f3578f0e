/*
 * Provides the steward screen as a parent header view model, a child view model that does the
 * work, and a menu entry that opens the child by its name. The parent holds only a status line; on
 * any command it asks the child over the messenger to refresh. The child reports back with
 * ChildToParentMessage, addressed by the parent's name. The child keeps one SignalR hub
 * connection, created on load and disposed on close. Pushed result messages and manual refreshes
 * both go through one locked routine that merges results, reloads entries from the local database
 * and prints the certificates due.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.AspNetCore.SignalR.Client;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Data;
using ShowManager.Client.Messages;
using EventFileModel = ShowManager.Client.Model.EventFileModel;
using EventResultMessage = ShowManager.Blazor.Contracts.EventResultMessage;

namespace ShowManager.Client.ViewModel
{
    /// <summary>
    /// Menu entry whose ViewModelName selects AutoPrintCertificateViewModel.
    /// </summary>
    public class AutoPrintCertificateMenuModel : MainMenuModelBase
    {
        public override string DisplayName
        {
            get
            {
                return "Steward App";
            }
        }

        public override string ViewModelName
        {
            get
            {
                return "AutoPrintCertificateViewModel";
            }
        }

        public override object ButtonIconURI
        {
            get
            {
                return "/UI/ButtonImages/appbar.iphone.png";
            }
        }
    }

    public class AutoPrintParentViewModel : SMViewModelBase
    {

        private string _statusText;
        
        public AutoPrintParentViewModel(SmClientDomainModel domainModel) : base(domainModel)
        {

            // Status messages meant for another parent are ignored by comparing ParentName with
            // this ViewModelName.
            Messenger.Default.Register<ChildToParentMessage>(this, async (r) =>
            {
                if (r.ParentName == this.ViewModelName)
                {
                    StatusText = r.StatusText;
                }
            });
        }

        #region Public Properties



        public string StatusText
        {
            get
            {
                return _statusText;
            }
            set
            {
                _statusText = value;
                RaisePropertyChanged(() => StatusText);
            }
        }
        
        
        #endregion

        #region public Methods
        /// <summary>
        /// Overide to handle specic requirements of this viewModel.
        /// </summary>
        /// <param name="parameter"></param>
        public override void ExecuteViewModelCommand(string parameter)
        {
            // The parameter is ignored: every command becomes a RefreshResults request, addressed
            // by name to the child view model.
            MessengerInstance.Send<ParentToChildMessage>(new ParentToChildMessage() { ChildName = "AutoPrintCertificateViewModel", AsyncCommandName = "RefreshResults" });
        }
        #endregion


        #region Menu names and Faux Properties        
        public override string DisplayName
        {
            get
            {
                return "AutoPrintParentViewModel";
            }
        }

        public override string ViewModelName
        {
            get
            {
                return "AutoPrintParentViewModel";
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

    /// <summary>
    /// The steward screen: joins the loaded event on the steward hub, merges each result message
    /// a steward sends into the stored results and prints the certificates they earn (the print
    /// log keeps a certificate from printing twice). Its status goes to the parent header, whose
    /// command asks for "RefreshResults": the results are synced with the server and printed the
    /// same way.
    /// </summary>
    public class AutoPrintCertificateViewModel : SMViewModelBase
    {
        /// <summary>
        /// Serialises ProcessResults between hub callbacks and the Task.Run refresh, so two batches
        /// never merge or print at the same time.
        /// </summary>
        private readonly object _processLock = new object();
        /// <summary>
        /// Null until Connect first runs and set back to null on close, so the next load builds a
        /// fresh connection and registers the handler again.
        /// </summary>
        private HubConnection _connection;
        private ObservableCollection<string> _printedList;

        public AutoPrintCertificateViewModel(SmClientDomainModel domainModel) : base(domainModel)
        {
            // Status messages carry this name; nameof yields "AutoPrintParentViewModel", which
            // matches the parent's ViewModelName filter.
            ParentViewModelName = nameof(AutoPrintParentViewModel);

            MessengerInstance.Register<ParentToChildMessage>(this, async (r) =>
            {
                // Only a RefreshResults request addressed to this view model runs; other
                // children's messages are skipped.
                if (r.ChildName == this.ViewModelName && r.AsyncCommandName == "RefreshResults")
                {
                    await RefreshResults();
                }
            });
        }

        public override async void OnLoad()
        {
            TitleName = string.Format("{0} - {1}", DisplayName, LocalDomainModel.EventExportData.Show.DisplayName);
            // Connect catches its own exceptions and reports them through the status line.
            await Connect();
        }

        /// <summary>
        /// Leaving the screen leaves the hub, so no more certificates print.
        /// </summary>
        public override void BeforeCloseViewModel()
        {
            base.BeforeCloseViewModel();
            _connection?.DisposeAsync();
            _connection = null;
        }

        #region Public Properties
        /// <summary>
        /// The certificates printed here, newest first.
        /// </summary>
        public ObservableCollection<string> PrintedList
        {
            get
            {
                if (_printedList == null)
                    _printedList = new ObservableCollection<string>();
                return _printedList;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Connects to the steward hub when not connected and joins the loaded event with its PIN.
        /// </summary>
        private async Task Connect()
        {
            try
            {
                // The handler is added only when the connection is created, so the repeated
                // Connect calls made by each refresh do not register it twice.
                if (_connection == null)
                {
                    _connection = LocalDomainModel.GetStewardHubConnection();
                    // Each pushed message is merged through UpdateEventResults inside
                    // ProcessResults, which then prints whatever it earns.
                    _connection.On<EventResultMessage>("ReceiveEventResultMessage", message => ProcessResults(() => LocalDomainModel.UpdateEventResults(message), "Results received"));
                }
                // StartAsync is called only from the Disconnected state; any other state goes
                // straight on to the join.
                if (_connection.State == HubConnectionState.Disconnected)
                    await _connection.StartAsync();

                var show = LocalDomainModel.EventExportData.Show;
                // JoinEvent is invoked on every Connect call, including each refresh, and its
                // boolean reply decides which status is shown.
                if (await _connection.InvokeAsync<bool>("JoinEvent", show.ShowID, show.ShowPin))
                    SendStatus("Connected, waiting for results from the stewards.");
                else
                    SendStatus("The steward server did not accept the event ID and PIN.");
            }
            catch (Exception ex)
            {
                // Failures are logged and shown as status instead of being thrown to the async
                // caller.
                Log.Error(ex.Message, ex);
                SendStatus("Unable to connect to the steward server. " + ex.Message);
            }
        }

        private async Task RefreshResults()
        {
            await Connect();
            // The sync works from the current event export file path.
            var eventFile = new EventFileModel(new FileInfo(LocalDomainModel.EventExportFile));
            // Task.Run keeps the sync and printing off the calling thread. Waiting inside the
            // merge action makes the sync finish before printing starts, still under the lock.
            await Task.Run(() => ProcessResults(() => LocalDomainModel.SyncEventExportToShowManager(eventFile).Wait(), "Results refreshed"));
        }

        /// <summary>
        /// Merges results, then prints every certificate they earn that is not yet printed. One
        /// batch at a time, as messages may arrive together.
        /// </summary>
        private void ProcessResults(Action mergeResults, string doneText)
        {
            lock (_processLock)
            {
                try
                {
                    mergeResults();
                    var eventExport = LocalDomainModel.EventExportData;
                    // Entries are reloaded from the local database results after the merge, so the
                    // certificates below are worked out from up-to-date entries.
                    LocalDomainModel.UpdateEntryListFromDbResult(LocalDomainModel.GetLiteDatabaseService().GetCatalogueEntryResults(), eventExport);

                    var certificates = LocalDomainModel.GetCertificatesToPrint();
                    var printedCount = 0;
                    foreach (var certificate in certificates)
                    {
                        // First throws when no entry matches; the catch below then ends the whole
                        // batch with an error status.
                        var entry = eventExport.EntryList.First(x => x.EventEntryID == certificate.EventEntryID);
                        var printed = LocalDomainModel.PrintChallengeCertificate(entry, certificate.CertificateType);
                        printedCount += printed ? 1 : 0;
                        // The list is bound to the view and this runs on a hub or pool thread, so
                        // the insert is marshalled to the UI thread; index 0 keeps the newest at
                        // the top, e.g. "14:05 27 name - type (not printed)".
                        ExecuteOnUIThread(() => PrintedList.Insert(0, string.Format("{0:HH:mm} {1} {2} - {3}{4}", DateTime.Now, entry.ExhibitNumber, entry.Dog.RegisteredName, certificate.CertificateType, printed ? "" : " (not printed)")));
                    }
                    // Only successful prints are counted; three certificates with one failure give
                    // "2 certificate(s) printed".
                    SendStatus(string.Format("{0} at {1:HH:mm}, {2} certificate(s) printed.", doneText, DateTime.Now, printedCount));
                }
                catch (Exception ex)
                {
                    Log.Error(ex.Message, ex);
                    SendStatus("Unable to process the results. " + ex.GetBaseException().Message);
                }
            }
        }

        /// <summary>
        /// Sends the status to the parent named by ParentViewModelName.
        /// </summary>
        private void SendStatus(string statusText)
        {
            MessengerInstance.Send(new ChildToParentMessage() { ParentName = ParentViewModelName, StatusText = statusText });
        }
        #endregion

        #region Menu names and Faux Properties
        public override string DisplayName
        {
            get
            {
                return "Steward App";
            }
        }

        public override string ViewModelName
        {
            get
            {
                return nameof(AutoPrintCertificateViewModel);
            }
        }

        public override object ButtonIconURI
        {
            get
            {
                return "/UI/ButtonImages/appbar.iphone.png";
            }
        }
        #endregion
    }
}
