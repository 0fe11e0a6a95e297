using System;
using System.IO;
using System.Linq;
using Telvilor.KNet.Connectivity;

namespace Telvilor.SiteKeeper.RoomManagement.Commands
{
    /// <summary>
    /// Managing MEM query commands and logging the reported value
    /// </summary>
    internal class MemCommand : RoomCommand
    {
        #region ctor

        public MemCommand(IPConnection connection, CompleteParserHandlerDelegate handler)
            : base(connection, handler)
        {
            Name = "MEM?";
        }

        #endregion
       
        public override void ParseResponse(string response)
        {
            if (!string.IsNullOrWhiteSpace(response))
            {
                
                    try
                    {
                        // The reply is split at the text "MEM", and the piece after its last
                        // occurrence is used.
                        if (response.ToUpper().Contains("MEM") &&
                            response.Split(new[] { "MEM" }, StringSplitOptions.None).Count() > 1)
                        {
                            //get and log the memstat
                            string memstat = response.Split(new[] { "MEM" }, StringSplitOptions.None).LastOrDefault();
                            if (!string.IsNullOrWhiteSpace(memstat))
                            {
                                // Only digits are kept, so "MEM 1,024 MB" logs "1024", and a tail
                                // without digits writes an empty value.
                                string stat = new string(memstat.Where(x => char.IsDigit(x)).ToArray());
                                string txtPath = Path.Combine(
                                    Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "MemLog.txt");
                                // Appends to the desktop file, creating it if absent; any write
                                // failure is swallowed by the catch below.
                                using (StreamWriter sw = new StreamWriter(txtPath, true))
                                    sw.Write(Environment.NewLine + DateTime.Now + " - MEM:" + stat);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                
            }
            // The handler always reports success, even when nothing was parsed or logged.
            if (_handler != null)
                _handler(true);
        }
    }

   
}
