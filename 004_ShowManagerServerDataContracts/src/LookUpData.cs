using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
    /// <summary>
    /// Bundles every reference list a client needs in one call. Any list left unset is serialised
    /// as null, not as an empty list.
    /// </summary>
    [DataContract]
    public class LookupData
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the breed group list.
        /// </summary>
        [DataMember]
        public List<BreedGroup> BreedGroupList { get; set; }

        /// <summary>
        /// Gets or sets the breed list.
        /// </summary>
        [DataMember]
        public List<Breed> BreedList { get; set; }

        /// <summary>
        /// Gets or sets the class type list.
        /// </summary>
        [DataMember]
        public List<ClassType> ClassTypeList { get; set; }

        /// <summary>
        /// Gets or sets the class list.
        /// </summary>
        [DataMember]
        public List<Class> ClassList { get; set; }

        /// <summary>
        /// Gets or sets the event extra type list.
        /// </summary>
        [DataMember]
        public List<EventExtraType> EventExtraTypeList { get; set; }

        /// <summary>
        /// Gets or sets the event type list.
        /// </summary>
        [DataMember]
        public List<EventType> EventTypeList { get; set; }


        #endregion
    }
}
