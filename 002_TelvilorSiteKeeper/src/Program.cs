using System;
using System.Resources;
using System.Windows.Forms;
using Telvilor.SiteKeeper.Localization;

namespace Telvilor.SiteKeeper
{
    static class Program
    {
        /// <summary>
        /// The texts of every Localize; null leaves the designer texts.
        /// </summary>
        public static ResourceManager m_ResourceManager;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            m_ResourceManager = LocalizationSiteKeeper.ResourceManager;
            Application.Run(new MainForm());
        }
    }
}
