/*
 * Has no members, so an instance carries meaning only through its type.
 */
namespace ShowManager.Client.Messages
{
    public class RaiseChangeViewModelCommandMessage
    {
    
    }
}
