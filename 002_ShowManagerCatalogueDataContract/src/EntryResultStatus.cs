namespace ShowManager.Catalogue.Data.Contracts
{
    /// <summary>
    /// An entry's result status (present, absent...) of the event file.
    /// </summary>
    public class EntryResultStatus : Blazor.Contracts.EntryResultStatus
    {
    }
}
