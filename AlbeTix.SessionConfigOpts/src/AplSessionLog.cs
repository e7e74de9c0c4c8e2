using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace AlbeTix.SessionConfigOpts
{
    /// <summary>
    /// The session log the AplSessionLogOptions name: a file of serialized statements one after the other, each
    /// starting with its XML declaration. A log begins with the first statement written while logging, in
    /// AplSessionLogFilePath (none while it is empty), named from the prefix, the date and time (none when it
    /// overwrites its one file) and the extension; AplSessionLogLastLogFile keeps its name.
    /// </summary>
    public class AplSessionLog
    {
        private const string EntryStart = "<?xml";
        // The file this session writes and the number of statements in it.
        private string logFile;
        private int noAplStmtsLogged;

        /// <summary>
        /// Writes one serialized statement to the log and gives what to tell the user, else "": the warning when
        /// the log reaches the warning percentage of its threshold, if asked for, and the end of logging at the
        /// threshold. Options given back by the Session Log window (no last log file) act at once: they go on in
        /// the same file when they name it, else a new log begins.
        /// </summary>
        public string Write(AplSessionLogOptions o, string aplStmtXml)
        {
            if (string.IsNullOrEmpty(o.AplSessionLogFilePath)) return "";
            if (string.IsNullOrEmpty(o.AplSessionLogLastLogFile))
            {
                string file = Path.Combine(o.AplSessionLogFilePath, o.AplSessionLogFileNamePrefix +
                    (o.AplSessionLogOverwrite ? "" : DateTime.Now.ToString("yyyyMMddHHmmss")) + o.AplSessionLogFileExtension);
                if (file != logFile)
                {
                    Directory.CreateDirectory(o.AplSessionLogFilePath);
                    File.WriteAllText(file, "");
                    logFile = file;
                    noAplStmtsLogged = 0;
                }
                o.AplSessionLogLastLogFile = file;
            }
            File.AppendAllText(logFile, aplStmtXml + Environment.NewLine);
            noAplStmtsLogged++;
            if (noAplStmtsLogged >= o.AplSessionLogMaxNoAplStmtsThreshold)
            {
                o.AplSessionLogCurrentlyLogging = false;
                return $"The session log {logFile} holds {noAplStmtsLogged} statements, its threshold: logging stops.";
            }
            if (o.AplSessionLogIssueThresholdWarning &&
                noAplStmtsLogged == o.AplSessionLogMaxNoAplStmtsThreshold * o.AplSessionLogMaxNoAplStmtsThresholdPctWarning / 100)
                return $"The session log {logFile} holds {noAplStmtsLogged} statements, {o.AplSessionLogMaxNoAplStmtsThresholdPctWarning}% of its threshold of {o.AplSessionLogMaxNoAplStmtsThreshold}.";
            return "";
        }

        /// <summary>The most recently written log the options name (of any date and time), or "" if none.</summary>
        public static string GetMostRecentLogFile(AplSessionLogOptions o)
        {
            if (string.IsNullOrEmpty(o.AplSessionLogFilePath) || !Directory.Exists(o.AplSessionLogFilePath)) return "";
            return Directory.GetFiles(o.AplSessionLogFilePath, o.AplSessionLogFileNamePrefix + "*" + o.AplSessionLogFileExtension)
                .OrderBy(File.GetLastWriteTimeUtc).LastOrDefault() ?? "";
        }

        /// <summary>The serialized statements of a log, in order.</summary>
        public static List<string> ReadEntries(string file)
        {
            return File.ReadAllText(file).Split(EntryStart, StringSplitOptions.RemoveEmptyEntries).Select(s => EntryStart + s).ToList();
        }
    }
}
