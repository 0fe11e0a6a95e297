using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace Telvilor.SiteKeeper.Settings
{
    /// <summary>
    /// Root settings object, serialized as XML. The constructor sets the defaults: English, a
    /// 5-minute handshake interval, a receive timeout of 10, port 50000, and minimize to tray.
    /// </summary>
    public class SiteKeeperSettings
    {
        #region Constants

        private const int DEFAULT_HANDSHAKE_INTERVAL = 5; // minutes
        private const string DEFAULT_LENGUAGE = "English";
        private const int DEFAULT_PORT = 50000;
        private const int DEFAILT_RECEIVE_TIMEOUT = 10;
        #endregion

        #region Public Properties

        /// <summary>
        /// Lenguage of operation
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Handshake connection interval for each device.
        /// </summary>
        public int HandshakeInterval { get; set; }

        /// <summary>
        /// Receive timeout default for devices.
        /// </summary>
        public int ReceiveTimeOut { get; set; }
        /// <summary>
        /// The port number that supports acts for devices
        /// </summary>
        public int DevicePort { get; set; }

        /// <summary>
        /// The smtp settings for the email seeting from SiteKeeper.
        /// </summary>
        public SMTPSettings SMTPEmailSettings { get; set; }

        /// <summary>
        /// Determines how when pressing the minimize button should SiteKeeper behave. This settings is set by the user
        /// through the site keeper UI
        /// </summary>
        public bool MinimizeToSysTry { get; set; }

        /// <summary>
        /// List of notification (Email , Facebook, etc) for the project
        /// </summary>
        public BindingList<EmailNotification> Notifications { get; set; }
        #endregion        
        public SiteKeeperSettings()
        {
            Language = DEFAULT_LENGUAGE;
            HandshakeInterval = DEFAULT_HANDSHAKE_INTERVAL;
            ReceiveTimeOut = DEFAILT_RECEIVE_TIMEOUT;
            DevicePort = DEFAULT_PORT;
            SMTPEmailSettings = new SMTPSettings();
            Notifications = new BindingList<EmailNotification>();
            MinimizeToSysTry = true;

        }

        #region Overrides methods

        public override bool Equals(object obj)
        {
            var setting = obj as SiteKeeperSettings;
            if (setting == null)
                return false;
            // Calls the typed overload because the argument's static type is SiteKeeperSettings.
            return this.Equals(setting);
        }
        /// <summary>
        /// MinimizeToSysTry is not part of equality. A null argument throws NullReferenceException.
        /// </summary>
        public bool Equals(SiteKeeperSettings settings)
        {  
            if (( Language != settings.Language)||
                (HandshakeInterval != settings.HandshakeInterval) ||
                (DevicePort!=settings.DevicePort) ||
                (ReceiveTimeOut!=settings.ReceiveTimeOut))
                    return false;
            if (!SMTPEmailSettings.Equals(settings.SMTPEmailSettings))
                return false;

            // compare notificaitons
            if (Notifications.Count!=settings.Notifications.Count)
                return false;
            // Notifications are compared in order, so the same items in a different order count as
            // unequal.
            for (int i = 0; i < Notifications.Count; i++)
            {
                if (!Notifications[i].Equals(settings.Notifications[i]))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the reference-based hash, so two equal settings objects usually hash
        /// differently. Do not use these as dictionary keys.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
