namespace ShowManager.Catalogue.Data.Contracts
{
    /// <summary>
    /// A show class of the event file.
    /// </summary>
    public class Class : Blazor.Contracts.Class
    {
    }
}
