/*
 * Wraps a single Judge with the shared ResponseBase error fields.
 */
namespace ShowManager.Server.Data.Contracts.NZ
{
    public class JudgeResponse : ResponseBase
    {
        public Judge Judge { get; set; }
    }
}
