/*
 * Merges a zipped event export into the local LiteDB store for that show, updating entry results,
 * certificate print logs and breed gender section records, then recalculates points. The import
 * writes entry results into the working catalogue table and then the base table, adds any missing
 * gender sections to the export in memory, and inserts or updates those sections. Rows written
 * from the export or from a result message are flagged as already sent to the server. The points
 * rule is one generic routine, fed by accessor lambdas, so stored result rows and on-screen view
 * models share it. A separate method asks the server to start sending certificates for the loaded
 * show.
 */
using AutoMapper;
using LiteDB;
using ShowManager.Blazor.Contracts;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Data.DAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CatalogueEntryResult = ShowManager.Client.Data.DAL.CatalogueEntryResult;
using BreedGenderSectionResult = ShowManager.Client.Data.DAL.BreedGenderSectionResult;

namespace ShowManager.Client.Data
{
  public partial class SmClientDomainModel : LocalDomainModelBase, ILocalDomainModel, IDisposable
  {
    /// <summary>
    /// Order matters: FillBreedSections must run before the sections are collected, so that newly
    /// added sections are written too. CalculatePoints at the end reads the loaded EventExportData
    /// and the default database service, not the export and service used here.
    /// </summary>
    private void UpdateEventResultsFromEventExport(string fileName)
    {
      // The whole export is read from the zip file into memory; every later step works from this
      // object.
      var eventExport = ShowManager.Common.FileHelper.DeSerializeZipFileToObject<EventExport>(fileName);

      // The database service is chosen by the show ID, so all rows go into that show's store.
      var dbService = GetLiteDatabaseService(eventExport.Show.ShowID);

      // Working table (false) first; only this pass also records certificate print logs.
      UpdateResultFromEventExport(eventExport, dbService, false);
      // Base table (true): the same merge, but no print logs are touched.
      UpdateResultFromEventExport(eventExport, dbService, true);

      //Update the Breed Gender Sections
      var breedGenderSectionResults = dbService.GetBreedGenderSectionResults();

      // Adds a BreedGenderSection to the export for every breed, section and gender combination
      // that has normal class entries but no record yet.
      FillBreedSections(eventExport);

      //2. Then get all the BreedGenderSections from the Event Export
      var breedGenderSectionExports = eventExport.BreedList.SelectMany(x => x.BreedGenderSections);

      //If there are no records in the local DB for Breed Gender sections then we simply import from the export importer
      if (breedGenderSectionResults.Count() == 0)
      {
        // First import: every section from the export is mapped and inserted in one bulk call.
        var tempBreedGenderSectionResults = Mapper.Map<List<BreedGenderSection>, List<BreedGenderSectionResult>>(breedGenderSectionExports.ToList());
        // Each row is stamped with this database's event ID and flagged as already on the server.
        tempBreedGenderSectionResults.ForEach(x => { x.EventID = dbService.EventID; x.IsSentToServer = true;});
        dbService.InsertBreedGenderSectionResults(tempBreedGenderSectionResults);
      }
      //Otherwise we do an upsert into the LiteDB table
      else
      {
        //If there are results for Breed Gender Sections then update the winners
        foreach (var bgs in breedGenderSectionExports)
        {
          // Stored sections are matched by the key GetKeyValue builds with the event ID; the
          // search is linear, once per exported section.
          var storedSection = breedGenderSectionResults.Where(x => x.Id == bgs.GetKeyValue(dbService.EventID)).FirstOrDefault();
          if (storedSection == null)
          {
            // An unmatched section is mapped, inserted, and then still runs through the updates
            // below, so it is written twice, ending with IsSentToServer true.
            storedSection = Mapper.Map<BreedGenderSection, BreedGenderSectionResult>(bgs);
            storedSection.EventID = dbService.EventID;
            dbService.InsertBreedGenderSectionResult(storedSection);
          }
          // Only the winner, second and CACIB status IDs and the three timestamps are copied;
          // other stored fields keep their values.
          storedSection.WinnerEntryResultStatusID = bgs.WinnerEntryResultStatusID;
          storedSection.SecondEntryResultStatusID = bgs.SecondEntryResultStatusID;
          storedSection.CacibWinnerEntryResultStatusID = bgs.CacibWinnerEntryResultStatusID;
          storedSection.CacibSecondEntryResultStatusID = bgs.CacibSecondEntryResultStatusID;
          storedSection.ClientModifiedDateTime = bgs.ClientModifiedDateTime;
          storedSection.ServerModifiedDateTime = bgs.ServerModifiedDateTime;
          storedSection.StewardModifiedDateTime = bgs.StewardModifiedDateTime;
          storedSection.IsSentToServer = true;
          dbService.UpdateBreedGenderSectionResult(storedSection);
        }
      }

      // Points are rederived from the merged places, replacing the points values just copied from
      // the export into the working table.
      CalculatePoints();
    }

