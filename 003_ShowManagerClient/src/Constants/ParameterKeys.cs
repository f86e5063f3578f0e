/*
 * Parameter key names; each value equals its member name, so lookups must use the same exact text.
 */
namespace ShowManager.Client.Constants
{
	public class ParameterKeys
	{
		public const string ShowManagerClientEventExport = nameof(ShowManagerClientEventExport);
		public const string ImportEventActionList = nameof(ImportEventActionList);
		public const string FromViewModel = nameof(FromViewModel);
		public const string DestinationViewModel = nameof(DestinationViewModel);
	}
}
