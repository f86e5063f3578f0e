/*
 * Describes one show and derives display strings from its fields. IsMultiDayShow depends only on
 * the four optional weekday dates. The name properties build text from ShowName, ShowType,
 * ShowDate and ShowID, and ReportDisplayName falls back from the show short name to the club's
 * names.
 */
using System;

namespace ShowManager.Client.Model
{
    public class Show
    {
        public int ShowID { get; set; }
        public string ShowName { get; set; }
        public string ShowShortName { get; set; }
        public string ShowDateName { get; set; }
        public DateTime ShowDate { get; set; }
        public int? ShowManagerEventID { get; set; }
        public DateTime? ShowDateWed { get; set; }
        public DateTime? ShowDateFri { get; set; }
        public DateTime? ShowDateSat { get; set; }
        public DateTime? ShowDateSun { get; set; }

        /// <summary>
        /// ShowDate itself is not checked, so a show with only a Saturday date set counts as
        /// multi-day.
        /// </summary>
        public bool IsMultiDayShow
        {
            get { return ShowDateWed.HasValue || ShowDateFri.HasValue || ShowDateSat.HasValue || ShowDateSun.HasValue; }
        }

        public string ShowType { get; set; }

        public Club Club { get; set; }

        public string ShowStateName { get; set; }

        /// <summary>
        /// The date uses the "ddd dd-MMM-yyyy" pattern under the current culture, so day and month
        /// names follow the user's locale. ExportName reuses that pattern between underscores, so
        /// its spaces remain in the result.
        /// </summary>
        public string DisplayName { get { return $"{ShowName} ({ShowType}) {ShowDate.ToString("ddd dd-MMM-yyyy")}, ID: {ShowID}"; } }
        public string ExportName { get { return $"{ShowName}_{ShowDate.ToString("ddd dd-MMM-yyyy")}_{ShowType}_{ShowID}"; } }
        public string ReportDisplayName {
            get
            {
                // The order of preference is ShowShortName, then Club.ClubShortName, then
                // Club.ClubName. Club is only read when the short name is empty, and in that case
                // a null Club throws.
                if (string.IsNullOrEmpty(ShowShortName))
                {
                    if (string.IsNullOrEmpty(Club.ClubShortName))
                    {
                        return Club.ClubName;
                    }
                    else
                    {
                        return Club.ClubShortName;
                    }
                }
                else
                {
                    return ShowShortName;
                }
        } }
        public string ReportDateDisplayName {
            get
            {
                // Returns ShowDateName unchanged when present; otherwise formats ShowDate as
                // dd-MMM-yyyy, without the weekday used in DisplayName.
                if (string.IsNullOrEmpty(ShowDateName))
                {
                    return ShowDate.ToString("dd-MMM-yyyy");
                }
                else
                {
                    return ShowDateName;
                }
        } }
    }
}
