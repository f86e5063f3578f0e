/*
 * Checks that SettingsValues.Save writes each value into Settings.Default, and
 * IncludeClassInGroupCertificatePrint into the app settings. It also checks which event files
 * KioskEventFiles.Recent offers. The settings test takes a snapshot first and saves it back in
 * finally, so the shared settings are restored.
 */
using System;
using System.IO;
using System.Linq;
using ShowManager.Client.Constants;
using ShowManager.Client.Data;
using ShowManager.Client.Model;
using ShowManager.Client.Properties;
using ShowManager.Client.ViewModel;
using Xunit;

namespace ShowManager.Tests.Screens
{
    public class SettingsAndKioskFileTests
    {
        [Fact]
        public void SavingTheSettingsWritesEachValueAndTheClassInGroupAppSetting()
        {
            var model = new SmClientDomainModel();
            // Snapshot of the current settings, saved back in the finally block.
            var saved = SettingsValues.Load(model);
            try
            {
                var values = SettingsValues.Load(model);
                values.BOBPrinterName = "Ring 1";
                values.Tray2Name = "Tray 2";
                values.DualPrinterMode = true;
                values.NeuterBISType = "DogsAust";
                values.ClassCertificateDocumentProfile = "profile-7";
                values.CertificateFontSize = 14;
                values.PrintEntireCertificateInColour = true;
                // The Qualifications.VERYGOOD constant is expected to be stored as the string
                // "VERY GOOD".
                values.DefaultQualification = Qualifications.VERYGOOD;
                values.IncludeClassInGroupCertificatePrint = true;
                values.Save(model);

                Assert.Equal(("Ring 1", "Tray 2", true, "DogsAust"), (Settings.Default.BOBPrinterName, Settings.Default.Tray2Name, Settings.Default.DualPrinterMode, Settings.Default.NeuterBISType));
                Assert.Equal(("profile-7", 14d, true, "VERY GOOD"), (Settings.Default.ClassCertificateDocumentProfile, Settings.Default.CertificateFontSize, Settings.Default.PrintEntireCertificateInColour, Settings.Default.DefaultQualification));
                // A new model reads the app setting, which is expected to be stored as the text
                // "True".
                Assert.Equal("True", new SmClientDomainModel().GetAppSetting(AppSettings.IncludeClassInGroupCertificatePrint).SettingValue);

                values.IncludeClassInGroupCertificatePrint = false;
                values.Save(model);
                // Saving false and reloading through a new model must give false.
                Assert.False(SettingsValues.Load(new SmClientDomainModel()).IncludeClassInGroupCertificatePrint);
            }
            finally
            {
                saved.Save(model);
            }
        }

        [Fact]
        public void TheKioskOffersTheEventFilesOfTheLastDaysNewestFirst()
        {
            // This local function shadows System.IO.File inside the test. A negative daysAgo gives
            // a future show date.
            EventFileModel File(int showID, int daysAgo)
            {
                var export = TestEvent.Create(showID);
                export.Show.ShowDate = DateTime.Now.Date.AddDays(-daysAgo);
                return new EventFileModel(new FileInfo(TestEvent.WriteToDataFolder(export)));
            }
            var files = new[] { File(711, 8), File(712, 0), File(713, 7), File(714, -2) };

            // With a 7-day window, the file from 8 days ago is dropped, while those from 7 days
            // ago and the future are kept. They are ordered newest show date first: future, today,
            // then 7 days ago.
            Assert.Equal(new[] { 714, 712, 713 }, KioskEventFiles.Recent(files, 7).Select(x => x.EventID));
            // A 0-day window keeps only today's file and the future one.
            Assert.Equal(new[] { 714, 712 }, KioskEventFiles.Recent(files, 0).Select(x => x.EventID));
        }
    }
}
