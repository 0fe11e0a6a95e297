namespace Telvilor.SiteKeeper.RoomManagement
{
    public static class Constants
    {
        /// <summary>
        /// Characters trimmed from the parts of a device reply.
        /// </summary>
        public static readonly char[] DELIMITERS = new char[] { ' ', '\t', '\r', '\n', '\0' };
    }
}
