/*
 * Lists every configured room IP with its stored device password, and lets an admin change the
 * admin password and each device password. The constructor gets the IPs from the Manager and their
 * passwords from the database in one call. Editing a password cell in the grid stores the new
 * value in the database and then hands it to the Manager for that IP. Database failures show a
 * message box and leave the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telvilor.SiteKeeper.DB;
using Telvilor.SiteKeeper.DB.Exceptions;
using Telvilor.SiteKeeper.Localization;
using Telvilor.SiteKeeper.Management;

namespace Telvilor.SiteKeeper.Dialogs
{
    /// <summary>
    /// For a logged-in admin: changes the admin password, and the password of each room's device,
    /// which the room then logs in with.
    /// </summary>
    public partial class PasswordsDialog : Form, ILocalazible
    {
        private const string MESS_WRONG_OLD_PASSWORD = "The old password is wrong.";
        private const string MESS_CONFIRM_DIFFERS = "The new password and its confirmation differ.";
        private const string MESS_PASSWORD_CHANGED = "The admin password is changed.";

        public PasswordsDialog()
        {
            InitializeComponent();
            Localize();
            List<string> ips = Manager.Instance.GetConfigurationRoomIps();
            Dictionary<string, string> passwords = DBManager.Instance.GetDevicePasswords(ips);
            foreach (string ip in ips)
            {
                string password;
                // A miss leaves password null, which is shown as an empty cell.
                passwords.TryGetValue(ip, out password);
                dgvDevicePasswords.Rows.Add(ip, password ?? string.Empty);
            }
        }

        /// <summary>
        /// Checks the old password and the confirmation, then stores the new password.
        /// </summary>
        internal bool ChangeAdminPassword()
        {
            try
            {
                // The comparison is exact and case-sensitive. The old password is checked before
                // the confirmation, so a wrong old password is reported first.
                if (tbxOldPassword.Text != DBManager.Instance.GetAdminPassword())
                {
                    MainForm.ShowMessage(MESS_WRONG_OLD_PASSWORD, MessageBoxButtons.OK);
                    return false;
                }
                if (tbxNewPassword.Text != tbxConfirm.Text)
                {
                    MainForm.ShowMessage(MESS_CONFIRM_DIFFERS, MessageBoxButtons.OK);
                    return false;
                }
                // An empty new password is accepted when the confirmation is empty too.
                DBManager.Instance.SetAdminPassword(tbxNewPassword.Text);
            }
            catch (DBManagerException ex)
            {
                MainForm.ShowMessage(ex.Message, MessageBoxButtons.OK);
                return false;
            }
            // Reached only when SetAdminPassword returned without throwing; the text boxes keep
            // their contents.
            MainForm.ShowMessage(MESS_PASSWORD_CHANGED, MessageBoxButtons.OK);
            return true;
        }

        private void btnChangePassword_Click(object sender, EventArgs e)
        {
            ChangeAdminPassword();
        }

        /// <summary>
        /// A changed device password is stored and handed to the room.
        /// </summary>
        private void dgvDevicePasswords_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the header row; edits in other columns are ignored.
            if (e.RowIndex >= 0 && e.ColumnIndex == colPassword.Index)
                StoreDevicePassword(e.RowIndex);
        }

        internal void StoreDevicePassword(int row)
        {
            string ip = (string)dgvDevicePasswords.Rows[row].Cells[colIP.Index].Value;
            // A cleared cell holds null, which is stored as an empty string.
            string password = (string)dgvDevicePasswords.Rows[row].Cells[colPassword.Index].Value ?? string.Empty;
            try
            {
                // The database is written first, so if it throws, the Manager call is skipped and
                // the room is never given a password that was not stored. Only DBManagerException
                // is caught here.
                DBManager.Instance.SetDevicePassword(ip, password);
                Manager.Instance.SetPasswords(ip, password);
            }
            catch (DBManagerException ex)
            {
                MainForm.ShowMessage(ex.Message, MessageBoxButtons.OK);
            }
        }

        public void Localize()
        {
            if (Program.m_ResourceManager == null)
                return;
            Text = LocalizationSiteKeeper.PasswodsDialogTitle;
            lblOldPassword.Text = LocalizationSiteKeeper.old_password;
            lblNewPassword.Text = LocalizationSiteKeeper.new_password;
            lblConfirm.Text = LocalizationSiteKeeper.confirm;
            btnChangePassword.Text = LocalizationSiteKeeper.change_admin_pwd;
            colPassword.HeaderText = LocalizationSiteKeeper.password;
        }
    }
}
