/*
 * Loads the shared test event into an event file and the LiteDB results store, then drives
 * SmClientDomainModel's results jobs: the breed group list with its outstanding errors,
 * SaveResults, points calculation and section completeness. LoadEvent writes the export, fills
 * breed sections and copies the export's results into LiteDB. Row then reads one stored result,
 * and Save changes stored rows and saves them back. Row expects exactly one stored row per entry,
 * so results must be loaded before any Row or Save call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Data;
using ShowManager.Common;
using Xunit;
using Dal = ShowManager.Client.Data.DAL;

namespace ShowManager.Tests.Results
{
    /// <summary>
    /// The results screen's jobs beneath its view models: the list of what is still to be judged,
    /// saving results, points and completeness (Pug: dogs 1, 2 puppy, 3 open, bitches 4, 5 open,
    /// neuter dog 8; Papillon: dog 6).
    /// </summary>
    public class ResultsTests
    {
        [Fact]
        public void BreedGroupListShowsWhatIsStillToBeJudged()
        {
            // Groups come in display order: special classes, the breed group, then general
            // specials.
            var groups = LoadEvent(801).GetBreedGroupList();

            Assert.Equal(new[] { "Special Classes", "Toys", "General Specials" }, groups.Select(x => x.GroupName));
            var brace = Assert.Single(groups[0].BreedList);
            Assert.Equal((-200, 200), (brace.BreedID, brace.SpecialClassID));
            Assert.Equal(new[] { "Special class not judged." }, brace.BreedErrors);
            Assert.Equal(new[] { "Pug", "Papillon", "Toys Specials" }, groups[1].BreedList.Select(x => x.BreedName));
            // Papillon's errors are listed in this exact order: class, challenge, best of breed,
            // then run-off.
            Assert.Equal(new[] { "Class Open (Normal) not judged.", "Challenge Dog (Normal) not awarded.", "Best of Breed (Normal) not awarded.", "Class run-off (Normal) not complete." },
                groups[1].BreedList[1].BreedErrors);
            Assert.Contains("Challenge Dog (Neuter) not awarded.", groups[1].BreedList[0].BreedErrors);
            var specials = groups[1].BreedList[2];
            // The group's specials row carries the best-in-group errors for both normal and
            // neuter.
            Assert.True(specials.IsGroupSpecials);
            Assert.Equal(new[] { "Best in Group (Normal) not awarded.", "Best in Group (Neuter) not awarded." }, specials.BreedErrors);
            Assert.All(groups, x => Assert.False(x.IsComplete));
        }

        [Fact]
        public void SavedResultsAreStoredInTheDatabaseAndTheEventFile()
        {
            var model = LoadEvent(802);
            var before = Row(model, 6);
            // A copy of the stored row as the screen might send it, with Id 0 and a different
            // gender and class type.
            var screen = before.Clone();
            screen.Id = 0;
            screen.Gender = false;
            screen.ClassTypeID = 0;
            screen.ClassPlaceNumber = screen.GenderPlaceNumber = screen.BreedPlaceNumber = 1;
            screen.ClassInBreed = true;
            var bitches = new Dal.BreedGenderSectionResult { EventID = 802, BreedID = 10, BreedSectionID = 1, Gender = false, WinnerEntryResultStatusID = 1 };

            // The last argument is false, so no points are calculated.
            model.SaveResults(new List<Dal.CatalogueEntryResult> { screen }, new List<Dal.BreedGenderSectionResult> { bitches }, false);

            var stored = Row(model, 6);
            // The stored row keeps its own Id, Gender and ClassTypeID while taking the new breed
            // place, so the save is matched by entry rather than by these screen values.
            Assert.Equal((before.Id, true, 1, 1, true), (stored.Id, stored.Gender, stored.ClassTypeID, stored.BreedPlaceNumber, stored.IsResult));
            Assert.NotNull(stored.ClientModifiedDateTime);
            Assert.Equal(1, model.GetLiteDatabaseService().FindBreedGenderSectionResults(x => x.BreedID == 10 && x.BreedSectionID == 1 && !x.Gender).Single().WinnerEntryResultStatusID);
            // The zipped event file is read back to show that results are saved there as well as
            // in LiteDB.
            var saved = FileHelper.DeSerializeZipFileToObject<EventExport>(model.EventExportFile);
            Assert.Equal(1, saved.Entry(6).BreedPlaceNumber);
            Assert.Equal(1, saved.BreedList[0].BreedGenderSections.Single(x => x.BreedSectionID == 1 && !x.Gender).WinnerEntryResultStatusID);
            // With breed place 1 and the bitch section's winner status set, Papillon is complete.
            Assert.True(model.GetBreedGroupList()[1].BreedList[1].IsComplete);
        }

        [Fact]
        public void ChallengeAndBestOfBreedEarnFivePointsAndOneForEachPresentExhibit()
        {
            var model = LoadEvent(803);

            // Entry 3 wins the challenge and best of breed, entry 4 wins the challenge bitch, and
            // entry 1 gets status 1, which the points count treats as not present. Points are
            // calculated.
            Save(model, true, (3, x => x.GenderPlaceNumber = x.BreedPlaceNumber = 1), (4, x => x.GenderPlaceNumber = 1), (1, x => x.EntryResultStatusID = 1));

            // Present: dogs 2 and 3, bitches 4 and 5; the neuter dog and the Papillon compete elsewhere.
            var dog = model.EventExportData.Entry(3);
            // The challenge dog gets 5 plus 2 present dogs, which is 7. Best of breed gets 5 plus
            // 4 present exhibits, which is 9. There are no group points.
            Assert.Equal((7, 9, 0), (dog.GenderPoints, dog.BreedPoints, dog.GroupPoints));
            // The challenge bitch gets 5 plus 2 present bitches, which is 7, and no breed points.
            Assert.Equal((7, 0), (Row(model, 4).GenderPoints, Row(model, 4).BreedPoints));
            Assert.Equal((0, 0), (Row(model, 2).GenderPoints, Row(model, 2).BreedPoints));
        }

        [Fact]
        public void BreedSectionIsCompleteOnceBestOfBreedAndEachRunOffClassAreAwarded()
        {
            // The puppies run off with the open class.
            var model = LoadEvent(804, x => x.Entry(1).ClassForRunOff = x.Entry(2).ClassForRunOff = x.Entry(3).Class);

            // Places the classes and both challenges without best of breed, so the section is not
            // yet complete.
            Save(model, false, (1, x => x.ClassPlaceNumber = 1), (3, x => x.ClassPlaceNumber = x.GenderPlaceNumber = 1), (4, x => x.ClassPlaceNumber = x.GenderPlaceNumber = 1));
            Assert.False(model.IsBOBSectionComplete(10, 1));

            // Best of breed completes the section, but the run-off still needs a class-in-breed
            // winner.
            Save(model, false, (3, x => x.BreedPlaceNumber = 1));
            Assert.True(model.IsBOBSectionComplete(10, 1));
            Assert.False(model.IsBOBSectionRunOffComplete(10, 1));

            Save(model, false, (3, x => x.ClassInBreed = true));
            Assert.True(model.IsBOBSectionRunOffComplete(10, 1));

            // A withheld challenge completes a section with no best of breed.
            Assert.False(model.IsBOBSectionComplete(10, 2));
            model.SaveResults(new List<Dal.CatalogueEntryResult>(), new List<Dal.BreedGenderSectionResult> { new Dal.BreedGenderSectionResult { EventID = 804, BreedID = 10, BreedSectionID = 2, Gender = true, WinnerEntryResultStatusID = 1 } }, false);
            Assert.True(model.IsBOBSectionComplete(10, 2));
        }

        private static SmClientDomainModel LoadEvent(int showID, Action<EventExport> change = null)
        {
            var export = TestEvent.Create(showID);
            // The change is applied before the export is written, so both the file and LiteDB hold
            // it.
            change?.Invoke(export);
            var model = new SmClientDomainModel { EventExportFile = TestEvent.WriteToDataFolder(export) };
            // Breed sections are filled and stored results are copied from the export before any
            // row is read.
            model.FillBreedSections();
            model.CheckForUpdateEventResultsFromEventExport();
            return model;
        }

        private static Dal.CatalogueEntryResult Row(SmClientDomainModel model, int eventEntryID)
        {
            return model.GetLiteDatabaseService().FindCatalogueEntryResults(x => x.EventEntryID == eventEntryID).Single();
        }

        /// <summary>
        /// Each change is applied to a freshly read stored row, and the changed rows are saved with
        /// no section results.
        /// </summary>
        private static void Save(SmClientDomainModel model, bool calcPoints, params (int EventEntryID, Action<Dal.CatalogueEntryResult> Change)[] changes)
        {
            model.SaveResults(changes.Select(x =>
            {
                var row = Row(model, x.EventEntryID);
                x.Change(row);
                return row;
            }).ToList(), new List<Dal.BreedGenderSectionResult>(), calcPoints);
        }
    }
}
