/*
 * Tests QuickPrintHelper.GetCertificates, the kiosk's list of certificates for one exhibit. The
 * placings set in the export are copied into LiteDB by CheckForUpdateEventResultsFromEventExport.
 * The certificates' types, points and printed state are expected to follow the stored rows and the
 * print log, so one test edits LiteDB rows directly.
 */
using System.Linq;
using ShowManager.Client.Data;
using ShowManager.Client.Data.DAL;
using ShowManager.Client.ViewModel;
using Xunit;

namespace ShowManager.Tests.Screens
{
    public class KioskCertificateTests
    {
        /// <summary>
        /// The event of TestEvent with Pug dog 1 best of breed, bitch 4 the other challenge winner,
        /// neuter dog 8 best neuter of breed and dog 3 reserve CACIB, loaded and stored in LiteDB.
        /// </summary>
        private static SmClientDomainModel LoadJudgedEvent(int showID, bool a20Show)
        {
            var export = TestEvent.Create(showID);
            // A20Show decides whether the A20 certificates are offered.
            export.Show.A20Show = a20Show;
            export.Entry(1).BreedPlaceNumber = 1;
            export.Entry(1).GenderPlaceNumber = 1;
            export.Entry(4).GenderPlaceNumber = 1;
            export.Entry(8).BreedPlaceNumber = 1;
            export.Entry(8).GenderPlaceNumber = 1;
            export.Entry(3).CacibPlaceNumber = 2;
            var model = new SmClientDomainModel { EventExportFile = TestEvent.WriteToDataFolder(export) };
            // Copies the export's placings into the LiteDB results store.
            model.CheckForUpdateEventResultsFromEventExport();
            return model;
        }

        [Fact]
        public void AnEntrysCertificatesComeFromItsStoredResultsAndThePrintLog()
        {
            var model = LoadJudgedEvent(721, false);
            var db = model.GetLiteDatabaseService();
            // These edits go straight to the collection and not through SaveResults, so the event
            // file still has the old values. The later assertions therefore show that results are
            // read from the store.
            using (var liteDb = db.GetLiteDatabase())
            {
                var table = liteDb.GetCatalogueEntryResultTable();
                var bobRow = table.FindOne(x => x.EventEntryID == 1);
                bobRow.BreedPoints = 9;
                table.Update(bobRow);
                var cacibRow = table.FindOne(x => x.EventEntryID == 2);
                // Entry 2 gets CACIB place 1 only in the store.
                cacibRow.CacibPlaceNumber = 1;
                table.Update(cacibRow);
            }
            // A printed BOB row for entry 1 is what adds "- PRINTED" to the button description.
            db.InsertCertificatePrintLog(new CertificatePrintLog { EventEntryID = 1, CertificateType = "BOB", IsPrinted = true });

            // Exhibit 1 maps to entry 1, as the EventEntryID check below confirms.
            var bob = Assert.Single(QuickPrintHelper.GetCertificates(model, 1));
            // The points value of 9 comes from the edited stored row.
            Assert.Equal(("BOB", 9, "Best of Breed - PRINTED"), (bob.CertificateType, bob.Points.Value, bob.ButtonDescription));
            Assert.Equal(1, bob.EntryResult.EventEntryID);

            var cacib = Assert.Single(QuickPrintHelper.GetCertificates(model, 2));
            Assert.Equal(("CACIB1", false), (cacib.CertificateType, cacib.IsPrinted));
            // An exhibit number with no entry gives an empty list.
            Assert.Empty(QuickPrintHelper.GetCertificates(model, 99));
        }

        [Fact]
        public void ChallengeNeuterCacibAndA20CertificatesFollowThePlacings()
        {
            var model = LoadJudgedEvent(722, true);

            string Types(int exhibitNumber) => string.Join(",", QuickPrintHelper.GetCertificates(model, exhibitNumber).Select(x => x.CertificateType + ":" + x.Description));

            // In an A20 show, the best-of-breed dog also gets "A20 Best Dog", and the challenge
            // bitch gets "A20 Best Bitch".
            Assert.Equal("BOB:Best of Breed,A20:A20 Best Dog", Types(1));
            Assert.Equal("CH:Challenge Bitch,A20:A20 Best Bitch", Types(4));
            // The neuter best of breed gets only BNOB, with no A20 certificate.
            Assert.Equal("BNOB:Best Neuter of Breed", Types(8));
            // CACIB place 2 gives CACIB2, "Reserve CACIB".
            Assert.Equal("CACIB2:Reserve CACIB", Types(3));
            var challengeRow = model.GetLiteDatabaseService().FindCatalogueEntryResults(x => x.EventEntryID == 4).Single();
            // Challenge points are the stored row's GenderPoints.
            Assert.Equal(challengeRow.GenderPoints, QuickPrintHelper.GetCertificates(model, 4)[0].Points);
        }
    }
}
