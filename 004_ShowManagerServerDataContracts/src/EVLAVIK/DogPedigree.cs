using System;

namespace ShowManager.Server.Data.Contracts.EVLAVIK
{
    /// <summary>
    /// One ancestor in a DogPedigree, holding only the details shown on a pedigree.
    /// </summary>
    public class DogParent
    {
        public string RegisteredName { get; set; }
        public string RegistrationNumber { get; set; }
        public string Colour { get; set; }
        public string BreedName { get; set; }
    }

    /// <summary>
    /// Holds the pedigree as raw bytes alongside its text contents.
    /// </summary>
    public class DogPedigreeFile
    {
        public byte[] PedigreeFile { get; set; }
        public string Contents { get; set; }
    }

    /// <summary>
    /// Pedigree of one dog with parents, grandparents and great-grandparents. The property name
    /// gives the path, so SireDamSire is the sire's dam's sire.
    /// </summary>
    public class DogPedigree
    {
        /// <summary>
        /// Gets or sets the registered name of this dog
        /// This is the full formal registered name of the dog
        /// </summary>
        public string DogName { get; set; }


        /// <summary>
        /// Gets or sets the registration number of this dog
        /// </summary>
        public string DogRegistrationNumber { get; set; }

        /// <summary>
        /// Gets or sets the breed name
        /// </summary>
        public string BreedName { get; set; }

        /// <summary>
        /// Gets or sets the country of origin.
        /// </summary>
        public string CountryOfOrigin { get; set; }

        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        public string Gender { get; set; }

        /// <summary>
        /// Gets or sets the date of birth.
        /// </summary>
        public DateTime DateOfBirth { get; set; }

        /// <summary>
        /// Gets or sets the colour.
        /// </summary>
        public string Colour { get; set; }

        /// <summary>
        /// Gets or sets the Sire details
        /// </summary>
        public DogParent Sire { get; set; }

        /// <summary>
        /// Gets or sets the Dam details
        /// </summary>
        public DogParent Dam { get; set; }

        /// <summary>
        /// Gets or sets the Sire details
        /// </summary>
        public DogParent SireSire { get; set; }

        /// <summary>
        /// Gets or sets the Dam details
        /// </summary>
        public DogParent SireDam { get; set; }

        /// <summary>
        /// Gets or sets the Sire details
        /// </summary>
        public DogParent DamSire { get; set; }

        /// <summary>
        /// Gets or sets the Dam details
        /// </summary>
        public DogParent DamDam { get; set; }

        /// <summary>
        /// Gets or sets the Sire details
        /// </summary>
        public DogParent SireSireSire { get; set; }

        /// <summary>
        /// Gets or sets the Dam details
        /// </summary>
        public DogParent SireSireDam { get; set; }

        /// <summary>
        /// Gets or sets the Sire details
        /// </summary>
        public DogParent SireDamSire { get; set; }

        /// <summary>
        /// Gets or sets the Dam details
        /// </summary>
        public DogParent SireDamDam { get; set; }

        /// <summary>
        /// Gets or sets the Sire details
        /// </summary>
        public DogParent DamSireSire { get; set; }

        /// <summary>
        /// Gets or sets the Dam details
        /// </summary>
        public DogParent DamSireDam { get; set; }

        /// <summary>
        /// Gets or sets the Sire details
        /// </summary>
        public DogParent DamDamSire { get; set; }

        /// <summary>
        /// Gets or sets the Dam details
        /// </summary>
        public DogParent DamDamDam { get; set; }

        /// <summary>
        /// Gets or sets the date the dog was registered
        /// </summary>
        public DateTime DateRegistered { get; set; }
        
        /// <summary>
        /// Gets or sets the breed id of the dog
        /// </summary>
        public int ShowManagerBreedID { get; set; }

        /// <summary>
        /// When a lookup fails, HasError is set and ErrorReason explains why, and the other members
        /// may be left unset.
        /// </summary>
        public bool HasError { get; set; }
        public string ErrorReason { get; set; }
    }
}
