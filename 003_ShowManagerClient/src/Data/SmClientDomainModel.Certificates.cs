using AutoMapper;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Constants;
using ShowManager.Client.Model.Reports;
using ShowManager.Client.Properties;
using ShowManager.Client.Reports;
using ShowManager.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace ShowManager.Client.Data
{
    /// <summary>
    /// The certificates the result screens ask for: those a group or the general specials award in
    /// a breed section, and the CACIB certificate of an entry.
    /// </summary>
    public partial class SmClientDomainModel
    {
        /// <summary>
        /// Answers PrintCertificatesMessage. certificateType "Group" (ReportTypes.Group) prints the
        /// best and runner up in group of the group (groupID), "Show" (ReportTypes.Show) the best
        /// and runner up in show (groupID -1, all groups); in the neuter section (2) they are the
        /// neuter certificates. When the app setting IncludeClassInGroupCertificatePrint is true the
        /// class in group or show winners are printed with them. These go to the BOB printer (the
        /// neuter BOB printer in the neuter section) and are recorded in the print log. "BOB" and
        /// "CH" export the best of breed or challenge certificates of the group's breeds into one
        /// PDF and open it. False when a print did not go through.
        /// </summary>
        public bool PrintCertificates(int groupID, int breedSectionID, string certificateType)
        {
            if (certificateType == CertificateTypes.BOB || certificateType == CertificateTypes.CH)
            {
                Process.Start(new ProcessStartInfo(ExportChallengeCertificates(groupID, breedSectionID, certificateType)) { UseShellExecute = true });
                return true;
            }

            if (certificateType != ReportTypes.Group && certificateType != ReportTypes.Show)
            {
                throw new NotImplementedException("Unknown certificate type " + certificateType);
            }

            var isGroup = certificateType == ReportTypes.Group;
            var neuter = breedSectionID == BreedSections.Neuter;
            var entries = GetSectionEntries(groupID, breedSectionID);
            var printerName = neuter ? Settings.Default.NeuterBOBPrinterName : Settings.Default.BOBPrinterName;
            var title = $"{EventExportData.Show.ExportName}_{certificateType}_{breedSectionID}";
            var documentProfiles = GetDocumentProfileList();

            Func<EntryExport, int> place = x => isGroup ? x.GroupPlaceNumber : x.ShowPlaceNumber;
            var firstType = isGroup ? (neuter ? CertificateTypes.BNIG1 : CertificateTypes.BIG1) : (neuter ? CertificateTypes.BNIS1 : CertificateTypes.BIS1);
            var secondType = isGroup ? (neuter ? CertificateTypes.BNIG2 : CertificateTypes.BIG2) : (neuter ? CertificateTypes.BNIS2 : CertificateTypes.BIS2);
            var bestModels = entries.Where(x => place(x) == 1 || place(x) == 2).OrderBy(place)
                .Select(x => GetBestInGroupCertificateModel(x, place(x) == 1 ? firstType : secondType, isGroup ? GetGroupJudge(x) : null))
                .ToList();
            var printed = true;
            if (bestModels.Any())
            {
                if (isGroup)
                {
                    if (neuter) printed = new NeuterBestInGroupReport(bestModels, title, documentProfiles).PrintReport(printerName);
                    else printed = new BestInGroupReport(bestModels, title, documentProfiles).PrintReport(printerName);
                }
                else
                {
                    if (neuter) printed = new NeuterBestInShowReport(bestModels, title, documentProfiles).PrintReport(printerName);
                    else printed = new BestInShowReport(bestModels, title, documentProfiles).PrintReport(printerName);
                }
            }

            if (bool.TryParse(GetAppSetting(AppSettings.IncludeClassInGroupCertificatePrint).SettingValue, out var includeClass) && includeClass)
            {
                var classModels = entries.Where(x => isGroup ? x.ClassInGroup : x.ClassInShow)
                    .OrderBy(x => x.ClassForRunOff.SequenceOrder)
                    .Select(x => GetClassInGroupCertificateModel(x, isGroup ? CertificateTypes.CIG : CertificateTypes.CIS, isGroup ? GetGroupJudge(x) : null))
                    .ToList();
                if (classModels.Any())
                {
                    printed &= new ClassInGroupReport(classModels, title + "_Class", documentProfiles).PrintReport(printerName);
                }
            }

            return printed;
        }

        /// <summary>
        /// Answers PrintCacibCertificateMessage: the CACIB certificate (CACIB1 for CACIB place 1,
        /// else CACIB2) of the breed's entry in the layout of the CacibDocumentType setting, to the
        /// challenge printer, recorded in the print log. False when it did not print.
        /// </summary>
        public bool PrintCacibCertificate(int breedID, int eventEntryID)
        {
            var entry = GetEntryExportForBreed(breedID).First(x => x.EventEntryID == eventEntryID);
            return PrintChallengeCertificate(entry, entry.CacibPlaceNumber == 1 ? CertificateTypes.CACIB1 : CertificateTypes.CACIB2);
        }

        /// <summary>
        /// Prints a best of breed, challenge, CACIB or A20 certificate of the entry through
        /// ChallengeReport, in the document type and to the printer the settings hold for its kind
        /// (the challenge ones otherwise); the report records it in the print log. False when it
        /// did not print.
        /// </summary>
        public bool PrintChallengeCertificate(EntryExport entry, string certificateType)
        {
            string documentType = Settings.Default.ResultChallengeDocumentType;
            string printerName = Settings.Default.ChallengePrinterName;
            switch (certificateType)
            {
                case CertificateTypes.BOB:
                    documentType = Settings.Default.ResultBOBDocumentType;
                    printerName = Settings.Default.BOBPrinterName;
                    break;
                case CertificateTypes.BNOB:
                    documentType = Settings.Default.NeuterBOBType;
                    printerName = Settings.Default.NeuterBOBPrinterName;
                    break;
                case CertificateTypes.NCH:
                    documentType = Settings.Default.NeuterChallengeType;
                    printerName = Settings.Default.NeuterChallengePrinterName;
                    break;
                case CertificateTypes.CACIB1:
                case CertificateTypes.CACIB2:
                    documentType = Settings.Default.CacibDocumentType;
                    break;
                case CertificateTypes.A20:
                    documentType = Settings.Default.A20DocumentType;
                    break;
            }

            var report = new ChallengeReport(GetChallengeCertificateReportModel(entry, certificateType), documentType, "",
                $"{EventExportData.Show.ExportName}_{entry.ExhibitNumber}_{certificateType}", GetDocumentProfileList());
            return report.PrintReport(printerName);
        }

        /// <summary>
        /// Writes the best of breed ("BOB": best of breed, or best neuter of breed in section 2) or
        /// challenge ("CH": challenge winners not best of breed, or neuter challenge) certificates
        /// of the group's breeds in the section into one PDF in the reports folder, in the layout of
        /// the result document type settings, and returns its path.
        /// </summary>
        public string ExportChallengeCertificates(int groupID, int breedSectionID, string certificateType)
        {
            var neuter = breedSectionID == BreedSections.Neuter;
            var isBOB = certificateType == CertificateTypes.BOB;
            var type = isBOB ? (neuter ? CertificateTypes.BNOB : CertificateTypes.BOB) : (neuter ? CertificateTypes.NCH : CertificateTypes.CH);
            var documentType = isBOB
                ? (neuter ? Settings.Default.NeuterBOBType : Settings.Default.ResultBOBDocumentType)
                : (neuter ? Settings.Default.NeuterChallengeType : Settings.Default.ResultChallengeDocumentType);

            var models = GetSectionEntries(groupID, breedSectionID)
                .Where(x => isBOB ? x.BreedPlaceNumber == 1 : x.GenderPlaceNumber == 1 && x.BreedPlaceNumber != 1)
                .OrderBy(x => x.Dog.Breed.BreedOrder)
                .Select(x => GetChallengeCertificateReportModel(x, type))
                .ToList();
            var report = new ChallengeReport(models, documentType, $"{EventExportData.Show.ExportName}_{groupID}_{type}");
            return report.ExportReport(GetReportsDirectory().FullName);
        }

        /// <summary>
        /// A challenge, best of breed or CACIB certificate of the entry: the show, the dog, its
        /// breed judge's name and signature, and the signature of the first judge listed with ID
        /// -999 or the show's SecretaryJudgeID as the secretary's.
        /// </summary>
        public ChallengeCertificateReportModel GetChallengeCertificateReportModel(EntryExport entry, string certificateType)
        {
            var show = EventExportData.Show;
            var model = new ChallengeCertificateReportModel(entry.EventID, entry.EventEntryID, certificateType)
            {
                ShowName = show.ShowName,
                ShowDateName = show.ShowDate.ToString("dd MMM yyyy"),
                ShowStateCode = show.Club.StateCode,
                ShowStateName = show.ShowStateName,
                Dog = Mapper.Map<Dog, Model.Dog>(entry.Dog),
                ExhibitNumber = entry.ExhibitNumber.ToString(),
                Points = entry.Points,
                JudgeName = entry.JudgeName,
                SecretaryName = show.SecretaryName,
                PointsDisplay = StringHelper.GetChallengePointsText(entry, show.GeneralSpecialsType)
            };

            var judge = EventExportData.JudgeList.FirstOrDefault(x => x.JudgeID == entry.JudgeID);
            if (judge != null)
            {
                model.JudgeSignature = judge.SignatureFileName;
            }

            var secretary = EventExportData.JudgeList.FirstOrDefault(x => x.JudgeID == JudgeIDs.Secretary || x.JudgeID == show.SecretaryJudgeID);
            if (secretary != null)
            {
                model.SecretarySignature = secretary.SignatureFileName;
            }

            return model;
        }

        /// <summary>
        /// A best in group or show certificate of the entry, signed by the judge given (none when
        /// null).
        /// </summary>
        public BestInGroupCertificateModel GetBestInGroupCertificateModel(EntryExport entry, string certificateType, Judge judge)
        {
            var show = EventExportData.Show;
            return new BestInGroupCertificateModel(entry.EventID, entry.EventEntryID, certificateType)
            {
                ShowName = show.ShowName,
                StateName = show.Club.State.StateName,
                StateCode = show.Club.StateCode,
                ShowStateName = show.ShowStateName,
                ShowStateCode = show.ShowStateCode,
                EventDate = show.ShowDate,
                ShowDateName = show.ShowDate.ToString("dd MMM yyyy"),
                JudgeName = judge?.JudgeName,
                GroupName = entry.Dog.Breed.BreedGroup.GroupName,
                ExhibitNumber = entry.ExhibitNumber.ToString(),
                Dog = Mapper.Map<Dog, Model.Dog>(entry.Dog),
                Points = entry.Points,
                PointsDisplay = StringHelper.GetChallengePointsText(entry, show.GeneralSpecialsType),
                SecretaryName = show.SecretaryName,
                JudgeSignature = judge?.SignatureFileName
            };
        }

        /// <summary>
        /// A class in group or show certificate of the entry for the class it runs off in, signed
        /// by the judge given (none when null).
        /// </summary>
        public ClassInGroupCertificateModel GetClassInGroupCertificateModel(EntryExport entry, string certificateType, Judge judge)
        {
            var show = EventExportData.Show;
            return new ClassInGroupCertificateModel(entry.EventID, entry.EventEntryID, certificateType)
            {
                ClassDisplayName = entry.ClassForRunOff.GroupSpecialsName,
                ClassName = entry.ClassForRunOff.ClassName,
                ClassSequenceOrder = entry.ClassForRunOff.SequenceOrder,
                ShowName = show.ShowName,
                StateName = show.Club.State.StateName,
                StateCode = show.Club.StateCode,
                EventDate = show.ShowDate,
                ShowDateName = show.ShowDate.ToString("dd MMM yyyy"),
                JudgeName = judge?.JudgeName,
                GroupName = entry.Dog.Breed.BreedGroup.GroupName,
                ExhibitNumber = entry.ExhibitNumber.ToString(),
                Dog = Mapper.Map<Dog, Model.Dog>(entry.Dog),
                SecretaryName = show.SecretaryName
            };
        }

        /// <summary>
        /// The normal class entries of the section in the group, or in every group for -1.
        /// </summary>
        private List<EntryExport> GetSectionEntries(int groupID, int breedSectionID)
        {
            return groupID == GroupTypes.GeneralSpecials
                ? EventExportData.GetNormalClassEntryList().Where(x => x.Class.BreedSectionID == breedSectionID).ToList()
                : GetEntryExportForGroupSection(groupID, breedSectionID);
        }

        private Judge GetGroupJudge(EntryExport entry)
        {
            return EventExportData.JudgeList.FirstOrDefault(x => x.JudgeID == entry.Dog.Breed.BreedGroup.JudgeID);
        }
    }
}
