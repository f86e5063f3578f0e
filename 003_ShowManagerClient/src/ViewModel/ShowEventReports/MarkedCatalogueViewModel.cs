/*
 * Exposes one string-parameter command for the marked-catalogue report, and only "UploadResults"
 * does anything. The command is enabled when the domain model's export file exists on disk.
 * Running it shows a busy message, awaits the upload, stores the result in ResultsUploaded and
 * closes the busy message.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.Data;
using ShowManager.Client.Messages;
using System.IO;

namespace ShowManager.Client.ViewModel.ShowEventReports
{
    public class MarkedCatalogueViewModel : NotifyPropertyBaseClass
    {
		SmClientDomainModel _localDomainmodel;
		bool _resultsUploaded;

        public MarkedCatalogueViewModel(SmClientDomainModel domainModel)
        {
			_localDomainmodel = domainModel;
        }

		public bool ResultsUploaded
		{
			get { return _resultsUploaded; }
			set
			{
				SetPropertyField<bool>(() => ResultsUploaded, ref _resultsUploaded, value, true);
			}
		}
        RelayCommand<string> _markedCatalogueViewModelCommand;
        public RelayCommand<string> MarkedCatalogueViewModelCommand
        {
            get
            {
                if (_markedCatalogueViewModelCommand == null)
                {
                    _markedCatalogueViewModelCommand = new RelayCommand<string>(
                        (x) => { ExecuteViewModelCommand(x); },
                        (x) => { return CanExecuteViewModelCommand(x); }
                        );

                }
                return _markedCatalogueViewModelCommand;
            }
        }

        /// <summary>
        /// Any parameter other than "UploadResults" does nothing.
        /// </summary>
        public async void ExecuteViewModelCommand(string parameter)
        {
			if (parameter == "UploadResults")
			{
				// The busy text shows on the current page while the results are uploaded.
				Messenger.Default.Send(new IsBusyMessage("Uploading data, please wait..."));
				ResultsUploaded = await _localDomainmodel.SendEventExportToShowManager();
				// Sent only after the await, so the busy indicator stays up until the upload
				// returns.
				Messenger.Default.Send(new IsBusyMessage(string.Empty) { CloseIsBusy = true });
			}
        }

        public bool CanExecuteViewModelCommand(string parameter)
        {
			if (parameter == "UploadResults")
			{
				var exportFile = _localDomainmodel.EventExportFile;
				// Checked each time the command's state is queried, so the command becomes enabled
				// once the export file has been written.
				return File.Exists(exportFile);
			}

			return false;
        }
	 }
}
