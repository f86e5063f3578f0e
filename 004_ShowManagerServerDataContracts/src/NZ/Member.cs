namespace ShowManager.Server.Data.Contracts.NZ
{
    /// <summary>
    /// Member record of a member lookup answer.
    /// </summary>
    public class Member
    {
    }
}
