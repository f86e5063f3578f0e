/*
 * Show certificate codes; EVLAVIK_Ch holds "EVLAVIKCh", without the underscore.
 */
namespace ShowManager.Client.Constants
{
	public class ShowCertificateTypes
	{
        public const string EVLAVIK = nameof(EVLAVIK);
        public const string EVLAVIK_Ch = "EVLAVIKCh";
        public const string DogsAust= nameof(DogsAust);
    }
}
