/*
 * Talks to a K-Net device over a serial port at 38400 baud, 8 data bits, no parity and one stop
 * bit. Incoming data is pushed: each DataReceived event reads what is buffered, decodes it as
 * ASCII and raises OnResponse, so Receive is not supported. Connect and Send report failure by
 * returning false rather than throwing.
 */
using System;
using System.IO.Ports;
using System.Text;

namespace Telvilor.KNet.Connectivity
{
    public class USBConnection : KNetConnection
    {
        private SerialPort serialPort = null;
        public USBConnection(string portName)
        {
            this.serialPort = new SerialPort(portName, 38400, Parity.None, 8, StopBits.One);
            serialPort.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
        }

        /// <summary>
        /// Runs on a SerialPort worker thread. One event may carry part of a reply or several
        /// replies, and each chunk is raised as it arrives. Listeners such as KNetCommand match
        /// responses by substring.
        /// </summary>
        public void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs args)
        {
            byte[] bytes = new byte[serialPort.ReadBufferSize];
            int count = serialPort.Read(bytes, 0, serialPort.ReadBufferSize);
            string msg = Encoding.ASCII.GetString(bytes, 0, count);
            FireOnResponce(msg);
        }
        public override bool Connect()
        {
            try
            {
                if (!this.serialPort.IsOpen)
                {
                    this.serialPort.Open();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        public override void Disconnect()
        {
            if (this.serialPort.IsOpen)
            {
                this.serialPort.Close();
            }
        }
        public override bool Send(byte[] command)
        {
            bool res = true;
            try
            {
                this.serialPort.Write(command, 0, command.Length);
            }
            catch (Exception ex)
            {
                res = false;
            }
            return res;
        }
        public override string Receive()
        {
            throw new NotSupportedException();
        }
    }
}
