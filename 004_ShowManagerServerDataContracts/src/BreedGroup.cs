/*
 * Serializable breed group record, which Breed references through the shared BreedGroupID value;
 * its members serialize alphabetically.
 */
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  [DataContract]
  public class BreedGroup
  {
    [DataMember]
    public int BreedGroupID { get; set; }

    [DataMember]
    public int GroupNumber { get; set; }

    [DataMember]
    public string GroupName { get; set; }
  }
}
