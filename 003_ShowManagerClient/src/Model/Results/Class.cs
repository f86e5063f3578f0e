/*
 * Holds a class ID, a name and an IncludeInBOB flag as plain auto-properties.
 */
namespace ShowManager.Client.Model.Results
{
    public class Class : NotifyPropertyBaseClass
    {
        public int ClassID { get; set; }
        public string ClassName { get; set; }
        public bool IncludeInBOB { get; set; }
    }
}
