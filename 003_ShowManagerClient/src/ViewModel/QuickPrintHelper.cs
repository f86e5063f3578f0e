using AutoMapper;
using ShowManager.Client.Data.DAL;
using ShowManager.Common;
using System.ComponentModel;
using ShowManager.Client.Model;
using ShowManager.Client.Properties;
using ShowManager.Client.Reports;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;
using ShowManager.Client.Data;
using GalaSoft.MvvmLight;
using ShowManager.Catalogue.Data.Contracts;
using Microsoft.AspNetCore.SignalR.Client;
using ShowManager.Client.Constants;
using System.Collections.Generic;
using System.Linq;

namespace ShowManager.Client.ViewModel
{
    /// <summary>
    /// Bindable row for one quick-print certificate. Its button caption also shows whether that
    /// certificate has already been printed.
    /// </summary>
    public class QuickPrintHelper : GalaSoft.MvvmLight.ViewModelBase
    {
        bool _isPrinted = false;

        public EntryExport EntryExport { get; set; }
        public CatalogueEntryResult EntryResult { get; set; }

        public int? Points { get; set; }
        public string CertificateType { get; set; }
        public string Description { get; set; }

        public bool IsPrinted
        {
            get { return _isPrinted; }
            // ButtonDescription is derived from IsPrinted, so both notifications are raised.
            // Without the second one the button caption would not update.
            set
            {
                _isPrinted = value;
                RaisePropertyChanged(() => IsPrinted);
                RaisePropertyChanged(() => ButtonDescription);
            }
        }

        public string ButtonDescription
        {
            get
            {
                if (this.IsPrinted)
                {
                    // For example, a Description of "Challenge Dog" reads "Challenge Dog -
                    // PRINTED" once the certificate is marked printed.
                    return $"{Description} - PRINTED";
                }
                else
                {
                    return Description;
                }
            }
        }

        /// <summary>
        /// The certificates the entries with this exhibit number have earned, from their stored
        /// results, each marked printed when the print log says so.
        /// </summary>
        public static List<QuickPrintHelper> GetCertificates(SmClientDomainModel domainModel, int exhibitNumber)
        {
            var export = domainModel.EventExportData;
            var db = domainModel.GetLiteDatabaseService(export.Show.ShowID);
            var certificates = new List<QuickPrintHelper>();
            foreach (var entry in export.EntryList.Where(x => x.ExhibitNumber == exhibitNumber))
            {
                var result = db.FindCatalogueEntryResults(x => x.EventEntryID == entry.EventEntryID).FirstOrDefault()
                    ?? Mapper.Map<EntryExport, CatalogueEntryResult>(entry);
                Mapper.Map(result, entry);
                var printed = db.FindCertificatePrintLog(x => x.EventEntryID == entry.EventEntryID && x.IsPrinted).Select(x => x.CertificateType).ToList();
                foreach (var certificate in GetEarnedCertificates(entry, export.Show.A20Show))
                {
                    certificate.EntryResult = result;
                    certificate.IsPrinted = printed.Contains(certificate.CertificateType);
                    certificates.Add(certificate);
                }
            }
            return certificates;
        }

        /// <summary>
        /// The certificates an entry's placings earn: best of breed, or challenge for the other
        /// challenge winner (the neuter ones outside the normal section), CACIB and reserve CACIB,
        /// and A20 for a challenge winner of the normal section at an A20 show.
        /// </summary>
        public static List<QuickPrintHelper> GetEarnedCertificates(EntryExport entry, bool a20Show)
        {
            var gender = entry.Dog.DogGenderName;
            return SmClientDomainModel.GetEarnedCertificateTypes(entry.Class.BreedSectionID, entry.BreedPlaceNumber, entry.GenderPlaceNumber, entry.CacibPlaceNumber, a20Show)
                .Select(type => new QuickPrintHelper { EntryExport = entry, CertificateType = type, Points = GetPoints(entry, type), Description = GetDescription(type, gender) })
                .ToList();
        }

        private static int? GetPoints(EntryExport entry, string certificateType)
        {
            switch (certificateType)
            {
                case CertificateTypes.BOB:
                case CertificateTypes.BNOB:
                    return entry.BreedPoints;
                case CertificateTypes.CH:
                case CertificateTypes.NCH:
                    return entry.GenderPoints;
                default:
                    return null;
            }
        }

        private static string GetDescription(string certificateType, string gender)
        {
            switch (certificateType)
            {
                case CertificateTypes.BOB:
                    return "Best of Breed";
                case CertificateTypes.BNOB:
                    return "Best Neuter of Breed";
                case CertificateTypes.CH:
                    return "Challenge " + gender;
                case CertificateTypes.NCH:
                    return "Neuter Challenge " + gender;
                case CertificateTypes.CACIB1:
                    return "CACIB";
                case CertificateTypes.CACIB2:
                    return "Reserve CACIB";
                default:
                    return "A20 Best " + gender;
            }
        }

        /// <summary>
        /// Prints this certificate through ChallengeReport (the whole certificate on blank paper
        /// in Kiosk mode or with PrintEntireCertificate) on the printer and document type the
        /// settings hold for its kind; the report records it in the print log.
        /// </summary>
        public bool Print(SmClientDomainModel domainModel)
        {
            var show = domainModel.EventExportData.Show;
            bool printed = domainModel.PrintChallengeCertificate(EntryExport, CertificateType);
            if (printed)
            {
                // The entry's stored result and the event data carry the printed flag too.
                if (CertificateType == CertificateTypes.A20)
                    EntryResult.A20Printed = EntryExport.A20Printed = true;
                else if (CertificateType == CertificateTypes.CACIB1 || CertificateType == CertificateTypes.CACIB2)
                    EntryResult.CacibPrinted = EntryExport.CacibPrinted = true;
                else
                    EntryResult.ChallengePrinted = EntryExport.ChallengePrinted = true;
                using (var db = domainModel.GetLiteDatabaseService(show.ShowID).GetLiteDatabase())
                {
                    db.GetCatalogueEntryResultTable().Update(EntryResult);
                }
                IsPrinted = true;
            }
            return printed;
        }


    }
}
