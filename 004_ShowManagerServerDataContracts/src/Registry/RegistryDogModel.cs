using System;
using System.Linq;

namespace ShowManager.Server.Data.Contracts.Registry
{
    using System.Collections.Generic;

    /// <summary>
    /// This class represents all the detail that Ausn Dog Registry (Castor DB) can return about a dog.
    /// This class is a POCO so does not inherit from the entity class, this simplifies serialisation
    /// across web serices
    /// </summary>
    public class RegistryDogModel
    {
        /// <summary>
        /// Backing field for DogCallName, so that an empty call name can fall back to the short
        /// name.
        /// </summary>
        private string _dogCallName;

        /// <summary>
        /// The source of the data 
        /// </summary>
        public string RegistrySource {get; set;}

        /// <summary>
        /// Gets or sets the animal id
        /// </summary>
        public int? AnimalID { get; set; }

        /// <summary>
        /// Registry owners of the dog, separate from the single OwnerName and
        /// OwnerRegistrationNumber members.
        /// </summary>
        public int? OldAnimalKey { get; set; }
        public List<RegistryOwnerModel> OwnerList { get; set; }

        /// <summary>
        /// Gets or sets the register of the dog
        /// </summary>
        public string AnimalRegister { get; set; } // varchar(255)

        /// <summary>
        /// Breed identifier as the registry gives it, unlike BreedID, which is an int.
        /// </summary>
        public string RegistryBreedID { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the call name of the dog (dog_callname field)
        /// </summary>
        public string DogCallName
        {
            get
            {
                // A null or empty call name falls back to DogNameShort, so the getter can return a
                // different value than was set.
                if (string.IsNullOrEmpty(this._dogCallName))
                {
                    return this.DogNameShort;
                }

                return _dogCallName;
            }
            set
            {
                this._dogCallName = value;
            }
        } // varchar(255)

        /// <summary>
        /// Gets or sets the full name of the dog
        /// </summary>
        public string DogName { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the title prefix of the dog (dog_prefix)
        /// </summary>
        public string DogTitlePrefix { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the title suffix  of the dog (dog_sufffix)
        /// </summary>
        public string DogTitleSuffix { get; set; } // varchar(255)

        /// <summary>
        /// Name parts as given by the registry.
        /// </summary>
        public string DogPrefix { get; set; } // varchar(255)
        public string DogNameShort { get; set; } // varchar(255)
        public string DogPrefixSuffix { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the registration number of the dog (dog_no field)
        /// </summary>
        public string DogRegistrationNumber { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the breed id of the dog
        /// </summary>
        public int? BreedID { get; set; }
        /// <summary>
        /// Gets or sets the Breed name of the dog
        /// </summary>
        public string AnimalBreed { get; set; }

        /// <summary>
        /// Gets or sets the breed group id of the dog
        /// </summary>
        public int? GroupID { get; set; }

        /// <summary>
        /// Gets or sets the sex field for the dog (Male or Female)
        /// </summary>
        public string Gender { get; set; }
        /// <summary>
        /// Gets or sets the date of birth
        /// </summary>
        public string DateOfBirth { get; set; } // varchar(25)

        /// <summary>
        /// Parsed on every read with the current culture, so a day-month string can be read
        /// differently on another machine. A null DateOfBirth gives DateTime.MinValue, and text
        /// that does not parse throws a FormatException.
        /// </summary>
        public DateTime DateOfBirthDate
        {
            get
            {
                return Convert.ToDateTime(this.DateOfBirth);
            }
        }

        /// <summary>
        /// Gets or sets the colour of the dog
        /// </summary>
        public string Colour { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the SireNumber
        /// </summary>
        public string SireRegistration { get; set; }

        /// <summary>
        /// Gets or sets the SireName
        /// </summary>
        public string SireName { get; set; }

        /// <summary>
        /// Gets or sets the sire details
        /// </summary>
        public string SireSireRegistration { get; set; }

        /// <summary>
        /// Gets or sets the size name
        /// </summary>
        public string SireSireName { get; set; }

        /// <summary>
        /// Gets or sets the sire details
        /// </summary>
        public string SireDamRegistration { get; set; }

        /// <summary>
        /// Gets or sets the size name
        /// </summary>
        public string SireDamName { get; set; }

        /// <summary>
        /// Great-grandparent names on the sire side. Their registrations are further down.
        /// </summary>
        public string SireSireSireName { get; set; }

        public string SireSireDamName { get; set; }

        public string SireDamSireName { get; set; }

        public string SireDamDamName { get; set; }

        /// <summary>
        /// Gets or sets the dam number
        /// </summary>
        public string DamRegistration { get; set; }

        /// <summary>
        /// Gets or sets the dam name
        /// </summary>
        public string DamName { get; set; }

        /// <summary>
        /// Gets or sets the sire details
        /// </summary>
        public string DamSireRegistration { get; set; }

        /// <summary>
        /// Gets or sets the size name
        /// </summary>
        public string DamSireName { get; set; }

        /// <summary>
        /// Gets or sets the sire details
        /// </summary>
        public string DamDamRegistration { get; set; }

        /// <summary>
        /// Gets or sets the size name
        /// </summary>
        public string DamDamName { get; set; }

        /// <summary>
        /// Great-grandparent names on the dam side.
        /// </summary>
        public string DamSireSireName { get; set; }

        public string DamSireDamName { get; set; }

        public string DamDamSireName { get; set; }

        public string DamDamDamName { get; set; }

        /// <summary>
        /// Gets or sets the iid field for the dog (import or import born in australia, otherwise not imported)
        /// </summary>
        public bool IsImport { get; set; } // char(1)


        /// <summary>
        /// Gets or sets the country id
        /// </summary>
        public int? CountryID { get; set; }

        /// <summary>
        /// Gets or sets the country state id
        /// </summary>
        public int? CountryStateID { get; set; }

        /// <summary>
        /// Gets or sets the country name
        /// </summary>
        public string CountryName { get; set; }

        /// <summary>
        /// Set by the code that fills this model, not worked out from Gender.
        /// </summary>
        public bool IsNeuter { get; set; }

        /// <summary>
        /// Gets or sets the AddedBy
        /// </summary>
        public string AddedBy { get; set; }

        /// <summary>
        /// The primary owner. HasOwnerNumber checks OwnerRegistrationNumber before OwnerList.
        /// </summary>
        public string OwnerName { get; set; }

        public string OwnerRegistrationNumber { get; set; }

        public string BredBy { get; set; }

        public string MicrochipNumber { get; set; }
        /// <summary>
        /// Gets or sets the contry field, if imported then Born in the country
        /// </summary>
        public string AnimalCntyWhelpd { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the contry field, if imported then Imported into country
        /// </summary>
        public string AnimalCntyImport { get; set; } // varchar(255)


        /// <summary>
        /// When HasError is set, ErrorReason explains the failure and the dog details may be
        /// incomplete.
        /// </summary>
        public bool HasError { get; set; }
        public string ErrorReason { get; set; }

        /// <summary>
        /// Starts as an empty list, so callers can add to it without a null check.
        /// </summary>
        public List<int> EndorsementIDList { get; set; } = new List<int>();

        public string SireSireSireRegistration { get; set; }

        public string SireSireDamRegistration { get; set; }

        public string SireDamSireRegistration { get; set; }

        public string SireDamDamRegistration { get; set; }

        public string DamSireSireRegistration { get; set; }

        public string DamSireDamRegistration { get; set; }

        public string DamDamSireRegistration { get; set; }

        public string DamDamDamRegistration { get; set; }
        /// <summary>
        /// A match on the primary owner number returns true without looking at the list. The
        /// comparison is exact and case-sensitive, so two nulls count as a match. A null or empty
        /// OwnerList then gives false, and otherwise any owner whose MemberCode equals the number
        /// gives true.
        /// </summary>
        public bool HasOwnerNumber(string ownerNumberToCheck)
        {
            if (this.OwnerRegistrationNumber == ownerNumberToCheck)
            {
                return true;
            }

            if (this.OwnerList == null || !this.OwnerList.Any())
            {
                return false;
            }

            return this.OwnerList.Any(x => x.MemberCode == ownerNumberToCheck);
        }
    }
}
