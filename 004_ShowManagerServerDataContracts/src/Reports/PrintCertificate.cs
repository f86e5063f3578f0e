/*
 * Describes one item placed on a certificate layout, either text or an image, tagged by
 * certificate type, version and property name.
 */
using System;

namespace ShowManager.Server.Data.Contracts.Reports
{
    public class PrintCertificate
    {
        #region Fields

        public string CertificateType { get; set; } // varchar(50)
        public string Version { get; set; } // varchar(50)
        public string PropertyName { get; set; } // varchar(50)
        public bool IsVisible { get; set; } // bit
        /// <summary>
        /// Position is required, while Width, Height, Alignment and FontSize are nullable, so null
        /// means not set rather than zero.
        /// </summary>
        public int x { get; set; } // int
        public int y { get; set; } // int
        public int? Width { get; set; } // int
        public int? Height { get; set; } // int
        public int? Alignment { get; set; } // int
        public string ImageURL { get; set; } // varchar(250)
        public int? FontSize { get; set; } // int
        public bool IsBold { get; set; } // bit
        public bool IsImage { get; set; } // bit
        #endregion
    }
}
