/*
 * One catalogue line for an exhibit: entry and class keys, sort orders, the dog's registration,
 * parentage, breed, owner and handler details, judge IDs, media links, eligibility flags and class
 * options.
 */
using System;
using System.Collections.Generic;

namespace ShowManager.Blazor.Contracts
{
    public class CatalogueEntry
    {
        public int? Id { get; set; }
        public int UserID { get; set; }
        public int EventID { get; set; }
        public int EventEntryID { get; set; }
        public int BreedSectionID {get;set;}
        public int ClassID { get; set; }

        /// <summary>
        /// Backing value for ClassIDForRunOff; 0 means not set.
        /// </summary>
        private int _classIDForRunOff;
        /// <summary>
        /// Falls back to ClassID while no nonzero override is stored. With ClassID 5 and nothing
        /// set it returns 5; after setting 7 it returns 7; setting 0 again brings back 5.
        /// </summary>
        public int ClassIDForRunOff {
            get
            {
                if (_classIDForRunOff != 0)
                {
                    return _classIDForRunOff;
                }
                return ClassID;
            }
            set 
            {
                _classIDForRunOff = value;
            }
        }
      
        public int ClassTypeID { get; set; }
        public int CatalogueSequenceOrder { get; set; }
        public int DefaultGroupSequenceOrder { get; set; }
        public int DefaultBreedSequenceOrder { get; set; }
        public int ExhibitNumber { get; set; }
        public bool IsEntered { get; set; }
        public int DogID { get; set; }
        public int AnimalKey { get; set; }
        public int? UserAnimalID { get; set; }
        public string DogRegistrationNumber { get; set; }
        public string DogRegisteredName { get; set; }
        public bool Gender { get; set; }
        public string DogGenderName { get; set; }
        public DateTime DateOfBirth { get; set; }
        public string AgeString { get; set; }
        public string Breeder { get; set; }
        public string SireName { get; set; }
        public string SireRegistrationNumber { get; set; }
        public string DamName { get; set; }
        public string DamRegistrationNumber { get; set; }
        public int BreedID { get; set; }
        public int GroupNumber { get; set; }
        public int GroupID { get; set; }
        public int OwnerID { get; set; }
        public string OwnerRegistrationNumber { get; set; }
        public string OwnerRegisteredName { get; set; }
        public string HandlerName { get; set; }
        public string OwnerNameForCatalogue { get; set; }
        public int JudgeID { get; set; }

        public int EventJudgeID { get; set; }
        /// <summary>
        /// Has no initializer, so ImageList stays null until it is assigned.
        /// </summary>
        public List<ImageFile> ImageList { get; set; }
        public string VideoURL { get; set; }
        public string ProfileURL { get; set; }
        public string SourceCode { get; set; }
        public bool EligibleForCacib { get; set; }
        public bool EligibleForQualification { get; set; }

        /// <summary>
        /// Starts as an empty list, so callers can add options without a null check. It can still
        /// be replaced, including with null.
        /// </summary>
        public List<ClassOption> ClassOptions { get; set; } = new List<ClassOption>();

    }
}
