/*
 * Holds a pedigree record as plain string properties with no logic: an id, the animal itself, its
 * sire and dam, and further ancestors, each given as a No and Name pair.
 */
namespace ShowManager.Server.Data.Contracts.EVLAVIK
{
    public class AusnPedigree
    {

        public string id { get; set; }
        public string AnimalNo { get; set; }
        public string AnimalName { get; set; }
        /// <summary>
        /// Parent and ancestor values are plain strings, so an unknown one is simply null unless
        /// the caller fills it in.
        /// </summary>
        public string SireNo { get; set; }
        public string SireName { get; set; }
        public string DamNo { get; set; }
        public string DamName { get; set; }
        /// <summary>
        /// No and Name fields are set independently; nothing here checks that a pair matches or
        /// that both are present.
        /// </summary>
        public string SSSireNo { get; set; }
        public string SSSireName { get; set; }
        public string SSDamNo { get; set; }
        public string SSDamName { get; set; }
        public string SSireNo { get; set; }
        public string SSireName { get; set; }
        public string SDamNo { get; set; }
        public string SDamName { get; set; }
        public string SDSireNo { get; set; }
        public string SDSireName { get; set; }
        public string SDDamNo { get; set; }
        public string SDDamName { get; set; }
        public string DSSireNo { get; set; }
        public string DSSireName { get; set; }
        public string DSDamNo { get; set; }
        public string DSDamName { get; set; }
        public string DSireNo { get; set; }
        public string DSireName { get; set; }
        public string DDamNo { get; set; }
        public string DDamName { get; set; }
        public string DDSireNo { get; set; }
        public string DDSireName { get; set; }
        public string DDDamNo { get; set; }
        public string DDDamName { get; set; }
    }
}
