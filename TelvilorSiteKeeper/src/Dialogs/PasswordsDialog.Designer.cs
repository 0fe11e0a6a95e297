namespace Telvilor.SiteKeeper.Dialogs
{
    partial class PasswordsDialog
    {
        #region Components

        internal System.Windows.Forms.Label lblOldPassword;
        internal System.Windows.Forms.TextBox tbxOldPassword;
        internal System.Windows.Forms.Label lblNewPassword;
        internal System.Windows.Forms.TextBox tbxNewPassword;
        internal System.Windows.Forms.Label lblConfirm;
        internal System.Windows.Forms.TextBox tbxConfirm;
        internal System.Windows.Forms.Button btnChangePassword;
        internal System.Windows.Forms.DataGridView dgvDevicePasswords;
        internal System.Windows.Forms.DataGridViewTextBoxColumn colIP;
        internal System.Windows.Forms.DataGridViewTextBoxColumn colPassword;
        internal System.Windows.Forms.Button btnOK;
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
            this.lblOldPassword = new System.Windows.Forms.Label();
            this.tbxOldPassword = new System.Windows.Forms.TextBox();
            this.lblNewPassword = new System.Windows.Forms.Label();
            this.tbxNewPassword = new System.Windows.Forms.TextBox();
            this.lblConfirm = new System.Windows.Forms.Label();
            this.tbxConfirm = new System.Windows.Forms.TextBox();
            this.btnChangePassword = new System.Windows.Forms.Button();
            this.dgvDevicePasswords = new System.Windows.Forms.DataGridView();
            this.colIP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPassword = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblOldPassword
            // 
            this.lblOldPassword.AutoSize = true;
            this.lblOldPassword.Location = new System.Drawing.Point(12, 15);
            this.lblOldPassword.Text = "Enter Old Password";
            this.lblOldPassword.Name = "lblOldPassword";
            // 
            // tbxOldPassword
            // 
            this.tbxOldPassword.Location = new System.Drawing.Point(150, 12);
            this.tbxOldPassword.Size = new System.Drawing.Size(160, 20);
            this.tbxOldPassword.UseSystemPasswordChar = true;
            this.tbxOldPassword.Name = "tbxOldPassword";
            // 
            // lblNewPassword
            // 
            this.lblNewPassword.AutoSize = true;
            this.lblNewPassword.Location = new System.Drawing.Point(12, 41);
            this.lblNewPassword.Text = "Enter New Password";
            this.lblNewPassword.Name = "lblNewPassword";
            // 
            // tbxNewPassword
            // 
            this.tbxNewPassword.Location = new System.Drawing.Point(150, 38);
            this.tbxNewPassword.Size = new System.Drawing.Size(160, 20);
            this.tbxNewPassword.UseSystemPasswordChar = true;
            this.tbxNewPassword.Name = "tbxNewPassword";
            // 
            // lblConfirm
            // 
            this.lblConfirm.AutoSize = true;
            this.lblConfirm.Location = new System.Drawing.Point(12, 67);
            this.lblConfirm.Text = "Confirm";
            this.lblConfirm.Name = "lblConfirm";
            // 
            // tbxConfirm
            // 
            this.tbxConfirm.Location = new System.Drawing.Point(150, 64);
            this.tbxConfirm.Size = new System.Drawing.Size(160, 20);
            this.tbxConfirm.UseSystemPasswordChar = true;
            this.tbxConfirm.Name = "tbxConfirm";
            // 
            // btnChangePassword
            // 
            this.btnChangePassword.Location = new System.Drawing.Point(150, 90);
            this.btnChangePassword.Size = new System.Drawing.Size(160, 23);
            this.btnChangePassword.Text = "Change Password";
            this.btnChangePassword.Click += new System.EventHandler(this.btnChangePassword_Click);
            this.btnChangePassword.Name = "btnChangePassword";
            // 
            // dgvDevicePasswords
            // 
            this.dgvDevicePasswords.AllowUserToAddRows = false;
            this.dgvDevicePasswords.AllowUserToDeleteRows = false;
            this.dgvDevicePasswords.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colIP, this.colPassword });
            this.dgvDevicePasswords.Location = new System.Drawing.Point(12, 125);
            this.dgvDevicePasswords.RowHeadersVisible = false;
            this.dgvDevicePasswords.Size = new System.Drawing.Size(298, 150);
            this.dgvDevicePasswords.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDevicePasswords_CellValueChanged);
            this.dgvDevicePasswords.Name = "dgvDevicePasswords";
            // 
            // colIP
            // 
            this.colIP.HeaderText = "IP";
            this.colIP.ReadOnly = true;
            this.colIP.Width = 120;
            // 
            // colPassword
            // 
            this.colPassword.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colPassword.HeaderText = "Password";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(235, 285);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "Ok";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            // 
            // PasswordsDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(322, 320);
            this.Controls.Add(this.lblOldPassword);
            this.Controls.Add(this.tbxOldPassword);
            this.Controls.Add(this.lblNewPassword);
            this.Controls.Add(this.tbxNewPassword);
            this.Controls.Add(this.lblConfirm);
            this.Controls.Add(this.tbxConfirm);
            this.Controls.Add(this.btnChangePassword);
            this.Controls.Add(this.dgvDevicePasswords);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasswordsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Passwords";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
