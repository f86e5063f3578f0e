using GalaSoft.MvvmLight.Messaging;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Data;
using ShowManager.Client.Messages;

namespace ShowManager.Client.ViewModel
{
    /// <summary>
    /// Menu entry for the steward screen. It opens the child view model,
    /// AutoPrintCertificateViewModel.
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

    /// <summary>
    /// Host for the steward screen. It shows status text that its child sends back.
    /// </summary>
    public class AutoPrintParentViewModel : SMViewModelBase
    {

        private string _statusText;
        
        public AutoPrintParentViewModel(SmClientDomainModel domainModel) : base(domainModel)
        {

            // Messages go to every registered parent. Only messages whose ParentName matches this
            // ViewModelName update the status.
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
            // Every command, whatever its parameter, sends a RefreshResults request to the child.
            // The base handler is never called.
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
                // Must equal the ParentName the child puts in its messages, or status updates are
                // ignored.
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
}
