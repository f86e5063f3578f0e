/*
 * Abstract base for main-menu entries: subclasses supply a display name, a view-model name and an
 * icon, and the base adds an overridable title and a menu-inclusion flag.
 */
using GalaSoft.MvvmLight;
using Telerik.ReportViewer.Wpf;

namespace ShowManager.Client.ViewModel
{
    public abstract class MainMenuModelBase : ViewModelBase
    {
        public abstract string DisplayName { get; }
        public abstract string ViewModelName { get; }
        public abstract object ButtonIconURI { get; }

        private string _titleName;

        public string TitleName
        {
            get
            {
                // A null or empty title falls back to DisplayName, so assigning an empty string
                // restores the default.
                if (string.IsNullOrEmpty(_titleName))
                {
                    return DisplayName;
                }
                else
                {
                    return _titleName;
                }
            }
            set
            {
                _titleName = value;
                RaisePropertyChanged(() => TitleName);
            }
        }

        /// <summary>
        /// Defaults to true and raises no change notification.
        /// </summary>
        public bool IncludeInMenu { get => _includeInMenu; set => _includeInMenu = value; }

        private bool _includeInMenu = true;
    }
}
