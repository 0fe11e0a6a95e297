using System;
namespace Telvilor.SiteKeeper.Settings
{
    /// <summary>
    /// SMTP options passed to EmailNotification.Send. The password is held and serialized as plain
    /// text.
    /// </summary>
    public sealed class SMTPSettings
    {
        /// <summary>
        /// Gets or sets the SMTP server
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Gets or sets the from address
        /// </summary>
        public string FromAddress { get; set; }

        /// <summary>
        /// Gets or sets if authentication has to be done 
        /// before sending the email.
        /// </summary>
        public bool Authenticate { get; set; }

        /// <summary>
        /// Gets or sets the login
        /// </summary>
        public string Login { get; set; }

        /// <summary>
        /// Gets or sets the password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Determine if this connection has to use ssl
        /// </summary>
        public bool EnableSSL { get; set; }
        #region Constructors

        /// <summary>
        /// Create a default SMTPSettings object
        /// </summary>
        public SMTPSettings()
        {
            FromAddress = string.Empty;
            Server = string.Empty;
            Authenticate = false;
            Password = string.Empty;
            Login = string.Empty;
            EnableSSL = false;
        }

        /// <summary>
        /// Deep copy ctor
        /// </summary>
        /// <param name="source"></param>
        public SMTPSettings(SMTPSettings source)
        {
            Authenticate = source.Authenticate;
            EnableSSL = source.EnableSSL;
            FromAddress = source.FromAddress;
            Login = source.Login;
            Password = source.Password;
            Server = source.Server;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Value equality over all six fields, using ordinal string comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null && obj is SMTPSettings)
            {
                return this.Equals(obj as SMTPSettings);
            }
            return false;
        }
        /// <summary>
        /// Returns the reference-based hash, which does not follow the value equality defined
        /// above.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion

        #region Private Methods
        private bool Equals(SMTPSettings settings)
        {
            if ((Authenticate == settings.Authenticate) &&
                (EnableSSL == settings.EnableSSL) &&
                (FromAddress == settings.FromAddress) &&
                (Login == settings.Login) &&
                (Password == settings.Password) &&
                (Server == settings.Server))
                return true;
            return false;
        }
        #endregion
    }
}
