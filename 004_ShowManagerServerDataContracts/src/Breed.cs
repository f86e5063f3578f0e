/*
 * Serializable breed record linking to a breed group through BreedGroupID; its members carry no
 * Order, so they serialize alphabetically.
 */
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  [DataContract]
  public class Breed
  {
    [DataMember]
    public int BreedID { get; set; }

    [DataMember]
    public string BreedName { get; set; }

    [DataMember]
    public int BreedGroupID { get; set; }

    [DataMember]
    public int SequenceOrder { get; set; }

    [DataMember]
    public string JudgeMethod { get; set; }
  }
}
