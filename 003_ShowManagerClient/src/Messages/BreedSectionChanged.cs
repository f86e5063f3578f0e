/*
 * Pairs a breed ID with a section ID; both have private setters, so the values are fixed at
 * construction.
 */
namespace ShowManager.Client.Messages
{
    public class BreedSectionChanged
    {
        public BreedSectionChanged(int breedID, int sectionID)
        {
            BreedID = breedID;
            SectionID = sectionID;
        }
        public int BreedID { get; private set; }
        public int SectionID { get; private set; }
    }
}
