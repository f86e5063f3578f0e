/*
 * Holds an entered dog's names, sex, breed and owner.
 */
namespace ShowManager.Catalogue.Data.Contracts
{
    /// <summary>
    /// The dog of a catalogue entry.
    /// </summary>
    public class Dog
    {
        public string RegisteredName { get; set; }
        public string RegistrationNumber { get; set; }
        public bool Gender { get; set; }
        public Breed Breed { get; set; }
        public Owner Owner { get; set; }

        /// <summary>
        /// A true Gender gives "Dog" and a false one gives "Bitch".
        /// </summary>
        public string DogGenderName => Gender ? "Dog" : "Bitch";
    }
}
