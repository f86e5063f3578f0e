/*
 * Carries a breed group ID, a breed section ID and a certificate type string; all three come from
 * the constructor and stay writable.
 */
namespace ShowManager.Client.Messages
{
    public class PrintCertificatesMessage
    {
        public PrintCertificatesMessage(int breedGroupID, int breedSectionID, string certificateType)
        {
            BreedGroupID = breedGroupID;
            BreedSectionID = breedSectionID;
            CertificateType = certificateType;
        }
        public int BreedGroupID { get; set; }
        public int BreedSectionID { get; set; }
        public string CertificateType { get; set; }
    }
}
