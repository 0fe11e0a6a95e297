/*
 * Holds the persisted setup: root site name, sites with their rooms, and application settings. It
 * moves this setup to and from XML streams with XmlSerializer. Load deserializes into a temporary
 * object and copies the values into this instance, so the existing Settings object and Sites list
 * stay in place for anyone holding them. IsChangesInConfiguration deserializes a stream the same
 * way and reports whether it differs from the current state. Serializer errors and empty results
 * reach callers as ConfigurationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Telvilor.SiteKeeper.Settings;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.RoomManagement.Exceptions;

namespace Telvilor.SiteKeeper.Management
{
	[Serializable()]
	public class Configuration
	{ 
		private const string MESS_INCORECT_FILE = "Incorect File.";
		private const string MESS_CANNOT_DESRIALIZE = "Cannot deserialize from file.";

		public string RootSiteName { get; set; }
		public List<Site> Sites { get; set; }
		public SiteKeeperSettings Settings { get; set; }

		/// <summary>
		/// These defaults apply to a fresh setup and are what XmlSerializer starts from before
		/// filling in stored values.
		/// </summary>
		public Configuration()
		{
			RootSiteName = "New Location";
			Sites = new List<Site>();
			Settings = new SiteKeeperSettings();
		}

		/// <summary>
		/// The serializer's InvalidOperationException is rewrapped, so callers only need to handle
		/// ConfigurationException.
		/// </summary>
		public void Save(Stream stream)
		{
			if (stream == null)
			{
				throw new ConfigurationException(MESS_INCORECT_FILE);
			}

			XmlSerializer xs = new XmlSerializer(typeof(Configuration));
			try
			{
				xs.Serialize(stream, this);
			}

			catch (InvalidOperationException ex)
			{
				throw new ConfigurationException(ex.Message);
			}
		}

		public void Load(Stream stream)
		{
            if (stream == null)
            {
                throw new ConfigurationException(MESS_INCORECT_FILE);
            }

			// Deserializing into a separate object means a failure throws before anything is
			// copied, leaving this instance unchanged.
			Configuration config = null;
			try
			{
				XmlSerializer xs = new XmlSerializer(typeof(Configuration));
                config = xs.Deserialize(stream) as Configuration;
			}

			catch (InvalidOperationException ex)
			{
				throw new ConfigurationException(ex.Message);
			}

            if (config != null)
            {
                // Settings are copied field by field. SMTP settings and each notification go
                // through copy constructors instead of being shared with the temporary object.
                Settings.Language = config.Settings.Language;
                Settings.HandshakeInterval = config.Settings.HandshakeInterval;
                Settings.ReceiveTimeOut = config.Settings.ReceiveTimeOut;
                Settings.DevicePort = config.Settings.DevicePort;
                Settings.SMTPEmailSettings = new SMTPSettings(config.Settings.SMTPEmailSettings);
                Settings.MinimizeToSysTry = config.Settings.MinimizeToSysTry;
                // Loaded notifications replace the earlier ones.
                Settings.Notifications.Clear();
                foreach (EmailNotification ne in config.Settings.Notifications)
                {
                    Settings.Notifications.Add(new EmailNotification(ne));
                }

                // The same list is cleared and refilled, taking the deserialized Site objects as
                // they are.
                Sites.Clear();
                Sites.AddRange(config.Sites);
                RootSiteName = config.RootSiteName;
            }
            else
            {
                throw new ConfigurationException(MESS_CANNOT_DESRIALIZE);
            }
		}

		/// <summary>
		/// Walks sites, then their rooms, in list order and returns the first room whose IP matches
		/// exactly, or null when none matches.
		/// </summary>
		public Room GetRoomByIP(string IP)
		{
			foreach (Site site in Sites)
			{
				foreach (Room room in site.Rooms)
				{
					if (room.IP == IP)
						return room;
				}
			}
			return null; 
		}

		public Site GetSiteByName(string name)
		{
			foreach (Site site in Sites)
			{
				if (site.SiteName == name)
					return site;
			}
			return null; 
		}

		/// <summary>
		/// Does not change this instance; returns true when the stream's configuration is not equal
		/// to it.
		/// </summary>
		public bool IsChangesInConfiguration(Stream stream)
		{
			bool result = false;
			XmlSerializer xs = new XmlSerializer(typeof(Configuration));
			Configuration tempConfig = null;
			try
			{
                tempConfig = xs.Deserialize(stream) as Configuration;
			}

			catch (InvalidOperationException ex)
			{
				throw new ConfigurationException("Cannot deserialize from file. " + ex.Message);
			}
            if (tempConfig != null)
            {
                if (!tempConfig.Equals(this))
                    result = true;
            }
            else
            {
                throw new ConfigurationException(MESS_CANNOT_DESRIALIZE);
            }

            return result;
		}

		/// <summary>
		/// Sites and rooms are compared by position, so the same rooms in another order count as a
		/// change. Room equality itself is left to Room.Equals.
		/// </summary>
		public bool Equals(Configuration obj)
		{
			if (RootSiteName != obj.RootSiteName)
				return false;
			if (!Settings.Equals(obj.Settings))
				return false;
			if (Sites.Count != obj.Sites.Count)
				return false;

			for (int i = 0; i < Sites.Count; i++)
			{
				if ( (Sites[i].SiteName != obj.Sites[i].SiteName) ||
					 (Sites[i].Rooms.Count != obj.Sites[i].Rooms.Count))
					return false;

				for (int j = 0; j < Sites[i].Rooms.Count; j++)
				{
					if (!Sites[i].Rooms[j].Equals(obj.Sites[i].Rooms[j]))
						return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// A null or non-Configuration argument gives false; otherwise the typed overload decides.
		/// </summary>
		public override bool Equals(object obj)
		{
			Configuration config = obj as Configuration;
			if (config == null)
				return false;
			else
				return this.Equals(config);
		}
	}
}
