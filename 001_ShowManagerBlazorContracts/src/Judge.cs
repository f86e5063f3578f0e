/*
 * A judge's ID and name, with a signature value.
 */
namespace ShowManager.Blazor.Contracts
{
    public class Judge
    {
        public int JudgeID { get; set; }
        public string JudgeName { get; set; }
        public string Signature { get; set; }
    }
}
