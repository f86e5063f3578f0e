/*
 * Named class result status with an award-withdrawn flag. Equality and hashing use only
 * ClassResultStatusID.
 */
using System;

namespace ShowManager.Blazor.Contracts
{
    public class ClassResultStatus: IEquatable<ClassResultStatus>
    {
        public int ClassResultStatusID { get; set; }
        public string Name { get; set; }
        public bool AwardWidthdrawn { get; set; }
        /// <summary>
        /// Name and AwardWidthdrawn are ignored, so two instances with the same ID are equal and
        /// collapse to one in a HashSet or Distinct. A null argument gives false.
        /// </summary>
        public bool Equals(ClassResultStatus other)
        {
            if (other == null) return false;
            return (other.ClassResultStatusID.Equals(this.ClassResultStatusID));
        }

        public override bool Equals(Object o)
        {
            if (o == null) return false;
            ClassResultStatus p = o as ClassResultStatus;
            if (p == null) return false;
            else return (p.ClassResultStatusID == this.ClassResultStatusID);
        }
        public override int GetHashCode()
        {
            return ClassResultStatusID.GetHashCode();
        }

    }
}
