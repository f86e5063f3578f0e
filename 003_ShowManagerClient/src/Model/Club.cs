/*
 * Holds one club's data as plain settable properties, carrying both a state code and a State
 * object.
 */
namespace ShowManager.Client.Model
{
	public class Club
	{
		#region  --Constructors--
		#endregion

		#region  --Private Fields--
		#endregion

		#region  --Private Properties--
		#endregion

		#region  --Public Instance Properties--

		public int ClubID { get; set; }
		public string ClubName { get; set; }
		public string ClubShortName { get; set; }
		/// <summary>
		/// StateCode and State are set independently, and nothing here keeps the two in step.
		/// </summary>
		public string StateCode { get; set; }
		public State State { get; set; }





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
