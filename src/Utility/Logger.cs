using System;
using System.IO;
using System.Windows.Forms;

namespace Calranex.Utility
{
    /// <summary>
    /// The program's log: one time-stamped line per call, in a file in a Logs folder beside the
    /// exe. The file is opened on first use and
    /// reopened, for appending, after StopLogging.
    /// </summary>
    public static class Logger
    {
        private static readonly object _lock = new object();
        private static StreamWriter _writer;
        private static string _currentLogFileName;

        /// <summary>
        /// Lines logged so far whose text starts with "(error)".
        /// </summary>
        public static int ErrorCount { get; private set; }

        /// <summary>
        /// Lines logged so far whose text starts with "(warning)".
        /// </summary>
        public static int WarningCount { get; private set; }

        /// <summary>
        /// Full path of the log file; the name is chosen on first use and kept until the program
        /// ends.
        /// </summary>
        public static string CurrentLogFileName
        {
            get
            {
                lock (_lock)
                {
                    OpenLogFile();
                    return _currentLogFileName;
                }
            }
        }

        /// <summary>
        /// Writes pText to the log file. Every caller passes true for pLogToFile. pFlushToDisk
        /// writes the line through at once; otherwise it waits in the buffer for a later flush,
        /// FlushLogging or StopLogging. Verbose and debug lines are written like any other line
        /// (nothing turns them off). pDisplayErrorDialog also shows the text in a message box, but
        /// only on a thread running the program's UI (its synchronization context is the Windows
        /// Forms one; Mono's Application.MessageLoop turns false after any modal dialog), so code run with
        /// no UI never waits on a dialog. alsoSendToConsole also prints the line to the console.
        /// Every caller passes false for pReserved.
        /// </summary>
        public static void Log(string pText, bool pLogToFile = true, bool pFlushToDisk = false, bool pVerbose = false,
                               bool pDebug = false, bool pDisplayErrorDialog = false, bool alsoSendToConsole = false,
                               bool pReserved = false)
        {
            string strLine = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "  " + pText;
            lock (_lock)
            {
                if (pText.StartsWith("(error)"))
                    ErrorCount++;
                else if (pText.StartsWith("(warning)"))
                    WarningCount++;

                OpenLogFile();
                _writer.WriteLine(strLine);
                if (pFlushToDisk)
                    _writer.Flush();
            }

            if (alsoSendToConsole)
                Console.WriteLine(strLine);

            if (pDisplayErrorDialog && System.Threading.SynchronizationContext.Current is WindowsFormsSynchronizationContext)
                MessageBox.Show(pText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Logs a debug line naming the method being entered and its class.
        /// </summary>
        public static void LogMethodEntry(string pMethodName, string pClassName)
        {
            Log("[debug] entering " + pMethodName + " in " + pClassName, true, true, false, true);
        }

        /// <summary>
        /// Writes every buffered line to the file, e.g. before the file is shown to the user.
        /// </summary>
        public static void FlushLogging()
        {
            lock (_lock)
            {
                if (_writer != null)
                    _writer.Flush();
            }
        }

        /// <summary>
        /// Flushes and closes the file; a later Log reopens it for appending.
        /// </summary>
        public static void StopLogging()
        {
            lock (_lock)
            {
                if (_writer != null)
                {
                    _writer.Dispose();
                    _writer = null;
                }
            }
        }

        /// <summary>
        /// Called under the lock. The first call picks the file name from the current date and
        /// time.
        /// </summary>
        private static void OpenLogFile()
        {
            if (_writer != null)
                return;

            if (_currentLogFileName == null)
            {
                string strFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
                Directory.CreateDirectory(strFolder);
                _currentLogFileName = Path.Combine(strFolder, "COBRASBackupEditor_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".log");
            }
            _writer = new StreamWriter(_currentLogFileName, true);
        }
    }
}
