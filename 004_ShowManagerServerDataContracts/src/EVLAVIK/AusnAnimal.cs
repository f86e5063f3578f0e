using System;

namespace ShowManager.Server.Data.Contracts.EVLAVIK
{
    using System.Collections.Generic;
    using ShowManager.Server.Data.Contracts.Registry;

    /// <summary>
    /// This class represents all the detail that NSW Dog Registry (Castor DB) can return about a dog.
    /// This class is a POCO so does not inherit from the entity class, this simplifies serialisation
    /// across web serices
    /// </summary>
    public class AusnAnimal
    {
        /// <summary>
        /// Each owner of the dog, in addition to the single owner fields further down.
        /// </summary>
        public List<RegistryOwnerModel> OwnerList { get; set; }


        /// <summary>
        /// Gets or sets the cas_dog.id filed of the dog
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// Gets or sets the registration number of the dog (dog_no field)
        /// </summary>
        public string AnimalNumber { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the full name of the dog (dog_callname field)
        /// </summary>
        public string AnimalName { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the title prefix of the dog (dog_prefix)
        /// </summary>
        public string AnimalTitlePre { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the title suffix  of the dog (dog_sufffix)
        /// </summary>
        public string AnimalTitleSuf { get; set; } // varchar(255)

        /// <summary>
        /// Registry name parts kept as returned, up to 255 characters each.
        /// </summary>
        public string AnimalPrefix { get; set; } // varchar(255)
        public string AnimalNameShort { get; set; } // varchar(255)
        public string AnimalPrefixSuffix { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the artificial insemination indicator for the dog
        /// </summary>
        public string AnimalAI { get; set; } // char(1)

        /// <summary>
        /// Gets or sets the iid field for the dog (import or import born in australia, otherwise not imported)
        /// </summary>
        public string AnimalIID { get; set; } // char(1)

        /// <summary>
        /// Gets or sets the Breed name of the dog
        /// </summary>
        public string AnimalBreed { get; set; } // char(1)

        /// <summary>
        /// Gets or sets the Register field for the dog (O for open, C for Corporate)
        /// </summary>
        public string AnimalRegister { get; set; } // char(1)

        /// <summary>
        /// Gets or sets the date of birth
        /// </summary>
        public string AnimalDateOfBirth { get; set; } // datetime

        /// <summary>
        /// Gets or sets the sex field for the dog (Male or Female)
        /// </summary>
        public string AnimalSex { get; set; } // varchar(255)

        /// <summary>
        /// First-generation parents, with registration numbers and names as the registry returns
        /// them.
        /// </summary>
        public string SireNumber { get; set; } // varchar(255)
        public string SireName { get; set; } // varchar(255)
        public string DamNumber { get; set; } // varchar(255)
        public string DamName { get; set; } // varchar(255)
        public string MemberCode { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the member name of the owner of the dog
        /// </summary>
        public string MemberName { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the member code of the breeder of this dog
        /// </summary>
        public string BreederMemberCode { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the member name of the breeder of the dog
        /// </summary>
        public string BreederMemberName { get; set; } // varchar(255)
        /// <summary>
        /// The trailing comments say char(1), so these hold registry codes and not full
        /// descriptions.
        /// </summary>
        public string AnimalHeight { get; set; } // char(1)
        public string AnimalCoatColour { get; set; } // char(1)

        /// <summary>
        /// Gets or sets the microchip number of the dog
        /// </summary>
        public string AnimalMicrochip { get; set; } // varchar(255)


        /// <summary>
        /// Gets or sets the current status of this dog,(ACTIVE or DECEASED or ?)
        /// </summary>
        public string MemStatus { get; set; } // char(1)

        /// <summary>
        /// Gets or sets the unique master customer code
        /// </summary>
        public float UMC { get; set; } // float

        /// <summary>
        /// Gets or sets the member number
        /// </summary>
        public string PersonNo { get; set; } // varchar(255)
        /// <summary>
        /// Owner contact details flattened onto the dog record.
        /// </summary>
        public string Title { get; set; } // varchar(255)
        public string FirstName { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the initials of the owner
        /// </summary>
        public string Initials { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the last name of the owner
        /// </summary>
        public string LastName { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the address of the owner
        /// </summary>
        public string Address1 { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the suburb of the owner
        /// </summary>
        public string Suburb { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the state of the owner
        /// </summary>
        public string State { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the post code of the owner
        /// </summary>
        public string PCode { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the owners country field
        /// </summary>
        public string Country { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the postal address of the owner
        /// </summary>
        public string PostAddr1 { get; set; } // varchar(255)

        /// <summary>
        ///  Gets or sets the postal suburb of the owner
        /// </summary>
        public string PostSuburb { get; set; } // varchar(255)

        ///<summary>
        /// Gets or sets the postal state of the owner
        ///</summary>
        public string PostState { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the postcode of the owners postal address
        ///</summary>
        public string PostPCode { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the country of the owners postal address
        /// </summary>
        public string PostCntry { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the owners home phone number
        /// </summary>
        public string HMPhone { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the owners work phone number
        /// </summary>
        public string WKPhone { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the owners mobile phone number
        /// </summary>
        public string Mobile { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the email address
        /// </summary>
        public string EMail { get; set; } // varchar(255)
        /// <summary>
        /// Registration and country fields kept as raw registry text.
        /// </summary>
        public string AnimalStateReg { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the contry field, if imported then Born in the country
        /// </summary>
        public string AnimalCntyWhelpd { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the contry field, if imported then Imported into country
        /// </summary>
        public string AnimalCntyImport { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the contry field, if imported then Country of sire
        /// </summary>
        public string SireCntyWhelpd { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the contry field, if imported then Country of import for sire
        /// </summary>
        public string SireCntyImport { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the contry field, if imported then Country of dam
        /// </summary>
        public string DamCntyWhelpd { get; set; } // varchar(255)

        /// <summary>
        /// Gets or sets the contry field, if imported then Country of import for dam
        /// </summary>
        public string DamCntyImport { get; set; } // varchar(255)

        #region Dual Entry properties

        /// <summary>
        /// Gets the genders string representation
        /// </summary>
        public string GenderString
        {
            get
            {
                // Any sex text that Gender does not map to male shows as "Female".
                if (Gender)
                {
                    return "Male";
                }

                return "Female";
            }
        }

        /// <summary>
        /// Gets the boolean Gender from the string gender
        /// </summary>
        public bool Gender
        {
            get
            {
                // The matching ignores case. "male", "m" and the neuter forms "neuter",
                // "neutered", "neutered-m" and "n" count as male. "neutered-f", the spay forms and
                // any unrecognised text give false. AnimalSex must be set before this is read,
                // because ToLower is called on it.
                switch (this.AnimalSex.ToLower())
                {
                    case "male":
                    case "m":
                    case "neuter":
                    case "neutered":
                    case "neutered-m":
                    case "n":
                        return true;
                    case "female":
                    case "f":
                    case "neutered-f":
                    case "spayed":
                    case "spay":
                    case "s":
                        return false;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not this dog is a neuter
        /// </summary>
        public bool IsNeuter
        {
            get
            {
                // True for every neutered or spayed form of either sex. For example, "Spayed"
                // gives IsNeuter true and Gender false, and "N" gives IsNeuter true and Gender
                // true.
                switch (this.AnimalSex.ToLower())
                {
                    case "neuter":
                    case "neutered":
                    case "neutered-m":
                    case "neutered-f":
                    case "n":
                    case "spayed":
                    case "spay":
                    case "s":
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the pedigree record was from cache (May be out of date if the record has 
        /// been updated since the dog was last in a show) or from the pedigree service (Live)
        /// </summary>
        public bool FromCache { get; set; }

        /// <summary>
        /// Gets or sets the third generation sire.
        /// </summary>
        public string SireSireRegistration { get; set; }

        /// <summary>
        /// Gets or sets the third generation sire name.
        /// </summary>
        public string SireSireName { get; set; }

        /// <summary>
        /// Gets or sets the third generation damy .
        /// </summary>
        public string SireDamRegistration { get; set; }

        /// <summary>
        /// Gets or sets the third generation dam name.
        /// </summary>
        public string SireDamName { get; set; }

        /// <summary>
        /// Gets or sets the third generation sire.
        /// </summary>
        public string DamSireRegistration { get; set; }

        /// <summary>
        /// Gets or sets the third generation sire name.
        /// </summary>
        public string DamSireName { get; set; }

        /// <summary>
        /// Gets or sets the third generation dam .
        /// </summary>
        public string DamDamRegistration { get; set; }

        /// <summary>
        /// Gets or sets the third generation dam name.
        /// </summary>
        public string DamDamName { get; set; }

        /// <summary>
        /// Fourth-generation names and registrations follow the same sire/dam path naming as the
        /// third-generation members above.
        /// </summary>
        public string SireSireSireName { get; set; }

        public string SireSireDamName { get; set; }

        public string SireDamSireName { get; set; }

        public string SireDamDamName { get; set; }

        public string DamSireSireName { get; set; }

        public string DamSireDamName { get; set; }

        public string DamDamSireName { get; set; }

        public string DamDamDamName { get; set; }


        public string SireSireSireRegistration { get; set; }

        public string SireSireDamRegistration { get; set; }

        public string SireDamSireRegistration { get; set; }

        public string SireDamDamRegistration { get; set; }

        public string DamSireSireRegistration { get; set; }

        public string DamSireDamRegistration { get; set; }

        public string DamDamSireRegistration { get; set; }

        public string DamDamDamRegistration { get; set; }

        /// <summary>
        /// Gets or sets the Error status
        /// </summary>
        public bool HasError { get; set; }


        /// <summary>
        /// Gets or sets the Error Reason
        /// </summary>
        public string ErrorReason { get; set; }

        #endregion

    }
}
