using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using System.Reflection;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Client.Data;
using ShowManager.Client.Messages;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using ToastNotifications;
using System.Windows.Controls;
using ShowManager.Client.UI;
using log4net;

namespace ShowManager.Client.ViewModel
{
    /// <summary>
    /// Base for every screen: busy and progress state, warnings, toasts, dialogs, navigation
    /// messages and validation errors, plus the main-menu button data each screen must supply.
    /// </summary>
    public abstract class SMViewModelBase : ViewModelBase, IDisposable
    {
        private ILog _log;
        private string _titleName;
        private bool _isBusy;
        private bool _includeInMenu = true;
        private SmClientDomainModel _localDomainModel;
        private string _busyText;
        private int _progressBarValue;
        private Visibility _progressBarVisibility = Visibility.Collapsed;

        private RelayCommand<string> _viewModelCommand;

        private bool _hasError;
        private ControlErrors _controlErrors;
        private string _additionalBusyContent;

        private string _warningText;
        private bool _showWarningText;

        /// <summary>
        /// The class handler is registered once. It fires for Validation.Error raised in any
        /// UserControl and hands it to the view model that is that UserControl's DataContext, so
        /// only the screens the control sits in record the error. WPF raises that event only for
        /// bindings with NotifyOnValidationError set.
        /// </summary>
        static SMViewModelBase()
        {
            EventManager.RegisterClassHandler(typeof(UserControl),
                Validation.ErrorEvent, new RoutedEventHandler((sender, e) => ((sender as FrameworkElement)?.DataContext as SMViewModelBase)?.ErrorRaised(sender, e)));
        }

        public SMViewModelBase(SmClientDomainModel domainModel)
        {
            this._localDomainModel = domainModel;
            CanCloseViewModel = true;

        }



