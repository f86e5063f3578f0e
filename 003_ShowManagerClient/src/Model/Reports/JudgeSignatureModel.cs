/*
 * Holds only a judge name, as a plain settable string.
 */
namespace ShowManager.Client.Model.Reports
{
    public class JudgeSignatureModel
    {
        public string JudgeName { get; set; }
    }
}
