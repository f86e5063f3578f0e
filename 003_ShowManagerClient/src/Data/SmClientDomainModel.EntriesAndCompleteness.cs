/*
 * Answers whether each stage of judging at a show is finished and lists what is still outstanding.
 * The GetEntryExport methods filter the normal class entries of EventExportData by group, breed,
 * section and sex. The Is…Complete checks build on those filters, and IsBreedComplete runs each
 * section of a breed through the sex challenge, best of breed and run-off checks in turn. The
 * error methods rerun the same checks and turn each failure into a one-line message named by
 * section. Most checks treat an entry as still in play while its EntryResultStatusID is 0 and as
 * settled once the status is positive.
 */
using AutoMapper;

using ShowManager.Blazor;
using ShowManager.Blazor.Contracts;
using ShowManager.Catalogue.Data.Contracts;

using System;
using System.Collections.Generic;
using System.Linq;
using ShowManager.Client.Constants;
using Dal = ShowManager.Client.Data.DAL;

namespace ShowManager.Client.Data
{
    public partial class SmClientDomainModel : LocalDomainModelBase, ILocalDomainModel, IDisposable
    {
        #region Normal Catalogue Download

        public List<EntryExport> GetEntryExportForGroup(int groupID)
        {
            return EventExportData.GetNormalClassEntryList().Where(x => x.Dog.Breed.GroupID == groupID).ToList();
        }

        public List<EntryExport> GetEntryExportForGroupSection(int groupID, int sectionID)
        {
            return EventExportData.GetNormalClassEntryList().Where(x => x.Dog.Breed.GroupID == groupID && x.Class.BreedSectionID == sectionID).ToList();
        }

        /// <summary>
        /// When forceReload is true, _eventExport is cleared before EventExportData is read, so the
        /// filter runs on whatever EventExportData yields after that reset.
        /// </summary>
        public List<EntryExport> GetEntryExportForBreed(int breedID, bool forceReload = false)
        {
            if (forceReload)
            {
                _eventExport = null;
            }
            return EventExportData.GetNormalClassEntryList().Where(x => x.Dog.Breed.BreedID == breedID).ToList();
        }

        public EntryExport GetEntryExportForEntry(int eventEntryID)
        {
            // Null when no normal class entry has that ID; the first match wins if several do.
            return EventExportData.GetNormalClassEntryList().Where(x => x.EventEntryID == eventEntryID).FirstOrDefault();
        }

        public List<EntryExport> GetEntryExportForBreedSection(int breedID, int sectionID)
        {
            return EventExportData.GetNormalClassEntryList().Where(x => x.Dog.Breed.BreedID == breedID && x.Class.BreedSectionID == sectionID).ToList();
        }

        public List<EntryExport> GetEntryExportForBreedSectionGender(int breedID, int sectionID, bool gender)
        {
            // The gender flag is matched directly against Dog.Gender; ProcessBreedErrors labels
            // true as Dog and false as Bitch.
            return EventExportData.GetNormalClassEntryList().Where(x => x.Dog.Breed.BreedID == breedID && x.Class.BreedSectionID == sectionID && x.Dog.Gender == gender).ToList();
        }

        public bool IsSpecialClassComplete(int classID)
        {
            // Special class entries come from their own list, separate from the normal class
            // entries used everywhere else here.
            var entries = EventExportData.GetSpecialClassEntryList().Where(x => x.Class.ClassID == classID).ToList();
            // Exactly one first place settles the class; otherwise every entry needs a result
            // status. A class with no entries counts as complete (0 == 0), and two first places
            // fall through to the status check.
            if (entries.Count(x => x.SpecialClassPlaceNumber == 1) == 1)
                return true;

            return entries.Count == entries.Count(x => x.EntryResultStatusID > 0);
        }

