using Telvilor.KNet.Connectivity;

namespace Telvilor.SiteKeeper.RoomManagement.Commands
{
    /// <summary>
    /// Main display lamp hour limit: "MAXLAMP 2000".
    /// </summary>
    internal class MaxLampHourCommand : DisplayCommand
    {
        public MaxLampHourCommand(IPConnection connection, CompleteParserHandlerDelegate handler)
            : base(connection, handler, "MAXLAMP?")
        {
        }
    }
}
