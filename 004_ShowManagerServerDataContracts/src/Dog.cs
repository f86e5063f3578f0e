/*
 * Serializable dog record with registration details, birth date, breeder, colour, and two
 * generations of ancestry as name and registration pairs, plus a nested Owner and Breed. BreedID
 * is carried beside the Breed object, and nothing here keeps the two consistent.
 */
using System;
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  [DataContract]
  public class Dog
  {
    [DataMember(Order = 10)]
    public int DogID { get; set; }

    [DataMember(Order = 20)]
    public string RegistrationNumber { get; set; }

    [DataMember(Order = 30)]
    public string RegisteredName { get; set; }

    [DataMember(Order = 35)]
    public string ShortName { get; set; }

    [DataMember(Order = 40)]
    public string Gender { get; set; }

    /// <summary>
    /// Non-nullable, so a missing birth date arrives as DateTime.MinValue.
    /// </summary>
    [DataMember(Order = 50)]
    public DateTime DateOfBirth { get; set; }

    [DataMember(Order = 60)]
    public string Breeder { get; set; }

    [DataMember(Order = 70)]
    public string SireName { get; set; }

    [DataMember(Order = 80)]
    public string SireRegistration { get; set; }

    [DataMember(Order = 90)]
    public string DamName { get; set; }

    [DataMember(Order = 100)]
    public string DamRegistration { get; set; }

    [DataMember(Order = 110)]
    public Owner Owner { get; set; }

    /// <summary>
    /// Every member from here down shares Order 120, so DataContractSerializer writes them
    /// alphabetically among themselves (Breed, BreedID, Colour, DamDamName and so on), and renaming
    /// one can move it on the wire.
    /// </summary>
    [DataMember(Order = 120)]
    public Breed Breed { get; set; }

    [DataMember(Order = 120)]
    public int BreedID { get; set; }

    [DataMember(Order = 120)]
    public string SireSireRegistration { get; set; }

    [DataMember(Order = 120)]
    public string SireSireName { get; set; }

    [DataMember(Order = 120)]
    public string SireDamRegistration { get; set; }

    [DataMember(Order = 120)]
    public string SireDamName { get; set; }

    [DataMember(Order = 120)]
    public string DamSireRegistration { get; set; }

    [DataMember(Order = 120)]
    public string DamSireName { get; set; }

    [DataMember(Order = 120)]
    public string DamDamRegistration { get; set; }

    [DataMember(Order = 120)]
    public string DamDamName { get; set; }

    [DataMember(Order = 120)]
    public string Colour { get; set; }
  }
}
