/*
 * Appends one timestamped line per error or debug entry to a single log file in the application's
 * base folder, tagged with the owner name given when the logger was made.
 */
using System;
using System.IO;

namespace Logger
{
    /// <summary>
    /// Writes error and debug entries to ErrorLog.txt beside the program.
    /// </summary>
    public class ExceptionLogger
    {
        #region Datamembers
        private const string LOG_FILE_NAME = "ErrorLog.txt";
        /// <summary>
        /// Static, so every logger instance in the process takes the same lock and their appends
        /// never interleave.
        /// </summary>
        private static readonly object m_objLock = new object();
        private readonly string m_strOwner;
        #endregion

        #region Functions Definition
        public ExceptionLogger(string p_strClassName)
        {
            m_strOwner = p_strClassName;
        }

        /// <summary>
        /// Full path of the log file that every logger appends to.
        /// </summary>
        public static string LogFilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LOG_FILE_NAME); }
        }

        public void LogError(string p_strClassName, string p_strMethodName, Exception p_objException)
        {
            // Convert.ToString gives the exception's full text (type, message and stack trace), or
            // an empty string for null.
            WriteEntry("ERROR", p_strClassName, p_strMethodName, Convert.ToString(p_objException));
        }

        public void LogError(string p_strClassName, string p_strMethodName, string p_strMessage)
        {
            WriteEntry("ERROR", p_strClassName, p_strMethodName, p_strMessage);
        }

        public void LogDebug(string p_strClassName, string p_strMethodName, Exception p_objException)
        {
            WriteEntry("DEBUG", p_strClassName, p_strMethodName, Convert.ToString(p_objException));
        }

        private void WriteEntry(string p_strLevel, string p_strClassName, string p_strMethodName, string p_strMessage)
        {
            try
            {
                // Each entry is the date and time, the level, the owner in brackets, class.method
                // and a colon, followed by the message and a newline.
                string strEntry = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} [{2}] {3}.{4}: {5}{6}",
                    DateTime.Now, p_strLevel, m_strOwner, p_strClassName, p_strMethodName, p_strMessage, Environment.NewLine);
                lock (m_objLock)
                {
                    // AppendAllText creates the file when it is missing; any I/O exception is
                    // swallowed below.
                    File.AppendAllText(LogFilePath, strEntry);
                }
            }
            catch (Exception)
            {
                //Logging must never break the caller
            }
        }
        #endregion
    }
}
