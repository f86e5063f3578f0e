/*
 * Moves show data between event export files in the Data directory, the server and each event's
 * LiteDB results store, and builds empty certificate reports so their layout items can be read.
 * DownloadEventExport and ImportEventExport place an export file in the Data directory and then
 * pass it to UpdateEventResultsFromEventExport. UpdateEventResults merges a result message into
 * the store. UpdateEventExportFromResults writes the store back into an EventExport and then
 * clears the sent flags. Database services come from GetLiteDatabaseService and are cached in
 * LiteDatabaseServiceList, which DeleteResultsDB empties. Overwrite decisions are asked of the
 * user through blocking message boxes.
 */
using AutoMapper;
using ShowManager.Blazor.Contracts;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Model.Reports;
using ShowManager.Client.Reports;
using ShowManager.Common;
using ShowManager.Server.Data.Contracts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using ShowManager.Client.Model;
using ShowManager.Client.Data.DAL;
using LiteDB;
using log4net;
using EventExport = ShowManager.Catalogue.Data.Contracts.EventExport;
using BreedGenderSection = ShowManager.Catalogue.Data.Contracts.BreedGenderSection;
using CatalogueEntryResult = ShowManager.Client.Data.DAL.CatalogueEntryResult;

namespace ShowManager.Client.Data
{
    public partial class SmClientDomainModel : LocalDomainModelBase, ILocalDomainModel, IDisposable
    {
        /// <summary>
        /// Returns the Telerik document name paired with its report items for a certificate
        /// settings name. Each report is built over an empty model list, so only its layout is read
        /// and no data is bound. Only the challenge-style names use documentType; the group, show
        /// and class reports ignore it. Any name not listed throws NotImplementedException.
        /// </summary>
        public KeyValuePair<string, Dictionary<string, Telerik.Reporting.ReportItem>> GetReportItemDocumentProperties(string certificateSettingsName, string documentType)
        {
            switch (certificateSettingsName)
            {
                // These six names and "CacibDocumentType" below all build the same
                // ChallengeReport, so they differ only through the documentType passed in.
                case "ResultBOBDocumentType":
                case "ResultChallengeDocumentType":
                case "NeuterBOBType":
                case "NeuterChallengeType":
                case "Cacib":
                case "A20DocumentType":
                    var challengeReport = new ChallengeReport(new List<ChallengeCertificateReportModel>(), documentType, "");
                    return new KeyValuePair<string, Dictionary<string, Telerik.Reporting.ReportItem>>(challengeReport.TelerikReportDocument.Name, challengeReport.GetReportItemProperties());
                case "GroupCertificateType":
                    var groupReport = new BestInGroupReport(new List<BestInGroupCertificateModel>(), "");
                    return new KeyValuePair<string, Dictionary<string, Telerik.Reporting.ReportItem>>(groupReport.TelerikReportDocument.Name, groupReport.GetReportItemProperties());
                case "NeuterGroupCertificateType":
                    var neuterGroupReport = new NeuterBestInGroupReport(new List<BestInGroupCertificateModel>(), "");
                    return new KeyValuePair<string, Dictionary<string, Telerik.Reporting.ReportItem>>(neuterGroupReport.TelerikReportDocument.Name, neuterGroupReport.GetReportItemProperties());
                case "ShowCertificateType":
                    var showReport = new BestInShowReport(new List<BestInGroupCertificateModel>(), "");
                    return new KeyValuePair<string, Dictionary<string, Telerik.Reporting.ReportItem>>(showReport.TelerikReportDocument.Name, showReport.GetReportItemProperties());
                case "NeuterBISType":
                    var neuterShowReport = new NeuterBestInShowReport(new List<BestInGroupCertificateModel>(), "");
                    return new KeyValuePair<string, Dictionary<string, Telerik.Reporting.ReportItem>>(neuterShowReport.TelerikReportDocument.Name, neuterShowReport.GetReportItemProperties());
                case "ClassCertificateType":
                    var classReport = new ClassInGroupReport(new List<ClassInGroupCertificateModel>(), "");
                    return new KeyValuePair<string, Dictionary<string, Telerik.Reporting.ReportItem>>(classReport.TelerikReportDocument.Name, classReport.GetReportItemProperties());
                case "CacibDocumentType":
                    var cacibReport = new ChallengeReport(new List<ChallengeCertificateReportModel>(), documentType, "");
                    return new KeyValuePair<string, Dictionary<string, Telerik.Reporting.ReportItem>>(cacibReport.TelerikReportDocument.Name, cacibReport.GetReportItemProperties());
            }
            throw new NotImplementedException("unknown document " + certificateSettingsName);
        }

