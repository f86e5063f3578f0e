/*
 * Wraps a single Member with the shared ResponseBase error fields.
 */
namespace ShowManager.Server.Data.Contracts.NZ
{
    public class MemberResponse : ResponseBase
    {
        public Member Member { get; set; }
    }
}
