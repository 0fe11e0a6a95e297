/*
 * Sends STATUS?, where the "?" is dropped when the reply is matched; the handler gets true for
 * STATUS OK and false for another value.
 */
using Telvilor.KNet.Connectivity;

namespace Telvilor.SiteKeeper.RoomManagement.Commands
{
    /// <summary>
    /// Room status query: "STATUS OK" passes the handshake.
    /// </summary>
    internal class StatusCommand : RoomCommand
    {
        public StatusCommand(IPConnection connection, CompleteParserHandlerDelegate handler)
            : base(connection, handler)
        {
            // An ERR reply throws RoomCommandException instead of calling the handler.
            Name = "STATUS?";
        }

        public override void ParseResponse(string response)
        {
            _handler(IsOkReply(response));
        }
    }
}