    /// <summary>
    /// Adds the missing gender sections to the loaded event; true when any was added.
    /// </summary>
    public bool FillBreedSections()
    {
      // Only the in-memory loaded export changes; nothing is written to the database here.
      return FillBreedSections(EventExportData);
    }

    /// <summary>
    /// Adds a BreedGenderSection to the export for every breed, section and gender combination
    /// that has normal class entries but no record yet. New records start with status 0 for
    /// winner and second. True when any was added.
    /// </summary>
    private static bool FillBreedSections(EventExport eventExport)
    {
      //Get the Id for the  Status 0 this is just temporary
      var resultStatusZero = eventExport.EntryResultStatusList.Where(x => x.EntryResultStatusID == 0).First();
      // The status list must contain ID 0, or First above throws InvalidOperationException before
      // any section is added.
      var added = false;

      foreach (var breed in eventExport.BreedList)
      {
        // Only normal class entries count, filtered to this breed; the entry list is fetched again
        // for every breed.
        var tempEntries = eventExport.GetNormalClassEntryList().Where(x => x.Dog.Breed.BreedID == breed.BreedID).ToList();
        // Entries are split by the class's section, then within each section by the dog's gender.
        var breedBySectionGroups = tempEntries.GroupBy(x => x.Class.BreedSectionID);

        foreach (var breedBySection in breedBySectionGroups)
        {
          var breedBySectionGenderGroups = breedBySection.ToList().GroupBy(x => x.Dog.Gender);
          foreach (var sectionByGender in breedBySectionGenderGroups.ToList())
          {
            // Example: a breed has dogs and bitches in one section but only a dog section record,
            // so one bitch section is added; existing records are never changed.
            if (!breed.BreedGenderSections.Any(x => x.BreedSectionID == breedBySection.Key && x.Gender == sectionByGender.Key))
            {
              var breedGenderSection = new BreedGenderSection()
              {
                BreedID = breed.BreedID,
                BreedSectionID = breedBySection.Key,
                Gender = sectionByGender.Key,
                WinnerEntryResultStatus = resultStatusZero,
                SecondEntryResultStatus = resultStatusZero,
                ClientModifiedDateTime = DateTime.UtcNow
              };
              // The breed's own list is changed in place, which is how callers see the new
              // sections.
              breed.BreedGenderSections.Add(breedGenderSection);
              added = true;
            }
          }
        }
      }
      // False when every combination already had a record, including when there are no normal
      // class entries.
      return added;
    }

