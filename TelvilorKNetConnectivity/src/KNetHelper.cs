/*
 * Uploads a queue of files to a K-Net device over a serial port, one at a time. LoadWebAccess
 * opens the port and hands the next queued name to a new KNetCommand. When that command reports
 * the load confirmed, CommandReplyArrived calls LoadWebAccess again, so the queue drains through a
 * chain of callbacks rather than a loop. Once the queue is empty, the next call closes the port.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Telvilor.KNet.Connectivity
{
    public class KNetHelper
    {
        public delegate void SingleResponseEventHandler(String response);
        public event SingleResponseEventHandler OnSingleResponse;
        public event SingleResponseEventHandler OnError;

        public delegate void CommandReplyArrivedHandler(string response);
        public event CommandReplyArrivedHandler OnCommandReplyArrived;
                
        private KNetConnection connection = null;

        private Queue<string> fileNames = new Queue<string>();

        public KNetHelper(string portName, List<string> files)
        {
            this.connection = new USBConnection(portName);
            foreach(string filename in files)
            {
                this.fileNames.Enqueue(filename);
            }
        }
        
        /// <summary>
        /// Returns false only when the port cannot be opened. The result of SendFile is not
        /// checked, and the next file is dequeued only after a load is confirmed.
        /// </summary>
        public bool LoadWebAccess()
        {
            bool res = true;
            if (this.connection.Connect())
            {
                if (this.fileNames.Count > 0)
                {
                    // A fresh command is created for each file, and the previous one unsubscribed
                    // from the connection when its load was confirmed. The handlers are copied as
                    // they stand now, so subscribing to OnSingleResponse or OnError later does not
                    // affect this file.
                    KNetCommand command = new KNetCommand(this.connection);
                    if (null != this.OnSingleResponse)
                    {
                        command.OnResponse+= new KNetCommand.ResponseEventHandler(OnSingleResponse);
                    }
                    if (null != this.OnError)
                    {
                        command.OnError += new KNetCommand.ResponseEventHandler(OnError);
                    }
                    command.OnCommandReplyArrived += new KNetCommand.CommandReplyArrivedHandler(CommandReplyArrived);
                    string fileName = this.fileNames.Dequeue();
                    command.SendFile(fileName);
                }
                else
                {
                    this.connection.Disconnect();
                }                
            }
            else
            {
                res = false;
            }
            return res;
        }
        /// <summary>
        /// The next file is started before subscribers hear about the finished one. Their handler
        /// therefore runs after the following #LOAD has been sent and SendFile's one-second pause
        /// has passed.
        /// </summary>
        private void CommandReplyArrived(string name)
        {
            LoadWebAccess();
            if (OnCommandReplyArrived != null)
            {
                OnCommandReplyArrived(name);
            }
        }
        public void Disconnect()
        {
            if (this.connection != null)
            {
                this.connection.Disconnect();
            }
        }
    }
}
