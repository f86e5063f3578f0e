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


    }
}
