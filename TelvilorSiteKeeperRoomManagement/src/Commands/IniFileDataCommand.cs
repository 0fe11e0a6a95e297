/*
 * Downloads the room device's knet.ini over HTTP and turns its KEY=VALUE lines into an
 * IniFileData. GetFromDevice makes the request and reads the reply line by line, setting only the
 * fields whose keys it knows. Execute calls it and turns web and I/O failures into
 * RoomCommandException, the exception the room commands also throw.
 */
using System;
using System.IO;
using System.Net;
using Telvilor.SiteKeeper.RoomManagement.Exceptions;

namespace Telvilor.SiteKeeper.RoomManagement.Commands
{
    /// <summary>
    /// Reads the room's K-Net ini file from the device's web server, http://IP/knet.ini: lines of
    /// KEY=VALUE (sections and unknown keys are passed over) with MainDisplay, MaxLampHours,
    /// PowerQuery, LampHourQuery, OnMacro and OffMacro; a flag is on when its value is 1.
    /// </summary>
    public class IniFileDataCommand
    {
        private const string INI_FILE_URL = "http://{0}/knet.ini";
        /// <summary>
        /// Milliseconds: 5000 gives the request five seconds before GetResponse throws a
        /// WebException.
        /// </summary>
        private const int REQUEST_TIMEOUT = 5000;

        public class IniFileData
        {
            public string MainDisplayName { get; set; }
            public int MainDisplayMaxLampHours { get; set; }
            public bool ExistOnMacro { get; set; }
            public bool ExistOffMacro { get; set; }
            public bool ExistLampHourQuery { get; set; }
            public bool ExistPowerQuery { get; set; }
        }

        private readonly string ip;

        public IniFileDataCommand(string ip)
        {
            this.ip = ip;
        }

        /// <summary>
        /// Throws WebException when the device cannot be read.
        /// </summary>
        public IniFileData GetFromDevice()
        {
            WebRequest request = WebRequest.Create(string.Format(INI_FILE_URL, ip));
            request.Timeout = REQUEST_TIMEOUT;
            // MainDisplayName starts empty rather than null, so a file without MAINDISPLAY still
            // yields a string; the numbers default to 0 and the flags to false.
            IniFileData data = new IniFileData { MainDisplayName = string.Empty };
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int index = line.IndexOf('=');
                    // Skips lines with no '=' (index -1), such as "[Room]" section headers, and
                    // lines with an empty key such as "=1" (index 0).
                    if (index <= 0)
                        continue;
                    string value = line.Substring(index + 1).Trim();
                    // Keys are trimmed and upper-cased, so " MainDisplay = PROJ " matches
                    // MAINDISPLAY; a key that appears twice keeps its last value.
                    switch (line.Substring(0, index).Trim().ToUpper())
                    {
                        case "MAINDISPLAY":
                            data.MainDisplayName = value;
                            break;
                        case "MAXLAMPHOURS":
                            int hours;
                            // A value that does not parse, such as "abc", leaves hours at 0.
                            int.TryParse(value, out hours);
                            data.MainDisplayMaxLampHours = hours;
                            break;
                        case "POWERQUERY":
                            // Only an exact "1" after trimming turns a flag on; "yes", "true" or
                            // "01" leave it false.
                            data.ExistPowerQuery = value == "1";
                            break;
                        case "LAMPHOURQUERY":
                            data.ExistLampHourQuery = value == "1";
                            break;
                        case "ONMACRO":
                            data.ExistOnMacro = value == "1";
                            break;
                        case "OFFMACRO":
                            data.ExistOffMacro = value == "1";
                            break;
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Other exception types escape unchanged, and the original exception is kept as the inner
        /// exception.
        /// </summary>
        public IniFileData Execute()
        {
            try
            {
                return GetFromDevice();
            }
            catch (WebException ex)
            {
                throw new RoomCommandException("Can not read the ini file: " + ex.Message, ex);
            }
            catch (IOException ex)
            {
                throw new RoomCommandException("Can not read the ini file: " + ex.Message, ex);
            }
        }
    }
}
