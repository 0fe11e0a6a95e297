/*
 * Shows a password box whose OK and Cancel buttons close the dialog through their designer
 * DialogResult values; the caller reads Password afterwards, untrimmed.
 */
using System.Windows.Forms;
using Telvilor.SiteKeeper.Localization;

namespace Telvilor.SiteKeeper.Dialogs
{
    /// <summary>
    /// Asks for the admin password.
    /// </summary>
    public partial class LoginDialog : Form, ILocalazible
    {
        public LoginDialog()
        {
            InitializeComponent();
            Localize();
        }

        public string Password
        {
            get { return tbxPassword.Text; }
        }

        public void Localize()
        {
            // With no resource manager, the designer's English texts stay.
            if (Program.m_ResourceManager == null)
                return;
            Text = LocalizationSiteKeeper.login;
            lblPassword.Text = LocalizationSiteKeeper.password;
            btnCancel.Text = LocalizationSiteKeeper.cancel;
        }
    }
}
