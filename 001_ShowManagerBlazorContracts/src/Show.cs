/*
 * Gathers one event's details and settings, its reference lists such as breeds, classes, judges
 * and catalogue entries, and result lists for catalogue entries, breed gender sections, rally,
 * obedience and tricks. The constructor seeds a fixed table of five class result statuses; entry
 * result statuses start empty, and most other lists stay null until assigned. The helper methods
 * only filter these lists into new lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace ShowManager.Blazor.Contracts
{
    public class Show
    {
        public Version Version { get; set; } = new Version(1, 0, 0, 1);

        /// <summary>
        /// Starts empty, unlike most lists here; both entry status getters read it, so they return
        /// empty lists rather than failing when nothing is loaded.
        /// </summary>
        public List<EntryResultStatus> EntryResultStatusList { get; set; } = new List<EntryResultStatus>();

        /// <summary>
        /// Left out by serializers that honor IgnoreDataMember; its contents come from the
        /// constructor, which replaces the list created by this initializer.
        /// </summary>
        [IgnoreDataMember]
        public List<ClassResultStatus> ClassResultStatusList { get; set; } = new List<ClassResultStatus>();

        public int MaxPlacings { get; set; } = 5;

        /// <summary>
        /// Seeds statuses with IDs 0 to 4 in order; AwardWidthdrawn is true for exactly two of
        /// them, ID 2 and ID 3.
        /// </summary>
        public Show()
        {
            ClassResultStatusList = new List<ClassResultStatus>();
            ClassResultStatusList.Add(new ClassResultStatus { ClassResultStatusID = 0, Name = "Entered", AwardWidthdrawn = false });
            ClassResultStatusList.Add(new ClassResultStatus { ClassResultStatusID = 1, Name = "Absent", AwardWidthdrawn = false });
            ClassResultStatusList.Add(new ClassResultStatus { ClassResultStatusID = 2, Name = "Award Withdrawn", AwardWidthdrawn = true });
            ClassResultStatusList.Add(new ClassResultStatus { ClassResultStatusID = 3, Name = "Disqualified", AwardWidthdrawn = true });
            ClassResultStatusList.Add(new ClassResultStatus { ClassResultStatusID = 4, Name = "Not Eligible", AwardWidthdrawn = false });
        }

        public string CultureCode { get; set; }
        public int EventID { get; set; }
        public string EventPIN { get; set; }
        public string EventName { get; set; }
        public string ClubName { get; set; }
        public string EmailDisplayName { get; set; }
        public DateTime EventDate { get; set; }
        public DateTime? EventEndDate { get; set; }
        public string ShowStateCode { get; set; }
        public string ShowStateName { get; set; }
        public bool IsHidden { get; set; }

        public string ShowTypeName { get; set; }

        public int EventTypeID { get; set; }
        public int EventTypeGroupID { get; set; }

        public string GeneralSpecialsType { get; set; }

        public bool IsLocation { get; set; }

        public int JudgeID { get; set; }
        public bool A20Show { get; set; }
        public bool FCIShow { get; set; }
        public bool FCICombinedShow { get; set; }
        public string SecretaryName { get; set; }

        public bool ResultsLocked { get; set; }

        public bool ForceStartJudgeOptions { get; set; }

        public bool MergeBreedSections { get; set; }

        public bool IgnoreBestGender { get; set; }

        public int AlternateGeneralSpecialsShowPlacings { get; set; }

        public int AlternateGeneralSpecialsNeuterShowPlacings { get; set; }

        public string AlternateGeneralSpecialsPuppyType { get; set; }

        /// <summary>
        /// These lists have no initializer and stay null until assigned.
        /// </summary>
        public List<BreedGroup> GroupList { get; set; }
        public List<Breed> BreedList { get; set; }
        public List<Class> ClassList { get; set; }
        public List<ClassExercise> ClassExerciseList { get; set; }
        public List<ClassOption> ClassOptionList { get; set; }

        public List<CatalogueEntry> CatalogueEntryList { get; set; }
        /// <summary>
        /// Keeps entries whose ClassTypeID is 1; with entries of types 1, 1 and 3 it returns the
        /// first two. Throws if CatalogueEntryList is still null.
        /// </summary>
        public List<CatalogueEntry> GetNormalCatalogueEntryList()
        {
            return CatalogueEntryList.Where(x => x.ClassTypeID == 1).ToList();
        }

        /// <summary>
        /// Complement of the normal list: every entry whose ClassTypeID is not 1, so each entry
        /// lands in exactly one of the two results.
        /// </summary>
        public List<CatalogueEntry> GetSpecialCatalogueEntryList()
        {
            return CatalogueEntryList.Where(x => x.ClassTypeID != 1).ToList();
        }

        public List<Judge> JudgeList { get; set; }
        public List<EventJudge> EventJudgeList { get; set; }
        public List<Banner> BannerList { get; set; }

        /// <summary>
        /// Drops statuses whose SequenceOrder is 99; the gender list keeps them.
        /// </summary>
        public List<EntryResultStatus> GetEntryResultStatusListForClass()
        {
            return EntryResultStatusList.Where(x => x.SequenceOrder != 99).ToList();
        }

        /// <summary>
        /// Returns a new list holding all statuses, so adding or removing items in it leaves
        /// EntryResultStatusList unchanged.
        /// </summary>
        public List<EntryResultStatus> GetEntryResultStatusListForGender()
        {
            return EntryResultStatusList.ToList();
        }


        /// <summary>
        /// Result lists are also null until assigned; obedience and tricks keep exercise-level rows
        /// apart from class-level ones.
        /// </summary>
        public List<CatalogueEntryResult> CatalogueEntryResultList { get; set; }

        public List<BreedGenderSectionResult> BreedGenderSectionResultList { get; set; }

        public List<Rally.RallyResult> RallyResultList { get; set; }

        public List<Obedience.ObedienceResult> ObedienceResultList { get; set; }

        public List<Obedience.ObedienceExerciseResult> ObedienceExerciseResultList { get; set; }

        public List<Tricks.TricksResult> TricksResultList { get; set; }

        public List<Tricks.TricksExerciseResult> TricksExerciseResultList { get; set; }

        public List<EventParticipant> EventParticipantList { get; set; }
        public List<EventParticipantRegistration> EventParticipantRegistrationList { get; set; }

        public int LocationID { get; set; }

        public DateTime? AttendeeModifiedDateTime { get; set; }
        public DateTime? RegistrationModifiedDateTime { get; set; }

        public bool IsCataloguePublished { get; set; }

        public string MarkedCatalogueURL { get; set; }
        public string DisplayCatalogueURL { get; set; }

        public bool DSPlaceNonQualifying { get; set; }

        public bool ShowGradings { get; set; }
        public List<string> GradingsList { get; set; }
    }
}
