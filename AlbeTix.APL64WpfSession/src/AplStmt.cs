/*
 * Represents one session statement, either executed input or result output, as a bindable object
 * that can round-trip through XML. It holds the text, a current and a historical type, debug
 * flags, an ancestor id, a time stamp and the text split into per-line syntax-node groups. Two
 * derived values, the line number in the expanded text and the row count, default to -1 and are
 * marked XmlIgnore. Every setter raises PropertyChanged with the property's name.
 */
using AlbeTix.Common;
using BrideTo.Core;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace AlbeTix.APL64WpfSession
{
    public class AplStmt : INotifyPropertyChanged
    { // May be either an Exec Statement or a Result indicator
        /// <summary>
        /// Historical type repeats these values and adds NotSet, its default, so an unassigned
        /// historical type can be told apart.
        /// </summary>
        public enum           AplStmtTypes { Exec, Result, CallBack, Interp };
        public enum           AplStmtTypesHistorical { Exec, Result, CallBack, Interp, NotSet };

        /// <summary>
        /// Excluded from XML, so a deserialized statement always has no focus target.
        /// </summary>
        [XmlIgnore] 
        public object         IntendedFocusTarget { get; set; } = null;
        AplStmtTypes          _AplStmtType;
        AplStmtTypesHistorical _AplStmtTypeHistorical = AplStmtTypesHistorical.NotSet;
        /// <summary>
        /// New statements start as six spaces; the constructor given false trims this to an empty
        /// string.
        /// </summary>
        string                _AplText = new string(' ', 6);
        DebugFlags            _debugImageFlags;
        /// <summary>
        /// Each new instance gets a fresh id, which stays unless a setter or deserialization
        /// replaces it.
        /// </summary>
        Guid                  _AplStmtAncestor = Guid.NewGuid();
        DateTime              _AplStmtTimeStamp;
        /// <summary>
        /// Starts as an empty collection, so callers can enumerate it without a null check.
        /// </summary>
        ObservableCollection<AplLineSynNodes> _AplSynNodesPartitioned = new ObservableCollection<AplLineSynNodes>();

        [XmlIgnore]
        int                      _LineNumberInExpandedText = -1;
        [XmlIgnore]
        int                      _NumberOfRowsInAplStmt = -1;  //XmlIgnore so that the derived data for this field is not re-serialized between sessions

        public AplStmt()
        {
        }
        /// <summary>
        /// With false, the six-space default text is trimmed, leaving an empty string.
        /// </summary>
        public AplStmt(bool insert6SpacePrefix)
        {
            if (!insert6SpacePrefix)
                this.AplText  = this.AplText.TrimStart();
        }
        public string              AplText
        {
            get { return _AplText; }
            set
            {
                _AplText       = value;
                this.OnPropertyChanged("AplText");
            }
        }
        public AplStmtTypes        AplStmtType
        {
            get { return _AplStmtType; }
            set
            {
                _AplStmtType   = value;
                this.OnPropertyChanged("AplStmtType");
            }
        }
        public AplStmtTypesHistorical        AplStmtTypeHistorical
        {
            get { return _AplStmtTypeHistorical; }
            set
            {
                _AplStmtTypeHistorical   = value;
                this.OnPropertyChanged("AplStmtTypeHistorical");
            }
        }

        public  DebugFlags         DebugImageFlags
        {
            get { return _debugImageFlags; }
            set
            {
                _debugImageFlags   = value;
                this.OnPropertyChanged("DebugImageFlags");
            }
        }

        public DateTime            AplStmtTimeStamp
        {
            get { return _AplStmtTimeStamp; }
            set
            {
                _AplStmtTimeStamp  = value;
                this.OnPropertyChanged("AplStmtTimeStamp");
            }
        }

        public Guid                AplStmtAncestor
        {
            get { return _AplStmtAncestor; }
            set
            {
                _AplStmtAncestor   = value;
                this.OnPropertyChanged("AplStmtAncestor");
            }
        }

        public ObservableCollection<AplLineSynNodes> AplSynNodesPartitioned
        {
            get { return _AplSynNodesPartitioned; }
            set
            {
                _AplSynNodesPartitioned = value;
                this.OnPropertyChanged("AplSynNodesPartitioned");
            }
        }

        /// <summary>
        /// Excluded from XML, so it resets to -1 after deserialization until a caller recomputes
        /// it.
        /// </summary>
        [XmlIgnore]
        public int           LineNumberInExpandedText
        {
            get { return _LineNumberInExpandedText; }
            set
            {
                _LineNumberInExpandedText                     = value;
                this.OnPropertyChanged("LineNumberInExpandedText");
            }
        }

        /// <summary>
        /// Excluded from XML like the line number; AplStmtMasterDetail counts up from the -1
        /// default, adding one per result item it merges.
        /// </summary>
        [XmlIgnore]
        public int           NumberOfRowsInAplStmt
        {
            get { return _NumberOfRowsInAplStmt; }
            set
            {
                _NumberOfRowsInAplStmt                        = value;
                this.OnPropertyChanged("NumberOfRowsInAplStmt");
            }
        }

        /// <summary>
        /// Both XML helpers hand the work to the shared XMLTools generic methods for this type.
        /// </summary>
        public static string SerializeToXML(AplStmt wp)
        {
            return AlbeTix.XMLTools.Tools.SerializeToXML<AplStmt>(wp);
        }

        public static  AplStmt DeSerializeFromXML(string s)
        {
            return AlbeTix.XMLTools.Tools.DeSerializeFromXML<AplStmt>(s);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
