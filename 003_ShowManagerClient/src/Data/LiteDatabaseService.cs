/*
 * Stores and reads an event's entry results, breed gender section statuses, document profiles, app
 * settings, print certificates and print log in its LiteDB file. Every method goes through the
 * lazily opened Database handle. The LiteDatabaseTables extensions name each results collection
 * after its type, so code holding a separate handle from GetLiteDatabase reaches the same
 * collections through them. Reads copy all matching rows into lists before returning. The Find
 * methods hand their expression to LiteDB to run as a query.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using LiteDB;
using ShowManager.Client.Data.DAL;
using ShowManager.Common;
using ShowManager.Server.Data.Contracts.Reports;

namespace ShowManager.Client.Data
{
    /// <summary>
    /// The local results store: one LiteDB file per event under the data folder, event ID 0 being
    /// the settings database shared by all events. Files are opened in shared mode, so several
    /// handles on one file may be open at once. Dispose closes the service's own handle; the next
    /// call opens it again, so a cached service can be disposed and used again.
    /// </summary>
    public class LiteDatabaseService : IDisposable
    {
        /// <summary>
        /// Null until the first call through Database, and set back to null by Dispose.
        /// </summary>
        private LiteDatabase _database;

        /// <summary>
        /// Event 0 selects the settings database file.
        /// </summary>
        public LiteDatabaseService() : this(0)
        {
        }

        public LiteDatabaseService(int eventID)
        {
            EventID = eventID;
        }

        /// <summary>
        /// Fixed at construction; it alone picks the file name.
        /// </summary>
        public int EventID { get; }

        /// <summary>
        /// Opens on first use and keeps the handle; once Dispose has cleared the field, the next
        /// access opens a fresh one.
        /// </summary>
        private LiteDatabase Database => _database ?? (_database = GetLiteDatabase());

        public string GetDatabasePath()
        {
            // For example, event 12 gives "ShowManager12.db" inside the "Database" special data
            // directory.
            return Path.Combine(StringHelper.GetSpecialDataDirectoryInfo("Database").FullName, $"ShowManager{EventID}.db");
        }

        /// <summary>
        /// A new handle on this event's database; the caller disposes it.
        /// </summary>
        public LiteDatabase GetLiteDatabase()
        {
            // The file password comes from the secure app setting "LiteDbCnnPassword", so every
            // handle on any event file needs it.
            var connection = new ConnectionString
            {
                Filename = GetDatabasePath(),
                Password = StringHelper.GetSecureAppSetting("LiteDbCnnPassword"),
                Connection = ConnectionType.Shared
            };
            // Each call builds a new instance that is not stored in _database, so disposing the
            // service leaves it open.
            return new LiteDatabase(connection);
        }

        public void DeleteDatabase()
        {
            // Closes the service's own handle before the file is removed; a later call through
            // Database opens a new file at the same path.
            Dispose();
            File.Delete(GetDatabasePath());
        }

        public List<CatalogueEntryResult> GetCatalogueEntryResults()
        {
            return Database.GetCatalogueEntryResultTable().FindAll().ToList();
        }

        public List<CatalogueEntryResult> GetBaseCatalogueEntryResults()
        {
            // Base rows live in their own "BaseCatalogueEntryResult" collection, apart from the
            // current results.
            return Database.GetBaseCatalogueEntryResultTable().FindAll().ToList();
        }

        public List<CatalogueEntryResult> FindCatalogueEntryResults(Expression<Func<CatalogueEntryResult, bool>> predicate)
        {
            return Database.GetCatalogueEntryResultTable().Find(predicate).ToList();
        }

        public List<BreedGenderSectionResult> GetBreedGenderSectionResults()
        {
            return Database.GetBreedGenderResultTable().FindAll().ToList();
        }

        public List<BreedGenderSectionResult> FindBreedGenderSectionResults(Expression<Func<BreedGenderSectionResult, bool>> predicate)
        {
            return Database.GetBreedGenderResultTable().Find(predicate).ToList();
        }

        public void InsertBreedGenderSectionResult(BreedGenderSectionResult result)
        {
            Database.GetBreedGenderResultTable().Insert(result);
        }

        public void InsertBreedGenderSectionResults(List<BreedGenderSectionResult> results)
        {
            // Writes the whole list as one batch rather than one insert per row.
            Database.GetBreedGenderResultTable().InsertBulk(results);
        }

        public void UpdateBreedGenderSectionResult(BreedGenderSectionResult result)
        {
            // Replaces the stored row with the same id; LiteDB's Update returns false when none
            // exists, and that value is discarded here.
            Database.GetBreedGenderResultTable().Update(result);
        }

        public ILiteCollection<DocumentProfile> GetDocumentProfiles()
        {
            // Returns the live collection instead of a list, so callers can query, insert or
            // update profiles on it directly.
            return Database.GetCollection<DocumentProfile>(nameof(DocumentProfile));
        }

        public List<DocumentProfile> GetDocumentProfileList()
        {
            return GetDocumentProfiles().FindAll().ToList();
        }

        public List<AppSetting> GetAppSettings()
        {
            return Database.GetCollection<AppSetting>(nameof(AppSetting)).FindAll().ToList();
        }

        public void InsertAppSetting(AppSetting appSetting)
        {
            Database.GetCollection<AppSetting>(nameof(AppSetting)).Insert(appSetting);
        }

        public void UpdateAppSetting(AppSetting appSetting)
        {
            Database.GetCollection<AppSetting>(nameof(AppSetting)).Update(appSetting);
        }

        public void DeleteAllPrintCertificates()
        {
            // Empties the collection. InsertPrintCertificate adds to whatever is already stored,
            // so the set is only replaced when this runs first.
            Database.GetCollection<PrintCertificate>(nameof(PrintCertificate)).DeleteAll();
        }

        public void InsertPrintCertificate(List<PrintCertificate> printCertificates)
        {
            Database.GetCollection<PrintCertificate>(nameof(PrintCertificate)).InsertBulk(printCertificates);
        }

        public List<PrintCertificate> GetPrintCertificateList()
        {
            return Database.GetCollection<PrintCertificate>(nameof(PrintCertificate)).FindAll().ToList();
        }

        public List<CertificatePrintLog> FindCertificatePrintLog(Expression<Func<CertificatePrintLog, bool>> predicate)
        {
            return Database.GetCertificatePrintLogTable().Find(predicate).ToList();
        }

        public void InsertCertificatePrintLog(CertificatePrintLog log)
        {
            Database.GetCertificatePrintLogTable().Insert(log);
        }

        public void UpdateCertificatePrintLog(CertificatePrintLog log)
        {
            Database.GetCertificatePrintLogTable().Update(log);
        }

        public List<CertificatePrintLog> GetCertificatePrintLogList()
        {
            return Database.GetCertificatePrintLogTable().FindAll().ToList();
        }

        public void Dispose()
        {
            // The null check makes a second Dispose, or one before first use, do nothing.
            _database?.Dispose();
            _database = null;
        }
    }

    /// <summary>
    /// The result tables of an event database.
    /// </summary>
    public static class LiteDatabaseTables
    {
        /// <summary>
        /// Collection names follow the type names, so renaming one of these types would point at a
        /// different, empty collection.
        /// </summary>
        public static ILiteCollection<CatalogueEntryResult> GetCatalogueEntryResultTable(this LiteDatabase db)
        {
            return db.GetCollection<CatalogueEntryResult>(nameof(CatalogueEntryResult));
        }

        public static ILiteCollection<CatalogueEntryResult> GetBaseCatalogueEntryResultTable(this LiteDatabase db)
        {
            return db.GetCollection<CatalogueEntryResult>("Base" + nameof(CatalogueEntryResult));
        }

        public static ILiteCollection<BreedGenderSectionResult> GetBreedGenderResultTable(this LiteDatabase db)
        {
            // The collection is named "BreedGenderSectionResult", although the method name
            // differs.
            return db.GetCollection<BreedGenderSectionResult>(nameof(BreedGenderSectionResult));
        }

        public static ILiteCollection<CertificatePrintLog> GetCertificatePrintLogTable(this LiteDatabase db)
        {
            return db.GetCollection<CertificatePrintLog>(nameof(CertificatePrintLog));
        }
    }
}
