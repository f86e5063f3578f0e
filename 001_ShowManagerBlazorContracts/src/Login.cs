/*
 * Sign-in data: user name, password, a user key and an optional judge ID.
 */
namespace ShowManager.Blazor.Contracts
{
    public class Login
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string UserKey { get; set; }
        public int? JudgeID { get; set; }
    }
}
