/*
 * Keeps a SQLite-backed event log and stores device and admin passwords, with a Read flag on each
 * log row that drives per-IP unread status. Every operation opens its own connection from
 * ConnectionString. Log inserts, updates and deletes are serialized through one ReaderWriterLock,
 * and filtered reads take its reader side. FilterLogRecords builds SQL from the shared Filter,
 * converts the rows into LogRecords sorted newest first, and trims both the list and the table to
 * MAX_RECORD_NUM rows. ExportToExcel reads the same query and hands the records to the
 * ExcelExporter singleton, relaying that exporter's progress events to its own subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
using Telvilor.SiteKeeper.DB.Exceptions;
using System.ComponentModel;
using Telvilor.SiteKeeper.DB.Interfaces;
using System.IO;
using System.Threading;
using System.Data.SQLite;


namespace Telvilor.SiteKeeper.DB
{
    public sealed class DBManager : ILogManager, IPasswordManager
    {
        /// <summary>
        /// How long, in milliseconds, each lock acquisition waits (60 s). ReaderWriterLock throws
        /// an ApplicationException when this runs out.
        /// </summary>
        private const int LOCKER_TIMOUT = 60000;

        /// <summary>
        /// Cap on the rows kept after a filtered read. Older rows past this count are deleted from
        /// the table by IfNeedDeleteExtraRecords.
        /// </summary>
        private const int MAX_RECORD_NUM = 10000;

        /// <summary>
        /// Volatile so the unlocked first null check in Instance cannot see a partly built object.
        /// </summary>
        private static volatile DBManager instance;

        private static object syncRoot = new object();

        public delegate void OnExportProccessChangeDelegate(int value);
        /// <summary>
        /// Subscribers here receive whatever progress values ExcelExporter raises, through the
        /// handler wired in the constructor.
        /// </summary>
        public event OnExportProccessChangeDelegate OnExportProccessChange
        {
            add
            {
                _OnExportProccessChange += value;
            }
            remove
            {
                _OnExportProccessChange -= value;
            }
        }
        private event OnExportProccessChangeDelegate _OnExportProccessChange;

      public enum MessageStatus {HAS_UNREAD, HAS_READ, NONE};

        /// <summary>
        /// Read by BuildSQLLogSelectCommand on every FilterLogRecords and ExportToExcel call, so
        /// changes here decide which rows both return.
        /// </summary>
        public LogFilter Filter
        {
            get;
            set;
        }

        /// <summary>
        /// Must be set before any database method is called, since each one opens a new
        /// SQLiteConnection with it.
        /// </summary>
        public string ConnectionString
        {
            get; 
            set;
        }

        #region ILog Members

        /// <summary>
        /// Double-checked locking: the lock is taken only while no instance exists, and the second
        /// check stops two threads that both passed the first one from building two managers.
        /// </summary>
        public static DBManager Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new DBManager();
                        }
                    }
                }

                return instance;
            }
        }

        #endregion

        /// <summary>
        /// Created empty on first access. FilterLogRecords replaces the field with a new list, so a
        /// binding to a list returned earlier does not see later results.
        /// </summary>
        public BindingList<LogRecord> LogRecords
        {
            get
            {
                if (logRecords == null)
                {
                    logRecords = new BindingList<LogRecord>();
                }

                return logRecords;
            }
        }
        private BindingList<LogRecord> logRecords = null;

        /// <summary>
        /// Guards the log table. Writers (AddLogRecord, UpdateLogEventTable, MarkAsReadLogRecords,
        /// DeleteLogRecords) take the writer side, and FilterLogRecords takes the reader side.
        /// </summary>
        private ReaderWriterLock dbLocker = null;


        #region Constructor

        private DBManager()
        {
            Filter = new LogFilter();
            // Touching ExcelExporter.Instance here creates that singleton and hooks its progress
            // event once for the life of this manager.
            ExcelExporter.Instance.OnExportProccessChange += new OnExportProccessChangeDelegate(Instance_OnExportProccessChange);
            dbLocker = new ReaderWriterLock();
        }

        void Instance_OnExportProccessChange(int value)
        {
            if (_OnExportProccessChange != null)
                _OnExportProccessChange(value);
        }

        #endregion

        #region IPasswordManager Members

        /// <summary>
        /// Returns NONE when no row matches or on any exception. It returns HAS_UNREAD as soon as
        /// one matching row has Read = 0, and otherwise HAS_READ.
        /// </summary>
        public MessageStatus GetMessageStatus(string ip)
        {
            try
            {
                LogFilter TempFilter = new LogFilter();
                TempFilter.SetIP(new List<string>(ip.Split(new char[] { '.' })));

                string command = "SELECT * FROM LogEvent WHERE ";
                command += "(IP LIKE @IP)";


                DataTable dataTable = new DataTable();
                using(SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();
                    SQLiteCommand comm = new SQLiteCommand(command, conn);
                    comm.Parameters.AddWithValue("@IP", TempFilter.IP);
                    SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter(comm);
                    dataAdapter.Fill(dataTable);
                }

                if (dataTable.Rows.Count == 0)
                    return MessageStatus.NONE;


                foreach (DataRow row in dataTable.Rows)
                {
                    if (int.Parse(row["Read"].ToString()) == 0)
                        return MessageStatus.HAS_UNREAD;
                }

                return MessageStatus.HAS_READ;

            }
            catch (Exception)
            {
                return MessageStatus.NONE; 
            }
        }

        /// <summary>
        /// Probes for the Read column by querying it. Only a "no such column" error triggers the
        /// ALTER TABLE that adds it with default 0; any other probe error propagates uncaught.
        /// </summary>
        public void UpdateLogEventTable()
        {
            try
            {
                string command = "SELECT * FROM LogEvent WHERE Read = 0";
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();
                    SQLiteCommand comm = new SQLiteCommand(command, conn);
                    var reader = comm.ExecuteReader();
                    reader.Close();
                }
            }
            catch (Exception probeException) when (probeException.Message.Contains("no such column"))
            {
                try
                {
                    // The schema change runs under the writer lock so no log insert or update runs
                    // against the table while the column is added.
                    dbLocker.AcquireWriterLock(LOCKER_TIMOUT);
                    string addColumnCommand = "ALTER TABLE LogEvent ADD COLUMN Read int NOT NULL DEFAULT 0";
                    using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                    {
                        conn.Open();
                        SQLiteCommand comm = new SQLiteCommand(addColumnCommand, conn);
                        comm.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    throw new DBManagerException("Can not add log record to DB.", ex);
                }
                finally
                {
                    dbLocker.ReleaseWriterLock();
                }
            }
        }

        /// <summary>
        /// Failures are swallowed, so a record that cannot be stored is dropped silently. The
        /// writer lock is released in finally.
        /// </summary>
        public void AddLogRecord(LogRecord record)
        {
            try
            {
                dbLocker.AcquireWriterLock(LOCKER_TIMOUT);

                string command = "INSERT INTO LogEvent (CreateTime, Description, Severity, IP, EventType, EventGroup, Read) VALUES (@CreateTime, @Description, @Severity, @IP, @EventType, @EventGroup, @Read)";

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();
                    SQLiteCommand comm = new SQLiteCommand(command, conn);
                    // Time is stored as fixed-width text, so the string comparisons on CreateTime
                    // in BuildSQLLogSelectCommand order the same way as the times.
                    comm.Parameters.AddWithValue("@CreateTime", record.FullTime.ToString("yyyy-MM-dd HH:mm:ss.fffffff"));
                    comm.Parameters.AddWithValue("@Description", record.Details);
                    comm.Parameters.AddWithValue("@Severity", record.SeverityValue);
                    comm.Parameters.AddWithValue("@IP", record.IP ?? string.Empty);
                    comm.Parameters.AddWithValue("@EventType", record.EventType ?? string.Empty);
                    comm.Parameters.AddWithValue("@EventGroup", record.Name);
                    comm.Parameters.AddWithValue("@Read", record.ReadFlag);
                    comm.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                dbLocker.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// On a failed read, dt stays null and the previously loaded LogRecords are kept unchanged.
        /// </summary>
        public void FilterLogRecords()
        {
            DataTable dt;

            try
            {
                dbLocker.AcquireReaderLock(LOCKER_TIMOUT);
                dt = GetLogRecords();
            }
            catch (Exception)
            {
                // The records read last stay.
                dt = null;
            }
            finally
            {
                dbLocker.ReleaseReaderLock();
            }

            // Parsing and trimming run after the reader lock is released. The trim can call
            // DeleteLogRecords, which takes the writer lock itself.
            if (dt != null)
            {
                logRecords = ParseDataTableToBiningList(dt);
                // The list is sorted newest first, so the trim keeps the newest MAX_RECORD_NUM
                // records.
                logRecords = IfNeedDeleteExtraRecords(logRecords);
                dt.Dispose();
            }

            // force GC to collect memory just in case something is left from previous filtering 
            // under the right conditions this can reduce the memory footprint
            GC.Collect(); 

        }


        /// <summary>
        /// Builds one UPDATE joined with OR, e.g. ids "5","7" with read true give "UPDATE LogEvent
        /// SET Read = 1 WHERE id = 5 or id = 7". An empty list returns before taking the lock.
        /// </summary>
        public void MarkAsReadLogRecords(List<string> logIDs, bool read)
        {
            if (logIDs.Count == 0)
                return;
            try
            {
                dbLocker.AcquireWriterLock(LOCKER_TIMOUT);
                string command = "UPDATE LogEvent SET ";
                if (read)
                {
                    command += "Read = 1 WHERE ";
                }
                else
                {
                    command += "Read = 0 WHERE ";
                }

                StringBuilder builder = new StringBuilder(command);
                for (int i = 0; i < logIDs.Count; i++)
				{
                    builder.Append("id = ");
                    // Each id is parsed as a long before being put into the SQL text. A
                    // non-numeric id throws, and the catch rethrows it as DBManagerException.
                    builder.Append(long.Parse(logIDs[i]));

                    if (i + 1 != logIDs.Count)
                        builder.Append(" or ");
				}

                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();
                    SQLiteCommand comm = new SQLiteCommand(builder.ToString(), conn);
                    comm.ExecuteNonQuery();
                }

            }
            catch (Exception ex)
            {
                throw new DBManagerException("Mark Read Log error.", ex);
            }
            finally
            {
                dbLocker.ReleaseWriterLock();
            }
        }
      
      /// <summary>
      /// Same OR-joined id list as MarkAsReadLogRecords, e.g. "DELETE FROM LogEvent WHERE id = 3 or
      /// id = 9". Ids must parse as long, and an empty list does nothing.
      /// </summary>
      public void DeleteLogRecords(List<string> logIDs)
      {
        if (logIDs.Count == 0)
          return;
        try
        {
          dbLocker.AcquireWriterLock(LOCKER_TIMOUT);
          StringBuilder builder = new StringBuilder("DELETE FROM LogEvent WHERE ");
          for (int i = 0; i < logIDs.Count; i++)
          {
            builder.Append("id = ");
            builder.Append(long.Parse(logIDs[i]));

            if (i + 1 != logIDs.Count)
              builder.Append(" or ");
          }

          using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
          {
            conn.Open();
            SQLiteCommand comm = new SQLiteCommand(builder.ToString(), conn);
            comm.ExecuteNonQuery();
          }
        }
        catch (Exception ex)
        {
          throw new DBManagerException("Delete Log error.", ex);
        }
        finally
        {
          dbLocker.ReleaseWriterLock();
        }
      }

        /// <summary>
        /// Runs the current Filter query without the reader lock, wraps read failures in
        /// DBManagerException, and passes the parsed records to the exporter.
        /// </summary>
        public void ExportToExcel(Stream stream)
        {
            ExcelExporter.Instance.SheetName = "Log";

            DataTable dt;
            try
            {
                dt = GetLogRecords();
            }
            catch (Exception ex)
            {
                throw new DBManagerException("Can not get record from DB.", ex);
            }

            BindingList<LogRecord> records = null;
            if (dt != null)
            {
                records = ParseDataTableToBiningList(dt);
                ExcelExporter.Instance.Records = records;
            }

            // Starts the export on the exporter's background worker and returns before the stream
            // is written. Completion is reported through ExcelExporter.ExportComplete.
            ExcelExporter.Instance.Run(stream);
        }

        /// <summary>
        /// Upsert keyed on IP: a lookup decides between INSERT and UPDATE on the same connection.
        /// Null ip or password is stored as an empty string.
        /// </summary>
        public void SetDevicePassword(string ip, string password)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();
                    string hasRowscommand = "SELECT * FROM DevicePasswords WHERE IP = @IP";
                    SQLiteCommand hasRowsTest = new SQLiteCommand(hasRowscommand, conn);
                    hasRowsTest.Parameters.AddWithValue("@IP", ip ?? string.Empty);
                    SQLiteDataReader reader = hasRowsTest.ExecuteReader();
                    bool hasRows = reader.HasRows;
                    // The reader is closed before the INSERT or UPDATE runs on the same
                    // connection.
                    reader.Close();
                    if (!hasRows)
                    {
                        string command = "INSERT INTO DevicePasswords (IP, Password) VALUES (@IP, @Password)";
                        SQLiteCommand comm = new SQLiteCommand(command, conn);
                        comm.Parameters.AddWithValue("@IP", ip ?? string.Empty);
                        comm.Parameters.AddWithValue("@Password", password ?? string.Empty);
                        comm.ExecuteNonQuery();
                    }
                    else
                    {
                        string command = "UPDATE DevicePasswords SET Password = @Password WHERE IP = @IP";
                        SQLiteCommand comm = new SQLiteCommand(command, conn);
                        comm.Parameters.AddWithValue("@Password", password ?? string.Empty);
                        comm.Parameters.AddWithValue("@IP", ip ?? string.Empty);
                        comm.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new DBManagerException("Can not set device password", ex);
            }
        }

        /// <summary>
        /// Every row with Role 'ADMIN' gets the new password. A null password is stored as an empty
        /// string.
        /// </summary>
        public void SetAdminPassword(string newPassword)
        {
            string command = "UPDATE Users SET Password = @Password WHERE Role = 'ADMIN';";

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();
                    SQLiteCommand comm = new SQLiteCommand(command, conn);
                    comm.Parameters.AddWithValue("@Password", newPassword ?? string.Empty);
                    comm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DBManagerException("Cannot change password.", ex);
            }
        }

        /// <summary>
        /// The login argument is matched against the Role column, not a user name. The method
        /// returns true when at least one row has that role and password.
        /// </summary>
        public bool AdminLogin(string login, string password)
        {
            bool status = false;

            string command = "SELECT * FROM Users WHERE Role = :Role AND Password = :Password";

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();
                    SQLiteCommand comm = new SQLiteCommand(command, conn);
                    comm.Parameters.Add(new SQLiteParameter("Role", DbType.String));
                    comm.Parameters.Add(new SQLiteParameter("Password", DbType.String));
                    comm.Parameters["Role"].Value = login;
                    comm.Parameters["Password"].Value = password;
                    SQLiteDataReader reader = comm.ExecuteReader();
                    if (reader.HasRows == true)
                        status = true;

                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                throw new DBManagerException("Cannot get login credentials.", ex);
            }

            return status;
        }

        /// <summary>
        /// Returns the first matching row's password, or an empty string when the IP has no row.
        /// </summary>
        public string GetDevicePassword(string IP)
        {
            string devicePass = string.Empty;

            string command = "SELECT Password From DevicePasswords where IP = @IP";

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();
                    SQLiteCommand comm = new SQLiteCommand(command, conn);
                    comm.Parameters.AddWithValue("@IP", IP ?? string.Empty);
                    SQLiteDataReader reader = comm.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        devicePass = reader.GetString(0);
                    }
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                throw new DBManagerException("Can not get password.", ex);
            }
            return devicePass;
        }

        /// <summary>
        /// IPs are quoted with doubled single quotes by ConvertListToString and placed inside IN
        /// (...). The result maps column 0 to column 1 of each row.
        /// </summary>
        public Dictionary<string, string> GetDevicePasswords(List<string> IPs)
        {
            Dictionary<string, string> passwods = new Dictionary<string, string>();
            string IPsSqlCondition = ConvertListToString(IPs);
            string command = string.Format("SELECT * From DevicePasswords where (IP in ({0}))", IPsSqlCondition);

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();

                    SQLiteCommand comm = new SQLiteCommand(command, conn);
                    SQLiteDataReader reader = comm.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Dictionary.Add throws on a repeated IP, which the catch rethrows as
                            // DBManagerException.
                            passwods.Add(reader.GetString(0), reader.GetString(1));
                        }

                    }
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                throw new DBManagerException("Can not get passwords.", ex);
            }

            return passwods;
        }

        /// <summary>
        /// Returns the password of the first ADMIN row read, or an empty string when none exists.
        /// </summary>
        public string GetAdminPassword()
        {
            string adminPass = string.Empty;  

            string command = "SELECT Password From Users where Role = 'ADMIN'";

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    conn.Open();
                    SQLiteCommand comm = new SQLiteCommand(command, conn);
                    SQLiteDataReader reader = comm.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        adminPass = reader.GetString(0);
                    }
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                throw new DBManagerException("Can not get admin password from DB.", ex);
            }

            return adminPass;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Linear scan of the currently loaded records by LogID.
        /// </summary>
        private bool LogContainsInBindingList(int ID)
        {
            foreach (var item in logRecords)
            {
                if (item.LogID == ID)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Runs the SQL built from the shared Filter and loads every matching row into a new
        /// DataTable.
        /// </summary>
        private DataTable GetLogRecords()
        {
            DataTable dataTable = new DataTable();
            string command = BuildSQLLogSelectCommand(Filter);

            using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
            {
                conn.Open();
                SQLiteCommand sqlCommand = new SQLiteCommand(command, conn);
                SQLiteDataAdapter da = new SQLiteDataAdapter(sqlCommand);
                da.Fill(dataTable);
                da.Dispose();
            }

            return dataTable;
        }

        /// <summary>
        /// Optional conditions are prepended only when set: Severity 0 and empty EventGroup or
        /// Details add nothing. The event type list, time range and IP pattern are always present.
        /// For example, Severity 3 and EventGroup "Net" start the WHERE with "(Severity = 3) and
        /// (EventGroup LIKE 'Net%') and ".
        /// </summary>
        private string BuildSQLLogSelectCommand(LogFilter _filter)
        {
            string events = ConvertListToString(_filter.EventType);
            string command = "SELECT * FROM LogEvent WHERE ";
            if (_filter.Severity != 0)
            {
                command += string.Format("(Severity = {0}) and ", _filter.Severity);
            }

            if (!string.IsNullOrEmpty(_filter.EventGroup))
            {
                // EventGroup is a prefix match and Details a substring match. Single quotes are
                // doubled so the value stays inside the SQL string literal.
                command += string.Format("(EventGroup LIKE '{0}%') and ", _filter.EventGroup.Replace("'", "''"));
            }

            if (!string.IsNullOrEmpty(_filter.Details))
            {
                command += string.Format("(Description LIKE '%{0}%') and ", _filter.Details.Replace("'", "''"));
            }

            // The times use the same text format that AddLogRecord stores, so the >= and <= string
            // comparisons select the intended range.
            command += string.Format("(EventType in ({0})) and (CreateTime >= '{1}') and (CreateTime <= '{2}') and (IP LIKE '{3}')",
                                                                    events,
                                                                    _filter.StartTime.ToString("yyyy-MM-dd HH:mm:ss.fffffff"),
                                                                    _filter.EndTime.ToString("yyyy-MM-dd HH:mm:ss.fffffff"),
                                                                    _filter.IP.Replace("'", "''"));

            return command;
        }

        /// <summary>
        /// Quotes and comma-joins the items, e.g. ["a", "b'c"] gives "'a', 'b''c'". A null item
        /// becomes ''.
        /// </summary>
        private string ConvertListToString(List<string> list)
        {
            string s = string.Empty;

            foreach (var item in list)
            {
                s += "'";
                s += (item ?? string.Empty).Replace("'", "''");
                s += "'";
                s += ", ";
            }

            // Removes the trailing ", " left by the loop. An empty list yields an empty string.
            if (!string.IsNullOrEmpty(s))
                s = s.Remove(s.Length - 2);
            else
                s = string.Empty;

            return s;
        }

        /// <summary>
        /// Maps each row's columns to LogRecord properties and sorts by FullTime descending.
        /// Numeric columns go through ToString and int.Parse, so a non-numeric value throws.
        /// </summary>
        private BindingList<LogRecord> ParseDataTableToBiningList(DataTable dataTable)
        {
            BindingList<LogRecord> bl = new BindingList<LogRecord>(
                (from row in dataTable.Rows.Cast<DataRow>()
                 select new LogRecord
                             {
                               LogID = int.Parse(row["ID"].ToString()),
                               Details = row["Description"].ToString(),
                               EventType = row["EventType"].ToString(),
                               IP = row["IP"].ToString(),
                               Name = row["EventGroup"].ToString(),
                               FullTime = (DateTime)row["CreateTime"],
                               SeverityValue = int.Parse(row["Severity"].ToString()),
                               ReadFlag = int.Parse(row["Read"].ToString())
                             }).OrderByDescending(x => x.FullTime).ToList<LogRecord>());

            return bl;
        }

        /// <summary>
        /// When the list is longer than MAX_RECORD_NUM, it keeps the first MAX_RECORD_NUM records
        /// and deletes the rest from the table in batches of 100 ids. For example, 10250 records
        /// give 250 ids and three DELETE statements of 100, 100 and 50 ids.
        /// </summary>
        private BindingList<LogRecord> IfNeedDeleteExtraRecords(BindingList<LogRecord> records)
        {
            if (records.Count > MAX_RECORD_NUM)
            {
                int chunkSize = 100;
                List<string> idsForRemove = (from rec in records.Skip(MAX_RECORD_NUM) select rec.LogID.ToString()).ToList<string>();

                BindingList<LogRecord> resltRecords = new BindingList<LogRecord>(records.Take(MAX_RECORD_NUM).ToList<LogRecord>());

                // Item index divided by chunkSize gives the batch number, e.g. indexes 0–99 go to
                // batch 0 and 100–199 to batch 1.
                var idsLists = idsForRemove.Select((x, i) => new { groupindex = i / chunkSize, data = x })
                      .GroupBy(x => x.groupindex, x => x.data)
                      .Select(g => new List<string>(g));

                foreach (var idsList in idsLists)
                {
                    DeleteLogRecords(idsList);
                }
                return resltRecords;
            }

            return records;
        }

        

        #endregion
    }
}
