/*
 * A named list type of dogs that adds no members.
 */
namespace ShowManager.Client.Model
{
	using System.Collections.Generic;

	public class DogList : List<Dog>
	{
	}
}
