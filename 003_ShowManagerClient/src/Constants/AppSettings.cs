/*
 * Setting key names; each value equals its member name through nameof.
 */
namespace ShowManager.Client.Constants
{
	public class AppSettings
	{
		public const string CertificateVersion = nameof(CertificateVersion);
		public const string IncludeClassInGroupCertificatePrint = nameof(IncludeClassInGroupCertificatePrint);
	}
}
