/*
 * Pairs a group ID with a section ID, both with private setters and fixed at construction.
 */
namespace ShowManager.Client.Messages
{
    public class GroupSectionChanged
    {
        public GroupSectionChanged(int groupID, int sectionID)
        {
            GroupID = groupID;
            SectionID = sectionID;
        }
        public int GroupID { get; private set; }
        public int SectionID { get; private set; }
    }
}
