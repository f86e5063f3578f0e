using System.Collections.Generic;
using System.Linq;

namespace ShowManager.Catalogue.Data.Contracts
{
    /// <summary>
    /// The event file: the show, its catalogue and the results taken at the show.
    /// </summary>
    public class EventExport
    {
        /// <summary>
        /// The class type of the normal (breed) classes; every other type is a special class.
        /// </summary>
        public const int NormalClassTypeID = 1;

        public Show Show { get; set; }
        public List<EntryExport> EntryList { get; set; } = new List<EntryExport>();
        public List<Breed> BreedList { get; set; } = new List<Breed>();
        public List<Class> ClassList { get; set; } = new List<Class>();
        public List<Judge> JudgeList { get; set; } = new List<Judge>();
        public List<EntryResultStatus> EntryResultStatusList { get; set; } = new List<EntryResultStatus>();
        public List<ClassResultStatus> ClassResultStatusList { get; set; } = new List<ClassResultStatus>();
        public List<EventEntryResult> EventEntryResultList { get; set; } = new List<EventEntryResult>();
        public List<EventEntryResult> BaseEventEntryResultList { get; set; } = new List<EventEntryResult>();
        public List<DocumentProfile> DocumentProfileList { get; set; } = new List<DocumentProfile>();
        public byte[] SettingsDatabase { get; set; }

        public List<EntryExport> GetNormalClassEntryList()
        {
            return EntryList.Where(x => x.Class.ClassTypeID == NormalClassTypeID).ToList();
        }

        public List<EntryExport> GetSpecialClassEntryList()
        {
            return EntryList.Where(x => x.Class.ClassTypeID != NormalClassTypeID).ToList();
        }
    }
}
