using System;
using System.IO;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Telvilor.KNet.Connectivity
{
    public class KNetCommand
    {
        public delegate void ResponseEventHandler(string response);
        public event ResponseEventHandler OnResponse;
        public event ResponseEventHandler OnError;

        public delegate void CommandReplyArrivedHandler(string response);
        public event CommandReplyArrivedHandler OnCommandReplyArrived;        
        
        private KNetConnection connection = null;
        private byte[] fileData = null;
        private string fileName = "";
        public KNetCommand(KNetConnection connection)
        {
            this.connection = connection;            
            this.connection.OnResponse += new KNetConnection.ResponseEventHandler(connection_OnResponse);
        }
        private void connection_OnResponse(string response)
        {
            // Checks are plain substring matches, so "LOAD" with "READY" starts packet upload and
            // "LOAD" with "OK" ends the file; "ERR" is raised separately and every response is
            // forwarded.
            if (response.Contains("LOAD"))
            {
                if (response.Contains("READY"))
                {
                    if (fileData != null)
                    {
                        // Packets carry at most 54 data bytes each.
                        splitAndSendPackets(this.fileData, 54); 
                    }
                }
                else if (response.Contains("OK"))
                {
                    this.connection_OnCommandReplyArrived(this.fileName);
                }
            }
            if (response.Contains("ERR"))
            {
                if (OnError != null)
                {
                    OnError(response);
                }
            }
            if (null != OnResponse)
            {
                OnResponse(response);
            }
            
        }
        private void connection_OnCommandReplyArrived(string response)
        {
            // Removing a freshly created delegate works because delegates compare equal by target
            // and method, so this instance stops hearing later responses until its next SendFile.
            this.connection.OnResponse -= new KNetConnection.ResponseEventHandler(connection_OnResponse);
            if (OnCommandReplyArrived != null)
            {
                OnCommandReplyArrived(this.fileName);
            }
            
        }
        /// <summary>
        /// Sends a single command to K-Net.
        /// </summary>
        /// <param name="command">Command string to be sent. For example "#LIST?\r"</param>
        public void Send(string command)
        {
            connection.Send(command);
        }
        /// <summary>
        /// Sends a file to K-Net. Reads the file and sends the #LOAD command; the 54byte packets are sent 
        /// once K-Net reports it is ready, and OnCommandReplyArrived is fired when K-Net confirms the load.
        /// </summary>
        /// <param name="fileName">File name to be sent to K-Net</param>
        /// <returns>True if the file was read and the #LOAD command was sent. False if for exampel 
        /// there were problems reading the file.</returns>
        public bool SendFile(string fileName)
        {
            // Listens again after an earlier load ended, and only once.
            this.connection.OnResponse -= new KNetConnection.ResponseEventHandler(connection_OnResponse);
            this.connection.OnResponse += new KNetConnection.ResponseEventHandler(connection_OnResponse);
            bool res = true;
            FileStream filestream = null;
            BinaryReader binReader = null;
            try
            {
                
                filestream = File.OpenRead(fileName);
                binReader = new BinaryReader(filestream);
                // The whole file is read into memory; the int cast limits it to files under 2 GB.
                this.fileData = binReader.ReadBytes((int)binReader.BaseStream.Length);
                //sending #LOAD xxx by,length\r command
                //remove path from file if one was sent
                if (fileName.LastIndexOf("\\") >= 0)
                {
                    int lastIndexOf = fileName.LastIndexOf("\\");
                    fileName = fileName.Substring(lastIndexOf + 1, fileName.Length - (lastIndexOf + 1));
                }
                this.fileName = fileName;
                // The length sent is the full byte count, e.g. "#LOAD index.htm,120\r" for a
                // 120-byte file.
                connection.Send("#LOAD " + fileName + "," + this.fileData.Length + "\r");  

            }
            catch (Exception ex)
            {
                res = false;
            }
            finally
            {
                if (binReader != null)
                {
                    binReader.Close();
                }
                if (filestream != null)
                {
                    filestream.Close();
                }
            }
            // Done as in new API we don't know that the response is ready
            Thread.Sleep(1000);
            
            return res;
        }

        private void splitAndSendPackets(byte[] bytes, int packetSize)
        {
            int fileLength = bytes.Length;
            // Rounds up: 120 bytes at 54 per packet gives 2 full packets plus one of 12, so 3.
            int numOfPackets = (fileLength / packetSize);
            if (fileLength % packetSize != 0)
            {
                numOfPackets++;
            }
            for (int packetNum = 0; packetNum < numOfPackets; packetNum++)
            {
                byte[] packet = GetPacket(packetNum + 1, bytes, packetNum * packetSize, packetSize);
                Console.Out.WriteLine("Sending packet #: " + (packetNum + 1).ToString() + "/" + numOfPackets.ToString());
                connection.Send(packet);
            }
        }
        /// <summary>
        /// Layout: 2-byte id, 2-byte length (data + 2), data, 2-byte checksum, all high byte first;
        /// ids start at 1.
        /// </summary>
        private byte[] GetPacket(int id, byte[] array, int offset, int length)
        {
            
            // The last packet is shortened to the bytes left, e.g. offset 108 of 120 gives 12.
            if (offset + length > array.Length)
            {
                length = array.Length - offset;
            }
            byte[] packet = new byte[length + 6];
            int cs = 0;
            byte[] idBytes = GetTwoByteFromInt(id);
            byte[] lengthBytes = GetTwoByteFromInt(length + 2);
            packet[0] = idBytes[0];
            packet[1] = idBytes[1];
            packet[2] = lengthBytes[0];
            packet[3] = lengthBytes[1];
            for (int i = offset; i < offset + length; i++)
            {
                packet[i - offset + 4] = array[i];
                // The checksum is the plain sum of data bytes; GetTwoByteFromInt keeps only its
                // low 16 bits.
                cs += array[i];
            }
            byte[] csBytes = GetTwoByteFromInt(cs);
            packet[length + 6 - 2] = csBytes[0];
            packet[length + 6 - 1] = csBytes[1];
            return packet;
        }

        /// <summary>
        /// Big-endian split: 300 becomes {1, 44}. Values of 65536 or more lose their high part
        /// through the byte cast.
        /// </summary>
        private byte[] GetTwoByteFromInt(int num)
        {
            byte[] arr = new byte[2];
            arr[0] = (byte)(num / 256);
            arr[1] = (byte)(num % 256);
            return arr;
        }
    }
}
