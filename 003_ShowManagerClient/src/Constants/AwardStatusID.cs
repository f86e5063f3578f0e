/*
 * Award status numbers; Normal is 0, so an unset int reads as Normal.
 */
namespace ShowManager.Client.Constants
{
	public class AwardStatusID
	{
		public const int Normal = 0;
		public const int AwardWithdrawn = 1;
		public const int Absent = 2;
	}
}
