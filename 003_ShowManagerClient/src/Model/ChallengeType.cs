using System.Collections.Generic;
using System.Linq;
using Codes = ShowManager.Client.Constants.ChallengeTypes;

namespace ShowManager.Client.Model
{
    /// <summary>
    /// A challenge certificate layout the user can pick, by its code in Constants.ChallengeTypes.
    /// </summary>
    public class ChallengeType
    {
        public string TypeCode { get; set; }
        public string DisplayName { get; set; }
        public bool IsSelected { get; set; }
    }

    /// <summary>
    /// The challenge certificate layouts, with the one of the given code selected, or the first
    /// when no layout has that code.
    /// </summary>
    public class ChallengeTypes : List<ChallengeType>
    {
        public ChallengeTypes(string defaultTypeCode)
        {
            Add(new ChallengeType { TypeCode = Codes.Traditional, DisplayName = "Traditional" });
            Add(new ChallengeType { TypeCode = Codes.EVLAVIK, DisplayName = "EVLAVIK" });
            Add(new ChallengeType { TypeCode = Codes.EVLAVIK_OldNeuter, DisplayName = "EVLAVIK (old neuter)" });
            Add(new ChallengeType { TypeCode = Codes.CACIB, DisplayName = "CACIB" });
            Add(new ChallengeType { TypeCode = Codes.DogsAust, DisplayName = "Dogs Australia" });
            Add(new ChallengeType { TypeCode = Codes.A20, DisplayName = "A20" });
            Add(new ChallengeType { TypeCode = Codes.NZ.DogsNewZealand, DisplayName = "Dogs New Zealand" });

            (this.FirstOrDefault(x => x.TypeCode == defaultTypeCode) ?? this[0]).IsSelected = true;
        }
    }
}
