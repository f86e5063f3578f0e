/*
 * Holds the catalogue details of one show, including its club, state, specials settings and
 * server-send status, and derives several formatted names from ShowName, ShowType, ShowDate and
 * ShowID. ShowDateName is the only member that keeps its own state: it caches a date string on
 * first read. The display, email and export names are rebuilt on every read.
 */
using System;

namespace ShowManager.Catalogue.Data.Contracts
{
    public class Show
    {
        public int ShowID { get; set; }
        public string ShowPin { get; set; }
        public string ShowName { get; set; }
        public string ShowShortName { get; set; }

        private string _showDateName;
        public string ShowDateName
        {
            get
            {
                // The date text is built once and then kept, so a later change to ShowDate leaves
                // it unchanged. Assigning null or an empty string makes the next read rebuild it.
                if (string.IsNullOrEmpty(_showDateName))
                {
                    _showDateName = ShowDate.ToString("dd-MMM-yyyy");
                }

                return _showDateName;
            }
            set
            {
                _showDateName = value;
            }
        }
        public DateTime ShowDate { get; set; }
        public DateTime? EventEndDate { get; set; }
        public bool EnableOnlineJudging { get; set; }
        public string GeneralSpecialsType { get; set; }
        public string AlternateGeneralSpecialsPuppyType { get; set; }
        public int AlternateGeneralSpecialsShowPlacings { get; set; }
        public int AlternateGeneralSpecialsNeuterShowPlacings{ get; set; }
        public Version Version { get; set; } = new Version(1, 0, 0, 1);
        public string ShowType { get; set; }
        public int EventTypeID { get; set; }
        public Club Club { get; set; }
        public string ShowStateName { get; set; }
        public string ShowStateCode { get; set; }
        public bool MergeBreedSections { get; set; }
        public bool IgnoreBestGender { get; set; }
        public string DisplayName
        {
            get { return $"{ShowName} ({ShowType}) {ShowDate.ToString("ddd dd-MMM-yyyy")}, ID: {ShowID}"; }
        }
        public string EmailDisplayName
       {
            get { return $"{ShowName} ({ShowType}) {ShowDate.ToString("ddd dd-MMM-yyyy")}"; }
        }

        public string ExportName
        {
            // Joins the parts with underscores, and the day and month names follow the current
            // culture.
            get { return $"{ShowName}_{ShowDate.ToString("ddd dd-MMM-yyyy")}_{ShowType}_{ShowID}"; }
        }

        public bool SentToServer { get; set; }
        public DateTime SentToServerDateTime { get; set; }

        public bool A20Show { get; set; }

        public bool FCIShow { get; set; }

        public bool FCICombinedShow { get; set; }

        public string SecretaryName { get; set; }

        /// <summary>
        /// Negates the show's ID, so ShowID 42 gives -42.
        /// </summary>
        public int SecretaryJudgeID => ShowID * -1;
    }
}
