/*
 * Exhibitor number type codes; each string equals its member name, so matching is by exact text.
 */
namespace ShowManager.Client.Constants
{
   public  class ExhibitorNumberTypes
    {
        public const string Agenor = nameof(Agenor);
        public const string DogsQld = nameof(DogsQld);
        public const string SMPage = nameof(SMPage);
        public const string AgenorPage = nameof(AgenorPage);
        public const string BlackHawk = nameof(BlackHawk);
    }
}
