/*
 * Breed group with its number, full and short names, a listing sequence order and a judge ID.
 */
namespace ShowManager.Blazor.Contracts
{
    public class BreedGroup
    {
        public int BreedGroupID { get; set; }
        public int GroupNumber { get; set; }
        public string GroupName { get; set; }
        public int SequenceOrder { get; set; }
        public string ShortName { get; set; }
        public int JudgeID { get; set; }
    }
}
