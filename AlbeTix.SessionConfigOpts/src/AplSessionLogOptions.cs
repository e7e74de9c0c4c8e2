/*
 * Holds the session-log settings as bindable properties that raise PropertyChanged on set: which
 * statement kinds to import, the file prefix, path and extension, and the count thresholds.
 * GetAplSessionLogOptions reads them from an AplSessionLogOptions child of an XML settings tree,
 * or takes a supplied default. SetAplSessionLogOptions appends them back to a tree. On every load,
 * the live logging flag is reset from AplSessionLogAtSessionStart and the last log file name is
 * cleared. As a result, those two carry no state from one session to the next.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace AlbeTix.SessionConfigOpts
{
    public class AplSessionLogOptions : INotifyPropertyChanged
    {
        /// <summary>
        /// This flag is saved with the other settings, but GetAplSessionLogOptions overwrites it
        /// with AplSessionLogAtSessionStart on load. A stored true therefore survives only when
        /// logging at session start is also on.
        /// </summary>
        private bool _AplSessionLogCurrentlyLogging;
        private bool _AplSessionLogIssueThresholdWarning;
        /// <summary>
        /// The threshold defaults to 20000, and the percentage below defaults to 90. The percentage
        /// is stored as a whole number, and neither setter limits its range.
        /// </summary>
        private int _AplSessionLogMaxNoAplStmtsThreshold = 20000;
        private bool _AplSessionLogOverwrite = true;
        private string _AplSessionLogFileNamePrefix = "AplSessionLog";
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        private string _AplSessionLogFilePath = "";
        private int _AplSessionLogMaxNoAplStmtsThresholdPctWarning = 90;
        private bool _AplSessionLogAtSessionStart;

        private bool _AplSessionLogImportExecStmts = true;
        private bool _AplSessionLogImportResultStmts = true;
        private bool _AplSessionLogImportCallbackStmts = true;
        private bool _AplSessionLogImportInterpStmts = true;
        private bool _AplSessionLogImportMostRecentLogAtSessionStart;

        // keep track of last log file
        private string _AplSessionLogLastLogFile;

        /// <summary>
        /// The extension is saved with the settings, so a changed value persists across loads.
        /// </summary>
        private string _AplSessionLogFileExtension = ".APL64Log";

        public AplSessionLogOptions() { }

        /// <summary>
        /// Works like the other option loaders, but always edits the result afterwards. Whichever
        /// object is returned, including the supplied fallback, has its logging flag and last log
        /// file set here, and those setters raise PropertyChanged on it. For example, a saved
        /// element with AplSessionLogAtSessionStart false and AplSessionLogCurrentlyLogging true
        /// loads with AplSessionLogCurrentlyLogging false.
        /// </summary>
        public static AplSessionLogOptions GetAplSessionLogOptions(XElement xEltMain, AplSessionLogOptions aplSessionLogOptions)
        {
            AplSessionLogOptions oResult;

            XElement xEltWorkspaces = xEltMain.Element("AplSessionLogOptions");
            if (xEltWorkspaces == null)
            {
                // no AplSessionLogOptions object: use default
                oResult = aplSessionLogOptions;
            }
            else
            {
                oResult = DeSerializeFromXML(xEltWorkspaces.ToString());
            }

            // This runs after both branches, so the start-of-session choice alone decides whether
            // logging is on right after a load.
            oResult.AplSessionLogCurrentlyLogging = oResult.AplSessionLogAtSessionStart;
            // AplSessionLogLastLogFile is XmlIgnore, so it is null on a freshly deserialized
            // object and may hold an earlier name on the fallback object. Here it is made empty in
            // both cases.
            oResult.AplSessionLogLastLogFile = String.Empty;

            return oResult;
        }

        /// <summary>
        /// Adds one child to xEltRoot per call and returns that root. The loader reads only the
        /// first AplSessionLogOptions child, because Element returns the first match.
        /// </summary>
        public static XElement SetAplSessionLogOptions(XElement xEltRoot, AplSessionLogOptions arg)
        {
            XElement xElt = XElement.Parse(SerializeToXML(arg), LoadOptions.PreserveWhitespace);
            xEltRoot.Add(xElt);

            return xEltRoot;
        }

        public bool AplSessionLogCurrentlyLogging
        {
            get
            {
                return _AplSessionLogCurrentlyLogging;
            }
            set
            {
                _AplSessionLogCurrentlyLogging = value;
                OnPropertyChanged("AplSessionLogCurrentlyLogging");
            }
        }

        public int AplSessionLogMaxNoAplStmtsThreshold
        {
            get
            {
                return _AplSessionLogMaxNoAplStmtsThreshold;
            }
            set
            {
                _AplSessionLogMaxNoAplStmtsThreshold = value;
                OnPropertyChanged("AplSessionLogMaxNoAplStmtsThreshold");
            }
        }

        public bool AplSessionLogOverwrite
        {
            get
            {
                return _AplSessionLogOverwrite;
            }
            set
            {
                _AplSessionLogOverwrite = value;
                OnPropertyChanged("AplSessionLogOverwrite");
            }
        }

        public string AplSessionLogFileNamePrefix
        {
            get
            {
                return _AplSessionLogFileNamePrefix;
            }
            set
            {
                _AplSessionLogFileNamePrefix = value;
                OnPropertyChanged("AplSessionLogFileNamePrefix");
            }
        }

        public string AplSessionLogFilePath
        {
            get
            {
                return _AplSessionLogFilePath;
            }
            set
            {
                _AplSessionLogFilePath = value;
                OnPropertyChanged("AplSessionLogFilePath");
            }
        }

        public bool AplSessionLogIssueThresholdWarning
        {
            get
            {
                return _AplSessionLogIssueThresholdWarning;
            }
            set
            {
                _AplSessionLogIssueThresholdWarning = value;
                OnPropertyChanged("AplSessionLogIssueThresholdWarning");
            }
        }

        public int AplSessionLogMaxNoAplStmtsThresholdPctWarning
        {
            get
            {
                return _AplSessionLogMaxNoAplStmtsThresholdPctWarning;
            }
            set
            {
                _AplSessionLogMaxNoAplStmtsThresholdPctWarning = value;
                OnPropertyChanged("AplSessionLogMaxNoAplStmtsThresholdPctWarning");
            }
        }

        public bool AplSessionLogAtSessionStart
        {
            get
            {
                return _AplSessionLogAtSessionStart;
            }
            set
            {
                _AplSessionLogAtSessionStart = value;
                OnPropertyChanged("AplSessionLogAtSessionStart");
            }
        }

        public bool AplSessionLogImportExecStmts
        {
            get
            {
                return _AplSessionLogImportExecStmts;
            }
            set
            {
                _AplSessionLogImportExecStmts = value;
                OnPropertyChanged("AplSessionLogImportExecStmts");
            }
        }

        public bool AplSessionLogImportResultStmts
        {
            get
            {
                return _AplSessionLogImportResultStmts;
            }
            set
            {
                _AplSessionLogImportResultStmts = value;
                OnPropertyChanged("AplSessionLogImportResultStmts");
            }
        }

        public bool AplSessionLogImportCallbackStmts
        {
            get
            {
                return _AplSessionLogImportCallbackStmts;
            }
            set
            {
                _AplSessionLogImportCallbackStmts = value;
                OnPropertyChanged("AplSessionLogImportCallbackStmts");
            }
        }

        public bool AplSessionLogImportInterpStmts
        {
            get
            {
                return _AplSessionLogImportInterpStmts;
            }
            set
            {
                _AplSessionLogImportInterpStmts = value;
                OnPropertyChanged("AplSessionLogImportInterpStmts");
            }
        }

        public bool AplSessionLogImportMostRecentLogAtSessionStart
        {
            get
            {
                return _AplSessionLogImportMostRecentLogAtSessionStart;
            }
            set
            {
                _AplSessionLogImportMostRecentLogAtSessionStart = value;
                OnPropertyChanged("AplSessionLogImportMostRecentLogAtSessionStart");
            }
        }

        /// <summary>
        /// Never written to the saved settings; GetAplSessionLogOptions sets it to empty.
        /// </summary>
        [XmlIgnore]
        public string AplSessionLogLastLogFile
        {
            get
            {
                return _AplSessionLogLastLogFile;
            }
            set
            {
                _AplSessionLogLastLogFile = value;
                OnPropertyChanged("AplSessionLogLastLogFile");
            }
        }

        public string AplSessionLogFileExtension
        {
            get
            {
                return _AplSessionLogFileExtension;
            }
            set
            {
                _AplSessionLogFileExtension = value;
                OnPropertyChanged("AplSessionLogFileExtension");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The setters pass explicit names, so the CallerMemberName default goes unused. A renamed
        /// property needs its literal changed to keep notifications matching.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public static string SerializeToXML(AplSessionLogOptions aso)
        {
            return AlbeTix.XMLTools.Tools.SerializeToXML<AplSessionLogOptions>(aso);
        }

        public static AplSessionLogOptions DeSerializeFromXML(string s)
        {
            return AlbeTix.XMLTools.Tools.DeSerializeFromXML<AplSessionLogOptions>(s);
        }
    }
}
