/*
 * Report data for a challenge certificate, holding a dog, show and judge details plus two
 * signature images. JudgeSignature and SecretarySignature behave alike: assigning a non-empty path
 * stores it and, if the file exists, loads its bytes into the matching data property, decrypting
 * .dat files with EncryptionHelper.Unprotect. The constructor starts both signatures at the same
 * blank.png and reads the secretary name from application settings. DogNameAndNumber and
 * A20TitleAward are computed from Dog on every read, so Dog must be set before either is used.
 */
using System;
using System.IO;
using ShowManager.Common;

namespace ShowManager.Client.Model.Reports
{
    public class ChallengeCertificateReportModel : IReportModel
    {
        public ChallengeCertificateReportModel(int eventID, int eventEntryID, string certificateType)
        {
            EventID = eventID;
            EventEntryID = eventEntryID;
            CertificateType = certificateType;

            // Both signature paths start from this blank image, so the report has image bytes even
            // when no real signature is assigned, provided blank.png exists.
            FileInfo blankSignature = new FileInfo(Path.Combine(StringHelper.GetSpecialDataDirectoryInfo("JudgeSignature").FullName, "blank.png"));
            JudgeSignature = blankSignature.FullName;
            SecretarySignature = blankSignature.FullName;
            // The setting is copied once here; later changes to the setting do not reach an
            // instance that already exists.
            SecretaryName = Properties.Settings.Default.SecretaryName;
        }

        public int EventEntryID { get; set; }
        public string ShowName { get; set; }
        public string ShowStateName { get; set; }
        public string ShowStateCode { get; set; }
        public string ShowDateName { get; set; }
        public string JudgeName { get; set; }
        public string SecretaryName { get; set; }
        public int Points { get; set; }
        public string PointsDisplay { get; set; }
        public string ExhibitNumber { get; set; }

        string _judgeSignature;

        public string JudgeSignature
        {
            get { return _judgeSignature; }
            set
            {
                // Null or empty paths are skipped, and the previous path and bytes are kept.
                if (!string.IsNullOrEmpty(value))
                {
                    _judgeSignature = value;
                    if (File.Exists(value))
                    {
                        // Only a lowercase .dat suffix triggers decryption; every other file is
                        // loaded as-is.
                        if (value.EndsWith(".dat"))
                        {
                            JudgeSignatureData = EncryptionHelper.Unprotect(File.ReadAllBytes(value));
                        }
                        else
                        {
                            JudgeSignatureData = File.ReadAllBytes(value);
                        }
                    }
                }
            }
        }

        public byte[] JudgeSignatureData { get; set; }
        
        string _secretarySignature;

        public string SecretarySignature
        {
            get { return _secretarySignature; }
            set
            {
                // Follows the same rules as JudgeSignature: empty values are ignored, and a
                // missing file updates only the path.
                if (!string.IsNullOrEmpty(value))
                {
                    _secretarySignature = value;
                    if (File.Exists(value))
                    {
                        if (value.EndsWith(".dat"))
                        {
                            SecretarySignatureData = EncryptionHelper.Unprotect(File.ReadAllBytes(value));
                        }
                        else
                        {
                            SecretarySignatureData = File.ReadAllBytes(value);
                        }
                    }
                }
            }
        }

        public byte[] SecretarySignatureData { get; set; }

        /// <summary>
        /// Throws NullReferenceException when Dog is null; a registered name X and number N yield
        /// "X / N".
        /// </summary>
        public string DogNameAndNumber { get { return $"{Dog.RegisteredName} / {Dog.RegistrationNumber}"; } }
        /// <summary>
        /// Prefixes the dog's gender name with Best, so a gender name G gives "Best G"; this also
        /// needs a non-null Dog.
        /// </summary>
        public string A20TitleAward { get { return $"Best {Dog.DogGenderName}"; } }
        public Dog Dog { get; set; }
        public string CertificateType { get; set; }
        public int EventID { get; set; }
    }
}
