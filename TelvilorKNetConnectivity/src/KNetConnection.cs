using System;
using System.Text;
using System.Runtime.CompilerServices;

namespace Telvilor.KNet.Connectivity
{
    /// <summary>
    /// This class is used to create and use KNet underlyning connection. Currently it supports USB and IP connections.
    /// </summary>
    public abstract class KNetConnection
    {
        //Delegate defenition
        public delegate void ResponseEventHandler(string response);
        //Event defenition of type ResponseEventHandler
        public event ResponseEventHandler OnResponse;

        #region Abstruct methods
        /// <summary>
        /// Abstruct method Connect should be implemented by inheriting class.
        /// </summary>
        public abstract bool Connect();
        /// <summary>
        /// Abstruct method Disconnect should be implemented by inheriting class.
        /// </summary>
        public abstract void Disconnect();
        /// <summary>
        /// Text commands are sent as UTF-8 bytes, while USBConnection decodes incoming data as
        /// ASCII, so only ASCII commands read the same both ways.
        /// </summary>
        public bool Send(string command)
        {
            var bytes = Encoding.UTF8.GetBytes(command);
            return Send(bytes);
        }
        /// <summary>
        /// Abstruct method Send should be implemented by inheriting class.
        /// </summary>
        public abstract bool Send(byte[] command);
        /// <summary>
        /// Abstruct method Receive should be implemented by inheriting class.
        /// </summary>
        public abstract string Receive();
        #endregion

        /// <summary>
        /// Call this method to fire OnResponse event. Can be used by inherite class.
        /// </summary>
        /// <param name="responce">Response string received from the device</param>
        protected void FireOnResponce(string responce)
        {
            // Skipping the call when nobody subscribed avoids a NullReferenceException; the
            // handler runs on whatever thread delivered the data.
            if (null != OnResponse)
            {
                OnResponse(responce);
            }
        }
    }
}
