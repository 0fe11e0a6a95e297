namespace Telvilor.SiteKeeper.Management
{
    /// <summary>
    /// Severity numbers of the event log, as LogRecord shows them.
    /// </summary>
    public static class StatusType
    {
        /// <summary>
        /// Shown as High.
        /// </summary>
        public const int Error = 2;
    }
}