        public bool IsShowComplete()
        {
            // Section IDs come from the gender sections of every breed, grouped so each ID is
            // checked once; with no breeds the show counts as complete.
            var allSections = EventExportData.BreedList.SelectMany(x => x.BreedGenderSections).ToList();
            var sectionIDs = allSections.GroupBy(x => x.BreedSectionID).ToList();
            bool isComplete = true;
            sectionIDs.ForEach(section =>
            {
                if (!IsShowSectionComplete(section.Key)) isComplete = false;
            });
            return isComplete;
        }

        public bool IsShowSectionComplete(int sectionID)
        {
            // A section with no entries, or with two entries placed first in show, is incomplete.
            return EventExportData.GetNormalClassEntryList().Where(x => x.Class.BreedSectionID == sectionID).ToList().Count(x => x.ShowPlaceNumber == 1) == 1;
        }

        public bool IsGroupComplete(int groupID)
        {
            var groupSections = GetEntryExportForGroup(groupID).GroupBy(x => x.Class.BreedSectionID).ToList();
            bool isComplete = true;
            groupSections.ForEach(groupSection =>
            {
                // A section whose challenge entries all have a result status, or that has none,
                // needs no group winner and is skipped; the return only leaves this lambda, so the
                // loop goes on to the next section.
                if (groupSection.Where(r => r.EntryResultStatusID == 0 && r.Class.IncludeInChallenge).ToList().Count == 0)
                {
                    return;
                }
                // Here at least one first place is enough, while IsGroupSectionComplete needs
                // exactly one.
                if (groupSection.Count(x => x.GroupPlaceNumber == 1) == 0)
                {
                    isComplete = false;
                    return;
                }
            });
            return isComplete;
        }

        public bool IsGroupSectionComplete(int groupID, int sectionID)
        {
            var challengeClasses = GetEntryExportForGroupSection(groupID, sectionID);
            if (challengeClasses.Where(r => r.EntryResultStatusID == 0 && r.Class.IncludeInChallenge).ToList().Count == 0) return true;
            return challengeClasses.Count(x => x.GroupPlaceNumber == 1) == 1;
        }

        public bool IsBreedComplete(int breedID)
        {
            // Gender sections are grouped by section ID so that both sexes of a section are
            // checked before its best of breed and run-off; the first failing check ends the walk,
            // and a breed with no gender sections counts as complete.
            foreach (var section in GetBreedSectionsForBreed(breedID).GroupBy(x => x.BreedSectionID).ToList())
            {
                foreach (var gender in section.ToList())
                {
                    if (!IsBreedSectionGenderComplete(breedID, section.Key, gender.Gender)) return false;
                }

                if (!IsBOBSectionComplete(breedID, section.Key)) return false;
                if (!IsBOBSectionRunOffComplete(breedID, section.Key)) return false;
            }
            return true;
        }

        public bool IsBOBSectionComplete(int breedID, int breedSectionID)
        {
            var classes = GetEntryExportForBreedSection(breedID, breedSectionID);
            // These are entries, not classes: those still without a result status that take part
            // in the challenge.
            var challengeClasses = classes.Where(r => r.EntryResultStatusID == 0 && r.Class.IncludeInChallenge).ToList();

            if (challengeClasses.Count(x => x.BreedPlaceNumber == 1) == 1)
                return true;

            // With no challenge entries left, each class, grouped by ShowManagerClassID, must have
            // a first place or a result status on every entry.
            if (challengeClasses.Count == 0)
            {
                foreach (var groupedClass in classes.GroupBy(x => x.ShowManagerClassID))
                {
                    var isComplete = groupedClass.Count(r => r.ClassPlaceNumber == 1) > 0;
                    if (!isComplete) isComplete = groupedClass.Count() == groupedClass.Count(x => x.EntryResultStatusID > 0);
                    if (!isComplete) return false;
                }

                return true;
            }

            var bestDogInSection = GetBreedSectionForBreed(breedID, breedSectionID, true);
            var bestBitchInSection = GetBreedSectionForBreed(breedID, breedSectionID, false);

            // Both sex winners carry a result status, so best of breed is settled without looking
            // at the entries.
            if (bestDogInSection.WinnerEntryResultStatusID > 0 && bestBitchInSection.WinnerEntryResultStatusID > 0) return true;

            var classesWithDogs = classes.Where(r => r.Dog.Gender && r.EntryResultStatusID == 0 && r.Class.IncludeInChallenge).ToList();
            var classesWithBitches = classes.Where(r => !r.Dog.Gender && r.EntryResultStatusID == 0 && r.Class.IncludeInChallenge).ToList();

            bool isCompleted = true;

            // Otherwise only a sex that still has challenge entries needs a winner status. For
            // example, dogs entered and no bitches, dog winner status 2: the test above fails on
            // the empty bitch section, yet this returns true.
            if (classesWithDogs.Count > 0)
            {
                if (bestDogInSection.WinnerEntryResultStatusID == 0)
                {
                    isCompleted = false;
                }
            }

            if (classesWithBitches.Count > 0)
            {
                if (bestBitchInSection.WinnerEntryResultStatusID == 0)
                {
                    isCompleted = false;
                }
            }

            return isCompleted;
        }

