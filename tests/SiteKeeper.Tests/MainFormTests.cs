using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telvilor.SiteKeeper;
using Telvilor.SiteKeeper.DB;
using Telvilor.SiteKeeper.Dialogs;
using Telvilor.SiteKeeper.Management;
using Telvilor.SiteKeeper.RoomManagement;
using Telvilor.SiteKeeper.RoomManagement.Exceptions;
using Xunit;

namespace SiteKeeper.Tests
{
    /// <summary>
    /// Drives the main window's own handlers under Xvfb; message boxes are answered here.
    /// </summary>
    public class MainFormTests : ManagerFixture
    {
        /// <summary>
        /// Holds the text of every message box in the order shown. Several tests assert on its
        /// count.
        /// </summary>
        protected readonly List<string> messages = new List<string>();
        /// <summary>
        /// Returned for every message box. A test sets it before a call that is expected to ask.
        /// </summary>
        protected DialogResult answer = DialogResult.OK;
        protected readonly MainForm form;
        private readonly string databaseFile = Path.Combine(Path.GetTempPath(), "sitekeeper-" + Guid.NewGuid() + ".db");

        public MainFormTests()
        {
            // Replaces the message-box hook, so no modal box blocks the test thread.
            MainForm.ShowMessage = (text, buttons) => { messages.Add(text); return answer; };
            // A Windows Forms context on the test's thread would hold xunit's own continuations.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            Program.InitDatabase(databaseFile);
            form = new MainForm();
            // The form is shown, so its controls are created and handlers that depend on
            // visibility take effect.
            form.Show();
        }

        public override void Dispose()
        {
            form.Dispose();
            base.Dispose();
            File.Delete(databaseFile);
        }

