/*
 * Parses a room device's reply to a time command: after the base class parsing, the completion
 * handler gets true when the reply contains "OK" and false otherwise.
 */
using System;
using Telvilor.KNet.Connectivity;

namespace Telvilor.SiteKeeper.RoomManagement.Commands
{
    /// <summary>
    /// Command whose response is checked for an OK acknowledgement
    /// </summary>
    internal class TimeCommand : RoomCommand
    {
        #region ctor

        public TimeCommand(IPConnection connection, CompleteParserHandlerDelegate handler)
            : base(connection, handler)
        {
        }

        #endregion

        public override void ParseResponse(string response)
        {
            base.ParseResponse(response);
            var result = false;            
            // The match is case-sensitive and can fall anywhere in the text, so "ok" gives false
            // while "NOT OK" gives true.
            if (response.Contains("OK"))
                result = true;
            _handler(result);
        }     
    }
}