        public bool IsBreedSectionGenderComplete(int breedID, int breedSectionID, bool gender)
        {
            var classes = GetEntryExportForBreedSectionGender(breedID, breedSectionID, gender);
            var challengeClasses = classes.Where(r => r.EntryResultStatusID == 0 && r.Class.IncludeInChallenge).ToList();

            // Exactly one first place among the challenge entries of this sex settles the
            // challenge.
            if (challengeClasses.Where(x => x.GenderPlaceNumber == 1).ToList().Count == 1)
                return true;

            // No challenge entries left: the same per-class check as in IsBOBSectionComplete
            // decides.
            if (challengeClasses.Count == 0)
            {
                foreach (var groupedClass in classes.GroupBy(x => x.ShowManagerClassID))
                {
                    var isComplete = groupedClass.Count(r => r.ClassPlaceNumber == 1) > 0;
                    if (!isComplete) isComplete = groupedClass.Count() == groupedClass.Count(x => x.EntryResultStatusID > 0);
                    if (!isComplete) return false;
                }
                return true;
            }

            // A sex with no gender section yet gets an empty one here, so the result is false.
            if (GetBreedSectionForBreed(breedID, breedSectionID, gender).WinnerEntryResultStatusID > 0)
                return true;

            return false;
        }

        public bool IsBOBSectionRunOffComplete(int breedID, int breedSectionID)
        {
            // Only entries still without a result status are checked for the run-off.
            var allClasses = GetEntryExportForBreedSection(breedID, breedSectionID).Where(r => r.EntryResultStatusID == 0).ToList();

            // In an Alternative specials show, entries whose class is excluded from specials take
            // no part in the run-off.
            if (EventExportData.Show.GeneralSpecialsType == "Alternative")
            {
                allClasses = allClasses.Where(x => x.Class.ExcludeFromSpecials == false).ToList();
            }

            foreach (var groupedClass in allClasses.GroupBy(x => x.ClassForRunOff.ClassID))
            {
                // Each remaining run-off class needs at least one entry marked ClassInBreed; a
                // section with no remaining classes counts as complete.
                if (groupedClass.Where(x => x.ClassInBreed).ToList().Count == 0) return false;
            }
            return true;
        }

        /// <summary>
        /// The gender sections of a breed.
        /// </summary>
        public List<BreedGenderSection> GetBreedSectionsForBreed(int breedID)
        {
            return EventExportData.BreedList.Where(x => x.BreedID == breedID).SelectMany(x => x.BreedGenderSections).ToList();
        }

        /// <summary>
        /// The gender section of a breed section and sex; a sex with no section yet gets an empty
        /// one, which has no winner.
        /// </summary>
        public BreedGenderSection GetBreedSectionForBreed(int breedID, int breedSectionID, bool gender)
        {
            return GetBreedSectionsForBreed(breedID).FirstOrDefault(x => x.BreedSectionID == breedSectionID && x.Gender == gender)
                ?? new BreedGenderSection { BreedID = breedID, BreedSectionID = breedSectionID, Gender = gender };
        }

