/*
 * Wraps a list of judges with the shared ResponseBase error fields.
 */
namespace ShowManager.Server.Data.Contracts.NZ
{
    public class JudgeListResponse :ResponseBase
    {
        public Judge[] Judges {get; set;}
    }
}
