/*
 * Builds a sample judged event in memory, turns its entries into certificate models and reports,
 * and checks the PDFs those reports export by reading the raw page content streams. Several tests
 * change process-wide flags on Settings.Default, such as PrintEntireCertificate,
 * CertificateFontSize or UsePCDateForCertificateDate, and set them back to a fixed value in a
 * finally block, so a failed assertion does not carry the setting into the next test.
 * Whole-certificate tests first write a zipped pack of one-page templates and insert print places
 * into the settings database. The report then draws the visible places over that template.
 * Print-log tests read back, through LiteDatabaseService, the rows that UpdatePrintLog or a print
 * job wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ShowManager.Catalogue.Data.Contracts;
using CommandNames = ShowManager.Client.Constants.CommandNames;
using ShowManager.Client.Data;
using ShowManager.Client.Data.DAL;
using ShowManager.Client.Model;
using ShowManager.Client.Model.Reports;
using ShowManager.Client.Properties;
using ShowManager.Client.Reports;
using ShowManager.Common;
using ShowManager.Server.Data.Contracts.Reports;
using Xunit;
using DocumentProfile = ShowManager.Client.Data.DAL.DocumentProfile;

namespace ShowManager.Tests.Reports
{
    /// <summary>
    /// Certificates and reports through their PDF output. One class, so the settings these tests
    /// change are never changed by two of them at once.
    /// </summary>
    public class CertificateTests
    {
        /// <summary>
        /// The sample event with results: Pug 3 best of breed (10 points) and best in group (12),
        /// Pug 4 challenge bitch (7), Papillon 6 best of breed and runner up in group; the group is
        /// judged by Judge Two.
        /// </summary>
        private static SmClientDomainModel LoadEvent(int showID)
        {
            // Each test passes its own show ID, and the export is used in memory: it is not
            // written to an event file here.
            var export = TestEvent.Create(showID);
            // Entry 3 is placed first in both breed and group, so it is best of breed and best in
            // group. Its group points (12) are what a best-in-group certificate reports as Points.
            SetResult(export.Entry(3), gender: 1, breed: 1, group: 1, genderPoints: 8, breedPoints: 10, groupPoints: 12);
            SetResult(export.Entry(4), gender: 1, breed: 2, group: 0, genderPoints: 7, breedPoints: 0, groupPoints: 0);
            // Entry 6 has group place 2, which is why the group print job logs it as BIG2.
            SetResult(export.Entry(6), gender: 1, breed: 1, group: 2, genderPoints: 6, breedPoints: 6, groupPoints: 0);
            // Sets the judge ID on entry 3's breed group. Tests find the group judge by this ID,
            // and with 2 it resolves to "Judge Two".
            export.Entry(3).Dog.Breed.BreedGroup.JudgeID = 2;
            return new SmClientDomainModel { EventExportData = export };
        }

        /// <summary>
        /// Each argument is copied onto the matching place or points field of the entry, with
        /// nothing derived.
        /// </summary>
        private static void SetResult(EntryExport entry, int gender, int breed, int group, int genderPoints, int breedPoints, int groupPoints)
        {
            entry.GenderPlaceNumber = gender;
            entry.BreedPlaceNumber = breed;
            entry.GroupPlaceNumber = group;
            entry.GenderPoints = genderPoints;
            entry.BreedPoints = breedPoints;
            entry.GroupPoints = groupPoints;
        }

        /// <summary>
        /// The text drawn on every page (standard fonts keep it readable in the content streams).
        /// </summary>
        private static string PdfText(string path)
        {
            // iTextSharp numbers pages from 1, hence the loop runs from 1 to NumberOfPages
            // inclusive.
            var reader = new PdfReader(path);
            var text = new StringBuilder();
            for (var page = 1; page <= reader.NumberOfPages; page++)
            {
                // Latin1 maps each byte to one character, so operators such as "(Pug 3)Tj" or "14
                // Tf" can be searched as plain text. Drawn strings appear as PDF literals in
                // parentheses, which is why the assertions wrap names in "( )".
                text.Append(Encoding.Latin1.GetString(reader.GetPageContent(page)));
            }
            // Closing the reader releases the file before the test goes on.
            reader.Close();
            return text.ToString();
        }

        /// <summary>
        /// The certificate pack with a one-page "TEMPLATE" for each type named.
        /// </summary>
        private static void WriteTemplates(params string[] certificateTypes)
        {
            byte[] template;
            // The template is a single A4 page with the word "TEMPLATE", so its presence in the
            // output proves the template page was used as the base.
            using (var ms = new MemoryStream())
            {
                var document = new Document(PageSize.A4);
                PdfWriter.GetInstance(document, ms);
                document.Open();
                document.Add(new Paragraph("TEMPLATE"));
                document.Close();
                template = ms.ToArray();
            }
            // Writes certificates.dat into the "Data" special directory as a zip. Each entry is
            // "<type>.pdf" with the type as passed (lowercase here), all sharing the same template
            // bytes, while print places and models use uppercase codes. ToDictionary throws if the
            // same type is passed twice.
            File.WriteAllBytes(Path.Combine(StringHelper.GetSpecialDataDirectoryInfo("Data").FullName, "certificates.dat"), FileHelper.BytesToZip(certificateTypes.ToDictionary(x => x + ".pdf", x => template)));
        }

        [Fact]
        public void WholeCertificateIsTheTemplateWithTheVisiblePlacesFilled()
        {
            var model = LoadEvent(651);
            WriteTemplates("big1");
            using (var settingsDb = new LiteDatabaseService())
            {
                // Two places for BIG1: the registered name is visible and the judge name is
                // hidden. The output must contain the first and leave out the second.
                settingsDb.InsertPrintCertificate(new List<PrintCertificate>
                {
                    new PrintCertificate { CertificateType = "BIG1", PropertyName = "DogRegisteredName", IsVisible = true, x = 50, y = 100, Width = 400 },
                    new PrintCertificate { CertificateType = "BIG1", PropertyName = "JudgeName", IsVisible = false, x = 50, y = 150, Width = 400 }
                });
            }

            // Whole-certificate mode draws the places onto the template page instead of a layout.
            Settings.Default.PrintEntireCertificate = true;
            try
            {
                var entry = model.EventExportData.Entry(3);
                // JudgeList[1] is Judge Two. Their name is on the model, so its absence from the
                // PDF comes only from the hidden place.
                var certificate = model.GetBestInGroupCertificateModel(entry, "BIG1", model.EventExportData.JudgeList[1]);
                var report = new BestInGroupReport(new List<BestInGroupCertificateModel> { certificate }, "BIG", new List<DocumentProfile>());
                // ExportReport writes the PDF under the given directory and returns its path,
                // which PdfText then reads.
                var text = PdfText(report.ExportReport(model.GetReportsDirectory().FullName));

                Assert.Contains("TEMPLATE", text);
                Assert.Contains("(Pug 3)", text);
                Assert.DoesNotContain("Judge Two", text);
            }
            finally
            {
                Settings.Default.PrintEntireCertificate = false;
            }
        }

        /// <summary>
        /// A type with no print places gives no certificate; the others are still made.
        /// </summary>
        [Fact]
        public void WholeCertificatesSkipATypeWithNoPrintPlaces()
        {
            var model = LoadEvent(659);
            // Both types have a template, but only CIG gets a print place below, so CIS has none.
            WriteTemplates("cig", "cis");
            using (var settingsDb = new LiteDatabaseService())
            {
                settingsDb.InsertPrintCertificate(new List<PrintCertificate> { new PrintCertificate { CertificateType = "CIG", PropertyName = "DogRegisteredName", IsVisible = true, x = 50, y = 100, Width = 400 } });
            }

            Settings.Default.PrintEntireCertificate = true;
            try
            {
                // CIS comes first, so this checks that a type without places early in the list
                // does not stop the later CIG certificate. The judge argument is null.
                var certificates = new[] { "CIS", "CIG" }.Select(x => model.GetClassInGroupCertificateModel(model.EventExportData.Entry(3), x, null)).ToList();
                var text = PdfText(new ClassInGroupReport(certificates, "Class", new List<DocumentProfile>()).ExportReport(model.GetReportsDirectory().FullName));

                // "(Pug 3)" can only come from the CIG certificate, the one type with a place.
                Assert.Contains("(Pug 3)", text);
            }
            finally
            {
                Settings.Default.PrintEntireCertificate = false;
            }
        }

        [Fact]
        public void PrintLogMarksEachCertificateOnceAndLeavesReprintsOut()
        {
            // Opens show 652's store directly, with no event model.
            var db = new LiteDatabaseService(652);
            // An existing unprinted row for entry 2 / BIG2. The expected result has one row for it
            // marked True, so UpdatePrintLog must update that row, not add a second one.
            db.InsertCertificatePrintLog(new CertificatePrintLog { EventEntryID = 2, CertificateType = "BIG2", IsPrinted = false });
            var report = new BestInGroupReport(new List<BestInGroupCertificateModel>
            {
                new BestInGroupCertificateModel(652, 1, "BIG1"),
                new BestInGroupCertificateModel(652, 2, "BIG2")
            }, "BIG");

            // Calling UpdatePrintLog twice must still leave one row per entry and type.
            report.UpdatePrintLog();
            report.UpdatePrintLog();
            // A reprint report for show -2. The expected log has no entry 5 row, so this call adds
            // nothing to show 652's log.
            new BestInGroupReport(new List<BestInGroupCertificateModel> { new BestInGroupCertificateModel(-2, 5, "BIG1") }, "Reprint").UpdatePrintLog();

            // Sorting by EventEntryID makes the comparison independent of storage order.
            var logs = db.GetCertificatePrintLogList().OrderBy(x => x.EventEntryID).ToList();
            Assert.Equal(new[] { "1 BIG1 True", "2 BIG2 True" }, logs.Select(x => $"{x.EventEntryID} {x.CertificateType} {x.IsPrinted}"));
            db.Dispose();
        }

        [Fact]
        public void ChallengeTypesSelectTheDefaultOrElseTheFirst()
        {
            // A known code selects only itself.
            Assert.Equal(new[] { "DogsAust" }, new ChallengeTypes("DogsAust").Where(x => x.IsSelected).Select(x => x.TypeCode));
            // An empty default selects only "Traditional", the fallback when nothing matches.
            Assert.Equal(new[] { "Traditional" }, new ChallengeTypes("").Where(x => x.IsSelected).Select(x => x.TypeCode));
        }

        [Fact]
        public void CertificateModelsCarryTheEntrysNamesPointsDatesAndSignatures()
        {
            var model = LoadEvent(653);
            var signature = Path.Combine(TestSetup.DataHome, "judge1.dat");
            // The signature file holds protected bytes. The model is expected to unprotect them
            // back to 1, 2, 3 in JudgeSignatureData.
            File.WriteAllBytes(signature, EncryptionHelper.Protect(new byte[] { 1, 2, 3 }));
            // JudgeList[0] is Judge One, who is expected as the challenge judge.
            model.EventExportData.JudgeList[0].SignatureFileName = signature;

            var challenge = model.GetChallengeCertificateReportModel(model.EventExportData.Entry(4), "CH");
            // The name and registration number are joined with " / ".
            Assert.Equal("Pug 4 / REG4", challenge.DogNameAndNumber);
            Assert.Equal("Pug", challenge.Dog.Breed.BreedName);
            Assert.Equal("Judge One", challenge.JudgeName);
            Assert.Equal("Sam Secretary", challenge.SecretaryName);
            Assert.Equal(DateTime.Now.Date.ToString("dd MMM yyyy"), challenge.ShowDateName);
            // Points is entry 4's GenderPoints of 7, and for a challenge the display is just that
            // number.
            Assert.Equal(7, challenge.Points);
            Assert.Equal("7", challenge.PointsDisplay);
            Assert.Equal(new byte[] { 1, 2, 3 }, challenge.JudgeSignatureData);

            var entry = model.EventExportData.Entry(3);
            // Picks the group judge through the breed group's JudgeID, set to 2 in LoadEvent.
            var group = model.GetBestInGroupCertificateModel(entry, "BIG1", model.EventExportData.JudgeList.Single(x => x.JudgeID == entry.Dog.Breed.BreedGroup.JudgeID));
            Assert.Equal("Toys", group.GroupName);
            Assert.Equal("Judge Two", group.JudgeName);
            Assert.Equal("Owner 3", group.Dog.Owner.RegisteredName);
            Assert.Equal(DateTime.Now.Date, group.EventDate);
            // Points takes the group points (12), while the display lists breed points then group
            // points, each tagged: "10 (BOB) 12 (BIG)".
            Assert.Equal(12, group.Points);
            Assert.Equal("10 (BOB) 12 (BIG)", group.PointsDisplay);
        }

        [Fact]
        public void ClassCertificatesTakeThePcDateWhenSet()
        {
            var model = LoadEvent(658);
            // A fixed past show date, so a certificate carrying today's date can only have taken
            // the PC date.
            model.EventExportData.Show.ShowDate = new DateTime(2020, 1, 4);
            // The model is built before the flags are set, so the expected PC date must be applied
            // when the report is constructed.
            var certificate = model.GetClassInGroupCertificateModel(model.EventExportData.Entry(3), "CIG", null);
            Settings.Default.UsePCDateForCertificateDate = true;
            Settings.Default.PrintEntireCertificate = true;
            try
            {
                var report = new ClassInGroupReport(new List<ClassInGroupCertificateModel> { certificate }, "Class", new List<DocumentProfile>());

                // EventDate on the report's models is a "dd MMM yyyy" string equal to today.
                Assert.Equal(DateTime.Now.Date.ToString("dd MMM yyyy"), report.CertificateModels.Single().EventDate);
            }
            finally
            {
                Settings.Default.UsePCDateForCertificateDate = false;
                Settings.Default.PrintEntireCertificate = false;
            }
        }

        [Fact]
        public void ReportCommandKeysAreDistinct()
        {
            // Reads each public field of CommandNames.Reports with a null target, as static string
            // constants. A non-string field would fail the cast.
            var keys = typeof(CommandNames.Reports).GetFields().Select(x => (string)x.GetValue(null)).ToList();

            // Distinct keeps the first of each value in order, so the lists differ as soon as any
            // key repeats.
            Assert.Equal(keys, keys.Distinct());
        }

        [Fact]
        public void JudgeSignatureSheetNamesEveryJudge()
        {
            var model = LoadEvent(654);
            // Each model carries only the judge's name.
            var judges = model.EventExportData.JudgeList.Select(x => new JudgeSignatureModel { JudgeName = x.JudgeName }).ToList();

            var text = PdfText(new JudgeSignatureAreaWithJudgeReport(judges, "JudgeSignatureArea").ExportReport(model.GetWorkingDirectory().FullName));

            Assert.Contains("(Judge One)", text);
            Assert.Contains("(Judge Two)", text);
        }

        /// <summary>
        /// The print log is written before the printer is reached; with no printer installed (as
        /// here) the whole certificate's print then fails, which the job reports.
        /// </summary>
        [Fact]
        public void GroupCertificatesJobPrintsBestAndRunnerUpInGroup()
        {
            var model = LoadEvent(656);
            Settings.Default.PrintEntireCertificate = true;
            try
            {
                // Expected to return false because printing fails, even though the print log is
                // written first.
                Assert.False(model.PrintCertificates(1, 1, "Group"));
            }
            finally
            {
                Settings.Default.PrintEntireCertificate = false;
            }

            var logs = model.GetLiteDatabaseService().GetCertificatePrintLogList().OrderBy(x => x.EventEntryID);
            // Group places 1 and 2 give BIG1 for entry 3 and BIG2 for entry 6, which the log
            // records.
            Assert.Equal(new[] { "3 BIG1", "6 BIG2" }, logs.Select(x => $"{x.EventEntryID} {x.CertificateType}"));
        }

        [Fact]
        public void BestOfBreedCertificatesOfAGroupAreOnePdfOfItsBestOfBreedWinners()
        {
            var model = LoadEvent(655);
            Settings.Default.ResultBOBDocumentType = "Traditional";
            try
            {
                // The returned path must lie in the reports directory, and the PDF holds only
                // best-of-breed winners.
                var path = model.ExportChallengeCertificates(1, 1, "BOB");

                Assert.StartsWith(model.GetReportsDirectory().FullName, path);
                var text = PdfText(path);
                Assert.Contains("(Pug 3 / REG3)", text);
                Assert.Contains("(Papillon 6 / REG6)", text);
                // Pug 4 has breed place 2, so it gets no best-of-breed certificate.
                Assert.DoesNotContain("Pug 4", text);
            }
            finally
            {
                Settings.Default.ResultBOBDocumentType = "";
            }
        }

        [Fact]
        public void ChallengePreviewShowsTheLayoutInWholeCertificateMode()
        {
            var model = LoadEvent(657);
            Settings.Default.PrintEntireCertificate = true;
            try
            {
                // The arguments after the model are the document type "Traditional", an empty
                // string, the certificate type "CH" and no document profiles.
                var report = new ChallengeReport(model.GetChallengeCertificateReportModel(model.EventExportData.Entry(4), "CH"), "Traditional", "", "CH", new List<DocumentProfile>());

                // In whole-certificate mode the preview still uses the challenge certificate
                // layout document.
                Assert.IsType<ChallengeCertificateReportDocument>(report.TelerikReportDocument);
                Assert.NotNull(report.CertificateModels);
            }
            finally
            {
                Settings.Default.PrintEntireCertificate = false;
            }
        }

        private static ChallengeBasicReport Card()
        {
            // A single card with a fixed show date at midnight, so any printed time would show as
            // "00:00".
            var card = new ChallengeCertificateForShow { ShowName = "Spring", StateCode = "NSW", EventDate = new DateTime(2026, 3, 14), BreedName = "Pug", JudgeName = "Judge One" };
            return new ChallengeBasicReport(new List<ChallengeCertificateForShow> { card }, "Traditional", "Card");
        }

        /// <summary>
        /// Cards have no certificate template, so in whole-certificate mode they print their layout
        /// (which here finds no printer installed) rather than failing quietly.
        /// </summary>
        [Fact]
        public void PreprintedCardsPrintTheirLayoutInWholeCertificateMode()
        {
            Settings.Default.PrintEntireCertificate = true;
            try
            {
                // The exception is matched by its type name: with no printer installed, printing
                // the layout must raise InvalidPrinterException.
                Assert.Equal("InvalidPrinterException", Assert.ThrowsAny<Exception>(() => Card().PrintReport()).GetType().Name);
            }
            finally
            {
                Settings.Default.PrintEntireCertificate = false;
            }
        }

        [Fact]
        public void PreprintedCardsShowTheDateOnlyInTheCertificateFontSize()
        {
            // Reset to 0 in the finally block.
            Settings.Default.CertificateFontSize = 14;
            try
            {
                var text = PdfText(Card().ExportReport(TestSetup.DataHome));

                // The date is expected in "dd MMM yyyy" form with no time part.
                Assert.Contains("(" + new DateTime(2026, 3, 14).ToString("dd MMM yyyy") + ")", text);
                Assert.DoesNotContain("00:00", text);
                // " 14 Tf" is the PDF set-font operator with size 14, so the text is drawn in the
                // certificate font size.
                Assert.Contains(" 14 Tf", text);
            }
            finally
            {
                Settings.Default.CertificateFontSize = 0;
            }
        }
    }
}
