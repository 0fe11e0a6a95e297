using System;
using System.Diagnostics;
using Telvilor.SiteKeeper.Management;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.RoomManagement.Exceptions;
using Telvilor.SiteKeeper.Settings;
using Xunit;

namespace SiteKeeper.Tests
{
    public class RoomJobTests : ManagerFixture
    {
        [Fact]
        public void PollShowsRoomDisplayAndLampStatus()
        {
            StartDevice("127.0.0.2", "--power on --lamp 1500 --max-lamp 2000");
            Room room = AddAndPoll("127.0.0.2");

            Assert.Equal(Status.OK, room.RoomStatus.Status);
            Assert.Equal(Status.On, room.MainDisplayStatus.Status);
            // With 1500 of 2000 lamp hours, the binding reads 1500 / 2000 = 75 %, followed by the
            // hours.
            Assert.Equal("75 % 1500H", room.LampHourBinding.Description);
            Assert.Empty(errors);

            // A lamp reply whose status word names no status still ends the poll.
            StartDevice("127.0.0.3", "--lamp HOT,1500");
            // The expected text is the same as above, so the unknown word changes neither the
            // hours nor the percentage.
            room = AddAndPoll("127.0.0.3");
            Assert.Equal("75 % 1500H", room.LampHourBinding.Description);
        }

        [Fact]
        public void PollAllRoomsMarksARoomWithNoDeviceAsNoCommunication()
        {
            StartDevice("127.0.0.2");
            Room good = manager.AddRoom(SITE, "127.0.0.2", "", "Good", "");
            Room missing = manager.AddRoom(SITE, "127.0.0.9", "", "Missing", "");
            Stopwatch watch = Stopwatch.StartNew();

            manager.PollAllRooms(true);

            // Two rooms mean two finished polls, so the completion event is waited for twice.
            Assert.True(pollComplete.WaitOne(30000) && pollComplete.WaitOne(30000), "A poll did not end.");
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(15), "The poll worker waited for its receive timeout.");
            Assert.Equal(Status.OK, good.RoomStatus.Status);
            Assert.Equal(Status.ERROR, missing.RoomStatus.Status);
            Assert.Equal("No communication", missing.RoomStatus.Description);
            // The unreachable room also raises a DeviceRequestErrorEvent in the COMMUNICATION
            // group at Error severity.
            LogException error = NextError();
            Assert.Equal("127.0.0.9", error.IP);
            Assert.Equal("COMMUNICATION", error.Group);
            Assert.Equal(StatusType.Error, error.Severity);
        }

        [Fact]
        public void HandshakePollsEveryRoomAtOnce()
        {
            KNetStandIn first = StartDevice("127.0.0.2");
            KNetStandIn second = StartDevice("127.0.0.3");
            Room room = manager.AddRoom(SITE, "127.0.0.2", "", "First", "");
            manager.AddRoom(SITE, "127.0.0.3", "", "Second", "");

            manager.ConfigurationHandshakeInterval = 1;

            first.WaitFor("<- #STATUS?");
            second.WaitFor("<- #STATUS?");
            first.WaitFor("<- #MEM?");
            // A handshake stops after the memory query: no ini file, login or display query.
            Assert.True(first.Silent("<- #", 2));
            Assert.Equal(Status.OK, room.RoomStatus.Status);
        }

        [Fact]
        public void SecureRoomLogsInWithItsPassword()
        {
            KNetStandIn device = StartDevice("127.0.0.2", "--secure 1234 --power on");
            Room room = AddAndPoll("127.0.0.2", "1234");

            device.WaitFor("<- #LOGIN 1234");
            device.WaitFor("-> LOGIN OK");
            Assert.Equal(Status.On, room.MainDisplayStatus.Status);
            Assert.Empty(errors);
        }

        [Fact]
        public void WrongPasswordFailsToLogin()
        {
            StartDevice("127.0.0.2", "--secure 1234");
            // Here the password differs from 1234, so the poll still ends but reports the failed
            // login as an error.
            AddAndPoll("127.0.0.2", "4321");

            LogException error = NextError();
            Assert.Equal("Fails To login", error.Details);
            Assert.Equal("127.0.0.2", error.IP);
        }

        [Fact]
        public void TurnOnAndShutDownChangeTheDevicePower()
        {
            KNetStandIn device = StartDevice("127.0.0.2", "--power off");
            Room room = AddAndPoll("127.0.0.2");
            Assert.Equal(Status.Idle, room.MainDisplayStatus.Status);
            // Without --macros, both power commands are enabled, even while the room is off.
            Assert.True(manager.GetTurnOnEnabled("127.0.0.2"));
            Assert.True(manager.GetShutDownEnabled("127.0.0.2"));

            manager.TurnOnRoom("127.0.0.2");
            device.WaitFor("-> ROOM-ON OK");
            // The room is already added; only a fresh poll updates MainDisplayStatus after the
            // power change.
            AddAndPollAgain("127.0.0.2");
            Assert.Equal(Status.On, room.MainDisplayStatus.Status);

            manager.ShutdownRoom("127.0.0.2");
            device.WaitFor("-> ROOM-OFF OK");
            AddAndPollAgain("127.0.0.2");
            Assert.Equal(Status.Idle, room.MainDisplayStatus.Status);

            // Turned on while a poll runs: each command waits for its own reply.
            manager.PollRoom("127.0.0.2", false);
            manager.TurnOnRoom("127.0.0.2");
            device.WaitFor("-> ROOM-ON OK");
            Assert.True(pollComplete.WaitOne(30000), "The poll did not end.");
            Assert.Empty(errors);
        }

