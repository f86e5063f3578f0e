/*
 * Maps each certificate layout to the ordered list of model properties it prints, plus signature
 * image properties for some layouts, and hands both to ReportDocument's constructor. That
 * constructor stacks one 12 pt text box per field, 1 cm apart from 2 cm down, then one picture box
 * per image, 2.5 cm apart, below them. Subclasses with empty bodies inherit their parent's fields
 * unchanged. Because ReportDocument names each report after its runtime type, those subclasses
 * differ only in that name. Field order sets print order.
 */
namespace ShowManager.Client.Reports
{
    // The certificate layouts, each the plain layout of ReportDocument over the fields its model
    // prints.

    /// <summary>
    /// Best in group (BestInGroupCertificateModel).
    /// </summary>
    public class BestInGroupReportDocument : ReportDocument
    {
        /// <summary>
        /// Thirteen text boxes fill tops 2 cm to 14 cm, so the JudgeSignatureData picture box lands
        /// at 15 cm. A dotted path such as "Dog.Breed.BreedName" becomes the box
        /// DogBreedBreedNameTextBox, bound to Fields.Dog.Breed.BreedName.
        /// </summary>
        public BestInGroupReportDocument()
            : base(new[] { "ShowName", "ShowDateName", "ShowStateName", "CertificateType", "GroupName", "Dog.RegisteredName", "Dog.RegistrationNumber", "Dog.Breed.BreedName", "Dog.DogGenderName", "ExhibitNumber", "PointsDisplay", "JudgeName", "SecretaryName" }, "JudgeSignatureData") { }
    }

    /// <summary>
    /// Same fields and judge signature as BestInGroupReportDocument. Only the report Name, taken
    /// from GetType().Name, differs, and the same holds for the four empty classes below.
    /// </summary>
    public class BestInGroupEvlavikWithSignatureReportDocument : BestInGroupReportDocument { }

    public class DogsAustralia202112WithSignatureReportDocument : BestInGroupReportDocument { }

    public class BestInShowEvlavikWithSignatureReportDocument : BestInGroupReportDocument { }

    public class NeuterGroupCertificateEVLAVIKReportDocument : BestInGroupReportDocument { }

    public class NeuterInShowCertificateEVLAVIKReportDocument : BestInGroupReportDocument { }

    /// <summary>
    /// Class in group or show (ClassInGroupCertificateModel).
    /// </summary>
    public class ClassReportDocument : ReportDocument
    {
        public ClassReportDocument() : base(new[] { "ShowName", "ShowDateName", "StateName", "GroupName", "ClassDisplayName", "ClassName", "Dog.RegisteredName", "Dog.RegistrationNumber", "ExhibitNumber", "JudgeName", "SecretaryName" }) { }
    }

    public class ClassReportDocumentNoClassName : ReportDocument
    {
        /// <summary>
        /// Same as ClassReportDocument without the ClassName box, so every box after
        /// ClassDisplayName moves up 1 cm.
        /// </summary>
        public ClassReportDocumentNoClassName() : base(new[] { "ShowName", "ShowDateName", "StateName", "GroupName", "ClassDisplayName", "Dog.RegisteredName", "Dog.RegistrationNumber", "ExhibitNumber", "JudgeName", "SecretaryName" }) { }
    }

    public class ClassInGroupReportDocument : ReportDocument
    {
        /// <summary>
        /// Keeps ClassName but drops ClassDisplayName, the reverse of
        /// ClassReportDocumentNoClassName.
        /// </summary>
        public ClassInGroupReportDocument() : base(new[] { "ShowName", "ShowDateName", "StateName", "GroupName", "ClassName", "Dog.RegisteredName", "Dog.RegistrationNumber", "ExhibitNumber", "JudgeName", "SecretaryName" }) { }
    }

