using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using ShowManager.Client.Data;
using ShowManager.Client.Messages;
using ShowManager.Client.Model;
using ShowManager.Client.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace ShowManager.Client.ViewModel
{
    /// <summary>
    /// Menu entry for Kiosk mode's start page.
    /// </summary>
    public class MainKioskMenuModel : MainMenuModelBase
    {
        public override string DisplayName
        {
            get { return "Home"; }
        }

        public override string ViewModelName
        {
            get { return nameof(MainKioskViewModel); }
        }

        public override object ButtonIconURI
        {
            get { return "/UI/ButtonImages/appbar.home.png"; }
        }
    }

    /// <summary>
    /// Kiosk mode's start page, allowed with no event loaded: the event files of the last
    /// KioskShowHistoryInDays days; the chosen one is loaded as the home page loads a file and the
    /// kiosk page for it opens.
    /// </summary>
    public class MainKioskViewModel : SMViewModelBase
    {
        private ObservableCollection<EventFileModel> _eventFiles;
        private RelayCommand<EventFileModel> _openFileCommand;

        public MainKioskViewModel(SmClientDomainModel domainModel)
            : base(domainModel)
        {
        }

        public override void OnLoad()
        {
            LoadDataFiles();
        }

        public ObservableCollection<EventFileModel> EventFiles
        {
            get
            {
                if (_eventFiles == null)
                    _eventFiles = new ObservableCollection<EventFileModel>();
                return _eventFiles;
            }
        }

        public RelayCommand<EventFileModel> OpenFileCommand
        {
            get
            {
                if (_openFileCommand == null)
                {
                    _openFileCommand = new RelayCommand<EventFileModel>(x =>
                    {
                        SimpleIoc.Default.GetInstance<MainShowViewModel>().OpenFileCommand.Execute(x);
                        MessengerInstance.Send(new ChangeViewModelMessage() { ViewModelName = nameof(KioskEventViewModel), CollapseMenu = true });
                    });
                }
                return _openFileCommand;
            }
        }

        private async Task LoadDataFiles()
        {
            ShowBusyText("Loading Show Files...");
            List<EventFileModel> eventFiles = await LocalDomainModel.GetEventFileListTaskAsync();
            EventFiles.Clear();
            KioskEventFiles.Recent(eventFiles, Settings.Default.KioskShowHistoryInDays).ForEach(x => EventFiles.Add(x));
            HideBusyText();
        }

        public override string DisplayName
        {
            get { return "Home"; }
        }

        public override string ViewModelName
        {
            get { return nameof(MainKioskViewModel); }
        }

        public override object ButtonIconURI
        {
            get { return "/UI/ButtonImages/appbar.home.png"; }
        }
    }

    /// <summary>
    /// The event files the kiosk offers.
    /// </summary>
    public static class KioskEventFiles
    {
        /// <summary>
        /// The files of events dated no more than the given number of days before today (later
        /// ones included), newest first.
        /// </summary>
        public static List<EventFileModel> Recent(IEnumerable<EventFileModel> eventFiles, int days)
        {
            return eventFiles.Where(x => x.EventDate >= DateTime.Now.Date.AddDays(-days)).OrderByDescending(x => x.EventDate).ToList();
        }
    }
}
