/*
 * Constants for import action types and for the four action groups, which are named in one class
 * and numbered in another.
 */
namespace ShowManager.Client.Constants
{
	public class ActionTypes
	{
		public const string Add = nameof(Add);
		public const string Delete = nameof(Delete);
		public const string Change = nameof(Change);
		public const string Replace = nameof(Replace);
		/// <summary>
		/// Unlike the nameof values above, these two contain a space.
		/// </summary>
		public const string NotMapped = "Not Mapped";
		public const string NoAction = "No Action";
	}

	public class ActionGroupNames
	{
		public const string Dogs = nameof(Dogs);
		public const string Entries = nameof(Entries);
		public const string Breed = nameof(Breed);
		public const string Class = nameof(Class);
	}
	/// <summary>
	/// Numbers the groups 1 to 4 in the same order as ActionGroupNames.
	/// </summary>
	public class ActionGroupIDs
	{
		public const int Dogs = 1;
		public const int Entries = 2;
		public const int Breed = 3;
		public const int Class = 4;
	}
}
