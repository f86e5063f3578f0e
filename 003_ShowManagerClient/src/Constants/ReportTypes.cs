/*
 * Report type codes for challenge, group and show reports and their neuter variants, each equal to
 * its member name.
 */
namespace ShowManager.Client.Constants
{
    public class ReportTypes
    {
        public const string Challenge = nameof(Challenge);
        public const string Group = nameof(Group);
        public const string Show = nameof(Show);
        public const string NeuterGroup = nameof(NeuterGroup);
        public const string NeuterShow = nameof(NeuterShow);
    }
}
