/*
 * Writes timestamped lines to Downloader.log under the local application data folder. Exceptions
 * can be written at once or queued to the thread pool, and DebugLog goes through the same writer.
 */
using System;
using System.IO;
using System.Threading;

namespace Downloader.Tools
{
    /// <summary>
    /// The code names no reporting server: reports are timestamped lines in one log file in the
    /// program's data folder, and nothing is sent anywhere.
    /// </summary>
    public static class LogReporter
    {
        private static readonly object fileLock = new object();

        private static string logPath
        {
            get { return Path.Combine(Program.getDataPath(), "Downloader.log"); }
        }

        /// <summary>
        /// True writes the line before returning; false queues it and returns at once, so its line
        /// may land after later direct writes.
        /// </summary>
        public static void reportUnexpectedException(Exception e, bool waitForReport)
        {
            if (waitForReport)
            {
                writeLine(e.ToString());
            }
            else
            {
                reportErrorParallel(e.ToString());
            }
        }

        public static void reportErrorParallel(string message)
        {
            ThreadPool.QueueUserWorkItem(delegate { writeLine(message); });
        }

        internal static void writeLine(string message)
        {
            try
            {
                // The lock stops appends from several threads of this process from interleaving,
                // and every I/O failure is swallowed, so logging never throws to the caller.
                lock (fileLock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(logPath));
                    File.AppendAllText(logPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + message + Environment.NewLine);
                }
            }
            catch { }
        }
    }

    public static class DebugLog
    {
        public static void writeLine(string message)
        {
            LogReporter.writeLine(message);
        }
    }
}
