/*
 * Declares a log store with a filter, a bindable record list, and operations to add, delete,
 * filter and export records.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Telvilor.SiteKeeper.DB.Interfaces
{
    public interface ILogManager
    {
        LogFilter Filter { get; set; }
        /// <summary>
        /// BindingList raises change notifications, so bound GUI controls refresh when records
        /// change.
        /// </summary>
        BindingList<LogRecord> LogRecords { get; }

        void DeleteLogRecords(List<string> listID);
        void AddLogRecord(LogRecord record);
        void FilterLogRecords();
        void ExportToExcel(Stream stream);
    }
}
