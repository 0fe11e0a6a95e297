/*
 * Builds the fixed choices for alerts. There are two named groups, plus every name of the Status
 * enum except Unknown and Waiting. The path passed in is only stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvilor.SiteKeeper.RoomManagement;

namespace Telvilor.SiteKeeper.Management
{
    public class AlertGroupManager
    {
        public const string ALERT_GROUP_COMMUNICATION = "COMMUNICATION";
        public const string ALERT_GROUP_LOGIN = "LOGIN";
        private string alertGroupConfigPath;

        public List<string> Groups { get; set; }
        public List<string> AlertTypes { get; set; }

        public AlertGroupManager(string alertGroupPath)
        {
            Groups = new List<string>();
            AlertTypes = new List<string>();
            Groups.Add(ALERT_GROUP_COMMUNICATION);
            Groups.Add(ALERT_GROUP_LOGIN);
            // ToUpper makes the exclusion ignore case, so Unknown, UNKNOWN and unknown are all
            // dropped.
            AlertTypes.AddRange(Enum.GetNames(typeof(Status)).Where(x => x.ToUpper() != "UNKNOWN" && x.ToUpper() != "WAITING"));
            alertGroupConfigPath = alertGroupPath;
        }
    }
}
