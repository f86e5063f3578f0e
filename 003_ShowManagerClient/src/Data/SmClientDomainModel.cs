/*
 * Client-side data layer for one loaded show event at a time. It keeps the event's zipped export
 * file and the data read from it, opens one LiteDatabaseService per event ID with key 0 used for
 * settings, and exchanges events, results, certificates, signatures and document profiles with the
 * ShowManager server over HTTP. Event data is read lazily from EventExportFile, so loading another
 * event means setting the path and clearing EventExportData. SyncEventExportToShowManager does
 * exactly that and then restores the caller's event. Every server request builds its URI through
 * GenerateShowManagerURI with GetDefaultShowManagerUrlParams, which adds the API key, a UTC send
 * time and a checksum of that time to the query string. Downloaded certificate data and document
 * profiles go into the settings store, and signatures go into the JudgeSignature folder.
 */
using AutoMapper;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Data.DAL;
using ShowManager.Client.Messages;
using ShowManager.Client.Model;
using ShowManager.Client.Model.Reports;
using ShowManager.Client.Properties;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Reporting;
using ShowManager.Common;
using ShowManager.Client.Reports;
using ShowManager.Server.Data.Contracts.Reports;

namespace ShowManager.Client.Data
{
    public partial class SmClientDomainModel : LocalDomainModelBase, ILocalDomainModel, IDisposable
    {

        /// <summary>
        /// Both web clients are null until their properties first create them, and Dispose releases
        /// whichever were created.
        /// </summary>
        private CookieAwareWebClient _webClient;
        /// <summary>
        /// Shared by every server request below. Those requests pass absolute URIs from
        /// GenerateShowManagerURI, so the base address set at creation does not decide where they
        /// go.
        /// </summary>
        private HttpClient _httpClient;
        /// <summary>
        /// The event file's data, read from EventExportFile on first use and kept until set to
        /// null.
        /// </summary>
        public Catalogue.Data.Contracts.EventExport EventExportData
        {
            get
            {
                // The getter reads the file only when nothing is cached and a path is set. With no
                // path it returns null, so callers that go on to read .Show throw a
                // NullReferenceException.
                if (_eventExport == null && !string.IsNullOrEmpty(_eventExportFile))
                    _eventExport = FileHelper.DeSerializeZipFileToObject<Catalogue.Data.Contracts.EventExport>(_eventExportFile);
                return _eventExport;
            }
            // Assigning null drops the cached data, and the next read reloads it from whatever
            // EventExportFile holds at that moment.
            set { _eventExport = value; }
        }

        /// <summary>
        /// Changing the path alone does not reload anything: a cached EventExportData stays in use
        /// until it is also set to null.
        /// </summary>
        public string EventExportFile
        {
            get { return _eventExportFile; }
            set { _eventExportFile = value; }
        }

        /// <summary>
        /// Keyed by event ID, with 0 used for the settings store. Entries are created on demand by
        /// GetLiteDatabaseService and disposed together with the model.
        /// </summary>
        public Dictionary<int, LiteDatabaseService> LiteDatabaseServiceList { get; set; } = new Dictionary<int, LiteDatabaseService>();
        private ConcurrentQueue<SendResultMessageQueue> SendResultsMessageQueue = new ConcurrentQueue<SendResultMessageQueue>();
        Catalogue.Data.Contracts.EventExport _eventExport;
        string _eventExportFile;

        public SmClientDomainModel()
        {
        }

        /// <summary>
        /// Disposes every cached database service and both clients. The dictionary keeps its
        /// entries, so the services must not be fetched from it again after this.
        /// </summary>
        public override void Dispose()
        {
            foreach (var service in LiteDatabaseServiceList.Values)
                service.Dispose();
            _httpClient?.Dispose();
            _webClient?.Dispose();
        }

        public CookieAwareWebClient WebClient
        {
            get
            {
                // If construction throws, the exception is swallowed and null is returned, and the
                // next access tries again.
                if (_webClient == null)
                    try
                    {
                        _webClient = new CookieAwareWebClient();
                    }
                    catch (Exception)
                    {

                    }

                return _webClient;
            }
        }

        public List<Client.Data.DAL.DocumentProfile> GetDocumentProfileList()
        {
            // Document profiles live in the settings store (key 0), not in the per-event store.
            return GetLiteDatabaseSettingsService().GetDocumentProfileList();
        }

        public LiteDatabaseService GetLiteDatabaseSettingsService()
        {
            return GetLiteDatabaseService(0);
        }
        public LiteDatabaseService GetLiteDatabaseService()
        {
            // Needs a loaded event, because it reads EventExportData.Show.ShowID; with no event
            // file set this throws.
            return GetLiteDatabaseService(EventExportData.Show.ShowID);
        }
        public LiteDatabaseService GetLiteDatabaseService(int eventID)
        {
            // Get-or-create: the first call for an ID constructs and caches a service, and later
            // calls return that same instance.
            if (!LiteDatabaseServiceList.ContainsKey(eventID))
                LiteDatabaseServiceList.Add(eventID, new LiteDatabaseService(eventID));

            return LiteDatabaseServiceList[eventID];
        }


