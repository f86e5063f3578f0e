using ShowManager.Client.Constants;
using ShowManager.Client.Data;

namespace ShowManager.Client.ViewModel
{
    /// <summary>
    /// The settings page for New Zealand (MainWindow picks it when the country is NewZealand): the
    /// same settings, offering the New Zealand challenge document types.
    /// </summary>
    public class SettingsViewModel_enNZ : SettingsViewModel
    {
        public SettingsViewModel_enNZ(SmClientDomainModel domainModel)
            : base(domainModel)
        {
        }

        public override string[] ChallengeDocumentTypes
        {
            get { return new[] { ChallengeTypes.NZ.DogsNewZealand, ChallengeTypes.EVLAVIK }; }
        }
    }
}