    /// <summary>
    /// Works out the points of every stored result of the loaded event (nothing when no event is
    /// loaded).
    /// </summary>
    public void CalculatePoints()
    {
      // Without a loaded event there are no entries to match, so stored points stay as they are.
      if (EventExportData == null) return;

      // The database comes from the default service, the loaded event's, and is disposed when the
      // block ends.
      using (var db = GetLiteDatabaseService().GetLiteDatabase())
      {
        var table = db.GetCatalogueEntryResultTable();
        var results = table.FindAll().ToList();
        // The four places map in order to gender, breed, group and show points, matching the level
        // order in the generic routine.
        CalculatePoints(results, x => x.EventEntryID, x => x.EntryResultStatusID,
          x => new[] { x.GenderPlaceNumber, x.BreedPlaceNumber, x.GroupPlaceNumber, x.ShowPlaceNumber },
          (x, points) => { x.GenderPoints = points[0]; x.BreedPoints = points[1]; x.GroupPoints = points[2]; x.ShowPoints = points[3]; });
        // Every loaded row is written back, including rows whose points did not change or that had
        // no matching entry.
        table.Update(results);
      }
    }

    /// <summary>
    /// Works out the challenge and best of breed points of a breed's entries on its screen.
    /// </summary>
    public void CalculatePoints(List<ViewModel.ResultsMode.CatalogueEntryViewModel> entries)
    {
      // Group and show places are passed as 0, so those levels always give 0, and the setter
      // writes only gender and breed points. Only view models change; nothing is stored.
      CalculatePoints(entries.Select(x => x.CatalogueEntryResultViewModel).ToList(), x => x.EventEntryID, x => x.EntryResultStatusID,
        x => new[] { x.GenderPlaceNumber, x.BreedPlaceNumber, 0, 0 },
        (x, points) => { x.GenderPoints = points[0]; x.BreedPoints = points[1]; });
    }

    /// <summary>
    /// The points rule: the holder of first place at a level gets 5 points plus one for each
    /// present exhibit (its status counts in points) competing at that level, at most 25; every
    /// other exhibit gets none. The levels, in the order of places and points: challenge (the
    /// challenge classes of its breed, section and sex), best of breed (the best of breed classes
    /// of its breed and section), best in group (those of its group and section) and best in show
    /// (those of its section). Class and dog come from the loaded event's entry.
    /// </summary>
    private void CalculatePoints<T>(List<T> results, Func<T, int> eventEntryID, Func<T, int> entryResultStatusID, Func<T, int[]> places, Action<T, int[]> setPoints)
    {
      // Entries are keyed by EventEntryID; if an ID appears twice, the first entry is kept.
      var entries = EventExportData.EntryList.GroupBy(x => x.EventEntryID).ToDictionary(x => x.Key, x => x.First());
      // These are the statuses counted as present, such as a status whose IncludeInPoints is true.
      var presentStatusIDs = EventExportData.EntryResultStatusList.Where(x => x.IncludeInPoints).Select(x => x.EntryResultStatusID).ToList();
      // Present exhibits are the entries behind results with a counting status; results with no
      // known entry are left out.
      var present = results.Where(x => entries.ContainsKey(eventEntryID(x)) && presentStatusIDs.Contains(entryResultStatusID(x))).Select(x => entries[eventEntryID(x)]).ToList();

      // Results with no entry in the loaded event are skipped and keep their current points.
      foreach (var result in results.Where(x => entries.ContainsKey(eventEntryID(x))))
      {
        var entry = entries[eventEntryID(result)];
        var held = places(result);
        // The predicate at each index defines the competitors for the place at the same index of
        // places(result).
        var competing = new Func<EntryExport, bool>[]
        {
          x => x.Class.IncludeInChallenge && x.Dog.Breed.BreedID == entry.Dog.Breed.BreedID && x.Class.BreedSectionID == entry.Class.BreedSectionID && x.Dog.Gender == entry.Dog.Gender,
          x => x.Class.IncludeInBestOfBreed && x.Dog.Breed.BreedID == entry.Dog.Breed.BreedID && x.Class.BreedSectionID == entry.Class.BreedSectionID,
          x => x.Class.IncludeInBestOfBreed && x.Dog.Breed.GroupID == entry.Dog.Breed.GroupID && x.Class.BreedSectionID == entry.Class.BreedSectionID,
          x => x.Class.IncludeInBestOfBreed && x.Class.BreedSectionID == entry.Class.BreedSectionID
        };
        // Example: gender place 1 with 7 present challenge exhibits of the same breed, section and
        // sex gives 5+7=12; with 23 it gives min(28,25)=25; place 2 gives 0. The winner counts
        // itself if present.
        setPoints(result, held.Select((place, level) => place == 1 ? Math.Min(5 + present.Count(competing[level]), 25) : 0).ToArray());
      }
    }

