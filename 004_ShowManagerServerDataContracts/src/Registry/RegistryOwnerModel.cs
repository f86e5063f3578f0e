namespace ShowManager.Server.Data.Contracts.Registry
{
    /// <summary>
    /// Owner row read from the registry. LineNumber records the row it came from, and SMOwnerID
    /// stays null until the owner is matched to an owner here.
    /// </summary>
    public class RegistryOwnerModel
    {
        #region Field Declarations
        private string initial;
        #endregion

        #region Construction
        public RegistryOwnerModel()
        {
        }

        /// <summary>
        /// Assigns through the Initial setter, so a null or empty initial still falls back to the
        /// first name when read.
        /// </summary>
        public RegistryOwnerModel(
            int lineNumber,
            string title,
            string initial,
            string firstName,
            string lastName)
        {
            this.LineNumber = lineNumber;
            this.Title = title;
            this.Initial = initial;
            this.FirstName = firstName;
            this.LastName = lastName;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the line number.
        /// </summary>
        /// <value>
        /// The line number.
        /// </value>
        public int LineNumber { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; set; }
        /// <summary>
        /// Gets or sets the initial.
        /// </summary>
        /// <value>
        /// The initial.
        /// </value>
        public string Initial
        {
            get
            {
                // Falls back to the first letter of the first name, e.g. "J" for a first name "J".
                if (string.IsNullOrEmpty(this.initial) &&
                    !string.IsNullOrEmpty(this.FirstName))
                {
                    // For example, FirstName "Margaret" with no stored initial reads back as "M".
                    // The value is computed on each read and never written to the field.
                    return this.FirstName.Substring(0, 1);
                }
                // A stored non-empty initial always wins over the first name.
                return this.initial;
            }
            set
            {
                this.initial = value;
            }
        }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>
        /// The first name.
        /// </value>
        public string FirstName { get; set; }
        /// <summary>
        /// Gets or sets the name of the last.
        /// </summary>
        /// <value>
        /// The name of the last.
        /// </value>
        public string LastName { get; set; }
        /// <summary>
        /// Gets or sets the umc.
        /// </summary>
        /// <value>
        /// The umc.
        /// </value>
        public string UMC { get; set; }
        /// <summary>
        /// Gets or sets the member code.
        /// </summary>
        /// <value>
        /// The member code.
        /// </value>
        public string MemberCode { get; set; }
        /// <summary>
        /// Gets or sets the name of the member.
        /// </summary>
        /// <value>
        /// The name of the member.
        /// </value>
        public string MemberName { get; set; }
        /// <summary>
        /// Gets or sets the owner identifier.
        /// </summary>
        /// <value>
        /// The owner identifier.
        /// </value>
        public int? SMOwnerID { get; set; }
        #endregion

    }
}
