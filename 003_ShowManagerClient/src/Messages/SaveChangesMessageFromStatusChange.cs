/*
 * An empty class; an instance carries nothing but its type.
 */
namespace ShowManager.Client.Messages
{
    public class SaveChangesMessageFromStatusChange
    {
    }
}
