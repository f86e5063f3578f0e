/*
 * Reads protected app settings, switches a config section between encrypted and plain on disk,
 * finds per-user and all-users ShowManager data folders, and turns numbers and challenge points
 * into display text. The data folder paths are worked out once and cached in static fields. The
 * per-user folder and any subfolder asked for are created on demand, while the all-users folder is
 * not. ShowHelperForReportSelector is a selectable event-date row whose label is fixed when it is
 * built.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Collections.Specialized;
using System.ComponentModel;
using log4net;
using ShowManager.Client;
using ShowManager.Client.Model;

namespace ShowManager.Common
{
    public static class StringHelper
    {
        static NameValueCollection _secureSection;
        public static ILog Log
        {
            get
            {
                // A logger is looked up on each access. GetCurrentMethod here is this getter, so
                // the logger is named after StringHelper.
                return LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            }
        }
        public static string GetSecureAppSetting(string key)
        {
            // The secureAppSettings section must exist, or the cast value is null and indexing it
            // throws; a missing key gives null. Only LiteDbCnnPassword has a fallback when it is
            // missing or empty, and other keys return whatever was read.
            var resp = ((NameValueCollection)ConfigurationManager.GetSection("secureAppSettings"))[key];
            //Used to decrypt server when called server and client does not have saved password.
            if (key == "LiteDbCnnPassword" && String.IsNullOrEmpty(resp))
                return "<LITEDB_DEFAULT_PASSWORD>"; 
            else
                return resp;
        }

        /// <summary>
        /// Flips a config section. An encrypted section is decrypted, and written back to disk only
        /// when removeDecryption is set. A plain section is encrypted and saved at once. A section
        /// name that is not in the file makes section null and throws.
        /// </summary>
        public static void ToggleConfigEncryption(string exeConfigName, string configSection, Boolean removeDecryption)
        {
            try
            {
                // Takes the executable file name without the
                // .config extension.
                Configuration config = ConfigurationManager.OpenExeConfiguration(exeConfigName);
                ConfigurationSection section = config.GetSection(configSection);

                if (section.SectionInformation.IsProtected)
                {
                    // Decrypt if encrypted
                    section.SectionInformation.UnprotectSection();
                    if (removeDecryption)
                    {
                        Log.Info("Remove Protect section");
                        config.Save();
                    }
                }
                else
                {
                    // Save existing section before converting to encrypted 
                    if (configSection == "secureAppSettings")
                    {
                        // For secureAppSettings, the plain values are read through
                        // ConfigurationManager and kept before the section is encrypted.
                        _secureSection = (NameValueCollection)ConfigurationManager.GetSection(configSection);
                    }

                    //Encrypt if not encrypted
                    section.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
                    config.Save();
                    Log.Info("Protect section");
                }
                ConfigurationManager.RefreshSection("configuration");
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #region GetShowManagerDataDirIfo

        private static string _showManagerDataPath;
        private static string ShowManagerDataPath
        {
            get
            {
                // Built on first use and cached; the folder is created then if missing, so later
                // reads skip the check.
                if (_showManagerDataPath == null)
                {
                    _showManagerDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ShowManager");

                    if (!Directory.Exists(_showManagerDataPath))
                    {
                        Directory.CreateDirectory(_showManagerDataPath);
                    }
                }
                return _showManagerDataPath;
            }
        }

        private static string _allUsersShowManagerDataPath;
        private static string AllUsersShowManagerDataPath
        {
            get
            {
                if (_allUsersShowManagerDataPath == null)
                {
                    _allUsersShowManagerDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ShowManager");
                }
                return _allUsersShowManagerDataPath;
            }
        }

        public static DirectoryInfo GetSpecialDataDirectoryInfo(string directoryName = "", string subDirectoryName = "")
        {
            // For example, ("Logs", "2") gives the ShowManager folder under LocalApplicationData,
            // then Logs\2. Create also makes any missing parent folders.
            var dataPath = new DirectoryInfo(Path.Combine(ShowManagerDataPath, directoryName, subDirectoryName));

            if (!dataPath.Exists)
            {
                dataPath.Create();
            }
            return dataPath;
        }
        public static DirectoryInfo GetAllUsersSpecialDataDirectoryInfo(string directoryName = "", string subDirectoryName = "")
        {
            // Nothing is created here, so the result's Exists can be false.
            var dataPath = new DirectoryInfo(Path.Combine(AllUsersShowManagerDataPath, directoryName, subDirectoryName));

            return dataPath;
        }

        #endregion /GetShowManagerDataDirIfo

        /// <summary>
        /// 0 gives an empty string and 1 to 9 get an ordinal suffix. Anything else, such as 10, 11
        /// or a negative number, comes back as the plain number, so 11 gives "11".
        /// </summary>
        public static string GetPlaceNameFromNumber(int number)
        {
            switch (number)
            {
                case 0:
                    return "";
                case 1:
                    return "1st";
                case 2:
                    return "2nd";
                case 3:
                    return "3rd";
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                    return String.Format("{0}th", number.ToString());
                default:
                    return number.ToString();
            }
        }

        /// <summary>
        /// Spells out 1 to 10; any other number, 0 included, throws.
        /// </summary>
        public static string GetNumberName(int number)
        {
            switch (number)
            {
                case 1:
                    return "One";
                case 2:
                    return "Two";
                case 3:
                    return "Three";
                case 4:
                    return "Four";
                case 5:
                    return "Five";
                case 6:
                    return "Six";
                case 7:
                    return "Seven";
                case 8:
                    return "Eight";
                case 9:
                    return "Nine";
                case 10:
                    return "Ten";
                default:
                    throw new Exception("unknow number");
            }
        }

        /// <summary>
        /// Zero Points gives an empty string, even when BreedPoints is nonzero. For example, group
        /// place 1 with BreedPoints 5 and Points 10 gives "5 (BOB) 10 (BIG)". Breed points read
        /// no lower than gender points, as on the results screen.
        /// </summary>
        public static string GetChallengePointsText(Catalogue.Data.Contracts.EntryExport entryResult, String generalSpecialsType)
        {
            // The larger of breed and gender points is shown, so BreedPoints 3 and GenderPoints 5
            // show 5.
            var breedPoints = Math.Max(entryResult.BreedPoints, entryResult.GenderPoints);
            if (entryResult.Points == 0)
            {
                return String.Empty;
            }
            else if (entryResult.GroupPlaceNumber == 1)
            {
                return String.Format(breedPoints.ToString() + " (BOB) " + entryResult.Points.ToString() + " (BIG)");
            }
            else if (generalSpecialsType != "Alternative" && entryResult.GroupPlaceNumber == 2)
            {
                // Second in group, unless the specials type is "Alternative", adds R/BIG. The
                // breed award reads R/BOB only when the entry was also second in breed.
                // BreedPoints 4, no higher GenderPoints, Points 6 and breed place 2 give "4
                // (R/BOB) 6 (R/BIG)".
                string breedAward = "BOB";
                if (entryResult.BreedPlaceNumber == 2)
                {
                    breedAward = "R/BOB";
                }
                return String.Format(breedPoints.ToString() + " (" + breedAward + ") " + entryResult.Points.ToString() + " (R/BIG)");
            }
            else
            {
                // All other places, and second place under "Alternative", show breed points alone,
                // for example "4".
                return breedPoints.ToString();
            }
        }
    }

    /// <summary>
    /// IsSelected raises a change notification on each set, while DisplayName and EventDate are
    /// plain properties that do not notify.
    /// </summary>
    public class ShowHelperForReportSelector : NotifyPropertyBaseClass
    {
        private bool _isSelected;
        public ShowHelperForReportSelector()
        {

        }
        public ShowHelperForReportSelector(DateTime eventDate, bool isSelected)
        {
            this.EventDate = eventDate;
            this.IsSelected = isSelected;
            // The label is fixed here: abbreviated day name, two-digit day, abbreviated month name
            // and four-digit year, in the current culture. Changing EventDate later does not
            // update it.
            this.DisplayName = eventDate.ToString("ddd dd MMM yyyy");
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        public String DisplayName { get; set; }
        public DateTime EventDate { get; set; }

    }
}
