/*
 * Holds a state code and a state name as plain strings.
 */
namespace ShowManager.Client.Model
{
    public class State
    {
        public string StateCode { get; set; }
        public string StateName { get; set; }
    }
}
