using System;

namespace Telvilor.SiteKeeper.Settings.Exceptions
{
    /// <summary>
    /// Represent an exception while sending an Email notification
    /// </summary>
    public class EmailNotificationException : SettingsException
    {
        /// <summary>
        /// Thrown for missing send options, invalid addresses, template read failures and send
        /// failures.
        /// </summary>
        public EmailNotificationException(string errorMessage)
            : base(errorMessage)
        {
        }

        public EmailNotificationException(string errorMessage, Exception innerEx)
            : base(errorMessage, innerEx)
        {

        }
    }

    /// <summary>
    /// Represents a generic exception in the settings managment
    /// </summary>
    [Serializable()]
    public class SettingsException : ApplicationException
    {
        public SettingsException(string errorMessage)
            : base(errorMessage)
        {
        }
        public SettingsException(string errorMessage, Exception innerEx)
            : base(errorMessage, innerEx)
        {

        }
    }
}
