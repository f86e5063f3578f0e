/*
 * Class id numbers; Minor is 2 and Puppy 3, not in declaration order.
 */
namespace ShowManager.Client.Constants
{
	public class ClassIds
	{
		public const int Baby = 1;
		public const int Puppy = 3; 
		public const int Minor = 2;
	}
}
