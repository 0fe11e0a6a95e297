/*
 * Collects a new room's details for the caller, which passes in the site names and the one to
 * preselect. The properties read the controls on demand, so they return what was typed when the
 * dialog closed. OK closes the dialog only once a site, all four IP octets and a name are given;
 * Cancel closes it through its designer DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telvilor.SiteKeeper.Localization;

namespace Telvilor.SiteKeeper.Dialogs
{
    /// <summary>
    /// Asks for a new room's site, IP, name, description and password; an empty IP or name is
    /// refused.
    /// </summary>
    public partial class AddRoomDialog : Form, ILocalazible
    {
        public AddRoomDialog(List<string> sites, string selectedSite)
        {
            InitializeComponent();
            Localize();
            cmbSite.Items.AddRange(sites.ToArray());
            // A selectedSite that is not in the list, or is null, leaves nothing selected, so the
            // first site is taken instead; an empty list stays unselected and SiteName is null.
            cmbSite.SelectedItem = selectedSite;
            if (cmbSite.SelectedIndex < 0 && cmbSite.Items.Count > 0)
                cmbSite.SelectedIndex = 0;
        }

        public string SiteName
        {
            get { return (string)cmbSite.SelectedItem; }
        }

        public string IP
        {
            get { return string.Join(".", ipRoom.IPOctets.ToArray()); }
        }

        public string RoomName
        {
            get { return tbxName.Text.Trim(); }
        }

        public string Description
        {
            get { return tbxDescription.Text.Trim(); }
        }

        public string Password
        {
            get { return tbxPassword.Text; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Any empty octet is refused; the description and password may stay empty.
            if (SiteName == null || ipRoom.IPOctets.Contains(string.Empty) || RoomName.Length == 0)
            {
                MainForm.ShowMessage("Choose a site and enter the room's IP and name.", MessageBoxButtons.OK);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        public void Localize()
        {
            if (Program.m_ResourceManager == null)
                return;
            Text = LocalizationSiteKeeper.add_room_title;
            lblName.Text = LocalizationSiteKeeper.name;
            lblDescription.Text = LocalizationSiteKeeper.description;
            lblPassword.Text = LocalizationSiteKeeper.password;
            btnCancel.Text = LocalizationSiteKeeper.cancel;
        }
    }
}
