namespace ShowManager.Client.Data.DAL
{
    /// <summary>
    /// A named program setting kept in the settings database.
    /// </summary>
    public class AppSetting
    {
        public int Id { get; set; }
        public string SettingName { get; set; }
        public string SettingValue { get; set; }
    }
}
