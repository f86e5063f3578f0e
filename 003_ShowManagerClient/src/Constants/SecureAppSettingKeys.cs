/*
 * Key names for the secure app settings; each value equals its member name, so renaming a member
 * changes the key.
 */
namespace ShowManager.Client.Constants
{
	public class SecureAppSettingKeys
	{
		public const string ApiKey = nameof(ApiKey);
		public const string ZipPassword = nameof(ZipPassword);
		public const string AdminPassword = nameof(AdminPassword);
		public const string TempAdminPassword = nameof(TempAdminPassword);
		public const string LiteDbCnnPassword = nameof(LiteDbCnnPassword);
	}
}
