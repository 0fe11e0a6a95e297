using Telvilor.KNet.Connectivity;

namespace Telvilor.SiteKeeper.RoomManagement.Commands
{
    /// <summary>
    /// Login with the device password: "LOGIN OK", or "LOGIN FAIL" for a wrong password.
    /// </summary>
    internal class LoginCommand : RoomCommand
    {
        public LoginCommand(IPConnection connection, CompleteParserHandlerDelegate handler)
            : base(connection, handler)
        {
            Name = "LOGIN";
        }

        public void SetCommandName(string password)
        {
            Name = "LOGIN " + password;
        }

        public override void ParseResponse(string response)
        {
            _handler(IsOkReply(response));
        }
    }
}
