/*
 * Edits SMTP settings in a user control. Refresh copies an SMTPSettings into the boxes, and
 * GetSMTPSettings builds a new one from them. The authentication checkbox drives
 * AuthenticationEnable: unchecking clears and disables the login, password and SSL fields, and
 * checking restores them from cached fields. SaveState fills that cache, so values typed before
 * unchecking come back after re-checking. Localize replaces the designer label text with localized
 * strings.
 */
using System;
using System.Windows.Forms;
using Telvilor.SiteKeeper.Settings;
using Telvilor.SiteKeeper.DB;

namespace Telvilor.SiteKeeper.Controls
{
    public partial class SMTPSettingsControl : UserControl, ILocalazible
    {
        /// <summary>
        /// Cache of the authentication fields. Refresh and SaveState fill it, and it is written
        /// back into the boxes when authentication is re-checked.
        /// </summary>
        string login = string.Empty;
        string password = string.Empty;
        bool enableSSL = false;

        public SMTPSettingsControl()
        {
            InitializeComponent();
        }

        private void cbxAuthentification_CheckedChanged(object sender, EventArgs e)
        {
            AuthenticationEnable();
        }

        public void Refresh(SMTPSettings source)
        {
            // A null source leaves every box and the cache as they were.
            if (source != null)
            {
                tbxServer.Text = source.Server;
                tbxPassword.Text = source.Password;
                password = source.Password;
                tbxLogin.Text = source.Login;
                login = source.Login;
                tbxFromAddress.Text = source.FromAddress;
                cbxEnableSSL.Checked = source.EnableSSL;
                enableSSL = source.EnableSSL;
                bool unchanged = cbxAuthentification.Checked == source.Authenticate;
                cbxAuthentification.Checked = source.Authenticate;
                // Also called directly, but only when CheckedChanged did not fire because Checked
                // already had the new value; a second call would cache the cleared boxes.
                if (unchanged)
                    AuthenticationEnable();
            }
        }

        /// <summary>
        /// Trims the server, address and login but not the password. With authentication off, the
        /// login and password come back empty and EnableSSL false, because AuthenticationEnable
        /// cleared those boxes.
        /// </summary>
        public SMTPSettings GetSMTPSettings()
        {
            SMTPSettings result = new SMTPSettings();
            result.Server = tbxServer.Text.Trim();
            result.FromAddress = tbxFromAddress.Text.Trim();
            result.Authenticate = cbxAuthentification.Checked;
            result.EnableSSL = cbxEnableSSL.Checked;
            result.Login = tbxLogin.Text.Trim();
            result.Password = tbxPassword.Text;
            return result;
        }

        /// <summary>
        /// Sets all fields alike, including login, password and SSL, whatever the authentication
        /// box shows. AuthenticationEnable is what ties those fields to the box.
        /// </summary>
        public void EnableControls(bool enable)
        {
            lblEmailServer.Enabled = enable;
            tbxServer.Enabled = enable;
            tbxFromAddress.Enabled = enable;
            lblFromAddress.Enabled = enable;
            cbxAuthentification.Enabled = enable;
            cbxEnableSSL.Enabled = enable;

            lblAuthentiicationLogin.Enabled = enable;
            lblAuthentificationPassword.Enabled = enable;
            tbxLogin.Enabled = enable;
            tbxPassword.Enabled = enable;
        }

        public void AuthenticationEnable()
        {
            // When the checkbox itself is disabled, for example after EnableControls(false),
            // nothing changes, so the disabled state stands.
            if (!cbxAuthentification.Enabled)
                return;

            if (!cbxAuthentification.Checked)
            {
                lblAuthentiicationLogin.Enabled = false;
                lblAuthentificationPassword.Enabled = false;
                // This runs before the boxes are cleared. Run after them, it would cache empty
                // values and re-checking would restore blanks.
                SaveState();
                tbxLogin.Text = string.Empty;
                tbxLogin.Enabled = false;
                tbxPassword.Text = string.Empty;
                tbxPassword.Enabled = false;
                cbxEnableSSL.Enabled = false;
                cbxEnableSSL.Checked = false;
            }
            else
            {
                tbxLogin.Enabled = true;
                tbxLogin.Text = login;
                tbxPassword.Enabled = true;
                tbxPassword.Text = password;
                cbxEnableSSL.Enabled = true;
                cbxEnableSSL.Checked = enableSSL;
                lblAuthentiicationLogin.Enabled = true;
                lblAuthentificationPassword.Enabled = true;
            }
        }

        public void SaveState()
        {
            login = tbxLogin.Text;
            password = tbxPassword.Text;
            enableSSL = cbxEnableSSL.Checked;
        }

        #region ILocalazible Members

        public void Localize()
        {
            // Without a resource manager the labels keep the designer text.
            if (Program.m_ResourceManager == null)
                return;

            this.lblEmailServer.Text = Localization.LocalizationSiteKeeper.smtp_server;
            this.lblFromAddress.Text = Localization.LocalizationSiteKeeper.from_address;
            this.lblAuthentificationPassword.Text = Localization.LocalizationSiteKeeper.password;
            this.lblAuthentiicationLogin.Text = Localization.LocalizationSiteKeeper.login;
            this.cbxAuthentification.Text = Localization.LocalizationSiteKeeper.authentification;
            this.cbxEnableSSL.Text = Localization.LocalizationSiteKeeper.enable_ssl;
        }
        #endregion        
    }
}
