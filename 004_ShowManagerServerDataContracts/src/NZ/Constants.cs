/*
 * Holds endorsement ID strings. IsNeuter checks a dog's endorsements against NeuteredList, which
 * also contains the single Neutered code.
 */
namespace ShowManager.Server.Data.Contracts.NZ
{
    public static class Constants
    {
        public static class Endorsements
        {
            public const string Neutered = "64";
            public static string[] NeuteredList = new string[] { "21", "49", "50", "64", "116", "122", "127", "178", "179", "1002", "1003" };
        }
    }
}
