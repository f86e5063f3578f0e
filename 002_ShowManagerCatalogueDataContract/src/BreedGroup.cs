namespace ShowManager.Catalogue.Data.Contracts
{
    /// <summary>
    /// A breed group of the event file.
    /// </summary>
    public class BreedGroup : Blazor.Contracts.BreedGroup
    {
    }
}
