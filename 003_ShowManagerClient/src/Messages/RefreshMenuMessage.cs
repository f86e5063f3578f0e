/*
 * Has no members, so an instance conveys nothing beyond its type.
 */
namespace ShowManager.Client.Messages
{
    public class RefreshMenuMessage
    {
    
    }
}
