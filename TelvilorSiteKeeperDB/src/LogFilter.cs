using System;
using System.Collections.Generic;

namespace Telvilor.SiteKeeper.DB
{
  public class LogFilter
  {
    #region Properties

    /// <summary>
    /// Gets or sets the event type.
    /// </summary>
    /// <value>
    /// The event type.
    /// </value>
    public List<string> EventType { get; set; }

    /// <summary>
    /// Gets or sets the start time.
    /// </summary>
    /// <value>
    /// The start time.
    /// </value>
    public DateTime StartTime { get; set; }

    /// <summary>
    /// Gets or sets the end time.
    /// </summary>
    /// <value>
    /// The end time.
    /// </value>
    public DateTime EndTime { get; set; }

    public string IP
    {
      // Each octet is followed by "%", so octets "10","","","" give "10%.%.%.%".
      get { return string.Format("{0}%.{1}%.{2}%.{3}%", ipOctets[0], ipOctets[1], ipOctets[2], ipOctets[3]); }
    }
    private List<string> ipOctets;

    /// <summary>
    /// Gets or sets the name of the event.
    /// </summary>
    /// <value>
    /// The name of the event.
    /// </value>
    public string EventGroup { get; set; }

    public int Severity { get; set; }
    public string Details { get; set; }

    #endregion

    public LogFilter()
    {
      EndTime = DateTime.Now.AddDays(1);
      StartTime = new DateTime(2009, 1, 12);
      // Always four entries, empty by default, since IP and SetIP index 0 to 3.
      ipOctets = new List<string>();
      ipOctets.Add(string.Empty);
      ipOctets.Add(string.Empty);
      ipOctets.Add(string.Empty);
      ipOctets.Add(string.Empty);
      EventType = new List<string>();
      EventGroup = string.Empty;
      Severity = 0;
      Details = string.Empty;
    }

    public void SetIP(List<string> ipOctets)
    {
      // Needs at least four items; any past the fourth are ignored.
      SetIP(ipOctets[0], ipOctets[1], ipOctets[2], ipOctets[3]);
    }

    public void SetIP(string firstOct, string secondOct, string thirdOct, string forthOct)
    {
      ipOctets[0] = firstOct;
      ipOctets[1] = secondOct;
      ipOctets[2] = thirdOct;
      ipOctets[3] = forthOct;
    }

    /// <summary>
    /// A null Dest is replaced by a new filter; otherwise its fields are overwritten.
    /// </summary>
    public void Copy(ref LogFilter Dest)
    {
      if (Dest == null)
      {
        Dest = new LogFilter();
      }

      // A new list here, and SetIP writing into Dest's own octets, keep the filters from sharing
      // lists.
      Dest.EventType = new List<string>(EventType);
      Dest.StartTime = StartTime;
      Dest.EndTime = EndTime;
      Dest.EventGroup = EventGroup;
      Dest.Severity = Severity;
      Dest.Details = Details;
      Dest.SetIP(ipOctets);
    }


  }
}
