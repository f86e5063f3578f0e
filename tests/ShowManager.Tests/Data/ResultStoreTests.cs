/*
 * Tests the client's LiteDB results store against the sample event: calculating points, saving and
 * filling breed sections, merging another file's results, judging error lists and the certificate
 * print log. OpenEvent opens an event the way loading a file does. SetResults and Stored edit and
 * read the store's CatalogueEntryResult rows by EventEntryID, so each test starts from the sample
 * event, optionally changed before it is written.
 */
using System;
using System.IO;
using System.Linq;
using AutoMapper;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Data;
using ShowManager.Client.Data.DAL;
using ShowManager.Common;
using Xunit;
using CatalogueEntryResult = ShowManager.Client.Data.DAL.CatalogueEntryResult;

namespace ShowManager.Tests.Data
{
    public class ResultStoreTests
    {
        /// <summary>
        /// The sample event written and opened as loading a file does: the stored results (none
        /// yet) go into the event data, then the results store is filled from the file.
        /// </summary>
        internal static SmClientDomainModel OpenEvent(int showID, Action<EventExport> change = null)
        {
            var export = TestEvent.Create(showID);
            // The change runs before the file is written, so it becomes part of what the store is
            // later filled from.
            change?.Invoke(export);
            var model = new SmClientDomainModel { EventExportFile = TestEvent.WriteToDataFolder(export) };
            model.UpdateEventExportFromResults(model.EventExportData, false);
            model.CheckForUpdateEventResultsFromEventExport();
            return model;
        }

        internal static void SetResults(SmClientDomainModel model, Action<CatalogueEntryResult> change, params int[] eventEntryIDs)
        {
            using (var db = model.GetLiteDatabaseService().GetLiteDatabase())
            {
                var table = db.GetCatalogueEntryResultTable();
                // Only rows whose EventEntryID is listed are changed, and they are written back in
                // one Update. An ID with no row is skipped without error.
                var rows = table.FindAll().Where(x => eventEntryIDs.Contains(x.EventEntryID)).ToList();
                rows.ForEach(change);
                table.Update(rows);
            }
        }

        private static CatalogueEntryResult Stored(SmClientDomainModel model, int eventEntryID)
        {
            // Single throws if the store holds no row or more than one row for the entry, so
            // duplicate rows would fail the calling test.
            return model.GetLiteDatabaseService().FindCatalogueEntryResults(x => x.EventEntryID == eventEntryID).Single();
        }

        [Fact]
        public void MapsTheJobsUseAreValid()
        {
            // Validates every map in the static Mapper configuration, including the
            // EntryExport-to-EntryExport map used below to clone entries.
            Mapper.Configuration.AssertConfigurationIsValid();
        }

        [Fact]
        public void PointsGoToEachLevelsWinnerOverThePresentExhibitsCompeting()
        {
            var model = OpenEvent(611);
            // Entry 2 gets status ID 1, and the expected counts below leave it out of the exhibits
            // present. Entry 1 takes first place in gender, breed and group, and entry 4 takes a
            // gender first.
            SetResults(model, x => x.EntryResultStatusID = 1, 2);
            SetResults(model, x => { x.GenderPlaceNumber = 1; x.BreedPlaceNumber = 1; x.GroupPlaceNumber = 1; }, 1);
            SetResults(model, x => x.GenderPlaceNumber = 1, 4);

            model.CalculatePoints();

            var winner = Stored(model, 1);
            Assert.Equal(7, winner.GenderPoints);   // dogs 1 and 3 present in the challenge classes
            Assert.Equal(9, winner.BreedPoints);    // 1, 3, 4 and 5 in the breed's section
            Assert.Equal(10, winner.GroupPoints);   // and the Papillon
            // No show place was set, so no show points are expected.
            Assert.Equal(0, winner.ShowPoints);
            Assert.Equal(7, Stored(model, 4).GenderPoints);
            Assert.Equal(0, Stored(model, 3).GenderPoints);
        }

        [Fact]
        public void PointsStopAtTwentyFive()
        {
            // Thirty clones of entry 3, with IDs 100 to 129, are added before the file is written
            // so that they compete like entry 3. The gender winner's points are then expected to
            // stop at 25.
            var model = OpenEvent(612, export =>
            {
                var dog = export.Entry(3);
                export.EntryList.AddRange(Enumerable.Range(100, 30).Select(id =>
                {
                    var entry = Mapper.Map<EntryExport, EntryExport>(dog);
                    entry.EventEntryID = id;
                    return entry;
                }));
            });
            SetResults(model, x => x.GenderPlaceNumber = 1, 1);

            model.CalculatePoints();

            Assert.Equal(25, Stored(model, 1).GenderPoints);
        }

