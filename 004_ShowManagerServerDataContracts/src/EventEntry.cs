using System.Runtime.Serialization;

namespace ShowManager.Server.Data.Contracts
{
  /// <summary>
  /// Data contract for one dog's entry in one class, carrying its cost and placings.
  /// </summary>
  [DataContract]
  public class EventEntry
  {
    [DataMember(Order = 5)]
    public int EventEntryID { get; set; }

    /// <summary>
    /// EventOrderID and UserID have no Order, so data contract serialization writes them before all
    /// ordered members.
    /// </summary>
    [DataMember]
    public int EventOrderID { get; set; }

    [DataMember]
    public int UserID { get; set; }

    [DataMember(Order = 10)]
    public int ClassID { get; set; }

    /// <summary>
    /// Class object may be null while ClassID still holds the key.
    /// </summary>
    [DataMember(Order = 15)]
    public Class Class { get; set; }

    [DataMember(Order = 40)]
    public decimal EntryCost { get; set; }

    [DataMember(Order = 45)]
    public decimal DiscountAmount { get; set; }

    [DataMember(Order = 50)]
    public string ReceiptNumber { get; set; }

    [DataMember(Order = 60)]
    public string SourceCode { get; set; }

    [DataMember(Order = 70)]
    public int DogID { get; set; }

    /// <summary>
    /// Dog object may be null while DogID still holds the key.
    /// </summary>
    [DataMember(Order = 75)]
    public Dog Dog { get; set; }

    [DataMember(Order = 80)]
    public int ExhibitNumber { get; set; }

    [DataMember(Order = 85)]
    public int EnvelopeNumber { get; set; }

    [DataMember(Order = 90)]
    public int Points { get; set; }

    [DataMember(Order = 100)]
    public int JudgeID { get; set; }
    
    /// <summary>
    /// Not a DataMember, so JudgeName is empty after transfer and must be looked up from JudgeID.
    /// </summary>
    public string JudgeName { get; set; }

    [DataMember(Order = 105)]
    public bool IsAbsent { get; set; }

    /// <summary>
    /// Null means no class placing; the other place numbers use 0 for that.
    /// </summary>
    [DataMember(Order = 110)]
    public int? ClassPlaceNumber { get; set; } 

    /// <summary>
    /// Per the note below, 1 and 2 mark male and female for discrimination, and 3 marks the
    /// encouraged bitch.
    /// </summary>
    [DataMember(Order = 115)]
    public int GenderPlaceNumber { get; set; } //Derived. Placement within breed/class/sex. For discrimantion this will be 1 for MAle and 2 for Female. For encouraged Bitch the place will be 3
    [DataMember(Order = 120)]
    public int BreedPlaceNumber { get; set; }  //Derived. placement within Class/Sex
    /// <summary>
    /// ClassInBreed, ClassInGroup and ClassInShow flag whether the placing above comes from the
    /// class-in competition at that level.
    /// </summary>
    [DataMember(Order = 130)]
    public bool ClassInBreed { get; set; }
    [DataMember(Order = 140)]
    public int GroupPlaceNumber { get; set; }  //Derived. Placemebt within Breed
    [DataMember(Order = 150)]
    public bool ClassInGroup { get; set; }
    [DataMember(Order = 160)]
    public int ShowPlaceNumber { get; set; }  //Derived. Placement within Group
    [DataMember(Order = 170)]
    public bool ClassInShow { get; set; }
    /// <summary>
    /// These four have no Order, so they serialize before all ordered members.
    /// </summary>
    [DataMember]
    public int BreedGenderPlaceNumber { get; set; }
    [DataMember]
    public int ClassInBreedPlaceNumber { get; set; }
    [DataMember]
    public int ClassInGroupPlaceNumber { get; set; }
    [DataMember]
    public int ClassInShowPlaceNumber { get; set; }
  }


  /// <summary>
  /// Flat row of one entry's results used for the DogzOnline export; not a data contract, so it is
  /// never serialized through these contracts.
  /// </summary>
  public class EventEntryResultForExport
  {
    public string AnimalRegistrationNumber { get; set; } // The registration number of the animal for which the result has been entered.
    /// <summary>
    /// Place numbers below follow the scale 0 none, 1 to 4 placings, 5 reserve and 9903 N.
    /// </summary>
    public int EventEntryResultID { get; set; }
    public int EventID { get; set; } 
    public int DogzOnlineEventID { get; set; } // In DOes the CODE field should be DogzOnline Code -> EventCode

