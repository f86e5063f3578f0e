/*
 * Holds one flag, NextBreed, which callers set after construction.
 */
namespace ShowManager.Client.Messages
{
    public class ChangeBreedMessage
    {
        public bool NextBreed { get; set; }
    }
}
