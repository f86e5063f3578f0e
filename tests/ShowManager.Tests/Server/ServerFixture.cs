using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Properties;
using ShowManager.Common;
using ShowManager.Server.Stub;

namespace ShowManager.Tests.Server
{
    /// <summary>
    /// The server stand-in started in this process on a free loopback port, with its own data
    /// folder; the client's settings point at it and share its checksum ID.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        private const string ChecksumID = "test-checksum-id";
        private readonly WebApplication _app;

        public ServerFixture()
        {
            DataFolder = Path.Combine(TestSetup.DataHome, "ServerData");
            _app = ServerProgram.CreateApp(new[] { "--urls", "http://127.0.0.1:0", "--DataFolder", DataFolder, "--ApiKey", "test-api-key", "--ChecksumID", ChecksumID, "--Logging:LogLevel:Default", "Warning" });
            _app.StartAsync().GetAwaiter().GetResult();
            Url = _app.Urls.First();

            Settings.Default.ShowManagerServerURL = Url;
            Settings.Default.StewardServerURL = Url;
            Settings.Default.ChecksumID = ChecksumID;
        }

        public string DataFolder { get; }
        public string Url { get; }
        public EventStore Store => _app.Services.GetRequiredService<EventStore>();

        /// <summary>
        /// Places the event on the server as its current export file.
        /// </summary>
        public void PlaceEvent(EventExport export)
        {
            var folder = Directory.CreateDirectory(Store.GetEventFolder(export.Show.ShowID)).FullName;
            FileHelper.SerializeObjectToZipFile(export, Path.Combine(folder, export.Show.ExportName + EventStore.EventFileSuffix));
        }

        public void Dispose()
        {
            Settings.Default.ShowManagerServerURL = string.Empty;
            Settings.Default.StewardServerURL = string.Empty;
            _app.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }
}
