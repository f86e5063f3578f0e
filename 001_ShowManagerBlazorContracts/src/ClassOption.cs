/*
 * Selectable option for a class, identified by ID and code, with its ordering, available points
 * and an IsSelected flag.
 */
namespace ShowManager.Blazor.Contracts
{
    public class ClassOption
    {
        public int ClassOptionID { get; set; }
        public int ClassID {get;set;}
        public string ClassOptionName { get; set; }
        public string ClassOptionCode { get; set; }
        public int ClassOptionSequenceOrder { get; set; }
        public string ClassCode { get; set; }
        public int AvailablePoints {get;set;}
        public int SequenceOrder { get; set; }
        public bool IsSelected { get; set; }
    }
}
