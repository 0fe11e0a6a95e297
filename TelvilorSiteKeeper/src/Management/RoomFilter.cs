/*
 * Criteria Manager.RefreshRooms uses to narrow shown rooms: IP octet prefixes, a name fragment and
 * accepted statuses.
 */
using System.Collections.Generic;
using Telvilor.SiteKeeper.RoomManagement;

namespace Telvilor.SiteKeeper.Management 
{
	public class RoomFilter 
	{
		public List<string> IPOctets { get; set; }

		public string Name { get; set; }

		public List<Status> Statuses { get; set; }

		public RoomFilter()
		{
			// Four empty octets build a pattern that accepts any dotted IP.
			this.IPOctets = new List<string>() { string.Empty, string.Empty, string.Empty, string.Empty };
			this.Name = string.Empty;
			this.Statuses = new List<Status>() { Status.OK, Status.WARNING, Status.ERROR};
		}
	}
}