    /// <summary>
    /// isBase picks the base table and skips print logs; otherwise the working table is merged and
    /// print logs are updated.
    /// </summary>
    private static void UpdateResultFromEventExport(EventExport eventExport, LiteDatabaseService dbService, bool isBase)
    {
      using (var db = dbService.GetLiteDatabase())
      {
        //Catalogue information
        ILiteCollection<CatalogueEntryResult> catalogueEntryResultTbl = null;

        if (isBase)
        {
          catalogueEntryResultTbl = db.GetBaseCatalogueEntryResultTable();
        }
        else
        {
          catalogueEntryResultTbl = db.GetCatalogueEntryResultTable();
        }

        // All stored rows are loaded once; each export entry is then matched by a linear search.
        var catalogueResults = catalogueEntryResultTbl.FindAll().ToList();

        //Certificates Printed Log
        ILiteCollection<CertificatePrintLog> certificateLogTbl = db.GetCertificatePrintLogTable();
        // Existing logs are loaded once and used only for matching; logs built in this call are
        // not added to this list.
        var certificatesPrinted = certificateLogTbl.FindAll().ToList();
        var certificateLogsToUpdate = new List<CertificatePrintLog>();

        // Empty table: every export entry is mapped and bulk inserted, with no field-by-field
        // merge.
        if (catalogueResults.Count() == 0)
        {
          var tempCatalogueEntryResults = Mapper.Map<List<EntryExport>, List<CatalogueEntryResult>>(eventExport.EntryList);
          tempCatalogueEntryResults.ForEach(x => { x.IsSentToServer = true;});
          catalogueEntryResultTbl.InsertBulk(tempCatalogueEntryResults);

          // Print logs come from the mapped rows' printed flags, for the working table only.
          if (!isBase)
          {
            foreach (var entry in tempCatalogueEntryResults)
            {
              certificateLogsToUpdate.AddRange(UpdatePrintLogFromResult(entry, certificatesPrinted));
            }
          }
        }
        else
        {
          foreach (var entry in eventExport.EntryList)
          {
            // Rows are matched on EventEntryID; a missing row is mapped, inserted, and then merged
            // and updated like the rest.
            var catalogueResult = catalogueResults.Where(x => x.EventEntryID == entry.EventEntryID).FirstOrDefault();
            if (catalogueResult == null)
            {
              catalogueResult = Mapper.Map<EntryExport, CatalogueEntryResult>(entry);
              catalogueEntryResultTbl.Insert(catalogueResult);
            }

            //Only update the essential results
            catalogueResult.SpecialClassPlaceNumber = entry.SpecialClassPlaceNumber;
            // Fields not assigned below keep their stored values.
            catalogueResult.ClassPlaceNumber = entry.ClassPlaceNumber;
            catalogueResult.GenderPlaceNumber = entry.GenderPlaceNumber;
            catalogueResult.BreedPlaceNumber = entry.BreedPlaceNumber;
            catalogueResult.ClassInBreed = entry.ClassInBreed;
            catalogueResult.OverallPuppyWinner = entry.OverallPuppyWinner;
            catalogueResult.OverallGroupPuppyWinner = entry.OverallGroupPuppyWinner;
            catalogueResult.OverallShowPuppyWinner = entry.OverallShowPuppyWinner;
            catalogueResult.BreedPoints = entry.BreedPoints;
            catalogueResult.GenderPoints = entry.GenderPoints;
            catalogueResult.GroupPoints = entry.GroupPoints;
            catalogueResult.ShowPoints = entry.ShowPoints;
            catalogueResult.GroupPlaceNumber = entry.GroupPlaceNumber;
            catalogueResult.ClassInGroup = entry.ClassInGroup;
            catalogueResult.ShowPlaceNumber = entry.ShowPlaceNumber;
            catalogueResult.ClassInShow = entry.ClassInShow;
            catalogueResult.EntryResultStatusID = entry.EntryResultStatusID;
            catalogueResult.A20Printed = entry.A20Printed;
            catalogueResult.CacibPrinted = entry.CacibPrinted;
            catalogueResult.CacibPlaceNumber = entry.CacibPlaceNumber;
            catalogueResult.Qualification = entry.Qualification;
   
            // The row is marked clean and already on the server, so it matches the export.
            catalogueResult.IsDirty = false;
            catalogueResult.IsSentToServer = true;
            catalogueResult.ServerModifiedDateTime = entry.ServerModifiedDateTime;
            catalogueResult.StewardModifiedDateTime = entry.StewardModifiedDateTime;

            // The client timestamp is set to the time of the merge, not taken from the export.
            catalogueResult.ClientModifiedDateTime = DateTime.UtcNow;

            //Update the gender, breed and class just incase there was some wollipenny.
            if (entry.ChallengePrinted)
            {
              // ChallengePrinted is only raised, never cleared, so a locally stored printed flag
              // survives an export that says false.
              catalogueResult.ChallengePrinted = true;
            }

            if (entry.CacibPrinted)
            {
              catalogueResult.CacibPrinted = true;
            }

            if (entry.A20Printed)
            {
              catalogueResult.A20Printed = true;
            }

            // The dog's gender, breed and group and the class details are refreshed from the
            // export on every merge.
            catalogueResult.Gender = entry.Dog.Gender;
            catalogueResult.BreedID = entry.Dog.Breed.BreedID;
            catalogueResult.ClassID = entry.Class.ClassID;
            catalogueResult.ClassTypeID = entry.Class.ClassTypeID;
            catalogueResult.GroupID = entry.Dog.Breed.GroupID;
            catalogueResult.BreedSectionID = entry.Class.BreedSectionID;
            catalogueResult.EligibleForCacib = entry.EligibleForCacib;
            catalogueResult.BreedClassResultStatusID = entry.BreedClassResultStatusID;
            catalogueResult.GroupResultStatusID = entry.GroupResultStatusID;
            catalogueResult.GroupClassResultStatusID = entry.GroupClassResultStatusID;
            catalogueResult.ShowResultStatusID = entry.ShowResultStatusID;
            catalogueResult.ShowClassResultStatusID = entry.ShowClassResultStatusID;
            catalogueResult.Comments = entry.Comments;

            // Written row by row; the print log writes are collected and made once at the end.
            catalogueEntryResultTbl.Update(catalogueResult);

            if (!isBase)
            {
              // The log update uses the merged row, so its printed flags and places reflect both
              // sources.
              certificateLogsToUpdate.AddRange(UpdatePrintLogFromResult(catalogueResult, certificatesPrinted));
            }
          }
        }
        if (certificateLogsToUpdate.Any())
        {
          // New logs and logs switched to printed are written in one Upsert call; nothing is
          // written when none changed.
          certificateLogTbl.Upsert(certificateLogsToUpdate);
        }
      }
    }

