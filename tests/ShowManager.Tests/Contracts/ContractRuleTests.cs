/*
 * Unit tests that pin the small rules carried by the catalogue and server data contracts: name and
 * number formatting, equality, derived properties and list filters. Every object is built in
 * memory, mostly through the Entry helper, so no test touches files or a database or depends on
 * another test's state.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Server.Data.Contracts.NZ;
using Owner = ShowManager.Server.Data.Contracts.NZ.Owner;
using ServerJudge = ShowManager.Server.Data.Contracts.Judge;
using Xunit;

namespace ShowManager.Tests.Contracts
{
    public class ContractRuleTests
    {
        /// <summary>
        /// Builds an entry whose ClassID is 10 plus the class type, so Entry(1) gets ClassID 11 and
        /// Entry(5) gets 15. Both place numbers default to 0, which the HasResult test below treats
        /// as no result.
        /// </summary>
        private static EntryExport Entry(int classTypeID, int classPlace = 0, int specialPlace = 0)
        {
            return new EntryExport
            {
                Class = new Class { ClassID = 10 + classTypeID, ClassTypeID = classTypeID },
                ClassPlaceNumber = classPlace,
                SpecialClassPlaceNumber = specialPlace
            };
        }

        [Fact]
        public void NzOwnerNamesJoinTitleNameAndMembership()
        {
            // The second owner has no title, so its name is expected to be the last name alone
            // with no leading space. The combined form puts each membership number in brackets and
            // joins owners with " & ", while the numbers alone are joined with "|".
            var owners = new[]
            {
                new Owner { Title = "Mr", LastName = "Smith", OwnerMembershipNumber = "12" },
                new Owner { LastName = "Jones", OwnerMembershipNumber = "34" }
            };

            Assert.Equal("Mr Smith", owners[0].GetOwnerTitleAndLastName());
            Assert.Equal("Jones", owners[1].GetOwnerTitleAndLastName());
            Assert.Equal("Mr Smith (12) & Jones (34)", owners.GetCombinedOwnerTitleAndLastName());
            Assert.Equal("12|34", owners.GetCombinedOwnerNumbers());
        }

        [Fact]
        public void NeuterEndorsementIsFoundInTheList()
        {
            // IsNeuter is expected to be true when endorsement ID "64" appears anywhere in the
            // list, not only first, and false when it is absent.
            Assert.True(new[] { new Endorsement { EndorsementID = "5" }, new Endorsement { EndorsementID = "64" } }.IsNeuter());
            Assert.False(new[] { new Endorsement { EndorsementID = "5" } }.IsNeuter());
        }

        [Fact]
        public void RunOffClassFallsBackToTheEntrysClass()
        {
            // Until ClassForRunOff is set, it is expected to return the very same Class object as
            // the entry's Class. Once set, the assigned object is returned instead.
            var entry = Entry(1);
            Assert.Same(entry.Class, entry.ClassForRunOff);

            var runOff = new Class { ClassID = 99 };
            entry.ClassForRunOff = runOff;
            Assert.Same(runOff, entry.ClassForRunOff);
        }

        [Fact]
        public void JudgeKeepsItsContactDetailsWhenSerialised()
        {
            // Round-trips a server Judge through DataContractSerializer and expects Phone, Mobile
            // and Email all to come back unchanged.
            var serializer = new DataContractSerializer(typeof(ServerJudge));
            using (var ms = new MemoryStream())
            {
                serializer.WriteObject(ms, new ServerJudge { Phone = "02 1234", Mobile = "0400 123 456", Email = "judge@example.org" });
                // The stream has to be rewound before ReadObject, otherwise reading would start at
                // the end of what was just written.
                ms.Position = 0;
                var judge = (ServerJudge)serializer.ReadObject(ms);

                Assert.Equal("02 1234 0400 123 456 judge@example.org", $"{judge.Phone} {judge.Mobile} {judge.Email}");
            }
        }

        [Fact]
        public void StatusesAreEqualByIDOnly()
        {
            // The names differ but the IDs are equal, so equality must ignore Name. Assert.Equal
            // relies on the types' own Equals here.
            Assert.Equal(new EntryResultStatus { EntryResultStatusID = 2, Name = "Absent" }, new EntryResultStatus { EntryResultStatusID = 2, Name = "Other" });
            Assert.NotEqual(new ClassResultStatus { ClassResultStatusID = 2 }, new ClassResultStatus { ClassResultStatusID = 3 });
        }

        [Fact]
        public void PointsAreTheHighestLevelAndHasResultFollowsPlaces()
        {
            // With gender 7, breed 9 and group 12, Points is expected to be 12, the group value,
            // rather than the sum of 28.
            var entry = Entry(1);
            entry.GenderPoints = 7;
            entry.BreedPoints = 9;
            entry.GroupPoints = 12;
            Assert.Equal(12, entry.Points);

            // An entry with no class place and no special-class place has no result. A class place
            // of 2 counts as a result, and so does a special place of 1 on a class of type 3.
            Assert.False(entry.HasResult());
            Assert.True(Entry(1, classPlace: 2).HasResult());
            Assert.True(Entry(3, specialPlace: 1).HasResult());
        }

        [Fact]
        public void EntriesSplitIntoNormalAndSpecialClasses()
        {
            // Entries of class type 1 are normal. The type 2 and type 5 entries form the special
            // list, so the four entries split two and two.
            var export = new EventExport { EntryList = new List<EntryExport> { Entry(1), Entry(2), Entry(1), Entry(5) } };

            Assert.Equal(2, export.GetNormalClassEntryList().Count);
            Assert.Equal(2, export.GetSpecialClassEntryList().Count);
            Assert.All(export.GetSpecialClassEntryList(), x => Assert.NotEqual(1, x.Class.ClassTypeID));
        }

        [Fact]
        public void BreedGenderSectionKeyAndStatusID()
        {
            var section = new BreedGenderSection { BreedID = 3, BreedSectionID = 2, Gender = true };
            section.WinnerEntryResultStatus = new EntryResultStatus { EntryResultStatusID = 4 };

            Assert.Equal("12.3.2.1", section.GetKeyValue(12));
            Assert.Equal(4, section.WinnerEntryResultStatusID);
        }
    }
}
