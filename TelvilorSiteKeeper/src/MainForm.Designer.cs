using Telvilor.SiteKeeper.Controls;

namespace Telvilor.SiteKeeper
{
    partial class MainForm
    {
        #region Components

        internal System.Windows.Forms.MenuStrip mnuMain;
        internal System.Windows.Forms.ToolStripMenuItem mnuFile;
        internal System.Windows.Forms.ToolStripMenuItem mnuNew;
        internal System.Windows.Forms.ToolStripMenuItem mnuOpen;
        internal System.Windows.Forms.ToolStripMenuItem mnuSave;
        internal System.Windows.Forms.ToolStripMenuItem mnuSaveAs;
        internal System.Windows.Forms.ToolStripMenuItem mnuRooms;
        internal System.Windows.Forms.ToolStripMenuItem mnuAddRoom;
        internal System.Windows.Forms.ToolStripMenuItem mnuDeleteRoom;
        internal System.Windows.Forms.ToolStripMenuItem mnuRefreshAll;
        internal System.Windows.Forms.ToolStripMenuItem mnuRefreshRoom;
        internal System.Windows.Forms.ToolStripMenuItem mnuTurnOn;
        internal System.Windows.Forms.ToolStripMenuItem mnuShutDown;
        internal System.Windows.Forms.ToolStripMenuItem mnuHelp;
        internal System.Windows.Forms.ToolStripMenuItem mnuAbout;
        internal System.Windows.Forms.SplitContainer splitMain;
        internal System.Windows.Forms.Panel pnlSites;
        internal System.Windows.Forms.TextBox tbxSiteName;
        internal System.Windows.Forms.Button btnAddSite;
        internal System.Windows.Forms.Button btnRemoveSite;
        internal System.Windows.Forms.TreeView tvSites;
        internal System.Windows.Forms.TabControl tabMain;
        internal System.Windows.Forms.TabPage tabRooms;
        internal System.Windows.Forms.Panel pnlRoomFilter;
        private System.Windows.Forms.Label lblFilterIP;
        internal IPAddressControl ipFilter;
        private System.Windows.Forms.Label lblFilterName;
        internal System.Windows.Forms.TextBox tbxNameFilter;
        internal System.Windows.Forms.CheckedListBox clbStatusFilter;
        internal System.Windows.Forms.DataGridView dgvRooms;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIP;
        private DisplayStatusColumn colRoomStatus;
        private DisplayStatusColumn colDisplayStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDisplayLamp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescription;
        internal System.Windows.Forms.NotifyIcon notifyIcon;
        internal System.Windows.Forms.TabPage tabLog;
        internal LogFilterControl logFilter;
        private System.Windows.Forms.FlowLayoutPanel pnlLogButtons;
        internal System.Windows.Forms.Button btnSelectAll;
        internal System.Windows.Forms.Button btnDeselectAll;
        internal System.Windows.Forms.Button btnMarkRead;
        internal System.Windows.Forms.Button btnMarkUnread;
        internal System.Windows.Forms.Button btnDeleteLogs;
        internal System.Windows.Forms.Button btnExport;
        internal System.Windows.Forms.DataGridView dgvLog;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogTime;
        private AlertSeverityColumn colLogSeverity;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogIP;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogGroup;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogDetails;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLogRead;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMessages;
        internal System.Windows.Forms.ToolStripMenuItem mnuTools;
        internal System.Windows.Forms.ToolStripMenuItem mnuLogin;
        internal System.Windows.Forms.ToolStripMenuItem mnuLogout;
        internal System.Windows.Forms.ToolStripMenuItem mnuPasswords;
        internal System.Windows.Forms.ToolStripMenuItem mnuSettings;
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRooms = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddRoom = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteRoom = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefreshAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefreshRoom = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTurnOn = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShutDown = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.pnlSites = new System.Windows.Forms.Panel();
            this.tbxSiteName = new System.Windows.Forms.TextBox();
            this.btnAddSite = new System.Windows.Forms.Button();
            this.btnRemoveSite = new System.Windows.Forms.Button();
            this.tvSites = new System.Windows.Forms.TreeView();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabRooms = new System.Windows.Forms.TabPage();
            this.pnlRoomFilter = new System.Windows.Forms.Panel();
            this.lblFilterIP = new System.Windows.Forms.Label();
            this.ipFilter = new IPAddressControl();
            this.lblFilterName = new System.Windows.Forms.Label();
            this.tbxNameFilter = new System.Windows.Forms.TextBox();
            this.clbStatusFilter = new System.Windows.Forms.CheckedListBox();
            this.dgvRooms = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRoomStatus = new DisplayStatusColumn();
            this.colDisplayStatus = new DisplayStatusColumn();
            this.colDisplayLamp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.tabLog = new System.Windows.Forms.TabPage();
            this.logFilter = new LogFilterControl();
            this.pnlLogButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnDeselectAll = new System.Windows.Forms.Button();
            this.btnMarkRead = new System.Windows.Forms.Button();
            this.btnMarkUnread = new System.Windows.Forms.Button();
            this.btnDeleteLogs = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.dgvLog = new System.Windows.Forms.DataGridView();
            this.colLogDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLogTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLogSeverity = new AlertSeverityColumn();
            this.colLogIP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLogGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLogType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLogDetails = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLogRead = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMessages = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mnuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLogout = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPasswords = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // mnuMain
            // 
            this.mnuMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.mnuMain.TabIndex = 0;
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuFile, this.mnuRooms, this.mnuTools, this.mnuHelp });
            this.mnuMain.Name = "mnuMain";
            // 
            // mnuFile
            // 
            this.mnuFile.Text = "File";
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuNew, this.mnuOpen, this.mnuSave, this.mnuSaveAs });
            // 
            // mnuNew
            // 
            this.mnuNew.Text = "New";
            this.mnuNew.Click += new System.EventHandler(this.mnuNew_Click);
            // 
            // mnuOpen
            // 
            this.mnuOpen.Text = "Open";
            this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
            // 
            // mnuSave
            // 
            this.mnuSave.Text = "Save";
            this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
            // 
            // mnuSaveAs
            // 
            this.mnuSaveAs.Text = "Save as ...";
            this.mnuSaveAs.Click += new System.EventHandler(this.mnuSaveAs_Click);
            // 
            // mnuRooms
            // 
            this.mnuRooms.Text = "Rooms";
            this.mnuRooms.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuAddRoom, this.mnuDeleteRoom, this.mnuRefreshAll, this.mnuRefreshRoom, this.mnuTurnOn, this.mnuShutDown });
            // 
            // mnuAddRoom
            // 
            this.mnuAddRoom.Text = "Add Room";
            this.mnuAddRoom.Click += new System.EventHandler(this.mnuAddRoom_Click);
            // 
            // mnuDeleteRoom
            // 
            this.mnuDeleteRoom.Text = "Delete";
            this.mnuDeleteRoom.Click += new System.EventHandler(this.mnuDeleteRoom_Click);
            // 
            // mnuRefreshAll
            // 
            this.mnuRefreshAll.Text = "Refresh All Rooms";
            this.mnuRefreshAll.Click += new System.EventHandler(this.mnuRefreshAll_Click);
            // 
            // mnuRefreshRoom
            // 
            this.mnuRefreshRoom.Text = "Refresh";
            this.mnuRefreshRoom.Click += new System.EventHandler(this.mnuRefreshRoom_Click);
            // 
            // mnuTurnOn
            // 
            this.mnuTurnOn.Text = "Turn On";
            this.mnuTurnOn.Click += new System.EventHandler(this.mnuTurnOn_Click);
            // 
            // mnuShutDown
            // 
            this.mnuShutDown.Text = "Shut Down";
            this.mnuShutDown.Click += new System.EventHandler(this.mnuShutDown_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.Text = "Help";
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuAbout });
            // 
            // mnuAbout
            // 
            this.mnuAbout.Text = "About SiteKeeper";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // splitMain
            // 
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitMain.Size = new System.Drawing.Size(900, 536);
            this.splitMain.SplitterDistance = 240;
            this.splitMain.TabIndex = 1;
            this.splitMain.Panel1.Controls.Add(this.tvSites);
            this.splitMain.Panel1.Controls.Add(this.pnlSites);
            this.splitMain.Panel2.Controls.Add(this.tabMain);
            this.splitMain.Name = "splitMain";
            // 
            // pnlSites
            // 
            this.pnlSites.Controls.Add(this.tbxSiteName);
            this.pnlSites.Controls.Add(this.btnAddSite);
            this.pnlSites.Controls.Add(this.btnRemoveSite);
            this.pnlSites.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSites.Size = new System.Drawing.Size(200, 28);
            this.pnlSites.Name = "pnlSites";
            // 
            // tbxSiteName
            // 
            this.tbxSiteName.Location = new System.Drawing.Point(2, 4);
            this.tbxSiteName.Size = new System.Drawing.Size(90, 20);
            this.tbxSiteName.Name = "tbxSiteName";
            // 
            // btnAddSite
            // 
            this.btnAddSite.Location = new System.Drawing.Point(94, 2);
            this.btnAddSite.Size = new System.Drawing.Size(50, 23);
            this.btnAddSite.Name = "btnAddSite";
            this.btnAddSite.Text = "Add";
            this.btnAddSite.Click += new System.EventHandler(this.btnAddSite_Click);
            // 
            // btnRemoveSite
            // 
            this.btnRemoveSite.Location = new System.Drawing.Point(146, 2);
            this.btnRemoveSite.Size = new System.Drawing.Size(52, 23);
            this.btnRemoveSite.Name = "btnRemoveSite";
            this.btnRemoveSite.Text = "Delete";
            this.btnRemoveSite.Click += new System.EventHandler(this.btnRemoveSite_Click);
            // 
            // tvSites
            // 
            this.tvSites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvSites.HideSelection = false;
            this.tvSites.LabelEdit = true;
            this.tvSites.CheckBoxes = true;
            this.tvSites.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvSites_BeforeCheck);
            this.tvSites.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvSites_AfterCheck);
            this.tvSites.TabIndex = 1;
            this.tvSites.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvSites_BeforeLabelEdit);
            this.tvSites.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvSites_AfterLabelEdit);
            this.tvSites.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvSites_AfterSelect);
            this.tvSites.Name = "tvSites";
            // 
            // tabMain
            // 
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.TabIndex = 0;
            this.tabMain.Controls.Add(this.tabRooms);
            this.tabMain.Controls.Add(this.tabLog);
            this.tabMain.Name = "tabMain";
            // 
            // tabRooms
            // 
            this.tabRooms.Text = "Room list";
            this.tabRooms.Controls.Add(this.dgvRooms);
            this.tabRooms.Controls.Add(this.pnlRoomFilter);
            this.tabRooms.Name = "tabRooms";
            // 
            // pnlRoomFilter
            // 
            this.pnlRoomFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlRoomFilter.Size = new System.Drawing.Size(580, 70);
            this.pnlRoomFilter.Controls.Add(this.lblFilterIP);
            this.pnlRoomFilter.Controls.Add(this.ipFilter);
            this.pnlRoomFilter.Controls.Add(this.lblFilterName);
            this.pnlRoomFilter.Controls.Add(this.tbxNameFilter);
            this.pnlRoomFilter.Controls.Add(this.clbStatusFilter);
            this.pnlRoomFilter.Name = "pnlRoomFilter";
            // 
            // lblFilterIP
            // 
            this.lblFilterIP.AutoSize = true;
            this.lblFilterIP.Location = new System.Drawing.Point(6, 9);
            this.lblFilterIP.Text = "IP";
            this.lblFilterIP.Name = "lblFilterIP";
            // 
            // ipFilter
            // 
            this.ipFilter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ipFilter.Location = new System.Drawing.Point(60, 6);
            this.ipFilter.IPChanged += new IPAddressControl.IPChangedDelegate(this.ipFilter_IPChanged);
            this.ipFilter.Name = "ipFilter";
            // 
            // lblFilterName
            // 
            this.lblFilterName.AutoSize = true;
            this.lblFilterName.Location = new System.Drawing.Point(6, 39);
            this.lblFilterName.Text = "Name";
            this.lblFilterName.Name = "lblFilterName";
            // 
            // tbxNameFilter
            // 
            this.tbxNameFilter.Location = new System.Drawing.Point(60, 36);
            this.tbxNameFilter.Size = new System.Drawing.Size(152, 20);
            this.tbxNameFilter.TextChanged += new System.EventHandler(this.RoomFilter_Changed);
            this.tbxNameFilter.Name = "tbxNameFilter";
            // 
            // clbStatusFilter
            // 
            this.clbStatusFilter.CheckOnClick = true;
            this.clbStatusFilter.Location = new System.Drawing.Point(230, 4);
            this.clbStatusFilter.MultiColumn = true;
            this.clbStatusFilter.Size = new System.Drawing.Size(340, 62);
            this.clbStatusFilter.SelectedIndexChanged += new System.EventHandler(this.RoomFilter_Changed);
            this.clbStatusFilter.Name = "clbStatusFilter";
            // 
            // dgvRooms
            // 
            this.dgvRooms.AllowUserToAddRows = false;
            this.dgvRooms.AllowUserToDeleteRows = false;
            this.dgvRooms.AutoGenerateColumns = false;
            this.dgvRooms.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colName, this.colIP, this.colRoomStatus, this.colDisplayStatus, this.colDisplayLamp, this.colMessages, this.colDescription });
            this.dgvRooms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRooms.MultiSelect = false;
            this.dgvRooms.ReadOnly = true;
            this.dgvRooms.RowHeadersVisible = false;
            this.dgvRooms.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRooms.TabIndex = 1;
            this.dgvRooms.SelectionChanged += new System.EventHandler(this.dgvRooms_SelectionChanged);
            this.dgvRooms.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvRooms_CellFormatting);
            this.dgvRooms.Name = "dgvRooms";
            // 
            // colName
            // 
            this.colName.DataPropertyName = "Name";
            this.colName.HeaderText = "Name";
            // 
            // colIP
            // 
            this.colIP.DataPropertyName = "IP";
            this.colIP.HeaderText = "IP";
            // 
            // colRoomStatus
            // 
            this.colRoomStatus.DataPropertyName = "RoomStatus";
            this.colRoomStatus.HeaderText = "Room Status";
            this.colRoomStatus.Width = 150;
            // 
            // colDisplayStatus
            // 
            this.colDisplayStatus.DataPropertyName = "MainDisplayStatus";
            this.colDisplayStatus.HeaderText = "Display Status";
            this.colDisplayStatus.Width = 150;
            // 
            // colDisplayLamp
            // 
            this.colDisplayLamp.DataPropertyName = "LampHourBinding";
            this.colDisplayLamp.HeaderText = "Display Lamp";
            // 
            // colDescription
            // 
            this.colDescription.DataPropertyName = "Description";
            this.colDescription.HeaderText = "Description";
            this.colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            // 
            // notifyIcon
            // 
            this.notifyIcon.Text = "SiteKeeper";
            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            // 
            // tabLog
            // 
            this.tabLog.Text = "Event Log";
            this.tabLog.Controls.Add(this.dgvLog);
            this.tabLog.Controls.Add(this.pnlLogButtons);
            this.tabLog.Controls.Add(this.logFilter);
            this.tabLog.Name = "tabLog";
            // 
            // logFilter
            // 
            this.logFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.logFilter.Size = new System.Drawing.Size(786, 96);
            this.logFilter.TabIndex = 0;
            this.logFilter.Name = "logFilter";
            // 
            // pnlLogButtons
            // 
            this.pnlLogButtons.AutoSize = true;
            this.pnlLogButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlLogButtons.Size = new System.Drawing.Size(786, 30);
            this.pnlLogButtons.Controls.Add(this.btnSelectAll);
            this.pnlLogButtons.Controls.Add(this.btnDeselectAll);
            this.pnlLogButtons.Controls.Add(this.btnMarkRead);
            this.pnlLogButtons.Controls.Add(this.btnMarkUnread);
            this.pnlLogButtons.Controls.Add(this.btnDeleteLogs);
            this.pnlLogButtons.Controls.Add(this.btnExport);
            this.pnlLogButtons.Name = "pnlLogButtons";
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.AutoSize = true;
            this.btnSelectAll.Text = "Select All Log events";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            this.btnSelectAll.Name = "btnSelectAll";
            // 
            // btnDeselectAll
            // 
            this.btnDeselectAll.AutoSize = true;
            this.btnDeselectAll.Text = "Deselect All Log events";
            this.btnDeselectAll.Click += new System.EventHandler(this.btnDeselectAll_Click);
            this.btnDeselectAll.Name = "btnDeselectAll";
            // 
            // btnMarkRead
            // 
            this.btnMarkRead.AutoSize = true;
            this.btnMarkRead.Text = "Mark as Read";
            this.btnMarkRead.Click += new System.EventHandler(this.btnMarkRead_Click);
            this.btnMarkRead.Name = "btnMarkRead";
            // 
            // btnMarkUnread
            // 
            this.btnMarkUnread.AutoSize = true;
            this.btnMarkUnread.Text = "Mark as Unread";
            this.btnMarkUnread.Click += new System.EventHandler(this.btnMarkUnread_Click);
            this.btnMarkUnread.Name = "btnMarkUnread";
            // 
            // btnDeleteLogs
            // 
            this.btnDeleteLogs.AutoSize = true;
            this.btnDeleteLogs.Text = "Delete Selected Logs";
            this.btnDeleteLogs.Click += new System.EventHandler(this.btnDeleteLogs_Click);
            this.btnDeleteLogs.Name = "btnDeleteLogs";
            // 
            // btnExport
            // 
            this.btnExport.AutoSize = true;
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            this.btnExport.Name = "btnExport";
            // 
            // dgvLog
            // 
            this.dgvLog.AllowUserToAddRows = false;
            this.dgvLog.AllowUserToDeleteRows = false;
            this.dgvLog.AutoGenerateColumns = false;
            this.dgvLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colLogDate, this.colLogTime, this.colLogSeverity, this.colLogIP, this.colLogGroup, this.colLogType, this.colLogDetails, this.colLogRead });
            this.dgvLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvLog.ReadOnly = true;
            this.dgvLog.RowHeadersVisible = false;
            this.dgvLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvLog.TabIndex = 1;
            this.dgvLog.Name = "dgvLog";
            // 
            // colLogDate
            // 
            this.colLogDate.DataPropertyName = "Date";
            this.colLogDate.HeaderText = "Date";
            // 
            // colLogTime
            // 
            this.colLogTime.DataPropertyName = "Time";
            this.colLogTime.HeaderText = "Time";
            // 
            // colLogSeverity
            // 
            this.colLogSeverity.DataPropertyName = "Severity";
            this.colLogSeverity.HeaderText = "Severity";
            // 
            // colLogIP
            // 
            this.colLogIP.DataPropertyName = "IP";
            this.colLogIP.HeaderText = "IP";
            // 
            // colLogGroup
            // 
            this.colLogGroup.DataPropertyName = "Name";
            this.colLogGroup.HeaderText = "Group";
            // 
            // colLogType
            // 
            this.colLogType.DataPropertyName = "EventType";
            this.colLogType.HeaderText = "Type";
            // 
            // colLogDetails
            // 
            this.colLogDetails.DataPropertyName = "Details";
            this.colLogDetails.HeaderText = "Details";
            this.colLogDetails.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            // 
            // colLogRead
            // 
            this.colLogRead.DataPropertyName = "ReadFlag";
            this.colLogRead.HeaderText = "Read";
            this.colLogRead.Width = 40;
            // 
            // colMessages
            // 
            this.colMessages.HeaderText = "Messages";
            // 
            // mnuTools
            // 
            this.mnuTools.Text = "Tools";
            this.mnuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuSettings, this.mnuLogin, this.mnuLogout, this.mnuPasswords });
            // 
            // mnuLogin
            // 
            this.mnuLogin.Text = "Login";
            this.mnuLogin.Click += new System.EventHandler(this.mnuLogin_Click);
            // 
            // mnuLogout
            // 
            this.mnuLogout.Text = "Logout";
            this.mnuLogout.Click += new System.EventHandler(this.mnuLogout_Click);
            this.mnuLogout.Enabled = false;
            // 
            // mnuPasswords
            // 
            this.mnuPasswords.Text = "Passwords";
            this.mnuPasswords.Click += new System.EventHandler(this.mnuPasswords_Click);
            this.mnuPasswords.Enabled = false;
            // 
            // mnuSettings
            // 
            this.mnuSettings.Text = "Settings";
            this.mnuSettings.Click += new System.EventHandler(this.mnuSettings_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 560);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Controls.Add(this.splitMain);
            this.Controls.Add(this.mnuMain);
            this.MainMenuStrip = this.mnuMain;
            this.Name = "MainForm";
            this.Text = "SiteKeeper";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
