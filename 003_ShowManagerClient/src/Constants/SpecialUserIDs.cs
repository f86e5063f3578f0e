namespace ShowManager.Client.Constants
{
    public class SpecialUserIDs
    {
        /// <summary>
        /// The user that result rows made by this program carry.
        /// </summary>
        public const int Admin = 1;
    }
}
