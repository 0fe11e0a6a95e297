/*
 * Keeps one room device's state in step with the device over an IP connection, and sends it power
 * commands. Poll, turn-on and shutdown each run on their own BackgroundWorker. The first poll
 * creates the connection, the command table and a listener; turn-on and shutdown only reuse that
 * connection. ExecuteCommand sends one command at a time and blocks on commandEvent until the
 * listener's response or timeout callback sets it. The parse callbacks write flags such as
 * isOkHandshake, loginFails, secureOn and busyResponse, and PollRoom reads them after each command
 * to choose its next step. Unrequested lines that carry the alert marker are split into device,
 * group and text, and are raised through AlertArrived.
 */
namespace Telvilor.SiteKeeper.RoomManagement
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Net;
    using System.Threading;
    using System.Xml.Serialization;

    using Telvilor.KNet.Connectivity;
    using Telvilor.KNet.Connectivity.Exceptions;
    using Telvilor.SiteKeeper.RoomManagement.Commands;
    using Telvilor.SiteKeeper.RoomManagement.Exceptions;

    public sealed class Room
    {
        /// <summary>
        /// Trace switch that gates the error and info traces written from StopListen,
        /// InitConnection and ProcessAlertResponse.
        /// </summary>
        private static TraceSwitch roomSwitch = new TraceSwitch("KNetAlertListenSwitch", "Room Switch");

        /// <summary>
        /// Created by StartListen for the current connection; it passes every device line to
        /// ListenerResponseArrived and each command timeout to ListenerCommandTimeOut.
        /// </summary>
        private RoomDeviceListener listener;
        /// <summary>
        /// Manual-reset event that ExecuteCommand waits on. A response, a timeout or StopListen
        /// sets it, and ExecuteCommand resets it after each wait so the next command waits again.
        /// It is created in InitCommands, so it exists only after a connection was set up.
        /// </summary>
        private ManualResetEvent commandEvent;
        private readonly object commandLock = new object();
        /// <summary>
        /// Keyed by the same names that ExecuteCommand writes to listener.CurrentCommand; the
        /// listener callbacks use the name they get back to find the command.
        /// </summary>
        private Dictionary<string, RoomCommand> roomCommands;


        private int mainDisplayMaxLampHours;
        private IPConnection connection = null;

        private string devicePassword;

        /// <summary>
        /// Name of the command whose result last changed the statuses. It is empty after
        /// SetRoomStatusToError, which lets PollRoom set RoomStatus back to OK. NeedStatusUpdate
        /// compares each new result against it.
        /// </summary>
        private string mainDisplayCommand = string.Empty;

        /// <summary>
        /// Set from the Secure response; Login is sent only while it is true.
        /// </summary>
        private bool secureOn = false;

        /// <summary>
        /// Starts true so the first full poll logs in. Setting LoginPassword makes it true again,
        /// so the next poll sends the new password.
        /// </summary>
        private bool loginFails = true;

        /// <summary>
        /// Set only by StopListen and never cleared here, so once StopListen has run,
        /// ExecuteCommand sends nothing more on this instance.
        /// </summary>
        private bool isPollTerminated = false;

        /// <summary>
        /// True when the device answered BUSY or a parse failed with error code 6; ExecuteCommand
        /// then waits 10 seconds and sends the command one more time.
        /// </summary>
        private bool busyResponse = false;

        /// <summary>
        /// Result of the last Room_Status exchange; it is false after a Room_Status timeout.
        /// </summary>
        private bool isOkHandshake = false;

        /// <summary>
        /// Loaded lazily by SetIniFileData during a poll, or by HandleAlert. It supplies the main
        /// display name and flags saying which queries and macros the device supports.
        /// </summary>
        private IniFileDataCommand.IniFileData iniFileData;

        private BackgroundWorker backGroundPollWorker;

        private BackgroundWorker backGroundShutdownWorker;

        private BackgroundWorker backGroundTurnOnWorker;

        /// <summary>
        /// Raised for every parsed alert, whether or not it concerns the main display.
        /// </summary>
        public event AlertArrivedDelegate AlertArrived;

        /// <summary>
        /// The errorGroup argument is "LOGIN" for Login or Secure parse failures and
        /// "COMMUNICATION" otherwise.
        /// </summary>
        public event RoomErrorDelegate RoomError;

        public event PollRoomCompleteDelegate PollRoomComplete;

        #region Properties
        public string IP { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool Enabled { get; set; }

        public bool isHidden { get; set; }

        /// <summary>
        /// False until the ini data has been loaded by a poll or an alert.
        /// </summary>
        [XmlIgnore]
        public bool EnableTurnOn
        {
            get
            {
                if (iniFileData != null)
                    return iniFileData.ExistOnMacro;
                return false;
            }
        }

        [XmlIgnore]
        public bool EnableShutdown
        {
            get
            {
                if (iniFileData != null)
                    return iniFileData.ExistOffMacro;
                return false;
            }
        }

        [XmlIgnore]
        public StatusInfo RoomStatus { get; set; }

        [XmlIgnore]
        public StatusInfo MainDisplayStatus { get; set; }

        [XmlIgnore]
        public LampHourInfo LampHourBinding { get; set; }

        /// <summary>
        /// Setting a password only stores it and marks the login as failed; the password reaches
        /// the device on the next full poll, through ExecutesLoginCommands.
        /// </summary>
        [XmlIgnore]
        public string LoginPassword
        {
            get
            {
                return this.devicePassword;
            }

            set
            {
                this.loginFails = true;
                this.devicePassword = value;
            }
        }

        /// <summary>
        /// Multiplied by 1000 when the connection is created, so 5 becomes 5000. Poll and HandShake
        /// store a new value, but an existing connection is reused and keeps the old one.
        /// </summary>
        [XmlIgnore]
        public int ReceiveTimeOut { get; set; }

        [XmlIgnore]
        public int ConnectionPort { get; set; }

        #endregion

        /// <summary>
        /// Builds the room with fresh status objects. The lamp shows UNKNOWN "N/A" until ini data
        /// or a lamp reading arrives. The constructor wires the three workers; only the poll worker
        /// reports completion, through PollRoomComplete.
        /// </summary>
        public Room(string ip, string name, string description, string password, bool enabled)
        {
            this.IP = ip;
            this.Name = name;
            this.RoomStatus = new StatusInfo();
            this.devicePassword = password;
            this.Description = description;
            this.MainDisplayStatus = new StatusInfo();
            this.mainDisplayMaxLampHours = 0;
            this.LampHourBinding = new LampHourInfo();
            this.LampHourBinding.SetValue(Status.UNKNOWN, "N/A");
            this.Enabled = enabled;

            this.backGroundPollWorker = new BackgroundWorker();
            this.backGroundPollWorker.WorkerSupportsCancellation = true;
            this.backGroundPollWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backGroundPollWorker_RunWorkerCompleted);
            this.backGroundPollWorker.DoWork += new DoWorkEventHandler(this.backGroundPollWorker_DoWork);

            this.backGroundShutdownWorker = new BackgroundWorker();
            this.backGroundShutdownWorker.WorkerSupportsCancellation = true;
            this.backGroundShutdownWorker.DoWork += new DoWorkEventHandler(this.backGroundShutdownWorker_DoWork);

            this.backGroundTurnOnWorker = new BackgroundWorker();
            this.backGroundTurnOnWorker.WorkerSupportsCancellation = true;
            this.backGroundTurnOnWorker.DoWork += new DoWorkEventHandler(this.backGroundTurnOnWorker_DoWork);
        }

        /// <summary>
        /// An enabled room with empty settings. Polling it fails IPAddress.Parse, and
        /// InitConnection turns that into a room error status.
        /// </summary>
        public Room()
            : this(string.Empty, string.Empty, string.Empty, string.Empty, true)
        {

        }

        /// <summary>
        /// Copies only the configuration values; the statuses and connection state start fresh.
        /// </summary>
        public Room(Room source)
            : this(source.IP, source.Name, source.Description, source.LoginPassword, source.Enabled)
        {
        }

        /// <summary>
        /// Enabled rooms poll on the worker with argument false, which runs the full sequence in
        /// PollRoom. A call made while a poll is still running is dropped. For a disabled room,
        /// loadPoll fills placeholder statuses and raises PollRoomComplete at once, on the caller's
        /// thread.
        /// </summary>
        public void Poll(int receiveTimeout, int connectionPort, bool loadPoll)
        {
            if (Enabled)
            {
                this.ReceiveTimeOut = receiveTimeout;
                ConnectionPort = connectionPort;
                if (!this.backGroundPollWorker.IsBusy)
                    this.backGroundPollWorker.RunWorkerAsync(false);
            }
            else
            {
                if (loadPoll)
                {
                    RoomStatus.Status = Status.OK;
                    MainDisplayStatus.SetValue(Status.UNKNOWN, "N/A");
                    PollRoomComplete();
                }
            }
        }

        /// <summary>
        /// Runs the same worker with argument true, so PollRoom stops after Room_Status and Mem and
        /// skips login and display queries.
        /// </summary>
        public void HandShake(int receiveTimeout, int connectionPort)
        {
            if (Enabled)
            {
                this.ReceiveTimeOut = receiveTimeout;
                ConnectionPort = connectionPort;
                if (!this.backGroundPollWorker.IsBusy)
                    this.backGroundPollWorker.RunWorkerAsync(true);
            }
        }

        /// <summary>
        /// Does nothing until a poll has created the connection, because ShutdownRoom returns when
        /// connection is null.
        /// </summary>
        public void ShutDown()
        {
            if(!this.backGroundShutdownWorker.IsBusy)
                this.backGroundShutdownWorker.RunWorkerAsync();
        }

        public void TurnOn()
        {
            if (!this.backGroundTurnOnWorker.IsBusy)
                this.backGroundTurnOnWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Sets isPollTerminated first so that a command loop already running in ExecuteCommand
        /// returns instead of sending again. If listener.StopListen throws, the disconnect and the
        /// Set below are skipped.
        /// </summary>
        public void StopListen()
        {
            if (this.connection == null)
                return;
            try
            {
                isPollTerminated = true;
                this.listener.StopListen();
                this.connection.Disconnect();
                // A command waiting for the closed listener would wait for ever.
                this.commandEvent.Set();
            }
            catch (KNetIPConnectionException ex)
            {
                Tracing.WriteTrace(roomSwitch.TraceError, DateTime.Now, "StopListen", ex.Message);
            }
        }

        /// <summary>
        /// Cancellation is only requested. Each DoWork handler notices it after its command
        /// returns, because ExecuteCommand itself does not check it.
        /// </summary>
        public void StopAllProcess()
        {
            if (this.backGroundTurnOnWorker.WorkerSupportsCancellation)
                this.backGroundTurnOnWorker.CancelAsync();
            if (this.backGroundShutdownWorker.WorkerSupportsCancellation)
                this.backGroundShutdownWorker.CancelAsync();
            if (this.backGroundPollWorker.WorkerSupportsCancellation)
                this.backGroundPollWorker.CancelAsync();
        }

        /// <summary>
        /// Built through the parameterless constructor, so the copy has an empty password and its
        /// own workers. The copy and this room hold the same StatusInfo and LampHourInfo objects,
        /// so a status change made through one shows through the other.
        /// </summary>
        public Room Copy()
        {
            return new Room
            {
                Enabled = this.Enabled,
                RoomStatus = this.RoomStatus,
                Name = this.Name,
                IP = this.IP,
                MainDisplayStatus = this.MainDisplayStatus,
                LampHourBinding = this.LampHourBinding,
                Description = this.Description
            };
        }

        /// <summary>
        /// A RoomCommandException becomes a RoomError unless cancellation was requested, in which
        /// case the run ends as cancelled and raises nothing. Other exception types end the worker
        /// with e.Error set.
        /// </summary>
        private void backGroundPollWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.PollRoom((bool)e.Argument);
            }
            catch (RoomCommandException ex)
            {
                if (this.backGroundPollWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                if (this.RoomError != null)
                    this.RoomError(this.IP, ex.Message, "COMMUNICATION");
            }

            if(this.backGroundPollWorker.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// A cancelled poll raises no PollRoomComplete. A poll that failed with an error still
        /// raises it.
        /// </summary>
        private void backGroundPollWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
                return;

            if (this.PollRoomComplete != null)
                this.PollRoomComplete();
        }

        /// <summary>
        /// Same error and cancellation handling as the poll worker, but no completion handler is
        /// attached to this worker.
        /// </summary>
        private void backGroundTurnOnWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.TurnOnRoom();
            }
            catch (RoomCommandException ex)
            {
                if (this.backGroundTurnOnWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                if (this.RoomError != null)
                    this.RoomError(this.IP, ex.Message, "COMMUNICATION");
            }

            if(this.backGroundTurnOnWorker.CancellationPending)
                e.Cancel = true;
        }

        private void backGroundShutdownWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.ShutdownRoom();
            }
            catch (RoomCommandException ex)
            {
                if (this.backGroundShutdownWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                if (this.RoomError != null)
                    this.RoomError(this.IP, ex.Message, "COMMUNICATION");
            }

            if(this.backGroundShutdownWorker.CancellationPending)
                e.Cancel = true;
        }

        private void RoomStatusParseComplete(object result)
        {
            this.isOkHandshake = (bool)result;
        }

        /// <summary>
        /// Called with the parsed Login result; a false result marks the login as failed so the
        /// next full poll tries again.
        /// </summary>
        private void LoginParseComplete(object result)
        {
            this.loginFails = !(bool)result;
            if (this.loginFails)
            {
                this.MainDisplayStatus.SetValue(Status.UNKNOWN, "N/A");
                RoomError(this.IP, "Fails To login", "COMMUNICATION");
            }
        }

        /// <summary>
        /// Any Secure answer clears loginFails. When security is off, secureOn is false, so
        /// ExecutesLoginCommands skips Login, and later polls do not repeat the exchange.
        /// </summary>
        private void SecureParseComplete(object result)
        {         
            this.loginFails = false;
            this.secureOn = (bool)result;
        }

        private void MainDisplayMaxLampParseComplete(object result)
        {
        }

        /// <summary>
        /// The BUSY check reads MainDisplayStatus after SetStatuses, so it sees the new description
        /// only when NeedStatusUpdate allowed the update.
        /// </summary>
        private void DisplayStatusParseComplete(object displayStatus)
        {
            this.busyResponse = false;
            this.SetStatuses(displayStatus.ToString(), "Display_Status");
            if( MainDisplayStatus.Description.ToUpper().Equals("BUSY"))
                this.busyResponse = true;
        }

        /// <summary>
        /// The response is either a bare hour count or "STATUS,rest". In the second form, text
        /// before the comma that names no Status leaves the status UNKNOWN. The rest is either
        /// the hour count or a description. A description of "BUSY" marks the device as busy.
        /// </summary>
        private void DisplayLampHourParseComplete(object lampHour)
        {
            this.busyResponse = false;
            int mainDisplayLampHours;
            // Bare count, e.g. "1500" with a maximum of 2000: the lamp shows "75 % 1500H".
            if (int.TryParse(lampHour.ToString(), out mainDisplayLampHours))
            {
                this.SetLampHourPercentage(mainDisplayLampHours);
            }
            else
            {
                StatusInfo info = new StatusInfo();
                string str = lampHour.ToString();
                int index = str.IndexOf(",", 0);
                // Requiring index > 0 ignores text that starts with a comma. Text with nothing
                // after the comma leaves every status untouched.
                if (index > 0)
                {
                    string statusText = str.Substring(0, index).Trim(Constants.DELIMITERS);
                    Status status;
                    // The text is upper-cased and this Enum.TryParse overload is case-sensitive,
                    // so only Status members whose names are all upper case can match; Waiting
                    // never does.
                    if (Enum.TryParse(statusText.ToUpper(), out status))
                        info.Status = status;
                    if (index + 1 < str.Length)
                    {
                        string valueText = str.Substring(index + 1).Trim(Constants.DELIMITERS);
                        if (int.TryParse(valueText, out mainDisplayLampHours))
                        {
                            // With "WARNING,1500", SetLampHourPercentage sets the lamp to OK with
                            // its percentage text, and SetStatuses below may then replace that
                            // status with WARNING.
                            this.SetLampHourPercentage(mainDisplayLampHours);
                        }
                        else
                        {
                            info.Description = valueText;
                            // Exact, case-sensitive match, unlike the upper-cased check in
                            // DisplayStatusParseComplete.
                            if (valueText == "BUSY")
                                this.busyResponse = true;
                        }

                        this.SetStatuses(info, "Display_Lamp_Life");
                    }
                }
            }
        }

        /// <summary>
        /// Shared by Turn_On and Turn_Off; a false parse result is reported as a room error.
        /// </summary>
        private void InvokeRoomError(object result)
        {
            if (!(bool)result)
                RoomError(this.IP, " parse fails. ", "COMMUNICATION");
        }

        /// <summary>
        /// Handles timeouts of both Secure and Login. It clears secureOn and sets loginFails so the
        /// next full poll repeats the whole login exchange.
        /// </summary>
        private void SecureTimeOutEventHandler()
        {
            this.loginFails = true;
            this.secureOn = false;
            this.MainDisplayStatus.SetValue(Status.UNKNOWN, "N/A");
            RoomError(this.IP, "Login command timeout", "COMMUNICATION");
        }

        /// <summary>
        /// Time and Mem results and timeouts change no state; their exchanges only release the
        /// waiting command.
        /// </summary>
        private void RoomTimeComplete(object result)
        { }

        private void RoomTimeTimeOut()
        { }

        private void MemComplete(object result)
        { }

        private void MemTimeOut()
        { }

        private void ListenerResponseArrived(string response, string commandName)
        {
            // Cleared on every line so that a stale BUSY from an earlier command cannot trigger a
            // retry of the current one.
            busyResponse = false;
            // Alerts do not set commandEvent, so a command waiting for its response keeps waiting.
            // Alerts are dropped while the room is disabled.
            if (IsAlertResponse(response))
            {
                if (!this.Enabled)
                    return;

                ProcessAlertResponse(response);
            }
            else
            {
                // A line that belongs to no current command is dropped without releasing the wait.
                if (string.IsNullOrEmpty(commandName))
                    return;
                try
                {
                    roomCommands[commandName].ParseResponse(response);
                }
                catch (RoomCommandException ex)
                {
                    // Runs the command's timeout handler so that the failed parse resets state
                    // just as a timeout would.
                    roomCommands[commandName].InvokeTimeOut();
                    if (ex.ErrorCode == 6)
                        busyResponse = true;

                    RoomError(this.IP, commandName + " parse fails. " + ex.ErrorCommandMessage, (commandName.Equals("Login") || commandName.Equals("Secure")) ? "LOGIN" : "COMMUNICATION");
                }

                // Releases ExecuteCommand after a parsed or failed response.
                this.commandEvent.Set();
            }
        }

        /// <summary>
        /// The error details carry only the command name. Setting the event lets ExecuteCommand go
        /// on to the next step of the poll.
        /// </summary>
        private void ListenerCommandTimeOut(string commandName)
        {
            roomCommands[commandName].InvokeTimeOut();
            RoomError(this.IP, commandName, "COMMUNICATION");
            this.commandEvent.Set();
        }

        /// <summary>
        /// Every command shares the one connection. The timeout handlers decide how each failure
        /// shows up: Room_Status clears isOkHandshake, Secure and Login reset the login,
        /// Display_Status sets the display to error, and the lamp queries set the lamp to "N/A".
        /// Turn_On and Turn_Off have no timeout handler attached.
        /// </summary>
        private void InitCommands()
        {
            this.roomCommands = new Dictionary<string, RoomCommand>();

            StatusCommand roomStatusCommand = new StatusCommand(this.connection, this.RoomStatusParseComplete);
            roomStatusCommand.TimeOutEvent += new RoomCommand.TimeOutCommandDelegate(this.RoomStatusTimeOut);

            SecureCommand secureCommand = new SecureCommand(this.connection, this.SecureParseComplete);
            secureCommand.TimeOutEvent += new RoomCommand.TimeOutCommandDelegate(this.SecureTimeOutEventHandler);
            
            LoginCommand loginCommand = new LoginCommand(this.connection, this.LoginParseComplete);
            loginCommand.TimeOutEvent += new RoomCommand.TimeOutCommandDelegate(this.SecureTimeOutEventHandler);
            
            DisplayStatusCommand displayStatusCommand = new DisplayStatusCommand(this.connection, this.DisplayStatusParseComplete);
            displayStatusCommand.TimeOutEvent += new RoomCommand.TimeOutCommandDelegate(this.SetDisplayStatusToError);
            
            DisplayLampHourCommand displayLampHourCommand = new DisplayLampHourCommand(this.connection, this.DisplayLampHourParseComplete);
            displayLampHourCommand.TimeOutEvent += new RoomCommand.TimeOutCommandDelegate(this.SetDisplayLampHourToNotAvailable);
            
            MaxLampHourCommand maxLampHourCommand = new MaxLampHourCommand(this.connection, this.MainDisplayMaxLampParseComplete);
            maxLampHourCommand.TimeOutEvent += new RoomCommand.TimeOutCommandDelegate(this.SetDisplayLampHourToNotAvailable);
            
            ShutdownCommand shutdownRoomCommand = new ShutdownCommand(this.connection, this.InvokeRoomError);

            TurnOnCommand turnOnRoomCommand = new TurnOnCommand(this.connection, this.InvokeRoomError);

            TimeCommand timeCommand = new TimeCommand(this.connection, this.RoomTimeComplete);
            timeCommand.TimeOutEvent += new RoomCommand.TimeOutCommandDelegate(this.RoomTimeTimeOut);
            
            MemCommand memCommand = new MemCommand(this.connection, this.MemComplete);
            memCommand.TimeOutEvent += new RoomCommand.TimeOutCommandDelegate(this.MemTimeOut);

            this.roomCommands.Add("Room_Status", roomStatusCommand);
            this.roomCommands.Add("Display_Status", displayStatusCommand); 
            this.roomCommands.Add("Display_Lamp_Life", displayLampHourCommand);         
            this.roomCommands.Add("Turn_Off", shutdownRoomCommand);
            this.roomCommands.Add("Turn_On", turnOnRoomCommand);
            this.roomCommands.Add("Max_Lamp_Life", maxLampHourCommand);
            this.roomCommands.Add("Secure", secureCommand);
            this.roomCommands.Add("Login", loginCommand);
            this.roomCommands.Add("Time", timeCommand);
            this.roomCommands.Add("Mem", memCommand);

            this.commandEvent = new ManualResetEvent(false);
        }

        /// <summary>
        /// Reuses the existing connection unless isForce is set. If connecting fails, or the IP
        /// cannot be parsed, the room is marked as errored. The method then returns true only if an
        /// earlier connection object still exists.
        /// </summary>
        private bool InitConnection(bool isForce)
        {
            if (this.connection != null && !isForce)
            {
                return true;
            }
            try
            {
                // If the IPConnection constructor throws, the field keeps its earlier value. If
                // InitCommands or StartListen throws instead, the new connection is already
                // stored, so the method still returns true.
                this.connection = new IPConnection(IPAddress.Parse(this.IP), (ReceiveTimeOut * 1000), ConnectionPort);
                this.InitCommands();
                this.StartListen();
            }
            catch (Exception ex) when (ex is KNetIPConnectionException || ex is FormatException)
            {
                this.SetRoomStatusToError();
                Tracing.WriteTrace(roomSwitch.TraceError, DateTime.Now, "InitDeviceConnection", ex.Message);
            }

            if (this.connection != null)
                return true;

            return false;
        }

        private void StartListen()
        {
            this.listener = new RoomDeviceListener(this.connection);
            this.listener.ResponseArrived += new RoomDeviceListener.ResponseArrivedDelegate(this.ListenerResponseArrived);
            this.listener.CommandTimeOut += new RoomDeviceListener.TiemoutCommandDelegate(this.ListenerCommandTimeOut);
            this.listener.StartListen();
        }

        /// <summary>
        /// Secure must run first because its response sets secureOn; the password is sent as the
        /// Login command's text.
        /// </summary>
        private void ExecutesLoginCommands()
        {
            this.ExecuteCommand("Secure");

            if (!this.secureOn) 
                return;

            (this.roomCommands["Login"] as LoginCommand).SetCommandName(this.devicePassword);
            this.ExecuteCommand("Login");
        }

        private void ExecuteCommand(string commandName)
        {
            this.ExecuteCommand(commandName, null);
        }

        /// <summary>
        /// At most two attempts; the second, sent after a 10-second pause, happens only when the
        /// first answer was busy. The lock is held through the pause and the wait, so another
        /// worker's command waits meanwhile.
        /// </summary>
        private void ExecuteCommand(string commandName, string[] parameters)
        {
            // The poll, turn on and shutdown workers share the listener and commandEvent, so their
            // commands take turns.
            lock (this.commandLock)
            for (int i = 0; i < 2; i++)
            {
                if (i != 0)
                    Thread.Sleep(10000);

                if(isPollTerminated)
                    return;

                // The listener hands this name back with the response or timeout, and the
                // callbacks use it to find the command.
                this.listener.CurrentCommand = commandName;
                try
                {
                    if (parameters != null)
                        this.roomCommands[commandName].Execute(parameters);
                    else
                        this.roomCommands[commandName].Execute();
                }
                catch (RoomCommandException)
                {
                    // Reset clears any Set that arrived early, so the next command does not return
                    // before its own answer.
                    this.listener.CurrentCommand = string.Empty;
                    this.commandEvent.Reset();
                    return;
                }

                // Blocks until ListenerResponseArrived, ListenerCommandTimeOut or StopListen calls
                // Set.
                this.commandEvent.WaitOne();
                this.commandEvent.Reset();

                if (!this.busyResponse)
                    return;
            }
        }

        /// <summary>
        /// Each step reads flags set by the callbacks of the previous command. If Execute throws
        /// for Room_Status, isOkHandshake keeps its value from the last exchange.
        /// </summary>
        private void PollRoom(bool isHandshakePoll)
        {
            if (!this.InitConnection(false))
                return;

            this.ExecuteCommand("Room_Status");
            if (!this.isOkHandshake)
            {
                this.SetRoomStatusToError();
            }
            else
            {
                // While a display command owns the room status, that command's results keep
                // setting it, so it is not forced to OK here.
                if (string.IsNullOrEmpty(this.mainDisplayCommand))
                    RoomStatus.SetValue(Status.OK, string.Empty);

                this.ExecuteCommand("Mem");

                if (isHandshakePoll)
                    return;

                // The ini data is fetched again until it supplies a display name, because the
                // display commands need that name.
                if (iniFileData == null || string.IsNullOrEmpty(iniFileData.MainDisplayName))
                    this.SetIniFileData();

                if (this.loginFails) 
                    this.ExecutesLoginCommands();

                // Both display queries depend on flags from the ini data, so they are skipped when
                // the ini data is missing.
                if (iniFileData != null && iniFileData.ExistPowerQuery)
                    this.ExecuteCommand("Display_Status");

                if (iniFileData != null && iniFileData.ExistLampHourQuery)
                    this.ExecuteCommand("Display_Lamp_Life");
            }
        }

        /// <summary>
        /// The command text is the abbreviated day name, then day.month.year, then 24-hour time.
        /// The day name follows the current culture. The check below reads the last Room_Status
        /// result, because the Time callback sets nothing.
        /// </summary>
        private void SetTime(DateTime dateTime)
        {
            if (!InitConnection(false))
                return;
            this.ExecuteCommand("Time", new string[]{ dateTime.ToString("ddd, dd.MM.yyyy, HH:mm:ss")});

            if (!this.isOkHandshake)
            {
                this.SetRoomStatusToError();
            }
        }

        /// <summary>
        /// Uses only a connection made by an earlier poll and never creates one.
        /// </summary>
        private void TurnOnRoom()
        {
            if (connection == null)
                return;

            ExecuteCommand("Turn_On");
        }

        private void ShutdownRoom()
        {
            if (this.connection == null)
                return;

            this.ExecuteCommand("Turn_Off");
        }

        /// <summary>
        /// On success, the display and lamp statuses move to Waiting or "N/A" according to the
        /// supported queries. The main display name is then given to the three display commands,
        /// which must exist, so this runs only after InitConnection.
        /// </summary>
        private void SetIniFileData()
        {
            try
            {
                iniFileData = new IniFileDataCommand(IP).Execute();

            }
            catch (RoomCommandException ex)
            {
                this.MainDisplayStatus.SetValue(Status.UNKNOWN, "N/A");
                this.RoomError(this.IP, ex.Message, "COMMUNICATION");
                return;
            }

            if (this.iniFileData == null || string.IsNullOrEmpty(this.iniFileData.MainDisplayName))
            {
                this.MainDisplayStatus.SetValue(Status.UNKNOWN, "N/A");
                this.RoomError(this.IP, "Can not get main display port name from ini file.", "COMMUNICATION");
            }
            else
            {
                if (iniFileData.ExistLampHourQuery)
                    this.LampHourBinding.SetValue(Status.Waiting, "Waiting");
                else
                    this.LampHourBinding.SetValue(Status.UNKNOWN, "N/A");
                if (iniFileData.ExistPowerQuery)
                    this.MainDisplayStatus.SetValue(Status.Waiting, string.Empty);
                else
                    this.MainDisplayStatus.SetValue(Status.UNKNOWN, "N/A");
                (this.roomCommands["Display_Lamp_Life"] as DisplayLampHourCommand).DisplayName = iniFileData.MainDisplayName;
                (this.roomCommands["Display_Status"] as DisplayStatusCommand).DisplayName = iniFileData.MainDisplayName;
                (this.roomCommands["Max_Lamp_Life"] as MaxLampHourCommand).DisplayName = iniFileData.MainDisplayName;
            }
        }

        private void SetDisplayLampHourToNotAvailable()
        {
            this.LampHourBinding.SetValue(Status.UNKNOWN, "N/A");
        }

        /// <summary>
        /// Recording "Display_Status" as the owning command lets the next display status reply pass
        /// NeedStatusUpdate. Until then, PollRoom leaves RoomStatus at ERROR.
        /// </summary>
        private void SetDisplayStatusToError()
        {
            this.mainDisplayCommand = "Display_Status";
            this.MainDisplayStatus.SetValue(Status.ERROR, string.Empty);
            RoomStatus.SetValue(Status.ERROR, "No communication");
        }

        #region timeout events

        private void RoomStatusTimeOut()
        {
            this.isOkHandshake = false;
        }

        #endregion

        /// <summary>
        /// Clearing mainDisplayCommand lets the next successful Room_Status reply set RoomStatus to
        /// OK in PollRoom.
        /// </summary>
        private void SetRoomStatusToError()
        {
            this.mainDisplayCommand = string.Empty;
            this.MainDisplayStatus.SetValue(Status.UNKNOWN, "N/A");
            this.LampHourBinding.SetValue(Status.UNKNOWN, "N/A");
            RoomStatus.SetValue(Status.ERROR, "No communication");
        }

        /// <summary>
        /// StatusInfo.SetValue turns the reply text into a status, which the overload below then
        /// applies.
        /// </summary>
        private void SetStatuses(string info, string command)
        {
            StatusInfo statusInfo = new StatusInfo();
            statusInfo.SetValue(info);
            this.SetStatuses(statusInfo, command);
        }

        /// <summary>
        /// An accepted result makes its command the owner and marks the room OK. For lamp results
        /// only the status is copied; the lamp description comes from SetLampHourPercentage.
        /// </summary>
        private void SetStatuses(StatusInfo statusInfo, string command)
        {
            if (!this.NeedStatusUpdate(statusInfo.Status, command))
                return;

            this.mainDisplayCommand = command;
            RoomStatus.SetValue(Status.OK, string.Empty);

            if (!command.Equals("Display_Lamp_Life"))
                this.MainDisplayStatus.SetValue(statusInfo);

            if (command.Equals("Display_Lamp_Life"))
                this.LampHourBinding.Status = statusInfo.Status;
        }

        private void SetLampHourPercentage(int mainDisplayLampHours)
        {
            // iniFileData is not null here: the lamp query runs only when it exists, and
            // HandleAlert checks it before routing LAMPHOUR. Integer division truncates, so 1999
            // of 2000 hours shows 99 %; 2500 of 2000 is capped and shows "100 % 2500H".
            if (mainDisplayLampHours < 0 || this.iniFileData.MainDisplayMaxLampHours <= 0)
            {
                this.LampHourBinding.SetValue(Status.ERROR, "N/A");
            }
            else
            {
                int mainDisplayPercentage = (mainDisplayLampHours * 100) / iniFileData.MainDisplayMaxLampHours;
                if (mainDisplayPercentage > 100)
                    mainDisplayPercentage = 100;
                this.LampHourBinding.Description = mainDisplayPercentage + " % " + mainDisplayLampHours + "H";
                this.LampHourBinding.Status = Status.OK;
            }
        }

        /// <summary>
        /// A result from the owning command always passes. A result from another command is refused
        /// while the display is UNKNOWN, unless the owner is the COMMUNICATION alert. It is also
        /// refused while the display is WARNING, unless the new status is OK. So a lamp ERROR
        /// arriving after a display WARNING is ignored.
        /// </summary>
        private bool NeedStatusUpdate(Status currentStatus, string currentCommand)
        {
            if (!this.mainDisplayCommand.Equals(currentCommand))
            {
                if (this.MainDisplayStatus.Status == Status.UNKNOWN && this.mainDisplayCommand != "COMMUNICATION")
                    return false;
                if (this.MainDisplayStatus.Status == Status.WARNING && currentStatus != Status.OK)
                    return false;
            }

            return true;
        }

        private bool IsAlertResponse(string response)
        {
            return response != null && response.Contains("@ALERT");
        }

        private void ProcessAlertResponse(string response)
        {
            Tracing.WriteTrace(roomSwitch.TraceInfo, DateTime.Now, "ParseAlert", "alert " + response);

            response = this.GetAlertPart(response);
            string alertDevice = string.Empty;
            int index = response.IndexOf(" ") + 1;
            int nextIndex;
            if (index < response.Length)
            {
                nextIndex = response.IndexOf(",", index);
                if (nextIndex > index)
                {
                    alertDevice = response.Substring(index, nextIndex - index);

                    string alertGroup = string.Empty;
                    index = nextIndex + 1;
                    nextIndex = response.IndexOf(",", index);
                    if (nextIndex > index)
                    {
                        alertGroup = response.Substring(index, nextIndex - index);

                        string alert = string.Empty;
                        index = nextIndex + 1;
                        nextIndex = response.Length;
                        if (nextIndex > index)
                        {
                            alert = response.Substring(index, nextIndex - index);

                            // A blank text with a non-blank device or group turns their
                            // concatenation into the text. The device and group then become empty,
                            // so HandleAlert routes nothing and raises AlertArrived with an empty
                            // group.
                            if (string.IsNullOrWhiteSpace(alert))
                            {
                                if (string.IsNullOrWhiteSpace(alertDevice) && string.IsNullOrWhiteSpace(alertGroup))
                                {
                                    return;
                                }
                                else 
                                {
                                    alert = alertDevice + alertGroup;
                                    alertDevice = string.Empty;
                                    alertGroup = string.Empty;
                                }

                            }

                            this.HandleAlert(alertDevice, alertGroup, alert);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops anything before the marker; callers pass only responses that contain it.
        /// </summary>
        private string GetAlertPart(string response)
        {
            if (!string.IsNullOrEmpty(response))
            {
                int index = response.IndexOf("@ALERT");
                return response.Substring(index);
            }
            else
            {
                return string.Empty;
            }
        }

        private void HandleAlert(string alertDevice, string alertGroup, string alert)
        {
            try
            {
                // Failures while loading the ini data are ignored, so the alert is still raised
                // without routing. The outer catch also swallows exceptions thrown by AlertArrived
                // subscribers.
                if (alert != null)
                {
                    if (iniFileData == null)
                    {
                        try
                        {
                            iniFileData = new IniFileDataCommand(IP).GetFromDevice();
                        }
                        catch
                        {
                        }
                    }

                    // Only the alert device is upper-cased, so routing happens only when
                    // MainDisplayName is stored in upper case.
                    if (this.iniFileData != null && !string.IsNullOrEmpty(iniFileData.MainDisplayName) && alertDevice != null && alertDevice.ToUpper().Equals(this.iniFileData.MainDisplayName) && !string.IsNullOrEmpty(alertGroup))
                    {
                        switch (alertGroup.ToUpper())
                        {
                            case "POWER":
                                this.DisplayStatusParseComplete(alert);
                                break;
                            case "LAMPHOUR":
                                this.DisplayLampHourParseComplete(alert);
                                break;
                            case "COMMUNICATION":
                                this.SetStatuses(alert, "COMMUNICATION");
                                break;
                        }
                    }

                    StatusInfo alertStatusInfo = new StatusInfo();
                    alertStatusInfo.Port = alertDevice;
                    alertStatusInfo.SetValue(alert);
                    AlertArrived(this.IP, alertGroup, alertStatusInfo);
                }
            }
            catch
            {
            }
        }

        public override bool Equals(object obj)
        {
            Room room = obj as Room;
            if (room == null)
                return false;

            return Equals(room);
        }

        /// <summary>
        /// Compares only the configuration values; the password and the statuses are not part of
        /// equality.
        /// </summary>
        public bool Equals(Room room)
        {
            if (Description != room.Description)
                return false;

            if (IP != room.IP)
                return false;

            if (Name != room.Name)
                return false;

            if (Enabled != room.Enabled)
                return false;

            if (isHidden != room.isHidden)
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public delegate void AlertArrivedDelegate(string ip, string alertGroup, StatusInfo alert);

        public delegate void PollRoomCompleteDelegate();

        public delegate void RoomErrorDelegate(string ip, string details, string errorGroup);
    }
}
