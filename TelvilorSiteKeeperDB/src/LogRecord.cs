using System;

namespace Telvilor.SiteKeeper.DB
{
    public class LogRecord 
    {
        private const string HIGH_SEVERITY_STR = "High";
        private const string NORMAL_SEVERITY_STR = "Normal";
        private const string ANY_SEVERITY_STR = "Any";

        private const byte HIGH_SEVERITY = 2;
        private const byte NORMAL_SEVERITY = 1;


        public int LogID { get; set; }

        // one bit in ReadFlag stand for one read user, so 
        // 1st bit - 1 - open by 1st user, 2nd bit - 0 - not open by 2nd user
        public int ReadFlag { get; set;}
 
        // items for binding with gui
        public DateTime FullTime { get; set; }
        /// <summary>
        /// Date and Time are read-only views of FullTime and follow the current culture's short
        /// formats, so they change with FullTime and with locale.
        /// </summary>
        public string Date 
        {
            get { return FullTime.ToShortDateString(); }
        }
        public string Time 
        {
            get { return FullTime.ToShortTimeString(); }
        }
        /// <summary>
        /// Severity is derived from SeverityValue, so setting SeverityValue is the only way to
        /// change it; the text form is for display and sorting should use SeverityValue.
        /// </summary>
        public string Severity
        {
            get 
            {
                // Only 2 and 1 have names; any other value, including the default 0, shows as
                // "Any" instead of throwing.
                if (SeverityValue == HIGH_SEVERITY)
                    return HIGH_SEVERITY_STR;
                else if (SeverityValue == NORMAL_SEVERITY)
                    return NORMAL_SEVERITY_STR;
                else // fail-safety
                    return ANY_SEVERITY_STR;
            }
            
        }
        public string IP { get; set; }
        public string Details { get; set; }
        public string Name { get; set;}
        public string EventType { get; set;}

        // we need a variable that can change order properly for sorting
        public int SeverityValue { get; set; }

        // constructors
        public LogRecord(){}
        /// <summary>
        /// The severity argument goes straight into SeverityValue without a range check, and read
        /// is stored as the ReadFlag bit mask as given.
        /// </summary>
        public LogRecord(string ip, DateTime time, string details,
                         string eventType, string name, int severity, int read)
        {
            IP = ip;
            FullTime = time;
            Details = details;
            EventType = eventType;
            Name = name;
            SeverityValue = severity;
            ReadFlag = read;
        }
    }
}
