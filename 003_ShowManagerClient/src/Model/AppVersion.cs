using System;

namespace ShowManager.Client.Model
{
    /// <summary>
    /// The current and lowest allowed version of the program (or of the certificate pack), with
    /// where to download each.
    /// </summary>
    public class AppVersion
    {
        public Version CurrentVersion { get; set; }
        public Version MinVersion { get; set; }
        public string CurrentVersionUrl { get; set; }
        public string MinVersionUrl { get; set; }
    }
}