        /// <summary>
        /// Copies every result field of a previously saved event file onto the loaded event's
        /// entries, matching them by ExhibitNumber. Loaded entries with no match in the old file
        /// keep their results, and old entries with no match are ignored.
        /// </summary>
        internal void MergeResults(string fileName)
        {
            var oldResults = FileHelper.DeSerializeZipFileToObject<Catalogue.Data.Contracts.EventExport>(fileName);

            // Both files must be for the same show. Otherwise nothing is changed and the exception
            // reaches the caller.
            if (oldResults.Show.ShowID != EventExportData.Show.ShowID)
            {
                throw new Exception("Unable to merge results as they are for different shows.");
            }
            else
            {
                oldResults.EntryList.ForEach(old =>
                {
                    // If the loaded event holds duplicate exhibit numbers, only the first match
                    // receives the old results.
                    var newEntry = this.EventExportData.EntryList.Where(x => x.ExhibitNumber == old.ExhibitNumber).FirstOrDefault();

                    if (newEntry != null)
                    {
                        newEntry.BreedPlaceNumber = old.BreedPlaceNumber;
                        newEntry.ClassInBreed = old.ClassInBreed;
                        newEntry.OverallPuppyWinner = old.OverallPuppyWinner;
                        newEntry.OverallGroupPuppyWinner = old.OverallGroupPuppyWinner;
                        newEntry.OverallShowPuppyWinner = old.OverallShowPuppyWinner;
                        newEntry.ClassInGroup = old.ClassInGroup;
                        newEntry.ClassInShow = old.ClassInShow;
                        newEntry.ClassPlaceNumber = old.ClassPlaceNumber;
                        newEntry.EntryResultStatusID = old.EntryResultStatusID;
                        newEntry.EntryResultStatus = old.EntryResultStatus;
                        newEntry.GenderPlaceNumber = old.GenderPlaceNumber;
                        newEntry.GroupPlaceNumber = old.GroupPlaceNumber;
                        newEntry.BreedPoints = old.BreedPoints;
                        newEntry.GenderPoints = old.GenderPoints;
                        newEntry.GroupPoints = old.GroupPoints;
                        newEntry.ShowPoints = old.ShowPoints;
                        newEntry.ShowPlaceNumber = old.ShowPlaceNumber;
                        newEntry.SpecialClassPlaceNumber = old.SpecialClassPlaceNumber;
                        newEntry.ChallengePrinted = old.ChallengePrinted;
                        newEntry.CacibPrinted = old.CacibPrinted;
                        newEntry.A20Printed = old.A20Printed;
                        newEntry.CacibPlaceNumber = old.CacibPlaceNumber;
                        newEntry.Qualification = old.Qualification;
                        newEntry.BreedClassResultStatusID = old.BreedClassResultStatusID;
                        newEntry.GroupResultStatusID = old.GroupResultStatusID;
                        newEntry.GroupClassResultStatusID = old.GroupClassResultStatusID;
                        newEntry.ShowResultStatusID = old.ShowResultStatusID;
                        newEntry.ShowClassResultStatusID = old.ShowClassResultStatusID;
                        newEntry.Comments = old.Comments;
                    }
                });

                // BreedList is taken whole from the old file, so breed-level data changed since
                // that file was saved is replaced rather than merged.
                this.EventExportData.BreedList = oldResults.BreedList;

                // The merged data is written back to disk right away, and into the results store,
                // which the results screens, certificates and sync read.
                SaveEventExportDataToFile(true);
                UpdateEventResultsFromEventExport(EventExportFile);
            }
        }

        /// <summary>
        /// Writes the event data to its file. With backUp the file as it stood is first copied into
        /// today's folder under BackUp, which Cleanup prunes.
        /// </summary>
        public void SaveEventExportDataToFile(bool backUp = true)
        {
            if (backUp && File.Exists(EventExportFile))
            {
                var backupDir = Common.StringHelper.GetSpecialDataDirectoryInfo("BackUp", DateTime.Now.ToString("yyyyMMdd"));
                File.Copy(EventExportFile, Path.Combine(backupDir.FullName, $"{DateTime.Now:HHmmssfff}_{Path.GetFileName(EventExportFile)}"), true);
            }
            // Serializing EventExportData goes through the getter, so the data is loaded from the
            // file first if it is not cached.
            FileHelper.SerializeObjectToZipFile(EventExportData, EventExportFile);
        }

        /// <summary>
        /// The event files in the data folder.
        /// </summary>
        public Task<List<EventFileModel>> GetEventFileListTaskAsync()
        {
            // Runs on the thread pool. The suffix test lower-cases the name, so a file ending in
            // ".EventExport.DAT" is listed as well.
            return Task.Run(() => Common.StringHelper.GetSpecialDataDirectoryInfo("Data").EnumerateFiles()
                .Where(x => x.Name.ToLower().EndsWith(".eventexport.dat"))
                .Select(x => new EventFileModel(x)).ToList());
        }

        /// <summary>
        /// Stores a judge's signature image (a .dat file is read unprotected), in black and white
        /// with a transparent background when asked, and returns the stored file.
        /// </summary>
        public string SaveJudgeImageFile(int judgeID, string srcPath, bool removeBackground)
        {
            var imageBytes = File.ReadAllBytes(srcPath);
            // The extension test is case-sensitive, so a source ending in ".DAT" is read as plain
            // image bytes.
            if (srcPath.EndsWith(".dat"))
                imageBytes = EncryptionHelper.Unprotect(imageBytes);

            if (removeBackground)
            {
                // The image is decoded from the bytes and converted, and the streams are disposed
                // before the converted bytes replace the originals.
                using (var ms = new MemoryStream(imageBytes))
                using (var image = System.Drawing.Image.FromStream(ms))
                {
                    imageBytes = ImageHelper.ConvertImageToBlackAndWhite(image);
                }
            }
            // Named by the judge ID alone, unlike the per-event files that SaveJudgeImageFiles
            // names judgeID_eventID.
            return SaveJudgeImage(judgeID, judgeID.ToString(), imageBytes);
        }

        /// <summary>
        /// Stores the signatures the server sent for an event, one file per judge named
        /// {judgeID}_{eventID}, which the event's load matches to the judge by its leading number.
        /// </summary>
        public bool SaveJudgeImageFiles(List<Catalogue.Data.Contracts.Judge> judges, int eventID)
        {
            // Judges with no signature are skipped. The method returns true once the loop
            // completes, and a failed write throws instead of returning false.
            foreach (var judge in judges.Where(x => x.JudgeSignature != null))
            {
                SaveJudgeImage(judge.JudgeID, $"{judge.JudgeID}_{eventID}", judge.JudgeSignature);
            }
            return true;
        }