        /// <summary>
        /// Runs the window's messages until the condition holds.
        /// </summary>
        protected static void Pump(Func<bool> condition, int seconds = 30)
        {
            // The condition is checked before each round, so it returns at once when the condition
            // already holds. Otherwise the test fails after the given seconds, processing queued
            // messages every 20 ms.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "Timed out.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Looks for the node in three places, in this order: site nodes, then top-level nodes,
        /// then room nodes under each site. `First` throws when no node has the text.
        /// </summary>
        private TreeNode Node(string text)
        {
            return form.tvSites.Nodes[0].Nodes.Cast<TreeNode>().Concat(form.tvSites.Nodes.Cast<TreeNode>())
                .Concat(form.tvSites.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(x => x.Nodes.Cast<TreeNode>()))
                .First(x => x.Text == text);
        }

        private List<string> GridIPs()
        {
            // Reads the `Room` bound to each row, in the grid's display order.
            return form.dgvRooms.Rows.Cast<DataGridViewRow>().Select(x => ((Room)x.DataBoundItem).IP).ToList();
        }

        [Fact]
        public void SitesAreAddedRenamedAndRemoved()
        {
            Assert.True(form.AddSite("Site B"));
            // A second site with the same name is refused, with one message.
            Assert.False(form.AddSite("Site B"));
            Assert.Single(messages);

            Assert.True(form.RenameNode(Node("Site B"), "Site C"));
            Assert.NotNull(manager.GetConfigurationSites().SingleOrDefault(x => x.SiteName == "Site C"));
            // Renaming onto the existing site name is refused and adds a message.
            Assert.False(form.RenameNode(Node("Site C"), SITE));
            Assert.Equal(2, messages.Count);
            // "New Location" is the root node, and renaming it changes the configuration's root
            // name.
            Assert.True(form.RenameNode(Node("New Location"), "Campus"));
            Assert.Equal("Campus", manager.GetConfigurationRoot());

            form.tvSites.SelectedNode = Node("Site C");
            form.btnRemoveSite.PerformClick();
            Assert.Null(manager.GetConfigurationSites().SingleOrDefault(x => x.SiteName == "Site C"));
            Assert.Equal(new[] { SITE }, form.tvSites.Nodes[0].Nodes.Cast<TreeNode>().Select(x => x.Text));
        }

        [Fact]
        public void SelectingANodeAndTheFilterNarrowTheRoomList()
        {
            form.AddSite("Site B");
            // The arguments after the site are IP, name, description and device password.
            form.AddRoom(SITE, "127.0.0.2", "Hall", "", "");
            form.AddRoom("Site B", "127.0.0.3", "Lab", "", "");
            form.AddRoom("Site B", "127.0.0.20", "Library", "", "");
            // All rooms are set to OK first, so only the later NOTICE change and the unchecked
            // NOTICE entry can hide one.
            manager.GetAllRooms().ForEach(x => x.RoomStatus.SetValue(Status.OK, string.Empty));

            form.tvSites.SelectedNode = Node("Site B");
            // Selecting a site shows only that site's rooms.
            Assert.Equal(new[] { "127.0.0.3", "127.0.0.20" }, GridIPs());

            // "lib" matches "Library", so the name filter ignores case.
            form.tbxNameFilter.Text = "lib";
            Assert.Equal(new[] { "127.0.0.20" }, GridIPs());

            form.tbxNameFilter.Text = string.Empty;
            manager.GetAllRooms().First(x => x.IP == "127.0.0.3").RoomStatus.SetValue(Status.NOTICE, string.Empty);
            form.clbStatusFilter.SetItemChecked(form.clbStatusFilter.Items.IndexOf(Status.NOTICE), false);
            form.ApplyRoomFilter();
            Assert.Equal(new[] { "127.0.0.20" }, GridIPs());

            // 127.0.0.20 starts with 127.0.0.2 but is another room.
            form.tvSites.SelectedNode = Node("Hall (127.0.0.2)");
            Assert.Equal(new[] { "127.0.0.2" }, GridIPs());
        }

        [Fact]
        public void AddRoomDialogRefusesAnEmptyIPOrName()
        {
            using (AddRoomDialog dialog = new AddRoomDialog(new List<string> { SITE }, SITE))
            {
                dialog.Show();
                dialog.tbxName.Text = "Hall";
                // A name with no IP leaves `DialogResult` at None, so the dialog stays open.
                dialog.btnOK.PerformClick();
                Assert.Equal(DialogResult.None, dialog.DialogResult);

                // `Zip` is lazy, so `ToList` is what actually runs the text assignments into the
                // four octet boxes.
                IPOctets(dialog).Zip(new[] { "127", "0", "0", "2" }, (box, text) => box.Text = text).ToList();
                // A name of only a space is refused like an empty one. Each refusal adds one
                // message, giving two.
                dialog.tbxName.Text = " ";
                dialog.btnOK.PerformClick();
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                Assert.Equal(2, messages.Count);

                dialog.tbxName.Text = "Hall";
                dialog.btnOK.PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.Equal("127.0.0.2", dialog.IP);
                Assert.Equal(SITE, dialog.SiteName);
            }
        }

        private static IEnumerable<TextBoxBase> IPOctets(AddRoomDialog dialog)
        {
            return dialog.ipRoom.Controls.OfType<TextBoxBase>();
        }

        [Fact]
        public void RoomMenuPollsTurnsOnAndDeletes()
        {
            KNetStandIn device = StartDevice("127.0.0.2", "--macros ON");
            form.AddRoom(SITE, "127.0.0.2", "Hall", "", "");

            form.mnuRefreshAll.PerformClick();
            // Pumps until the fixture's poll signal is set.
            Pump(() => pollComplete.WaitOne(0));
            form.dgvRooms.CurrentCell = form.dgvRooms.Rows[0].Cells[0];
            // After the poll, the selected room offers Turn On but not Shut Down.
            Assert.True(form.mnuTurnOn.Enabled);
            Assert.False(form.mnuShutDown.Enabled);

            form.mnuTurnOn.PerformClick();
            device.WaitFor("-> ROOM-ON OK");
            form.mnuRefreshRoom.PerformClick();
            device.WaitFor("<- #STATUS?");

            form.mnuDeleteRoom.PerformClick();
            Assert.Empty(manager.GetAllRooms());
            Assert.Empty(GridIPs());
        }

        [Fact]
        public void LogExceptionOfARoomJobIsShown()
        {
            // With no room in the grid, the action shows no message.
            form.RunRoomAction(ip => manager.PollRoom(ip, false));
            Assert.Empty(messages);

            form.AddRoom(SITE, "127.0.0.2", "Hall", "", "");
            form.dgvRooms.CurrentCell = form.dgvRooms.Rows[0].Cells[0];
            // The action polls an address with no room, and the exception's message is shown to
            // the user.
            form.RunRoomAction(ip => manager.PollRoom("127.0.0.99", false));
            Assert.Equal(new[] { "Does not exist Room with such IP." }, messages);
        }

        [Fact]
        public void ConfigurationIsSavedOpenedAndAskedForBeforeItIsDropped()
        {
            StartDevice("127.0.0.2");
            string path = Path.Combine(Path.GetTempPath(), "sitekeeper-test.xml");
            form.AddRoom(SITE, "127.0.0.2", "Hall", "Main hall", "");

            // A change against the empty configuration is asked about; Cancel keeps it.
            answer = DialogResult.Cancel;
            // The added room counts as a change. With Cancel, `AskToSave` asks once and returns
            // false.
            Assert.False(form.AskToSave());
            Assert.Single(messages);

            // After a save nothing has changed, so `AskToSave` returns true without asking.
            form.SaveConfiguration(path);
            Assert.True(form.AskToSave());
            Assert.Single(messages);

            form.NewConfiguration();
            Assert.Empty(manager.GetAllRooms());
            Assert.Null(form.ConfigurationPath);

            form.OpenConfiguration(path);
            Room room = manager.GetAllRooms().Single();
            Assert.Equal("Main hall", room.Description);
            Assert.Equal(path, form.ConfigurationPath);
            Assert.Equal(SITE, form.tvSites.Nodes[0].Nodes[0].Text);
            Pump(() => room.RoomStatus.Status == Status.OK);

            manager.AddSite("Site B");
            answer = DialogResult.No;
            // A change followed by No means `AskToSave` asks again and returns true without
            // saving.
            Assert.True(form.AskToSave());
            Assert.Equal(2, messages.Count);
        }

        [Fact]
        public void AFileThatFailsToOpenLeavesANewConfiguration()
        {
            string good = Path.Combine(Path.GetTempPath(), "sitekeeper-good.xml");
            string bad = Path.Combine(Path.GetTempPath(), "sitekeeper-bad.xls");
            form.SaveConfiguration(good);
            string saved = File.ReadAllText(good);
            File.WriteAllText(bad, "not a configuration");
            form.OpenConfiguration(good);

            // Opening the bad file fails after the good file was open. The test then checks for
            // one message, a new empty configuration with no path, and the good file still holding
            // what was saved.
            form.OpenConfiguration(bad);

            Assert.Single(messages);
            Assert.Null(form.ConfigurationPath);
            Assert.Empty(form.tvSites.Nodes[0].Nodes);
            Assert.Equal(saved, File.ReadAllText(good));
            File.Delete(good);
            File.Delete(bad);
        }

        [Fact]
        public void AStartedWindowHandshakesItsRoomsAtOnce()
        {
            KNetStandIn device = StartDevice("127.0.0.2");
            manager.AddRoom(SITE, "127.0.0.2", "", "Hall", "");
            // Only constructing the window is needed for it to query the room's status.
            using (new MainForm())
                device.WaitFor("<- #STATUS?");
        }

        [Fact]
        public void AnUncheckedRoomIsNotPolled()
        {
            KNetStandIn hall = StartDevice("127.0.0.2");
            KNetStandIn lab = StartDevice("127.0.0.3");
            form.AddRoom(SITE, "127.0.0.2", "Hall", "", "");
            form.AddRoom(SITE, "127.0.0.3", "Lab", "", "");

            // Unchecking the room's tree node keeps Refresh All from polling it.
            Node("Lab (127.0.0.3)").Checked = false;
            form.mnuRefreshAll.PerformClick();

            hall.WaitFor("<- #STATUS?");
            Assert.True(lab.Silent("<-", 3));
        }

        [Fact]
        public void EveryControlOfTheSitePanelAndBothTabsIsWholeAtTheStartSize()
        {
            // Selects the log tab and processes messages, so that tab's controls are laid out
            // before they are measured.
            form.tabMain.SelectedTab = form.tabLog;
            Application.DoEvents();
            // Each child's bounds must lie inside its parent's client area. The failure message
            // names the cut-off control.
            foreach (Control panel in new Control[] { form.pnlSites, form.pnlRoomFilter, form.logFilter, form.btnExport.Parent })
                Assert.All(panel.Controls.Cast<Control>(), x => Assert.True(panel.ClientRectangle.Contains(x.Bounds), x.Name + " is cut off."));
        }

        [Fact]
        public void MinimizingHidesTheWindowIntoTheTray()
        {
            manager.ConfigurationMinimizeToSysTry = false;
            // With the setting off, `HideToTray` keeps the window visible.
            form.HideToTray();
            Assert.True(form.Visible);

            manager.ConfigurationMinimizeToSysTry = true;
            form.HideToTray();
            Assert.False(form.Visible);
            Assert.True(form.notifyIcon.Visible);

            // The tray icon's double-click handler is private, so it is called through reflection.
            // It shows the window again in its normal state and hides the icon.
            typeof(MainForm).GetMethod("notifyIcon_DoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { form.notifyIcon, EventArgs.Empty });
            Assert.True(form.Visible);
            Assert.False(form.notifyIcon.Visible);
            Assert.Equal(FormWindowState.Normal, form.WindowState);
        }
    

        private List<LogRecord> LogRows()
        {
            // Reads the `LogRecord` bound to each row of the log grid.
            return form.dgvLog.Rows.Cast<DataGridViewRow>().Select(x => (LogRecord)x.DataBoundItem).ToList();
        }

        private string MessageStatusOf(int row)
        {
            // Finds the column by its header and returns the cell's formatted text.
            DataGridViewColumn column = form.dgvRooms.Columns.Cast<DataGridViewColumn>().Single(x => x.HeaderText == "Messages");
            return (string)form.dgvRooms.Rows[row].Cells[column.Index].FormattedValue;
        }

        [Fact]
        public void AlertsAndDeviceErrorsAreLoggedAndKeptInTheLogView()
        {
            KNetStandIn device = StartDevice("127.0.0.2");
            form.AddRoom(SITE, "127.0.0.2", "Hall", "", "");
            Assert.Equal("None", MessageStatusOf(0));
            form.AddRoom(SITE, "127.0.0.9", "Missing", "", "");
            form.mnuRefreshAll.PerformClick();
            Pump(() => LogRows().Any(x => x.IP == "127.0.0.9"));
            LogRecord error = LogRows().Single(x => x.IP == "127.0.0.9");
            Assert.Equal("ERROR", error.EventType);
            Assert.Equal("COMMUNICATION", error.Name);
            Assert.Equal("High", error.Severity);

            device.Type("PROJECTOR,POWER,WARNING,Lamp hot");
            Pump(() => LogRows().Any(x => x.Details == "Lamp hot"));
            LogRecord alert = LogRows().Single(x => x.Details == "Lamp hot");
            Assert.Equal("127.0.0.2", alert.IP);
            Assert.Equal("WARNING", alert.EventType);
            Assert.Equal("POWER", alert.Name);
            Assert.Equal(0, alert.ReadFlag);
            // An unread record for the room shows as "Unread" in its Messages column.
            Assert.Equal("Unread", MessageStatusOf(0));

            form.tabMain.SelectedTab = form.tabLog;
            form.btnSelectAll.PerformClick();
            form.btnMarkRead.PerformClick();
            Assert.All(LogRows(), x => Assert.Equal(1, x.ReadFlag));
            Assert.Equal("Read", MessageStatusOf(0));
            form.btnSelectAll.PerformClick();
            form.btnMarkUnread.PerformClick();
            Assert.All(LogRows(), x => Assert.Equal(0, x.ReadFlag));

            form.btnDeselectAll.PerformClick();
            Assert.Empty(form.dgvLog.SelectedRows);
            form.dgvLog.Rows[0].Selected = true;
            LogRecord deleted = LogRows()[0];
            form.btnDeleteLogs.PerformClick();
            Assert.DoesNotContain(LogRows(), x => x.LogID == deleted.LogID);

            string file = databaseFile + ".xls";
            form.ExportLog(file);
            // The export reports success through a message box, which arrives later through the
            // message loop.
            Pump(() => messages.Contains("The event log is exported."));
            Assert.True(new FileInfo(file).Length > 0);
            File.Delete(file);
            // Every write to /dev/full fails, and a missing folder fails the file's creation.
            form.ExportLog("/dev/full");
            // The /dev/full failure is reported asynchronously like a success, so the test pumps
            // for it.
            Pump(() => messages.Count > 1);
            Assert.Equal("The event log could not be exported.", messages.Last());
            // Here the failure comes before `ExportLog` returns, since the count is checked
            // without pumping.
            form.ExportLog(file + ".missing/log.xls");
            Assert.Equal(3, messages.Count);
            Assert.Equal("The event log could not be exported.", messages.Last());
        }

        [Fact]
        public void LogFilterNarrowsTheLogView()
        {
            DBManager.Instance.AddLogRecord(new LogRecord("127.0.0.2", DateTime.Now, "Lamp hot", "WARNING", "POWER", 1, 0));
            DBManager.Instance.AddLogRecord(new LogRecord("127.0.0.3", DateTime.Now, "No reply", "ERROR", "COMMUNICATION", 2, 0));
            form.RefreshLog();
            Assert.Equal(2, LogRows().Count);

            // Picking the third entry of the filter's combo box leaves only the ERROR record.
            form.logFilter.Controls.OfType<ComboBox>().Single().SelectedIndex = 2;
            Assert.Equal(new[] { "No reply" }, LogRows().Select(x => x.Details));

            // A check changed without a change of selection, as the space key does.
            CheckedListBox types = form.logFilter.Controls.OfType<CheckedListBox>().Single();
            types.SetItemChecked(types.Items.IndexOf("ERROR"), false);
            // The log view updates from the check change alone, with no call from the test, which
            // pumps for up to 5 seconds.
            Pump(() => LogRows().Count == 0, 5);
        }
    

        [Fact]
        public void AdminLogsInAndOut()
        {
            // A wrong password shows one message and leaves the admin-only menu disabled.
            Assert.False(form.Login("wrong"));
            Assert.Equal(new[] { "Wrong password." }, messages);
            // `mnuPasswords` is enabled only while the admin is logged in, and logging out also
            // makes `mnuLogin` available again.
            Assert.False(form.mnuPasswords.Enabled);

            Assert.True(form.Login("admin"));
            Assert.True(form.mnuPasswords.Enabled);
            form.mnuLogout.PerformClick();
            Assert.False(form.mnuPasswords.Enabled);
            Assert.True(form.mnuLogin.Enabled);
        }

        [Fact]
        public void AdminPasswordChangeChecksTheOldOneAndTheConfirmation()
        {
            using (PasswordsDialog dialog = new PasswordsDialog())
            {
                dialog.tbxOldPassword.Text = "wrong";
                dialog.tbxNewPassword.Text = dialog.tbxConfirm.Text = "secret";
                // Both a wrong old password and a confirmation that does not match are refused,
                // and the stored password stays "admin".
                Assert.False(dialog.ChangeAdminPassword());
                dialog.tbxOldPassword.Text = "admin";
                dialog.tbxConfirm.Text = "other";
                Assert.False(dialog.ChangeAdminPassword());
                Assert.Equal("admin", DBManager.Instance.GetAdminPassword());

                dialog.tbxConfirm.Text = "secret";
                Assert.True(dialog.ChangeAdminPassword());
                Assert.True(form.Login("secret"));
                Assert.Equal(3, messages.Count);
            }
        }

        [Fact]
        public void DevicePasswordChangeReachesTheRoomsNextLogin()
        {
            KNetStandIn device = StartDevice("127.0.0.2", "--secure 1234");
            form.Login("admin");
            form.AddRoom(SITE, "127.0.0.2", "Hall", "", "4321");
            form.AddRoom(SITE, "127.0.0.3", "Lab", "", "");
            Assert.Equal("4321", DBManager.Instance.GetDevicePassword("127.0.0.2"));

            using (PasswordsDialog dialog = new PasswordsDialog())
            {
                // The grid lists each room as IP and stored password. A room added without one
                // shows an empty cell.
                Assert.Equal(new[] { "127.0.0.2|4321", "127.0.0.3|" }, dialog.dgvDevicePasswords.Rows.Cast<DataGridViewRow>()
                    .Select(x => x.Cells[0].Value + "|" + x.Cells[1].Value));
                dialog.dgvDevicePasswords.Rows[0].Cells[1].Value = "1234";
                // Stores the edited password of row 0. No message is shown.
                dialog.StoreDevicePassword(0);
            }
            Assert.Empty(messages);
            Assert.Equal("1234", DBManager.Instance.GetDevicePassword("127.0.0.2"));

            manager.PollRoom("127.0.0.2", false);
            device.WaitFor("<- #LOGIN 1234");
            device.WaitFor("-> LOGIN OK");
        }

        [Fact]
        public void AddRoomStoresTheDevicePasswordOnlyForTheAdmin()
        {
            KNetStandIn device = StartDevice("127.0.0.2", "--secure 1234");
            // The admin is not logged in, so the password is used for this room's login but not
            // stored.
            form.AddRoom(SITE, "127.0.0.2", "Hall", "", "1234");
            manager.PollRoom("127.0.0.2", false);
            device.WaitFor("-> LOGIN OK");
            Assert.Equal(string.Empty, DBManager.Instance.GetDevicePassword("127.0.0.2"));

            form.Login("admin");
            form.AddRoom(SITE, "127.0.0.3", "Lab", "", "4321");
            // Logged in as admin, adding a room stores its password.
            Assert.Equal("4321", DBManager.Instance.GetDevicePassword("127.0.0.3"));
        }

        [Fact]
        public void OpenHandsTheStoredPasswordsToTheRooms()
        {
            KNetStandIn device = StartDevice("127.0.0.2", "--secure 1234");
            string path = Path.Combine(Path.GetTempPath(), "sitekeeper-passwords.xml");
            form.Login("admin");
            form.AddRoom(SITE, "127.0.0.2", "Hall", "", "1234");
            form.SaveConfiguration(path);
            form.NewConfiguration();

            // Opening the saved file gives the room its stored password, so the poll after opening
            // logs in with 1234.
            form.OpenConfiguration(path);

            device.WaitFor("<- #LOGIN 1234");
            device.WaitFor("-> LOGIN OK");
            File.Delete(path);
        }
    }
}
