/*
 * Certificate type codes as strings, each equal to its member name through nameof, so renaming a
 * member changes the text it stands for. Being const, the values are copied into calling code at
 * compile time, so a change needs every user rebuilt.
 */
namespace ShowManager.Client.Constants
{
	public class CertificateTypes
	{
		public const string BNOB = nameof(BNOB);
		public const string BOB = nameof(BOB);
		public const string CH = nameof(CH);
		public const string NCH = nameof(NCH);
		public const string CACIB1 = nameof(CACIB1);
		public const string CACIB2 = nameof(CACIB2);
		public const string CACIBJ = nameof(CACIBJ);
		public const string CACIBV = nameof(CACIBV);
		public const string A20 = nameof(A20);
		public const string BNIG1 = nameof(BNIG1);
		public const string BIG1 = nameof(BIG1);
		public const string BNIG2 = nameof(BNIG2);
		public const string BIG2 = nameof(BIG2);
		public const string CIG = nameof(CIG);
		public const string BNIS1 = nameof(BNIS1);
		public const string BIS1 = nameof(BIS1);
		public const string BNIS2 = nameof(BNIS2);
		public const string BIS2 = nameof(BIS2);
		public const string CIS = nameof(CIS);
	}
}
