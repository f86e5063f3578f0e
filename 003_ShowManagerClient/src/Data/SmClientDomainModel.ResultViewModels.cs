/*
 * Builds the results-mode screens from the loaded event export (EventExportData) and the local
 * LiteDB result store, and writes edited results back. The breed, group, show and special-class
 * loaders each map export entries to CatalogueEntryViewModel objects. Each entry gets its stored
 * CatalogueEntryResult through SetEntryResult, and a result row is inserted first wherever the
 * entry has none yet. GetBreedGroupList builds the navigation list with completeness and error
 * state for each group. SaveResults expects those stored rows to exist, since it matches screen
 * results to them by EventEntryID. It then recalculates points on request and pushes the stored
 * results into the export and its file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ShowManager.Client.Constants;
using ShowManager.Client.Data.DAL;
using ShowManager.Client.ViewModel.ResultsMode;
using ShowManager.Catalogue.Data.Contracts;
using GalaSoft.MvvmLight.Messaging;
using LiteDB;
using AutoMapper;
using Microsoft.AspNetCore.SignalR.Client;

namespace ShowManager.Client.Data
{
    public partial class SmClientDomainModel : LocalDomainModelBase, ILocalDomainModel, IDisposable
    {
        /// <summary>
        /// Builds one breed's results screen as a tree: breed sections, then genders, then classes,
        /// then entries, with a stored result row behind each entry and each gender section. Rows
        /// that are missing are inserted while the tree is built.
        /// </summary>
        public BreedResultViewModel GetBreedResultViewModel(int breedID)
        {
            // First() throws InvalidOperationException when breedID is not in BreedList, so
            // callers must pass a breed of the loaded event.
            var returnValue = new BreedResultViewModel
            {
                BreedID = breedID,
                BreedName = EventExportData.BreedList.Where(x => x.BreedID == breedID).First().BreedName
            };

            var dbService = GetLiteDatabaseService();

            // Both stored-result queries run once, before the loops, and are then filtered in
            // memory for each gender and entry. Rows inserted further down are not added to these
            // lists.
            var allBreedGenderResultsForLocalEvent = dbService.FindBreedGenderSectionResults(x => x.BreedID == breedID);

            var allResultsForLocalEvent = dbService.FindCatalogueEntryResults(x => x.BreedID == breedID && x.ClassTypeID == ClassTypes.Results);

            // One group per BreedSectionID. Sections come out in the order their first entry
            // appears in the normal-class entry list.
            var results = EventExportData.GetNormalClassEntryList().Where(x => x.Dog.Breed.BreedID == breedID).GroupBy(x => x.Class.BreedSectionID).ToList();

            foreach (var section in results)
            {
                // Any section other than BreedSections.Neuter is labelled "Normal".
                // BreedSectionNameForBOB stays empty for such sections.
                var thisSectionBreedResult = new BreedSectionResultViewModel(breedID, section.Key)
                {
                    BreedSectionName = section.Key == BreedSections.Neuter ? "Neuter" : "Normal",
                    BreedSectionNameForBOB = section.Key == BreedSections.Neuter ? "Neuter " : "",
                    GeneralSpecialsType = EventExportData.Show.GeneralSpecialsType,
                    FciShow = EventExportData.Show.FCIShow,
                    EntryResultStatusList = EventExportData.EntryResultStatusList
                };

                // Run-off classes come from each entry's ClassForRunOff, not from its own Class.
                thisSectionBreedResult.ClassRunOffList = GetRunOffClasses(section.Select(x => x.ClassForRunOff.ClassID)).Select(x => new ClassRunOffViewModel(breedID, section.Key)
                {
                    ClassID = x.ClassID,
                    SequenceOrder = x.SequenceOrder,
                    ClassName = x.ShortName
                }).ToList();

                // Entries are split by the dog's Gender flag, and each gender's entries by
                // ClassID. A true key takes Class.Name as the display name and false takes
                // NameForFemale. Each class's entries are mapped in CatalogueSequenceOrder.
                thisSectionBreedResult.GenderResultList = section.GroupBy(x => x.Dog.Gender).Select(gender => new GenderResultViewModel(dbService.EventID, breedID, section.Key, gender.Key, EventExportData.Show.FCIShow)
                {
                    BreedSectionResultViewModel = thisSectionBreedResult,
                    GenderSectionName = $"{(section.Key == BreedSections.Neuter ? "Neuter " : "")}{gender.First().Dog.DogGenderName} Classes",
                    GenderName = gender.First().Dog.DogGenderName,
                    EntryResultStatusList = EventExportData.EntryResultStatusList,
                    QualificationList = Constants.Qualifications.All.ToList(),

                    ClassResultList = gender.GroupBy(x => x.Class.ClassID).Select(c => new ClassResultViewModel
                    {
                        ClassID = c.First().Class.ClassID,
                        ClassIDForRunOff = c.First().ClassForRunOff.ClassID,
                        ClassName = c.First().Class.ClassName,
                        ClassShortName = c.First().Class.ShortName,
                        ClassNumber = c.First().Class.ClassNumber,
                        ClassSequenceOrder = c.First().Class.SequenceOrder,
                        SpecialsName = c.First().Class.GroupSpecialsName,
                        EligibleForChallenge = c.First().Class.IncludeInChallenge,
                        FciShow = EventExportData.Show.FCIShow,
                        DefaultQualification = Properties.Settings.Default.DefaultQualification,
                        ClassGenderDisplayName = gender.Key ? c.First().Class.Name : c.First().Class.NameForFemale,
                        GenderName = gender.First().Dog.DogGenderName,
                        EntryResultStatusList = EventExportData.EntryResultStatusList,

                        EntryResultList = Mapper.Map<List<EntryExport>, List<CatalogueEntryViewModel>>(c.OrderBy(x => x.CatalogueSequenceOrder).ToList()),
                        ExcludeFromSpecials = c.First().Class.ExcludeFromSpecials
                    }).ToList()
                }).ToList();

                // Each gender needs a stored BreedGenderSectionResult, because its winner status
                // IDs are read at the end of this loop.
                foreach (var gr in thisSectionBreedResult.GenderResultList)
                {
                    // The stored row is matched on both section and gender. The breed filter was
                    // already applied by the query above.
                    var genderResult = allBreedGenderResultsForLocalEvent.Where(x => x.BreedSectionID == section.Key && x.Gender == gr.Gender).FirstOrDefault();

                    if (genderResult == null)
                    {
                        // A blank row for this breed, section and gender of the current event. Its
                        // winner statuses keep their defaults until a result is saved.
                        genderResult = new BreedGenderSectionResult
                        {
                            BreedID = breedID,
                            BreedSectionID = thisSectionBreedResult.BreedSectionID,
                            Gender = gr.Gender,
                            EventID = dbService.EventID,
                        };
                        dbService.InsertBreedGenderSectionResult(genderResult);
                    }

                    // The back-reference to the gender is set before the entries are filled, so
                    // class-level logic can reach its gender panel.
                    foreach (var @class in gr.ClassResultList)
                    {
                        @class.GenderResultViewModel = gr;

                        // The database handle is opened per class and disposed when that class's
                        // entries are done.
                        using (var db = dbService.GetLiteDatabase())
                        {
                            ILiteCollection<CatalogueEntryResult> catalogueEntryResultTable = db.GetCatalogueEntryResultTable();

                            foreach (var entryResult in @class.EntryResultList)
                            {
                                // Class-level values are copied onto every entry view model of the
                                // class, so each entry carries its class name, order, challenge
                                // eligibility and specials settings.
                                entryResult.ClassName = @class.ClassName;
                                entryResult.ClassShortName = @class.ClassShortName;

                                entryResult.EligibleForChallenge = @class.EligibleForChallenge;
                                entryResult.ClassSequenceOrder = @class.ClassSequenceOrder;
                                entryResult.ClassSpecialsName = @class.SpecialsName;

                                entryResult.ExcludeFromSpecials = @class.ExcludeFromSpecials;

                                // The stored result is found by EventEntryID in the snapshot taken
                                // at the start of the method.
                                var localResult = allResultsForLocalEvent.Where(x => x.EventEntryID == entryResult.EventEntryID).FirstOrDefault();

                                if (localResult == null)
                                {
                                    // A missing result row is created under the admin user.
                                    // GroupID comes from the first entry of the section; every
                                    // entry in it belongs to the same breed, so the group is the
                                    // same.
                                    var newEntryResult = new CatalogueEntryResult
                                    {
                                        EventID = dbService.EventID,
                                        EventEntryID = entryResult.EventEntryID,
                                        UserID = SpecialUserIDs.Admin,
                                        ExhibitNumber = entryResult.ExhibitNumber,
                                        BreedID = entryResult.BreedID,
                                        GroupID = section.First().Dog.Breed.GroupID,
                                        BreedSectionID = section.Key,
                                        Gender = entryResult.Gender,
                                        ClassID = @class.ClassID,
                                        ClassIDForRunOff = @class.ClassIDForRunOff,
                                        ClassTypeID = ClassTypes.Results,
                                        EligibleForCacib = entryResult.EligibleForCacib
                                    };

                                    // The new row is inserted and then used as this entry's
                                    // result, so the screen starts from the stored blank row.
                                    catalogueEntryResultTable.Insert(newEntryResult);
                                    localResult = newEntryResult;
                                }

                                // Maps the stored row onto the entry and marks it unchanged.
                                SetEntryResult(entryResult, localResult);
                            }

                        }

                        // Completeness is checked only after every entry of the class has its
                        // result.
                        @class.CheckIsComplete();
                    }

                    // Restores the gender's saved winner, second, CACIB winner and CACIB second
                    // statuses, then checks whether the gender is complete.
                    gr.SetWinners(genderResult.WinnerEntryResultStatusID, genderResult.SecondEntryResultStatusID, genderResult.CacibWinnerEntryResultStatusID, genderResult.CacibSecondEntryResultStatusID);
                    gr.CheckIsGenderComplete();
                }


                // Saved section winners are loaded before FillRunOffList builds the run-off list.
                // Both completeness checks run last, on the filled section.
                thisSectionBreedResult.SetWinnersForLoad();
                thisSectionBreedResult.FillRunOffList();
                thisSectionBreedResult.CheckIsComplete();
                thisSectionBreedResult.CheckIsRunOffComplete();

                returnValue.BreedSectionResultList.Add(thisSectionBreedResult);

                // Runs inside the section loop over the entries of every section added so far.
                // With a normal and a neuter section it runs twice, and the second pass covers
                // both sections.
                CalculatePoints(returnValue.GetEntryViewModelList());
            }

            return returnValue;
        }

        /// <summary>
        /// Navigation list, in order: the special-classes group (only when special-class entries
        /// exist), the breed groups in group sequence order, then the general specials group last.
        /// </summary>
        public List<BreedGroupViewModel> GetBreedGroupList()
        {
            var bgList = new List<BreedGroupViewModel>();
            if (EventExportData.GetSpecialClassEntryList().Count > 0)
            {
                // A pseudo-group for special classes, with negative ID, number and sequence
                // values. Its errors are the show-level errors.
                var allSpecialsGroup = new BreedGroupViewModel
                {
                    IsSpecialClasses = true,
                    BreedGroupID = -1,
                    GroupName = "Special Classes",
                    GroupNumber = -2,
                    SequenceOrder = -1,
                    ShortName = "Special Classes",
                    BreedList = new List<BreedViewModel>(),
                    GroupErrors = GetShowErrors()
                };

                // One class for each ShowManagerClassID. GroupBy keeps the first-appearance order,
                // so the SequenceOrder sort carries through.
                var specialClassList = EventExportData.GetSpecialClassEntryList().OrderBy(x => x.Class.SequenceOrder).GroupBy(x => x.ShowManagerClassID).Select(x => x.First().Class);

                // Each special class is shown as a breed with the negated class ID as BreedID, so
                // class 12 gets BreedID -12. The real ID stays in SpecialClassID.
                allSpecialsGroup.BreedList = specialClassList.Select(sc => new BreedViewModel
                {
                    IsSpecialClass = true,
                    SpecialClassID = sc.ClassID,
                    BreedID = sc.ClassID * -1,
                    BreedName = sc.ClassName,
                    BreedOrder = sc.SequenceOrder,
                    GroupID = GroupTypes.SpecialClasses,
                    BreedErrors = GetSpecialClassErrors(sc.ClassID)
                }).ToList();

                // The group is complete only when no special class in it is incomplete.
                if (allSpecialsGroup.BreedList.Any(x => x.IsComplete == false))
                {
                    allSpecialsGroup.IsComplete = false;
                }
                else
                {
                    allSpecialsGroup.IsComplete = true;
                }

                bgList.Add(allSpecialsGroup);
            }

            var dbService = GetLiteDatabaseService();
            // Gender-section results and result rows are loaded once, then filtered per breed when
            // that breed's errors are processed.
            var thisBreedGenderResults = dbService.GetBreedGenderSectionResults();
            var thisBreedResults = dbService.FindCatalogueEntryResults(x => x.ClassTypeID == ClassTypes.Results);

            // Breeds are ordered by group sequence before grouping, so the groups come out in that
            // order. Each group's breeds keep their order in BreedList.
            var groups = EventExportData.BreedList.OrderBy(x => x.BreedGroup.SequenceOrder).GroupBy(x => x.BreedGroupID).ToList();
            groups.ForEach(x =>
            {
                // The group's fields are taken from its first breed, because every breed in the
                // group shares the same BreedGroup.
                var group = x.First();
                var breedGroupViewModel = new BreedGroupViewModel
                {
                    BreedGroupID = group.BreedGroupID,
                    GroupName = group.BreedGroup.ShortName,
                    GroupNumber = group.BreedGroup.GroupNumber, 
                    SequenceOrder = group.BreedGroup.SequenceOrder,
                    ShortName = group.BreedGroup.ShortName,
                    BreedList = x.Select(g => new BreedViewModel
                    {
                        BreedID = g.BreedID,
                        BreedName = g.BreedName,
                        BreedOrder = g.BreedOrder,
                        GroupID = g.BreedGroupID,
                        BreedErrors = ProcessBreedErrors(g.BreedID, EventExportData.GetNormalClassEntryList().Where(xx => xx.Dog.Breed.BreedID == g.BreedID).GroupBy(xx => xx.Class.BreedSectionID).ToList(), thisBreedGenderResults.Where(xx => xx.BreedID == g.BreedID).ToList(), thisBreedResults.Where(xx => xx.BreedID == g.BreedID).ToList())
                    }).ToList(),
                    GroupErrors = GetGroupErrors(group.BreedGroupID),
                };
                // A pseudo-breed row for the group's specials, with BreedID -1 and BreedOrder
                // 9999. It carries the group's own errors as its BreedErrors.
                breedGroupViewModel.BreedList.Add(new BreedViewModel
                {
                    BreedID = -1,
                    BreedName = $"{group.BreedGroup.ShortName} Specials",
                    BreedOrder = 9999,
                    GroupID = breedGroupViewModel.BreedGroupID,
                    IsGroupSpecials = true,
                    BreedErrors = breedGroupViewModel.GroupErrors
                });


                bgList.Add(breedGroupViewModel);
                // Any breed with errors marks the group incomplete. This includes the specials
                // row, which holds the group errors.
                if (breedGroupViewModel.BreedList.Any(bl => bl.BreedErrors.Count > 0))
                {
                    breedGroupViewModel.IsComplete = false;
                }
                else
                {
                    breedGroupViewModel.IsComplete = breedGroupViewModel.GroupErrors.Count == 0;
                }
            });

            // The general specials group is always appended, whatever the entries. Its IsComplete
            // is not set here.
            var showSpecialGroups = new BreedGroupViewModel
            {
                BreedGroupID = GroupTypes.GeneralSpecials,
                GroupName = "General Specials",
                GroupNumber = -1,
                SequenceOrder = 999,
                ShortName = "General Specials",
                IsGeneralSpecials = true,
                BreedList = new List<BreedViewModel>(),
                GroupErrors = GetShowErrors()
            };

            bgList.Add(showSpecialGroups);

            return bgList;
        }

        /// <summary>
        /// A group's specials: one panel per breed section of the group's entries, where the breed
        /// winners are placed in group and the class-in-breed winners of each class run off.
        /// </summary>
        public GroupResultPanelViewModel GetGroupResultViewModel(BreedGroupViewModel breedGroup)
        {
            var show = EventExportData.Show;
            // Entries of the group are mapped with their stored results, grouped by BreedSectionID
            // and sorted by section key, giving one panel per section.
            var returnValue = new GroupResultPanelViewModel
            {
                BreedGroupID = breedGroup.BreedGroupID,
                GroupDisplayName = breedGroup.GroupName,
                GroupSectionResultViewModelList = GetEntryViewModelList(GetEntryExportForGroup(breedGroup.BreedGroupID)).GroupBy(x => x.BreedSectionID).OrderBy(x => x.Key).Select(section =>
                {
                    // BreedGroupStatus drops the group's specials pseudo-breed. Run-off classes
                    // come from the entries' own ClassID, and each run-off holds the entries of
                    // that class flagged ClassInBreed.
                    var sectionResult = new GroupSectionResultPanelViewModel(breedGroup.BreedGroupID, section.Key, show.GeneralSpecialsType)
                    {
                        EntryResultListForGroup = section.ToList(),
                        // Best in group and its reserve; the Alternative specials place four, as
                        // the show's panel does.
                        MaxGroupPlacings = show.GeneralSpecialsType == "Alternative" ? 4 : 2,
                        GroupSectionDisplayName = $"{GetSectionName(section.Key)} {breedGroup.GroupName}",
                        FciShow = show.FCIShow,
                        BreedGroupStatus = breedGroup.BreedList.Where(x => !x.IsGroupSpecials).ToList(),
                        ClassResultStatusList = EventExportData.ClassResultStatusList,
                        SpecialsRunOffViewModelList = GetRunOffClasses(section.Select(x => x.ClassID)).Select(c => new GroupSpecialsRunOffViewModel(section.Key, c.ClassID, breedGroup.BreedGroupID)
                        {
                            SequenceOrder = c.SequenceOrder,
                            ClassName = c.ShortName,
                            ClassSpecialsName = c.GroupSpecialsName,
                            ExcludeFromSpecials = c.ExcludeFromSpecials,
                            BreedClassWinners = section.Where(x => x.ClassID == c.ClassID && x.CatalogueEntryResultViewModel.ClassInBreed).ToList()
                        }).ToList()
                    };
                    // Saved group winners are loaded, then each run-off's saved winner, and only
                    // then are the completeness checks run.
                    sectionResult.SetWinnersForLoad();
                    sectionResult.SpecialsRunOffViewModelList.ForEach(x => x.SetWinnerForLoad());
                    sectionResult.CheckIsComplete();
                    sectionResult.CheckIsRunOffComplete();
                    return sectionResult;
                }).ToList()
            };
            // BreedsHaveErrors is set once, from BreedsWithErrors on the finished panel.
            returnValue.BreedsHaveErrors = returnValue.BreedsWithErrors.Any();
            return returnValue;
        }

        /// <summary>
        /// The general specials: one panel per breed section, where the group winners are placed
        /// in show and the class-in-group winners of each class run off.
        /// </summary>
        public ShowResultPanelViewModel GetShowResultViewModel(List<BreedGroupViewModel> breedGroups)
        {
            // Same build as the group panel, over all normal-class entries of the event.
            var show = EventExportData.Show;
            var returnValue = new ShowResultPanelViewModel
            {
                ShowDisplayName = show.ShowName,
                ShowSectionResultViewModelList = GetEntryViewModelList(EventExportData.GetNormalClassEntryList()).GroupBy(x => x.BreedSectionID).OrderBy(x => x.Key).Select(section =>
                {
                    // GroupShowStatus leaves out the special-classes and general-specials
                    // pseudo-groups. Each run-off holds the entries of its class flagged
                    // ClassInGroup.
                    var sectionResult = new ShowSectionResultPanelViewModel(section.Key, show.GeneralSpecialsType)
                    {
                        EntryResultListForGroup = section.ToList(),
                        ShowSectionDisplayName = GetSectionName(section.Key),
                        GroupShowStatus = breedGroups.Where(x => !x.IsSpecialClasses && !x.IsGeneralSpecials).ToList(),
                        ClassResultStatusList = EventExportData.ClassResultStatusList,
                        SpecialsRunOffViewModelList = GetRunOffClasses(section.Select(x => x.ClassID)).Select(c => new ShowSpecialsRunOffViewModel(section.Key, c.ClassID)
                        {
                            SequenceOrder = c.SequenceOrder,
                            ClassName = c.ShortName,
                            ClassSpecialsName = c.GroupSpecialsName,
                            ExcludeFromSpecials = c.ExcludeFromSpecials,
                            GroupClassWinners = section.Where(x => x.ClassID == c.ClassID && x.CatalogueEntryResultViewModel.ClassInGroup).ToList()
                        }).ToList()
                    };
                    // Winners are loaded before the completeness checks, as in the group panel.
                    sectionResult.SetWinnersForLoad();
                    sectionResult.SpecialsRunOffViewModelList.ForEach(x => x.SetWinnerForLoad());
                    sectionResult.CheckIsComplete();
                    sectionResult.CheckIsRunOffComplete();
                    return sectionResult;
                }).ToList()
            };
            // GroupHaveErrors is set once, from GroupsWithErrors on the finished panel.
            returnValue.GroupHaveErrors = returnValue.GroupsWithErrors.Any();
            return returnValue;
        }

        /// <summary>
        /// A special class with its entries, placed in the order they are picked.
        /// </summary>
        public SpecialClassResultViewModel GetSpecialClassResultViewModel(int classID)
        {
            // First() below needs at least one special-class entry with this classID; with none it
            // throws.
            var entries = EventExportData.GetSpecialClassEntryList().Where(x => x.Class.ClassID == classID).ToList();
            var returnValue = new SpecialClassResultViewModel
            {
                ClassID = classID,
                Title = entries.First().Class.ClassName,
                EntryResultStatusList = EventExportData.EntryResultStatusList,
                EntryResultList = GetEntryViewModelList(entries)
            };
            // Completeness is checked after every entry has its stored result.
            returnValue.CheckIsComplete();
            return returnValue;
        }

        /// <summary>
        /// Writes the results changed on a results screen over the stored rows of their entries
        /// (matched by EventEntryID; what the screen does not carry is kept) and of their gender
        /// sections, as results not yet sent to the server, works out the points when asked, and
        /// puts the stored results into the loaded event and its file.
        /// </summary>
        public void SaveResults(List<CatalogueEntryResult> entryResults, List<BreedGenderSectionResult> sectionResults, bool calcPoints)
        {
            // Every row saved in this call gets the same ClientModifiedDateTime.
            var now = DateTime.UtcNow;
            // A single database handle serves both tables and is disposed before points and export
            // are updated.
            using (var db = GetLiteDatabaseService().GetLiteDatabase())
            {
                var table = db.GetCatalogueEntryResultTable();
                foreach (var result in entryResults)
                {
                    // The stored row supplies the key and every field the screen does not carry. A
                    // row must already exist for each EventEntryID; the loaders insert one when it
                    // is missing.
                    var stored = table.FindOne(x => x.EventEntryID == result.EventEntryID);
                    result.Id = stored.Id;
                    result.Gender = stored.Gender;
                    result.ClassIDForRunOff = stored.ClassIDForRunOff;
                    result.ClassTypeID = stored.ClassTypeID;
                    result.EligibleForCacib = stored.EligibleForCacib;
                    // Server and steward timestamps are kept from the stored row, so saving on the
                    // client does not overwrite them.
                    result.ServerModifiedDateTime = stored.ServerModifiedDateTime;
                    result.StewardModifiedDateTime = stored.StewardModifiedDateTime;
                    result.IsResult = true;
                    result.IsSentToServer = false;
                    result.ClientModifiedDateTime = now;
                    table.Update(result);
                }

                var sectionTable = db.GetBreedGenderResultTable();
                foreach (var result in sectionResults)
                {
                    // FindById may return null. The timestamps then become null, and Upsert
                    // inserts the row instead of updating it.
                    var stored = sectionTable.FindById(result.Id);
                    result.ServerModifiedDateTime = stored?.ServerModifiedDateTime;
                    result.StewardModifiedDateTime = stored?.StewardModifiedDateTime;
                    result.IsResult = true;
                    result.IsSentToServer = false;
                    result.ClientModifiedDateTime = now;
                    sectionTable.Upsert(result);
                }
            }

            // Points are recalculated from the stored results only when the caller asks.
            if (calcPoints)
                CalculatePoints();
            // The export is refreshed from the stored results first, then written to file.
            UpdateEventExportFromResults(EventExportData, false);
            SaveEventExportDataToFile(false);
        }

        /// <summary>
        /// The screen entries of the given entries in catalogue order, each with its stored result;
        /// a missing result row is added from the entry.
        /// </summary>
        private List<CatalogueEntryViewModel> GetEntryViewModelList(List<EntryExport> entries)
        {
            // Screen entries are built in CatalogueSequenceOrder.
            var list = Mapper.Map<List<EntryExport>, List<CatalogueEntryViewModel>>(entries.OrderBy(x => x.CatalogueSequenceOrder).ToList());
            using (var db = GetLiteDatabaseService().GetLiteDatabase())
            {
                var table = db.GetCatalogueEntryResultTable();
                // All result rows are loaded once and searched in memory for each entry.
                var results = table.FindAll().ToList();
                foreach (var entry in list)
                {
                    var result = results.FirstOrDefault(x => x.EventEntryID == entry.EventEntryID);
                    if (result == null)
                    {
                        // A missing row is mapped from the matching EntryExport and inserted, so
                        // every returned entry has a stored row.
                        result = Mapper.Map<EntryExport, CatalogueEntryResult>(entries.First(x => x.EventEntryID == entry.EventEntryID));
                        table.Insert(result);
                    }
                    SetEntryResult(entry, result);
                }
            }
            return list;
        }

        /// <summary>
        /// Gives a screen entry its stored result with the event's statuses, as not yet changed.
        /// </summary>
        private void SetEntryResult(CatalogueEntryViewModel entry, CatalogueEntryResult result)
        {
            // IsDirty is cleared last, so a freshly loaded result starts out unchanged.
            entry.EntryResultStatusList = EventExportData.EntryResultStatusList;
            entry.CatalogueEntryResultViewModel = Mapper.Map<CatalogueEntryResult, CatalogueEntryResultViewModel>(result);
            entry.CatalogueEntryResultViewModel.Fill(EventExportData);
            entry.CatalogueEntryResultViewModel.CatalogueEntryViewModel = entry;
            entry.CatalogueEntryResultViewModel.IsDirty = false;
        }

        /// <summary>
        /// The classes of the given IDs that take part in specials, in class order.
        /// </summary>
        private List<Class> GetRunOffClasses(IEnumerable<int> classIDs)
        {
            // classIDs may repeat. Callers pass a lazy Select, which is re-run for each class
            // checked. Classes excluded from specials are dropped, so an empty result means no
            // run-offs.
            return EventExportData.ClassList.Where(x => !x.ExcludeFromSpecials && classIDs.Contains(x.ClassID)).OrderBy(x => x.SequenceOrder).ToList();
        }
    }
}
