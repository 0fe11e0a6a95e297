using Telvilor.KNet.Connectivity;

namespace Telvilor.SiteKeeper.RoomManagement.Commands
{
    /// <summary>
    /// Main display power status: "DISPLAY ON", "DISPLAY IDLE" or "DISPLAY STATUS,description".
    /// </summary>
    internal class DisplayStatusCommand : DisplayCommand
    {
        public DisplayStatusCommand(IPConnection connection, CompleteParserHandlerDelegate handler)
            : base(connection, handler, "DISPLAY?")
        {
        }
    }
}
