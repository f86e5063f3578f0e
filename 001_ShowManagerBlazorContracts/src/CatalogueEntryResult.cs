/*
 * Extends BaseResult with the placings, points and flags an exhibit earns at class, gender, breed,
 * group and show level, plus CACIB details and six result status IDs. Several bool flags mirror
 * into 0/1 Int properties through their setters. AwardWithdrawn is worked out from the status IDs
 * rather than stored.
 */
namespace ShowManager.Blazor.Contracts
{
    public class CatalogueEntryResult: BaseResult
    {

        public int GroupID { get; set; }
        public int BreedID { get; set; }
        public int BreedSectionID { get; set; }
        public bool Gender { get; set; }

        /// <summary>
        /// 0 means no run-off class was set, so ClassIDForRunOff falls back to the inherited
        /// ClassID.
        /// </summary>
        private int _classIDForRunoff;
        /// <summary>
        /// Same rule as in CatalogueEntry. With ClassID 4 and no override it returns 4; once set to
        /// 9 it returns 9 until it is reset to 0.
        /// </summary>
        public int ClassIDForRunOff {
            get
            {
                if (_classIDForRunoff == 0)
                {
                    return ClassID;
                }
                return _classIDForRunoff;
            }
            set 
            {
                _classIDForRunoff = value;
            }
        }


        public bool IsEntered { get; set; }
        /// <summary>
        /// Computed on every read. It is true as soon as the BreedClass, Group, GroupClass, Show or
        /// ShowClass result status ID equals 2 or 3, checked in that order.
        /// BreedGenderResultStatusID does not take part, and when all IDs are 0 it returns false.
        /// </summary>
        public bool AwardWithdrawn
        {
            get
            {
                if (BreedClassResultStatusID == 2 || BreedClassResultStatusID == 3)
                {
                    return true;
                }
                if (GroupResultStatusID == 2 || GroupResultStatusID == 3)
                {
                    return true;
                }
                if (GroupClassResultStatusID == 2 || GroupClassResultStatusID == 3)
                {
                    return true;
                }
                if (ShowResultStatusID == 2 || ShowResultStatusID == 3)
                {
                    return true;
                }
                if (ShowClassResultStatusID == 2 || ShowClassResultStatusID == 3)
                {
                    return true;
                }
                return false;
            }
        }
        public int ClassPlaceNumber { get; set; }
        public int BreedPlaceNumber { get; set; }
        public int GenderPlaceNumber { get; set; }
        public bool ClassInBreed { get; set; }

       
        /// <summary>
        /// Backing field for OverallPuppyWinner. The setter also writes OverallPuppyWinnerInt as 1
        /// or 0, while setting the Int property alone leaves the flag unchanged.
        /// </summary>
        private bool _overallPuppyWinner;

        public int OverallPuppyWinnerInt { get; set; }

        public bool OverallPuppyWinner
        {
            get { return _overallPuppyWinner; }
            set
            {
                _overallPuppyWinner = value;
                if (value) 
                    OverallPuppyWinnerInt = 1;
                else
                    OverallPuppyWinnerInt = 0;
            }
        }

        /// <summary>
        /// Same mirroring pattern for the group-level puppy win and OverallGroupPuppyWinnerInt.
        /// </summary>
        private bool _overallGroupPuppyWinner;
        public int OverallGroupPuppyWinnerInt { get; set; }

        public bool OverallGroupPuppyWinner
        {
            get { return _overallGroupPuppyWinner; }
            set
            {
                _overallGroupPuppyWinner = value;
                if (value) 
                    OverallGroupPuppyWinnerInt = 1;
                else
                    OverallGroupPuppyWinnerInt = 0;
            }
        }

      

        /// <summary>
        /// Same mirroring pattern for the show-level puppy win and OverallShowPuppyWinnerInt.
        /// </summary>
        private bool _overallShowPuppyWinner;
        public int OverallShowPuppyWinnerInt { get; set; }

        public bool OverallShowPuppyWinner
        {
            get { return _overallShowPuppyWinner; }
            set
            {
                _overallShowPuppyWinner = value;
                if (value) 
                    OverallShowPuppyWinnerInt = 1;
                else
                    OverallShowPuppyWinnerInt = 0;
            }
        }

        // What was the result if set using automatic Best in Breed criteria
        public bool ClassInBreedAutomatic { get; set; }

        public int GroupPlaceNumber { get; set; }

        /// <summary>
        /// ClassInGroup mirrors into ClassInGroupInt. ClassInBreed and ClassInShow are plain bools
        /// with no Int mirror.
        /// </summary>
        private bool _classInGroup;
        public int ClassInGroupInt { get; set; }

        public bool ClassInGroup
        {
            get { return _classInGroup; }
            set
            {
                _classInGroup = value;
                if (value) 
                    ClassInGroupInt = 1;
                else
                    ClassInGroupInt = 0;
            }
        }

        // What was the result if set using automatic Best in Group criteria
        public bool ClassInGroupAutomatic { get; set; }
      
        public int ShowPlaceNumber { get; set; }

        public bool ClassInShow { get; set; }

        // What was the result if set using automatic Best in Show criteria
        public bool ClassInShowAutomatic { get; set; }

        public int SpecialClassPlaceNumber { get; set; }

        public int BreedGenderPlaceNumber { get; set; }
        public int ClassInBreedPlaceNumber { get; set; }
        public int ClassInGroupPlaceNumber { get; set; }
        public int ClassInShowPlaceNumber { get; set; }
        public int ClassPoints { get; set; }
        public int GenderPoints { get; set; }
        public int BreedPoints { get; set; }
        public int GroupPoints { get; set; }
        public int ShowPoints { get; set; }
        public bool ChallengePrinted { get; set; }

        /// <summary>
        /// IsCacib mirrors into IsCacibInt, which is declared further down with the other CACIB
        /// fields.
        /// </summary>
        private bool _isCacib;
        public bool IsCacib
        {
            get { return _isCacib; }
            set
            {
                _isCacib = value;
                if (value) 
                    IsCacibInt = 1;
                else
                    IsCacibInt = 0;
            }
        }
        public int CacibPlaceNumber { get; set; }
        public string Qualification { get; set; }
        public bool CacibPrinted { get; set; }
        public bool A20Printed { get; set; }
        public int IsCacibInt { get; set; }
        

        /// <summary>
        /// Six status IDs, one per judging level. A value of 2 or 3 in any of them except
        /// BreedGenderResultStatusID makes AwardWithdrawn true.
        /// </summary>
        public int BreedClassResultStatusID { get; set; }
        public int BreedGenderResultStatusID { get; set; }
        public int GroupResultStatusID { get; set; }
        public int GroupClassResultStatusID { get; set; }
        public int ShowResultStatusID { get; set; }
        public int ShowClassResultStatusID { get; set; }


    }
}
