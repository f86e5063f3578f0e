/*
 * Two negative group type numbers, GeneralSpecials -1 and SpecialClasses -2.
 */
namespace ShowManager.Client.Constants
{
	public class GroupTypes
	{
		public const int GeneralSpecials = -1;
		public const int SpecialClasses = -2;
	}
}
