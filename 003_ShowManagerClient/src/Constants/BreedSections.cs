/*
 * Breed section numbers start at 1, so 0 matches no section.
 */
namespace ShowManager.Client.Constants
{
    public class BreedSections
    {
		public const int Normal = 1;
		public const int Neuter = 2;
		public const int Other = 3;
    }
}
