/*
 * Tests the event log against a new database built from the shipped schema for each test, using
 * the shared `DBManager` singleton. `Add` writes records and `Filtered` installs a filter, reloads
 * `LogRecords` and returns their details. The tests cover storage, filtering, read flags, deletion
 * and Excel export. `InitDatabase` must run before any call on `db`, and `Filtered` must run
 * before reading `LogRecords`, because that list only holds what the last `FilterLogRecords`
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Telvilor.SiteKeeper;
using Telvilor.SiteKeeper.DB;
using Xunit;

namespace SiteKeeper.Tests
{
    /// <summary>
    /// The event log in a database the program creates from the shipped schema.
    /// </summary>
    public class EventLogTests : IDisposable
    {
        private readonly string databaseFile = Path.Combine(Path.GetTempPath(), "sitekeeper-" + Guid.NewGuid() + ".db");
        protected readonly DBManager db = DBManager.Instance;
        /// <summary>
        /// Fixed once for the class, so a record added with it can be compared for exact equality
        /// after the round trip through the database.
        /// </summary>
        private static readonly DateTime Now = DateTime.Now;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty database
        /// file.
        /// </summary>
        public EventLogTests()
        {
            Program.InitDatabase(databaseFile);
            // The singleton keeps its filter between tests, so a default filter is put back here.
            db.Filter = new LogFilter();
        }

        public void Dispose()
        {
            File.Delete(databaseFile);
        }

        /// <summary>
        /// The last constructor argument is the read flag, so every record starts unread.
        /// </summary>
        private void Add(string ip, string details, string type, string group, int severity, DateTime time)
        {
            db.AddLogRecord(new LogRecord(ip, time, details, type, group, severity, 0));
        }

        /// <summary>
        /// Starts from a filter that admits only the ERROR, WARNING and On types, so any other type
        /// is left out. The change then narrows it further, and the details come back in the order
        /// `LogRecords` holds them.
        /// </summary>
        private List<string> Filtered(Action<LogFilter> change)
        {
            LogFilter filter = new LogFilter();
            filter.EventType.AddRange(new[] { "ERROR", "WARNING", "On" });
            change(filter);
            db.Filter = filter;
            db.FilterLogRecords();
            return db.LogRecords.Select(x => x.Details).ToList();
        }

        [Fact]
        public void DatabaseFromTheSchemaKeepsTheAdminAndTheLog()
        {
            // The schema seeds an admin whose password is "admin".
            Assert.True(db.AdminLogin("ADMIN", "admin"));
            Add("127.0.0.2", "Lamp hot", "WARNING", "POWER", 1, Now);

            Assert.Equal(new[] { "Lamp hot" }, Filtered(f => { }));
            LogRecord record = db.LogRecords.Single();
            Assert.Equal(Now, record.FullTime);
            // A severity of 1 is shown as "Normal". A severity of 2 is shown as "High" in the
            // window tests.
            Assert.Equal("Normal", record.Severity);
            Assert.Equal("POWER", record.Name);
            Assert.Equal(0, record.ReadFlag);
        }

        [Fact]
        public void FilterNarrowsByEachRule()
        {
            // "fourth" has type NOTICE, which the base filter in `Filtered` never admits, so it
            // shows up in no result below.
            Add("127.0.0.2", "first", "WARNING", "POWER", 1, Now.AddDays(-3));
            Add("127.0.0.3", "second", "ERROR", "COMMUNICATION", 2, Now);
            Add("127.0.1.3", "third alert", "On", "POWER", -1, Now);
            Add("127.0.0.4", "fourth", "NOTICE", "LAMPHOUR", 1, Now);

            // The sort key is false for every row except "first", so "first" moves to the end and
            // the other two keep their database order.
            Assert.Equal(new[] { "second", "third alert", "first" }, Filtered(f => { }).OrderBy(x => x == "first").ToList());
            Assert.Equal(new[] { "first" }, Filtered(f => f.EndTime = Now.AddDays(-1)));
            Assert.Equal(new[] { "second", "third alert" }, Filtered(f => f.StartTime = Now.AddDays(-1)).OrderBy(x => x).ToList());
            // "COMM" matches the group COMMUNICATION, so a group matches on its leading text.
            Assert.Equal(new[] { "second" }, Filtered(f => f.EventGroup = "COMM"));
            Assert.Equal(new[] { "third alert" }, Filtered(f => f.SetIP("127", "", "1", "")));
            Assert.Equal(new[] { "second" }, Filtered(f => f.Severity = 2));
            // "alert" matches part of "third alert", so details match on contained text.
            Assert.Equal(new[] { "third alert" }, Filtered(f => f.Details = "alert"));
            Assert.Equal(new[] { "first" }, Filtered(f => { f.EventType.Clear(); f.EventType.Add("WARNING"); }));
        }

        [Fact]
        public void RecordsAreMarkedReadAndDeleted()
        {
            Add("127.0.0.2", "first", "WARNING", "POWER", 1, Now);
            Add("127.0.0.2", "second", "ERROR", "POWER", 2, Now.AddSeconds(1));
            Assert.Equal(DBManager.MessageStatus.NONE, db.GetMessageStatus("127.0.0.3"));
            Assert.Equal(DBManager.MessageStatus.HAS_UNREAD, db.GetMessageStatus("127.0.0.2"));
            // Maps each row to the `LogID` at the same position in `LogRecords`, so the ids follow
            // the list order.
            List<string> ids = Filtered(f => { }).Select((x, i) => db.LogRecords[i].LogID.ToString()).ToList();

            db.MarkAsReadLogRecords(ids, true);
            Assert.Equal(DBManager.MessageStatus.HAS_READ, db.GetMessageStatus("127.0.0.2"));
            db.MarkAsReadLogRecords(ids.Take(1).ToList(), false);
            Assert.Equal(DBManager.MessageStatus.HAS_UNREAD, db.GetMessageStatus("127.0.0.2"));

            // Only "first" survives deleting the first id, so the newer "second" comes first in
            // `LogRecords`.
            db.DeleteLogRecords(ids.Take(1).ToList());
            Assert.Equal(new[] { "first" }, Filtered(f => { }));
        }

        [Fact]
        public void ExportWritesAnExcelFile()
        {
            Add("127.0.0.2", "Lamp hot", "WARNING", "POWER", 1, Now);
            // Loads `LogRecords`, which the export writes out.
            Filtered(f => { });
            string file = databaseFile + ".xls";
            ManualResetEvent complete = new ManualResetEvent(false);
            // The export finishes asynchronously and reports through `ExportComplete`. The test
            // waits on this signal for up to 10 seconds.
            ExcelExporter.ExportCompleteDelegate done = success => complete.Set();
            ExcelExporter.Instance.ExportComplete += done;
            try
            {
                db.ExportToExcel(File.Create(file));
                Assert.True(complete.WaitOne(10000));
                byte[] data = File.ReadAllBytes(file);
                // BIFF begins with its BOF record 0x0809.
                Assert.Equal(new byte[] { 0x09, 0x08, 0x08, 0x00 }, data.Take(4).ToArray());
                // The text is stored as single-byte characters, so it can be found in an ASCII
                // decode.
                Assert.Contains("Lamp hot", System.Text.Encoding.ASCII.GetString(data));
            }
            finally
            {
                // `ExcelExporter.Instance` is shared, so the handler is removed to keep it from
                // firing in later tests.
                ExcelExporter.Instance.ExportComplete -= done;
                File.Delete(file);
            }
        }
    }
}
