using Telvilor.KNet.Connectivity;

namespace Telvilor.SiteKeeper.RoomManagement.Commands
{
    /// <summary>
    /// A query about the main display, named by its port name from the ini file. The handler gets
    /// the reply's value as text.
    /// </summary>
    internal abstract class DisplayCommand : RoomCommand
    {
        private readonly string commandName;
        private string displayName = string.Empty;

        protected DisplayCommand(IPConnection connection, CompleteParserHandlerDelegate handler, string commandName)
            : base(connection, handler)
        {
            this.commandName = commandName;
            Name = commandName;
        }

        public string DisplayName
        {
            get { return displayName; }
            set
            {
                displayName = value;
                Name = commandName + " " + value;
            }
        }

        public override void ParseResponse(string response)
        {
            _handler(GetReplyValue(response));
        }
    }
}