        /// <summary>
        /// Imports EventExport to DB
        /// </summary>
        /// <param name="exportFile">EventExport File to upload</param>
        public bool ImportEventExport(string exportFile)
        {
            // A null, empty or missing path falls through to return false without any message.
            if (!string.IsNullOrEmpty(exportFile) && File.Exists(exportFile))
            {
                // Re-importing the file that is already loaded is refused. The method shows a
                // message and then still reaches return false.
                if (!string.IsNullOrEmpty(EventExportFile) && EventExportFile == exportFile)
                {
                    MessageBox.Show($"Unable to import the show data. The show with the same Show ID is currently loaded.", "Download Failed", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    var filename = Path.GetFileName(exportFile);
                    // The copy keeps the source file name, so importing a file named like an
                    // existing one replaces that event's data file.
                    var destFile = Path.Combine(StringHelper.GetSpecialDataDirectoryInfo("Data").FullName, filename);
                    var doCopy = true;
                    if (File.Exists(destFile))
                    {
                        // Answering No skips both the copy and the results update. The method
                        // still returns true, so true only means the file was accepted, not that
                        // anything changed.
                        if (MessageBox.Show("Data file already exists, would you like to overwrite the existing file with the new file? Warning, this will delete any results in the existing file.", "File Exists", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                        {
                            doCopy = false;
                        }
                    }
                    if (doCopy)
                    {
                        // The results are rebuilt from the source path, which holds the same bytes
                        // as destFile once this copy succeeds.
                        File.Copy(exportFile, destFile, true);
                        UpdateEventResultsFromEventExport(exportFile);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Downloads EventExport to the data directory from the server
        /// </summary>
        /// <param name="eventID">EventID</param>
        /// <param name="eventPin">EventPin</param>
        public async Task<bool> DownloadEventExport(int eventID, string eventPin)
        {
            try
            {
                Log.Info("In Call Get Event Export");
                // The PIN is trimmed and upper-cased before sending, so " abc1 " is sent as
                // "ABC1".
                Dictionary<string, string> parameters = new Dictionary<string, string>
                {
                    { "eventID", eventID.ToString() },
                    { "eventPin", eventPin.Trim().ToUpper()}
                };
                Log.Info("Before Get Event Export");
                // A transport or server problem comes back in HasError. Exceptions thrown anywhere
                // in the method are caught below and also return false.
                var response = await GetReportServerDataAsync<FileMessage>("Api/Catalogue/GetEventExportNew", parameters);
                Log.Info($"After Response");
                if (response.HasError)
                {
                    Log.Error($"Error Downloading file.");
                    MessageBox.Show("Failed to download event export. " + response.Error);
                    return false;
                }
                else
                {
                    Log.Info($"Got Payload");
                    var model = response.Payload;
                    if (model != null)
                    {
                        var directoryInfo = StringHelper.GetSpecialDataDirectoryInfo("Data");
                        // Slashes become underscores so the server's name cannot add subfolders.
                        // For example, "a/b.dat" is saved as "a_b.dat".
                        model.FileName = model.FileName.Replace("/", "_").Replace("\\", "_");
                        var filePath = Path.GetFullPath(Path.Combine(directoryInfo.FullName, model.FileName));
                        // The trailing separator makes the prefix test exact. Without it, a path
                        // in a sibling folder such as "Data2\x" would pass the check against
                        // "Data". A name like ".." still resolves outside the folder after
                        // GetFullPath and is rejected here.
                        var dataDirectory = directoryInfo.FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                        if (!filePath.StartsWith(dataDirectory, StringComparison.OrdinalIgnoreCase))
                        {
                            Log.Error($"Error Downloading file. Invalid file name.");
                            MessageBox.Show("Failed to download event export. Invalid file name.");
                            return false;
                        }
                        bool createFile = true;
                        // isNewShow records whether the file existed before this download. Judge
                        // signatures are only fetched for a show that has not been downloaded
                        // before.
                        bool isNewShow = true;
                        if (File.Exists(filePath))
                        {
                            isNewShow = false;
                            // Declining keeps the old file and its results untouched, yet the
                            // method still returns true.
                            if (MessageBox.Show("Show Data already exists, would you like to overwrite the existing show data? Warning, this will delete any results in the existing show data.", "Show Exists", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                            {
                                createFile = false;
                            }
                        }
                        if (createFile)
                        {
                            // The steps run in this order: remove the old file, drop the event's
                            // results database and the service cache, write the new bytes, then
                            // rebuild the results from them. Rebuilding before the database is
                            // dropped would mix the old results with the new ones.
                            File.Delete(filePath);
                            DeleteResultsDB(eventID);
                            FileHelper.SaveFileFromBytes(model.FileContents, filePath);
                            UpdateEventResultsFromEventExport(filePath); // uploads event export file to db
                            if (isNewShow)
                            {
                                await DownloadJudgeSignatures(eventID, eventPin);
                            }
                        }

                        return true;
                    }
                }
                // Reached only when the response has no error but its payload is null.
                return false;
            }
            catch (Exception ex)
            {
                // Any failure, including file and database errors, is logged and shown to the
                // user, and reported as false rather than rethrown.
                Log.Fatal(ex.Message.ToString(), ex);
                MessageBox.Show(ex.Message.ToString());
                return false;
            }
        }

        public void DeleteResultsDB(int eventID)
        {
            // The service is obtained, and so cached, just before the whole cache is cleared. The
            // next call for any event therefore builds a fresh service.
            GetLiteDatabaseService(eventID).DeleteDatabase();
            // refresh all database services
            LiteDatabaseServiceList.Clear();
        }

        public bool IsEventValid(int eventID, string eventPIN)
        {
            // The file is matched on the export name's suffix "_<eventID>.eventexport.dat", compared
            // case-insensitively, so event 12 does not match "..._112.eventexport.dat".
            var eventExportFile = StringHelper.GetSpecialDataDirectoryInfo("Data").EnumerateFiles().Where(s => s.Name.ToLower().EndsWith($"_{eventID}.eventexport.dat")).FirstOrDefault();
            // No matching file means the event is not on this machine, so it is reported invalid
            // without asking the server.
            if (eventExportFile == null)
                return false;
            var eventExport = FileHelper.DeSerializeZipFileToObject<EventExport>(eventExportFile.FullName);
            // The PIN comparison ignores case, matching the upper-casing done when downloading.
            return eventExport.Show.ShowPin.ToLower() == eventPIN.ToLower();
        }

        /// <summary>
        /// Rebuilds an export from the event's database. Entries take their working results, both
        /// result tables are copied across, and breed sections take the stored section results. The
        /// settings database is embedded when includeSettingsDB is set. Every result is then
        /// flagged as not sent, whatever the flag's value.
        /// </summary>
        public void UpdateEventExportFromResults(EventExport eventExport, bool includeSettingsDB)
        {
            var dbService = GetLiteDatabaseService(eventExport.Show.ShowID);
            var eventResults = dbService.GetCatalogueEntryResults();
            var eventBaseResults = dbService.GetBaseCatalogueEntryResults();

            // Entries are updated from the working results only. The base results travel
            // separately in BaseEventEntryResultList.
            UpdateEntryListFromDbResult(eventResults, eventExport);
            eventExport.EventEntryResultList = Mapper.Map<List<CatalogueEntryResult>, List<Catalogue.Data.Contracts.EventEntryResult>>(eventResults);
            eventExport.BaseEventEntryResultList = Mapper.Map<List<CatalogueEntryResult>, List<Catalogue.Data.Contracts.EventEntryResult>>(eventBaseResults);

            // Only section rows flagged IsResult are copied. Rows without that flag leave the
            // export's section values as they were.
            var breedGenderResultList = dbService.FindBreedGenderSectionResults(x => x.IsResult);

            // add missing BreedGenderSections
            FillBreedSections(eventExport);

            // update eventExport with breedgendersectionresult data
            foreach (var bgs in breedGenderResultList.GroupBy(x => x.BreedID))
            {
                // Rows are grouped by breed so each breed is looked up once, then each row is
                // matched to a section by BreedSectionID and Gender. A row with no matching
                // section is skipped.
                var thisBreed = eventExport.BreedList.Where(x => x.BreedID == bgs.Key).FirstOrDefault();
                bgs.ToList().ForEach(b =>
                {
                    var breedGenderSection = thisBreed.BreedGenderSections.Where(x => x.BreedSectionID == b.BreedSectionID && x.Gender == b.Gender).FirstOrDefault();
                    if (breedGenderSection != null)
                    {
                        breedGenderSection.WinnerEntryResultStatusID = b.WinnerEntryResultStatusID;
                        breedGenderSection.SecondEntryResultStatusID = b.SecondEntryResultStatusID;
                        breedGenderSection.CacibWinnerEntryResultStatusID = b.CacibWinnerEntryResultStatusID;
                        breedGenderSection.CacibSecondEntryResultStatusID = b.CacibSecondEntryResultStatusID;
                        breedGenderSection.ClientModifiedDateTime = b.ClientModifiedDateTime;
                        breedGenderSection.ServerModifiedDateTime = b.ServerModifiedDateTime;
                        breedGenderSection.StewardModifiedDateTime = b.StewardModifiedDateTime;
                        breedGenderSection.IsResult = b.IsResult;
                    }
                });
            }
            if (includeSettingsDB)
            {
                // Both the document profiles and the raw settings database file travel with the
                // export when includeSettingsDB is set.
                LiteDatabaseService dbServiceSettings = GetLiteDatabaseSettingsService();
                List<DAL.DocumentProfile> documentProfiles = dbServiceSettings.GetDocumentProfileList();
                eventExport.DocumentProfileList = Mapper.Map<List<DAL.DocumentProfile>, List<Catalogue.Data.Contracts.DocumentProfile>>(documentProfiles);
                var dbPath = dbServiceSettings.GetDatabasePath();
                dbServiceSettings.Dispose();
                LiteDatabaseServiceList.Remove(0);

                if (File.Exists(dbPath))
                {
                    // The settings file is read only after the service has been disposed, which
                    // releases its open database.
                    eventExport.SettingsDatabase = File.ReadAllBytes(dbServiceSettings.GetDatabasePath());
                }
            }
            // This runs after the export is built, so each stored entry and section result ends up
            // marked unsent.
            ResetResultsUploaded(eventExport.Show.ShowID);
        }

        /// <summary>
        /// Copies the stored results into the export's entries, matched by EventEntryID.
        /// </summary>
        public void UpdateEntryListFromDbResult(List<CatalogueEntryResult> results, EventExport eventExport)
        {
            foreach (var entry in eventExport.EntryList)
            {
                // An entry with no stored result keeps its export values. If two results share an
                // EventEntryID, only the first is applied.
                var result = results.FirstOrDefault(x => x.EventEntryID == entry.EventEntryID);
                if (result != null)
                    Mapper.Map(result, entry);
            }
        }

        /// <summary>
        /// Marks every stored result of the event as not yet sent to the server.
        /// </summary>
        public void ResetResultsUploaded(int eventID)
        {
            // All rows are loaded, changed in memory and written back in one Update per table. The
            // using block disposes the database handle afterwards.
            using (var db = GetLiteDatabaseService(eventID).GetLiteDatabase())
            {
                var results = db.GetCatalogueEntryResultTable().FindAll().ToList();
                results.ForEach(x => x.IsSentToServer = false);
                db.GetCatalogueEntryResultTable().Update(results);

                var sectionResults = db.GetBreedGenderResultTable().FindAll().ToList();
                sectionResults.ForEach(x => x.IsSentToServer = false);
                db.GetBreedGenderResultTable().Update(sectionResults);
            }
        }

        /// <summary>
        /// Marks every certificate of the event as not printed.
        /// </summary>
        public void ResetPrintLog(int eventID)
        {
            using (var db = GetLiteDatabaseService(eventID).GetLiteDatabase())
            {
                // Same load, change and write-back pattern as ResetResultsUploaded, applied to the
                // print log.
                var logs = db.GetCertificatePrintLogTable().FindAll().ToList();
                logs.ForEach(x => x.IsPrinted = false);
                db.GetCertificatePrintLogTable().Update(logs);
            }
        }

        public void CheckForUpdateEventResultsFromEventExport()
        {
            // Uses the default database service rather than one for a given event ID.
            var eventExportResults = GetLiteDatabaseService().GetCatalogueEntryResults();
            // The export is only replayed into an empty results table, so results that already
            // exist are never overwritten by this call.
            if (!eventExportResults.Any())
            {
                UpdateEventResultsFromEventExport(EventExportFile);
            }
        }
        /// <summary>
        /// Merges a result message (the server's or a steward's) into the event's stored results
        /// and works out the points again.
        /// </summary>
        public void UpdateEventResults(EventResultMessage eventResultMessage)
        {
            // All writes below go through this one event's service, so section rows take its
            // EventID.
            var dbService = GetLiteDatabaseService(eventResultMessage.EventID);
            // Both the working table (false) and the base table (true) take the message's results,
            // the two sets UpdateEventExportFromResults writes out.
            UpdateResultFromEventResultMessage(eventResultMessage, EventExportData, dbService, false);
            UpdateResultFromEventResultMessage(eventResultMessage, EventExportData, dbService, true);

            // The section back-fill of UpdateEventExportFromResults, applied to the loaded
            // EventExportData.
            FillBreedSections();

            // The context is disposed at the end of the block, and points are worked out only
            // after that.
            using (var context = dbService.GetLiteDatabase())
            {
                var bgTable = context.GetBreedGenderResultTable();
                var bgList = bgTable.FindAll().ToList();
                // An empty table takes every section result from the message in one bulk insert. A
                // table with rows is merged item by item instead.
                if (bgList.Count() == 0)
                {
                    var data = Mapper.Map<List<ShowManager.Blazor.Contracts.BreedGenderSectionResult>, List<DAL.BreedGenderSectionResult>>(eventResultMessage.BreedGenderSectionResultList);
                    // update db
                    data.ForEach(x =>
                    {
                        x.EventID = dbService.EventID;
                        // Rows that arrive in a message are flagged as already sent, so they are
                        // not uploaded again.
                        x.IsSentToServer = true;
                    });
                    dbService.InsertBreedGenderSectionResults(data);
                }
                else
                {
                    // update data
                    foreach (var bgs in eventResultMessage.BreedGenderSectionResultList)
                    {
                        // Rows are matched on the key that GetBreedGenderSectionKey builds from
                        // the message item.
                        var breedgender = bgList.Where(x => x.Id == bgs.GetBreedGenderSectionKey()).FirstOrDefault();
                        if (breedgender == null)
                        {
                            // A new row is inserted first and then falls through to the same
                            // assignments and Update as an existing row. The stored copy therefore
                            // ends up with the message's values and IsSentToServer set to true.
                            breedgender = Mapper.Map<ShowManager.Blazor.Contracts.BreedGenderSectionResult, DAL.BreedGenderSectionResult>(bgs);
                            breedgender.EventID = dbService.EventID;
                            bgTable.Insert(breedgender);
                        }

                        breedgender.WinnerEntryResultStatusID = bgs.WinnerEntryResultStatusID;
                        breedgender.SecondEntryResultStatusID = bgs.SecondEntryResultStatusID;
                        breedgender.CacibWinnerEntryResultStatusID = bgs.CacibWinnerEntryResultStatusID;
                        breedgender.CacibSecondEntryResultStatusID = bgs.CacibSecondEntryResultStatusID;
                        breedgender.ClientModifiedDateTime = bgs.ClientModifiedDateTime;
                        breedgender.ServerModifiedDateTime = bgs.ServerModifiedDateTime;
                        breedgender.StewardModifiedDateTime = bgs.StewardModifiedDateTime;
                        breedgender.IsSentToServer = true;
                        breedgender.IsResult = bgs.IsResult;
                        bgTable.Update(breedgender);
                    }
                }
            }
            // Runs after both entry tables and the section results are updated, so the points
            // reflect the merged data.
            CalculatePoints();
        }
    }
}
