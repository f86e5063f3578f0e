/*
 * String codes for the general specials type and for the puppy option of alternate general
 * specials, each equal to its member name.
 */
namespace ShowManager.Client.Constants
{
    public class GeneralSpecialsTypes
    {
        public const string Standard = nameof(Standard);
        public const string Alternative = nameof(Alternative);
    }
    public class AlternateGeneralSpecialsPuppyType
    {
        public const string PuppyClassOnly = nameof(PuppyClassOnly);
        public const string BestOverallPuppy = nameof(BestOverallPuppy);
    }
}
