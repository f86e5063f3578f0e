/*
 * Pairs a breed section ID with a group ID; GroupID is get-only, so only the constructor can
 * assign it.
 */
namespace ShowManager.Client.Messages
{
    public class GroupClassRunOffPlaceChangedMessage
    {
        public GroupClassRunOffPlaceChangedMessage(int breedSectionID, int groupID)
        {
            BreedSectionID = breedSectionID;
            GroupID = groupID;
        }
        public int BreedSectionID { get; set; }
        public int GroupID { get; }
    }
}
