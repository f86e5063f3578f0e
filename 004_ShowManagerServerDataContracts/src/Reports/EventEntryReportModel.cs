namespace ShowManager.Server.Data.Contracts.Reports
{
    using System;
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a single event entry
    /// </summary>
    [DataContract]
    public class EventEntryReportModel
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EventEntryReportModel"/> class.
        /// </summary>
        public EventEntryReportModel()
        {
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the event id.
        /// </summary>
        [DataMember(Order = 10)]
        public int EventID { get; set; }

        /// <summary>
        /// Gets or sets the event entry id.
        /// </summary>
        [DataMember(Order = 20)]
        public int EventEntryID { get; set; }

        /// <summary>
        /// Gets or sets the class id.
        /// </summary>
        [DataMember(Order = 30)]
        public int ClassID { get; set; }

        /// <summary>
        /// Gets or sets the animal key.
        /// </summary>
        [DataMember(Order = 40)]
        public int AnimalID { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [DataMember(Order = 50)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the event date.
        /// </summary>
        [DataMember(Order = 60)]
        public DateTime EventDate { get; set; }

        /// <summary>
        /// Gets or sets the event type name.
        /// </summary>
        [DataMember(Order = 70)]
        public string EventTypeName { get; set; }

        /// <summary>
        /// Gets or sets the receipt number.
        /// </summary>
        [DataMember(Order = 80)]
        public string ReceiptNumber { get; set; }

        /// <summary>
        /// Gets or sets the entry source code.
        /// </summary>
        [DataMember(Order = 90)]
        public string EntrySourceCode { get; set; }

        /// <summary>
        /// Gets or sets the registered owner id.
        /// </summary>
        [DataMember(Order = 100)]
        public int? RegisteredOwnerID { get; set; }

        /// <summary>
        /// Gets or sets the owner number.
        /// </summary>
        [DataMember(Order = 110)]
        public string RegistrationNumber { get; set; }

        /// <summary>
        /// Gets or sets the owner first name.
        /// </summary>
        [DataMember(Order = 130)]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the street 1.
        /// </summary>
        [DataMember(Order = 140)]
        public string Street { get; set; }

        /// <summary>
        /// Gets or sets the suburb.
        /// </summary>
        [DataMember(Order = 150)]
        public string Suburb { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        [DataMember(Order = 160)]
        public string State { get; set; }

        /// <summary>
        /// Gets or sets the post code.
        /// </summary>
        [DataMember(Order = 170)]
        public string PostCode { get; set; }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        [DataMember(Order = 180)]
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the phone.
        /// </summary>
        [DataMember(Order = 190)]
        public string Phone { get; set; }

        /// <summary>
        /// Gets or sets the fax.
        /// </summary>
        [DataMember(Order = 200)]
        public string Fax { get; set; }

        /// <summary>
        /// Gets or sets the dog registration number.
        /// </summary>
        [DataMember(Order = 210)]
        public string AnimalRegistrationNumber { get; set; }

        /// <summary>
        /// Gets or sets the dog full name.
        /// </summary>
        [DataMember(Order = 220)]
        public string AnimalFullName { get; set; }

        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        [DataMember(Order = 230)]
        public string Gender { get; set; }

        /// <summary>
        /// Gets or sets the breeder.
        /// </summary>
        [DataMember(Order = 240)]
        public string Breeder { get; set; }

        /// <summary>
        /// Gets or sets the date of birth.
        /// </summary>
        [DataMember(Order = 250)]
        public DateTime DateOfBirth { get; set; }

        /// <summary>
        /// Gets or sets the sire registration.
        /// </summary>
        [DataMember(Order = 260)]
        public string SireRegistration { get; set; }

        /// <summary>
        /// Gets or sets the sire name.
        /// </summary>
        [DataMember(Order = 270)]
        public string SireName { get; set; }

        /// <summary>
        /// Gets or sets the dam registration.
        /// </summary>
        [DataMember(Order = 280)]
        public string DamRegistration { get; set; }

        /// <summary>
        /// Gets or sets the dam name.
        /// </summary>
        [DataMember(Order = 290)]
        public string DamName { get; set; }

        /// <summary>
        /// Gets or sets the breed name.
        /// </summary>
        [DataMember(Order = 300)]
        public string BreedName { get; set; }

        /// <summary>
        /// Gets or sets the breed group.
        /// </summary>
        [DataMember(Order = 310)]
        public int BreedGroup { get; set; }

        /// <summary>
        /// Gets or sets the breed sequence order.
        /// </summary>
        [DataMember(Order = 311)]
        public int BreedSequenceOrder { get; set; }

        /// <summary>
        /// Gets or sets the breed group sequence order.
        /// </summary>
        [DataMember(Order = 312)]
        public int BreedGroupSequenceOrder { get; set; }

        /// <summary>
        /// Gets or sets the entry cost.
        /// </summary>
        [DataMember(Order = 315)]
        public decimal? EntryCost { get; set; }

        /// <summary>
        /// Gets or sets the class name.
        /// </summary>
        [DataMember(Order = 320)]
        public string ClassName { get; set; }

        /// <summary>
        /// Gets or sets the catalog count.
        /// </summary>
        [DataMember(Order = 330)]
        public int CatalogCount { get; set; }
        
        /// <summary>
        /// Gets or sets the catalog total cost.
        /// </summary>
        [DataMember(Order = 340)]
        public decimal CatalogTotalCost { get; set; }

        /// <summary>
        /// Gets or sets the other total cost.
        /// </summary>
        [DataMember(Order = 350)]
        public decimal OtherTotalCost { get; set; }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        [DataMember(Order = 351)]
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        [DataMember(Order = 352)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the discount amount.
        /// </summary>
        [DataMember(Order = 353)]
        public decimal DiscountAmount { get; set; }

        /// <summary>
        /// Gets or sets the actual cost.
        /// </summary>
        [DataMember(Order = 354)]
        public decimal ActualCost { get; set; }


        /// <summary>
        /// Gets or sets the full name of the owner.
        /// </summary>
        [DataMember(Order = 360)]
        public string OwnerFullName { get; set; }


        /// <summary>
        /// Gets or sets the full suburb of the owner.
        /// </summary>
        [DataMember(Order = 370)]
        public string FullSuburb {get; set;}

        /// <summary>
        /// Kept as text as produced upstream, so it is not parsed into a number or date here.
        /// </summary>
        [DataMember(Order = 380)]
        public string EventAge { get; set; }

        /// <summary>
        /// Gets or sets the event URL.
        /// </summary>
        [DataMember(Order = 390)]
        public string EventURL { get; set; }

        /// <summary>
        /// Gets or sets the event QR code.
        /// </summary>
        [DataMember(Order = 400)]
        public string EventQRCode { get; set; }


        /// <summary>
        /// Gets or sets the event entry extras.
        /// </summary>
        [DataMember(Order = 410)]
        public List<EventEntryExtraReportModel> EventEntryExtras { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the entry has extras.
        /// </summary>
        [DataMember(Order = 420)]
        public bool HasExtras { get; set; }

        #endregion
    }
}
