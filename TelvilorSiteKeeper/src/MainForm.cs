/*
 * Binds the window to two shared objects: the site tree and room grid to Manager.Instance, and the
 * event log grid to DBManager.Instance. Selecting a tree node or changing a filter control sends a
 * list of room IPs and the RoomFilter to Manager, and the grid is then redrawn from
 * Manager.GridRooms. Manager and ExcelExporter events are handled through InvokeRequired checks:
 * calls from other threads are re-posted to the window's thread with BeginInvoke, and nothing
 * happens once the form is disposed. The File commands load and save the configuration through
 * streams, and first ask to save when it differs from the open file. A successful admin login
 * enables the Passwords menu item, and AddRoom reads that same item to decide whether the room's
 * password goes into the database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telvilor.SiteKeeper.DB;
using Telvilor.SiteKeeper.DB.Exceptions;
using Telvilor.SiteKeeper.Dialogs;
using Telvilor.SiteKeeper.Localization;
using Telvilor.SiteKeeper.Management;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.RoomManagement.Exceptions;

namespace Telvilor.SiteKeeper
{
    /// <summary>
    /// The main window: the tree of sites and rooms, the room list with its filter, and the
    /// configuration file.
    /// </summary>
    public partial class MainForm : Form, ILocalazible
    {
        /// <summary>
        /// Pairs of description and pattern, separated by bars, shared by the open and save dialogs
        /// for configuration files.
        /// </summary>
        private const string FILE_FILTER = "SiteKeeper configuration (*.xml)|*.xml|All files (*.*)|*.*";
        /// <summary>
        /// Shown both when Manager refuses a new site and when a rename is refused or blank.
        /// </summary>
        private const string MESS_SITE_TAKEN = "A site with this name already exists.";
        private const string MESS_SAVE_CHANGES = "Save the changes to the configuration?";
        private const string MESS_EXPORT_COMPLETE = "The event log is exported.";
        private const string MESS_EXPORT_FAILED = "The event log could not be exported.";
        /// <summary>
        /// Holds a single entry, so the export dialog offers only .xls files.
        /// </summary>
        private const string EXPORT_FILTER = "Excel files (*.xls)|*.xls";
        /// <summary>
        /// Role name passed to DBManager.AdminLogin along with the typed password.
        /// </summary>
        private const string ADMIN_ROLE = "ADMIN";
        /// <summary>
        /// Shown when AdminLogin returns false without throwing.
        /// </summary>
        private const string MESS_WRONG_PASSWORD = "Wrong password.";

        /// <summary>
        /// The room list's message column, by DBManager.MessageStatus.
        /// </summary>
        private static readonly string[] MESSAGE_STATUS_TEXTS = { "Unread", "Read", "None" };

        /// <summary>
        /// Combining with Application.StartupPath keeps the path next to the executable rather than
        /// in the working directory; its AlertTypes fill the log filter's controls in the
        /// constructor.
        /// </summary>
        private readonly AlertGroupManager alertGroupManager = new AlertGroupManager(Path.Combine(Application.StartupPath, "AlertGroups.xml"));

        /// <summary>
        /// Shows a message box; tests put their own answer in its place.
        /// </summary>
        internal static Func<string, MessageBoxButtons, DialogResult> ShowMessage =
            (text, buttons) => MessageBox.Show(text, "SiteKeeper", buttons);

        /// <summary>
        /// The open configuration file; null for a new configuration.
        /// </summary>
        internal string ConfigurationPath { get; private set; }

        /// <summary>
        /// Subscribes to the shared Manager and ExcelExporter events, seeds the room filter and
        /// builds the tree; the steps run in this order because each one needs the controls and the
        /// filter set up before it.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // Localize sets texts on controls that InitializeComponent creates, so it must come
            // after it.
            Localize();
            // The tray icon reuses the window's own icon.
            notifyIcon.Icon = Icon;
            // The filter starts open, so a room just added shows before its first poll.
            Manager.Instance.RoomFilter = new RoomFilter();
            // Every Status value is added checked, so the list copied into the filter below starts
            // with all statuses and no room is hidden by status.
            foreach (Status status in Enum.GetValues(typeof(Status)))
                clbStatusFilter.Items.Add(status, true);
            Manager.Instance.RoomFilter.Statuses = clbStatusFilter.CheckedItems.Cast<Status>().ToList();
            // These handlers may be called from worker threads; each one passes its work on to the
            // window's thread.
            Manager.Instance.RefreshRequired += Manager_RefreshRequired;
            Manager.Instance.DeviceRequestCompleteEvent += Manager_DeviceRequestComplete;
            Manager.Instance.DeviceAlertResponseEvent += Manager_DeviceAlertResponse;
            Manager.Instance.DeviceRequestErrorEvent += Manager_DeviceRequestError;
            ExcelExporter.Instance.ExportComplete += ExcelExporter_ExportComplete;
            // The shared instances keep their subscribers, so without this unsubscribe they would
            // go on calling the handlers of a disposed form.
            Disposed += (sender, e) =>
            {
                Manager.Instance.RefreshRequired -= Manager_RefreshRequired;
                Manager.Instance.DeviceRequestCompleteEvent -= Manager_DeviceRequestComplete;
                Manager.Instance.DeviceAlertResponseEvent -= Manager_DeviceAlertResponse;
                Manager.Instance.DeviceRequestErrorEvent -= Manager_DeviceRequestError;
                ExcelExporter.Instance.ExportComplete -= ExcelExporter_ExportComplete;
            };
            // Any change in the log filter controls reads the log again.
            logFilter.OnFilterChange += RefreshLog;
            logFilter.InitControls(alertGroupManager.AlertTypes);
            // BuildSiteTree selects the root, and the AfterSelect handler then fills the room grid
            // for the first time.
            BuildSiteTree();
            // Called again after File > New and after a configuration is opened.
            Manager.Instance.RefreshHandshakeTimer();
        }

        /// <summary>
        /// Null when the grid has no current row or its bound item is not a Room.
        /// </summary>
        internal Room SelectedRoom
        {
            get { return dgvRooms.CurrentRow == null ? null : dgvRooms.CurrentRow.DataBoundItem as Room; }
        }

        #region Sites

        /// <summary>
        /// The root node holds the configuration's sites, each site its rooms; a room's check box
        /// shows whether it is enabled.
        /// </summary>
        internal void BuildSiteTree()
        {
            // The tree is always rebuilt from Manager's data, so callers run this after every
            // change to sites or rooms.
            tvSites.Nodes.Clear();
            // The root node has no Tag; ShowSelectedRooms recognises it by its null Parent, and
            // RenameNode passes its text to RenameSite.
            TreeNode root = tvSites.Nodes.Add(Manager.Instance.GetConfigurationRoot());
            foreach (Site site in Manager.Instance.GetConfigurationSites())
            {
                // The Tag holds the Site, and the handlers test the Tag's type to tell site nodes
                // from room nodes.
                TreeNode siteNode = root.Nodes.Add(site.SiteName);
                siteNode.Tag = site;
                foreach (Room room in site.Rooms)
                {
                    TreeNode roomNode = siteNode.Nodes.Add(room.Name + " (" + room.IP + ")");
                    roomNode.Tag = room;
                    // Setting Checked raises BeforeCheck and AfterCheck, which need the Tag to be
                    // a Room already; that is why the Tag is assigned on the line before.
                    roomNode.Checked = room.Enabled;
                }
            }
            // Expands every level, so each site's rooms are visible without clicking.
            root.ExpandAll();
            // Selecting the new root shows its rooms (AfterSelect).
            tvSites.SelectedNode = root;
        }

        /// <summary>
        /// Shows the rooms of the selected node, narrowed by the room filter.
        /// </summary>
        internal void ShowSelectedRooms()
        {
            // Chooses the IPs to show: all configured rooms for the root or no selection, a site's
            // rooms for a site node, and a single IP for a room node.
            TreeNode node = tvSites.SelectedNode;
            List<string> ips;
            if (node == null || node.Parent == null)
                ips = Manager.Instance.GetConfigurationRoomIps();
            else if (node.Tag is Site)
                ips = ((Site)node.Tag).Rooms.Select(x => x.IP).ToList();
            else
                ips = new List<string> { ((Room)node.Tag).IP };
            // RefreshRoomGrid reads Manager.GridRooms, so it runs only after both RefreshRooms
            // calls.
            Manager.Instance.RefreshRooms(ips);
            Manager.Instance.RefreshRooms();
            RefreshRoomGrid();
        }

        /// <summary>
        /// Expects a trimmed name; an empty name returns false with no message, and a name Manager
        /// refuses shows MESS_SITE_TAKEN. Only a success rebuilds the tree.
        /// </summary>
        internal bool AddSite(string name)
        {
            if (name.Length == 0)
                return false;
            if (!Manager.Instance.AddSite(name))
            {
                ShowMessage(MESS_SITE_TAKEN, MessageBoxButtons.OK);
                return false;
            }
            BuildSiteTree();
            return true;
        }

        /// <summary>
        /// Renames a site, or the root when node is the root.
        /// </summary>
        internal bool RenameNode(TreeNode node, string name)
        {
            // After trimming, a blank name ends in the same message and false result as a name
            // RenameSite refuses; RenameSite is not called for a blank name.
            name = name.Trim();
            // The node's current text is the old name: the site name for a site node, the root
            // text for the root.
            if (name.Length == 0 || !Manager.Instance.RenameSite(node.Text, name))
            {
                ShowMessage(MESS_SITE_TAKEN, MessageBoxButtons.OK);
                return false;
            }
            // Only this node's text is updated; the tree is not rebuilt.
            node.Text = name;
            return true;
        }

        /// <summary>
        /// The text box is cleared only on success, so a refused name stays there to be corrected.
        /// </summary>
        private void btnAddSite_Click(object sender, EventArgs e)
        {
            if (AddSite(tbxSiteName.Text.Trim()))
                tbxSiteName.Text = string.Empty;
        }

        private void btnRemoveSite_Click(object sender, EventArgs e)
        {
            // Only site nodes can be removed here; the root, room nodes and no selection are
            // ignored.
            if (tvSites.SelectedNode == null || !(tvSites.SelectedNode.Tag is Site))
                return;
            // The site is identified by its node text, which for a site node is the site name.
            Manager.Instance.RemoveSite(tvSites.SelectedNode.Text);
            BuildSiteTree();
        }

        private void tvSites_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Room nodes cannot be renamed; the root and site nodes can.
            e.CancelEdit = e.Node.Tag is Room;
        }

        private void tvSites_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The label is null when the edit ends without a change; a refused rename cancels the
            // edit, so the node keeps its old text.
            if (e.Label != null && !RenameNode(e.Node, e.Label))
                e.CancelEdit = true;
        }

        /// <summary>
        /// Only a room's check box can be checked: it enables or disables the room.
        /// </summary>
        private void tvSites_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // The root and site nodes refuse checking, so only room check boxes can change.
            e.Cancel = !(e.Node.Tag is Room);
        }

        /// <summary>
        /// The cast is safe because BeforeCheck has already cancelled the check for any node that
        /// does not hold a Room.
        /// </summary>
        private void tvSites_AfterCheck(object sender, TreeViewEventArgs e)
        {
            ((Room)e.Node.Tag).Enabled = e.Node.Checked;
        }

        /// <summary>
        /// Each new selection narrows the grid to that node's rooms.
        /// </summary>
        private void tvSites_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ShowSelectedRooms();
        }

        #endregion

        #region Rooms

        /// <summary>
        /// Redraws the room list from Manager.GridRooms, keeping the selected room; Manager's
        /// events come from worker threads, so the call is moved to the window's thread.
        /// </summary>
        internal void RefreshRoomGrid()
        {
            // Calling BeginInvoke on a disposed form would throw, so a late event from another
            // thread is dropped here.
            if (IsDisposed)
                return;
            // When called off the window's thread, the same method is queued on that thread and
            // this call returns; the queued call does the work.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(RefreshRoomGrid));
                return;
            }
            // The selection is remembered by IP because replacing DataSource resets the current
            // row.
            string selectedIP = SelectedRoom == null ? null : SelectedRoom.IP;
            // The grid is bound to a new list built from GridRooms, not to Manager's own
            // collection.
            dgvRooms.DataSource = new List<Room>(Manager.Instance.GridRooms);
            // The row with the same IP becomes current again; if that room is no longer listed,
            // the current row is whatever the new binding gives.
            foreach (DataGridViewRow row in dgvRooms.Rows)
            {
                if (((Room)row.DataBoundItem).IP == selectedIP)
                    dgvRooms.CurrentCell = row.Cells[0];
            }
            // The Turn on and Shut down menu items are updated after each redraw and after each
            // selection change.
            UpdateRoomActions();
        }

        /// <summary>
        /// Only redraws the grid; unlike DeviceRequestComplete, it does not ask Manager to
        /// refilter.
        /// </summary>
        private void Manager_RefreshRequired(object sender, EventArgs e)
        {
            RefreshRoomGrid();
        }

        /// <summary>
        /// A poll changes the statuses the room filter reads, so the list is filtered again.
        /// </summary>
        private void Manager_DeviceRequestComplete()
        {
            // Same thread handling as RefreshRoomGrid, but it re-runs ShowSelectedRooms so the
            // statuses from the poll are filtered again.
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(ShowSelectedRooms));
            else
                ShowSelectedRooms();
        }

        /// <summary>
        /// Copies all three filter controls into the shared RoomFilter each time, so a change in
        /// any one control rebuilds the whole filter before the rooms are shown.
        /// </summary>
        internal void ApplyRoomFilter()
        {
            RoomFilter filter = Manager.Instance.RoomFilter;
            filter.IPOctets = ipFilter.IPOctets;
            filter.Name = tbxNameFilter.Text.Trim();
            filter.Statuses = clbStatusFilter.CheckedItems.Cast<Status>().ToList();
            ShowSelectedRooms();
        }

        /// <summary>
        /// Shared handler for the name and status filter controls.
        /// </summary>
        private void RoomFilter_Changed(object sender, EventArgs e)
        {
            ApplyRoomFilter();
        }

        private void ipFilter_IPChanged()
        {
            ApplyRoomFilter();
        }

        /// <summary>
        /// With no selected room both items are disabled; otherwise Manager decides for the room's
        /// IP.
        /// </summary>
        private void UpdateRoomActions()
        {
            Room room = SelectedRoom;
            mnuTurnOn.Enabled = room != null && Manager.Instance.GetTurnOnEnabled(room.IP);
            mnuShutDown.Enabled = room != null && Manager.Instance.GetShutDownEnabled(room.IP);
        }

        private void dgvRooms_SelectionChanged(object sender, EventArgs e)
        {
            UpdateRoomActions();
        }

        /// <summary>
        /// Adds the room to Manager first, so a failure writing the password still leaves the room
        /// in the configuration, and the tree is rebuilt either way.
        /// </summary>
        internal void AddRoom(string site, string ip, string name, string description, string password)
        {
            Manager.Instance.AddRoom(site, ip, description, name, password);
            try
            {
                // The password is stored only for a logged-in admin; the room has it either way.
                if (mnuPasswords.Enabled)
                    DBManager.Instance.SetDevicePassword(ip, password);
            }
            catch (DBManagerException ex)
            {
                // Only DBManagerException is caught here; other exceptions reach the caller.
                ShowMessage(ex.Message, MessageBoxButtons.OK);
            }
            // Runs after either outcome of the password step.
            BuildSiteTree();
        }

        /// <summary>
        /// Runs a room action on the selected room; its LogException is shown to the user.
        /// </summary>
        internal void RunRoomAction(Action<string> action)
        {
            // Does nothing when no room is selected.
            Room room = SelectedRoom;
            if (room != null)
                RunAction(() => action(room.IP));
        }

        /// <summary>
        /// Only LogException is turned into a message; any other exception propagates.
        /// </summary>
        private void RunAction(Action action)
        {
            try
            {
                action();
            }
            catch (LogException ex)
            {
                ShowMessage(ex.Message, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// A site node that is selected becomes the dialog's preselected site; the root, a room
        /// node or no selection give null.
        /// </summary>
        private void mnuAddRoom_Click(object sender, EventArgs e)
        {
            TreeNode node = tvSites.SelectedNode;
            string site = node != null && node.Tag is Site ? node.Text : null;
            // The dialog receives the names of all configured sites.
            using (AddRoomDialog dialog = new AddRoomDialog(Manager.Instance.GetConfigurationSites().Select(x => x.SiteName).ToList(), site))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    AddRoom(dialog.SiteName, dialog.IP, dialog.RoomName, dialog.Description, dialog.Password);
            }
        }

        private void mnuDeleteRoom_Click(object sender, EventArgs e)
        {
            // The tree is rebuilt inside the action, so it is skipped when RemoveRoom throws
            // LogException.
            RunRoomAction(ip =>
            {
                Manager.Instance.RemoveRoom(ip);
                BuildSiteTree();
            });
        }

        private void mnuRefreshAll_Click(object sender, EventArgs e)
        {
            // Passes false, while OpenConfiguration passes true to the same call.
            RunAction(() => Manager.Instance.PollAllRooms(false));
        }

        private void mnuRefreshRoom_Click(object sender, EventArgs e)
        {
            RunRoomAction(ip => Manager.Instance.PollRoom(ip, false));
        }

        private void mnuTurnOn_Click(object sender, EventArgs e)
        {
            // The method group receives the selected room's IP from RunRoomAction.
            RunRoomAction(Manager.Instance.TurnOnRoom);
        }

        private void mnuShutDown_Click(object sender, EventArgs e)
        {
            RunRoomAction(Manager.Instance.ShutdownRoom);
        }

        #endregion

        #region Event log

        /// <summary>
        /// Records the alert in the log database with the current local time and the alert's status
        /// as text, then reads the log again, which also repaints the room grid.
        /// </summary>
        private void Manager_DeviceAlertResponse(string ip, string alertGroup, StatusInfo alertType, int severity)
        {
            DBManager.Instance.AddLogRecord(new LogRecord(ip, DateTime.Now, alertType.Description, alertType.Status.ToString(), alertGroup, severity, 0));
            RefreshLog();
        }

        /// <summary>
        /// An error from a room is logged with status ERROR and the group and severity the
        /// exception carries.
        /// </summary>
        private void Manager_DeviceRequestError(LogException exc)
        {
            DBManager.Instance.AddLogRecord(new LogRecord(exc.IP, DateTime.Now, exc.Details, Status.ERROR.ToString(), exc.Group, exc.Severity, 0));
            RefreshLog();
        }

        /// <summary>
        /// Reads the log again through the log filter; the room list's message column follows.
        /// </summary>
        internal void RefreshLog()
        {
            // Same thread handling as RefreshRoomGrid; log events can arrive from Manager's
            // threads.
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(RefreshLog));
                return;
            }
            // The filter is taken from the log filter controls before FilterLogRecords runs, so
            // the grid reflects their current values.
            DBManager.Instance.Filter = logFilter.GetFilter();
            DBManager.Instance.FilterLogRecords();
            dgvLog.DataSource = DBManager.Instance.LogRecords;
            // Repainting raises CellFormatting again, which refreshes the room grid's message
            // column from the updated log.
            dgvRooms.Invalidate();
        }

        /// <summary>
        /// RowIndex of -1 is the header row and is skipped.
        /// </summary>
        private void dgvRooms_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The status's numeric value selects a text by position (0 Unread, 1 Read, 2 None), so
            // the order of DBManager.MessageStatus must match MESSAGE_STATUS_TEXTS.
            if (e.ColumnIndex == colMessages.Index && e.RowIndex >= 0)
                e.Value = MESSAGE_STATUS_TEXTS[(int)DBManager.Instance.GetMessageStatus(((Room)dgvRooms.Rows[e.RowIndex].DataBoundItem).IP)];
        }

        /// <summary>
        /// Runs a log action on the selected records, then reads the log again.
        /// </summary>
        private void RunLogAction(Action<List<string>> action)
        {
            // Record IDs are passed as strings; with no rows selected it returns without
            // refreshing the log.
            List<string> ids = dgvLog.SelectedRows.Cast<DataGridViewRow>().Select(x => ((LogRecord)x.DataBoundItem).LogID.ToString()).ToList();
            if (ids.Count == 0)
                return;
            try
            {
                // Only DBManagerException is caught, and the log is read again whether or not the
                // action failed.
                action(ids);
            }
            catch (DBManagerException ex)
            {
                ShowMessage(ex.Message, MessageBoxButtons.OK);
            }
            RefreshLog();
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            dgvLog.SelectAll();
        }

        private void btnDeselectAll_Click(object sender, EventArgs e)
        {
            dgvLog.ClearSelection();
        }

        private void btnMarkRead_Click(object sender, EventArgs e)
        {
            // Passing true marks the records read; btnMarkUnread passes false.
            RunLogAction(ids => DBManager.Instance.MarkAsReadLogRecords(ids, true));
        }

        private void btnMarkUnread_Click(object sender, EventArgs e)
        {
            RunLogAction(ids => DBManager.Instance.MarkAsReadLogRecords(ids, false));
        }

        private void btnDeleteLogs_Click(object sender, EventArgs e)
        {
            RunLogAction(DBManager.Instance.DeleteLogRecords);
        }

        /// <summary>
        /// Cancelling the dialog exports nothing.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = EXPORT_FILTER })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    ExportLog(dialog.FileName);
            }
        }

        /// <summary>
        /// Writes the filtered log into an Excel file; ExportComplete says whether it is written.
        /// </summary>
        internal void ExportLog(string path)
        {
            // Errors from File.Create are reported here; the export's own result arrives later
            // through ExportComplete.
            try
            {
                // File.Create creates the file, or truncates it if it exists, before the export
                // begins.
                DBManager.Instance.ExportToExcel(File.Create(path));
            }
            catch (DBManagerException ex)
            {
                ShowMessage(ex.Message, MessageBoxButtons.OK);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // Only I/O and access errors are turned into the general failure message; other
                // exceptions propagate.
                ShowMessage(MESS_EXPORT_FAILED, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// May be called from another thread; it then re-posts itself with the same success flag
        /// through BeginInvoke.
        /// </summary>
        private void ExcelExporter_ExportComplete(bool success)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(new ExcelExporter.ExportCompleteDelegate(ExcelExporter_ExportComplete), success);
            else
                ShowMessage(success ? MESS_EXPORT_COMPLETE : MESS_EXPORT_FAILED, MessageBoxButtons.OK);
        }

        #endregion

        #region Configuration files

        /// <summary>
        /// Clearing the path means the next Save asks for a file; the handshake timer is not
        /// restarted here, which mnuNew_Click does itself.
        /// </summary>
        internal void NewConfiguration()
        {
            Manager.Instance.ClearConfiguration();
            ConfigurationPath = null;
            BuildSiteTree();
        }

        /// <summary>
        /// Loads the file in place of the configuration, then polls its rooms and starts the
        /// handshake; a file that fails to load leaves a new configuration, as File > New does.
        /// </summary>
        internal void OpenConfiguration(string path)
        {
            try
            {
                // The configuration is cleared first, so if loading fails the user is left with an
                // empty configuration and no path.
                NewConfiguration();
                using (FileStream stream = File.OpenRead(path))
                    Manager.Instance.LoadConfiguration(stream);
                // The path is recorded only after LoadConfiguration succeeds.
                ConfigurationPath = path;
                // Rooms are set up before the tree is built and passwords are applied.
                Manager.Instance.InitRooms();
                BuildSiteTree();
                // Passwords stored in the database for the configured IPs are handed to Manager
                // before the first poll.
                foreach (KeyValuePair<string, string> password in DBManager.Instance.GetDevicePasswords(Manager.Instance.GetConfigurationRoomIps()))
                    Manager.Instance.SetPasswords(password.Key, password.Value);
                Manager.Instance.PollAllRooms(true);
                Manager.Instance.RefreshHandshakeTimer();
            }
            catch (ManagerExceptionBase ex)
            {
                ShowMessage(ex.Message, MessageBoxButtons.OK);
            }
            catch (IOException ex)
            {
                ShowMessage(ex.Message, MessageBoxButtons.OK);
            }
            catch (DBManagerException ex)
            {
                ShowMessage(ex.Message, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Exceptions are not caught here; the path changes only after a successful write.
        /// </summary>
        internal void SaveConfiguration(string path)
        {
            using (FileStream stream = File.Create(path))
                Manager.Instance.SaveConfiguration(stream);
            ConfigurationPath = path;
        }

        /// <summary>
        /// Saves into the open file, or asks for one; false when the user cancels.
        /// </summary>
        private bool Save(bool askForFile)
        {
            // Save As, or a configuration that has never been saved, asks for a file; cancelling
            // returns false and writes nothing.
            if (askForFile || ConfigurationPath == null)
            {
                using (SaveFileDialog dialog = new SaveFileDialog { Filter = FILE_FILTER })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return false;
                    SaveConfiguration(dialog.FileName);
                    return true;
                }
            }
            SaveConfiguration(ConfigurationPath);
            return true;
        }

        /// <summary>
        /// Compares the configuration with the open file, or with an empty configuration when no
        /// file is open, and asks whether to save a change; false when the user cancels.
        /// </summary>
        internal bool AskToSave()
        {
            // An unreadable or invalid file counts as a change, so the user is still asked.
            // Example: a new configuration with nothing added compares equal to
            // EmptyConfiguration, and true is returned without asking.
            bool changed;
            try
            {
                using (Stream stream = ConfigurationPath != null ? File.OpenRead(ConfigurationPath) : EmptyConfiguration())
                    changed = Manager.Instance.IsChangeInConfiguration(stream);
            }
            catch (ConfigurationException)
            {
                changed = true;
            }
            catch (IOException)
            {
                changed = true;
            }
            if (!changed)
                return true;
            // Yes saves and returns the result of Save, which is false if its dialog is cancelled;
            // No returns true; Cancel returns false.
            DialogResult answer = ShowMessage(MESS_SAVE_CHANGES, MessageBoxButtons.YesNoCancel);
            if (answer == DialogResult.Yes)
                return Save(false);
            return answer == DialogResult.No;
        }

        /// <summary>
        /// Builds the serialised form of an empty Configuration in memory for AskToSave to compare
        /// against.
        /// </summary>
        private static Stream EmptyConfiguration()
        {
            MemoryStream stream = new MemoryStream();
            new Configuration().Save(stream);
            // Without rewinding, the reader would start at the end of the stream and see no data.
            stream.Position = 0;
            return stream;
        }

        private void mnuNew_Click(object sender, EventArgs e)
        {
            // The handshake timer is restarted after the configuration is cleared.
            if (AskToSave())
            {
                NewConfiguration();
                Manager.Instance.RefreshHandshakeTimer();
            }
        }

        private void mnuOpen_Click(object sender, EventArgs e)
        {
            // Cancelling the save prompt keeps the current configuration and no open dialog is
            // shown.
            if (!AskToSave())
                return;
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = FILE_FILTER })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    OpenConfiguration(dialog.FileName);
            }
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            Save(false);
        }

        private void mnuSaveAs_Click(object sender, EventArgs e)
        {
            Save(true);
        }

        /// <summary>
        /// Cancelling the save prompt keeps the window open.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!AskToSave())
                e.Cancel = true;
        }

        #endregion

        #region Passwords

        /// <summary>
        /// Logs the admin in; the Passwords dialog opens only for a logged-in admin.
        /// </summary>
        internal bool Login(string password)
        {
            // A database error shows its message and returns false without changing the menu
            // state; a wrong password shows a message and leaves the menus logged out.
            bool admin;
            try
            {
                admin = DBManager.Instance.AdminLogin(ADMIN_ROLE, password);
            }
            catch (DBManagerException ex)
            {
                ShowMessage(ex.Message, MessageBoxButtons.OK);
                return false;
            }
            if (!admin)
                ShowMessage(MESS_WRONG_PASSWORD, MessageBoxButtons.OK);
            SetAdmin(admin);
            return admin;
        }

        /// <summary>
        /// mnuPasswords.Enabled also serves as the admin flag that AddRoom reads.
        /// </summary>
        private void SetAdmin(bool admin)
        {
            mnuLogin.Enabled = !admin;
            mnuLogout.Enabled = admin;
            mnuPasswords.Enabled = admin;
        }

        private void mnuLogin_Click(object sender, EventArgs e)
        {
            using (LoginDialog dialog = new LoginDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Login(dialog.Password);
            }
        }

        private void mnuLogout_Click(object sender, EventArgs e)
        {
            // Only the menu state changes; the database is not called.
            SetAdmin(false);
        }

        private void mnuPasswords_Click(object sender, EventArgs e)
        {
            using (PasswordsDialog dialog = new PasswordsDialog())
                dialog.ShowDialog(this);
        }

        #endregion

        #region Tray

        /// <summary>
        /// Resize is also raised on minimising, and that is the only case handled here.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
                HideToTray();
        }

        /// <summary>
        /// Hides the minimized window into the tray icon when the setting asks for it.
        /// </summary>
        internal void HideToTray()
        {
            // When the setting is off, the window stays minimised on the taskbar.
            if (!Manager.Instance.ConfigurationMinimizeToSysTry)
                return;
            // The icon is shown before the window is hidden, so the window can always be brought
            // back by double-clicking the icon.
            notifyIcon.Visible = true;
            Hide();
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            // Show comes first, then the window is restored from minimised and the icon removed.
            Show();
            WindowState = FormWindowState.Normal;
            notifyIcon.Visible = false;
        }

        #endregion

        private void mnuSettings_Click(object sender, EventArgs e)
        {
            using (SettingsDialog dialog = new SettingsDialog())
                dialog.ShowDialog(this);
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            using (AboutDialog dialog = new AboutDialog())
                dialog.ShowDialog(this);
        }

        /// <summary>
        /// Returns early with the designer's texts when Program.m_ResourceManager is null; controls
        /// not listed here always keep their designer text.
        /// </summary>
        public void Localize()
        {
            if (Program.m_ResourceManager == null)
                return;
            mnuNew.Text = LocalizationSiteKeeper._new;
            mnuOpen.Text = LocalizationSiteKeeper.open;
            mnuSave.Text = LocalizationSiteKeeper.save;
            mnuSaveAs.Text = LocalizationSiteKeeper.save_as;
            mnuAddRoom.Text = LocalizationSiteKeeper.add_room;
            mnuDeleteRoom.Text = LocalizationSiteKeeper.delete;
            mnuRefreshAll.Text = LocalizationSiteKeeper.refresh_all;
            mnuAbout.Text = LocalizationSiteKeeper.about;
            mnuSettings.Text = LocalizationSiteKeeper.settings;
            mnuLogin.Text = LocalizationSiteKeeper.login;
            mnuLogout.Text = LocalizationSiteKeeper.logout;
            mnuPasswords.Text = LocalizationSiteKeeper.PasswodsDialogTitle;
            btnAddSite.Text = LocalizationSiteKeeper.add;
            btnRemoveSite.Text = LocalizationSiteKeeper.delete;
            tabRooms.Text = LocalizationSiteKeeper.room_list;
            tabLog.Text = LocalizationSiteKeeper.event_log;
            btnSelectAll.Text = LocalizationSiteKeeper.select_all_logs;
            btnDeselectAll.Text = LocalizationSiteKeeper.deselect_all_logs;
            btnDeleteLogs.Text = LocalizationSiteKeeper.delete_selected_logs;
            btnExport.Text = LocalizationSiteKeeper.export;
            lblFilterName.Text = LocalizationSiteKeeper.name;
            // The same resource string labels the name filter and the name column.
            colName.HeaderText = LocalizationSiteKeeper.name;
            colRoomStatus.HeaderText = LocalizationSiteKeeper.room_status;
            colDisplayStatus.HeaderText = LocalizationSiteKeeper.display_status;
            colDisplayLamp.HeaderText = LocalizationSiteKeeper.display_lamp;
            colDescription.HeaderText = LocalizationSiteKeeper.description;
        }
    }
}
