/*
 * Runs the room's off macro; the handler gets true for a ROOM-OFF OK reply, in any case, and false
 * for another value, while an ERR reply throws.
 */
using Telvilor.KNet.Connectivity;

namespace Telvilor.SiteKeeper.RoomManagement.Commands
{
    /// <summary>
    /// Runs the room's off macro: "ROOM-OFF OK".
    /// </summary>
    internal class ShutdownCommand : RoomCommand
    {
        public ShutdownCommand(IPConnection connection, CompleteParserHandlerDelegate handler)
            : base(connection, handler)
        {
            Name = "ROOM-OFF";
        }

        public override void ParseResponse(string response)
        {
            _handler(IsOkReply(response));
        }
    }
}
