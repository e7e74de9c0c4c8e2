/*
 * Holds bindable per-line state for a statement: a current and a previous indicator, an index
 * within a multi-line statement, that line's syntax nodes and its debug flags. Both indicators
 * default to -1, and the parameterized constructor assigns all five values through the setters.
 * Each setter raises PropertyChanged with the property's name, whether or not the value changed.
 */
using BrideTo.Core;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace AlbeTix.APL64WpfSession
{
    public class AplStmtESH : INotifyPropertyChanged
    {
        /// <summary>
        /// Both indicators start at -1 when the parameterless constructor is used.
        /// </summary>
        int           _AplStmtIndicator = -1;
        int           _AplStmtPrevIndicator = -1;
        int           _AplStmtMultiLineIndex;
        SynNodes      _AplStmtLineSynNodes;
        DebugFlags    _AplStmtDF;

        public AplStmtESH()
        {
        }
        /// <summary>
        /// Assigns through the properties, so a listener attached later sees nothing, but every
        /// value ends up set; the debug flags default to None.
        /// </summary>
        public AplStmtESH(int aplStmtIndicator, int aplStmtMultiLineIndex,  int aplStmtPrevIndicator, SynNodes aplStmtLineSynNodes, DebugFlags aplStmtDF = DebugFlags.None)
        {
            this.AplStmtIndicator  = aplStmtIndicator;
            this.AplStmtMultiLineIndex          = aplStmtMultiLineIndex;
            this.AplStmtPrevIndicator           = aplStmtPrevIndicator;
            this.AplStmtLineSynNodes            = aplStmtLineSynNodes;
            this.AplStmtDF                      = aplStmtDF;
        }
        // Check for changes in resetting eRoom State
        public int           AplStmtIndicator
        {
            get { return _AplStmtIndicator; }
            set
            {
                _AplStmtIndicator = value;
                this.OnPropertyChanged("AplStmtIndicator");
            }
        }
        // Check for changes in executing sel statement from executed statements Grid
        public int           AplStmtMultiLineIndex
        {
            get { return _AplStmtMultiLineIndex; }
            set
            {
                _AplStmtMultiLineIndex = value;
                this.OnPropertyChanged("AplStmtMultiLineIndex");
            }
        }
        // Check for changes in processing prior line(s) in a function header
        public int           AplStmtPrevIndicator
        {
            get { return _AplStmtPrevIndicator; }
            set
            {
                _AplStmtPrevIndicator = value;
                this.OnPropertyChanged("AplStmtPrevIndicator");
            }
        }
        // For resetting transient syntax markers
        public SynNodes      AplStmtLineSynNodes
        {
            get { return _AplStmtLineSynNodes; }
            set
            {
                _AplStmtLineSynNodes = value;
                this.OnPropertyChanged("AplStmtLineSynNodes");
            }
        }
        public DebugFlags     AplStmtDF
        {
            get { return _AplStmtDF; }
            set
            {
                _AplStmtDF = value;
                this.OnPropertyChanged("AplStmtDF");
            }
        }

        public static string SerializeToXML(AplStmt wp)
        {
            return AlbeTix.XMLTools.Tools.SerializeToXML<AplStmt>(wp);
        }

        public static  AplStmt DeSerializeFromXML(string s)
        {
            return AlbeTix.XMLTools.Tools.DeSerializeFromXML<AplStmt>(s);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setters pass the name explicitly; if it is omitted, CallerMemberName supplies the
        /// caller's name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
