/*
 * About box: after the designer builds the form, the constructor localizes the title and intro
 * text; the link hands its text to Process.Start, and OK sets the dialog result.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using Telvilor.SiteKeeper.Localization;

namespace Telvilor.SiteKeeper.Dialogs
{
    public partial class AboutDialog : Form, ILocalazible
    {
        public AboutDialog()
        {
            InitializeComponent();
            Localize();
        }

        private void lnkPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(lnkPage.Text);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        public void Localize()
        {
            // The title shows only the application's product version.
            Text = Application.ProductVersion;
            rchTelvilorIntro.Text = "Site-CTRL" + LocalizationSiteKeeper.about_intro;
        }

        private void AboutDialog_Load(object sender, EventArgs e)
        {

        }
    }
}
