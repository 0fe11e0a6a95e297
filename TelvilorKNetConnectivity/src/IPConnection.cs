/*
 * Exchanges K-Net commands over UDP. The constructor creates a UdpClient aimed at the given
 * address and port with a receive timeout, and Connect sets that same endpoint as the default
 * peer. Send writes each byte array as one datagram, and Receive blocks for one reply datagram and
 * decodes it as ASCII. Replies are pulled by calling Receive, and nothing here raises the
 * inherited OnResponse event. Socket errors are wrapped in the K-Net exception types, except in
 * Receive.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Text;
using Telvilor.KNet.Connectivity.Exceptions;

namespace Telvilor.KNet.Connectivity
{
    public class IPConnection :KNetConnection, IDisposable
    {
        #region Fields

        private Int32 _port;
        private IPAddress _ipAddress;
        private UdpClient _udpSocket;

        #endregion

        #region Properties

        private Int32 Port
        {
            get { return _port; }
            set { _port = value; }
        }
        public IPAddress IPAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }
        public UdpClient UdpSocket
        {
            get { return _udpSocket; }
            set { _udpSocket = value; }
        }
  
        #endregion

        #region Construction

        /// <summary>
        /// The null check runs before any socket is made, so a null address fails with the K-Net
        /// exception instead of a NullReferenceException from ToString. A receiveTimeout of 0
        /// leaves Receive waiting without limit.
        /// </summary>
        public IPConnection(IPAddress ipAddress, int receiveTimeout, int port)
        {
            if (ipAddress == null) throw new KNetIPConnectionException("K-Net IP connection create error.");

            IPAddress = ipAddress;

            try
            {
                Port = port;
                UdpSocket = new UdpClient(ipAddress.ToString(), Port);
                UdpSocket.Client.ReceiveTimeout = receiveTimeout;
            }
            catch (SocketException ex)
            {
                throw new KNetIPConnectionException("K-Net IP connection create error.", ex);
            }
        }


        #endregion

        #region Methods

        public override bool Connect()
        {
            try
            {
                UdpSocket.Connect(IPAddress, Port);
                return true;
            }
            catch (SocketException ex)
            {
                throw new KNetConnectionExceptionBase("K-Net connection Connect error.",ex);
            }
        }
        public override void Disconnect()
        {
            try
            {
                UdpSocket.Close();
            }
            catch (SocketException ex)
            {
                throw new KNetIPConnectionException("K-Net connection Disconnect error", ex);
            }
        }
        /// <summary>
        /// Returns true or throws and never returns false, so callers of the base Send(string) see
        /// failures only as exceptions.
        /// </summary>
        public override bool Send(byte[] command)
        {
            try
            {
                UdpSocket.Send(command, command.Length);
                return true;
            }
            catch (SocketException ex)
            {
                throw new KNetIPConnectionException("K-Net connection Send error.", ex);
            }
        }
        /// <summary>
        /// Receive overwrites the endpoint passed by ref with the sender's address. A timeout ends
        /// as a SocketException rethrown unwrapped. ASCII decoding turns any byte above 127 into
        /// '?'.
        /// </summary>
        public override string Receive()
        {
            var remoteIpEndPoint = new IPEndPoint(IPAddress, Port);

            try
            {
                 UdpSocket.Client.Blocking = true;
                 var receiveBytes = UdpSocket.Receive(ref remoteIpEndPoint); //waiting for response....
                 return Encoding.ASCII.GetString(receiveBytes);
            }
            catch (SocketException ex)
            {
                throw ex;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Disconnect();
        }

        #endregion

        #endregion
    }
}
