/*
 * Admin settings screen that puts the application mode and kiosk history length behind a password.
 * Login reloads the persisted values and compares the typed password with two secured app
 * settings, and either match sets IsAuthorised. SaveChanges writes the two values back to user
 * settings, clears the password, drops authorisation and persists, then broadcasts a
 * RefreshMenuMessage. The Login command stays disabled while the password is empty, and it is
 * re-queried each time AdminPassword is set.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Data;
using ShowManager.Client.Messages;
using ShowManager.Common;
using System.Collections.Generic;
using System.Windows;

namespace ShowManager.Client.ViewModel
{

	public class AdminViewModel : SMViewModelBase
	{
		private string _adminPassword;
		private bool _isAuthorised;
		private List<string> _appModes;
		private string _selectedAppMode;
		private int _kioskHistoryInDays;

		public AdminViewModel(SmClientDomainModel dm)
			: base(dm)
		{
		}

		/// <summary>
		/// Copies the persisted app mode and kiosk history into the bound properties, raising
		/// change notifications; Login calls this, so any unsaved edits are discarded on each
		/// login.
		/// </summary>
		public override void OnLoad()
		{
			SelectedAppMode = Properties.Settings.Default.AppMode;
			KioskHistoryInDays = Properties.Settings.Default.KioskShowHistoryInDays;
		}

		/// <summary>
		/// Values are only assigned in memory until Save() runs at the end; the password and
		/// authorisation are reset before that, so the screen locks again and another login is
		/// needed for further edits.
		/// </summary>
		private void SaveSettings()
		{
			Properties.Settings.Default.AppMode = SelectedAppMode;
			Properties.Settings.Default.KioskShowHistoryInDays = KioskHistoryInDays;
			
			AdminPassword = string.Empty;
			IsAuthorised = false;
			Properties.Settings.Default.Save();
		}

		#region Properties

		public string SelectedAppMode
		{
			get { return _selectedAppMode; }
			set
			{
				_selectedAppMode = value;
				RaisePropertyChanged(() => SelectedAppMode);
			}
		}

		/// <summary>
		/// The fixed choices are built on first read and cached, so every read returns the same
		/// list instance.
		/// </summary>
		public List<string> AppModes
		{
			get
			{
				if (_appModes == null)
				{
					_appModes = new List<string>();
					_appModes.Add("Show");
					_appModes.Add("Catalogue");
					_appModes.Add("Kiosk");
				}
				return _appModes;
			}
		}

		public bool IsAuthorised
		{
			get { return _isAuthorised; }
			set
			{
				_isAuthorised = value;
				RaisePropertyChanged(()=>IsAuthorised);
			}
		}

		public int KioskHistoryInDays
		{
			get { return _kioskHistoryInDays; }
			set
			{
				_kioskHistoryInDays = value;
				RaisePropertyChanged(() => KioskHistoryInDays);
			}
		}

		#endregion
		/// <summary>
		/// This setter raises no property change notification, so clearing the password in
		/// SaveSettings does not update a bound view; it re-queries the Login command.
		/// </summary>
		public string AdminPassword
		{
			get { return _adminPassword; }
			set
			{
				_adminPassword = value;
				// Login is enabled only with a password, so the command is asked again.
				ViewModelCommand.RaiseCanExecuteChanged();
			}
		}

		#region Menu stuff
		public override string DisplayName
		{
			get { return "Settings"; }
		}

		public override string ViewModelName
		{
			get { return "SettingsViewModel"; }
		}

		public override object ButtonIconURI
		{
			get { return "/UI/ButtonImages/appbar.settings.png"; }
		}
		#endregion


		#region Commands
		public override void ExecuteViewModelCommand(string parameter)
		{
			switch (parameter)
			{
				case "Login":
					// The saved values are shown once logged in.
					OnLoad();
					if (AdminPassword == StringHelper.GetSecureAppSetting("AdminPassword"))
					{
						IsAuthorised = true;
					}
					else if (AdminPassword == StringHelper.GetSecureAppSetting("TempAdminPassword"))
					{
						IsAuthorised = true;
					}
					else
					{
						// On a wrong password IsAuthorised stays as it was until the dialog
						// callback sets it false, and the typed password is not cleared.
						ShowMessageBox("Incorrect Password, try again", "Wrong Password", x => IsAuthorised = false, MessageBoxImage.Asterisk, MessageBoxButton.OK);
					}
					break;

				case "SaveChanges":
					SaveSettings();
					MessengerInstance.Send(new RefreshMenuMessage());
					break;
			}
		}

		public override bool CanExecuteViewModelCommand(string parameter)
		{
			switch(parameter)
			{
			    case "Login":
                    return !string.IsNullOrEmpty(AdminPassword);
			}
            return base.CanExecuteViewModelCommand(parameter);
        }
        #endregion
	}
}
