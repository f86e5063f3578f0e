namespace ShowManager.Catalogue.Data.Contracts
{
    /// <summary>
    /// A class result status (withdrawn, proxy...) of the event file.
    /// </summary>
    public class ClassResultStatus : Blazor.Contracts.ClassResultStatus
    {
    }
}
