/*
 * Gender strings nested under Server; the values are just "Male" and "Female".
 */
namespace ShowManager.Client.Constants
{
	public class Server
	{
		public class Genders
		{
			public const string Male = nameof(Male);
			public const string Female = nameof(Female);
		}
	}
}
