/*
 * Tests how the client domain model reads, checks and saves a sample event file that TestEvent
 * writes into the data folder. EventExportData is expected to load from EventExportFile on first
 * read and stay in memory until it is set to null. Results edited in the LiteDB store reach the
 * file only after UpdateEventExportFromResults and then SaveEventExportDataToFile, and that save
 * is expected to leave one backup copy.
 */
using System.IO;
using System.Linq;
using ShowManager.Client.Data;
using ShowManager.Common;
using Xunit;

namespace ShowManager.Tests.Data
{
    public class EventFileTests
    {
        [Fact]
        public void OpenedEventFileIsReadOnFirstUseAndKeptUntilCleared()
        {
            var path = TestEvent.WriteToDataFolder(TestEvent.Create(601));
            var model = new SmClientDomainModel { EventExportFile = path };

            Assert.Equal(601, model.EventExportData.Show.ShowID);
            model.EventExportData.Show.ShowName = "Changed in memory";
            Assert.Equal("Changed in memory", model.EventExportData.Show.ShowName);

            // Setting the data to null drops the in-memory edit, so the next read reloads the file
            // and brings back the show name TestEvent wrote.
            model.EventExportData = null;
            Assert.Equal("Spring Championship", model.EventExportData.Show.ShowName);
        }

        [Fact]
        public void EventPinIsCheckedAgainstThatEventsFileOnly()
        {
            TestEvent.WriteToDataFolder(TestEvent.Create(1603));
            var model = new SmClientDomainModel();

            Assert.True(model.IsEventValid(1603, "pin1603"));
            // Both the ID and the case of the pin differ here, so this only shows that event 603
            // is not accepted against the file of event 1603.
            Assert.False(model.IsEventValid(603, "PIN1603"));
        }

        [Fact]
        public void StoredResultsAreWrittenToTheEventFile()
        {
            var path = TestEvent.WriteToDataFolder(TestEvent.Create(602));
            var model = new SmClientDomainModel { EventExportFile = path };
            // Fills the results store from the file, so that a row for entry 3 exists to be
            // edited.
            model.CheckForUpdateEventResultsFromEventExport();

            using (var db = model.GetLiteDatabaseService().GetLiteDatabase())
            {
                var table = db.GetCatalogueEntryResultTable();
                var row = table.FindOne(x => x.EventEntryID == 3);
                row.ClassPlaceNumber = 1;
                row.Comments = "Lovely mover";
                table.Update(row);
            }
            model.UpdateEventExportFromResults(model.EventExportData, false);
            model.SaveEventExportDataToFile();

            var saved = FileHelper.DeSerializeZipFileToObject<Catalogue.Data.Contracts.EventExport>(path);
            Assert.Equal(1, saved.Entry(3).ClassPlaceNumber);
            Assert.Equal("Lovely mover", saved.Entry(3).Comments);
            // After the save, exactly one file ending in the event file's name is expected
            // anywhere under the BackUp folder.
            Assert.Single(StringHelper.GetSpecialDataDirectoryInfo("BackUp").GetFiles("*" + Path.GetFileName(path), SearchOption.AllDirectories));
        }
    }
}