    public int EventResultStatusID { get; set; } // Removed/Accepted ...see internal document for list of possible values: DogzOnline Equivalent -> EventResult.StatusXXXXXX columns
    public int ClassPlaceNumber { get; set; }          // 0=No Place, 1=Ist, 2=2nd, 3=3rd, 4=4th, 5=Reserve, 9903=N
    public int GenderPlaceNumber { get; set; }            // ( usually gender place 1 = discrimantaion, 3=encouragement ) 0=No Place, 1=1st, 2=2nd, 3=3rd, 4=4th, 5: Reserve, 9903: N
    public int BreedPlaceNumber { get; set; }              // 0=No Place, 1=1st, 2=2nd, 3=3rd, 4=4th, 5: Reserve, 9903: N
    public bool ClassInBreed { get; set; }                  // Excellent Class ? True or False -> ExcellentClass - need to add to report - HOWEVER NOTE that a DogzOnline there will always be two entries in the report since BOB and BPIB then called for BPIG call
    public int GroupPlaceNumber { get; set; }              // 0=No Place, 1=1st, 2=2nd, 3=3rd, 4=4th, 5: Reserve, 9903: N  -only used to indicate placement in group class 1, NOT used to indicate placement in Group such as BIG, G1 etc -> see internal document for explanation of how the DOGz Output report converted this info to Normal Class or Special Results
    public bool ClassInGroup { get; set; }                  // Excellent Class in Group? True or False -> ExcellentClassInGroup - need to add to report
    public int ShowPlaceNumber { get; set; }              // 0=No Place, 1=1st, 2=2nd, 3=3rd, 4=4th, 5: Reserve, 9903: N
    public bool ClassInShow { get; set; }                  // Excellent Class in Show? True or False -> ExcellentClassInShow - require to add to report
    public int BreedGenderPlaceNumber { get; set; } // In DOGz if this is positive number, then it is a Special Breed Result which is assigned to dog.
    public int ClassInBreedPlaceNumber { get; set; } // In DOGz if this is positive number, then it is a Normal Class Result which is assigned to dog in Excellent class. If not, then ClassInBreedPlaceNumber will be BreedGenderPlaceNumber 
    public int ClassInGroupPlaceNumber { get; set; } // In DOGz if this is positive number, then it is a Special Breed Result which is assigned to dog.
    public int ClassInShowPlaceNumber { get; set; } // In DOGz if this is positive number, then it is a Normal Class Result which is assigned to dog in Excellent class. If not, then ClassInBreedPlaceNumber will be BreedGenderPlaceNumber 
    public int SpecialClassPlaceNumber { get; set; }

    // Used by the DogzOnline Export Report to check whether the dog entered the class for points: 
    // If yes, the DogzOnline report will set DogzOnline.EventResult.Qualification to "PC" and BreedGenderPlaceNumber = BreedPlacePoints.
    public bool IsCacib { get; set; } 

    // Data is required by the DogzOnline Report for it to look correct while output.
    public int ClassID { get; set; }

    public int ClassTypeID { get; set; }
    public string ClassDescription { get; set; }
    public string ClassName { get; set; }
    public string ClassNameForFemale { get; set; }
    public int BreedID { get; set; }
    /// <summary>
    /// Section grouping as used by the export.
    /// </summary>
    public int BreedSectionID { get; set; }                // Section 1, 2 3, 4 (7 = basenji & pyrenean)
    public int GroupID { get; set; }

    public int ExhibitNumber { get; set; }

    /// <summary>
    /// True means dog and false means bitch, despite the name.
    /// </summary>
    public bool Gender { get; set; } // 1 for Dogs, 0 for Bitches -> IsDog is the better name for this.

    /// <summary>
    /// Only 103 to 105 occur when IsCacib is true.
    /// </summary>
    public int CacibPlaceNumber { get; set; } // Value will be 103, 104, or 105 if IsCacib=true (101=Excellent, 102=Very Good)

    public string Qualification { get; set; } // EX, EEX, EG ...
    public bool AwardWithdrawn { get; set; } // True/False -> used to flag a dog when they are marked absent in Default -> Dog Information -> Award Withdrawn Field. 
    // not that the rest of the results are left as normal, only the BOB, BPIB, BPIG and BIG are changed

    // Following Fields don't exist in DogzOnline Model (EventResult.StatusXXXXXX), They are used by the DOGz Output Report to output the results in the right manner for DogzOnline

    public int GroupResultStatusID { get; set; }
    /// <summary>
    /// Like GroupResultStatusID, these have no DogzOnline column and only steer the report's
    /// output.
    /// </summary>
    public int GroupClassResultStatusID { get; set; }
    public int ShowResultStatusID { get; set; }
    public int ShowClassResultStatusID { get; set; }
    public int BreedClassResultStatusID { get; set; }

    public int GenderPoints { get; set; }
    public int BreedPoints { get; set; }
    public int GroupPoints { get; set; }
    public int ShowPoints { get; set; }
    /// <summary>
    /// Upper bound on points, kept alongside the per-level points.
    /// </summary>
    public int MaxPoints { get; set; }
  }
}