        /// <summary>
        /// Writes the image as JudgeSignature/{fileName}.png, or protected as {fileName}.dat when
        /// signatures are encrypted, and gives the loaded event's judge that file.
        /// </summary>
        private string SaveJudgeImage(int judgeID, string fileName, byte[] imageBytes)
        {
            // The setting is read on every save, so switching it affects only later files. An
            // existing file with the other extension stays where it is.
            var encrypt = Settings.Default.EncryptSignature;
            var path = Path.Combine(Common.StringHelper.GetSpecialDataDirectoryInfo("JudgeSignature").FullName, fileName + (encrypt ? ".dat" : ".png"));
            File.WriteAllBytes(path, encrypt ? EncryptionHelper.Protect(imageBytes) : imageBytes);

            // The null-conditional allows saving with no event loaded, in which case only the file
            // is written. When an event is loaded, only the in-memory judge gets the new path, and
            // the event file changes only on its next save.
            var judge = EventExportData?.JudgeList.FirstOrDefault(x => x.JudgeID == judgeID);
            if (judge != null)
                judge.SignatureFileName = path;
            return path;
        }

        public HttpClient HttpClient
        {
            get
            {
                // Created on first use from ShowManagerServerURL with a three-minute timeout. The
                // URL is fixed at that point, so a later settings change only takes effect once a
                // new client is assigned through the setter.
                if (_httpClient == null)
                {
                    _httpClient = new HttpClient
                    {
                        BaseAddress = new Uri(ShowManagerServerURL),
                        Timeout = new TimeSpan(0, 3, 0)
                    };
                }
                return _httpClient;
            }
            set
            {
                _httpClient = value;
            }
        }

        public HubConnection GetStewardHubConnection()
        {
            // Each call builds a new connection to the /clientHub endpoint that is not started
            // yet. The caller must start it and dispose of it.
            return new HubConnectionBuilder()
                .WithUrl($"{StewardServerURL}/clientHub")
                .Build();
        }

        /// <summary>
        /// The certificates the stored results of the loaded event earn that the print log does
        /// not hold as printed.
        /// </summary>
        public List<CertificatePrintLog> GetCertificatesToPrint()
        {
            var dbService = GetLiteDatabaseService();
            // The printed log is loaded once, and each earned type is then checked against it by
            // entry and certificate type. For example, a normal-section result with
            // BreedPlaceNumber 1 and CacibPlaceNumber 2 earns BOB and CACIB2. If the log already
            // holds BOB as printed for that entry, only a CACIB2 row is returned.
            var printed = dbService.FindCertificatePrintLog(x => x.IsPrinted);
            return dbService.GetCatalogueEntryResults()
                .SelectMany(result => GetEarnedCertificateTypes(result.BreedSectionID, result.BreedPlaceNumber, result.GenderPlaceNumber, result.CacibPlaceNumber, EventExportData.Show.A20Show)
                    .Where(type => !printed.Any(x => x.EventEntryID == result.EventEntryID && x.CertificateType == type))
                    .Select(type => new CertificatePrintLog { EventEntryID = result.EventEntryID, CertificateType = type }))
                .ToList();
        }

        /// <summary>
        /// The certificates placings earn: best of breed for the breed winner, else challenge for
        /// the winner of its sex (the neuter ones outside the normal section), CACIB or reserve
        /// CACIB, and A20 for the winner of its sex in the normal section at an A20 show.
        /// </summary>
        public static List<string> GetEarnedCertificateTypes(int breedSectionID, int breedPlaceNumber, int genderPlaceNumber, int cacibPlaceNumber, bool a20Show)
        {
            // Only the normal section gets the BOB, CH and A20 types; any other section ID takes
            // the neuter types.
            var normal = breedSectionID == Constants.BreedSections.Normal;
            var earned = new List<string>();
            // Breed winner and sex winner are exclusive. An entry first in breed gets only BOB or
            // BNOB, even when it is also first of its sex.
            if (breedPlaceNumber == 1)
                earned.Add(normal ? Constants.CertificateTypes.BOB : Constants.CertificateTypes.BNOB);
            else if (genderPlaceNumber == 1)
                earned.Add(normal ? Constants.CertificateTypes.CH : Constants.CertificateTypes.NCH);
            // CACIB does not depend on the breed result. Places other than 1 and 2 add nothing.
            if (cacibPlaceNumber == 1)
                earned.Add(Constants.CertificateTypes.CACIB1);
            else if (cacibPlaceNumber == 2)
                earned.Add(Constants.CertificateTypes.CACIB2);
            // A20 can stack with BOB. For example, a normal-section entry with breed place 1,
            // gender place 1 and CACIB place 1 at an A20 show earns BOB, CACIB1 and A20.
            if (a20Show && normal && genderPlaceNumber == 1)
                earned.Add(Constants.CertificateTypes.A20);
            return earned;
        }

        public string StewardServerURL
        {
            // Evaluated on every access, so a settings change reaches the next hub connection
            // without a restart.
            get
            {
                // A StewardServerURL setting, when set, points the client at another server.
                if (!string.IsNullOrEmpty(Settings.Default.StewardServerURL))
                    return Settings.Default.StewardServerURL;

                return "https://steward.dogshow.example";
            }
        }

        public string ShowManagerServerURL
        {
            get
            {
                // This sets TLS 1.2 for the whole process every time the URL is read. It happens
                // before the HttpClient is first built with the URL.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                string url = "https://dogshow.example";
                // The region default is chosen first so that the setting checked next can still
                // replace it.
                if (Common.Features.IsNewZealand)
                    url = "https://nz.dogshow.example";
                // A ShowManagerServerURL setting, when set, points the client at another server.
                if (!string.IsNullOrEmpty(Settings.Default.ShowManagerServerURL))
                    url = Settings.Default.ShowManagerServerURL;

                return url;
            }
        }

