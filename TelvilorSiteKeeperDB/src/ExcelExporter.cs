/*
 * Writes LogRecords to a stream as a binary spreadsheet on a BackgroundWorker, reporting
 * completion through ExportComplete. Run stores the stream and a BinaryWriter in fields and starts
 * the worker, which writes the start block, one format string, a header row of LogRecord property
 * names and one row per record, then the end block. Each cell is a short header of ushort values
 * (a fixed code, a length, row and column) followed by its data. The stream is closed when the
 * work ends, whether or not anything was written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Reflection;
using System.IO;
using System.ComponentModel;

namespace Telvilor.SiteKeeper.DB
{
    public sealed class ExcelExporter
    {
        private static readonly ExcelExporter instance = new ExcelExporter();

        public static ExcelExporter Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The single worker shared by every export. Calling Run again while it is busy makes
        /// RunWorkerAsync throw.
        /// </summary>
        private BackgroundWorker exportThread = null;
        /// <summary>
        /// Written as-is by BeginWrite at the start of every export. clEnd is written by EndWrite
        /// at the end.
        /// </summary>
        private ushort[] clBegin = new ushort[] { 0x809, 8, 0, 0x10, 0, 0 };
        private ushort[] clEnd = new ushort[] { 10, 00 };

        public string FilePath { get; set; }
        public string SheetName { get; set; }
        private BindingList<LogRecord> records;
        public BindingList<LogRecord> Records
        {
            get { return records; }
            set { records = value; }
        }
        /// <summary>
        /// Set by Run and used by every Write method on the worker thread. DoWork closes the stream
        /// when the worker ends.
        /// </summary>
        Stream stream;
        private BinaryWriter writer;

        public delegate void ExportCompleteDelegate(bool success);

        public event ExportCompleteDelegate ExportComplete
        {
            add
            {
                _ExportComplete += value;
            }
            remove
            {
                _ExportComplete -= value;
            }
        }
        private event ExportCompleteDelegate _ExportComplete;

        public event DBManager.OnExportProccessChangeDelegate OnExportProccessChange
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
       
        private event DBManager.OnExportProccessChangeDelegate _OnExportProccessChange;

       
        private ExcelExporter()
        {
            exportThread = new BackgroundWorker();
            exportThread.WorkerSupportsCancellation = true;
            exportThread.DoWork += new DoWorkEventHandler(exportThread_DoWork);
            exportThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(exportThread_RunWorkerCompleted);
        }

        /// <summary>
        /// The stream is closed on every path; the result is set only when the whole sheet is
        /// written, and an exception reaches RunWorkerCompleted as e.Error.
        /// </summary>
        void exportThread_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (records == null || string.IsNullOrEmpty(SheetName)) return;

                ExportToXls();
                e.Result = true;
            }
            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// Success means DoWork finished without an exception and set a result. Records or
        /// SheetName being missing therefore reports false.
        /// </summary>
        private void exportThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_ExportComplete != null)
                _ExportComplete(e.Error == null && e.Result != null);
        }

        /// <summary>
        /// Records and SheetName must be set before this call, because the worker checks them when
        /// it starts.
        /// </summary>
        public void Run(Stream stream)
        {
            this.stream = stream;
            writer = new BinaryWriter(stream);
            exportThread.RunWorkerAsync();
        }

        private void WriteUshortArray(ushort[] value)
        {
            for (int i = 0; i < value.Length; i++)
                writer.Write(value[i]);
        }

        /// <summary>
        /// The length comes from value.Length and the data from ASCII bytes, which give one byte
        /// per character, so both agree. For example, "Name" writes a size field of 8 + 4 = 12,
        /// then 4 bytes.
        /// </summary>
        private void WriteStringCell(int row, int col, string value)
        {
            ushort[] x = new ushort[] { 0x0204, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000 };
            int len = value.Length;
            byte[] data = Encoding.ASCII.GetBytes(value);
            // Row and column are cast to ushort, so values above 65535 wrap around.
            x[1] = (ushort)(8 + len);
            x[2] = (ushort)row;
            x[3] = (ushort)col;
            x[5] = (ushort)len;
            WriteUshortArray(x);
            writer.Write(data);
        }

        private void WriteFormat(string value)
        {
            ushort[] x = new ushort[] { 0x001E, 0x0000 };
            byte[] data = Encoding.ASCII.GetBytes(value);
            int len = data.Length;
            x[1] = (ushort)(1 + len);
            WriteUshortArray(x);
            writer.Write((byte)len);
            writer.Write(data);
        }

        /// <summary>
        /// Stores whole days only: the day count from 1899-12-31 plus one, so 1900-01-01 gives 2
        /// and the time of day is dropped. The format index keeps its low 6 bits, e.g. 65 becomes
        /// 1.
        /// </summary>
        private void WriteDateCell(int row, int col, DateTime value, int formatIndex)
        {
            TimeSpan span = value - new DateTime(1899, 12, 31);
            ushort val = (ushort)(span.Days+1);

            ushort[] x = new ushort[] { 0x02, 0x0009, 0x0000, 0x0000 };
            x[2] = (ushort)row;
            x[3] = (ushort)col;
            WriteUshortArray(x);
            writer.Write((byte)0);
            writer.Write((byte)(formatIndex & 0x3f));
            writer.Write((byte)0);
            writer.Write(val);
        }

        private void WriteIntCell(int row, int col, int value)
        {
            ushort[] x = new ushort[] { 0x027e, 0x000a, 0x0000, 0x0000, 0x0000 };
            x[2] = (ushort)row;
            x[3] = (ushort)col;
            WriteUshortArray(x);
            // The value is shifted left two bits and its low bits are set to 2, e.g. 5 becomes 22.
            // The top two bits of large values are lost.
            int val = (value << 2) | 0x02;
            writer.Write(val);
        }

        /// <summary>
        /// Writes a fixed header and then the 8-byte double. The overload below writes a header
        /// with no data.
        /// </summary>
        private void WriteCell(int row, int col, double value)
        {
            ushort[] x = new ushort[] { 0x0203, 0x000e, 0x0000, 0x0000, 0x0000 };
            x[2] = (ushort)row;
            x[3] = (ushort)col;
            WriteUshortArray(x);
            writer.Write(value);
        }

        private void WriteCell(int row, int col) 
        {
            ushort[] x = new ushort[] {0x0201, 0x0006, 0x0, 0, 0x17};
            x[2] = (ushort)row;
            x[3] = (ushort)col;
            WriteUshortArray(x);
        }

        private void BeginWrite()
        {
            WriteUshortArray(clBegin);
        }

        /// <summary>
        /// Flushes so every buffered byte reaches the stream before DoWork's finally closes it.
        /// </summary>
        private void EndWrite()
        {
            WriteUshortArray(clEnd);
            writer.Flush();
        }

        /// <summary>
        /// The order is fixed: start block, the single format string, all cells, then the end
        /// block.
        /// </summary>
        private void ExportToXls()
        {
            BeginWrite();
            WriteFormat("yyyy-MM-dd");
            FillWorksheet();
            EndWrite();
        }

        /// <summary>
        /// The same property array drives both the header row and the data rows, so each column's
        /// title lines up with its values.
        /// </summary>
        private void FillWorksheet()
        {
            int row = 0;
            int col = 0;

            PropertyInfo[] pis = typeof(LogRecord).GetProperties();

            foreach (var p in GetExportedProperties(pis))
            {
                string propName = p.Name;

                if (propName == "Details")
                {
                    propName = "Details/Parsed Value";
                }

                if (propName == "Name")
                {
                    propName = "Query Name";
                }

                // Row 0 holds the titles, with "Details" and "Name" renamed for display.
                FillExcelCell(row, col++, propName);
            }

            row = 1;
            col = 0;
            foreach (var item in records)
            {
                foreach (var p in GetExportedProperties(pis))
                {
                    FillExcelCell(row, col++, p.GetValue(item, null));
                }

                col = 0;
                row++;
            }
        }

        /// <summary>
        /// Leaves out Severity and SeverityValue. An empty or null array yields no columns.
        /// </summary>
        private IEnumerable<PropertyInfo> GetExportedProperties(PropertyInfo[] propertyInfos)
        {
            if (propertyInfos == null || propertyInfos.Count() <= 0) return new List<PropertyInfo>();

            return propertyInfos.Where(x => x.Name != "Severity" && x.Name != "SeverityValue");
        }

        /// <summary>
        /// DateTime values are written as text in the current culture's format. Null and any other
        /// type become the text "Unknown type", since null matches none of the checks.
        /// </summary>
        private void FillExcelCell(int row, int col, object Value)
        {
            if (Value is string)
                WriteStringCell(row, col, (string)Value);
            else if (Value is int)
                WriteIntCell(row, col, (int)Value);
            else if (Value is DateTime)
                WriteStringCell(row, col, ((DateTime)Value).ToString());
            else
                WriteStringCell(row, col, "Unknown type");
        }
    }
}
