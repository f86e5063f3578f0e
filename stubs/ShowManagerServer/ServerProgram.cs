// Stand-in for the ShowManager web server (and the steward hub), written from the client's calls only.
//
// Configuration (command line or config keys):
//   --urls http://127.0.0.1:<port>   --DataFolder <path> (default ./ServerData)   --ApiKey <key>   --ChecksumID <id>
//
// Every request under /Api carries apiKey, sendDateTime (UTC, "dd-MMM-yyyy HH:mm", invariant culture) and
// checkSum = lowercase hex SHA-256 of UTF-8 "<ChecksumID>|<sendDateTime as yyyyMMddHHmm>"; otherwise 401.
// Success is 200 with JSON (property names as declared) or raw bytes; failure is 4xx/5xx with a plain-text message.
//
// Data folder layout:
//   appversion-<appID>.json, appversion.json      {"CurrentVersion","MinVersion","CurrentVersionUrl","MinVersionUrl"}, served as stored
//   certificateversion.json                       same shape, served as stored
//   certificates/printcertificates.json           JSON array of Reports.PrintCertificate
//   certificates/certificates.zip                 zip of the certificate template PDFs
//   signatures/<JudgeID>.png                      judge signature images
//   events/<eventID>/<name>.EventExport.dat       the event's current export file: a zip with one JSON entry (the event
//                                                 export; Show.ShowID, Show.ShowPin, Show.ExportName, JudgeList, EntryList)
//   events/<eventID>/backups/<timestamp>.EventExport.dat   copies kept by UploadEventExportBackup
//   events/<eventID>/results.json                 results kept per event: CatalogueEntryResults keyed by EventEntryID (only
//                                                 entries of the event's EntryList), BreedGenderSectionResults keyed by
//                                                 "<EventID>.<BreedID>.<BreedSectionID>.<0|1>"
//   events/<eventID>/published.json               written by PublishMarkedCatalogueEmailJudges
//   events/<eventID>/outbox/<timestamp>-judge-<JudgeID>.txt   the email each judge would get
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using ShowManager.Blazor.Contracts;
using ShowManager.Server.Data.Contracts;
using ShowManager.Server.Data.Contracts.Reports;

namespace ShowManager.Server.Stub
{
    public static class ServerProgram
    {
        public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web)
        {
            PropertyNamingPolicy = null
        };

        public static void Main(string[] args)
        {
            CreateApp(args).Run();
        }

        public static WebApplication CreateApp(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            var store = new EventStore(builder.Configuration["DataFolder"] ?? "ServerData", builder.Configuration["ApiKey"], builder.Configuration["ChecksumID"]);

            builder.WebHost.ConfigureKestrel(options => options.Limits.MaxRequestBodySize = null);
            builder.Services.AddSingleton(store);
            builder.Services.AddSignalR(options => options.MaximumReceiveMessageSize = 64 * 1024 * 1024)
                .AddJsonProtocol(options => options.PayloadSerializerOptions.PropertyNamingPolicy = null);

            var app = builder.Build();

            app.Use(async (context, next) =>
            {
                if (context.Request.Path.StartsWithSegments("/Api", StringComparison.OrdinalIgnoreCase))
                {
                    var error = store.CheckRequestKeys(context.Request.Query);
                    if (error != null)
                    {
                        context.Response.StatusCode = 401;
                        context.Response.ContentType = "text/plain; charset=utf-8";
                        await context.Response.WriteAsync(error);
                        return;
                    }
                }
                await next();
            });

            MapPublic(app, store);
            MapCatalogue(app, store);
            app.MapHub<ClientHub>("/clientHub");

            return app;
        }

