/*
 * Holds the per-process settings used when the CSE object is created, as bindable properties, and
 * moves them to and from XML. Each backed setter stores its value and then raises PropertyChanged
 * with its name. SetCseObjectOptions serializes the object through Tools and appends it under a
 * root element, and GetCseObjectOptions reads that child back or returns the fallback it is given.
 * SignalRExePath is static and computed from the running assembly's location, so it is never
 * stored.
 */
using AlbeTix.XMLTools;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace AlbeTix.CseOptions
{
    // Options that are passed to the CSE object on creation (1 object per process).
    // It doesn't include options that are passed along with the command
    // (e.g., a timeout value is passed as an argument)
    public class CseObjectOptions : INotifyPropertyChanged
    {
        public enum TraceLevels
        {
            Level0 = 0,        // No Tracing
            Level1 = 1,        // Basic Tracing 
            Level2 = 2,        // Level 1 + additional Tracing
            Level3 = 3,        // Level 2 + memberNames traced
            Level4 = 4         // Level 3 + parameter types traced
        }


        #region Properties
        private bool _ServerWindowVisible;
        private string? _LogFilePath;
        private TraceLevels _TraceLevel;

        [XmlIgnore]
        public static string SignalRExePath
        {
            get
            {
                // This takes two parent steps from the assembly file, and the two ".." segments go
                // up two more. An assembly in X\bin\Debug\net10.0 gives
                // X\ThirdParty\AlbeTix.CSScriptEngine. The path is combined but not normalized,
                // and it uses Windows separators.
                string appPath = Path.GetDirectoryName(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location))!;
                return Path.Combine(appPath, @"..\..\ThirdParty\AlbeTix.CSScriptEngine");
            }
        }
        /// <summary>
        /// Only the first direct child named CseObjectOptions is read; when there is none, the
        /// caller's fallback object is returned itself rather than a copy.
        /// </summary>
        public static CseObjectOptions GetCseObjectOptions(XElement xEltMain, CseObjectOptions cseObjectOptions)
        {
            var xElt = xEltMain.Element("CseObjectOptions");
            if (xElt == null)
            {
                return cseObjectOptions;
            }
            else
            {
                return DeSerializeFromXML(xElt.ToString());
            }
        }
        /// <summary>
        /// Adds the serialized options to xEltRoot in place and returns the same root, so repeated
        /// calls add duplicate children.
        /// </summary>
        public static XElement SetCseObjectOptions(XElement xEltRoot, CseObjectOptions arg)
        {
            XElement xElt = XElement.Parse(SerializeToXML(arg), LoadOptions.PreserveWhitespace);
            xEltRoot.Add(xElt);
            return xEltRoot;
        }

        /// <summary>
        /// Defaults for the three connection settings; the setters accept any int, zero or negative
        /// included, without checking.
        /// </summary>
        private int _ReconnectionTimeOut = 20000;
        private int _ConnectionTimeOut = 60000;
        private int _ConnectionInterval = 500;

        public int ReconnectionTimeOut
        {
            get
            {
                return _ReconnectionTimeOut;
            }
            set
            {
                _ReconnectionTimeOut = value;
                OnPropertyChanged(nameof(ReconnectionTimeOut));
            }
        }

        public int ConnectionTimeOut
        {
            get
            {
                return _ConnectionTimeOut;
            }
            set
            {
                _ConnectionTimeOut = value;
                OnPropertyChanged(nameof(ConnectionTimeOut));
            }
        }

        public int ConnectionInterval
        {
            get
            {
                return _ConnectionInterval;
            }
            set
            {
                _ConnectionInterval = value;
                OnPropertyChanged(nameof(ConnectionInterval));
            }
        }
        public bool ServerWindowVisible
        {
            get
            {
                return _ServerWindowVisible;
            }
            set
            {
                _ServerWindowVisible = value;
                OnPropertyChanged(nameof(ServerWindowVisible));
            }
        }
        /// <summary>
        /// Marked XmlIgnore, so the path is not written with the other options, and after an
        /// XmlSerializer round trip the object falls back to the temp folder when this is read.
        /// </summary>
        [XmlIgnore]
        public string LogFilePath
        {
            get
            {
                // A null, empty or whitespace path is replaced by the system temp folder and
                // stored in the field without raising PropertyChanged, so setting an empty string
                // and reading it back yields the temp path.
                if (string.IsNullOrWhiteSpace(_LogFilePath))
                {
                    _LogFilePath = Path.GetTempPath();
                }
                return _LogFilePath;
            }
            set
            {
                _LogFilePath = value;
                OnPropertyChanged(nameof(LogFilePath));
            }
        }
        public TraceLevels TraceLevel
        {
            get
            {
                return _TraceLevel;
            }
            set
            {
                _TraceLevel = value;
                OnPropertyChanged(nameof(TraceLevel));
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// Setters pass nameof explicitly; the CallerMemberName default only fills in the name when
        /// a caller omits it, and with no subscribers the call does nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #endregion Properties

        public static string SerializeToXML(CseObjectOptions aso)
        {
            return Tools.SerializeToXML(aso);
        }
        public static CseObjectOptions DeSerializeFromXML(string s)
        {
            return Tools.DeSerializeFromXML<CseObjectOptions>(s);
        }
    }
}
