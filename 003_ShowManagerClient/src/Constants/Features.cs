/*
 * Feature switch as a const bool, so code testing it compiles with a fixed value.
 */
namespace ShowManager.Client.Constants
{
	public class Features
	{
		public const bool IsSpecialClassEnabled = true;
	}
}
