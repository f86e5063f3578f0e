/*
 * Builds a fresh event export in memory for the tests and writes it where the client loads event
 * files. Create assembles the show, breeds, classes, judges and statuses first, then adds the
 * entries through NewEntry, which reads the show's ID and the first entry status from the export
 * being built. Each call returns new objects, so a test may edit its copy freely. Entry is the
 * lookup the tests use to reach one entry by ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Common;
using ClassResultStatus = ShowManager.Catalogue.Data.Contracts.ClassResultStatus;

namespace ShowManager.Tests
{
    /// <summary>
    /// A small event file: group 1 (Toys) with Pug (breed 10: dogs 1, 2 and 3, bitches 4 and 5,
    /// neuter dog 8) and Papillon (breed 11: dog 6), and special class 200 (Pug dog 7). Entry
    /// statuses: 0 present, 1 absent (not in points). The exhibit number is the EventEntryID.
    /// </summary>
    public static class TestEvent
    {
        /// <summary>
        /// The PIN is built from the show ID, so event 902 gets PIN902, which is how the server
        /// tests know each event's PIN.
        /// </summary>
        public static EventExport Create(int showID = 501)
        {
            var group = new BreedGroup { BreedGroupID = 1, GroupNumber = 1, GroupName = "Toys", ShortName = "Toys", SequenceOrder = 1 };
            var pug = new Breed { BreedID = 10, BreedName = "Pug", BreedOrder = 1, GroupID = 1, BreedGroupID = 1, BreedGroup = group };
            var papillon = new Breed { BreedID = 11, BreedName = "Papillon", BreedOrder = 2, GroupID = 1, BreedGroupID = 1, BreedGroup = group };
            // Arguments are class ID, name, breed section and sequence; only the neuter class sits
            // in breed section 2.
            var puppy = NewClass(100, "Puppy", 1, 1);
            var open = NewClass(101, "Open", 1, 2);
            var neuter = NewClass(102, "Neuter Open", 2, 3);
            var special = NewClass(200, "Brace", 1, 9);
            // The special class has class type 2 and counts towards neither challenge nor best of
            // breed.
            special.ClassTypeID = 2;
            special.IncludeInChallenge = false;
            special.IncludeInBestOfBreed = false;

            // ShowDate is today's date, so the event is always current when a test runs.
            var export = new EventExport
            {
                Show = new Show
                {
                    ShowID = showID,
                    ShowPin = "PIN" + showID,
                    ShowName = "Spring Championship",
                    ShowShortName = "Spring",
                    ShowType = "CH",
                    ShowDate = DateTime.Now.Date,
                    SecretaryName = "Sam Secretary",
                    GeneralSpecialsType = "Normal",
                    Club = new Club { ClubID = 1, ClubName = "Toy Dog Club", StateCode = "NSW", State = new State { StateCode = "NSW", StateName = "New South Wales" } },
                    ShowStateCode = "NSW",
                    ShowStateName = "New South Wales"
                },
                BreedList = new List<Breed> { pug, papillon },
                ClassList = new List<Class> { puppy, open, neuter, special },
                JudgeList = new List<Judge> { new Judge { JudgeID = 1, JudgeName = "Judge One" }, new Judge { JudgeID = 2, JudgeName = "Judge Two" } },
                EntryResultStatusList = new List<EntryResultStatus>
                {
                    new EntryResultStatus { EntryResultStatusID = 0, Name = "Present", IncludeInPoints = true },
                    new EntryResultStatus { EntryResultStatusID = 1, Name = "Absent", IncludeInPoints = false }
                },
                ClassResultStatusList = new List<ClassResultStatus> { new ClassResultStatus { ClassResultStatusID = 2, Name = "Withdrawn", AwardWidthdrawn = true } }
            };
            // Set after the export exists because NewEntry takes the event ID and the Present
            // status from it; true is a dog and false a bitch, so entries 4 and 5 are the bitches.
            export.EntryList = new List<EntryExport>
            {
                NewEntry(export, 1, pug, puppy, true),
                NewEntry(export, 2, pug, puppy, true),
                NewEntry(export, 3, pug, open, true),
                NewEntry(export, 4, pug, open, false),
                NewEntry(export, 5, pug, open, false),
                NewEntry(export, 6, papillon, open, true),
                NewEntry(export, 7, pug, special, true),
                NewEntry(export, 8, pug, neuter, true)
            };
            return export;
        }

        /// <summary>
        /// Writes the event into the program's Data folder under its export name and returns the
        /// file's path.
        /// </summary>
        public static string WriteToDataFolder(EventExport export)
        {
            // The file name is the show's export name plus .EventExport.dat, the same name the
            // server gives its download.
            var path = Path.Combine(StringHelper.GetSpecialDataDirectoryInfo("Data").FullName, export.Show.ExportName + ".EventExport.dat");
            // The export is zipped like a real event file, so the client loads it as it would a
            // downloaded one.
            FileHelper.SerializeObjectToZipFile(export, path);
            return path;
        }

        public static EntryExport Entry(this EventExport export, int eventEntryID)
        {
            // Single throws when the ID is missing or repeated, so Entry(8) on an export with
            // entry 8 removed fails rather than returning null.
            return export.EntryList.Single(x => x.EventEntryID == eventEntryID);
        }

        private static Class NewClass(int classID, string name, int breedSectionID, int sequenceOrder)
        {
            // For Open this gives short name O, names Open Dog and Open Bitch and class number
            // 101; a name that is an empty string would make Substring throw.
            return new Class
            {
                ClassID = classID,
                ClassTypeID = 1,
                ClassName = name,
                ShortName = name.Substring(0, 1),
                Name = name + " Dog",
                NameForFemale = name + " Bitch",
                ClassNumber = classID.ToString(),
                BreedSectionID = breedSectionID,
                SequenceOrder = sequenceOrder,
                IncludeInChallenge = true,
                IncludeInBestOfBreed = true
            };
        }

        private static EntryExport NewEntry(EventExport export, int eventEntryID, Breed breed, Class entryClass, bool gender)
        {
            // Exhibit number and catalogue order both equal the entry ID, every entry is judged by
            // judge 1 and starts Present, and the dog is named from breed and ID, e.g. Pug 8.
            return new EntryExport
            {
                EventID = export.Show.ShowID,
                EventEntryID = eventEntryID,
                ExhibitNumber = eventEntryID,
                CatalogueSequenceOrder = eventEntryID,
                ClassID = entryClass.ClassID,
                ShowManagerClassID = entryClass.ClassID,
                BreedID = breed.BreedID,
                GroupID = breed.GroupID,
                BreedSectionID = entryClass.BreedSectionID,
                Gender = gender,
                IsEntered = true,
                JudgeID = 1,
                JudgeName = "Judge One",
                Class = entryClass,
                Dog = new Dog
                {
                    RegisteredName = $"{breed.BreedName} {eventEntryID}",
                    RegistrationNumber = $"REG{eventEntryID}",
                    Gender = gender,
                    Breed = breed,
                    Owner = new Owner { RegisteredName = $"Owner {eventEntryID}", RegistrationNumber = $"OWN{eventEntryID}" }
                },
                EntryResultStatus = export.EntryResultStatusList[0]
            };
        }
    }
}