        public ILog Log
        {
            get
            {
                if (_log == null)
                {
                    // Created on first use. The declaring type here is SMViewModelBase, so every
                    // subclass logs under the base class name.
                    _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return _log;
            }
        }

        public string TitleName
        {
            // A null or empty title falls back to DisplayName.
            get { return string.IsNullOrEmpty(_titleName) ? DisplayName : _titleName; }
            set
            {
                _titleName = value;
                RaisePropertyChanged(() => TitleName);
            }
        }

        public string AdditionalBusyContent
        {
            get { return _additionalBusyContent; }
            set
            {
                _additionalBusyContent = value;
                RaisePropertyChanged(() => AdditionalBusyContent);
            }
        }

        public bool IncludeInMenu
        {
            get { return _includeInMenu; }
            // No change notification is raised for this property.
            set { _includeInMenu = value; }
        }

        public string WarningText
        {
            get { return _warningText; }
            set
            {
                _warningText = value;
                RaisePropertyChanged(() => WarningText);
                // Setting the text also shows or hides it, and null or empty hides the warning.
                ShowWarningText = !string.IsNullOrEmpty(_warningText);
            }
        }

        public bool ShowWarningText
        {
            get { return _showWarningText; }
            set
            {
                _showWarningText = value;
                RaisePropertyChanged(() => ShowWarningText);
            }
        }

        public ControlErrors ControlErrors
        {
            get
            {
                // Created on first access, so assigning null makes the next read create an empty
                // one.
                if (_controlErrors == null)
                {
                    _controlErrors = new ControlErrors();
                }
                return _controlErrors;
            }
            set { _controlErrors = value; }
        }

        public bool HasError
        {
            get { return _hasError; }
            set
            {
                this._hasError = value;
                this.RaisePropertyChanged(() => HasError);
                // Re-queries CanExecute so subclasses that override CanExecuteViewModelCommand can
                // disable commands while errors exist.
                this.ViewModelCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// A reference to the <see cref="SmClientDomainModel"/> shared amongst all ViewModels.
        /// </summary>
        public SmClientDomainModel LocalDomainModel
        {
            get
            {
                // A null domain model is only detected here, on first access, not in the
                // constructor.
                if (this._localDomainModel == null)
                    throw new Exception("Null DM");
                return this._localDomainModel;
            }
        }


        /// <summary>
        /// This is the name of the ViewModel who owns this view model, 
        /// when the parent is closed so is this viewmodel
        /// <see cref="UI.PrintReportsControl"/> for example
        /// </summary>
        public string ParentViewModelName { get; set; }


        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                this._isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public string BusyText
        {
            get { return _busyText; }
            set
            {
                _busyText = value;
                RaisePropertyChanged(() => BusyText);
            }
        }

        public void ShowToast(string message, NotificationType type)
        {
            MessengerInstance.Send(new ShowToastMessage(message) { Type = type });
        }

        public void ShowSuccessToast(string message)
        {
            this.ShowToast(message, NotificationType.Success);
        }

        public int ProgressBarValue
        {
            get { return _progressBarValue; }
            set
            {
                _progressBarValue = value;
                base.RaisePropertyChanged(() => ProgressBarValue);

                // Both 0 and values from 100 up hide the bar, and 1 to 99 show it. For example 50
                // shows it, 100 hides it, and a negative value also shows it.
                if (value == 0 || value >= 100)
                {
                    ProgressBarVisibility = Visibility.Collapsed;
                }
                else
                {
                    ProgressBarVisibility = Visibility.Visible;
                }
            }
        }
        public Visibility ProgressBarVisibility
        {
            get { return _progressBarVisibility; }
            set
            {
                // Notifies only when the value actually changes.
                if (_progressBarVisibility != value)
                {
                    _progressBarVisibility = value;
                    base.RaisePropertyChanged(() => ProgressBarVisibility);
                }
            }
        }

        /// <summary>
        /// Can the ViewModel be closed.
        /// This is used for one-time ViewModels such as Challenge Results and Call-To-Table
        /// where they are added to the ViewModel List
        /// </summary>
        public bool CanCloseViewModel { get; set; }

        /// <summary>
        /// Gets the General ViewModelCommand
        /// </summary>
        public RelayCommand<string> ViewModelCommand
        {
            get
            {
                if (_viewModelCommand == null)
                {
                    // Created once. It calls the virtual methods, so overrides take effect without
                    // rebinding.
                    _viewModelCommand = new RelayCommand<string>(x => this.ExecuteViewModelCommand(x), x => this.CanExecuteViewModelCommand(x));
                }
                return _viewModelCommand;
            }
        }

        /// <summary>
        /// Show a MessageBox with a call back
        /// </summary>
        /// <param name="content"></param>
        /// <param name="caption"></param>
        /// <param name="callBack"></param>
        /// <param name="icon"></param>
        /// <param name="button"></param>
        public void ShowMessageBox(string content, string caption, Action<MessageBoxResult> callBack, MessageBoxImage icon = MessageBoxImage.Asterisk, MessageBoxButton button = MessageBoxButton.OK)
        {
            // The dialog is sent as a message to whatever receiver displays it. callBack may be
            // null when no result is needed.
            DialogMessage dm = new DialogMessage(content, callBack);
            dm.Button = button;
            dm.Caption = caption;
            dm.Icon = icon;
            MessengerInstance.Send(dm);
        }

        /// <param name="viewModelName"></param>
        public void SendChangeViewModelCommand(string viewModelName)
        {
            MessengerInstance.Send(new ChangeViewModelMessage() { ViewModelName = viewModelName });
        }

        public void SendChangeTitleViewModelCommand(SMViewModelBase viewModel)
        {
            MessengerInstance.Send(new ChangeTitleViewModelMessage() { ViewModel = viewModel });
        }


        public void SendRaiseChangeViewModelCommandMessage()
        {
            MessengerInstance.Send(new RaiseChangeViewModelCommandMessage());
        }

        /// <summary>
        /// Shows the busy animation along with the busy text.
        /// </summary>
        /// <param name="busyText"></param>
        public void ShowBusyText(string busyText)
        {
            IsBusy = true;
            BusyText = busyText;
        }

        public void HideBusyText()
        {
            IsBusy = false;
            // BusyText is left as it was, and the next ShowBusyText overwrites it.
            AdditionalBusyContent = string.Empty;
        }

        #region Virtual Methods
        /// <summary>
        /// The Virtual method OnLoad is called when the ViewModel is displayed.
        /// </summary>
        public virtual void OnLoad()
        {
        }

        /// <summary>
        /// This virtual method is called before the ViewModel is closed.  
        /// This would give the viewModel a chance to do any cleanup before closing.
        /// Important to note that the UI is still on the screen when this is called
        /// </summary>
        public virtual void BeforeCloseViewModel()
        {
            // The base implementation always allows closing.
            this.CanCloseViewModel = true;
        }

        /// <summary>
        /// This Virtual Method is called when a ViewModel Command is called.
        /// </summary>
        /// <param name="parameter"></param>
        public virtual void ExecuteViewModelCommand(string parameter)
        {

        }

        /// <summary>
        /// Gets a value indicating if the <see cref="ViewModelCommand"/> can be executed
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public virtual bool CanExecuteViewModelCommand(string parameter)
        {
            return true;
        }

        #endregion


        #region Errors

        /// <summary>
        /// Event Raised when a Validation Error is added or removed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ErrorRaised(object sender, RoutedEventArgs e)
        {
            // Registered only for Validation.ErrorEvent, so the args are always
            // ValidationErrorEventArgs.
            ValidationErrorEventArgs v = (ValidationErrorEventArgs)e;

            if (v.Action == ValidationErrorEventAction.Added)
            {
                // The original source must be a Control or the cast throws.
                ControlErrors.AddControlError((Control)e.OriginalSource, v.Error);
            }
            else
            {
                ControlErrors.RemoveControlError((Control)e.OriginalSource, v.Error);
            }
            // Recomputed from the remaining count after every add or remove.
            this.HasError = ControlErrors.Count > 0;
        }


        #endregion

        public void ExecuteOnUIThread(Action function)
        {
            // BeginInvoke queues the action and returns at once, so it may run after the caller
            // continues. Application.Current must exist.
            Application.Current.Dispatcher.BeginInvoke(function);
        }

        #region IDision

        public virtual void Dispose()
        {

        }

        #endregion





        #region Main Menu Prosperities
        /// <summary>
        /// The text that will be used for the button header
        /// </summary>
        public abstract string DisplayName
        {
            get;
        }

        /// <summary>
        /// The viewmodel which this button will activate
        /// </summary>
        public abstract string ViewModelName
        {
            get;
        }

        public abstract object ButtonIconURI
        {
            get;
        }
        #endregion

    }
}
