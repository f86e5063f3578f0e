/*
 * Hosts the application's main window. On construction it fills gaps in the persisted print
 * settings, registers each page view model as a SimpleIoc singleton, subscribes to Messenger
 * messages and builds a side menu chosen by region and AppMode. Navigation runs through two
 * RelayCommands. ChangeMainMenuPageCommand takes a view model name, resolves it through
 * GetViewModelFromName, and also loads a header view model when the page names a parent;
 * ChangePageCommand takes an instance directly. Both ask the current page to close first and leave
 * it in place if it refuses, while their can-execute checks block reopening the current page and
 * gate event-dependent pages on Settings.Default.LoadedEventExportFile, which the constructor
 * clears.
 */
using ShowManager.Client.Data;
using ShowManager.Client.Mappings;
using ShowManager.Client.Messages;
using ShowManager.Client.Properties;
using ShowManager.Client.ViewModel;
using ShowManager.Client.ViewModel.ResultsMode;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using MahApps.Metro.Controls;
using Microsoft.AspNetCore.SignalR.Client;
using ToastNotifications;
using ShowManager.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Net.Http;
using System.Net.Http.Headers;
using System.IO;
using System.Reflection;
using log4net.Appender;
using log4net.Filter;
using log4net.Repository.Hierarchy;
using log4net;
using System.Windows.Controls.Primitives;

