/*
 * Pairs a state's code with its display name.
 */
namespace ShowManager.Catalogue.Data.Contracts
{
    public class State
    {
        public string StateCode { get; set; }
        public string StateName { get; set; }
    }
}
