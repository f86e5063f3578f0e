/*
 * Input source codes, each string equal to its member name.
 */
namespace ShowManager.Client.Constants
{
    public class InputSources
    {
        public const string Manual = nameof(Manual);
        public const string SMClient = nameof(SMClient);
    }
}