        private static void MapPublic(WebApplication app, EventStore store)
        {
            Get(app, "/Api/Public/GetAppVersion", context =>
            {
                var appID = context.Request.Query["appID"].ToString();
                if (appID.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || appID.Contains(".."))
                    throw new ServerError(400, "Invalid appID.");

                var path = store.GetPath("appversion-" + appID + ".json");
                if (appID.Length == 0 || !File.Exists(path))
                    path = store.GetPath("appversion.json");

                return StoredJson(path, "No app version is available.");
            });

            Get(app, "/Api/Public/GetCertificateVersion", context =>
                StoredJson(store.GetPath("certificateversion.json"), "No certificate version is available."));
        }

        private static void MapCatalogue(WebApplication app, EventStore store)
        {
            Get(app, "/Api/Catalogue/DownloadCertificateData", context =>
            {
                var path = store.GetPath("certificates", "printcertificates.json");
                if (!File.Exists(path))
                    throw new ServerError(404, "No certificate data is available.");

                var certificates = JsonSerializer.Deserialize<List<PrintCertificate>>(File.ReadAllText(path), JsonOptions) ?? new List<PrintCertificate>();
                return Results.Json(certificates, JsonOptions);
            });

            Get(app, "/Api/Catalogue/DownloadCertificatePack", context =>
            {
                var path = store.GetPath("certificates", "certificates.zip");
                if (!File.Exists(path))
                    throw new ServerError(404, "No certificate pack is available.");

                return Results.Bytes(File.ReadAllBytes(path), "application/octet-stream");
            });

            Get(app, "/Api/Catalogue/GetEventExportNew", context =>
            {
                var eventID = EventStore.ReadEventID(context.Request.Query, out var eventPin);
                store.LoadEvent(eventID, eventPin, out var eventFile);

                var message = new FileMessage
                {
                    FileName = Path.GetFileName(eventFile),
                    FileContents = File.ReadAllBytes(eventFile)
                };
                return Results.Json(message, JsonOptions);
            });

            Get(app, "/Api/Catalogue/GetJudgeSignature", context =>
            {
                var eventID = EventStore.ReadEventID(context.Request.Query, out var eventPin);
                var eventJson = store.LoadEvent(eventID, eventPin, out _);

                var judges = new List<object>();
                foreach (var judge in EventStore.GetList(eventJson, "JudgeList"))
                {
                    var judgeID = EventStore.GetValue(judge, "JudgeID")?.Value<int>() ?? 0;
                    var fileName = judgeID + ".png";
                    var path = store.GetPath("signatures", fileName);
                    if (!File.Exists(path))
                        continue;

                    judges.Add(new
                    {
                        JudgeID = judgeID,
                        JudgeName = EventStore.GetValue(judge, "JudgeName")?.ToString(),
                        SignatureFileName = fileName,
                        JudgeSignature = File.ReadAllBytes(path)
                    });
                }
                return Results.Json(judges, JsonOptions);
            });

            Post(app, "/Api/Catalogue/UploadEventExport", async context =>
            {
                var eventID = EventStore.ReadEventID(context.Request.Query, out var eventPin);
                store.StoreEventExport(eventID, eventPin, await ReadBodyBytes(context), false);
                return Results.Json(true, JsonOptions);
            });

            Post(app, "/Api/Catalogue/UploadEventExportBackup", async context =>
            {
                var eventID = EventStore.ReadEventID(context.Request.Query, out var eventPin);
                store.StoreEventExport(eventID, eventPin, await ReadBodyBytes(context), true);
                return Results.Json(true, JsonOptions);
            });

            Post(app, "/Api/Catalogue/SyncEventResults", async context =>
            {
                var eventID = EventStore.ReadEventID(context.Request.Query, out var eventPin);
                store.LoadEvent(eventID, eventPin, out _);

                EventResultMessage message;
                try
                {
                    message = JsonSerializer.Deserialize<EventResultMessage>(await ReadBodyText(context), JsonOptions);
                }
                catch (Exception ex)
                {
                    throw new ServerError(400, "Invalid result message: " + ex.Message);
                }

                return Results.Json(store.MergeResults(eventID, eventPin, message), JsonOptions);
            });

            Post(app, "/Api/Catalogue/PublishMarkedCatalogueEmailJudges", context =>
            {
                var eventID = EventStore.ReadEventID(context.Request.Query, out var eventPin);
                var eventJson = store.LoadEvent(eventID, eventPin, out var eventFile);

                var showName = EventStore.GetShowString(eventJson, "ShowName");
                var showDate = EventStore.GetShowString(eventJson, "ShowDateName") ?? EventStore.GetShowString(eventJson, "ShowDate");
                var entryCount = EventStore.GetList(eventJson, "EntryList").Count;
                var judges = EventStore.GetList(eventJson, "JudgeList");
                var now = DateTime.UtcNow;
                var timestamp = EventStore.Timestamp();

                foreach (var judge in judges)
                {
                    var judgeID = EventStore.GetValue(judge, "JudgeID")?.ToString();
                    var judgeName = EventStore.GetValue(judge, "JudgeName")?.ToString();
                    var text = new StringBuilder()
                        .AppendLine($"To: {judgeName} (JudgeID {judgeID})")
                        .AppendLine($"Subject: Marked catalogue - {showName} {showDate}")
                        .AppendLine()
                        .AppendLine($"Dear {judgeName},")
                        .AppendLine()
                        .AppendLine($"The marked catalogue of {showName} ({showDate}, event {eventID}) has been published with {entryCount} entries.")
                        .ToString();
                    store.SaveEventFile(eventID, "outbox", $"{timestamp}-judge-{judgeID}.txt", Encoding.UTF8.GetBytes(text));
                }

                var published = new
                {
                    EventID = eventID,
                    PublishedDateTime = now,
                    FileName = Path.GetFileName(eventFile),
                    EntryCount = entryCount,
                    JudgesEmailed = judges.Count
                };
                store.SaveEventFile(eventID, "", "published.json", JsonSerializer.SerializeToUtf8Bytes(published, EventStore.FileJsonOptions));

                return Results.Json($"Marked catalogue published; {judges.Count} judge(s) emailed.", JsonOptions);
            });
        }

