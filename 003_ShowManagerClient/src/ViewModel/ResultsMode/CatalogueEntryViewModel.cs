/*
 * Carries one catalogue entry's identifying and display data: class, breed, dog, exhibit number
 * and eligibility flags. It forms a two-way link with CatalogueEntryResultViewModel, whose
 * Exclude, Qualification and QualificationEnabled read this object's EntryResultStatusList, Gender
 * and EligibleForQualification. The Display properties build labels from fields on each read, and
 * Dispose only drops this object's link to the result model.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using ShowManager.Catalogue.Data.Contracts;
using System;
using System.Collections.Generic;

namespace ShowManager.Client.ViewModel.ResultsMode
{
    public class CatalogueEntryViewModel : IDisposable
    {
        /// <summary>
        /// The result model's Exclude setter searches this list for the Excluded and None entries,
        /// so it must be filled before Exclude is assigned.
        /// </summary>
        public List<EntryResultStatus> EntryResultStatusList { get; set; }

        public int EventID { get; set; }
        public int EventEntryID { get; set; }
        public int BreedSectionID { get; set; }
        public int GroupID { get; set; }
        public int ClassID { get; set; }
        public int ClassIDForRunOff { get; set; }
        public string ClassName { get; set; }
        public string ClassShortName { get; set; }
        public string ClassShortNameForRunOff { get; set; }
        public string ClassSpecialsName { get; set; }
        public int ClassSequenceOrder { get; set; }
        public int CatalogueSequenceOrder { get; set; }
        public bool EligibleForChallenge { get; set; }
        public bool EligibleForCacib { get; set; }
        public bool EligibleForQualification { get; set; }

        public int ExhibitNumber { get; set; }
        public bool IsEntered { get; set; }
        public bool ExcludeFromSpecials { get; set; }

        public string DogRegistrationNumber { get; set; }
        public string DogRegisteredName { get; set; }
        public bool Gender { get; set; }
        public string DogGenderName { get; set; }
        public DateTime DateOfBirth { get; set; }
        public string AgeString { get; set; }
        public int BreedID { get; set; }
        public string BreedName { get; set; }
        public int GroupNumber { get; set; }
        public int JudgeID { get; set; }

        /// <summary>
        /// Each label is formatted on every read with single spaces between parts. For example,
        /// exhibit 12 in class "Open" gives "12 Open", and the gender and breed variants insert
        /// DogGenderName or BreedName in the middle.
        /// </summary>
        public string DisplayForChallenge { get { return String.Format("{0} {1}", this.ExhibitNumber, this.ClassShortName); } }
        public string DisplayNumberGenderClass { get { return String.Format("{0} {1} {2}", this.ExhibitNumber, this.DogGenderName, this.ClassShortName); } }
        public string DisplayNumberBreedClass { get { return String.Format("{0} {1} {2}", this.ExhibitNumber, this.BreedName, this.ClassShortName); } }
        public string DisplayNumberGender { get { return String.Format("{0} {1}", this.ExhibitNumber, this.DogGenderName); } }

        public CatalogueEntryResultViewModel CatalogueEntryResultViewModel { get; set; }

        /// <summary>
        /// Clears only this side of the link; the result model keeps its CatalogueEntryViewModel
        /// reference.
        /// </summary>
        public void Dispose()
        {
            CatalogueEntryResultViewModel = null;
        }
    }
}
