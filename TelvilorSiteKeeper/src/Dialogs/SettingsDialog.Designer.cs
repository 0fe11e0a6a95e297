namespace Telvilor.SiteKeeper.Dialogs
{
    partial class SettingsDialog
    {
        #region Components

        internal System.Windows.Forms.TabControl tabSettings;
        internal System.Windows.Forms.TabPage tabGeneral;
        internal System.Windows.Forms.Label lblLanguage;
        internal System.Windows.Forms.ComboBox cmbLanguage;
        internal System.Windows.Forms.Label lblHandshakeInterval;
        internal System.Windows.Forms.NumericUpDown nudHandshakeInterval;
        internal System.Windows.Forms.Label lblReceiveTimeout;
        internal System.Windows.Forms.NumericUpDown nudReceiveTimeout;
        internal System.Windows.Forms.Label lblDevicePort;
        internal System.Windows.Forms.NumericUpDown nudDevicePort;
        internal System.Windows.Forms.CheckBox cbxMinimizeToTray;
        internal System.Windows.Forms.TabPage tabEmail;
        internal Telvilor.SiteKeeper.Controls.SMTPSettingsControl smtpSettings;
        internal System.Windows.Forms.Label lblRecipients;
        internal System.Windows.Forms.DataGridView dgvRecipients;
        internal System.Windows.Forms.DataGridViewTextBoxColumn colEmail;
        internal System.Windows.Forms.DataGridViewTextBoxColumn colIPs;
        internal System.Windows.Forms.DataGridViewTextBoxColumn colAlertGroups;
        internal System.Windows.Forms.DataGridViewTextBoxColumn colAlertTypes;
        internal System.Windows.Forms.DataGridViewComboBoxColumn colSeverity;
        internal System.Windows.Forms.Button btnAddEmail;
        internal System.Windows.Forms.Button btnRemoveEmail;
        internal System.Windows.Forms.Button btnApply;
        internal System.Windows.Forms.Button btnCancel;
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
            this.tabSettings = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.lblHandshakeInterval = new System.Windows.Forms.Label();
            this.nudHandshakeInterval = new System.Windows.Forms.NumericUpDown();
            this.lblReceiveTimeout = new System.Windows.Forms.Label();
            this.nudReceiveTimeout = new System.Windows.Forms.NumericUpDown();
            this.lblDevicePort = new System.Windows.Forms.Label();
            this.nudDevicePort = new System.Windows.Forms.NumericUpDown();
            this.cbxMinimizeToTray = new System.Windows.Forms.CheckBox();
            this.tabEmail = new System.Windows.Forms.TabPage();
            this.smtpSettings = new Telvilor.SiteKeeper.Controls.SMTPSettingsControl();
            this.lblRecipients = new System.Windows.Forms.Label();
            this.dgvRecipients = new System.Windows.Forms.DataGridView();
            this.colEmail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIPs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAlertGroups = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAlertTypes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSeverity = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.btnAddEmail = new System.Windows.Forms.Button();
            this.btnRemoveEmail = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.tabGeneral);
            this.tabSettings.Controls.Add(this.tabEmail);
            this.tabSettings.Location = new System.Drawing.Point(6, 6);
            this.tabSettings.Size = new System.Drawing.Size(620, 390);
            this.tabSettings.Name = "tabSettings";
            // 
            // tabGeneral
            // 
            this.tabGeneral.Text = "General";
            this.tabGeneral.Controls.Add(this.lblLanguage);
            this.tabGeneral.Controls.Add(this.cmbLanguage);
            this.tabGeneral.Controls.Add(this.lblHandshakeInterval);
            this.tabGeneral.Controls.Add(this.nudHandshakeInterval);
            this.tabGeneral.Controls.Add(this.lblReceiveTimeout);
            this.tabGeneral.Controls.Add(this.nudReceiveTimeout);
            this.tabGeneral.Controls.Add(this.lblDevicePort);
            this.tabGeneral.Controls.Add(this.nudDevicePort);
            this.tabGeneral.Controls.Add(this.cbxMinimizeToTray);
            this.tabGeneral.Name = "tabGeneral";
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Location = new System.Drawing.Point(12, 15);
            this.lblLanguage.Text = "Language";
            this.lblLanguage.Name = "lblLanguage";
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.Items.AddRange(new object[] { "English" });
            this.cmbLanguage.Location = new System.Drawing.Point(200, 12);
            this.cmbLanguage.Size = new System.Drawing.Size(120, 21);
            this.cmbLanguage.Name = "cmbLanguage";
            // 
            // lblHandshakeInterval
            // 
            this.lblHandshakeInterval.AutoSize = true;
            this.lblHandshakeInterval.Location = new System.Drawing.Point(12, 45);
            this.lblHandshakeInterval.Text = "Handshake interval (minutes)";
            this.lblHandshakeInterval.Name = "lblHandshakeInterval";
            // 
            // nudHandshakeInterval
            // 
            this.nudHandshakeInterval.Location = new System.Drawing.Point(200, 42);
            this.nudHandshakeInterval.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.nudHandshakeInterval.Size = new System.Drawing.Size(120, 20);
            this.nudHandshakeInterval.Name = "nudHandshakeInterval";
            // 
            // lblReceiveTimeout
            // 
            this.lblReceiveTimeout.AutoSize = true;
            this.lblReceiveTimeout.Location = new System.Drawing.Point(12, 75);
            this.lblReceiveTimeout.Text = "Receive timeout (seconds)";
            this.lblReceiveTimeout.Name = "lblReceiveTimeout";
            // 
            // nudReceiveTimeout
            // 
            this.nudReceiveTimeout.Location = new System.Drawing.Point(200, 72);
            this.nudReceiveTimeout.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.nudReceiveTimeout.Size = new System.Drawing.Size(120, 20);
            this.nudReceiveTimeout.Name = "nudReceiveTimeout";
            // 
            // lblDevicePort
            // 
            this.lblDevicePort.AutoSize = true;
            this.lblDevicePort.Location = new System.Drawing.Point(12, 105);
            this.lblDevicePort.Text = "Device port";
            this.lblDevicePort.Name = "lblDevicePort";
            // 
            // nudDevicePort
            // 
            this.nudDevicePort.Location = new System.Drawing.Point(200, 102);
            this.nudDevicePort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudDevicePort.Size = new System.Drawing.Size(120, 20);
            this.nudDevicePort.Name = "nudDevicePort";
            // 
            // cbxMinimizeToTray
            // 
            this.cbxMinimizeToTray.AutoSize = true;
            this.cbxMinimizeToTray.Location = new System.Drawing.Point(15, 135);
            this.cbxMinimizeToTray.Text = "Minimize to the tray";
            this.cbxMinimizeToTray.Name = "cbxMinimizeToTray";
            // 
            // tabEmail
            // 
            this.tabEmail.Text = "Email Settings";
            this.tabEmail.Controls.Add(this.smtpSettings);
            this.tabEmail.Controls.Add(this.lblRecipients);
            this.tabEmail.Controls.Add(this.dgvRecipients);
            this.tabEmail.Controls.Add(this.btnAddEmail);
            this.tabEmail.Controls.Add(this.btnRemoveEmail);
            this.tabEmail.Name = "tabEmail";
            // 
            // smtpSettings
            // 
            this.smtpSettings.Location = new System.Drawing.Point(6, 6);
            this.smtpSettings.Name = "smtpSettings";
            // 
            // lblRecipients
            // 
            this.lblRecipients.AutoSize = true;
            this.lblRecipients.Location = new System.Drawing.Point(6, 170);
            this.lblRecipients.Text = "Recipients";
            this.lblRecipients.Name = "lblRecipients";
            // 
            // dgvRecipients
            // 
            this.dgvRecipients.AllowUserToAddRows = false;
            this.dgvRecipients.AllowUserToDeleteRows = false;
            this.dgvRecipients.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colEmail, this.colIPs, this.colAlertGroups, this.colAlertTypes, this.colSeverity });
            this.dgvRecipients.Location = new System.Drawing.Point(6, 188);
            this.dgvRecipients.RowHeadersVisible = false;
            this.dgvRecipients.Size = new System.Drawing.Size(600, 140);
            this.dgvRecipients.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRecipients_CellValueChanged);
            this.dgvRecipients.Name = "dgvRecipients";
            // 
            // colEmail
            // 
            this.colEmail.HeaderText = "E-mail address";
            this.colEmail.Width = 130;
            // 
            // colIPs
            // 
            this.colIPs.HeaderText = "IP";
            this.colIPs.Width = 120;
            // 
            // colAlertGroups
            // 
            this.colAlertGroups.HeaderText = "Alert group";
            this.colAlertGroups.Width = 120;
            // 
            // colAlertTypes
            // 
            this.colAlertTypes.HeaderText = "Alert type";
            this.colAlertTypes.Width = 120;
            // 
            // colSeverity
            // 
            this.colSeverity.HeaderText = "Severity";
            this.colSeverity.Items.AddRange(new object[] { "Any", "Normal", "High" });
            this.colSeverity.Width = 100;
            // 
            // btnAddEmail
            // 
            this.btnAddEmail.Location = new System.Drawing.Point(6, 334);
            this.btnAddEmail.Size = new System.Drawing.Size(90, 23);
            this.btnAddEmail.Text = "Add Email.";
            this.btnAddEmail.Click += new System.EventHandler(this.btnAddEmail_Click);
            this.btnAddEmail.Name = "btnAddEmail";
            // 
            // btnRemoveEmail
            // 
            this.btnRemoveEmail.Location = new System.Drawing.Point(102, 334);
            this.btnRemoveEmail.Size = new System.Drawing.Size(90, 23);
            this.btnRemoveEmail.Text = "Delete";
            this.btnRemoveEmail.Click += new System.EventHandler(this.btnRemoveEmail_Click);
            this.btnRemoveEmail.Name = "btnRemoveEmail";
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(470, 402);
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            this.btnApply.Name = "btnApply";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(551, 402);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.Name = "btnCancel";
            // 
            // SettingsDialog
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(632, 432);
            this.Controls.Add(this.tabSettings);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
