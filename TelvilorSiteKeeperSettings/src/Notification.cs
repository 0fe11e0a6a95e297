/*
 * Defines severity levels and the filter that decides whether an alert concerns a notification. A
 * Notification holds three string lists, for IPs, alert groups and alert types, and pairs each
 * list with an All flag; when a flag is true its list is ignored and anything matches.
 * ContainsAlert runs the three private checks in turn and matches only when all of them pass.
 * Severity is stored, copied and compared, but plays no part in matching. Equals compares the
 * flags, Severity and the three lists element by element, in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace Telvilor.SiteKeeper.Settings
{
    /// <summary>
    /// Represents the types of severity
    /// </summary>
    public enum SeverityType
    {
        /// <summary>
        /// The negative values sit below Any (0), and Normal and High follow implicitly as 1 and 2.
        /// </summary>
        Unknown = -3,
        None = -2,
        Information = -1,
        Any = 0,
        Normal,
        High,
    }

    public class Notification
    {
        #region Public Properties

        /// <summary>
        /// List of alert strings
        /// </summary>
        public List<string> AlertGroups { get; set; }

        /// <summary>
        /// List of IP addresses
        /// </summary>
        public List<string> IPs { get; set; }

        /// <summary>
        /// List of alert strings
        /// </summary>
        public List<string> AlertTypes { get; set; }

        public bool AllAlertGroups { get; set; }

        public bool AllIps { get; set; }

        public bool AllAlertTypes { get; set; }

        /// <summary>
        /// Indicates which kind of alert types is suitable for the notification
        /// </summary>
        public SeverityType Severity { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Default ctor
        /// </summary>
        public Notification()
        {
            // The lists start empty and every All flag starts true, so a default instance matches
            // every alert. Severity starts at Any.
            AlertGroups = new List<string>();
            IPs = new List<string>();
            AlertTypes = new List<string>();
            Severity = SeverityType.Any;
            AllAlertGroups = true;
            AllIps = true;
            AllAlertTypes = true;
        }

        /// <summary>
        /// Deep copy ctor
        /// </summary>
        /// <param name="source"></param>
        public Notification(Notification source)
            : this()
        {
            // this() has already built fresh lists, so AddRange copies the elements into them and
            // the source's list objects are not shared. The string elements themselves are shared
            // references.
            AllIps = source.AllIps;
            AllAlertGroups = source.AllAlertGroups;
            AllAlertTypes = source.AllAlertTypes;

            Severity = source.Severity;

            AlertGroups.AddRange(source.AlertGroups);
            IPs.AddRange(source.IPs);
            AlertTypes.AddRange(source.AlertTypes);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Check if the notification contains the given alert,ip , and alertGroup
        /// </summary>
        /// <param name="alertType"></param>
        /// <param name="alrtGroup"></param>
        /// <param name="IP"></param>
        /// <returns></returns>
        public bool ContainsAlert(string alertType, string alrtGroup, string IP)
        {
            // Check Ip
            if (!IsAlertIpInNotification(IP))
            {
                return false;
            }

            // Check AlertGroup
            if (!IsAlertGroupInNotification(alrtGroup))
            {
                return false;
            }

            // Check AlertTypes
            if (!IsAlertTypesInNotification(alertType))
            {
                return false;
            }

            return true;
        }
        #endregion

        #region privates Methods
        /// <summary>
        /// When the filter is restricted, an empty list matches nothing. Matching is ordinal and
        /// case-sensitive, and a null IP never equals a stored entry, so it fails whenever AllIps
        /// is false.
        /// </summary>
        private bool IsAlertIpInNotification(string IP)
        {
            if (!AllIps)
            {
                foreach (string ip in IPs)
                {
                    if (ip.Equals(IP))
                        return true;
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Uses the same logic as the IP check, applied to AlertTypes and AllAlertTypes.
        /// </summary>
        private bool IsAlertTypesInNotification(string alertType)
        {
            if (!AllAlertTypes)
            {
                foreach (string alert in AlertTypes)
                {
                    if (alert.Equals(alertType))
                        return true;
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Uses the same logic as the IP check, applied to AlertGroups and AllAlertGroups.
        /// </summary>
        private bool IsAlertGroupInNotification(string alertGrops)
        {
            if (!AllAlertGroups)
            {
                foreach (var groupstr in AlertGroups)
                {
                    if (groupstr.Equals(alertGrops))
                        return true;
                }
                return false;
            }
            return true;

        }
        #endregion

        #region Overrides
        public override bool Equals(object obj)
        {
            // The `as` cast accepts derived types, so an EmailNotification is compared only
            // through its Notification state.
            var notif = obj as Notification;
            if (notif == null)
                return false;

            return this.Equals(notif);
        }
        public bool Equals(Notification notification)
        {
            if (notification == null)
                return false;
            // The flags and Severity are checked first because they are cheap to compare.
            if ((AllAlertGroups!=notification.AllAlertGroups)||
                (AllIps!=notification.AllIps)||
                (AllAlertTypes!=notification.AllAlertTypes)||
                (Severity!=notification.Severity))
                return false;

            // Counts are compared before indexing, so the loops never read past the shorter list.
            // Order and case matter, so {"a","b"} and {"b","a"} are unequal.
            if (AlertGroups.Count!=notification.AlertGroups.Count)
                return false;
            for (int i = 0; i < AlertGroups.Count; i++)
            {
                if (!AlertGroups[i].Equals(notification.AlertGroups[i]))
                    return false;
            }

            if (AlertTypes.Count!=notification.AlertTypes.Count)
                return false;
            for (int i = 0; i < AlertTypes.Count; i++)
            {
                if (!AlertTypes[i].Equals(notification.AlertTypes[i]))
                    return false;
            }

            if (IPs.Count!=notification.IPs.Count)
                return false;
            for (int i = 0; i < IPs.Count; i++)
            {
                if (!IPs[i].Equals(notification.IPs[i]))
                    return false;
            }
            return true;


        }
        public override int GetHashCode()
        {
            // Falls back to the default hash based on the object's identity.
            return base.GetHashCode();
        }
        #endregion
    }
}
