namespace ShowManager.Client.Constants
{
	public class GroupCertificateTypes
	{
        public const string EVLAVIK = nameof(EVLAVIK);
        /// <summary>
        /// EVLAVIK_Ch is stored as "EVLAVIKCh", without the underscore.
        /// </summary>
        public const string EVLAVIK_Ch = "EVLAVIKCh";
        public const string DogsAust = nameof(DogsAust);
    }
}
