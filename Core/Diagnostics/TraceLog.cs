using System;
using System.Globalization;
using System.IO;

namespace DalveTra.Core.Diagnostics
{
    /// <summary>
    /// Appends time-stamped lines to the trace file in the user's local application data.
    /// </summary>
    public static class TraceLog
    {
        public static readonly string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DalveTra", "CoSoG2", "Trace.log");

        private static readonly object sync = new object();

        public static void Info(string format, params object[] args)
        {
            Write("INFO", string.Format(CultureInfo.InvariantCulture, format, args));
        }

        public static void Error(string text)
        {
            Write("ERROR", text);
        }

        private static void Write(string level, string text)
        {
            // Worker threads log too, so the appends are serialized.
            lock (sync)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.AppendAllText(FilePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {text}{Environment.NewLine}");
            }
        }
    }
}
