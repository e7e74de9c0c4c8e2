using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using AlbeTix.SessionConfigOpts;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// The session log: the session's statements are written to it while logging, and the most recent one's
    /// statements of the chosen types come back into the history at start-up, marked as historical.
    /// </summary>
    public partial class MainWindow
    {
        private AplSessionLog sessionLog = new AplSessionLog();
        // The most recent log's statements, read at start-up before this session's log can overwrite it.
        private List<AplStmt> sessionLogImport;

        /// <summary>Writes a statement to the session log while logging; its warnings show as messages.</summary>
        private void WriteSessionLog(AplStmt stmt)
        {
            if (!aplCmdLineArgs.aplSessionLogOptions.AplSessionLogCurrentlyLogging) return;
            string message;
            // A statement that XML cannot carry (a control character) or a log that cannot be written is told, not logged.
            try { message = sessionLog.Write(aplCmdLineArgs.aplSessionLogOptions, AplStmt.SerializeToXML(stmt)); }
            catch (Exception ex) { message = ex.Message; }
            if (message.Length > 0)
                Dispatcher.BeginInvoke(() => MessageBox.Show(this, message, ProductName, MessageBoxButton.OK, MessageBoxImage.Warning));
        }

        /// <summary>
        /// When the options ask for it, reads the most recent log's statements of the types they choose; they go
        /// into the history once the session's panes are loaded.
        /// </summary>
        private void ReadMostRecentSessionLog()
        {
            AplSessionLogOptions o = aplCmdLineArgs.aplSessionLogOptions;
            if (!o.AplSessionLogImportMostRecentLogAtSessionStart) return;
            string file = AplSessionLog.GetMostRecentLogFile(o);
            if (file.Length == 0) return;
            sessionLogImport = AplSessionLog.ReadEntries(file).Select(AplStmt.DeSerializeFromXML).Where(s => s.AplStmtType switch
            {
                AplStmt.AplStmtTypes.Exec => o.AplSessionLogImportExecStmts,
                AplStmt.AplStmtTypes.Result => o.AplSessionLogImportResultStmts,
                AplStmt.AplStmtTypes.CallBack => o.AplSessionLogImportCallbackStmts,
                _ => o.AplSessionLogImportInterpStmts,
            }).ToList();
            Loaded += (sender, e) => Dispatcher.BeginInvoke(ImportSessionLog, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Appends the statements read from the log to the statements and the history, each marked with its
        /// historical type; the history links each line to its statement (ImportSessionLogAplStmtCollIndex).
        /// </summary>
        private void ImportSessionLog()
        {
            foreach (AplStmt stmt in sessionLogImport)
            {
                stmt.AplStmtTypeHistorical = (AplStmt.AplStmtTypesHistorical)stmt.AplStmtType;
                sessionHistory.ImportSessionLogAplStmtCollIndex = aplStmts.AplStmtColl.Count;
                aplStmts.AplStmtColl.Add(stmt);
                sessionHistory.AplStmtESHChange = UCDocStyleSessionHistory.AplStmtESHChangeType.ImportSessionLog;
                sessionHistory.APLTextEditor.AppendText(stmt.AplText + Environment.NewLine);
            }
            sessionHistory.AplStmtESHChange = UCDocStyleSessionHistory.AplStmtESHChangeType.None;
        }
    }
}
