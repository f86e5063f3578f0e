namespace ShowManager.Server.Data.Contracts
{
    using System;

    /// <summary>
    /// A generated POCO for the table: 'Show'
    /// </summary>
    public class Show
    {
        #region Constructors and Destructors


        #endregion


        #region Public Properties

        /// <summary>
        /// Gets or sets the show id.
        /// </summary>
        public int ShowID { get; set; }

        /// <summary>
        /// Gets or sets the show name.
        /// </summary>
        public string ShowName { get; set; }

        /// <summary>
        /// Gets or sets the show short name.
        /// </summary>
        public string ShowShortName { get; set; }

        /// <summary>
        /// Gets or sets the show date name.
        /// </summary>
        public string ShowDateName { get; set; }

        /// <summary>
        /// Gets or sets the show date.
        /// </summary>
        public DateTime ShowDate { get; set; }

        /// <summary>
        /// Gets or sets the entry close date.
        /// </summary>
        public DateTime EntryCloseDate { get; set; }

        /// <summary>
        /// Gets or sets the show type name.
        /// </summary>
        public string ShowTypeName { get; set; }

        /// <summary>
        /// Gets or sets the show type id.
        /// </summary>
        public int ShowTypeID { get; set; }

        /// <summary>
        /// Gets or sets the location id.
        /// </summary>
        public int LocationID { get; set; }

        /// <summary>
        /// Gets or sets the show state name.
        /// </summary>
        public string ShowStateName { get; set; }

        /// <summary>
        /// Gets or sets the show state code.
        /// </summary>
        public string ShowStateCode { get; set; }

        /// <summary>
        /// Gets or sets the is closed.
        /// </summary>
        public bool IsClosed { get; set; }

        /// <summary>
        /// Gets or sets the online entry.
        /// </summary>
        public bool OnlineEntry { get; set; }

        /// <summary>
        /// Gets or sets the event group id.
        /// </summary>
        public int? EventGroupID { get; set; }

        /// <summary>
        /// Gets or sets the modified date time.
        /// </summary>
        public DateTime ModifiedDateTime { get; set; }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Gives text such as "Spring Show (Championship) Sat 05-Mar-2022, ID: 12". The day
                // and month names come from the current culture.
                return string.Format("{0} ({1}) {2}, ID: {3}", this.ShowName, this.ShowTypeName, this.ShowDate.ToString("ddd dd-MMM-yyyy"), this.ShowID);
            }
        }

        /// <summary>
        /// Gets the export name.
        /// </summary>
        public string ExportName
        {
            get
            {
                // Gives text such as "Spring Show_Sat 05-Mar-2022_Championship_12", with the same
                // culture-dependent date as DisplayName. Spaces are kept.
                return string.Format("{0}_{1}_{2}_{3}", this.ShowName, this.ShowDate.ToString("ddd dd-MMM-yyyy"), this.ShowTypeName, this.ShowID);
            }
        }

        #endregion
    }
}