        private static IResult StoredJson(string path, string missingMessage)
        {
            if (File.Exists(path))
                return Results.Text(File.ReadAllText(path), "application/json", Encoding.UTF8);
            throw new ServerError(404, missingMessage);
        }

        private static async Task<byte[]> ReadBodyBytes(HttpContext context)
        {
            using (var stream = new MemoryStream())
            {
                await context.Request.Body.CopyToAsync(stream);
                return stream.ToArray();
            }
        }

        private static async Task<string> ReadBodyText(HttpContext context)
        {
            using (var reader = new StreamReader(context.Request.Body, Encoding.UTF8))
            {
                return await reader.ReadToEndAsync();
            }
        }

        private static void Get(WebApplication app, string path, Func<HttpContext, IResult> handler)
        {
            Func<HttpContext, Task<IResult>> asyncHandler = x => Task.FromResult(handler(x));
            app.MapGet(path, (HttpContext context) => Run(context, asyncHandler));
        }

        private static void Post(WebApplication app, string path, Func<HttpContext, Task<IResult>> handler)
        {
            app.MapPost(path, (HttpContext context) => Run(context, handler));
        }

        private static void Post(WebApplication app, string path, Func<HttpContext, IResult> handler)
        {
            Post(app, path, x => Task.FromResult(handler(x)));
        }

        private static async Task Run(HttpContext context, Func<HttpContext, Task<IResult>> handler)
        {
            IResult result;
            try
            {
                result = await handler(context);
            }
            catch (Exception ex)
            {
                result = Error(ex);
            }
            await result.ExecuteAsync(context);
        }

        private static IResult Error(Exception ex)
        {
            var error = ex as ServerError;
            return Results.Text(ex.Message, "text/plain", Encoding.UTF8, error?.StatusCode ?? 500);
        }
    }
}