        private bool HasInternetConnection()
        {
            // Sends one ping with a 32-byte buffer and a one-second timeout to a public host. Any
            // exception, including a failed name lookup, is logged and gives false. A network that
            // blocks ICMP therefore reports no connection.
            try
            {
                using (Ping myPing = new Ping())
                {
                    string host = "google.com";
                    byte[] buffer = new byte[32];
                    int timeout = 1000;
                    PingOptions pingOptions = new PingOptions();
                    PingReply reply = myPing.Send(host, timeout, buffer, pingOptions);
                    return reply.Status == IPStatus.Success;
                }
            }
            catch (Exception ex)
            {
                Log.Fatal(ex.Message, ex);
                return false;
            }
        }

        public bool CheckForInternetConnection()
        {
            return true;                            
        }

        public DirectoryInfo GetReportsDirectory()
        {
            // Both folders are per show, keyed by the loaded event's ShowID, so they need a loaded
            // event.
            return Common.StringHelper.GetSpecialDataDirectoryInfo("Reports", EventExportData.Show.ShowID.ToString());
        }

        public DirectoryInfo GetWorkingDirectory()
        {
            return Common.StringHelper.GetSpecialDataDirectoryInfo("Working", EventExportData.Show.ShowID.ToString());
        }

        public async Task<AppVersion> GetAppVersion()
        {
            var args = new Dictionary<string, string>();
            // The appID picks the release channel the server reports. The New Zealand build takes
            // precedence over the beta setting.
            if (Common.Features.IsNewZealand)
            {
                args.Add("appID", "NZShowManagerClient");
            }
            else if (ShowManager.Client.Properties.Settings.Default.IsBeta)
            {
                args.Add("appID", "ShowManagerClientBeta");
            }
            else
            {
                args.Add("appID", "ShowManagerClient");
            }

            var url = GenerateShowManagerURI("Api/Public/GetAppVersion", GetDefaultShowManagerUrlParams(args));

            var responseMessage = await HttpClient.GetAsync(url.ToString());
            // The response status is not checked here. The body is read as AppVersion whatever the
            // status, and the .Result call blocks until the read finishes.
            return responseMessage.Content.ReadAsAsync<AppVersion>().Result;
        }

        public void Cleanup()
        {
            // An empty sub-name gives the BackUp root, whose subfolders are the per-day folders
            // that SaveEventExportDataToFile writes into.
            var backupDir = Common.StringHelper.GetSpecialDataDirectoryInfo("BackUp", "");
            // Backup folders created earlier than six months before now are deleted together with
            // their contents.
            var sixMonthsAgo = DateTime.Now.AddMonths(-6);

            var directories = backupDir.GetDirectories();
            foreach (var directory in directories)
            {
                if (directory.CreationTime < sixMonthsAgo)
                    directory.Delete(true);
            }

            var judgeSignDir = Common.StringHelper.GetSpecialDataDirectoryInfo("JudgeSignature", "");
            // Signature files are judged by LastAccessTime, so a file read within the last 14 days
            // is kept and older ones are deleted.
            var fourteenDaysAgo = DateTime.Now.AddDays(-14);

            foreach (var image in judgeSignDir.GetFiles())
            {
                if (image.LastAccessTime < fourteenDaysAgo)
                    image.Delete();
            }
        }

        public async Task<bool> CertificateVersionNeedsUpdate()
        {
            var url = GenerateShowManagerURI("Api/Public/GetCertificateVersion", GetDefaultShowManagerUrlParams(null));

            var responseMessage = await HttpClient.GetAsync(url.ToString());
            var certificateVersion = responseMessage.Content.ReadAsAsync<AppVersion>().Result;

            // new Version throws if the stored value is not a valid version string.
            var storedVersion = new Version(GetAppSetting("CertificateVersion").SettingValue);

            return certificateVersion.CurrentVersion > storedVersion;
        }

        public AppSetting GetAppSetting(string settingName)
        {
            using (var dal = GetLiteDatabaseSettingsService())
            {
                var appSettings = dal.GetAppSettings();
                var appSetting = appSettings.FirstOrDefault(x => x.SettingName == settingName);

                if (appSetting == null)
                {
                    appSetting = new AppSetting { SettingName = settingName };

                    if (settingName == "CertificateVersion")
                        appSetting.SettingValue = "0.0.0.0";

                    dal.InsertAppSetting(appSetting);
                }

                return appSetting;
            }
        }

        public void UpdateAppSetting(AppSetting appSetting)
        {
            using (var dal = GetLiteDatabaseSettingsService())
            { 
                dal.UpdateAppSetting(appSetting);
            }
        }

