/*
 * Exception types for the management layer, all deriving from ManagerExceptionBase over
 * ApplicationException. ConfigurationException carries only a message. LogException also records a
 * group, an IP and a numeric severity, and uses its details text as the message.
 */
using System;

namespace Telvilor.SiteKeeper.RoomManagement.Exceptions
{
    public class ConfigurationException : ManagerExceptionBase
    {
        public ConfigurationException(string errorMessage) : base(errorMessage) { }
    }

    public class ManagerExceptionBase : ApplicationException
    {
        public ManagerExceptionBase(string errorMessage) : base(errorMessage) { }
    }

    public class LogException : ManagerExceptionBase
    {
        public string Group { get; set; }
        public string Details { get; set; }
        public string IP { get; set; }
        public int Severity { get; set; }

        public LogException(string group, string details, string ip, int severity)
            : base(details)
        {
            Group = group;
            Details = details;
            IP = ip;
            Severity = severity;
        }
    }
}
