/*
 * Has no members, so an instance signals only by its type.
 */
namespace ShowManager.Client.Messages
{
    public class ScrollToTopMessage
    {
    
    }
}
