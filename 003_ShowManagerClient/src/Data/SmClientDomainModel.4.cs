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
        /// Builds the full result view for one breed, one section at a time, and writes any missing
        /// gender and entry result rows to the local database as it goes. Throws if breedID is not
        /// in the exported breed list, because First() is used on the lookup.
        /// </summary>
        public BreedResultViewModel GetBreedResultViewModel(int breedID)
        {
            var returnValue = new BreedResultViewModel
            {
                BreedID = breedID,
                BreedName = EventExportData.BreedList.Where(x => x.BreedID == breedID).First().BreedName
            };

            var siteDb = GetLiteDatabaseService();

            // Local results are read once up front and matched in memory below. Rows inserted
            // later in this call are not in these lists.
            var allBreedGenderResultsForLocalEvent = siteDb.FindBreedGenderSectionResults(x => x.BreedID == breedID);

            var allResultsForLocalEvent = siteDb.FindCatalogueEntryResults(x => x.BreedID == breedID && x.ClassTypeID == (int)ClassTypes.Results);

            // Entries are grouped by breed section. Section 2 is shown as Neuter and every other
            // key as Normal, so only keys 1 and 2 give distinct names.
            var results = EventExportData.GetNormalClassEntryList().Where(x => x.Dog.Breed.BreedID == breedID).GroupBy(x => x.Class.BreedSectionID).ToList();

            var specialClasses = EventExportData.ClassList.Where(x => x.ExcludeFromSpecials == false).ToList();

            foreach (var section in results)
            {
                var thisSectionBreedResult = new BreedSectionResultViewModel(breedID, section.Key)
                {
                    BreedSectionName = section.Key == 2 ? "Neuter" : "Normal",
                    BreedSectionNameForBOB = section.Key == 2 ? "Neuter " : "",
                    GeneralSpecialsType = EventExportData.Show.GeneralSpecialsType,
                    FciShow = EventExportData.Show.FCIShow,
                    EntryResultStatusList = EventExportData.EntryResultStatusList
                };

                // Run-off classes come from each entry's ClassForRunOff, not from its own Class. A
                // class reaches the run-off list only if it is also in specialClasses, meaning it
                // is not excluded from specials.
                var thisSectionsClassIDList = section.Select(x => x.ClassForRunOff.ClassID).ToList();
                            
                var RunOffClasses = specialClasses.Where(x => thisSectionsClassIDList.Contains(x.ClassID)).ToList();

                thisSectionBreedResult.ClassRunOffList = RunOffClasses.OrderBy(x => x.SequenceOrder).Select(x => new ClassRunOffViewModel(breedID, section.Key)
                {
                    ClassID = x.ClassID,
                    SequenceOrder = x.SequenceOrder,
                    ClassName = x.ShortName
                }).ToList();

                // gender.Key is the Dog.Gender flag. A true key takes the class's Name and a false
                // key takes NameForFemale.
                thisSectionBreedResult.GenderResultList = section.GroupBy(x => x.Dog.Gender).Select(gender => new GenderResultViewModel(siteDb.EventID, breedID, section.Key, gender.Key, EventExportData.Show.FCIShow)
                {
                    BreedSectionResultViewModel = thisSectionBreedResult,
                    GenderSectionName = $"{(section.Key == 2 ? "Neuter " : "")}{gender.First().Dog.DogGenderName} Classes",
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

                foreach (var gr in thisSectionBreedResult.GenderResultList)
                {
                    // One BreedGenderSectionResult is kept per breed, section and gender. If none
                    // is found, it is created with no winners so SetWinners below always gets a
                    // row.
                    var genderResult = allBreedGenderResultsForLocalEvent.Where(x => x.BreedSectionID == section.Key && x.Gender == gr.Gender).FirstOrDefault();

                    if (genderResult == null)
                    {
                        genderResult = new BreedGenderSectionResult
                        {
                            BreedID = breedID,
                            BreedSectionID = thisSectionBreedResult.BreedSectionID,
                            Gender = gr.Gender,
                            EventID = siteDb.EventID,
                        };
                        siteDb.InsertBreedGenderSectionResult(genderResult);
                    }

                    foreach (var @class in gr.ClassResultList)
                    {
                        @class.GenderResultViewModel = gr;

                        // One database handle is opened per class and disposed after its entries
                        // are processed. Inserts made here go straight into the entry result
                        // collection.
                        using (var db = siteDb.GetLiteDatabase())
                        {
                            ILiteCollection<CatalogueEntryResult> catalogueEntryResultTable = db.GetCatalogueEntryResultTable();

                            foreach (var entryResult in @class.EntryResultList)
                            {
                                // Class-level data is copied onto each entry so the entry view can
                                // be used without going back through its class.
                                entryResult.ClassName = @class.ClassName;
                                entryResult.ClassShortName = @class.ClassShortName;

                                entryResult.EligibleForChallenge = @class.EligibleForChallenge;
                                entryResult.ClassSequenceOrder = @class.ClassSequenceOrder;
                                entryResult.ClassSpecialsName = @class.SpecialsName;

                                entryResult.EntryResultStatusList = EventExportData.EntryResultStatusList;
                                entryResult.ExcludeFromSpecials = @class.ExcludeFromSpecials;

                                // The match is on EventEntryID alone, inside a list already
                                // filtered to this breed and to Results-type rows.
                                var localResult = allResultsForLocalEvent.Where(x => x.EventEntryID == entryResult.EventEntryID).FirstOrDefault();

                                if (localResult != null)
                                {
                                    entryResult.CatalogueEntryResultViewModel = Mapper.Map<CatalogueEntryResult, CatalogueEntryResultViewModel>(localResult);
                                }
                                else
                                {
                                    // A missing result row is created under the Admin user id with
                                    // the Results class type. The group comes from the section's
                                    // first entry, which assumes every entry in a section shares
                                    // one breed group.
                                    var newEntryResult = new CatalogueEntryResult
                                    {
                                        EventID = siteDb.EventID,
                                        EventEntryID = entryResult.EventEntryID,
                                        UserID = (int)SpecialUserIDs.Admin,
                                        ExhibitNumber = entryResult.ExhibitNumber,
                                        BreedID = entryResult.BreedID,
                                        GroupID = section.First().Dog.Breed.GroupID,
                                        BreedSectionID = section.Key,
                                        ClassID = @class.ClassID,
                                        ClassIDForRunOff = @class.ClassIDForRunOff,
                                        ClassTypeID = (int)ClassTypes.Results,
                                        EligibleForCacib = entryResult.EligibleForCacib
                                    };

                                    catalogueEntryResultTable.Insert(newEntryResult);

                                    entryResult.CatalogueEntryResultViewModel = Mapper.Map<CatalogueEntryResult, CatalogueEntryResultViewModel>(newEntryResult);
                                }

                                // Fill runs after the mapping on both paths, so new and existing
                                // results get the same export-derived data before the
                                // back-reference is set.
                                entryResult.CatalogueEntryResultViewModel.Fill(EventExportData);
                                entryResult.CatalogueEntryResultViewModel.CatalogueEntryViewModel = entryResult;
                            }

                        }

                        // Class completeness is checked only after every entry has its result view
                        // attached.
                        @class.CheckIsComplete();
                    }

                    // Winners are set after all classes are built, because they refer to entries
                    // inside those classes.
                    gr.SetWinners(genderResult.WinnerEntryResultStatusID, genderResult.SecondEntryResultStatusID, genderResult.CacibWinnerEntryResultStatusID, genderResult.CacibSecondEntryResultStatusID);
                    gr.CheckIsGenderComplete();
                }


                // Section winners depend on the gender results above, and the run-off list is
                // filled before its completeness is checked.
                thisSectionBreedResult.SetWinnersForLoad();
                thisSectionBreedResult.FillRunOffList();
                thisSectionBreedResult.CheckIsComplete();
                thisSectionBreedResult.CheckIsRunOffComplete();

                returnValue.BreedSectionResultList.Add(thisSectionBreedResult);

                // Points are recalculated over every section collected so far on each pass, so
                // entries in earlier sections are counted again.
                CalculatePoints(returnValue.GetEntryViewModelList());
            }

            return returnValue;
        }

        /// <summary>
        /// Builds the navigation list in this order: Special Classes (only when special class
        /// entries exist), then each breed group with a trailing Specials item, then General
        /// Specials last.
        /// </summary>
        public List<BreedGroupViewModel> GetBreedGroupList()
        {
            var bgList = new List<BreedGroupViewModel>();
            if (EventExportData.GetSpecialClassEntryList().Count > 0)
            {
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

                // One item per special class. The list is ordered before grouping, so each group's
                // first class follows SequenceOrder.
                var specialClassList = EventExportData.GetSpecialClassEntryList().OrderBy(x => x.Class.SequenceOrder).GroupBy(x => x.ShowManagerClassID).Select(x => x.First().Class);

                allSpecialsGroup.BreedList = specialClassList.Select(sc => new BreedViewModel
                {
                    IsSpecialClass = true,
                    SpecialClassID = sc.ClassID,
                    BreedID = sc.ClassID * -1,
                    BreedName = sc.ClassName,
                    BreedOrder = sc.SequenceOrder,
                    GroupID = -2,
                    BreedErrors = GetSpecialClassErrors(sc.ClassID)
                }).ToList();

                // The group is complete only when every special class item is complete.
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

            var siteDb = GetLiteDatabaseService();
            // All gender results and Results-type entry results are loaded once, then filtered per
            // breed below so the database is not queried again for each breed.
            var thisBreedGenderResults = siteDb.GetBreedGenderSectionResults();
            var thisBreedResults = siteDb.FindCatalogueEntryResults(x => x.ClassTypeID == (int)ClassTypes.Results);

            var groups = EventExportData.BreedList.OrderBy(x => x.BreedGroup.SequenceOrder).GroupBy(x => x.BreedGroupID).ToList();
            groups.ForEach(x =>
            {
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
                // A pseudo-breed with BreedID -1 and BreedOrder 9999 sorts after the real breeds
                // and carries the group's own errors.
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
                // Any breed with errors marks the group incomplete. Group errors count only when
                // no breed has errors, and they are already on the Specials item, so both paths
                // give the same answer.
                if (breedGroupViewModel.BreedList.Any(bl => bl.BreedErrors.Count > 0))
                {
                    breedGroupViewModel.IsComplete = false;
                }
                else
                {
                    breedGroupViewModel.IsComplete = breedGroupViewModel.GroupErrors.Count == 0;
                }
            });

            // BreedGroupID -1 is also used by the Special Classes group. The two are told apart by
            // the IsGeneralSpecials and IsSpecialClasses flags and by GroupNumber.
            var showSpecialGroups = new BreedGroupViewModel
            {
                BreedGroupID = -1,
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
    }
}
