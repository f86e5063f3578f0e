using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
    /// <summary>
    /// Only members marked [DataMember] are written by the DataContractSerializer, so a property
    /// without the attribute does not travel with a serialised Judge.
    /// </summary>
    [DataContract]
    public class Judge
    {
        #region Fields
        /// <summary>
        /// Gets or sets the judge id
        /// </summary>
        [DataMember]
        public int JudgeID { get; set; }

        /// <summary>
        /// Gets or sets the judge's first or given name
        /// </summary>
        [DataMember]
        public string JudgeName { get; set; }

        /// <summary>
        /// Gets or sets the judge's last or family name
        /// </summary>
        [DataMember]
        public string JudgeLastName { get; set; }

        /// <summary>
        /// Gets or sets the name of the state the judge lives in
        /// </summary>
        [DataMember]
        public string State { get; set; }

        /// <summary>
        /// Gets or sets the name of the country the judge lives in
        /// </summary>
        [DataMember]
        public string Country { get; set; }

        /// <summary>
        /// Gets or sets the database identity for the country the judge lives in
        /// </summary>
        [DataMember]
        public int CountryID { get; set; }

        /// <summary>
        /// Dog sports junior group 1
        /// </summary>
        [DataMember]
        public string Group1 { get; set; }

        /// <summary>
        /// Dog sports junior group 2
        /// </summary>
        [DataMember]
        public string Group2 { get; set; }

        /// <summary>
        /// Gets or sets the name of the kennel club group 1
        /// </summary>
        [DataMember]
        public string Group3 { get; set; }

        /// <summary>
        /// Gets or sets the name of the kennel club group 2
        /// </summary>
        [DataMember]
        public string Group4 { get; set; }

        /// <summary>
        /// Gets or sets the name of the kennel club group 3
        /// </summary>
        [DataMember]
        public string Group5 { get; set; }

        /// <summary>
        /// Gets or sets the name of the kennel club group 4
        /// </summary>
        [DataMember]
        public string Group6 { get; set; }

        /// <summary>
        /// Gets or sets the name of the kennel club group 5
        /// </summary>
        [DataMember]
        public string Group7 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the judge is a junior handler level judge
        /// </summary>
        [DataMember]
        public bool JuniorHandler { get; set; }

        /// <summary>
        /// Gets or sets the first part of the judges address
        /// </summary>
        [DataMember]
        public string Street { get; set; }

        /// <summary>
        /// Gets or sets the judges suburb
        /// </summary>
        [DataMember]
        public string Suburb { get; set; }

        /// <summary>
        /// Gets or sets the judges phone number
        /// </summary>
        [DataMember]
        public string Phone { get; set; }

        /// <summary>
        /// Gets or sets the judges secondary phone number
        /// </summary>
        [DataMember]
        public string Phone1 { get; set; }

        /// <summary>
        /// Gets or sets the judges mobile phone number
        /// </summary>
        [DataMember]
        public string Mobile { get; set; }

        /// <summary>
        /// Gets or sets the judges email address
        /// </summary>
        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the judges postal code
        /// </summary>
        [DataMember]
        public string PostCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the judge can judge all breeds
        /// </summary>
        [DataMember]
        public bool AllBreeds { get; set; }

        /// <summary>
        /// Gets or sets the source URL of the judge record
        /// </summary>
        public string SourceURL { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the judge is allowed to judge Dog Sports
        /// </summary>
        public bool IsDogSports { get; set; }

        #endregion

        #region Constructors and Destructors
        #endregion
    }
}
