namespace Telvilor.SiteKeeper.RoomManagement
{
    /// <summary>
    /// Room Status based on Instrument cumulative status.
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// An error occurred.
        /// </summary>
        ERROR,

        /// <summary>
        /// No curr / error / warn status.
        /// </summary>
        OK,

        /// <summary>
        /// Something happened, but not a technical error (e.g. connection problems, device didn't respond etc...).
        /// </summary>
        NOTICE,

        /// <summary>
        /// Something happened and may lead to inappropriate device act.
        /// </summary>
        WARNING,

        /// <summary>
        /// Unknown status. (room recently added and no status was updated).
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// waitng for first change status of the room to occurre. Relevent only for rooms.
        /// </summary>
        Waiting,

        /// <summary>
        /// The display is powered off.
        /// </summary>
        Idle,

        /// <summary>
        /// The display is powered on.
        /// </summary>
        On,

        /// <summary>
        /// The device reported an alert.
        /// </summary>
        Alert,

        /// <summary>
        /// The room has no configuration to report on.
        /// </summary>
        NotConfigured
    }
}
