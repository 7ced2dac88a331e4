/*
 * Appends a timestamped line with the function name and message to a per-module log file.
 */
using System;
using System.IO;

namespace LoggingErrorMessage
{
    public class LoggingErrorMessage
    {
        public static void WriteErrorLog(string logPath, string moduleName, string functionName, string message)
        {
            // logPath is joined to the module name with no separator, so it must end with one.
            File.AppendAllText(logPath + moduleName + ".log", DateTime.Now + " " + functionName + " " + message + Environment.NewLine);
        }
    }
}
