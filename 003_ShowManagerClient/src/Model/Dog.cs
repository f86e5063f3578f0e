/*
 * Holds one registered dog's details, its breed and its owner, and derives two read-only display
 * values from them.
 */
using System;

namespace ShowManager.Client.Model
{

	public class Dog
	{
		#region  --Constructors--
		#endregion

		#region  --Private Fields--
		#endregion

		#region  --Private Properties--
		#endregion

		#region  --Public Instance Properties--

		public int DogID { get; set; }
		public string RegistrationNumber { get; set; }
		public string RegisteredName { get; set; }
		/// <summary>
		/// DogGenderName reads true as "Dog" and false as "Bitch".
		/// </summary>
		public bool Gender { get; set; }
		public DateTime DateOfBirth { get; set; }
		public string Breeder { get; set; }
		public string SireName { get; set; }
		public string SireRegistrationNumber { get; set; }
		public string DamName { get; set; }
		public string DamRegistrationNumber { get; set; }
		/// <summary>
		/// EntryResult reads Breed.BreedID and Breed.GroupID through this reference when its status
		/// and exclude setters send messages, so it must be set first.
		/// </summary>
		public Breed Breed { get; set; }
		public Owner Owner { get; set; }

		public string DogGenderName
		{
			get
			{
				return this.Gender ? "Dog" : "Bitch";
			}
		}

		/// <summary>
		/// Returns only the registered name, so the registration number plays no part in it.
		/// </summary>
		public string SearchText
		{
			get
			{
				return this.RegisteredName;
			}
		}



		#endregion

		#region  --Public Static Properties--
		#endregion

		#region  --Private Instance Methods--
		#endregion

		#region  --Public Instance Methods--
		#endregion

		#region  --Private Static Methods--
		#endregion

		#region  --Public Static Methods--
		#endregion

}
}
