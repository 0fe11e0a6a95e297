/*
 * A single shared instance holds the loaded configuration of sites and rooms and turns UI requests
 * into room commands: poll, shut down, turn on and a timed handshake. Room failures come back as
 * LogException, either thrown or raised through DeviceRequestErrorEvent. Room alerts, errors and
 * poll completion are forwarded to Manager's own events, and alerts also start e-mail
 * notifications. Notifications are edited in a working list and reach the configuration only
 * through SetEmailConfiguration. GridRooms is the shown subset of rooms, built by InitRooms or
 * RefreshRooms(ips) and narrowed by RefreshRooms(); RefreshRequired tells the view to redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Configuration;
using Telvilor.SiteKeeper.Settings.Exceptions;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.RoomManagement.Exceptions;
using Telvilor.SiteKeeper.Settings;

namespace Telvilor.SiteKeeper.Management 
{
	public sealed class Manager 
	{
		public delegate void DeviceRequestErrorHandler(LogException exc);
		public delegate void DeviceRequestCompleteHandler();
		public delegate void DeviceAlertResponseHandler(string ip, string alertGroup, StatusInfo alertType, int severity);

		private const string MESS_POLL_ERROR = "Poll exception.";
		private const string MESS_HANDSHAKE_ERROR = "Handshake poll Exception";
		private const string MESS_SHUTDOWN_ERROR = "ShutDown exception.";
		private const string MESS_TURNON_ERROR = "Turn On exception.";
		private const string MESS_NOT_EXIST_ROOM = "Does not exist Room with such IP.";
		/// <summary>
		/// With no octet filter this pattern accepts any text holding at least three dots, so every
		/// room IP passes.
		/// </summary>
		private const string REGEX_DEFAULT_IP = "^.*[.].*[.].*[.].*";
		private const string REGEX_IP_FORMAT = @"^{0}.*[.]{1}.*[.]{2}.*[.]{3}.*";
		/// <summary>
		/// Multiplies the configured handshake interval into timer milliseconds, so the interval
		/// counts minutes: 5 gives a period of 300000 ms.
		/// </summary>
		private const int HANDSHAKE_CONVERT_FACTOR = 60000;
		/// <summary>
		/// A due time of zero makes the timer run a handshake as soon as it is created or changed.
		/// </summary>
		private const int FIRST_HANDSHAKE_DELAY = 0;
		/// <summary>
		/// Floor applied to the receive timeout each time ConfigurationReceiveTimeout is read.
		/// </summary>
		private const int MIN_RECEIVE_TIMEOUT = 15;

		/// <summary>
		/// A public event with custom accessors cannot be raised directly, so it forwards to a
		/// private event that this class raises after a null check.
		/// </summary>
		public event DeviceRequestErrorHandler DeviceRequestErrorEvent
		{
			add
			{
				this._DeviceRequestErrorEvent += value;
			}
			remove
			{
				this._DeviceRequestErrorEvent -= value;
			}
		}
		private event DeviceRequestErrorHandler _DeviceRequestErrorEvent;

		public event DeviceRequestCompleteHandler DeviceRequestCompleteEvent
		{
			add
			{
				this._DeviceRequestCompleteEvent += value;
			}
			remove
			{
				this._DeviceRequestCompleteEvent -= value;
			}
		}
		private event DeviceRequestCompleteHandler _DeviceRequestCompleteEvent;

		public event DeviceAlertResponseHandler DeviceAlertResponseEvent
		{
			add
			{
				this._DeviceAlertResponseEvent += value;
			}
			remove
			{
				this._DeviceAlertResponseEvent -= value;
			}
		}
		private event DeviceAlertResponseHandler _DeviceAlertResponseEvent;

		/// <summary>
		/// Created by RefreshHandshakeTimer, then disposed and set back to null by
		/// StopAllRoomsProcesses, which lets the next refresh create a new one.
		/// </summary>
		private System.Threading.Timer handshakeTimer;

		/// <summary>
		/// Working list edited by the UI, separate from Configuration.Settings.Notifications;
		/// SendMails reads only the configuration's list.
		/// </summary>
		private BindingList<EmailNotification> emailNotifications;

		/// <summary>
		/// Created during static initialisation; it starts from a new Configuration until
		/// LoadConfiguration reads a stream.
		/// </summary>
		private static readonly Manager instance = new Manager();

		/// <summary>
		/// TraceSwitch reads its level from the application configuration under the given name; the
		/// TraceError and TraceInfo flags are passed on to Tracing.WriteTrace.
		/// </summary>
		private static TraceSwitch pollSwitch = new TraceSwitch("PollSwitch", "Polling");
		private static TraceSwitch mainSwitch = new TraceSwitch("MainThreadSwitch", "Main thread.");
		private static TraceSwitch sendEmailSwitch = new TraceSwitch("SendEmailSwitch", "Trace Send Email.");

		public event EventHandler RefreshRequired;

		/// <summary>
		/// Rooms currently shown, a subset of the configuration's rooms; the lookups
		/// GetTurnOnEnabled and GetShutDownEnabled skip null entries.
		/// </summary>
		public List<Room> GridRooms { get; set; }
		/// <summary>
		/// Manager never assigns this, so it must be set before the parameterless RefreshRooms is
		/// called.
		/// </summary>
		public RoomFilter RoomFilter { get; set;	}
		public static Manager Instance
		{
			get
			{
				return instance;
			}
		}

		private Configuration Configuration { get; set; }

		public string ConfigurationLanguage
		{
			get
			{
				return this.Configuration.Settings.Language;
			}
			set
			{
				this.Configuration.Settings.Language = value;
			}
		}

		public int ConfigurationHandshakeInterval
		{
			get
			{
				return this.Configuration.Settings.HandshakeInterval;
			}
			set
			{
				this.Configuration.Settings.HandshakeInterval = value;
                // Restarts the timer so the new period takes effect at once with an immediate
                // handshake; a value of zero or less leaves an existing timer at its old period.
                this.RefreshHandshakeTimer();
			}
		}

		public int ConfigurationReceiveTimeout
		{
			get
			{
                // A stored value below 15 is raised to 15 and written back, so every poll and
                // handshake waits at least that long.
                CheckConfigurationReceiveTimeoutValidity();
				return this.Configuration.Settings.ReceiveTimeOut;
			}
			set
			{
				this.Configuration.Settings.ReceiveTimeOut = value;
			}
		}

		public int ConfigurationDevicePort
		{
			get
			{
				return this.Configuration.Settings.DevicePort;
			}
			set
			{
				this.Configuration.Settings.DevicePort = value;
			}
		}

		public SMTPSettings ConfigurationSMTPSettings
		{
			get
			{
				return this.Configuration.Settings.SMTPEmailSettings;
			}
			set
			{
				this.Configuration.Settings.SMTPEmailSettings = value;
			}
		}

		public bool ConfigurationMinimizeToSysTry
		{
			get
			{
				return this.Configuration.Settings.MinimizeToSysTry;
			}
			set
			{
				this.Configuration.Settings.MinimizeToSysTry = value;
			}
		}

		private Manager()
        {
            InitConfiguration();
		}

	    /// <summary>
	    /// Replaces the configuration, notification list and grid with new objects;
	    /// ClearConfiguration calls this last to reset all state.
	    /// </summary>
	    private void InitConfiguration()
	    {
            Configuration = new Configuration();
            emailNotifications = new BindingList<EmailNotification>();
            GridRooms = new List<Room>();
	    }

	    /// <summary>
	    /// The alert event is raised even when SendMails throws; the error is traced and the
	    /// severity then stays Information.
	    /// </summary>
	    void room_AlertArrived(string ip, string alertGroup, StatusInfo alert)
		{
			SeverityType severity = SeverityType.Information;
            try
            {
                severity = this.SendMails(alert, ip, alertGroup);
            }
            catch (Exception ex)
            {
                Tracing.WriteTrace(mainSwitch.TraceError, DateTime.Now, "SendMails", ex);
            }
            // Severity reaches subscribers as an int; it is None when the configuration has no
            // notifications list.
            if (_DeviceAlertResponseEvent != null) _DeviceAlertResponseEvent(ip, alertGroup, alert, (int)severity);
		}

		void room_RoomError(string ip, string details, string group)
		{
			// Room errors become LogException with Error status for DeviceRequestErrorEvent
			// subscribers.
			if (_DeviceRequestErrorEvent != null) _DeviceRequestErrorEvent(new LogException(group, details, ip, StatusType.Error));
		}

		void room_PollRoomComplete()
		{
			if (_DeviceRequestCompleteEvent != null) _DeviceRequestCompleteEvent();
		}

		public BindingList<EmailNotification> GetEmailNotification()
		{
			return this.emailNotifications;
		}

		/// <summary>
		/// Returns the largest Severity, by enum order and starting from Information, among
		/// configured notifications whose filters accept this alert, and sends each of them on a
		/// new thread so the caller does not wait for SMTP.
		/// </summary>
		public SeverityType SendMails(StatusInfo alert, string roomIP, string alertGroup)
		{
			if (this.Configuration.Settings.Notifications == null)
			{
				return SeverityType.None;
			}
			SeverityType result = SeverityType.Information;

			// Name comes from the grid, so a room hidden or filtered out of GridRooms is mailed
			// with an empty name.
			Room room = (this.GridRooms != null && this.GridRooms.Count > 0) ? this.GridRooms.FirstOrDefault(x => x != null && x.IP == roomIP) : null;
			string roomName = (room != null) ? room.Name : string.Empty;

			foreach (EmailNotification notification in this.Configuration.Settings.Notifications)
			{
				// A notification matches on the alert status text, the alert group and the room IP
				// together.
				if (notification.ContainsAlert(alert.Status.ToString(), alertGroup, roomIP))
				{
					if (notification.Severity > result)
						result = notification.Severity;

                    // SMTP settings are read when the thread runs, not when the alert arrived.
                    Thread thread = new Thread((m) =>
                    {
                        try
                        {
                            notification.Send(
                                alert.ToString(),
                                roomName,
                                roomIP,
                                alertGroup,
                                this.ConfigurationSMTPSettings.Server,
                                this.ConfigurationSMTPSettings.FromAddress,
                                this.ConfigurationSMTPSettings.Authenticate,
                                this.ConfigurationSMTPSettings.Login,
                                this.ConfigurationSMTPSettings.Password,
                                this.ConfigurationSMTPSettings.EnableSSL);
                        }
                        catch (EmailNotificationException ex)
                        {
                            Tracing.WriteTrace(Manager.sendEmailSwitch.TraceError, DateTime.Now, "SendMails", ex);
                        }
	                });
                    thread.Start();
				}
			}
			
			return result;
		}

        /// <summary>
        /// Drops unsaved edits by rebuilding the working list with new EmailNotification objects
        /// made from the configuration's entries.
        /// </summary>
        public void ResetNotification()
        {
            this.emailNotifications.Clear();
            foreach (EmailNotification notification in this.Configuration.Settings.Notifications)
            {
                this.emailNotifications.Add(new EmailNotification(notification));
            }
        }

		public void AddEmailNotification(string email)
		{
			this.emailNotifications.Add(new EmailNotification(email));
		}

		/// <summary>
		/// An index at or past Count is ignored; a negative index reaches RemoveAt, which throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void RemoveEmailNotiication(int index)
		{
			if (index < this.emailNotifications.Count)
				this.emailNotifications.RemoveAt(index);

		}
	
		/// <summary>
		/// Commits the working list: the configuration list is cleared and refilled with new
		/// objects built from each working entry.
		/// </summary>
		public void SetEmailConfiguration()
		{
			this.Configuration.Settings.Notifications.Clear();
			foreach (EmailNotification notification in this.emailNotifications)
			{
				this.Configuration.Settings.Notifications.Add(new EmailNotification(notification));
			}
		}

		/// <summary>
		/// rowIndex must be a valid index into the working list; when allSelected is true the
		/// stored IP list is kept and only AllIps is set.
		/// </summary>
		public void SetNotificationIPs(bool allSelected, List<string> list, int rowIndex)
		{
			if (allSelected == false)
			{
                this.emailNotifications[rowIndex].IPs = list;
				this.emailNotifications[rowIndex].AllIps = false;
			}
			else
				this.emailNotifications[rowIndex].AllIps = true;
		}

		/// <summary>
		/// Same pattern as SetNotificationIPs: with allSelected the stored list is kept and only
		/// AllAlertTypes changes.
		/// </summary>
		public void SetNotificationAlertTypes(bool allSelected, List<string> list, int rowIndex)
		{
			if (allSelected == false)
			{
				this.emailNotifications[rowIndex].AlertTypes = list;
				this.emailNotifications[rowIndex].AllAlertTypes = false;
			}
			else
				this.emailNotifications[rowIndex].AllAlertTypes = true;
		}

		/// <summary>
		/// Same pattern: with allSelected the stored list is kept and only AllAlertGroups changes.
		/// </summary>
		public void SetNotificationAlertGroups(bool allSelected, List<string> list, int rowIndex)
		{
			if (allSelected == false)
			{
				this.emailNotifications[rowIndex].AlertGroups = list;
				this.emailNotifications[rowIndex].AllAlertGroups = false;
			}
			else
				this.emailNotifications[rowIndex].AllAlertGroups = true;
		}

		public void SetNotificationEmail(string email, int rowIndex)
		{
			this.emailNotifications[rowIndex].EMail = email;
		}

		public void SetNotificationSeverity(SeverityType severityType, int rowIndex)
		{
			this.emailNotifications[rowIndex].Severity = severityType;
		}

		/// <summary>
		/// Clears the working list and then commits it, so the configuration is left with no
		/// notifications as well.
		/// </summary>
		public void RemoveNotifications()
		{
			this.emailNotifications.Clear();
			SetEmailConfiguration();
		}

		/// <summary>
		/// Returns false without change when a site of that name already exists.
		/// </summary>
		public bool AddSite(string site)
		{
			if (this.Configuration.GetSiteByName(site) != null)
				return false;
			this.Configuration.Sites.Add(new Site(site));
			return true;
		}

		public void RenameConfiguration(string site )
		{
			this.Configuration.RootSiteName = site;
		}

		/// <summary>
		/// Renaming the root skips the duplicate check; for other sites the result is false when
		/// oldName is missing or newName is already used, e.g. renaming "A" to an existing "B".
		/// </summary>
		public bool RenameSite(string oldName, string newName)
		{
			if (this.Configuration.RootSiteName == oldName)
			{
				this.Configuration.RootSiteName = newName;
				return true;
			}
			else if (this.Configuration.GetSiteByName(oldName) == null)
				return false;
			else if (this.Configuration.GetSiteByName(newName) != null)
					return false;

			this.Configuration.GetSiteByName(oldName).SiteName = newName;
			return true;
		}

		/// <summary>
		/// The site must exist, since the GetSiteByName result is used directly; the new room joins
		/// GridRooms whatever the current filter.
		/// </summary>
		public Room AddRoom(string site, string ip, string description, string name, string password)
		{
			Room room = new Room(ip, name, description, password, true);
			// Subscribing here is what routes the room's alerts, errors and poll completion into
			// Manager's events.
			room.AlertArrived += new Room.AlertArrivedDelegate(room_AlertArrived);
			room.RoomError += new Room.RoomErrorDelegate(room_RoomError);
			room.PollRoomComplete += new Room.PollRoomCompleteDelegate(room_PollRoomComplete);
			this.Configuration.GetSiteByName(site).Rooms.Add(room);
			this.GridRooms.Add(room);
		    if (RefreshRequired != null)
		    {
		        RefreshRequired(this, new EventArgs());
		    }
		    return room;
		}

		/// <summary>
		/// Walks the rooms from last to first, so removing an entry does not shift the ones still
		/// to visit; each room is stopped before it leaves the site and the grid.
		/// </summary>
		public void RemoveSite(string sitename)
		{
			Site site = this.Configuration.GetSiteByName(sitename);
			if (site == null)
				return;

			int roomCount = site.Rooms.Count;
			for (int i = 0; i < roomCount; i++)
			{
				Room room = site.Rooms[roomCount - i - 1];
                Tracing.WriteTrace(mainSwitch.TraceInfo, DateTime.Now, "RemoveRoom", "before stop listen",
                    Thread.CurrentThread.ManagedThreadId.ToString(), room.IP);
                room.StopAllProcess();
                room.StopListen();
				site.Rooms.Remove(room);
				this.RemoveRoomByIP(room.IP);
			}
			this.Configuration.Sites.Remove(this.Configuration.GetSiteByName(sitename));
            if (RefreshRequired != null)
            {
                RefreshRequired(this, new EventArgs());
            }
		}

		/// <summary>
		/// Only the first room with an exact IP match is removed; returning at once means the loop
		/// never continues over the collection it has just changed.
		/// </summary>
		public void RemoveRoom(string ip)
		{
			foreach (Site site in this.Configuration.Sites)
			{
				foreach (Room room in site.Rooms)
				{
					if (room.IP.Equals(ip))
					{
                        Tracing.WriteTrace(mainSwitch.TraceInfo, DateTime.Now, "RemoveRoom", "before stop listen",
                            Thread.CurrentThread.ManagedThreadId.ToString(), ip);

                        room.StopAllProcess();
                        room.StopListen();
						site.Rooms.Remove(room);
						this.RemoveRoomByIP(ip);
                        if (RefreshRequired != null)
                        {
                            RefreshRequired(this, new EventArgs());
                        }
                        return;
					}
				}
			}
		}

		/// <summary>
		/// Looks only in GridRooms, so a room present in the configuration but not shown gives
		/// false.
		/// </summary>
		public bool GetTurnOnEnabled(string ip)
		{
			if (this.GridRooms != null)
			{
				foreach (Room room in this.GridRooms)
				{
					if (room == null)
						continue;
					if (room.IP.Equals(ip))
						return room.EnableTurnOn;
				}
			}
			return false;
		}

		/// <summary>
		/// Same grid-only lookup as GetTurnOnEnabled, returning false when no shown room has this
		/// IP.
		/// </summary>
		public bool GetShutDownEnabled(string ip)
		{
			if (this.GridRooms != null)
			{
				foreach (Room room in this.GridRooms)
				{
					if (room == null)
						continue;
					if (room.IP.Equals(ip))
						return room.EnableShutdown;
				}
			}
			return false;
		}

		/// <summary>
		/// Every room is stopped before the lists are cleared, and RefreshRequired is raised once
		/// at the end.
		/// </summary>
		public void RemoveAllRooms()
		{
			foreach (Site site in this.Configuration.Sites)
			{
				foreach (Room room in site.Rooms)
				{
					room.StopAllProcess();
					room.StopListen();
				}
				site.Rooms.Clear();
			}
			this.Configuration.Sites.Clear();
			this.GridRooms.Clear();
            if (RefreshRequired != null)
            {
                RefreshRequired(this, new EventArgs());
            }
		}

		/// <summary>
		/// Searches the whole configuration, not the grid; only RoomCommandException is turned into
		/// LogException, other exceptions pass through unchanged.
		/// </summary>
		public void PollRoom(string ip, bool loadPoll)
		{
			Room room = this.Configuration.GetRoomByIP(ip);
			if (room == null)
			{
                Tracing.WriteTrace(pollSwitch.TraceError, DateTime.Now, "Poll", Manager.MESS_NOT_EXIST_ROOM,
                    Thread.CurrentThread.ManagedThreadId.ToString(), ip);
                throw new LogException(Manager.MESS_POLL_ERROR, Manager.MESS_NOT_EXIST_ROOM,
                    ip, StatusType.Error);
			}
			try
			{
                Tracing.WriteTrace(pollSwitch.TraceInfo, DateTime.Now, "Poll", "Call Room Pool.",
                    Thread.CurrentThread.ManagedThreadId.ToString(), ip);
				room.Poll(this.ConfigurationReceiveTimeout, this.ConfigurationDevicePort, loadPoll);
			}
			catch (RoomCommandException ex)
			{
                Tracing.WriteTrace(pollSwitch.TraceError, DateTime.Now, "Poll", ex, Thread.CurrentThread.ManagedThreadId.ToString());
                throw new LogException(Manager.MESS_POLL_ERROR, ex.Message, ip, StatusType.Error);
			}
		}

		/// <summary>
		/// The first failing room ends the call with a LogException, so later rooms are not polled
		/// this time.
		/// </summary>
		public void PollAllRooms(bool loadPoll)
		{
			foreach (Site site in this.Configuration.Sites)
			{
				foreach (Room room in site.Rooms)
				{
					try
					{
						room.Poll(this.ConfigurationReceiveTimeout, this.ConfigurationDevicePort, loadPoll);
					}
					catch (RoomCommandException ex)
					{
                        Tracing.WriteTrace(pollSwitch.TraceError, DateTime.Now, "Poll", ex, Thread.CurrentThread.ManagedThreadId.ToString());
                        throw new LogException(Manager.MESS_POLL_ERROR, ex.Message, room.IP, StatusType.Error);
					}
				}
			}
		}

		/// <summary>
		/// Unknown IP and RoomCommandException both become LogException carrying the shutdown
		/// message and the IP.
		/// </summary>
		public void ShutdownRoom(string ip)
		{
            Tracing.WriteTrace(mainSwitch.TraceInfo, DateTime.Now, "ShutdownRoomWorkerHandle", "Get Room by IP."
                                                        , Thread.CurrentThread.ManagedThreadId.ToString(), ip);
			Room room = this.Configuration.GetRoomByIP(ip);
			if (room == null)
				throw new LogException(Manager.MESS_SHUTDOWN_ERROR, Manager.MESS_NOT_EXIST_ROOM,
                    ip, StatusType.Error);
			try
			{
				room.ShutDown();
			}
			catch (RoomCommandException ex)
			{
				throw new LogException(Manager.MESS_SHUTDOWN_ERROR, ex.Message, ip, StatusType.Error);
			}
		}

		/// <summary>
		/// Same error mapping as ShutdownRoom, with the turn-on message.
		/// </summary>
		public void TurnOnRoom(string ip)
		{
            Tracing.WriteTrace(mainSwitch.TraceInfo, DateTime.Now, "TurnOnRoomWorkerHandle", "Get Room by K-Gate IP.",
                Thread.CurrentThread.ManagedThreadId.ToString(), ip);
			Room room = this.Configuration.GetRoomByIP(ip);
			if (room == null)
                throw new LogException(Manager.MESS_TURNON_ERROR, Manager.MESS_NOT_EXIST_ROOM, ip, StatusType.Error);
			try
			{
				room.TurnOn();
			}
			catch (RoomCommandException ex)
			{
                throw new LogException(Manager.MESS_TURNON_ERROR, ex.Message, ip, StatusType.Error);
			}
		}

		/// <summary>
		/// Rebuilds the grid from rooms whose isHidden is false; an exception while walking is
		/// swallowed, leaving the rooms added so far.
		/// </summary>
		public void InitRooms()
		{
            this.GridRooms = new List<Room>();
			try
			{
				foreach (Site site in this.Configuration.Sites)
				{
					foreach (Room room in site.Rooms)
					{
						if (!room.isHidden)
						{
							this.GridRooms.Add(room);
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Only narrows the grid and never adds rooms back; a room stays when its IP matches the
		/// octet pattern, its name contains the filter name ignoring case, and its status is listed
		/// or NotConfigured.
		/// </summary>
		public void RefreshRooms()
		{
			// Any octet count other than four falls back to the pattern that accepts every dotted
			// IP.
			var regStr = this.RoomFilter.IPOctets.Count == 4 ? string.Format(REGEX_IP_FORMAT, this.RoomFilter.IPOctets[0], this.RoomFilter.IPOctets[1], this.RoomFilter.IPOctets[2], this.RoomFilter.IPOctets[3]) : REGEX_DEFAULT_IP;
			var expr = new Regex(regStr);

            // Iterates a copy because RemoveRoomByIP changes GridRooms during the walk.
            var GridRoomsCopy = new List<Room>();
            GridRoomsCopy.AddRange(this.GridRooms);
            foreach (Room room in GridRoomsCopy)
			{
				if (room == null)
					continue;
				// Example: filter name "lab" keeps a room named "Lab 2" when its IP and status
				// also pass.
				if (expr.IsMatch(room.IP) 
					&& 
					(string.IsNullOrEmpty(this.RoomFilter.Name) || (room.Name.ToLower().Contains(this.RoomFilter.Name.ToLower())))
					&& 
					(this.RoomFilter.Statuses.Contains(room.RoomStatus.Status) || room.RoomStatus.Status == Status.NotConfigured))
					continue;
				this.RemoveRoomByIP(room.IP);
			}
		}

        /// <summary>
        /// A null or empty list clears the grid and leaves every room's isHidden flag unchanged.
        /// Otherwise a room is visible when its IP equals one of the given IPs, and its hidden flag
        /// is rewritten to match.
        /// </summary>
        public void RefreshRooms(List<string> ips)
        {
            this.GridRooms.Clear();

            if (ips != null && ips.Count > 0)
            {
                foreach (Site site in this.Configuration.Sites)
                {
                    foreach (Room room in site.Rooms)
                    {
                        room.isHidden = !ips.Any(x => room.IP.Equals(x));
                        if (!room.isHidden)
                        {
                            this.GridRooms.Add(room);
                        }
                    }
                }
            }
            // Raised in both cases, including when an empty list left the grid empty.
            if (RefreshRequired != null)
            {
                RefreshRequired(this, new EventArgs());
            }
        }

		/// <summary>
		/// Exact match, as Equals is used elsewhere.
		/// </summary>
		public Room GetRoomByIP(string ip)
		{
			foreach (Site site in this.Configuration.Sites)
			{
				foreach (Room room in site.Rooms)
				{
					if (room.IP.Equals(ip))
						return room;
				}
			}
			return null;
		}

		/// <summary>
		/// Flat list of every room, hidden or not, in site order.
		/// </summary>
		public List<Room> GetAllRooms()
		{
			List<Room> list = new List<Room>();
			foreach (Site site in this.Configuration.Sites)
			{
				foreach (Room room in site.Rooms)
				{
					list.Add(room);
				}
			}
			return list;
		}

		public List<string> GetConfigurationRoomIps()
		{
			List<string> list = new List<string>();
			foreach (Site site in this.Configuration.Sites)
			{
				foreach (Room room in site.Rooms)
				{
					list.Add(room.IP);
				}
			}
			return list;
		}

		/// <summary>
		/// Uses the same walk and Enabled test as GetCheckedConfigurationRoomNames, so the two
		/// lists line up by index while the configuration stays unchanged.
		/// </summary>
		public List<string> GetCheckedConfigurationRoomIps()
		{
			List<string> list = new List<string>();
			foreach (Site site in this.Configuration.Sites)
			{
				foreach (Room room in site.Rooms)
				{
					if(room.Enabled)
						list.Add(room.IP);
				}
			}
			return list;
		}

		public List<string> GetCheckedConfigurationRoomNames()
		{
			List<string> list = new List<string>();
			foreach (Site site in this.Configuration.Sites)
			{
				foreach (Room room in site.Rooms)
				{
					if (room.Enabled)
						list.Add(room.Name);
				}
			}
			return list;
		}

		/// <summary>
		/// Sets the password of the first room with this exact IP; an unknown IP changes nothing.
		/// </summary>
		public void SetPasswords(string ip, string password)
		{
			foreach (Site site in this.Configuration.Sites)
			{
				foreach (Room room in site.Rooms)
				{
					if (room.IP.Equals(ip))
					{
						room.LoginPassword = password;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Disposing the timer stops further handshakes; RefreshHandshakeTimer later creates a new
		/// one.
		/// </summary>
		public void StopAllRoomsProcesses()
		{
			foreach (Site site in this.Configuration.Sites)
			{
				foreach (Room room in site.Rooms)
				{
					room.StopAllProcess();
				}
			}
			if (this.handshakeTimer != null)
			{
				this.handshakeTimer.Dispose();
				this.handshakeTimer = null;
			}
		}

		/// <summary>
		/// Timer callback running on a thread-pool thread. It walks copies of the site and room
		/// lists, which the window may change meanwhile. The first failing room ends this round
		/// and is reported through DeviceRequestErrorEvent.
		/// </summary>
		private void InvokeHandshake(object state)
		{
			foreach (Site site in this.Configuration.Sites.ToList())
			{
				foreach (Room room in site.Rooms.ToList())
				{
					try
					{
						// The receive timeout is read per room through the property, so it is
						// never below 15.
						room.HandShake(this.ConfigurationReceiveTimeout, this.ConfigurationDevicePort);
					}
					catch (RoomCommandException ex)
					{
                        Tracing.WriteTrace(pollSwitch.TraceError, DateTime.Now, "HandShake", ex, Thread.CurrentThread.ManagedThreadId.ToString());
                        if (_DeviceRequestErrorEvent != null) _DeviceRequestErrorEvent(new LogException(Manager.MESS_HANDSHAKE_ERROR, ex.Message, room.IP, StatusType.Error));
                        return;
					}
				}
			}
		}

		/// <summary>
		/// Example: an interval of 2 gives a due time of 0 and a period of 120000 ms; zero or less
		/// returns without stopping a running timer.
		/// </summary>
		public void RefreshHandshakeTimer()
		{
			if (this.ConfigurationHandshakeInterval <= 0)
			{
				return;
			}
			if (this.handshakeTimer == null)
			{
				this.handshakeTimer = new System.Threading.Timer(new TimerCallback(this.InvokeHandshake), null, FIRST_HANDSHAKE_DELAY, this.ConfigurationHandshakeInterval * HANDSHAKE_CONVERT_FACTOR);
				return;
			}
			this.handshakeTimer.Change(FIRST_HANDSHAKE_DELAY, this.ConfigurationHandshakeInterval * HANDSHAKE_CONVERT_FACTOR);
		}

	    /// <summary>
	    /// Removes only the first grid room with this IP; the break ends the loop before the
	    /// changed list is enumerated again.
	    /// </summary>
	    private void RemoveRoomByIP(string ip)
		{
			foreach (Room room in this.GridRooms)
			{
				if (room.IP.Equals(ip))
				{
					this.GridRooms.Remove(room);
					break;
				}
			}
		}

		/// <summary>
		/// Exact, case-sensitive comparison; a null grid gives false.
		/// </summary>
		private bool GridRoomsContains(string ip)
		{
			if (this.GridRooms == null)
			{
				return false;
			}
			foreach (Room room in this.GridRooms)
			{
				if (room.IP.Equals(ip))
				{
					return true;
				}
			}
			return false;
		}

		public void SaveConfiguration(Stream fileStream)
		{
			this.Configuration.Save(fileStream);
		}

		/// <summary>
		/// After loading, the working notifications are rebuilt from the file and handlers are
		/// attached to every room; GridRooms is not rebuilt here, which InitRooms does.
		/// </summary>
		public void LoadConfiguration(Stream fileStream)
		{
			Configuration.Load(fileStream);
            this.emailNotifications.Clear();
            foreach (EmailNotification notification in this.Configuration.Settings.Notifications)
            {
                this.emailNotifications.Add(new EmailNotification(notification));
            }

			foreach (Site site in this.Configuration.Sites)
			{
				foreach (Room room in site.Rooms)
				{
					room.AlertArrived += new Room.AlertArrivedDelegate(room_AlertArrived);
					room.RoomError += new Room.RoomErrorDelegate(room_RoomError);
					room.PollRoomComplete += new Room.PollRoomCompleteDelegate(room_PollRoomComplete);
				}
			}
		}

		public string GetConfigurationRoot()
		{
			return this.Configuration.RootSiteName;
		}
		public List<Site> GetConfigurationSites()
		{
			return this.Configuration.Sites;
		}

		/// <summary>
		/// Passes the stream to the configuration to compare it with the state held in memory.
		/// </summary>
		public bool IsChangeInConfiguration(Stream fileStream)
		{
			return this.Configuration.IsChangesInConfiguration(fileStream);
		}

	    /// <summary>
	    /// Order matters: processes and the timer stop first, rooms are removed, the empty
	    /// notification list is committed, and only then are new objects created.
	    /// </summary>
	    public void ClearConfiguration()
	    {
	        this.StopAllRoomsProcesses();
	        this.RemoveAllRooms();
	        this.RemoveNotifications();
            this.InitConfiguration();
	    }


        /// <summary>
        /// Called from the ConfigurationReceiveTimeout getter, so merely reading the value can
        /// change the stored setting.
        /// </summary>
        private void CheckConfigurationReceiveTimeoutValidity()
        {
            if (Configuration.Settings.ReceiveTimeOut < MIN_RECEIVE_TIMEOUT)
            {
                Configuration.Settings.ReceiveTimeOut = MIN_RECEIVE_TIMEOUT;
            }
        }

        public void requestDeviceTimeInfo(string ip)
        {
        }	
	}
}
