/*
 * Drives the client model's server calls against the in-process server from ServerFixture and
 * checks what ends up in the local database, in the Data folder and in the server's data folder.
 * Most tests start from LoadEvent, which places the event on the server, writes the same file
 * locally and loads its results into the local store, so the two sides begin identical. Each test
 * then changes one side, runs a client job and reads both sides back. The server's state is
 * inspected directly through the fixture's EventStore and folders rather than over HTTP.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using ShowManager.Blazor.Contracts;
using ShowManager.Client.Data;
using ShowManager.Client.Model;
using ShowManager.Client.Model.Reports;
using ShowManager.Client.Reports;
using ShowManager.Common;
using ShowManager.Server.Data.Contracts;
using Xunit;
using CatalogueEntryResult = ShowManager.Blazor.Contracts.CatalogueEntryResult;
using EventExport = ShowManager.Catalogue.Data.Contracts.EventExport;

namespace ShowManager.Tests.Server
{
    /// <summary>
    /// The client's server jobs through SmClientDomainModel against the server stand-in. Each
    /// test has its own event ID.
    /// </summary>
    public class ServerJobTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// The one fixture shared by every test in the class, so server folders and client settings
        /// persist between tests; the distinct event IDs keep their files apart.
        /// </summary>
        private readonly ServerFixture _server;

        public ServerJobTests(ServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// A loaded event, on the server and in the data folder, with its results stored.
        /// </summary>
        private SmClientDomainModel LoadEvent(EventExport export)
        {
            // The server copy must exist before any job runs, because sync, backup and publish all
            // look the event up by ID and PIN.
            _server.PlaceEvent(export);
            var model = new SmClientDomainModel { EventExportFile = TestEvent.WriteToDataFolder(export) };
            // Fills the local result store from the file just written, giving one result row per
            // entry (8 for TestEvent).
            model.CheckForUpdateEventResultsFromEventExport();
            return model;
        }

        /// <summary>
        /// The event's file as the server hands it out (what DownloadEventExport saves; that
        /// method names MessageBox, so it does not load here).
        /// </summary>
        private static async Task<FileMessage> DownloadEventFile(SmClientDomainModel model, int eventID, string eventPin)
        {
            // Goes through the same request path the client uses, with the PIN checked by the
            // server.
            var response = await model.GetReportServerDataAsync<FileMessage>("Api/Catalogue/GetEventExportNew",
                new Dictionary<string, string> { { "eventID", eventID.ToString() }, { "eventPin", eventPin } });
            // Passes the server's error text as the failure message so a refused download shows
            // why.
            Assert.False(response.HasError, response.Error);
            return response.Payload;
        }

        [Fact]
        public async Task DownloadedEventFileLoadsWithItsResultsAndSignatures_WrongPinIsAnError()
        {
            // The result is set in the file before it goes to the server, so it can only reach the
            // local store through the download.
            var export = TestEvent.Create(901);
            export.Entry(3).ClassPlaceNumber = 1;
            _server.PlaceEvent(export);
            // The server serves signatures from this folder, by judge ID.
            Directory.CreateDirectory(Path.Combine(_server.DataFolder, "signatures"));
            File.WriteAllBytes(Path.Combine(_server.DataFolder, "signatures", "1.png"), new byte[] { 1, 2, 3 });
            var model = new SmClientDomainModel();

            var file = await DownloadEventFile(model, 901, "PIN901");
            // The server names the file from the show's export name, the same name
            // WriteToDataFolder uses.
            Assert.Equal(export.Show.ExportName + ".EventExport.dat", file.FileName);
            model.EventExportFile = Path.Combine(StringHelper.GetSpecialDataDirectoryInfo("Data").FullName, file.FileName);
            // Saving into the Data folder and loading from there mirrors what DownloadEventExport
            // does.
            FileHelper.SaveFileFromBytes(file.FileContents, model.EventExportFile);
            model.CheckForUpdateEventResultsFromEventExport();
            var results = model.GetLiteDatabaseService(901).GetCatalogueEntryResults();
            // One result per entry in TestEvent, and the class place set at 118 survives the round
            // trip.
            Assert.Equal(8, results.Count);
            Assert.Equal(1, results.Single(x => x.EventEntryID == 3).ClassPlaceNumber);

            var judges = await model.GetReportServerDataAsync<List<Catalogue.Data.Contracts.Judge>>("Api/Catalogue/GetJudgeSignature",
                new Dictionary<string, string> { { "eventID", "901" }, { "eventPin", "PIN901" } });
            // Judge 1's signature bytes are written as the image file named 1_901, which the
            // assertion below expects in JudgeSignature and against the first judge in the loaded
            // data.
            model.SaveJudgeImageFiles(judges.Payload, 901);
            Assert.Equal(StringHelper.GetSpecialDataDirectoryInfo("JudgeSignature").GetFiles("1_901.*").Single().FullName, model.EventExportData.JudgeList[0].SignatureFileName);

            // Same request with the wrong PIN; the server refuses it as an error response rather
            // than throwing, and its message names the PIN.
            var refused = await model.GetReportServerDataAsync<FileMessage>("Api/Catalogue/GetEventExportNew",
                new Dictionary<string, string> { { "eventID", "901" }, { "eventPin", "WRONG" } });
            Assert.True(refused.HasError);
            Assert.Contains("PIN", refused.Error);
        }

        [Fact]
        public async Task BackupHoldsTheStoredResultsAndSettingsAndDownloadsAgain()
        {
            var model = LoadEvent(TestEvent.Create(902));
            // The block disposes the database before the backup job opens it again.
            using (var db = model.GetLiteDatabaseService().GetLiteDatabase())
            {
                var row = db.GetCatalogueEntryResultTable().FindOne(x => x.EventEntryID == 3);
                row.ClassPlaceNumber = 2;
                row.Comments = "Kept in the backup";
                db.GetCatalogueEntryResultTable().Update(row);
            }

            Assert.True(await model.SendEventExportBackupToShowManager());
            // A successful backup leaves exactly one file under the event's backups folder on the
            // server.
            Assert.Single(Directory.GetFiles(Path.Combine(_server.Store.GetEventFolder(902), "backups")));

            var file = await DownloadEventFile(model, 902, "PIN902");
            // The download is a zip with a single JSON entry; reading it shows the server now
            // hands out the backup, carrying the edited result, its comment and the settings
            // database.
            var backup = JsonConvert.DeserializeObject<EventExport>(Encoding.UTF8.GetString(FileHelper.UnZipFile(file.FileContents).Values.Single()));
            Assert.Equal(2, backup.Entry(3).ClassPlaceNumber);
            Assert.Equal("Kept in the backup", backup.Entry(3).Comments);
            Assert.NotEmpty(backup.SettingsDatabase);
        }

        [Fact]
        public async Task SyncSendsUnsentResultsAndTakesTheServersNewerOnes()
        {
            var export = TestEvent.Create(903);
            var model = LoadEvent(export);
            using (var db = model.GetLiteDatabaseService().GetLiteDatabase())
            {
                var row = db.GetCatalogueEntryResultTable().FindOne(x => x.EventEntryID == 3);
                row.ClassPlaceNumber = 1;
                // Marking the row unsent is what makes the sync upload it.
                row.IsSentToServer = false;
                db.GetCatalogueEntryResultTable().Update(row);
            }
            // A server result for entry 4 stamped five minutes ahead, so it is newer than anything
            // the client holds and sync must take it.
            _server.Store.MergeResults(903, "PIN903", new EventResultMessage
            {
                CatalogueEntryResultList = new List<CatalogueEntryResult> { new CatalogueEntryResult { EventEntryID = 4, ClassPlaceNumber = 1, GenderPlaceNumber = 1, StewardModifiedDateTime = DateTime.UtcNow.AddMinutes(5) } }
            });

            await model.SyncEventExportToShowManager(new EventFileModel(new FileInfo(model.EventExportFile)));

            // Merging an empty message changes nothing and returns the server's current results,
            // which is how the server side is read back.
            var onServer = _server.Store.MergeResults(903, "PIN903", new EventResultMessage()).CatalogueEntryResultList;
            Assert.Equal(1, onServer.Single(x => x.EventEntryID == 3).ClassPlaceNumber);
            var local = model.GetLiteDatabaseService(903).GetCatalogueEntryResults();
            Assert.Equal(1, local.Single(x => x.EventEntryID == 4).GenderPlaceNumber);
            // After the sync every local row counts as sent, including the one just taken from the
            // server.
            Assert.All(local, x => Assert.True(x.IsSentToServer));
        }

        [Fact]
        public async Task SyncTakesTheServersLateEntryAndKeepsTheUnsentResults()
        {
            var export = TestEvent.Create(907);
            // The client starts without entry 8; the server later gets the full event, so entry 8
            // is a late entry only the server knows.
            export.EntryList.RemoveAll(x => x.EventEntryID == 8);
            var model = LoadEvent(export);
            // Entry 3 gets class place 1 and is left unsent, to show that taking the server's
            // newer event does not lose it.
            Data.ResultStoreTests.SetResults(model, x => { x.ClassPlaceNumber = 1; x.IsSentToServer = false; }, 3);
            // Replaces the truncated file LoadEvent placed with the full eight-entry event.
            _server.PlaceEvent(TestEvent.Create(907));
            _server.Store.MergeResults(907, "PIN907", new EventResultMessage { CatalogueEntryResultList = new List<CatalogueEntryResult> { new CatalogueEntryResult { EventEntryID = 8, ClassPlaceNumber = 2 } } });

            await model.SyncEventExportToShowManager(new EventFileModel(new FileInfo(model.EventExportFile)));

            // The loaded event data now holds entry 8, named from breed and ID by TestEvent.
            Assert.Equal("Pug 8", model.EventExportData.Entry(8).Dog.RegisteredName);
            var local = model.GetLiteDatabaseService().GetCatalogueEntryResults();
            Assert.Equal(2, local.Single(x => x.EventEntryID == 8).ClassPlaceNumber);
            Assert.Equal(1, local.Single(x => x.EventEntryID == 3).ClassPlaceNumber);
        }

        /// <summary>
        /// As the Email Judges screen does: upload the results, then publish.
        /// </summary>
        [Fact]
        public async Task UploadedResultsArePublishedAndTheJudgesEmailed_RefusalsAreReported()
        {
            var model = LoadEvent(TestEvent.Create(904));

            Assert.True(await model.SendEventExportToShowManager());
            // Two emails because TestEvent has two judges; the outbox check below counts one file
            // per judge.
            Assert.Equal("Marked catalogue published; 2 judge(s) emailed.", await model.PublishMarkedCatalogueEmailJudges(904, "PIN904"));
            Assert.Equal(2, Directory.GetFiles(Path.Combine(_server.Store.GetEventFolder(904), "outbox")).Length);
            // A refused publish comes back as an error string, not an exception.
            Assert.Equal("Error: Invalid event ID or PIN.", await model.PublishMarkedCatalogueEmailJudges(904, "WRONG"));

            // Only the PIN in the loaded data changes, so the server rejects the upload and the
            // job returns false.
            model.EventExportData.Show.ShowPin = "WRONG";
            Assert.False(await model.SendEventExportToShowManager());
        }

        [Fact]
        public async Task CertificatePackIsUpdatedWhenTheServerHasANewerVersion()
        {
            var certificates = Directory.CreateDirectory(Path.Combine(_server.DataFolder, "certificates")).FullName;
            // The certificate layout on the server, at version 2.
            File.WriteAllText(Path.Combine(certificates, "printcertificates.json"), "[{\"CertificateType\":\"BOB\",\"Version\":\"2\",\"PropertyName\":\"DogRegisteredName\",\"IsVisible\":true,\"x\":10,\"y\":20}]");
            File.WriteAllBytes(Path.Combine(certificates, "certificates.zip"), FileHelper.BytesToZip(new Dictionary<string, byte[]> { { "bob.pdf", new byte[] { 37, 80, 68, 70 } } }));
            File.WriteAllText(Path.Combine(_server.DataFolder, "certificateversion.json"), "{\"CurrentVersion\":\"2.0.0.0\",\"MinVersion\":\"1.0.0.0\"}");
            var model = new SmClientDomainModel();

            Assert.True(await model.CertificateVersionNeedsUpdate());
            await model.UpdateCertificateData();

            // The update stores the new version, so the same check is now false.
            Assert.False(await model.CertificateVersionNeedsUpdate());
            Assert.Equal("DogRegisteredName", model.GetLiteDatabaseSettingsService().GetPrintCertificateList().Single().PropertyName);
            // The certificate pack is saved into the Data folder as certificates.dat, holding the
            // zip's single file.
            var pack = FileHelper.UnZipFile(File.ReadAllBytes(Path.Combine(StringHelper.GetSpecialDataDirectoryInfo("Data").FullName, "certificates.dat")));
            Assert.Equal(new[] { "bob.pdf" }, pack.Keys);
        }

        [Fact]
        public async Task StewardResultsReachTheJoinedClientAndEarnCertificatesOnce_UnknownEntriesAreSkipped()
        {
            var model = LoadEvent(TestEvent.Create(906));
            // Completes on the first message only; later broadcasts are ignored by TrySetResult.
            var received = new TaskCompletionSource<EventResultMessage>();
            await using var client = model.GetStewardHubConnection();
            // The handler is registered before the connection starts so no broadcast can arrive
            // unhandled.
            client.On<EventResultMessage>("ReceiveEventResultMessage", x => received.TrySetResult(x));
            await client.StartAsync();
            // Only a joined client with the right PIN receives the event's results, so this must
            // succeed before the steward sends.
            Assert.True(await client.InvokeAsync<bool>("JoinEvent", 906, "PIN906"));

            // The steward is a separate bare connection to the server's client hub, standing in
            // for a steward device.
            await using var steward = new HubConnectionBuilder().WithUrl(_server.Url + "/clientHub").Build();
            await steward.StartAsync();
            var now = DateTime.UtcNow;
            // Entry 99 is not in the event, so the server relays the message but nothing is stored
            // or earned for it.
            Assert.True(await steward.InvokeAsync<bool>("SendEventResultMessage", new EventResultMessage
            {
                EventID = 906,
                EventPIN = "PIN906",
                CatalogueEntryResultList = new List<CatalogueEntryResult>
                {
                    new CatalogueEntryResult { EventEntryID = 3, ClassPlaceNumber = 1, GenderPlaceNumber = 1, BreedPlaceNumber = 1, StewardModifiedDateTime = now },
                    new CatalogueEntryResult { EventEntryID = 4, ClassPlaceNumber = 1, GenderPlaceNumber = 1, BreedPlaceNumber = 2, StewardModifiedDateTime = now },
                    new CatalogueEntryResult { EventEntryID = 8, ClassPlaceNumber = 1, GenderPlaceNumber = 1, BreedPlaceNumber = 1, StewardModifiedDateTime = now },
                    new CatalogueEntryResult { EventEntryID = 99, ClassPlaceNumber = 1, StewardModifiedDateTime = now }
                },
                BreedGenderSectionResultList = new List<BreedGenderSectionResult>()
            }));

            // Throws a TimeoutException if no result message arrives within ten seconds.
            model.UpdateEventResults(await received.Task.WaitAsync(TimeSpan.FromSeconds(10)));

            Assert.Equal(1, model.GetLiteDatabaseService().GetCatalogueEntryResults().Single(x => x.EventEntryID == 3).BreedPlaceNumber);
            // Entry 3 (breed place 1) appears as BOB, entry 4 (gender place 1, breed place 2) as
            // CH and entry 8 (neuter section) as BNOB; entry 99 earns nothing.
            Assert.Equal(new[] { "3 BOB", "4 CH", "8 BNOB" }, model.GetCertificatesToPrint().Select(x => x.EventEntryID + " " + x.CertificateType).OrderBy(x => x));

            // Logs entry 3's BOB certificate as printed, which takes it off the list below, so a
            // certificate is earned once.
            new ChallengeReport(new List<ChallengeCertificateReportModel> { new ChallengeCertificateReportModel(906, 3, "BOB") }, "Traditional", "").UpdatePrintLog();
            Assert.Equal(new[] { "4 CH", "8 BNOB" }, model.GetCertificatesToPrint().Select(x => x.EventEntryID + " " + x.CertificateType).OrderBy(x => x));
        }
    }
}
