/*
 * Checks room command parsing without a device. StatusInfo turns a "status,description" text into
 * a Status value and a description, and each command class either turns its reply into the value
 * it hands its handler or throws RoomCommandException. Every handler call lands in the results
 * list in call order, so one test can compare all replies at once.
 */
using System.Collections.Generic;
using System.Net;
using Telvilor.KNet.Connectivity;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.RoomManagement.Commands;
using Telvilor.SiteKeeper.RoomManagement.Exceptions;
using Xunit;

namespace SiteKeeper.Tests
{
    public class RoomCommandTests
    {
        private readonly List<object> results = new List<object>();
        /// <summary>
        /// No test sends through this connection; the commands only need one to be constructed.
        /// </summary>
        private readonly IPConnection connection = new IPConnection(IPAddress.Loopback, 1000, 50000);

        private void Handler(object result)
        {
            results.Add(result);
        }

        [Fact]
        public void StatusInfoReadsStatusAndDescriptionInAnyCase()
        {
            StatusInfo info = new StatusInfo();
            info.SetValue("warning,Lamp hot\r\n");
            Assert.Equal(Status.WARNING, info.Status);
            Assert.Equal("Lamp hot", info.Description);
            Assert.Equal("WARNING (Lamp hot)", info.ToString());

            // Surrounding spaces are dropped, and a value with no comma leaves the description
            // empty, so ToString shows only the status.
            info.SetValue(" ON ");
            Assert.Equal(Status.On, info.Status);
            Assert.Equal("On", info.ToString());

            // A number or an unknown word names no status.
            info.SetValue("1500");
            Assert.Equal(Status.UNKNOWN, info.Status);
            Assert.Equal("1500", info.Description);
        }

        [Fact]
        public void CommandsPassTheirReplyToTheHandler()
        {
            new StatusCommand(connection, Handler).ParseResponse("STATUS OK\r");
            new StatusCommand(connection, Handler).ParseResponse("STATUS FAIL\r");
            new SecureCommand(connection, Handler).ParseResponse("SECURE ON\r");
            new SecureCommand(connection, Handler).ParseResponse("SECURE OFF\r");
            LoginCommand login = new LoginCommand(connection, Handler);
            login.SetCommandName("secret");
            Assert.Equal("LOGIN secret", login.Name);
            login.ParseResponse("LOGIN FAIL\r");
            new TurnOnCommand(connection, Handler).ParseResponse("ROOM-ON OK\r");
            new ShutdownCommand(connection, Handler).ParseResponse("ROOM-OFF OK\r");
            DisplayStatusCommand display = new DisplayStatusCommand(connection, Handler) { DisplayName = "PROJECTOR" };
            Assert.Equal("DISPLAY? PROJECTOR", display.Name);
            display.ParseResponse("DISPLAY WARNING,BUSY\r");
            new DisplayLampHourCommand(connection, Handler) { DisplayName = "PROJECTOR" }.ParseResponse("LAMP 1500\r");
            new MaxLampHourCommand(connection, Handler) { DisplayName = "PROJECTOR" }.ParseResponse("MAXLAMP 2000\r");

            // Traced in order: OK and ON give true; FAIL and OFF give false; the failed login
            // gives false; ROOM-ON OK and ROOM-OFF OK give true. The display, lamp and max-lamp
            // commands pass the text after their keyword as a string, such as "1500" from "LAMP
            // 1500".
            Assert.Equal(new object[] { true, false, true, false, false, true, true, "WARNING,BUSY", "1500", "2000" }, results);
        }

        [Fact]
        public void ErrorReplyThrowsWithItsCode()
        {
            RoomCommandException ex = Assert.Throws<RoomCommandException>(() =>
                new DisplayLampHourCommand(connection, Handler).ParseResponse("LAMP ERR 6\r"));
            Assert.Equal(6, ex.ErrorCode);
            // The message keeps the reply text without its trailing carriage return.
            Assert.Equal("LAMP ERR 6", ex.ErrorCommandMessage);

            // The time command checks for an error before its own OK test.
            Assert.Throws<RoomCommandException>(() => new TimeCommand(connection, Handler).ParseResponse("ERR 3"));
            // A reply to another command is refused.
            Assert.Throws<RoomCommandException>(() => new StatusCommand(connection, Handler).ParseResponse("MEM 1024"));
            // None of the throwing commands called the handler.
            Assert.Empty(results);
        }
    }
}