namespace ShowManager.Client
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Hub connection used only by Button_Click, which attaches a ReceiveMessage handler to it
        /// and then starts it.
        /// </summary>
        HubConnection connection;
        /// <summary>
        /// Instance used by MetroWindow_Loaded for the update check; it is a separate object from
        /// the domainModel local the constructor hands to AdminViewModel and from the instance
        /// SimpleIoc creates for its own registration.
        /// </summary>
        public SmClientDomainModel SmClientDomainModel { get; set; } = new SmClientDomainModel();
        /// <summary>
        /// The order of steps matters: settings are normalised and saved first, view models are
        /// registered before CreateMenu resolves one, and messenger handlers are subscribed before
        /// the first page's OnLoad can send messages.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // In dual printer mode an empty neuter printer name falls back to the matching
            // standard printer, so both printer slots start out pointing at the same device until
            // the user changes one.
            if (Settings.Default.DualPrinterMode)
            {
                if (String.IsNullOrEmpty(Settings.Default.NeuterBOBPrinterName))
                {
                    Settings.Default.NeuterBOBPrinterName = Settings.Default.BOBPrinterName;
                    Settings.Default.Save();
                }
                if (String.IsNullOrEmpty(Settings.Default.NeuterChallengePrinterName))
                {
                    Settings.Default.NeuterChallengePrinterName = Settings.Default.ChallengePrinterName;
                    Settings.Default.Save();
                }

            }
            
            //it's possible the dual printer elements of the app went away and came back, look for nulls and equalize
            if (String.IsNullOrEmpty(Settings.Default.NeuterBOBType) && !String.IsNullOrEmpty(Settings.Default.ResultBOBDocumentType))
            {
                Settings.Default.NeuterBOBType = Settings.Default.ResultBOBDocumentType;
            }
            if (String.IsNullOrEmpty(Settings.Default.NeuterChallengeType) && !String.IsNullOrEmpty(Settings.Default.ResultChallengeDocumentType))
            {
                Settings.Default.NeuterChallengeType = Settings.Default.ResultChallengeDocumentType;
            }
            if (String.IsNullOrEmpty(Settings.Default.NeuterGroupCertificateType) && !String.IsNullOrEmpty(Settings.Default.GroupCertificateType))
            {
                Settings.Default.NeuterGroupCertificateType = Settings.Default.GroupCertificateType;
            }

            // These defaults run after the neuter types have copied their counterparts, so a
            // neuter type takes the user's chosen type. If both are empty, both end up "EVLAVIK" here
            // and in the blocks below.
            if (String.IsNullOrEmpty(Settings.Default.ResultBOBDocumentType))
            {
                Settings.Default.ResultBOBDocumentType = "EVLAVIK";
            }
            if (String.IsNullOrEmpty(Settings.Default.ResultChallengeDocumentType))
            {
                Settings.Default.ResultChallengeDocumentType = "EVLAVIK";
            }
            if (String.IsNullOrEmpty(Settings.Default.GroupCertificateType))
            {
                Settings.Default.GroupCertificateType = "EVLAVIK";
            }
            if (String.IsNullOrEmpty(Settings.Default.ShowCertificateType))
            {
                Settings.Default.ShowCertificateType = "EVLAVIK";
            }
            //Kiwis add in the new entities to settings for them if they don't have them
            if (String.IsNullOrEmpty(Settings.Default.NeuterBOBType))
            {
                Settings.Default.NeuterBOBType = "EVLAVIK";
            }
            if (String.IsNullOrEmpty(Settings.Default.NeuterChallengeType))
            {
                Settings.Default.NeuterChallengeType = "EVLAVIK";
            }
            if (String.IsNullOrEmpty(Settings.Default.NeuterGroupCertificateType))
            {
                Settings.Default.NeuterGroupCertificateType = "EVLAVIK";
            }
            if (String.IsNullOrEmpty(Settings.Default.NeuterBISType))
            {
                Settings.Default.NeuterBISType = "EVLAVIK";
            }

            // Clearing the loaded event file means the event-dependent pages (results, auto print,
            // quick print, show tools, event reports) fail their can-execute checks until a file
            // is loaded again in this session.
            Settings.Default.LoadedEventExportFile = string.Empty;
            // This single Save persists the type fallbacks and defaults assigned above, which were
            // only set in memory; only the two printer-name copies were saved earlier.
            Settings.Default.Save();

            // Register<T, T> with no factory makes SimpleIoc build each type lazily on the first
            // GetInstance and return that same instance afterwards, so pages keep their state
            // across navigation.
            SimpleIoc.Default.Register<SmClientDomainModel, SmClientDomainModel>();
            SimpleIoc.Default.Register<MainShowViewModel, MainShowViewModel>();
            SimpleIoc.Default.Register<MainKioskViewModel, MainKioskViewModel>();
            SimpleIoc.Default.Register<ExitKioskViewModel, ExitKioskViewModel>();
            SimpleIoc.Default.Register<ResultsViewModel, ResultsViewModel>();
            SimpleIoc.Default.Register<EventReportsViewModel, EventReportsViewModel>();
            SimpleIoc.Default.Register<ShowEventReportsViewModel, ShowEventReportsViewModel>();
            SimpleIoc.Default.Register<PrintChallengeReportViewModel, PrintChallengeReportViewModel>();
            SimpleIoc.Default.Register<PrintChallengeReportDualPrinterViewModel, PrintChallengeReportDualPrinterViewModel>();
            SimpleIoc.Default.Register<SettingsViewModel, SettingsViewModel>();
            SimpleIoc.Default.Register<AddJudgeSignatureViewModel, AddJudgeSignatureViewModel>();
            SimpleIoc.Default.Register<ShowToolsViewModel, ShowToolsViewModel>();
            SimpleIoc.Default.Register<EmailJudgesViewModel, EmailJudgesViewModel>();
            SimpleIoc.Default.Register<CatalogueReportsViewModel, CatalogueReportsViewModel>();
            SimpleIoc.Default.Register<ToolsViewModel, ToolsViewModel>();
            SimpleIoc.Default.Register<AutoPrintCertificateViewModel, AutoPrintCertificateViewModel>();
            SimpleIoc.Default.Register<QuickPrintCertificateViewModel, QuickPrintCertificateViewModel>();
            SimpleIoc.Default.Register<KioskEventViewModel, KioskEventViewModel>();
            SimpleIoc.Default.Register<StartKioskViewModel, StartKioskViewModel>();
            SimpleIoc.Default.Register<AutoPrintParentViewModel, AutoPrintParentViewModel>();
            SimpleIoc.Default.Register<SettingsViewModel_enNZ, SettingsViewModel_enNZ>();            

            _viewModelList = new List<SMViewModelBase>();
            

            // This instance goes only to AdminViewModel below.
            SmClientDomainModel domainModel = new SmClientDomainModel();
            //set up the mappings between domain objects and the contract objects
            ContractMappings.CreateMappings();

            // Replaces the instance the NotificationSource getter would otherwise create, so
            // toasts from ShowToastMessage vanish after three seconds and at most ten are shown at
            // once.
            NotificationSource = new NotificationsSource()
            {
                NotificationLifeTime = TimeSpan.FromSeconds(3),
                MaximumNotificationCount = 10
            };

            // The window is its own DataContext, so XAML bindings reach the dependency properties,
            // menu list and commands declared in this class.
            DataContext = this;

            // Starting value only; CreateMenu below sets it again and collapses it in Kiosk mode.
            IsMenuExpanded = true;
            
            //register the messages
            Messenger.Default.Register<ScrollToTopMessage>(this, r =>
            {
                MainScrollViewer.ScrollToTop();
            });
            Messenger.Default.Register<ProgressChangedMessage>(this, x =>
            {
                // BeginInvoke queues the work on this window's dispatcher thread and returns at
                // once, so the sender does not wait for the progress values to be applied.
                this.Dispatcher.BeginInvoke(     //I think this is supposed to keep invocation work on this thread
                    new Action(() =>
                    {
                        this.CurrentViewModel.ProgressBarValue = x.Percent;
                        this.CurrentViewModel.AdditionalBusyContent = x.Content;
                    }));
            });
            Messenger.Default.Register<RaiseChangeViewModelCommandMessage>(this, x =>
            {

                this.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        // Forces the menu buttons to re-query CanChangeMainMenuPageCommand, for
                        // example after an event file has been loaded and the gated pages should
                        // become enabled.
                        ChangeMainMenuPageCommand.RaiseCanExecuteChanged();
                    }));

            });
            Messenger.Default.Register<ChangeTitleViewModelMessage>(this, x =>
            {
                this.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        // Clearing the title view model (a null message) sets HasTitleViewModel to
                        // false, and both commands re-evaluate because the displayed controls
                        // change.
                        TitleViewModel = x.ViewModel;
                        HasTitleViewModel = TitleViewModel != null;
                        ChangePageCommand.RaiseCanExecuteChanged();
                        ChangeMainMenuPageCommand.RaiseCanExecuteChanged();
                    }));
            });

            Messenger.Default.Register<DialogMessage>(this, msg =>
            {

                // Uses the application's dispatcher rather than this window's; the button the user
                // clicks in the message box is passed back to the sender through ProcessCallback.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(
                   new Action(() =>
                   {
                       msg.ProcessCallback(MessageBox.Show(msg.Content, msg.Caption, msg.Button, msg.Icon));
                   }));


            });

            Messenger.Default.Register<ChangeViewModelMessage>(this, x =>
            {
                // Runs on the sending thread and goes through the same close-and-load path as a
                // menu click; the menu state is set afterwards, so CollapseMenu true leaves it
                // collapsed even when the page change happened.
                ChangeMainMenuPageCommand.Execute(x.ViewModelName);
                this.IsMenuExpanded = !x.CollapseMenu;

            });
            Messenger.Default.Register<RefreshMenuMessage>(this, x =>
            {
                // Rebuilding the menu also navigates to the mode's start page, so a settings
                // change to AppMode takes effect at once.
                CreateMenu();
            });

            Messenger.Default.Register<ShowToastMessage>(this, x =>
            {
                // Runs on the sending thread, not through the dispatcher like the progress and
                // title handlers.
                NotificationSource.Show(x.Message, x.Type);
            });

            Messenger.Default.Register<IsBusyMessage>(this, x =>
            {
                // Busy messages that arrive before any page is shown are dropped.
                if (this.CurrentViewModel != null)
                {
                    if (x.CloseIsBusy)
                    {
                        this.CurrentViewModel.HideBusyText();
                    }
                    else
                    {
                        this.CurrentViewModel.IsBusy = true;
                        this.CurrentViewModel.BusyText = x.Message;
                    }
                }
            });

            AdminViewModel = new AdminViewModel(domainModel);
            CreateMenu();

            // The relative path is resolved against the process's current working directory; a
            // missing file only triggers a warning box, and construction carries on.
            FileInfo blank = new FileInfo(@"blank.png");
            if(!blank.Exists)
                MessageBox.Show("Unable to locate blank.png, please contact support!");


        }

        /// <summary>
        /// Builds the menu for the current region and AppMode and navigates to that mode's start
        /// page. New Zealand's Show mode has no StartKioskMenuModel entry; the Catalogue and Kiosk
        /// lists are the same in both regions. Any other AppMode value throws
        /// NotImplementedException, which escapes the constructor on startup.
        /// </summary>
        private void CreateMenu()
        {
            // The list is cleared first so that RefreshMenuMessage rebuilds it from scratch rather
            // than appending to it.
            MenuModelList.Clear();
            this.IsMenuExpanded = true;

            
            // Region is taken from Features.IsNewZealand here, while GetViewModelFromName checks
            // Settings.Default.Country instead.
            if (Features.IsNewZealand)
            {

                switch (Settings.Default.AppMode)
                {
                    case "Show":
                        MenuModelList.Add(new MainShowMenuModel());
                        MenuModelList.Add(new ResultsMenuModel());
                        MenuModelList.Add(new AutoPrintCertificateMenuModel());
                        MenuModelList.Add(new EventReportsMenuModel());
                        MenuModelList.Add(new SettingsMenuModel());
                        MenuModelList.Add(new QuickPrintMenuModel());

                        ChangeMainMenuPageCommand.Execute(nameof(MainShowViewModel));
                        break;
                    case "Catalogue":
                        MenuModelList.Add(new MainShowMenuModel());
                        MenuModelList.Add(new CatalogueReportsMenuModel());

                        MenuModelList.Add(new SettingsMenuModel());
                        MenuModelList.Add(new ToolsMenuModel());
                        this.Title = "Catalogue Mode";
                        ChangeMainMenuPageCommand.Execute(nameof(MainShowViewModel));
                        break;
                    case "Kiosk":
                        MenuModelList.Add(new MainKioskMenuModel());
                        MenuModelList.Add(new ExitKioskMenuModel());
                        this.Title = "Kiosk Mode";

                        // The page is changed before the menu is collapsed and the window
                        // maximised, overriding the IsMenuExpanded = true set at the top of this
                        // method.
                        ChangeMainMenuPageCommand.Execute(nameof(MainKioskViewModel));
                        this.IsMenuExpanded = false;
                        this.WindowState = WindowState.Maximized;
                        break;
                    default:
                        throw new NotImplementedException(string.Format("Mode type {0} is not supported", Settings.Default.AppMode));

                }

            }
            else
            {
                switch (Settings.Default.AppMode)
                {
                    case "Show":
                        MenuModelList.Add(new MainShowMenuModel());
                        MenuModelList.Add(new ResultsMenuModel());
                        MenuModelList.Add(new AutoPrintCertificateMenuModel());

                        MenuModelList.Add(new EventReportsMenuModel());
                        MenuModelList.Add(new StartKioskMenuModel());
                        MenuModelList.Add(new SettingsMenuModel());
                        MenuModelList.Add(new QuickPrintMenuModel());

                        ChangeMainMenuPageCommand.Execute(nameof(MainShowViewModel));
                        break;
                    case "Catalogue":
                        MenuModelList.Add(new MainShowMenuModel());
                        MenuModelList.Add(new CatalogueReportsMenuModel());

                        MenuModelList.Add(new SettingsMenuModel());
                        MenuModelList.Add(new ToolsMenuModel());
                        this.Title = "Catalogue Mode";
                        ChangeMainMenuPageCommand.Execute(nameof(MainShowViewModel));
                        break;
                    case "Kiosk":
                        MenuModelList.Add(new MainKioskMenuModel());
                        MenuModelList.Add(new ExitKioskMenuModel());
                        this.Title = "Kiosk Mode";

                        ChangeMainMenuPageCommand.Execute(nameof(MainKioskViewModel));
                        this.IsMenuExpanded = false;
                        this.WindowState = WindowState.Maximized;
                        break;
                    default:
                        throw new NotImplementedException(string.Format("Mode type {0} is not supported", Settings.Default.AppMode));

                }
            }             

            
        }

        public AdminViewModel AdminViewModel { get; set; }
        /// <summary>
        /// Created on first access and never replaced, so bindings to this collection stay valid
        /// when CreateMenu clears and refills it.
        /// </summary>
        public ObservableCollection<MainMenuModelBase> MenuModelList {
            get
            {
                if (_menuModelList == null)
                    _menuModelList = new ObservableCollection<MainMenuModelBase>();
                return _menuModelList;
            }
        }
        private ObservableCollection<MainMenuModelBase> _menuModelList;

        /// <summary>
        /// Each read builds a new list holding only the view models whose IncludeInMenu is true, so
        /// changes to the returned list do not reach _viewModelList.
        /// </summary>
        public List<SMViewModelBase> ViewModelList {
            get
            {
                if (_viewModelList == null)
                    _viewModelList = new List<SMViewModelBase>();
                return _viewModelList.Where(x => x.IncludeInMenu).ToList();
            }
        }
        private List<SMViewModelBase> _viewModelList;

        /// <summary>
        /// The getter falls back to a NotificationsSource with default settings if nothing has been
        /// assigned; the constructor assigns one with a three-second lifetime.
        /// </summary>
        public NotificationsSource NotificationSource {
            get
            {
                if (_notificationSource == null)
                    _notificationSource = new NotificationsSource();
                return _notificationSource;
            }
            set
            {
                _notificationSource = value;
            }
        }
        private NotificationsSource _notificationSource;

        public string VersionName {
            get
            {
                string versionString = Assembly.GetEntryAssembly().GetName().Version.ToString();
                return string.Format("Version: {0}" , versionString);

            }
        }

        #region dependency properties

        /// <summary>
        /// The dependency properties below take PropertyMetadata with no default value, so they
        /// start as false, null or 0.
        /// </summary>
        public static readonly DependencyProperty HasTitleViewModelProperty = DependencyProperty.Register("HasTitleViewModel", typeof(bool), typeof(MainWindow), new PropertyMetadata());
        public bool HasTitleViewModel {
            get { return (bool)GetValue(HasTitleViewModelProperty); }
            set { SetValue(HasTitleViewModelProperty, value); }
        }

        /// <summary>
        /// Set only by ChangeTitleViewModelMessage, through the dispatcher.
        /// </summary>
        public static readonly DependencyProperty TitleViewModelProperty = DependencyProperty.Register("TitleViewModel", typeof(SMViewModelBase), typeof(MainWindow), new PropertyMetadata());
        public SMViewModelBase TitleViewModel {
            get { return (SMViewModelBase)GetValue(TitleViewModelProperty); }
            set { SetValue(TitleViewModelProperty, value); }
        }


        /// <summary>
        /// The page now displayed; it is null until CreateMenu first runs
        /// ChangeMainMenuPageCommand, which is why that command and the IsBusy handler both test
        /// for null.
        /// </summary>
        public static readonly DependencyProperty CurrentViewModelProperty = DependencyProperty.Register("CurrentViewModel", typeof(SMViewModelBase), typeof(MainWindow), new PropertyMetadata());
        public SMViewModelBase CurrentViewModel {
            get { return (SMViewModelBase)GetValue(CurrentViewModelProperty); }
            set { SetValue(CurrentViewModelProperty, value); }
        }

        /// <summary>
        /// Set to the parent page named by the current page's ParentViewModelName, and null when
        /// the current page names none.
        /// </summary>
        public static readonly DependencyProperty CurrentHeaderViewModelProperty = DependencyProperty.Register("CurrentHeaderViewModel", typeof(SMViewModelBase), typeof(MainWindow), new PropertyMetadata());
        public SMViewModelBase CurrentHeaderViewModel {
            get { return (SMViewModelBase)GetValue(CurrentHeaderViewModelProperty); }
            set { SetValue(CurrentHeaderViewModelProperty, value); }
        }
        public static readonly DependencyProperty ProgressBarValueProperty = DependencyProperty.Register("ProgressBarValue", typeof(int), typeof(MainWindow), new PropertyMetadata());
        public int ProgressBarValue {
            get { return (int)GetValue(ProgressBarValueProperty); }
            set { SetValue(ProgressBarValueProperty, value); }
        }
        public static readonly DependencyProperty IsMenuExpandedProperty = DependencyProperty.Register("IsMenuExpanded", typeof(bool), typeof(MainWindow), new PropertyMetadata());
        public bool IsMenuExpanded {
            get { return (bool)GetValue(IsMenuExpandedProperty); }
            set { SetValue(IsMenuExpandedProperty, value); }
        }
        #endregion

        private RelayCommand<SMViewModelBase> _changePageCommand;
        /// <summary>
        /// Navigates to a view model instance that the caller already holds, with no name lookup
        /// and no header handling. The current page gets BeforeCloseViewModel first and can veto
        /// the change through CanCloseViewModel; if it does, the current page stays and p is not
        /// loaded.
        /// </summary>
        public RelayCommand<SMViewModelBase> ChangePageCommand {
            get {

                if (_changePageCommand == null)
                {
                    _changePageCommand = new RelayCommand<SMViewModelBase>(p =>
                    {

                        this.CurrentViewModel.BeforeCloseViewModel();
                        if (this.CurrentViewModel.CanCloseViewModel)
                        {
                            this.CurrentViewModel = p;
                            this.CurrentViewModel.OnLoad();
                        }

                    }, p => CanChangePageCommand(p));
                }
                return _changePageCommand;
            }
        }

        /// <summary>
        /// Same rules as CanChangeMainMenuPageCommand but compares ViewModelName on instances. A
        /// null argument passes. QuickPrintViewModel is not gated here, so it falls through to the
        /// default and is always allowed.
        /// </summary>
        public bool CanChangePageCommand(SMViewModelBase viewModel)
        {

            //don't allow opening the same view model

            if (viewModel == null)
                return true;
            // Pages are compared by ViewModelName, so choosing the page already shown disables the
            // command.
            if (this.CurrentViewModel != null && this.CurrentViewModel.ViewModelName == viewModel.ViewModelName)
                return false;

            switch (viewModel.ViewModelName)
            {

                case nameof(MainKioskViewModel):
                    return true;
                case nameof(ResultsViewModel):
                case "ExportToShowManagerViewModel":
                case nameof(ShowToolsViewModel):
                case nameof(AutoPrintCertificateViewModel):
                    return !String.IsNullOrEmpty(Settings.Default.LoadedEventExportFile);
                case nameof(EventReportsViewModel):
                    // Event reports need both a set path and an existing file; with the path set
                    // but the file deleted, the result is false.
                    if (!String.IsNullOrEmpty(Settings.Default.LoadedEventExportFile))
                    {
                        return File.Exists(Settings.Default.LoadedEventExportFile);
                    };
                    return false;

                default:
                    return true;
            }

        }

        private RelayCommand<string> _changeMainMenuPageCommand;
        /// <summary>
        /// Main navigation path, used by the menu, ChangeViewModelMessage and CreateMenu. It
        /// resolves the name through GetViewModelFromName, calls OnLoad, clears the header, and
        /// then loads the parent page named by the new page into CurrentHeaderViewModel. When no
        /// page is shown yet, the close check is skipped.
        /// </summary>
        public RelayCommand<string> ChangeMainMenuPageCommand {
            get
            {

                if (_changeMainMenuPageCommand == null)
                {
                    _changeMainMenuPageCommand = new RelayCommand<string>(p =>
                    {
                        if (this.CurrentViewModel != null)
                        {
                            // BeforeCloseViewModel runs before CanCloseViewModel is read, so the
                            // page can update that flag, for example after prompting the user; a
                            // false value cancels the whole change, header included.
                            this.CurrentViewModel.BeforeCloseViewModel();
                            if (this.CurrentViewModel.CanCloseViewModel)
                            {
                                this.CurrentViewModel = GetViewModelFromName(p);
                                this.CurrentViewModel.OnLoad();

                                // The header is reset before the parent is checked, so moving to a
                                // page with no parent removes the previous page's header.
                                this.CurrentHeaderViewModel = null;
                                //if the view model htat was just loaded has a parent view model, load it too
                                if (!String.IsNullOrEmpty(this.CurrentViewModel.ParentViewModelName))
                                {
                                    this.CurrentHeaderViewModel = GetViewModelFromName(this.CurrentViewModel.ParentViewModelName);
                                    this.CurrentHeaderViewModel.OnLoad();

                                }


                            }
                        }
                        else
                        {
                            // This branch is taken on the first navigation, when nothing is shown
                            // yet.
                            this.CurrentViewModel = GetViewModelFromName(p);
                            this.CurrentViewModel.OnLoad();

                            this.CurrentHeaderViewModel = null;
                            //if the view model htat was just loaded has a parent view model, load it too
                            if (!String.IsNullOrEmpty(this.CurrentViewModel.ParentViewModelName))
                            {
                                this.CurrentHeaderViewModel = GetViewModelFromName(this.CurrentViewModel.ParentViewModelName);
                                this.CurrentHeaderViewModel.OnLoad();

                            }
                        }

                    }, p => CanChangeMainMenuPageCommand(p));
                }
                return _changeMainMenuPageCommand;
            }

        }

        /// <summary>
        /// Returns true for a null or empty name. It returns false when the name matches the
        /// current page. For example, with LoadedEventExportFile empty, "ResultsViewModel" gives
        /// false, and "EventReportsViewModel" gives false until the path is set and the file
        /// exists; names that are not listed give true.
        /// </summary>
        public bool CanChangeMainMenuPageCommand(string viewModelName)
        {
            //don't allow opening the same view model
            if (String.IsNullOrEmpty(viewModelName))
                return true;
            if (this.CurrentViewModel != null && this.CurrentViewModel.ViewModelName == viewModelName)
                return false;

            switch (viewModelName)
            {
                case nameof(MainKioskViewModel):
                case nameof(StartKioskViewModel):
                    return true;
                case nameof(ResultsViewModel):
                case "ExportToShowManagerViewModel":
                case nameof(ShowToolsViewModel):
                case nameof(AutoPrintCertificateViewModel):
                case "QuickPrintViewModel":
                    return !String.IsNullOrEmpty(Settings.Default.LoadedEventExportFile);
                case nameof(EventReportsViewModel):
                    return !String.IsNullOrEmpty(Settings.Default.LoadedEventExportFile) && File.Exists(Settings.Default.LoadedEventExportFile);

                default:
                    return true;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on the Country setting; any other value, including empty,
        /// uses the AU lookup.
        /// </summary>
        private SMViewModelBase GetViewModelFromName(string name)
        {
            if (Settings.Default.Country == "NewZealand")
            {
                return GetNZViewModelFromName(name);
            }
            else
            {
                return GetAUViewModelFromName(name);
            }
        }
        /// <summary>
        /// Maps a view model name to its SimpleIoc singleton. "QuickPrintViewModel" is a literal
        /// because it resolves to QuickPrintCertificateViewModel, whose class name differs. A name
        /// not listed throws, and that exception comes out of the navigation command that asked for
        /// it.
        /// </summary>
        private SMViewModelBase GetAUViewModelFromName(string name)
        {
            switch (name)
            {
                case nameof(MainShowViewModel):
                    return SimpleIoc.Default.GetInstance<MainShowViewModel>();
                case nameof(MainKioskViewModel):
                    return SimpleIoc.Default.GetInstance<MainKioskViewModel>();
                case nameof(KioskEventViewModel):
                    return SimpleIoc.Default.GetInstance<KioskEventViewModel>();
                case nameof(StartKioskViewModel):
                    return SimpleIoc.Default.GetInstance<StartKioskViewModel>();
                case nameof(ExitKioskViewModel):
                    return SimpleIoc.Default.GetInstance<ExitKioskViewModel>();
                case nameof(ResultsViewModel):
                    return SimpleIoc.Default.GetInstance<ResultsViewModel>();
                case nameof(EventReportsViewModel):
                    return SimpleIoc.Default.GetInstance<EventReportsViewModel>();
                case nameof(ShowEventReportsViewModel):
                    return SimpleIoc.Default.GetInstance<ShowEventReportsViewModel>();
                case nameof(PrintChallengeReportViewModel):
                    return SimpleIoc.Default.GetInstance<PrintChallengeReportViewModel>();
                case nameof(PrintChallengeReportDualPrinterViewModel):
                    return SimpleIoc.Default.GetInstance<PrintChallengeReportDualPrinterViewModel>();
                case nameof(SettingsViewModel):
                    return SimpleIoc.Default.GetInstance<SettingsViewModel>();
                case nameof(AddJudgeSignatureViewModel):
                    return SimpleIoc.Default.GetInstance<AddJudgeSignatureViewModel>();
                case nameof(ShowToolsViewModel):
                    return SimpleIoc.Default.GetInstance<ShowToolsViewModel>();
                case nameof(EmailJudgesViewModel):
                    return SimpleIoc.Default.GetInstance<EmailJudgesViewModel>();
                case nameof(CatalogueReportsViewModel):
                    return SimpleIoc.Default.GetInstance<CatalogueReportsViewModel>();
                case nameof(ToolsViewModel):
                    return SimpleIoc.Default.GetInstance<ToolsViewModel>();
                case nameof(AutoPrintCertificateViewModel):
                    return SimpleIoc.Default.GetInstance<AutoPrintCertificateViewModel>();
                case nameof(AutoPrintParentViewModel):
                    return SimpleIoc.Default.GetInstance<AutoPrintParentViewModel>();
                case "QuickPrintViewModel":
                    return SimpleIoc.Default.GetInstance<QuickPrintCertificateViewModel>();
                default:
                    throw new Exception("Unknown View Model Name, " + name);
            }
        }

        /// <summary>
        /// Only the settings page differs for New Zealand: a request for SettingsViewModel returns
        /// the SettingsViewModel_enNZ singleton, and every other name falls back to the AU lookup.
        /// </summary>
        private SMViewModelBase GetNZViewModelFromName(string name)
        {
            switch (name)
            {
                case nameof(SettingsViewModel):
                    return SimpleIoc.Default.GetInstance<SettingsViewModel_enNZ>();
                default:
                    return GetAUViewModelFromName(name);
            }
        }

        /// <summary>
        /// async void event handler: the handler is attached before StartAsync so messages sent
        /// right after connecting are seen, and any start failure is written to the console rather
        /// than shown to the user.
        /// </summary>
        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            connection.On<string>("ReceiveMessage", (message) =>
            {
                {
                    Console.WriteLine(message);
                }
            });

            try
            {
                await connection.StartAsync();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message.ToString());
            }

           
        }

        /// <summary>
        /// UseShellExecute = true hands the folder path to the operating system shell, which opens
        /// it in the file browser instead of trying to run it as a program.
        /// </summary>
        private void OnOpenDataPathClick(object sender, RoutedEventArgs e)
        {
            string specialFolderDirectory = StringHelper.GetSpecialDataDirectoryInfo().FullName;

            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(specialFolderDirectory) { UseShellExecute = true });
        }

        /// <summary>
        /// StartNew runs CheckForUpdate on a thread-pool thread and the returned Task&lt;Task&gt;
        /// is not awaited, so the window finishes loading without waiting for the check.
        /// </summary>
        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //check for a newer version of the program
            Task.Factory.StartNew<Task>(() => SmClientDomainModel.CheckForUpdate());
        }

       
    }
}
