/*
 * Runs the screen that publishes the event's marked catalogue and emails its judges. OnLoad keeps
 * a reference to the event's judge list and sets the title. The publish command first asks for
 * confirmation, then uploads the event export. Only if the upload succeeds does it write the judge
 * list back and ask the domain model to publish and email, and it shows the text the domain model
 * returns. Busy text is raised through IsBusyMessage before each long step, and IsBusy is cleared
 * on every outcome.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.Data;
using ShowManager.Client.Messages;
using ShowManager.Catalogue.Data.Contracts;
using System.Net.Http.Formatting;

namespace ShowManager.Client.ViewModel
{
    /// <summary>
    /// Menu entry whose ViewModelName selects EmailJudgesViewModel.
    /// </summary>
    public class EmailJudgesMenuModel : MainMenuModelBase
    {
        public override string DisplayName
        {
            get
            {
                return "Email Judges";
            }
        }

        public override string ViewModelName
        {
            get
            {
                return "EmailJudgesViewModel";
            }
        }

        public override object ButtonIconURI
        {
            get
            {
                return "/UI/ButtonImages/appbar.page.multiple.png";
            }
        }
    }


    public class EmailJudgesViewModel : SMViewModelBase
    {
        #region Member Storage Variables
        /// <summary>
        /// Holds the same list object as the export's JudgeList at load time, since it is a
        /// reference; it is assigned back before publishing.
        /// </summary>
        private List<Judge> _judgeList;
        #endregion

        public EmailJudgesViewModel(SmClientDomainModel domainModel) : base(domainModel)
        {
        }

        public override void OnLoad()
        {
            _judgeList = EventExport.JudgeList;
            TitleName = string.Format("{0} - {1}", DisplayName, LocalDomainModel.EventExportData.Show.DisplayName);
        }

        #region Public Properties
        /// <summary>
        /// Reads straight through to the domain model on every access, so it always reflects the
        /// current export data.
        /// </summary>
        public EventExport EventExport
        {
            get
            {
                return LocalDomainModel.EventExportData;
            }
        }

        public List<Judge> JudgeList
        {
            get
            {
                return _judgeList;
            }
        }
        #endregion

        #region Private Methods        
        /// <summary>
        /// Being async void, any exception would escape to no caller, so both steps sit inside this
        /// try. Publishing runs only when the upload returns true; a refused upload ends the busy
        /// state with a warning.
        /// </summary>
        private async void PublishMarkedCatalogueEmailJudges()
        {
            try
            {
                bool success = await UploadResults();
                if (success)
                {
                    EventExport.JudgeList = _judgeList;
                    MessengerInstance.Send<IsBusyMessage>(new IsBusyMessage("Generating Report..."));
                    string result = await LocalDomainModel.PublishMarkedCatalogueEmailJudges(EventExport.Show.ShowID, EventExport.Show.ShowPin);
                    IsBusy = false;
                    ShowMessageBox(result, "Email Result", x => IsBusy = false, MessageBoxImage.Information, MessageBoxButton.OK);
                }
                else
                {
                    WarningText = "Results failed to upload, the marked catalogue was not published";
                    IsBusy = false;
                }
            }
            catch (Exception ex)
            {
                // The inner exception's message is appended only when it differs, so an outer "A"
                // with an inner "B" gives "A B", while a repeated message appears once.
                string msg = ex.Message.ToString();
                if (ex.InnerException != null && ex.InnerException.Message != msg)
                {
                    msg += " " + ex.InnerException.Message;
                }
                IsBusy = false;
                ShowMessageBox(msg, "Failed to create marked catalogue", x => IsBusy = false, MessageBoxImage.Error, MessageBoxButton.OK);
            }
        }
               
        /// <summary>
        /// Raises the busy text and returns the domain model's upload result; exceptions propagate
        /// to the caller's catch.
        /// </summary>
        private async Task<bool> UploadResults()
        {
            MessengerInstance.Send<IsBusyMessage>(new IsBusyMessage("Uploading data, please wait..."));
            return await LocalDomainModel.SendEventExportToShowManager();
        }
        #endregion

        #region SM Specific Methods

        /// <summary>
        /// Overide to handle specic requirements of this viewModel.
        /// </summary>
        /// <param name="parameter"></param>
        public override void ExecuteViewModelCommand(string parameter)
        {
            switch (parameter)
            {
                case "PublishMarkedCatalogueEmailJudges":
                    // Publishing starts only on Yes. The async void call is not awaited, so the
                    // dialog callback returns at once while the upload runs.
                    ShowMessageBox("Running this step will publish the catalogue online, send a copy to DogzOnline and email each of the judges, are you sure you want to proceed?","Sure?", r => { if (r == MessageBoxResult.Yes) { PublishMarkedCatalogueEmailJudges(); } }, MessageBoxImage.Warning, MessageBoxButton.YesNo);
                    break;

                case "ShowEventReportsViewModel":
                    // Hands navigation to the reports screen on to the view-model switcher.
                    SendChangeViewModelCommand(parameter);
                    break;
                default:
                    base.ExecuteViewModelCommand(parameter);
                    break;

            }
        }

        /// <summary>
        /// Overide if the ViewModel needs to do special checks before allowing the Command to be executed.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override bool CanExecuteViewModelCommand(string parameter)
        {
            // Adds no checks of its own and defers to the base class.
            return base.CanExecuteViewModelCommand(parameter);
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
                return "Email Judges";
            }
        }

        public override string ViewModelName
        {
            get
            {
                return "EmailJudgesViewModel";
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
