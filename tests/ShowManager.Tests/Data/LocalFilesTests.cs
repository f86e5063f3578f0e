/*
 * Tests the client model's local file handling: listing event files, deleting an event's results
 * database, saving judge signatures plain or protected, and app settings kept in LiteDB. Each test
 * opens its own sample event through ResultStoreTests.OpenEvent with a show ID no other test uses.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ShowManager.Client.Data;
using ShowManager.Client.Properties;
using ShowManager.Common;
using Xunit;

namespace ShowManager.Tests.Data
{
    public class LocalFilesTests
    {
        [Fact]
        public async Task EventFilesAreListedAndAnEventsDatabaseDeleted()
        {
            var model = ResultStoreTests.OpenEvent(621);

            var file = (await model.GetEventFileListTaskAsync()).Single(x => x.EventID == 621);
            Assert.Equal(model.EventExportFile, file.EventFileInfo.FullName);
            Assert.Equal(model.EventExportData.Show.ShowDate, file.EventDate);

            var dbPath = model.GetLiteDatabaseService().GetDatabasePath();
            Assert.True(File.Exists(dbPath));
            // Deleting event 621's results database is expected to remove the database file and to
            // empty the model's list of database services.
            model.DeleteResultsDB(621);
            Assert.False(File.Exists(dbPath));
            Assert.Empty(model.LiteDatabaseServiceList);
        }

        [Fact]
        public void JudgeSignaturesAreStoredPerJudgeAndProtectedWhenAsked()
        {
            var model = ResultStoreTests.OpenEvent(622);
            var source = Path.GetTempFileName();
            File.WriteAllBytes(source, new byte[] { 1, 2, 3 });

            // Without protection, the image is copied as <JudgeID>.png with its bytes unchanged.
            // The judge's SignatureFileName is set to the saved path.
            var plain = model.SaveJudgeImageFile(2, source, false);
            Assert.Equal("2.png", Path.GetFileName(plain));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(plain));
            Assert.Equal(plain, model.EventExportData.JudgeList.Single(x => x.JudgeID == 2).SignatureFileName);

            // EncryptSignature is a shared setting, so it is switched back off in finally to keep
            // protection from carrying over into later tests if this call throws.
            Settings.Default.EncryptSignature = true;
            try
            {
                // Every judge is given the bytes 9, 8 before saving. With protection on, judge 1's
                // file is expected to be named <JudgeID>_<eventID>.dat, to differ from the raw
                // bytes, and to unprotect back to them.
                model.SaveJudgeImageFiles(model.EventExportData.JudgeList.Select(x => { x.JudgeSignature = new byte[] { 9, 8 }; return x; }).ToList(), 622);
            }
            finally
            {
                Settings.Default.EncryptSignature = false;
            }
            var protectedFile = model.EventExportData.JudgeList.Single(x => x.JudgeID == 1).SignatureFileName;
            Assert.Equal("1_622.dat", Path.GetFileName(protectedFile));
            Assert.NotEqual(new byte[] { 9, 8 }, File.ReadAllBytes(protectedFile));
            Assert.Equal(new byte[] { 9, 8 }, EncryptionHelper.Unprotect(File.ReadAllBytes(protectedFile)));
        }

        [Fact]
        public void AppSettingsAreCreatedOnFirstReadAndKept()
        {
            new LiteDatabaseService().DeleteDatabase();
            var model = new SmClientDomainModel();
            var setting = model.GetAppSetting("CertificateVersion");
            Assert.Equal("0.0.0.0", setting.SettingValue);

            setting.SettingValue = "1.2.0.0";
            model.UpdateAppSetting(setting);

            Assert.Equal("1.2.0.0", new SmClientDomainModel().GetAppSetting("CertificateVersion").SettingValue);
            Assert.Null(model.GetAppSetting("IncludeClassInGroupCertificatePrint").SettingValue);
        }
    }
}
