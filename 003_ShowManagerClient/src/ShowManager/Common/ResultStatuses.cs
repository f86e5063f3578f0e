namespace ShowManager.Common
{
    /// <summary>
    /// Entry result status IDs that exclude an entry from placing or let it back in.
    /// </summary>
    public enum ExcludeReason
    {
        None = 0,
        Excluded = 1
    }

    /// <summary>
    /// Class result status IDs that withdraw an award.
    /// </summary>
    public enum ClassResultStatus
    {
        Withdrawn = 2,
        Proxy = 3
    }
}
