namespace Telvilor.SiteKeeper.Controls
{
    partial class SMTPSettingsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbxEnableSSL = new System.Windows.Forms.CheckBox();
            this.cbxAuthentification = new System.Windows.Forms.CheckBox();
            this.tbxPassword = new System.Windows.Forms.TextBox();
            this.tbxLogin = new System.Windows.Forms.TextBox();
            this.tbxFromAddress = new System.Windows.Forms.TextBox();
            this.lblFromAddress = new System.Windows.Forms.Label();
            this.lblAuthentificationPassword = new System.Windows.Forms.Label();
            this.tbxServer = new System.Windows.Forms.TextBox();
            this.lblEmailServer = new System.Windows.Forms.Label();
            this.lblAuthentiicationLogin = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbxEnableSSL
            // 
            this.cbxEnableSSL.AutoSize = true;
            this.cbxEnableSSL.Enabled = false;
            this.cbxEnableSSL.Location = new System.Drawing.Point(156, 56);
            this.cbxEnableSSL.Name = "cbxEnableSSL";
            this.cbxEnableSSL.Size = new System.Drawing.Size(139, 17);
            this.cbxEnableSSL.TabIndex = 3;
            this.cbxEnableSSL.Text = "Use Secure Connection";
            this.cbxEnableSSL.UseVisualStyleBackColor = true;
            // 
            // cbxAuthentification
            // 
            this.cbxAuthentification.AutoSize = true;
            this.cbxAuthentification.Location = new System.Drawing.Point(15, 56);
            this.cbxAuthentification.Name = "cbxAuthentification";
            this.cbxAuthentification.Size = new System.Drawing.Size(99, 17);
            this.cbxAuthentification.TabIndex = 2;
            this.cbxAuthentification.Text = "Authentification";
            this.cbxAuthentification.UseVisualStyleBackColor = true;
            this.cbxAuthentification.CheckedChanged += new System.EventHandler(this.cbxAuthentification_CheckedChanged);
            // 
            // tbxPassword
            // 
            this.tbxPassword.Enabled = false;
            this.tbxPassword.Location = new System.Drawing.Point(156, 106);
            this.tbxPassword.Name = "tbxPassword";
            this.tbxPassword.PasswordChar = '*';
            this.tbxPassword.Size = new System.Drawing.Size(177, 20);
            this.tbxPassword.TabIndex = 5;
            this.tbxPassword.UseSystemPasswordChar = true;
            // 
            // tbxLogin
            // 
            this.tbxLogin.Enabled = false;
            this.tbxLogin.Location = new System.Drawing.Point(156, 80);
            this.tbxLogin.Name = "tbxLogin";
            this.tbxLogin.Size = new System.Drawing.Size(177, 20);
            this.tbxLogin.TabIndex = 4;
            // 
            // tbxFromAddress
            // 
            this.tbxFromAddress.Location = new System.Drawing.Point(156, 27);
            this.tbxFromAddress.Name = "tbxFromAddress";
            this.tbxFromAddress.Size = new System.Drawing.Size(177, 20);
            this.tbxFromAddress.TabIndex = 1;
            // 
            // lblFromAddress
            // 
            this.lblFromAddress.AutoSize = true;
            this.lblFromAddress.Location = new System.Drawing.Point(3, 30);
            this.lblFromAddress.Name = "lblFromAddress";
            this.lblFromAddress.Size = new System.Drawing.Size(71, 13);
            this.lblFromAddress.TabIndex = 18;
            this.lblFromAddress.Text = "From Address";
            // 
            // lblAuthentificationPassword
            // 
            this.lblAuthentificationPassword.AutoSize = true;
            this.lblAuthentificationPassword.Enabled = false;
            this.lblAuthentificationPassword.Location = new System.Drawing.Point(3, 109);
            this.lblAuthentificationPassword.Name = "lblAuthentificationPassword";
            this.lblAuthentificationPassword.Size = new System.Drawing.Size(53, 13);
            this.lblAuthentificationPassword.TabIndex = 22;
            this.lblAuthentificationPassword.Text = "Password";
            // 
            // tbxServer
            // 
            this.tbxServer.Location = new System.Drawing.Point(156, 1);
            this.tbxServer.Name = "tbxServer";
            this.tbxServer.Size = new System.Drawing.Size(177, 20);
            this.tbxServer.TabIndex = 0;
            // 
            // lblEmailServer
            // 
            this.lblEmailServer.AutoSize = true;
            this.lblEmailServer.Location = new System.Drawing.Point(3, 4);
            this.lblEmailServer.Name = "lblEmailServer";
            this.lblEmailServer.Size = new System.Drawing.Size(71, 13);
            this.lblEmailServer.TabIndex = 17;
            this.lblEmailServer.Text = "SMTP Server";
            // 
            // lblAuthentiicationLogin
            // 
            this.lblAuthentiicationLogin.AutoSize = true;
            this.lblAuthentiicationLogin.Enabled = false;
            this.lblAuthentiicationLogin.Location = new System.Drawing.Point(3, 83);
            this.lblAuthentiicationLogin.Name = "lblAuthentiicationLogin";
            this.lblAuthentiicationLogin.Size = new System.Drawing.Size(33, 13);
            this.lblAuthentiicationLogin.TabIndex = 21;
            this.lblAuthentiicationLogin.Text = "Login";
            // 
            // SMTPSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbxEnableSSL);
            this.Controls.Add(this.cbxAuthentification);
            this.Controls.Add(this.tbxPassword);
            this.Controls.Add(this.tbxLogin);
            this.Controls.Add(this.tbxFromAddress);
            this.Controls.Add(this.lblFromAddress);
            this.Controls.Add(this.lblAuthentificationPassword);
            this.Controls.Add(this.tbxServer);
            this.Controls.Add(this.lblEmailServer);
            this.Controls.Add(this.lblAuthentiicationLogin);
            this.Name = "SMTPSettingsControl";
            this.Size = new System.Drawing.Size(338, 129);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox cbxEnableSSL;
        private System.Windows.Forms.CheckBox cbxAuthentification;
        private System.Windows.Forms.TextBox tbxPassword;
        private System.Windows.Forms.TextBox tbxLogin;
        private System.Windows.Forms.TextBox tbxFromAddress;
        private System.Windows.Forms.Label lblFromAddress;
        private System.Windows.Forms.Label lblAuthentificationPassword;
        private System.Windows.Forms.TextBox tbxServer;
        private System.Windows.Forms.Label lblEmailServer;
        private System.Windows.Forms.Label lblAuthentiicationLogin;
    }
}
