using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telvilor.SiteKeeper.Dialogs;
using Telvilor.SiteKeeper.Localization;
using Telvilor.SiteKeeper.Management;
using Telvilor.SiteKeeper.RoomManagement;

namespace Telvilor.SiteKeeper
{
    public partial class MainForm : Form, ILocalazible
    {
        public MainForm()
        {
            InitializeComponent();
            Localize();
            Manager.Instance.RefreshRequired += (sender, e) => RefreshRoomGrid();
            Manager.Instance.DeviceRequestCompleteEvent += RefreshRoomGrid;
            RefreshRoomGrid();
        }

        /// <summary>
        /// Redraws the room list from Manager.GridRooms; Manager's events come from worker threads,
        /// so the call is moved to the window's thread.
        /// </summary>
        internal void RefreshRoomGrid()
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(RefreshRoomGrid));
                return;
            }
            dgvRooms.DataSource = new List<Room>(Manager.Instance.GridRooms);
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            using (AboutDialog dialog = new AboutDialog())
                dialog.ShowDialog(this);
        }

        public void Localize()
        {
            if (Program.m_ResourceManager == null)
                return;
            mnuAbout.Text = LocalizationSiteKeeper.about;
            colName.HeaderText = LocalizationSiteKeeper.name;
            colRoomStatus.HeaderText = LocalizationSiteKeeper.room_status;
            colDisplayStatus.HeaderText = LocalizationSiteKeeper.display_status;
            colDisplayLamp.HeaderText = LocalizationSiteKeeper.display_lamp;
            colDescription.HeaderText = LocalizationSiteKeeper.description;
        }
    }
}