        [Fact]
        public void SavingMarksEveryResultUnsentAndFillingSectionsAddsOnlyMissingOnes()
        {
            var model = OpenEvent(613);
            // A second save after opening is expected to leave every entry result and every
            // section result marked as not yet sent.
            model.UpdateEventExportFromResults(model.EventExportData, false);

            Assert.All(model.GetLiteDatabaseService().GetCatalogueEntryResults(), x => Assert.False(x.IsSentToServer));
            Assert.All(model.GetLiteDatabaseService().GetBreedGenderSectionResults(), x => Assert.False(x.IsSentToServer));
            // Breed 10 already has its three sections, so FillBreedSections reports no change.
            // Once breed 11's sections are cleared, it is expected to return true.
            Assert.Equal(3, model.EventExportData.BreedList.Single(x => x.BreedID == 10).BreedGenderSections.Count);
            Assert.False(model.FillBreedSections());

            model.EventExportData.BreedList.Single(x => x.BreedID == 11).BreedGenderSections.Clear();
            Assert.True(model.FillBreedSections());
        }

        [Fact]
        public void MergeTakesTheResultsOfTheSameShowOnlyIntoFileAndStore()
        {
            // The other file has the same show ID, 614, with entry 4 placed and commented. Merging
            // is expected to write these into the event file and into the store, which a fresh
            // model filled from that file then shows.
            var model = OpenEvent(614);
            var old = TestEvent.Create(614);
            old.Entry(4).ClassPlaceNumber = 1;
            old.Entry(4).Comments = "From the other computer";
            var oldFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".EventExport.dat");
            FileHelper.SerializeObjectToZipFile(old, oldFile);

            model.MergeResults(oldFile);

            var saved = FileHelper.DeSerializeZipFileToObject<EventExport>(model.EventExportFile);
            Assert.Equal("From the other computer", saved.Entry(4).Comments);
            var reopened = new SmClientDomainModel { EventExportFile = model.EventExportFile };
            reopened.CheckForUpdateEventResultsFromEventExport();
            Assert.Equal(1, Stored(reopened, 4).ClassPlaceNumber);

            // The same path is overwritten with show 615. Merging a different show is expected to
            // throw a plain Exception, since Assert.Throws requires that exact type.
            FileHelper.SerializeObjectToZipFile(TestEvent.Create(615), oldFile);
            Assert.Throws<Exception>(() => model.MergeResults(oldFile));
        }

        [Fact]
        public void BreedGroupAndShowErrorsClearAsTheyAreJudged()
        {
            var model = OpenEvent(616);
            var db = model.GetLiteDatabaseService();
            // Takes the normal-class entries of breed 10 and groups them by breed section, the
            // grouping passed to ProcessBreedErrors.
            var pug = model.EventExportData.GetNormalClassEntryList().Where(x => x.Dog.Breed.BreedID == 10).GroupBy(x => x.Class.BreedSectionID).ToList();

            var errors = model.ProcessBreedErrors(10, pug, db.GetBreedGenderSectionResults(), db.GetCatalogueEntryResults());
            Assert.Contains("Class Puppy (Normal) not judged.", errors);
            Assert.Contains("Best of Breed (Neuter) not awarded.", errors);
            Assert.Single(model.GetGroupErrors(1), x => x.Contains("Normal"));
            Assert.NotEmpty(model.GetShowErrors());
            Assert.Single(model.GetSpecialClassErrors(200));

            // Entry 1's class place goes through the store, while the special and group places are
            // set directly on the in-memory export. Together they are expected to clear the class,
            // group and special class errors checked below.
            SetResults(model, x => x.ClassPlaceNumber = 1, 1);
            model.EventExportData.Entry(7).SpecialClassPlaceNumber = 1;
            model.EventExportData.Entry(1).GroupPlaceNumber = 1;
            model.EventExportData.Entry(8).GroupPlaceNumber = 1;

            errors = model.ProcessBreedErrors(10, pug, db.GetBreedGenderSectionResults(), db.GetCatalogueEntryResults());
            Assert.DoesNotContain("Class Puppy (Normal) not judged.", errors);
            Assert.Empty(model.GetGroupErrors(1));
            Assert.Empty(model.GetSpecialClassErrors(200));
        }

        [Fact]
        public void PrintedCertificatesAreLoggedOnLoadAndResetToNotPrinted()
        {
            // Entries marked ChallengePrinted in the file are expected to be logged as printed on
            // load, with the certificate type following the place. In entry order, entry 1's breed
            // place gives "BOB" and entry 4's gender place gives "CH".
            var model = OpenEvent(617, export =>
            {
                export.Entry(1).ChallengePrinted = true;
                export.Entry(1).BreedPlaceNumber = 1;
                export.Entry(4).ChallengePrinted = true;
                export.Entry(4).GenderPlaceNumber = 1;
            });
            var logs = model.GetLiteDatabaseService().GetCertificatePrintLogList();
            Assert.Equal(new[] { "BOB", "CH" }, logs.OrderBy(x => x.EventEntryID).Select(x => x.CertificateType));
            Assert.All(logs, x => Assert.True(x.IsPrinted));

            // After ResetPrintLog for the event, no log row is expected to remain marked as
            // printed.
            model.ResetPrintLog(617);

            Assert.All(model.GetLiteDatabaseService().GetCertificatePrintLogList(), x => Assert.False(x.IsPrinted));
        }
    }
}
