/*
 * Fixed negative judge id used for the secretary.
 */
namespace ShowManager.Client.Constants
{
	public class JudgeIDs
	{
		public const int Secretary = -999;
	}
}
