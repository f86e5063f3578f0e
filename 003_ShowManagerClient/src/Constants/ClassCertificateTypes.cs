/*
 * Class certificate type codes; each string equals its member name.
 */
namespace ShowManager.Client.Constants
{
	public class ClassCertificateTypes
	{
        public const string EVLAVIK = nameof(EVLAVIK);
        public const string DogsAust = nameof(DogsAust);
        public const string DogsAustNoClassName = nameof(DogsAustNoClassName);
    }
}
