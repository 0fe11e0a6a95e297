/*
 * Writes timestamped trace lines of the form "time method: detail, detail", with the time given to
 * the millisecond, only when the caller's condition is true.
 */
using System;
using System.Diagnostics;

namespace Telvilor.SiteKeeper.RoomManagement
{
    /// <summary>
    /// Writes a trace line through System.Diagnostics.Trace when the given switch level is on.
    /// </summary>
    public static class Tracing
    {
        public static void WriteTrace(bool condition, DateTime time, string method, params string[] details)
        {
            if (condition)
                Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}: {2}", time, method, string.Join(", ", details)));
        }

        public static void WriteTrace(bool condition, DateTime time, string method, Exception ex, params string[] details)
        {
            // The exception's full text comes first and the details follow it; ex is read only
            // when condition is true.
            if (condition)
                WriteTrace(true, time, method, ex.ToString() + (details.Length > 0 ? ", " + string.Join(", ", details) : string.Empty));
        }
    }
}
