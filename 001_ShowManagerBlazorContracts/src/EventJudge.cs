/*
 * One judging assignment at an event: judge, class or breed group, sequence orders, specials
 * flags, display names, covered breed IDs, entry count, ring staff names, and start and finish
 * times in local and UTC forms. It also has a dirty flag mirrored as 0/1.
 */
using System;
using System.Collections.Generic;

namespace ShowManager.Blazor.Contracts
{
    public class EventJudge
    {
        private bool _isDirty;
        public int? Id { get; set; }
        public int EventID { get; set; }
        public int EventJudgeID { get; set; }
        public int JudgeID { get; set; }
        public int? SequenceOrder { get; set; }
        public int? GroupSequenceOrder { get; set; }
        public int BreedGroupID { get; set; }
        public int ClassID { get; set; }
        public int ClassTypeID { get; set; }
        public bool IsGroupSpecials { get; set; }
        public bool IsGeneralSpecials { get; set; }
        public string ClassDescription { get; set; }
        public string CatalogueDisplayName { get; set; }
        public string GroupDisplayName { get; set; }
        /// <summary>
        /// Has no initializer, so it is null until assigned.
        /// </summary>
        public List<int> BreedIDList { get; set; }
        public int EntryCount { get; set; }
        public string RingSteward { get; set; }
        public string Writer { get; set; }
        /// <summary>
        /// Local and UTC values are separate properties, and nothing here converts one into the
        /// other.
        /// </summary>
        public DateTime? StartDateTime { get; set; }
        public DateTime? StartDateTimeUTC { get; set; }
        public DateTime? FinishDateTime { get; set; }
        public DateTime? FinishDateTimeUTC { get; set; }

        public int IsDirtyInt { get; set; }

        /// <summary>
        /// The setter writes IsDirtyInt as 1 or 0. Assigning IsDirtyInt directly does not update
        /// IsDirty.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                if (value)
                    IsDirtyInt = 1;
                else
                    IsDirtyInt = 0;
            }
        }


    }

}
