using System;

namespace Telvilor.SiteKeeper.RoomManagement.Exceptions
{
    /// <summary>
    /// A room command could not be sent, or the device answered it with an error reply.
    /// </summary>
    public class RoomCommandException : ApplicationException
    {
        /// <summary>
        /// The device's error number; 6 means the device is busy. 0 when there is none.
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// The device's reply as it arrived.
        /// </summary>
        public string ErrorCommandMessage { get; set; }

        public RoomCommandException(string errorMessage, int errorCode, string errorCommandMessage)
            : base(errorMessage)
        {
            ErrorCode = errorCode;
            ErrorCommandMessage = errorCommandMessage;
        }

        public RoomCommandException(string errorMessage, Exception innerEx)
            : base(errorMessage, innerEx)
        {
            ErrorCommandMessage = string.Empty;
        }
    }
}
