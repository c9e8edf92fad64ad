using System;
using System.IO;

namespace Calranex.Utility
{
    /// <summary>
    /// Writes a file of its own beside a given file, e.g. the rows of a CSV import that were
    /// rejected. Dispose may be called more than once.
    /// </summary>
    public class LoggingEx : IDisposable
    {
        private readonly string _folder;
        private StreamWriter _writer;

        /// <summary>
        /// The file written by StartLogging goes in the folder of pBesideFilePath.
        /// </summary>
        public LoggingEx(string pBesideFilePath)
        {
            _folder = Path.GetDirectoryName(Path.GetFullPath(pBesideFilePath));
        }

        /// <summary>
        /// Starts the file pPrefix_pFileName.pExtension in the folder, e.g.
        /// "PARSING_FAILURES_users.csv.CSV" beside "users.csv". Every caller passes true for
        /// pOverwriteExisting: a file left by an earlier run is replaced.
        /// </summary>
        public void StartLogging(string pPrefix, string pFileName, string pExtension, bool pOverwriteExisting)
        {
            _writer = new StreamWriter(Path.Combine(_folder, pPrefix + "_" + pFileName + "." + pExtension), false);
        }

        /// <summary>
        /// Writes pText to the file. AutoNewLine starts it on a new line; without it the text
        /// goes where the file stands, as for the first (heading) line. Every caller passes false
        /// for logToScreen: the text goes only to the file.
        /// </summary>
        public void Log(string pText, bool logToScreen = false, bool AutoNewLine = true)
        {
            if (AutoNewLine)
                _writer.WriteLine();
            _writer.Write(pText);
        }

        /// <summary>
        /// Ends the last line and closes the file; does nothing when no file is open.
        /// </summary>
        public void StopLogging()
        {
            if (_writer == null)
                return;
            _writer.WriteLine();
            _writer.Dispose();
            _writer = null;
        }

        /// <summary>
        /// Same as StopLogging, so a second Dispose, or one after StopLogging, does nothing.
        /// </summary>
        public void Dispose()
        {
            StopLogging();
        }
    }
}
