// Stand-in for the ShowManager server's event storage: the events/<eventID>/ folders of the data folder (see ServerProgram.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;
using ShowManager.Blazor.Contracts;

namespace ShowManager.Server.Stub
{
    /// <summary>
    /// A request that fails with the given status code and plain-text message.
    /// </summary>
    public class ServerError : Exception
    {
        public ServerError(int statusCode, string message)
            : base(message)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; }
    }

    /// <summary>
    /// The results kept for one event in results.json.
    /// </summary>
    public class StoredResults
    {
        public Dictionary<int, CatalogueEntryResult> CatalogueEntryResults { get; set; } = new Dictionary<int, CatalogueEntryResult>();
        public Dictionary<string, BreedGenderSectionResult> BreedGenderSectionResults { get; set; } = new Dictionary<string, BreedGenderSectionResult>();
    }

    public class EventStore
    {
        public const string EventFileSuffix = ".EventExport.dat";

        public static readonly JsonSerializerOptions FileJsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web)
        {
            PropertyNamingPolicy = null,
            WriteIndented = true
        };

        // Every write into the event folders goes through this lock, so HTTP calls and hub calls
        // do not interleave on the same files.
        private readonly object _syncRoot = new object();

        public EventStore(string dataFolder, string apiKey, string checksumID)
        {
            DataFolder = Path.GetFullPath(dataFolder);
            ApiKey = apiKey ?? string.Empty;
            ChecksumID = checksumID ?? string.Empty;
            Directory.CreateDirectory(DataFolder);
        }

        public string DataFolder { get; }
        public string ApiKey { get; }
        public string ChecksumID { get; }

        public static string Checksum(string id, DateTime sendDateTime)
        {
            var text = id + "|" + sendDateTime.ToString("yyyyMMddHHmm", CultureInfo.InvariantCulture);
            return Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(text)));
        }

        /// <summary>
        /// Checks apiKey, sendDateTime and checkSum of a request; returns null when they pass,
        /// otherwise the reason.
        /// </summary>
        public string CheckRequestKeys(IQueryCollection query)
        {
            if (!string.Equals(query["apiKey"].ToString(), ApiKey, StringComparison.Ordinal))
                return "Invalid API key.";

            if (!DateTime.TryParseExact(query["sendDateTime"].ToString(), "dd-MMM-yyyy HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out var sendDateTime))
                return "Invalid or missing sendDateTime.";

            if (!string.Equals(query["checkSum"].ToString(), Checksum(ChecksumID, sendDateTime), StringComparison.OrdinalIgnoreCase))
                return "Invalid checksum.";

            return null;
        }

        public string GetPath(params string[] parts)
        {
            return Path.Combine(new[] { DataFolder }.Concat(parts).ToArray());
        }

        public string GetEventFolder(int eventID)
        {
            return GetPath("events", eventID.ToString(CultureInfo.InvariantCulture));
        }

        public static string Timestamp()
        {
            return DateTime.UtcNow.ToString("yyyyMMdd-HHmmss-fff", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads EventID and EventPin from the query (names are case-insensitive).
        /// </summary>
        public static int ReadEventID(IQueryCollection query, out string eventPin)
        {
            eventPin = query["eventPin"].ToString();
            if (!int.TryParse(query["eventID"].ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var eventID) || eventID <= 0)
                throw new ServerError(400, "Missing or invalid event ID.");
            return eventID;
        }

        /// <summary>
        /// The event's current export file, or null when it has none.
        /// </summary>
        public string FindEventFile(int eventID)
        {
            var folder = GetEventFolder(eventID);
            if (!Directory.Exists(folder))
                return null;

            return new DirectoryInfo(folder).GetFiles("*" + EventFileSuffix)
                .OrderByDescending(x => x.LastWriteTimeUtc)
                .Select(x => x.FullName)
                .FirstOrDefault();
        }

        /// <summary>
        /// Reads the JSON entry of an event export zip.
        /// </summary>
        public static JObject ReadEventJson(byte[] fileBytes)
        {
            try
            {
                using (var zip = new ZipArchive(new MemoryStream(fileBytes), ZipArchiveMode.Read))
                {
                    var entry = zip.Entries.FirstOrDefault(x => x.Length > 0 && x.Name.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
                        ?? zip.Entries.FirstOrDefault(x => x.Length > 0);
                    if (entry == null)
                        throw new ServerError(400, "The event export file is empty.");

                    using (var reader = new StreamReader(entry.Open(), Encoding.UTF8))
                    {
                        return JObject.Parse(reader.ReadToEnd());
                    }
                }
            }
            catch (ServerError)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ServerError(400, "The event export file could not be read: " + ex.Message);
            }
        }

        public static JToken GetValue(JToken token, string name)
        {
            return (token as JObject)?.GetValue(name, StringComparison.OrdinalIgnoreCase);
        }

        public static int GetShowID(JObject eventJson)
        {
            var value = GetValue(GetValue(eventJson, "Show"), "ShowID");
            return value == null || value.Type == JTokenType.Null ? 0 : value.Value<int>();
        }

        public static string GetShowString(JObject eventJson, string name)
        {
            var value = GetValue(GetValue(eventJson, "Show"), name);
            return value == null || value.Type == JTokenType.Null ? null : value.ToString();
        }

        public static List<JObject> GetList(JObject eventJson, string name)
        {
            return (GetValue(eventJson, name) as JArray)?.OfType<JObject>().ToList() ?? new List<JObject>();
        }

        public static void CheckPin(JObject eventJson, string eventPin)
        {
            var showPin = GetShowString(eventJson, "ShowPin");
            if (string.IsNullOrEmpty(eventPin) || !string.Equals(showPin?.Trim(), eventPin.Trim(), StringComparison.OrdinalIgnoreCase))
                throw new ServerError(403, "Invalid event ID or PIN.");
        }

        /// <summary>
        /// Loads the event's current file and checks the PIN against it.
        /// </summary>
        public JObject LoadEvent(int eventID, string eventPin, out string eventFile)
        {
            eventFile = FindEventFile(eventID);
            if (eventFile == null)
                throw new ServerError(404, $"Event {eventID} not found.");

            var eventJson = ReadEventJson(File.ReadAllBytes(eventFile));
            CheckPin(eventJson, eventPin);
            return eventJson;
        }

        /// <summary>
        /// Checks an uploaded event export and makes it the event's current file; with
        /// keepBackup a copy also goes to backups/.
        /// </summary>
        public void StoreEventExport(int eventID, string eventPin, byte[] fileBytes, bool keepBackup)
        {
            if (fileBytes == null || fileBytes.Length == 0)
                throw new ServerError(400, "No event export file received.");

            var uploaded = ReadEventJson(fileBytes);

            lock (_syncRoot)
            {
                var currentFile = FindEventFile(eventID);
                if (currentFile != null)
                    CheckPin(ReadEventJson(File.ReadAllBytes(currentFile)), eventPin);
                else
                    CheckPin(uploaded, eventPin);

                var showID = GetShowID(uploaded);
                if (showID != eventID)
                    throw new ServerError(400, $"The uploaded event export is for event {showID}, not event {eventID}.");

                var folder = GetEventFolder(eventID);
                Directory.CreateDirectory(folder);

                if (keepBackup)
                {
                    var backupFolder = Path.Combine(folder, "backups");
                    Directory.CreateDirectory(backupFolder);
                    File.WriteAllBytes(Path.Combine(backupFolder, Timestamp() + EventFileSuffix), fileBytes);
                }

                var exportName = GetShowString(uploaded, "ExportName");
                if (string.IsNullOrWhiteSpace(exportName))
                    exportName = eventID.ToString(CultureInfo.InvariantCulture);
                foreach (var c in Path.GetInvalidFileNameChars().Concat(new[] { '/', '\\' }))
                    exportName = exportName.Replace(c, '_');

                var tempFile = Path.Combine(folder, "upload.tmp");
                File.WriteAllBytes(tempFile, fileBytes);
                foreach (var oldFile in Directory.GetFiles(folder, "*" + EventFileSuffix))
                    File.Delete(oldFile);
                File.Move(tempFile, Path.Combine(folder, exportName + EventFileSuffix), true);
            }
        }

        public string SaveEventFile(int eventID, string subFolder, string fileName, byte[] contents)
        {
            lock (_syncRoot)
            {
                var folder = Path.Combine(GetEventFolder(eventID), subFolder);
                Directory.CreateDirectory(folder);
                var path = Path.Combine(folder, fileName);
                File.WriteAllBytes(path, contents);
                return path;
            }
        }

        private static DateTime LatestChange(BaseResult row)
        {
            return Latest(row.ClientModifiedDateTime, row.StewardModifiedDateTime);
        }

        private static DateTime LatestChange(BreedGenderSectionResult row)
        {
            return Latest(row.ClientModifiedDateTime, row.StewardModifiedDateTime);
        }

        private static DateTime Latest(DateTime? client, DateTime? steward)
        {
            var a = client ?? DateTime.MinValue;
            var b = steward ?? DateTime.MinValue;
            return a > b ? a : b;
        }

        public static string GetSectionKey(int eventID, BreedGenderSectionResult row)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", eventID, row.BreedID, row.BreedSectionID, row.Gender ? 1 : 0);
        }

        /// <summary>
        /// Merges the message's rows into results.json (a stored row whose latest client or
        /// steward change is newer than the incoming row's is kept) and returns all stored rows.
        /// Rows for entries the event does not have are first taken out of the message, so they
        /// are neither stored nor passed on by the hub.
        /// </summary>
        public EventResultMessage MergeResults(int eventID, string eventPin, EventResultMessage incoming)
        {
            var entryIDs = GetList(LoadEvent(eventID, eventPin, out _), "EntryList").Select(x => GetValue(x, "EventEntryID")?.Value<int>()).ToList();
            incoming?.CatalogueEntryResultList?.RemoveAll(x => x != null && !entryIDs.Contains(x.EventEntryID));

            lock (_syncRoot)
            {
                var folder = GetEventFolder(eventID);
                Directory.CreateDirectory(folder);
                var resultsFile = Path.Combine(folder, "results.json");

                var stored = File.Exists(resultsFile)
                    ? JsonSerializer.Deserialize<StoredResults>(File.ReadAllText(resultsFile), FileJsonOptions) ?? new StoredResults()
                    : new StoredResults();
                var now = DateTime.UtcNow;

                foreach (var row in incoming?.CatalogueEntryResultList ?? new List<CatalogueEntryResult>())
                {
                    if (row == null)
                        continue;
                    if (stored.CatalogueEntryResults.TryGetValue(row.EventEntryID, out var old) && LatestChange(old) > LatestChange(row))
                        continue;
                    row.ServerModifiedDateTime = now;
                    stored.CatalogueEntryResults[row.EventEntryID] = row;
                }

                foreach (var row in incoming?.BreedGenderSectionResultList ?? new List<BreedGenderSectionResult>())
                {
                    if (row == null)
                        continue;
                    var key = GetSectionKey(eventID, row);
                    if (stored.BreedGenderSectionResults.TryGetValue(key, out var old) && LatestChange(old) > LatestChange(row))
                        continue;
                    row.ServerModifiedDateTime = now;
                    stored.BreedGenderSectionResults[key] = row;
                }

                var tempFile = resultsFile + ".tmp";
                File.WriteAllText(tempFile, JsonSerializer.Serialize(stored, FileJsonOptions));
                File.Move(tempFile, resultsFile, true);

                return new EventResultMessage
                {
                    EventID = eventID,
                    EventPIN = eventPin,
                    CatalogueEntryResultList = stored.CatalogueEntryResults.OrderBy(x => x.Key).Select(x => x.Value).ToList(),
                    BreedGenderSectionResultList = stored.BreedGenderSectionResults.OrderBy(x => x.Key, StringComparer.Ordinal).Select(x => x.Value).ToList()
                };
            }
        }
    }
}