        /// <summary>
        /// The certificate list, the pack and the server's version are fetched in that order.
        /// certificates.dat is written before the version fetch, while the settings store changes
        /// only at the end. If anything fails before that point, the stored version stays old, so
        /// CertificateVersionNeedsUpdate still returns true.
        /// </summary>
        public async Task UpdateCertificateData()
        {
            try
            {
                var response = await this.GetReportServerDataAsync<List<PrintCertificate>>("Api/Catalogue/DownloadCertificateData");

                var certificatePack = await this.GetReportServerDataAsync("Api/Catalogue/DownloadCertificatePack");

                var zip = FileHelper.UnZipFile(certificatePack); //Will throw an exception if no certificates exist.

                var certificatePackBytes = FileHelper.BytesToZip(zip);


                var appPath = Common.StringHelper.GetSpecialDataDirectoryInfo("Data", "");

                FileHelper.SaveFileFromBytes(certificatePackBytes, Path.Combine(appPath.FullName, "certificates.dat"));


                var url = GenerateShowManagerURI("Api/Public/GetCertificateVersion", GetDefaultShowManagerUrlParams(null));
                var responseMessage = await HttpClient.GetAsync(url.ToString());
                var certificateVersion = responseMessage.Content.ReadAsAsync<AppVersion>().Result;

                var appSetting = GetAppSetting("CertificateVersion");

                using (var dal = GetLiteDatabaseSettingsService())
                {
                    // Deleting everything before inserting replaces the whole certificate list, so
                    // certificates the server no longer sends disappear locally.
                    dal.DeleteAllPrintCertificates();
                    dal.InsertPrintCertificate(response.Payload);

                    appSetting.SettingValue = certificateVersion.CurrentVersion.ToString();
                    dal.UpdateAppSetting(appSetting);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public async Task CheckForUpdate()
        {
            // The update check runs only when the ping succeeds. Any failure in the version fetch
            // is logged and swallowed, so the caller carries on.
            if (HasInternetConnection())
            {
                try
                {
                    var webVersion = await GetAppVersion();

                    if (webVersion != null)
                        Log.DebugFormat("Web version,Current: {0} Min: {1}", webVersion.CurrentVersion, webVersion.MinVersion);

                    var entryAssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;
                    Log.DebugFormat("App version: {0}", entryAssemblyVersion);

                    if (webVersion != null)
                    {
                        // Below the minimum version, the callback shuts the app down whatever the
                        // answer, opening the download link first on Yes. Below only the current
                        // version, the app keeps running unless the user chooses to download. For
                        // example, with app 2.4.5, minimum 2.4 and current 2.5, the optional
                        // prompt is shown.
                        if (entryAssemblyVersion < webVersion.MinVersion)
                        {
                            var notify = new DialogMessage("A required update of the application has been detected, Please install the new update before running the application. Would you like to download the update now?", (result) =>
                            {
                                if (result == MessageBoxResult.Yes)
                                    Process.Start(new ProcessStartInfo(webVersion.MinVersionUrl) { UseShellExecute = true });

                                Application.Current.Shutdown();
                            })
                            {
                                Button = MessageBoxButton.YesNo,
                                Caption = "Required Update",
                                Icon = MessageBoxImage.Question
                            };
                            // The dialog goes out through the MVVM Light messenger, and whichever
                            // view is registered for DialogMessage shows it and calls back with
                            // the answer.
                            Messenger.Default.Send(notify);
                        }
                        else if (entryAssemblyVersion < webVersion.CurrentVersion)
                        {
                            var notify = new DialogMessage("A new version of the application has been detected, would you like to download the new version?", (result) =>
                            {
                                if (result == MessageBoxResult.Yes)
                                {
                                    Process.Start(new ProcessStartInfo(webVersion.CurrentVersionUrl) { UseShellExecute = true });
                                    Application.Current.Shutdown();
                                }
                            })
                            {
                                Button = MessageBoxButton.YesNo,
                                Caption = "New App Version",
                                Icon = MessageBoxImage.Question
                            };
                            Messenger.Default.Send(notify);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex.Message.ToString(), ex);
                }
            }
        }

        public Dictionary<string, string> GetDefaultShowManagerUrlParams(Dictionary<string, string> additionalParams = null)
        {
            // One UTC timestamp, formatted to the minute as day-month name-year and hours:minutes,
            // is both sent and used in the checksum, so the two values match. A fresh timestamp
            // and checksum are made on each call.
            var sendDateTime = DateTime.UtcNow;

            var dict = new Dictionary<string, string>();
            dict.Add("apiKey", ShowManager.Common.StringHelper.GetSecureAppSetting("ApiKey"));
            dict.Add("sendDateTime", sendDateTime.ToString("dd-MMM-yyyy HH:mm"));
            dict.Add("checkSum", Common.EncryptionHelper.GenerateChecksum(ShowManager.Client.Properties.Settings.Default.ChecksumID, sendDateTime));

            if (additionalParams != null)
                additionalParams.ToList().ForEach(x => dict.Add(x.Key, x.Value));

            return dict;
        }

        public async Task<string> SendStateBodyFiles(int showID, string showPin, byte[] zipFile)
        {
            if (CheckForInternetConnection())
            {
                var args = new Dictionary<string, string>();
                args.Add("EventID", EventExportData.Show.ShowID.ToString());
                args.Add("EventPin", EventExportData.Show.ShowPin.ToString());
                // The zip is posted as raw bytes. A failure status throws with the server's
                // message; otherwise the server's string answer is returned.
                return await this.UploadDataResultAsync<string>("Api/Catalogue/UploadStateBodyFiles", zipFile, args);
            }
            else
            {
                return "Error Sending Files, No internet.";
            }
        }

        /// <summary>
        /// Takes the server's event (entries, classes, breeds, judges) into the event file and the
        /// local store, sends the event's results not yet sent (all of them when forced) and takes
        /// back the server's results, which hold the newest of both, into the local store. The
        /// unsent results are read before the server's event replaces the stored ones, so they
        /// are kept; nothing local changes unless both requests succeed. The event is read from
        /// its file for the sync; what was loaded before is loaded again after.
        /// </summary>
        public async Task SyncEventExportToShowManager(EventFileModel eventFile, bool force = false)
        {
            // The caller's file path is saved, and the cache and path are switched to eventFile,
            // so every EventExportData read below comes from the file being synced. The finally
            // block clears the cache again so the previous event reloads on its next use.
            var loadedFile = EventExportFile;
            EventExportData = null;
            EventExportFile = eventFile.EventFileInfo.FullName;
            try
            {
                // Results are read from this event's store before anything is replaced. With
                // force, every result is resent, not only those not yet marked as sent.
                var dbService = GetLiteDatabaseService(eventFile.EventID);
                var message = new Blazor.Contracts.EventResultMessage
                {
                    EventID = eventFile.EventID,
                    EventPIN = EventExportData.Show.ShowPin,
                    CatalogueEntryResultList = Mapper.Map<List<DAL.CatalogueEntryResult>, List<Blazor.Contracts.CatalogueEntryResult>>(dbService.GetCatalogueEntryResults().Where(x => force || !x.IsSentToServer).ToList()),
                    BreedGenderSectionResultList = Mapper.Map<List<DAL.BreedGenderSectionResult>, List<Blazor.Contracts.BreedGenderSectionResult>>(dbService.GetBreedGenderSectionResults().Where(x => force || !x.IsSentToServer).ToList())
                };

                // GetEventArgs reads the ID and PIN from the event loaded above, so the request
                // names the synced event rather than the caller's.
                var serverEvent = await GetReportServerDataAsync<Server.Data.Contracts.FileMessage>("Api/Catalogue/GetEventExportNew", GetEventArgs());
                if (serverEvent.HasError)
                    throw new HttpRequestException(serverEvent.Error);

                var response = await PostReportServerDataAsync<Blazor.Contracts.EventResultMessage, Blazor.Contracts.EventResultMessage>("Api/Catalogue/SyncEventResults", message, GetEventArgs());
                if (response.HasError)
                    throw new HttpRequestException(response.Error);

                // The event file is overwritten with the server's copy, and the cache is cleared
                // so the following reads see the new contents. The event's own results are applied
                // first and the server's sync response on top of them.
                FileHelper.SaveFileFromBytes(serverEvent.Payload.FileContents, EventExportFile);
                EventExportData = null;
                UpdateEventResultsFromEventExport(EventExportFile);
                UpdateEventResults(response.Payload);
            }
            finally
            {
                EventExportData = null;
                EventExportFile = loadedFile;
            }
        }

        /// <summary>
        /// Uploads the loaded event with its results and the settings database as a backup.
        /// </summary>
        public Task<bool> SendEventExportBackupToShowManager()
        {
            return UploadEventExport("Api/Catalogue/UploadEventExportBackup", true);
        }

        /// <summary>
        /// Uploads the loaded event with its results.
        /// </summary>
        public Task<bool> SendEventExportToShowManager()
        {
            return UploadEventExport("Api/Catalogue/UploadEventExport", false);
        }

        /// <summary>
        /// Asks the server to publish the marked catalogue of the results uploaded before and email
        /// the judges; the server's answer, or the error.
        /// </summary>
        public async Task<string> PublishMarkedCatalogueEmailJudges(int showID, string showPin)
        {
            // The body is an empty string; the event is identified only by the query parameters.
            var args = new Dictionary<string, string> { { "EventID", showID.ToString() }, { "EventPin", showPin } };
            var response = await PostReportServerDataAsync<string, string>("Api/Catalogue/PublishMarkedCatalogueEmailJudges", string.Empty, args);
            return response.HasError ? "Error: " + response.Error : response.Payload;
        }

        /// <summary>
        /// The loaded event, read again from its file with the stored results (and the settings
        /// database when asked), zipped and posted; false when it fails.
        /// </summary>
        private async Task<bool> UploadEventExport(string path, bool includeSettingsDB)
        {
            try
            {
                // A fresh copy is read from disk instead of the cached EventExportData, so merging
                // the results into it leaves the loaded event unchanged. In-memory changes not yet
                // saved to the file are not uploaded.
                var eventExport = FileHelper.DeSerializeZipFileToObject<Catalogue.Data.Contracts.EventExport>(EventExportFile);
                UpdateEventExportFromResults(eventExport, includeSettingsDB);
                return await UploadDataResultAsync<bool>(path, FileHelper.SerializeObjectToZip(eventExport), GetEventArgs());
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// The loaded event's ID and PIN as request parameters.
        /// </summary>
        private Dictionary<string, string> GetEventArgs()
        {
            // Needs a loaded event; with none set, the read of .Show throws.
            return new Dictionary<string, string>
            {
                { "EventID", EventExportData.Show.ShowID.ToString() },
                { "EventPin", EventExportData.Show.ShowPin }
            };
        }

        public NameValueCollection GetDefaultShowManagerNVC()
        {
            // Default parameters with no extras, copied pair by pair into a NameValueCollection;
            // each call carries a new send time and checksum.
            var args = GetDefaultShowManagerUrlParams();

            var newCollection = new NameValueCollection();
            foreach (var item in args)
            {
                newCollection.Add(item.Key, item.Value);
            }

            return newCollection;
        }

        public Uri GenerateShowManagerURI(string path, Dictionary<string, string> parameters)
        {
            var baseUrl = ShowManagerServerURL;
            // The URI is built from the current server URL. For example, the path
            // Api/Public/GetAppVersion becomes <server>/Api/Public/GetAppVersion, followed by the
            // query string when parameters are given.
            var url = new Uri($"{baseUrl}/{path}");

            if (parameters != null)
                return url.AddQueryString(parameters);
            else
                return url;
        }

        /// <summary>
        /// GET of a server path returning JSON; a failure status gives HasError with the server's
        /// message.
        /// </summary>
        public async Task<ClientResponse<T>> GetReportServerDataAsync<T>(string path, Dictionary<string, string> args = null)
        {
            // The given args are added to the default authentication parameters before the URI is
            // built.
            var responseMessage = await HttpClient.GetAsync(GenerateShowManagerURI(path, GetDefaultShowManagerUrlParams(args)));
            return await ReadClientResponse<T>(responseMessage);
        }

        /// <summary>
        /// GET of a server path returning a file; a failure status throws.
        /// </summary>
        public async Task<byte[]> GetReportServerDataAsync(string path)
        {
            var responseMessage = await HttpClient.GetAsync(GenerateShowManagerURI(path, GetDefaultShowManagerUrlParams()));
            // The bytes are read only after a success status has been confirmed.
            await EnsureServerSuccess(responseMessage);
            return await responseMessage.Content.ReadAsByteArrayAsync();
        }

        /// <summary>
        /// POST of a JSON body; true when the server accepts it.
        /// </summary>
        public async Task<bool> PostReportServerResultAsync<T>(string path, T body)
        {
            var responseMessage = await HttpClient.PostAsJsonAsync(GenerateShowManagerURI(path, GetDefaultShowManagerUrlParams()).ToString(), body);
            // The response body is discarded; only the status code decides the result.
            return responseMessage.IsSuccessStatusCode;
        }

        /// <summary>
        /// POST of a JSON body with a JSON answer; a failure status gives HasError with the
        /// server's message.
        /// </summary>
        public async Task<ClientResponse<T>> PostReportServerDataAsync<TBody, T>(string path, TBody body, Dictionary<string, string> args)
        {
            var responseMessage = await HttpClient.PostAsJsonAsync(GenerateShowManagerURI(path, GetDefaultShowManagerUrlParams(args)).ToString(), body);
            return await ReadClientResponse<T>(responseMessage);
        }

        /// <summary>
        /// POST of a file; the server's JSON answer, or an exception with its message on failure.
        /// </summary>
        public async Task<T> UploadDataResultAsync<T>(string path, byte[] data, Dictionary<string, string> args)
        {
            var responseMessage = await HttpClient.PostAsync(GenerateShowManagerURI(path, GetDefaultShowManagerUrlParams(args)), new ByteArrayContent(data));
            await EnsureServerSuccess(responseMessage);
            return await responseMessage.Content.ReadAsAsync<T>();
        }

        private static async Task<ClientResponse<T>> ReadClientResponse<T>(HttpResponseMessage responseMessage)
        {
            // On success the body is read as T. Otherwise the body text becomes Error and Payload
            // keeps the default value of T.
            if (responseMessage.IsSuccessStatusCode)
                return new ClientResponse<T> { Payload = await responseMessage.Content.ReadAsAsync<T>() };

            return new ClientResponse<T> { HasError = true, Error = await responseMessage.Content.ReadAsStringAsync() };
        }

        private static async Task EnsureServerSuccess(HttpResponseMessage responseMessage)
        {
            // The server's body text becomes the exception message.
            if (!responseMessage.IsSuccessStatusCode)
                throw new HttpRequestException(await responseMessage.Content.ReadAsStringAsync());
        }

        public async Task<bool> DownloadJudgeSignatures()
        {
            // Uses the loaded event's ID and PIN, so an event must be loaded.
            return await DownloadJudgeSignatures(EventExportData.Show.ShowID, EventExportData.Show.ShowPin);
        }
        public async Task<bool> DownloadJudgeSignatures(int eventID, string eventPin)
        {
            // Returns true only when the server answered with a list and every signature was
            // written. Server errors and exceptions are shown in a message box and return false.
            try
            {
                var args = new Dictionary<string, string>();
                args.Add("eventID", eventID.ToString());
                args.Add("eventPin", eventPin);

                var response = await this.GetReportServerDataAsync<List<Catalogue.Data.Contracts.Judge>>("Api/Catalogue/GetJudgeSignature", args);

                if (response.HasError)
                {
                    Log.Error("Error Downloading Judge Signatures.");
                    MessageBox.Show("Failed to download Judge Signatures. " + response.Error);
                }
                else
                {
                    // A successful response with a null payload also returns false, with no
                    // message shown.
                    if (response.Payload != null)
                        return SaveJudgeImageFiles(response.Payload, eventID);
                }

                return false;
            }
            catch (Exception ex)
            {
                Log.Fatal(ex.Message.ToString(), ex);
                MessageBox.Show(ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Download document profiles from server and insert into local db.
        /// </summary>
        public async Task<bool> DownloadDocumentProfiles()
        {
            try
            {
                // Sends no event parameters, since profiles are not tied to one event.
                var response = await this.GetReportServerDataAsync<List<Catalogue.Data.Contracts.DocumentProfile>>("Api/Catalogue/GetDocumentProfiles");

                if (response.HasError)
                {
                    Log.Error("Error Downloading Document Profiles.");
                    MessageBox.Show("Failed to download Document Profiles. " + response.Error);
                }
                else
                {
                    if (response.Payload != null)
                    {
                        InsertDocumentProfiles(response.Payload);

                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                Log.Fatal(ex.Message.ToString(), ex);
                MessageBox.Show(ex.Message.ToString());    
                return false;
            }
        }

        public void InsertDocumentProfiles(List<Catalogue.Data.Contracts.DocumentProfile> documentProfiles)
        {
            // Maps the profiles to the local type. For each imported profile, a stored profile
            // with the same Id is deleted and the converted profile is inserted. Stored profiles
            // absent from the import are kept.
            var profiles = Mapper.Map<List<Catalogue.Data.Contracts.DocumentProfile>, List<Client.Data.DAL.DocumentProfile>>(documentProfiles);

            using (var db = GetLiteDatabaseSettingsService())
            {
                var documentProfileCol = db.GetDocumentProfiles();

                //We have to delete old and insert new because otherwise old fields have no way of being removed.

                var existingProfiles = documentProfileCol.FindAll().ToList();

                foreach (var importProfile in profiles)
                {
                    if (existingProfiles.Any(x => x.Id == importProfile.Id))
                        documentProfileCol.Delete(importProfile.Id);

                    //Convert the document profile to actual if it isnt already.
                    //(Converting the document profile makes manual position for below certificates under certainn circumstances)
                    ConvertDocumentProfileToActual(importProfile);

                    // Profiles are inserted only after conversion, so every imported profile is
                    // stored with IsActualPosition set.
                    documentProfileCol.Insert(importProfile);
                }
            }
        }

        public void ConvertDocumentProfileToActual(Client.Data.DAL.DocumentProfile documentProfile)
        {
            // Brings a profile to absolute positions taken from the report template selected by
            // its certificate setting. A relative profile has each matched field's template X and
            // Y added to its adjustments and is then marked actual. For example, a template X of
            // 1.25 with an adjustment of 0.10 gives an XAdjustment of 1.35, rounded to two places.
            if (documentProfile.IsActualPosition)
            {
                // Widths are filled only when no field has any width. A profile in which even one
                // field has a width is left as it is.
                bool fieldsHaveWidth = documentProfile.DocumentFieldSettings.Any(x => x.Width > 0);

                //If any of the fields dont have width with refresh will be ignored. Need to convert the profile back to being only actual values.
                if (!fieldsHaveWidth)
                {
                    // CertificateSettingName is used as a settings key, and a name with no
                    // matching setting makes the settings indexer throw.
                    var setting = (string)Properties.Settings.Default[documentProfile.CertificateSettingName];
                    var properties = GetReportItemDocumentProperties(documentProfile.CertificateSettingName, setting);

                    foreach (var field in properties.Value)
                    {
                        var cleanFieldName = GetCleanReportFieldName(field.Key); //If we convert the field names in the reports, We will need to clean them here. Currently just billingitems

                        var fieldMatch = documentProfile.DocumentFieldSettings.Where(x => x.FieldName == cleanFieldName).FirstOrDefault();

                        // Only fields still at width 0 take the template width, rounded to two
                        // decimal places.
                        if (fieldMatch != null && fieldMatch.Width == 0)
                            fieldMatch.Width = Math.Round((decimal)field.Value.Width.Value, 2);
                    }
                }
            }
            else
            {
                var setting = (string)Properties.Settings.Default[documentProfile.CertificateSettingName];
                var properties = GetReportItemDocumentProperties(documentProfile.CertificateSettingName, setting);

                foreach (var field in properties.Value)
                {
                    var cleanFieldName = GetCleanReportFieldName(field.Key); //If we convert the field names in the reports, We will need to clean them here. Currently just billingitems

                    var fieldMatch = documentProfile.DocumentFieldSettings.Where(x => x.FieldName == cleanFieldName).FirstOrDefault();

                    if (fieldMatch != null)
                    {
                        fieldMatch.XAdjustment = Math.Round((decimal)field.Value.Location.X.Value + fieldMatch.XAdjustment, 2);
                        fieldMatch.YAdjustment = Math.Round((decimal)field.Value.Location.Y.Value + fieldMatch.YAdjustment, 2);
                    }
                }

                // Marking the profile actual after adding the offsets means a later conversion
                // takes the first branch and does not add the template positions a second time.
                documentProfile.IsActualPosition = true;
            }
        }

        private string GetCleanReportFieldName (string fieldName)
        {
            // Strips "= " and "fields." from a report expression, case-insensitively. For example,
            // "= Fields.OwnerName" becomes "OwnerName". These are regex patterns, so the dot in
            // "fields." matches any character.
            fieldName = Regex.Replace(fieldName, "= ", "", RegexOptions.IgnoreCase);
            fieldName = Regex.Replace(fieldName, "fields.", "", RegexOptions.IgnoreCase);

            return fieldName;
        }

        /// <summary>
        /// Get the name of the report and its report items (eg. textbox) for a cetifcate or billingitems document.
        /// </summary>
        /// <param name="certificateSettingsName">The certificate SM setting for the document. (Type of certificate)</param>
        /// <param name="documentType">The Telerik ReportTemplate</param>
        /// <returns></returns>
        public KeyValuePair<string, List<string>> GetReportDocumentProperties(string certificateSettingsName, string documentType)
        {
            // Each report is built with an empty data list only to read its template name and item
            // list. The five challenge-style settings and CacibDocumentType all use
            // ChallengeReport with the given template, while the group, show and class reports
            // take no documentType. An unknown setting name throws.
            switch (certificateSettingsName)
            {
                case "ResultBOBDocumentType":
                case "ResultChallengeDocumentType":
                case "NeuterBOBType":
                case "NeuterChallengeType":
                case "Cacib":
                    var challengeReport = new ChallengeReport(new List<ChallengeCertificateReportModel>(), documentType, "");
                    return new KeyValuePair<string, List<string>>(challengeReport.TelerikReportDocument.Name, challengeReport.GetReportProperties());
                case "GroupCertificateType":
                    var groupReport = new BestInGroupReport(new List<BestInGroupCertificateModel>(), "");
                    return new KeyValuePair<string, List<string>>(groupReport.TelerikReportDocument.Name, groupReport.GetReportProperties());
                case "NeuterGroupCertificateType":
                    var neuterGroupReport = new NeuterBestInGroupReport(new List<BestInGroupCertificateModel>(), "");
                    return new KeyValuePair<string, List<string>>(neuterGroupReport.TelerikReportDocument.Name, neuterGroupReport.GetReportProperties());
                case "ShowCertificateType":
                    var showReport = new BestInShowReport(new List<BestInGroupCertificateModel>(), "");
                    return new KeyValuePair<string, List<string>>(showReport.TelerikReportDocument.Name, showReport.GetReportProperties());
                case "NeuterBISType":
                    var neuterShowReport = new NeuterBestInShowReport(new List<BestInGroupCertificateModel>(), "");
                    return new KeyValuePair<string, List<string>>(neuterShowReport.TelerikReportDocument.Name, neuterShowReport.GetReportProperties());
                case "ClassCertificateType":
                    var classReport = new ClassInGroupReport(new List<ClassInGroupCertificateModel>(), "");
                    return new KeyValuePair<string, List<string>>(classReport.TelerikReportDocument.Name, classReport.GetReportProperties());
                case "CacibDocumentType":
                    var cacibReport = new ChallengeReport(new List<ChallengeCertificateReportModel>(), documentType, "");
                    return new KeyValuePair<string, List<string>>(cacibReport.TelerikReportDocument.Name, cacibReport.GetReportProperties());
                default:
                    throw new NotImplementedException("unknown document " + certificateSettingsName);
            }
        }
    }
}
