/*
 * Runs the room's on macro; the handler gets true for a ROOM-ON OK reply, in any case, and false
 * for another value, while an ERR reply throws.
 */
using Telvilor.KNet.Connectivity;

namespace Telvilor.SiteKeeper.RoomManagement.Commands
{
    /// <summary>
    /// Runs the room's on macro: "ROOM-ON OK".
    /// </summary>
    internal class TurnOnCommand : RoomCommand
    {
        public TurnOnCommand(IPConnection connection, CompleteParserHandlerDelegate handler)
            : base(connection, handler)
        {
            Name = "ROOM-ON";
        }

        public override void ParseResponse(string response)
        {
            _handler(IsOkReply(response));
        }
    }
}
