/*
 * Carries an owner's identity, registration details and contact details as a WCF data contract,
 * with no logic of its own.
 */
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
    [DataContract]
    public class Owner
    {
        #region Fields
        /// <summary>
        /// No Order is given, so the serialiser writes these members alphabetically.
        /// </summary>
        [DataMember] public int OwnerID { get; set; }
        [DataMember] public string RegistrationNumber { get; set; }
        [DataMember] public string RegisteredName { get; set; }
        [DataMember] public string Street { get; set; }
        [DataMember] public string Suburb { get; set; }
        [DataMember] public string PostCode { get; set; }
        [DataMember] public string EmailAddress { get; set; }
        [DataMember] public string Phone { get; set; }
        [DataMember] public string Mobile { get; set; }

        #endregion

        #region Constructors and Destructors

        #endregion
    }
}
