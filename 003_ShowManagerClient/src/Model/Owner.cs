/*
 * Holds one owner's registration number and name, street details and contact details as plain
 * settable strings beside an integer ID, with no checking of format or presence.
 */
namespace ShowManager.Client.Model
{
	public class Owner
	{
		#region  --Constructors--
		#endregion

		#region  --Private Fields--
		#endregion

		#region  --Private Properties--
		#endregion

		#region  --Public Instance Properties--

		public int OwnerID { get; set; }
		public string RegistrationNumber { get; set; }
		public string RegisteredName { get; set; }
		public string Street { get; set; }
		public string Suburb { get; set; }
		public string PostCode { get; set; }
		public string EmailAddress { get; set; }
		public string Phone { get; set; }
		public string Mobile { get; set; }
		#endregion

}
}
