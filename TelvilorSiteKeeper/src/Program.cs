using System;
using System.Data.SQLite;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Telvilor.SiteKeeper.DB;
using Telvilor.SiteKeeper.Localization;

namespace Telvilor.SiteKeeper
{
    static class Program
    {
        private const string DATABASE_FILE = "SiteKeeper.db";
        private const string SCHEMA_FILE = "SiteKeeper.sql";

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
            InitDatabase(Path.Combine(Application.StartupPath, DATABASE_FILE));
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Creates the database from the schema shipped beside the program when the file is
        /// missing, and points DBManager at it.
        /// </summary>
        internal static void InitDatabase(string databaseFile)
        {
            string connectionString = "Data Source=" + databaseFile;
            if (!File.Exists(databaseFile))
            {
                string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SCHEMA_FILE));
                using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                {
                    connection.Open();
                    new SQLiteCommand(schema, connection).ExecuteNonQuery();
                }
            }
            DBManager.Instance.ConnectionString = connectionString;
            DBManager.Instance.UpdateLogEventTable();
        }
    }
}
