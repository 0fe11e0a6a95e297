/*
 * Asks whether the room is in secure mode; the handler gets true only for an ON value, in any
 * case, and false otherwise.
 */
using Telvilor.KNet.Connectivity;

namespace Telvilor.SiteKeeper.RoomManagement.Commands
{
    /// <summary>
    /// Secure mode query: "SECURE ON" or "SECURE OFF".
    /// </summary>
    internal class SecureCommand : RoomCommand
    {
        public SecureCommand(IPConnection connection, CompleteParserHandlerDelegate handler)
            : base(connection, handler)
        {
            Name = "SECURE?";
        }

        public override void ParseResponse(string response)
        {
            // An ERR reply, or a reply naming another command, throws before the handler runs.
            _handler(GetReplyValue(response).ToUpper() == "ON");
        }
    }
}
