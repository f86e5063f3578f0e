/*
 * Describes one extra item on an event entry for reports, with its units and unit cost and a total
 * derived from them.
 */
using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts.Reports
{
    [DataContract]
    public class EventEntryExtraReportModel
    {
        #region Fields


        [DataMember(Order = 10)]
        public int EventEntryExtraID { get; set; }
        [DataMember(Order = 20)]
        public int EventExtraUnits { get; set; }
        [DataMember(Order = 30)]
        public string EventExtraDescription { get; set; }
        [DataMember(Order = 40)]
        public decimal EventExtraUnitCost { get; set; }

        [DataMember(Order = 50)]
        public decimal EventExtraTotalCost
        {
            get 
            { 
                // Recomputed on every read, e.g. 3 units at 2.50 gives 7.50.
                return EventExtraUnits * EventExtraUnitCost;
            }
            // DataMember properties need a setter; this empty one discards any incoming total.
            private set
            { 

            }
        }

        [DataMember(Order = 60)]
        public int EventExtraTypeID { get; set; }
        #endregion
    }
}
