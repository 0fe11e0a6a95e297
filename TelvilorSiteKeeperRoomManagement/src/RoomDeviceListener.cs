using System;
using System.Net.Sockets;
using System.Threading;
using Telvilor.KNet.Connectivity;

namespace Telvilor.SiteKeeper.RoomManagement
{
    /// <summary>
    /// Receives the room's datagrams on its own thread. Each one goes to ResponseArrived with the
    /// command in flight; a receive timeout or refusal while a command is in flight goes to
    /// CommandTimeOut. Alerts leave the command in flight.
    /// </summary>
    public class RoomDeviceListener
    {
        public delegate void ResponseArrivedDelegate(string response, string commandName);

        public delegate void TiemoutCommandDelegate(string commandName);

        public event ResponseArrivedDelegate ResponseArrived;

        public event TiemoutCommandDelegate CommandTimeOut;

        private readonly IPConnection connection;
        private Thread listenThread;
        private volatile bool listening;
        private volatile string currentCommand = string.Empty;

        public string CurrentCommand
        {
            get { return currentCommand; }
            set { currentCommand = value; }
        }

        public RoomDeviceListener(IPConnection connection)
        {
            this.connection = connection;
        }

        public void StartListen()
        {
            listening = true;
            listenThread = new Thread(Listen);
            listenThread.IsBackground = true;
            listenThread.Start();
        }

        /// <summary>
        /// Closes the connection, which ends a waiting receive and with it the thread.
        /// </summary>
        public void StopListen()
        {
            listening = false;
            connection.Disconnect();
        }

        private void Listen()
        {
            while (listening)
            {
                string commandName;
                try
                {
                    string response = connection.Receive();
                    commandName = CurrentCommand;
                    if (!response.Contains("@ALERT"))
                        CurrentCommand = string.Empty;
                    if (ResponseArrived != null)
                        ResponseArrived(response, commandName);
                }
                catch (SocketException)
                {
                    if (!listening)
                        return;
                    commandName = CurrentCommand;
                    CurrentCommand = string.Empty;
                    if (!string.IsNullOrEmpty(commandName) && CommandTimeOut != null)
                        CommandTimeOut(commandName);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
            }
        }
    }
}