        /// <summary>
        /// What is still to be judged for best in show, one line per section.
        /// </summary>
        public List<string> GetShowErrors()
        {
            // Section IDs are collected across all breeds and made distinct, giving at most one
            // message per section.
            return EventExportData.BreedList.SelectMany(x => x.BreedGenderSections).Select(x => x.BreedSectionID).Distinct()
                .Where(sectionID => !IsShowSectionComplete(sectionID))
                .Select(sectionID => $"Best in Show ({GetSectionName(sectionID)}) not awarded.").ToList();
        }

        /// <summary>
        /// What is still to be judged for best in group, one line per section of the group.
        /// </summary>
        public List<string> GetGroupErrors(int groupID)
        {
            // Sections are taken from the group's entries, so a section with no entries in the
            // group yields no message.
            return GetEntryExportForGroup(groupID).Select(x => x.Class.BreedSectionID).Distinct()
                .Where(sectionID => !IsGroupSectionComplete(groupID, sectionID))
                .Select(sectionID => $"Best in Group ({GetSectionName(sectionID)}) not awarded.").ToList();
        }

        /// <summary>
        /// What is still to be judged in a breed: the classes whose stored results have no first
        /// place (unless every entry has a result status), then per section the challenge of each
        /// sex entered, best of breed and the class run-off.
        /// </summary>
        public List<string> ProcessBreedErrors(int breedID, List<IGrouping<int, EntryExport>> sections, List<Dal.BreedGenderSectionResult> breedGenderResults, List<Dal.CatalogueEntryResult> results)
        {
            var errors = new List<string>();
            foreach (var section in sections)
            {
                var sectionName = GetSectionName(section.Key);
                foreach (var entryClass in section.GroupBy(x => x.Class.ClassID))
                {
                    // The class counts as judged when a stored result has first place, or when at
                    // least as many stored results have a status as the class has entries; four
                    // entries with three statuses and no winner gives a message.
                    var classResults = results.Where(x => x.BreedSectionID == section.Key && x.ClassID == entryClass.Key).ToList();
                    if (!classResults.Any(x => x.ClassPlaceNumber == 1) && classResults.Count(x => x.EntryResultStatusID > 0) < entryClass.Count())
                        errors.Add($"Class {entryClass.First().Class.ClassName} ({sectionName}) not judged.");
                }

                // Only sexes with entries in the section are checked; a stored winner status
                // settles the challenge before the check against EventExportData is run.
                foreach (var gender in section.Select(x => x.Dog.Gender).Distinct())
                {
                    var sectionResult = breedGenderResults.FirstOrDefault(x => x.BreedSectionID == section.Key && x.Gender == gender);
                    if ((sectionResult == null || sectionResult.WinnerEntryResultStatusID == 0) && !IsBreedSectionGenderComplete(breedID, section.Key, gender))
                        errors.Add($"Challenge {(gender ? "Dog" : "Bitch")} ({sectionName}) not awarded.");
                }

                // Best of breed and run-off are checked against EventExportData, not against the
                // result lists passed in.
                if (!IsBOBSectionComplete(breedID, section.Key))
                    errors.Add($"Best of Breed ({sectionName}) not awarded.");
                if (!IsBOBSectionRunOffComplete(breedID, section.Key))
                    errors.Add($"Class run-off ({sectionName}) not complete.");
            }
            return errors;
        }

        public List<string> GetSpecialClassErrors(int classID)
        {
            var errors = new List<string>();
            // At most one message, since IsSpecialClassComplete gives a single yes or no for the
            // class.
            if (!IsSpecialClassComplete(classID))
                errors.Add("Special class not judged.");
            return errors;
        }

        private static string GetSectionName(int sectionID)
        {
            // Any section ID other than BreedSections.Neuter is named Normal.
            return sectionID == BreedSections.Neuter ? "Neuter" : "Normal";
        }

        #endregion

    }
}
