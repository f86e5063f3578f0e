/*
 * Carries the owners of one dog, identified by DogID, along with the shared ResponseBase error
 * fields.
 */
namespace ShowManager.Server.Data.Contracts.NZ
{
    public class DogOwnerResponse : ResponseBase
    {
        public string DogID { get; set; }
        public Owner[] Owners {get; set; }
    }
}