    /// <summary>
    /// Challenge certificate printed in Catalogue mode on pre-printed cards (ChallengeCertificateForShow).
    /// </summary>
    public class ChallengeCertificateEvlavikBasicReportDocument : ReportDocument
    {
        public ChallengeCertificateEvlavikBasicReportDocument() : base(new[] { "ShowName", "StateName", "ShowDateName", "BreedName", "JudgeName" }) { }
    }

    public class ChallengeCertificateBasicReportDocument : ReportDocument
    {
        /// <summary>
        /// Differs from the Evlavik basic layout only in binding StateCode instead of StateName.
        /// Neither layout has picture boxes.
        /// </summary>
        public ChallengeCertificateBasicReportDocument() : base(new[] { "ShowName", "StateCode", "ShowDateName", "BreedName", "JudgeName" }) { }
    }

    /// <summary>
    /// Challenge, best of breed, CACIB and A20 certificates (ChallengeCertificateReportModel).
    /// </summary>
    public class ChallengeCertificateReportDocument : ReportDocument
    {
        /// <summary>
        /// Eleven text boxes reach 12 cm, so the judge signature sits at 13 cm and the secretary
        /// signature at 15.5 cm.
        /// </summary>
        public ChallengeCertificateReportDocument() : this(new[] { "ShowName", "ShowDateName", "ShowStateName", "CertificateType", "Dog.Breed.BreedName", "DogNameAndNumber", "Dog.DogGenderName", "ExhibitNumber", "PointsDisplay", "JudgeName", "SecretaryName" }) { }

        /// <summary>
        /// Subclasses pass their own text fields through here, so each keeps both signature picture
        /// boxes below whatever fields it lists.
        /// </summary>
        protected ChallengeCertificateReportDocument(string[] textFields) : base(textFields, "JudgeSignatureData", "SecretarySignatureData") { }
    }

    public class ChallengeCertificateEvlavikReportDocument : ChallengeCertificateReportDocument
    {
        public ChallengeCertificateEvlavikReportDocument() : base(new[] { "ShowName", "ShowDateName", "ShowStateCode", "CertificateType", "Dog.Breed.BreedName", "DogNameAndNumber", "Dog.DogGenderName", "ExhibitNumber", "PointsDisplay", "JudgeName", "SecretaryName" }) { }
    }

    public class CacibCertificateReportDocument : ChallengeCertificateReportDocument
    {
        /// <summary>
        /// Eight fields, with no state, points or secretary name. Both signature boxes still
        /// follow, at 10 cm and 12.5 cm.
        /// </summary>
        public CacibCertificateReportDocument() : base(new[] { "ShowName", "ShowDateName", "CertificateType", "Dog.Breed.BreedName", "DogNameAndNumber", "Dog.DogGenderName", "ExhibitNumber", "JudgeName" }) { }
    }

    public class A20CertificateReportDocument : ChallengeCertificateReportDocument
    {
        public A20CertificateReportDocument() : base(new[] { "ShowName", "ShowDateName", "A20TitleAward", "Dog.Breed.BreedName", "DogNameAndNumber", "ExhibitNumber", "JudgeName" }) { }
    }

    /// <summary>
    /// Breed score card (BreedScoreCard).
    /// </summary>
    public class BreedScoreCardReportDocument : ReportDocument
    {
        public BreedScoreCardReportDocument() : base(new[] { "DisplayName", "DateDisplayName", "ClubName", "BreedName" }) { }
    }

    /// <summary>
    /// Judge signature sheets: a blank area, or one line per judge (JudgeSignatureModel).
    /// </summary>
    public class JudgeSignatureAreaReportDocument : ReportDocument
    {
        /// <summary>
        /// An empty field list leaves the detail section with no items at all.
        /// </summary>
        public JudgeSignatureAreaReportDocument() : base(new string[0]) { }
    }

    public class JudgeSignatureAreaWithJudgeReportDocument : ReportDocument
    {
        public JudgeSignatureAreaWithJudgeReportDocument() : base(new[] { "JudgeName" }) { }
    }
}
