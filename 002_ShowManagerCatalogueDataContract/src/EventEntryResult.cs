namespace ShowManager.Catalogue.Data.Contracts
{
    /// <summary>
    /// A stored result row of one entry, carried in the event file.
    /// </summary>
    public class EventEntryResult : Blazor.Contracts.CatalogueEntryResult
    {
        public int ClassTypeID { get; set; }
        public bool IsSentToServer { get; set; }
        public bool EligibleForCacib { get; set; }
    }
}
