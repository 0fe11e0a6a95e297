/*
 * A named site with its list of rooms; both constructors start with an empty room list, and the
 * parameterless one gives an empty name.
 */
using System;
using System.Collections.Generic;

using Telvilor.SiteKeeper.RoomManagement;

namespace Telvilor.SiteKeeper.Management
{
    [Serializable()]
    public class Site
    {
        public List<Room> Rooms { get; set; }
        public string SiteName { get; set; }

        public Site()
        {
            Rooms = new List<Room>();
            SiteName = string.Empty;
        }

        public Site(string sitename)
        {
            Rooms = new List<Room>();
            SiteName = sitename;
        }
    }
}
