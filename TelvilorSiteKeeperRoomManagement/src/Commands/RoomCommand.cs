using System;
using System.Linq;
using Telvilor.KNet.Connectivity;
using Telvilor.KNet.Connectivity.Exceptions;
using Telvilor.SiteKeeper.RoomManagement.Exceptions;

namespace Telvilor.SiteKeeper.RoomManagement.Commands
{
    /// <summary>
    /// A K-Net text command: "#NAME[ params]\r" is sent over the room's connection, and the reply
    /// names the command ("NAME value"). An error reply carries ERR and a number, e.g. "NAME ERR 6".
    /// </summary>
    public class RoomCommand
    {
        public delegate void CompleteParserHandlerDelegate(object result);

        public delegate void TimeOutCommandDelegate();

        public event TimeOutCommandDelegate TimeOutEvent;

        protected CompleteParserHandlerDelegate _handler;

        public string Name { get; set; }

        public IPConnection Connection { get; set; }

        public RoomCommand(IPConnection connection, CompleteParserHandlerDelegate handler)
        {
            Connection = connection;
            _handler = handler;
            Name = string.Empty;
        }

        /// <summary>
        /// Throws RoomCommandException with the device's error number when the reply is an error.
        /// </summary>
        public virtual void ParseResponse(string response)
        {
            CheckErrorReply(response);
        }

        private void CheckErrorReply(string response)
        {
            string reply = (response ?? string.Empty).Trim(Constants.DELIMITERS);
            int index = reply.IndexOf("ERR", StringComparison.Ordinal);
            if (index < 0)
                return;

            int code;
            int.TryParse(new string(reply.Substring(index + 3).Trim(Constants.DELIMITERS).TakeWhile(char.IsDigit).ToArray()), out code);
            throw new RoomCommandException(Name + " error reply.", code, reply);
        }

        public void Execute()
        {
            Send("#" + Name + "\r");
        }

        public void Execute(string[] parameters)
        {
            Send("#" + Name + " " + string.Join(",", parameters) + "\r");
        }

        public void InvokeTimeOut()
        {
            if (TimeOutEvent != null)
                TimeOutEvent();
        }

        /// <summary>
        /// Checks the reply for an error, then returns what follows the command's name in it, e.g.
        /// "1500" from "LAMP 1500" for "LAMP? PROJECTOR". A reply to another command throws.
        /// </summary>
        protected string GetReplyValue(string response)
        {
            CheckErrorReply(response);
            string reply = response.Trim(Constants.DELIMITERS);
            string replyName = Name.Split(' ')[0].TrimEnd('?');
            if (!reply.StartsWith(replyName, StringComparison.OrdinalIgnoreCase))
                throw new RoomCommandException(Name + " unexpected reply.", 0, reply);
            return reply.Substring(replyName.Length).Trim(Constants.DELIMITERS);
        }

        /// <summary>
        /// True when the reply to this command is OK.
        /// </summary>
        protected bool IsOkReply(string response)
        {
            return GetReplyValue(response).Equals("OK", StringComparison.OrdinalIgnoreCase);
        }

        private void Send(string command)
        {
            try
            {
                Connection.Send(command);
            }
            catch (KNetConnectionExceptionBase ex)
            {
                throw new RoomCommandException(Name + " send error.", ex);
            }
            catch (ObjectDisposedException ex)
            {
                throw new RoomCommandException(Name + " send error.", ex);
            }
        }
    }
}
