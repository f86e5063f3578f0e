/*
 * Records an exclude flag for one event entry in a given breed and class. All four properties have
 * private setters, which fixes them at construction.
 */
namespace ShowManager.Client.Messages
{
    public class ExcludeChanged
    {
        public ExcludeChanged(int eventEntryID,int breedID, int classID, bool exclude)
        {
            EventEntryID = eventEntryID;
            ClassID = classID;
            Exclude = exclude;
            BreedID = breedID;
        }
        public int BreedID { get; private set; }
        public int ClassID { get; private set; }
        public int EventEntryID { get; private set; }
        public bool Exclude { get; private set; }
    }
}