        [Fact]
        public void TurnOnAndShutDownFollowTheIniFileMacros()
        {
            StartDevice("127.0.0.2", "--macros ON");
            AddAndPoll("127.0.0.2");

            Assert.True(manager.GetTurnOnEnabled("127.0.0.2"));
            // With "--macros ON", only turn-on is enabled. An address with no room reports false,
            // and TurnOnRoom throws LogException for it.
            Assert.False(manager.GetShutDownEnabled("127.0.0.2"));
            Assert.False(manager.GetTurnOnEnabled("127.0.0.9"));
            Assert.Throws<LogException>(() => manager.TurnOnRoom("127.0.0.9"));
        }

        [Fact]
        public void AlertReachesManagerAndChangesTheMainDisplay()
        {
            KNetStandIn device = StartDevice("127.0.0.2", "--power on");
            Room room = AddAndPoll("127.0.0.2");

            device.Type("PROJECTOR,POWER,WARNING,Lamp hot");
            string alert;
            Assert.True(alerts.TryTake(out alert, 10000), "No DeviceAlertResponseEvent.");
            // The typed text splits into port, group, status and description. The fixture joins
            // them as ip|group|status|description|port|severity, with the severity as an int.
            Assert.Equal("127.0.0.2|POWER|WARNING|Lamp hot|PROJECTOR|" + (int)SeverityType.Information, alert);
            Assert.Equal(Status.WARNING, room.MainDisplayStatus.Status);

            // An alert of another device leaves the main display as it is.
            device.Type("AMPLIFIER,POWER,ERROR");
            Assert.True(alerts.TryTake(out alert, 10000), "No DeviceAlertResponseEvent.");
            Assert.Equal("127.0.0.2|POWER|ERROR||AMPLIFIER|" + (int)SeverityType.Information, alert);
            Assert.Equal(Status.WARNING, room.MainDisplayStatus.Status);
        }

        [Fact]
        public void BusyReplyIsTriedOnceMoreAfterThePause()
        {
            KNetStandIn device = StartDevice("127.0.0.2");
            device.Type("busy");
            Room room = AddAndPoll("127.0.0.2");

            device.WaitFor("-> STATUS ERR 6");
            device.WaitFor("-> STATUS OK");
            Assert.Equal(Status.OK, room.RoomStatus.Status);
        }

        [Fact]
        public void DisabledRoomIsNotContacted()
        {
            KNetStandIn device = StartDevice("127.0.0.2");
            Room room = manager.AddRoom(SITE, "127.0.0.2", "", "Disabled", "");
            room.Enabled = false;

            manager.PollRoom("127.0.0.2", true);

            // A disabled room's poll still signals completion, keeps its default OK status and
            // sends no query.
            Assert.True(pollComplete.WaitOne(5000));
            Assert.Equal(Status.OK, room.RoomStatus.Status);
            Assert.True(device.Silent("<- #", 2));
        }

        [Fact]
        public void RemovingRoomsStopsTheirListeners()
        {
            KNetStandIn first = StartDevice("127.0.0.2");
            KNetStandIn second = StartDevice("127.0.0.3");
            KNetStandIn third = StartDevice("127.0.0.4");
            manager.AddSite("Site B");
            AddAndPoll("127.0.0.2");
            AddAndPoll("127.0.0.3");
            // The third room sits in a second site, so RemoveSite has a room of its own to stop.
            manager.AddRoom("Site B", "127.0.0.4", "", "Third", "");
            manager.PollRoom("127.0.0.4", true);
            Assert.True(pollComplete.WaitOne(30000));
            Stopwatch watch = Stopwatch.StartNew();

            manager.RemoveRoom("127.0.0.2");
            manager.RemoveSite("Site B");
            manager.ClearConfiguration();

            // RemoveRoom, RemoveSite and ClearConfiguration must each stop their room's listener
            // quickly rather than wait for a receive timeout.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5), "A listener waited for its receive timeout.");
            first.Type("PROJECTOR,POWER,ON");
            second.Type("PROJECTOR,POWER,ON");
            third.Type("PROJECTOR,POWER,ON");
            string alert;
            Assert.False(alerts.TryTake(out alert, 2000), "A removed room still listens: " + alert);
        }

        private void AddAndPollAgain(string ip)
        {
            manager.PollRoom(ip, false);
            Assert.True(pollComplete.WaitOne(30000), "The poll did not end.");
        }
    }
}