    /// <summary>
    /// Same merge as the export variant, but result values come from the message, and the export
    /// supplies only the dog and class details.
    /// </summary>
    private static void UpdateResultFromEventResultMessage(EventResultMessage eventResultMessage, EventExport eventExport, LiteDatabaseService dbService, bool isBase)
    {
      using (var db = dbService.GetLiteDatabase())
      {
        //Catalogue information
        ILiteCollection<CatalogueEntryResult> catalogueEntryResultTbl = null;
        if (isBase)
        {
          catalogueEntryResultTbl = db.GetBaseCatalogueEntryResultTable();
        }
        else
        {
          catalogueEntryResultTbl = db.GetCatalogueEntryResultTable();
        }

        var catalogueResults = catalogueEntryResultTbl.FindAll().ToList();

        //Certificates Printed Log
        ILiteCollection<CertificatePrintLog> certificateLogTbl = db.GetCertificatePrintLogTable();
        var certificatesPrinted = certificateLogTbl.FindAll().ToList();
        var certificateLogsToUpdate = new List<CertificatePrintLog>();

        if (catalogueResults.Count() == 0)
        {
          // On an empty table the message rows are inserted as mapped, without checking that their
          // entries exist in the export.
          var tempCatalogueEntryResults = Mapper.Map<List<ShowManager.Blazor.Contracts.CatalogueEntryResult>, List<ShowManager.Client.Data.DAL.CatalogueEntryResult>>(eventResultMessage.CatalogueEntryResultList);

          tempCatalogueEntryResults.ForEach(x => { x.IsSentToServer = true; });
          catalogueEntryResultTbl.InsertBulk(tempCatalogueEntryResults);

          if (!isBase)
          {
            foreach (var entry in tempCatalogueEntryResults)
            {
              certificateLogsToUpdate.AddRange(UpdatePrintLogFromResult(entry, certificatesPrinted));
            }
          }
        }
        else
        {
          foreach (var entryResultMessage in eventResultMessage.CatalogueEntryResultList)
          {
            //Get the base EntryExport with the rest of the information
            var catalogueEntryExport = eventExport.EntryList.Where(x => x.EventEntryID == entryResultMessage.EventEntryID).FirstOrDefault();
            if (catalogueEntryExport == null)
            {
              // Rows merged before the missing entry have already been passed to Update, and the
              // print logs collected so far are not written.
              throw new Exception($"Unable to locate Entry {entryResultMessage.EventEntryID}. Please run 'Sync Data' from the main page. ");
            }

            //Get the CatalogueEntryResult
            var catalogueResult = catalogueResults.Where(x => x.EventEntryID == entryResultMessage.EventEntryID).FirstOrDefault();

            //If it does not exist then we simply insert it.
            if (catalogueResult == null)
            {
              // Only a newly inserted row gets gender, breed, class, group, section and CACIB
              // eligibility from the export; existing rows keep their stored values.
              catalogueResult = Mapper.Map<ShowManager.Blazor.Contracts.CatalogueEntryResult, CatalogueEntryResult>(entryResultMessage);
              catalogueResult.Gender = catalogueEntryExport.Dog.Gender;
              catalogueResult.BreedID = catalogueEntryExport.Dog.Breed.BreedID;
              catalogueResult.ClassID = catalogueEntryExport.Class.ClassID;
              catalogueResult.ClassTypeID = catalogueEntryExport.Class.ClassTypeID;
              catalogueResult.GroupID = catalogueEntryExport.Dog.Breed.GroupID;
              catalogueResult.BreedSectionID = catalogueEntryExport.Class.BreedSectionID;
              catalogueResult.EligibleForCacib = catalogueEntryExport.EligibleForCacib;

              //Do the Insert
              catalogueEntryResultTbl.Insert(catalogueResult);
            }

            //Only update the essential results                                    
            catalogueResult.SpecialClassPlaceNumber = entryResultMessage.SpecialClassPlaceNumber;
            catalogueResult.ClassPlaceNumber = entryResultMessage.ClassPlaceNumber;
            catalogueResult.GenderPlaceNumber = entryResultMessage.GenderPlaceNumber;
            catalogueResult.BreedPlaceNumber = entryResultMessage.BreedPlaceNumber;
            catalogueResult.ClassInBreed = entryResultMessage.ClassInBreed;
            catalogueResult.OverallPuppyWinner = entryResultMessage.OverallPuppyWinner;
            catalogueResult.OverallGroupPuppyWinner = entryResultMessage.OverallGroupPuppyWinner;
            catalogueResult.OverallShowPuppyWinner = entryResultMessage.OverallShowPuppyWinner;
            catalogueResult.BreedPoints = entryResultMessage.BreedPoints;
            catalogueResult.GenderPoints = entryResultMessage.GenderPoints;
            catalogueResult.GroupPoints = entryResultMessage.GroupPoints;
            catalogueResult.ShowPoints = entryResultMessage.ShowPoints;
            catalogueResult.GroupPlaceNumber = entryResultMessage.GroupPlaceNumber;
            catalogueResult.ClassInGroup = entryResultMessage.ClassInGroup;
            catalogueResult.ShowPlaceNumber = entryResultMessage.ShowPlaceNumber;
            catalogueResult.ClassInShow = entryResultMessage.ClassInShow;
            catalogueResult.EntryResultStatusID = entryResultMessage.EntryResultStatusID;
            // A20Printed is not copied in this variant, so the stored A20 flag is kept.
            catalogueResult.CacibPrinted = entryResultMessage.CacibPrinted;
            catalogueResult.CacibPlaceNumber = entryResultMessage.CacibPlaceNumber;
            catalogueResult.Qualification = entryResultMessage.Qualification;

            catalogueResult.IsDirty = false;
            catalogueResult.IsSentToServer = true;
            // IsResult is copied only in the message variant.
            catalogueResult.IsResult = entryResultMessage.IsResult;
            catalogueResult.ServerModifiedDateTime = entryResultMessage.ServerModifiedDateTime;
            catalogueResult.StewardModifiedDateTime = entryResultMessage.StewardModifiedDateTime;

            catalogueResult.ClientModifiedDateTime = DateTime.UtcNow;

            //Update the gender, breed and class just incase there was some wollipenny.
            if (entryResultMessage.ChallengePrinted)
            {
              catalogueResult.ChallengePrinted = true;
            }

            if (entryResultMessage.CacibPrinted)
            {
              catalogueResult.CacibPrinted = true;
            }

            // The result status IDs and comments are taken from the message even when it holds
            // empty values.
            catalogueResult.BreedClassResultStatusID = entryResultMessage.BreedClassResultStatusID;
            catalogueResult.GroupResultStatusID = entryResultMessage.GroupResultStatusID;
            catalogueResult.GroupClassResultStatusID = entryResultMessage.GroupClassResultStatusID;
            catalogueResult.ShowResultStatusID = entryResultMessage.ShowResultStatusID;
            catalogueResult.ShowClassResultStatusID = entryResultMessage.ShowClassResultStatusID;
            catalogueResult.Comments = entryResultMessage.Comments;

            // The row is written after the merge; for a new row this follows its insert.
            catalogueEntryResultTbl.Update(catalogueResult);

            if (!isBase)
            {
              // The print log update uses the merged row, as in the export variant.
              certificateLogsToUpdate.AddRange(UpdatePrintLogFromResult(catalogueResult, certificatesPrinted));
            }
          }
        }
        if (certificateLogsToUpdate.Any())
        {
          certificateLogTbl.Upsert(certificateLogsToUpdate);
        }
      }
    }

