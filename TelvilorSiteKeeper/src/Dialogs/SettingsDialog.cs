/*
 * Shows the program settings held by Manager.Instance and writes them back, with the alert mail
 * recipients edited row by row in a grid. The constructor copies every value into the controls and
 * loads one grid row per EmailNotification. Recipient edits go to Manager as soon as a cell
 * changes, while the other settings are stored only by Apply. Grid row indexes are used as indexes
 * into Manager's notification list, so both must keep the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telvilor.SiteKeeper.Localization;
using Telvilor.SiteKeeper.Management;
using Telvilor.SiteKeeper.Settings;

namespace Telvilor.SiteKeeper.Dialogs
{
    /// <summary>
    /// General settings, the SMTP settings and the alert mail recipients. Apply stores them;
    /// Cancel drops the recipients' edits.
    /// </summary>
    public partial class SettingsDialog : Form, ILocalazible
    {
        public SettingsDialog()
        {
            InitializeComponent();
            // Localize runs before the values are loaded, so only texts are set here.
            Localize();
            Manager manager = Manager.Instance;
            cmbLanguage.SelectedItem = manager.ConfigurationLanguage;
            // NumericUpDown.Value throws ArgumentOutOfRangeException when the stored value lies
            // outside the control's Minimum and Maximum.
            nudHandshakeInterval.Value = manager.ConfigurationHandshakeInterval;
            nudReceiveTimeout.Value = manager.ConfigurationReceiveTimeout;
            nudDevicePort.Value = manager.ConfigurationDevicePort;
            cbxMinimizeToTray.Checked = manager.ConfigurationMinimizeToSysTry;
            smtpSettings.Refresh(manager.ConfigurationSMTPSettings);
            // ResetNotification is called before the list is read, the same call the Cancel button
            // makes.
            manager.ResetNotification();
            foreach (EmailNotification notification in manager.GetEmailNotification())
                AddRecipientRow(notification);
            // The tooltip joins the known groups and types with ", ", so it lists what may be
            // typed into the grid's list columns.
            toolTip.SetToolTip(dgvRecipients, "Lists are separated by commas, or All. Alert groups: "
                + string.Join(", ", alertGroupManager.Groups.ToArray()) + ". Alert types: " + string.Join(", ", alertGroupManager.AlertTypes.ToArray()) + ".");
        }

        private readonly AlertGroupManager alertGroupManager = new AlertGroupManager(string.Empty);
        private readonly ToolTip toolTip = new ToolTip();
        /// <summary>
        /// True while rows are added from code, so CellValueChanged does not send those values back
        /// to Manager.
        /// </summary>
        private bool filling;

        private void AddRecipientRow(EmailNotification notification)
        {
            // Rows.Add raises CellValueChanged for the new cells; the flag makes the handler
            // ignore them.
            filling = true;
            dgvRecipients.Rows.Add(notification.EMail, notification.IpsGridBinding, notification.AlertGroupBinding,
                notification.AlertTypesBinding, notification.Severity.ToString());
            filling = false;
        }

        /// <summary>
        /// Hands an edited cell to Manager; "All" sets the list's all-flag.
        /// </summary>
        internal void EditRecipient(int row, int column, string text)
        {
            Manager manager = Manager.Instance;
            // The all-flag is set only when the whole cell is the ALL_MESSAGE word, compared
            // without regard to case. That word also stays in the parsed list.
            bool all = text.Trim().Equals(EmailNotification.ALL_MESSAGE, StringComparison.OrdinalIgnoreCase);
            List<string> list = text.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
            // The e-mail column gets the trimmed text itself, not the list.
            if (column == colEmail.Index)
                manager.SetNotificationEmail(text.Trim(), row);
            else if (column == colIPs.Index)
                manager.SetNotificationIPs(all, list, row);
            else if (column == colAlertGroups.Index)
                manager.SetNotificationAlertGroups(all, list, row);
            else if (column == colAlertTypes.Index)
                manager.SetNotificationAlertTypes(all, list, row);
            else if (column == colSeverity.Index)
                manager.SetNotificationSeverity((SeverityType)Enum.Parse(typeof(SeverityType), text), row);
        }

        private void dgvRecipients_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for header cells.
            if (filling || e.RowIndex < 0)
                return;
            // A null cell value is passed on as an empty string.
            EditRecipient(e.RowIndex, e.ColumnIndex, (string)dgvRecipients.Rows[e.RowIndex].Cells[e.ColumnIndex].Value ?? string.Empty);
        }

        private void btnAddEmail_Click(object sender, EventArgs e)
        {
            Manager.Instance.AddEmailNotification(string.Empty);
            // The new notification is taken as the last one in Manager's list, which keeps the new
            // grid row at the matching index.
            AddRecipientRow(Manager.Instance.GetEmailNotification().Last());
        }

        private void btnRemoveEmail_Click(object sender, EventArgs e)
        {
            if (dgvRecipients.CurrentRow == null)
                return;
            // Manager's entry is removed first, at the same index as the grid row, so the two
            // lists stay aligned.
            Manager.Instance.RemoveEmailNotiication(dgvRecipients.CurrentRow.Index);
            dgvRecipients.Rows.RemoveAt(dgvRecipients.CurrentRow.Index);
        }

        /// <summary>
        /// Stores the settings; a changed handshake interval restarts the handshake.
        /// </summary>
        internal void Apply()
        {
            Manager manager = Manager.Instance;
            manager.ConfigurationLanguage = (string)cmbLanguage.SelectedItem;
            manager.ConfigurationReceiveTimeout = (int)nudReceiveTimeout.Value;
            manager.ConfigurationDevicePort = (int)nudDevicePort.Value;
            manager.ConfigurationMinimizeToSysTry = cbxMinimizeToTray.Checked;
            manager.ConfigurationSMTPSettings = smtpSettings.GetSMTPSettings();
            manager.SetEmailConfiguration();
            // The interval is assigned only when it differs from the stored one, so its setter
            // does not run for an unchanged value.
            if (manager.ConfigurationHandshakeInterval != (int)nudHandshakeInterval.Value)
                manager.ConfigurationHandshakeInterval = (int)nudHandshakeInterval.Value;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            Apply();
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Manager.Instance.ResetNotification();
        }

        public void Localize()
        {
            // Without a resource manager the designer texts stay in place.
            if (Program.m_ResourceManager == null)
                return;
            Text = LocalizationSiteKeeper.settings;
            tabGeneral.Text = LocalizationSiteKeeper.general;
            tabEmail.Text = LocalizationSiteKeeper.email_settings;
            lblLanguage.Text = LocalizationSiteKeeper.language;
            lblRecipients.Text = LocalizationSiteKeeper.recepients;
            colEmail.HeaderText = LocalizationSiteKeeper.email_address;
            colAlertGroups.HeaderText = LocalizationSiteKeeper.alert_group;
            colAlertTypes.HeaderText = LocalizationSiteKeeper.alert_type;
            colSeverity.HeaderText = LocalizationSiteKeeper.severity;
            btnAddEmail.Text = LocalizationSiteKeeper.add_email;
            btnRemoveEmail.Text = LocalizationSiteKeeper.delete;
            btnApply.Text = LocalizationSiteKeeper.apply;
            btnCancel.Text = LocalizationSiteKeeper.cancel;
            smtpSettings.Localize();
        }
    }
}
