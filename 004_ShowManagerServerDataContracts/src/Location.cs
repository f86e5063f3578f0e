/*
 * Describes a show venue as a WCF data contract, with its identity, address, contact details and
 * two flags, written in the sequence set by each DataMember Order value.
 */
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
    [DataContract]
    public class Location
    {
        #region Fields
        /// <summary>
        /// Changing an Order value changes the serialised member sequence, which both ends of a
        /// service call must agree on.
        /// </summary>
        [DataMember(Order = 5)]
        public int LocationID { get; set; }
        [DataMember(Order = 10)]
        public string Name { get; set; }
        [DataMember(Order = 20)]
        public string LocationContact { get; set; }
        [DataMember(Order = 25)]
        public string Address { get; set; }
        [DataMember(Order = 30)]
        public string Suburb { get; set; }
        [DataMember(Order = 40)]
        public string State { get; set; }
        [DataMember(Order = 50)]
        public string PostCode { get; set; }
        /// <summary>
        /// Plain bools read back as false when the member is absent from incoming data.
        /// </summary>
        [DataMember(Order = 60)]
        public bool IsLocationUsed { get; set; }
        [DataMember(Order = 70)]
        public string Email { get; set; }
        [DataMember(Order = 80)]
        public string WebSite { get; set; }
        [DataMember(Order = 90)]
        public string Phone { get; set; }
        [DataMember(Order = 100)]
        public string Mobile { get; set; }
        /// <summary>
        /// Fax shares Order 100 with Mobile; DataContractSerializer writes members of equal order
        /// alphabetically, so Fax comes before Mobile.
        /// </summary>
        [DataMember(Order = 100)]
        public string Fax { get; set; }
        [DataMember(Order = 110)]
        public string Notes { get; set; }
        [DataMember(Order = 120)]
        public bool IsEnabled { get; set; }

        #endregion


        #region Constructors and Destructors
        #endregion
    }
}