    /// <summary>
    /// Returns the logs to write: a new printed log for each printed certificate type without one,
    /// and existing unprinted logs set to printed. Logs already printed are not returned, and no
    /// log is ever set back to unprinted.
    /// </summary>
    private static List<CertificatePrintLog> UpdatePrintLogFromResult(CatalogueEntryResult result, List<CertificatePrintLog> existingLogs)
    {
      var existing = existingLogs.Where(x => x.EventEntryID == result.EventEntryID).ToList();
      var logsToUpdate = new List<CertificatePrintLog>();
      if (result.ChallengePrinted)
      {
        // Example: breed place 1 in the normal section gives "BOB"; breed place 3 with gender
        // place 1 outside the normal section gives "NCH"; breed place 2 with gender place 2 stays
        // "BOB" or "BNOB".
        var certType = "BOB";
        if (result.BreedSectionID != Constants.BreedSections.Normal)
        {
          certType = "BNOB";
        }
        if (result.BreedPlaceNumber != 1 && result.GenderPlaceNumber == 1)
        {
          certType = "CH";
          if (result.BreedSectionID != Constants.BreedSections.Normal)
          {
            certType = "NCH";
          }
        }

        // A log matches by the entry's ID and the certificate type just chosen.
        var certificateLog = existing.Where(x => x.CertificateType == certType).FirstOrDefault();

        if (certificateLog == null)
        {
          var newLog = new CertificatePrintLog()
          {
            EventEntryID = result.EventEntryID,
            CertificateType = certType,
            IsPrinted = true
          };
          logsToUpdate.Add(newLog);
        }
        else if (!certificateLog.IsPrinted)
        {
          // The object from the existing list is changed in place and returned for the upsert.
          certificateLog.IsPrinted = true;
          logsToUpdate.Add(certificateLog);
        }
      }

      if (result.A20Printed)
      {
        // A20 uses one fixed type, with no dependence on places or section.
        var certificateLog = existing.Where(x => x.CertificateType == "A20").FirstOrDefault();

        if (certificateLog == null)
        {
          var newLog = new CertificatePrintLog()
          {
            EventEntryID = result.EventEntryID,
            CertificateType = "A20",
            IsPrinted = true
          };
          logsToUpdate.Add(newLog);
        }
        else if (!certificateLog.IsPrinted)
        {
          certificateLog.IsPrinted = true;
          logsToUpdate.Add(certificateLog);
        }
      }

      if (result.CacibPrinted)
      {
        var certType = string.Empty;
        // Only CACIB places 1 and 2 get a type; any other place leaves it empty and no log is
        // made.
        if (result.CacibPlaceNumber == 1)
        {
          certType = "CACIB1";
        }
        else if (result.CacibPlaceNumber == 2)
        {
          certType = "CACIB2";
        }

        if (!string.IsNullOrEmpty(certType))
        {
          var certificateLog = existing.Where(x => x.CertificateType == certType).FirstOrDefault();

          if (certificateLog == null)
          {
            var newLog = new CertificatePrintLog()
            {
              EventEntryID = result.EventEntryID,
              CertificateType = certType,
              IsPrinted = true
            };
            logsToUpdate.Add(newLog);
          }
          else if (!certificateLog.IsPrinted)
          {
            certificateLog.IsPrinted = true;
            logsToUpdate.Add(certificateLog);
          }
        }
      }

      return logsToUpdate;
    }
  }

  public partial class SmClientDomainModel
  {
    /// <summary>
    /// Asks the server to send the loaded show's certificates, identified by show ID and pin, and
    /// returns text for the user. It requires a loaded event.
    /// </summary>
    public async Task<string> SendCertificatesMessageToShowManager()
    {
      if (CheckForInternetConnection())
      {
        var message = new SendCertificatesMessage();
        message.EventID = EventExportData.Show.ShowID;
        message.EventPin = EventExportData.Show.ShowPin;
        // The message is posted to a relative API route; only a false result from the post is
        // reported as an error.
        if (!await PostReportServerResultAsync<SendCertificatesMessage>("Api/Catalogue/SendCertificatesMessage", message))
        {
          return "Error: Failed to send Certificates.";
        }
        else
        {
          return "Send Certificate process has started, it may take a few minutes for all the certificates to be sent.";
        }
      }
      else
      {

        // With no internet connection the result is an empty string, which is neither the error
        // nor the started message.
        return string.Empty;
      }
    }
  }
}
