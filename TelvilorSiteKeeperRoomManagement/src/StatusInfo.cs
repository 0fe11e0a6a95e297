using System;

namespace Telvilor.SiteKeeper.RoomManagement
{
    /// <summary>
    /// A status with its description, as shown in the room grid and sent in alert mails.
    /// </summary>
    public class StatusInfo
    {
        public Status Status { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The device port (the K-Net device name) an alert came from.
        /// </summary>
        public string Port { get; set; }

        public StatusInfo()
        {
            Status = Status.UNKNOWN;
            Description = string.Empty;
            Port = string.Empty;
        }

        public void SetValue(Status status, string description)
        {
            Status = status;
            Description = description;
        }

        /// <summary>
        /// Reads "STATUS[,description]"; the status name may be in any case. Text that names no
        /// status is kept whole as the description of an UNKNOWN status.
        /// </summary>
        public void SetValue(string value)
        {
            string text = (value ?? string.Empty).Trim(Constants.DELIMITERS);
            int index = text.IndexOf(',');
            string name = (index < 0 ? text : text.Substring(0, index)).Trim(Constants.DELIMITERS);
            foreach (Status status in Enum.GetValues(typeof(Status)))
            {
                if (string.Equals(status.ToString(), name, StringComparison.OrdinalIgnoreCase))
                {
                    SetValue(status, index < 0 ? string.Empty : text.Substring(index + 1).Trim(Constants.DELIMITERS));
                    return;
                }
            }
            SetValue(Status.UNKNOWN, text);
        }

        public void SetValue(StatusInfo source)
        {
            SetValue(source.Status, source.Description);
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(Description))
                return Status.ToString();
            return string.Format("{0} ({1})", Status, Description);
        }
    }
}
