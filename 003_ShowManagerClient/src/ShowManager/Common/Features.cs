namespace ShowManager.Common
{
    /// <summary>
    /// Build switches: the New Zealand build defines NEW_ZEALAND.
    /// </summary>
    public static class Features
    {
#if NEW_ZEALAND
        public const bool IsNewZealand = true;
#else
        public const bool IsNewZealand = false;
#endif
    }
}
