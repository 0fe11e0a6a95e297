/*
 * Queries the main display's lamp hours with LAMP?; the handler gets the reply's number as text,
 * e.g. "1500" from "LAMP 1500".
 */
using Telvilor.KNet.Connectivity;

namespace Telvilor.SiteKeeper.RoomManagement.Commands
{
    /// <summary>
    /// Main display lamp hours: "LAMP 1500".
    /// </summary>
    internal class DisplayLampHourCommand : DisplayCommand
    {
        public DisplayLampHourCommand(IPConnection connection, CompleteParserHandlerDelegate handler)
            : base(connection, handler, "LAMP?")
        {
        }
    }
}
