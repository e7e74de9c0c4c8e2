/*
 * Holds the settings and the live state of a find-and-replace tool as bindable properties, and
 * each property setter raises PropertyChanged. GetAplFindOptions and SetAplFindOptions move the
 * object to and from an AplFindOptions child element of an XML settings tree, using SerializeToXML
 * and DeSerializeFromXML, which hand off to Tools. Members marked XmlIgnore hold state for the
 * running session only: the status text, current match, search direction, current texts and the
 * editor pair. They come back at their defaults after a load. Loading also removes repeated
 * history entries and pulls both history indexes back into range. AplOutputBuffering sits
 * alongside as a separate holder of bindable integer limits.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using AlbeTix.XMLTools;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using ICSharpCode.AvalonEdit;
using System.Runtime.CompilerServices;

namespace AlbeTix.SessionConfigOpts
{
    public class AplFindOptions : INotifyPropertyChanged
    {
        private bool _UseLegacyFindMatchHighlighting;
        private bool _FindWordAndTokenAlgorithmIsAplWin;
        private FindTextTypes _FindTextType;
        /// <summary>
        /// Find-text history. It starts empty; GetAplFindOptions puts one empty string in it when
        /// no saved element exists, so index 0 has an entry.
        /// </summary>
        private ObservableCollection<string> _AplFindTextColl = new ObservableCollection<string>();
        /// <summary>
        /// Position in AplFindTextColl. After a load from XML, GetAplFindOptions clamps it into
        /// 0..Count-1, or to 0 when the list is empty.
        /// </summary>
        private int _AplFindInfoIndex;
        private ObservableCollection<string> _AplFindReplaceTextColl = new ObservableCollection<string>();
        private int _AplFindReplaceInfoIndex;

        // record the editor object together with the editor id
        // BE CAREFUL WITH KEYVALUEPAIRS... WILL NOT SERIALIZE
        private KeyValuePair<TextEditor, string> _FindTextEditor;

        // saved only
        private bool _MatchCase;
        /// <summary>
        /// Has no initializer, so it starts at SearchAll, the first member of FindSearchScopes.
        /// </summary>
        private FindSearchScopes _FindSearchScope;
        private bool _OmitCollapsedRegion;

        /// <summary>
        /// Starts as String.Empty rather than null, so FindStatus reads as an empty string before
        /// any status is set.
        /// </summary>
        private string _FindStatus = String.Empty;

        public FindSearchScopes FindSearchScope
        {
            get
            {
                return _FindSearchScope;
            }
            set
            {
                _FindSearchScope = value;
                OnPropertyChanged("FindSearchScope");
            }
        }

        /// <summary>
        /// FindSearchForward is XmlIgnore, so every new or loaded instance searches forward from
        /// this initializer.
        /// </summary>
        private bool _FindSearchForward = true;
        /// <summary>
        /// Starts at MatchSubstrings through this initializer, not at the enum's first member.
        /// </summary>
        private FindSearchTypes _FindSearchType = FindSearchTypes.MatchSubstrings;
        /// <summary>
        /// These limits are only stored here; nothing in this class trims AplFindTextColl or
        /// AplFindReplaceTextColl to these counts.
        /// </summary>
        private int _FindTextListMaxElts = 10;
        private int _ReplaceTextListMaxElts = 10;

        public bool UseLegacyFindMatchHighlighting
        {
            get
            {
                return _UseLegacyFindMatchHighlighting;
            }
            set
            {
                _UseLegacyFindMatchHighlighting = value;
                OnPropertyChanged("UseLegacyFindMatchHighlighting");
            }
        }

        public bool FindWordAndTokenAlgorithmIsAplWin
        {
            get
            {
                return _FindWordAndTokenAlgorithmIsAplWin;
            }
            set
            {
                _FindWordAndTokenAlgorithmIsAplWin = value;
                OnPropertyChanged("FindWordAndTokenAlgorithmIsAplWin");
            }
        }

        public FindTextTypes FindTextType
        {
            get
            {
                return _FindTextType;
            }
            set
            {
                _FindTextType = value;
                OnPropertyChanged("FindTextType");
            }
        }

        public int AplFindInfoIndex
        {
            get
            {
                return _AplFindInfoIndex;
            }
            set
            {
                _AplFindInfoIndex = value;
                OnPropertyChanged("AplFindInfoIndex");
            }
        }

        /// <summary>
        /// The setter swaps in a new collection instance. Handlers attached to the old collection's
        /// CollectionChanged stay on the old one, and PropertyChanged tells listeners to read the
        /// property again.
        /// </summary>
        public ObservableCollection<string> AplFindTextColl
        {
            get
            {
                return _AplFindTextColl;
            }
            set
            {
                _AplFindTextColl = value;
                OnPropertyChanged("AplFindTextColl");
            }
        }

        public int AplFindReplaceInfoIndex
        {
            get
            {
                return _AplFindReplaceInfoIndex;
            }
            set
            {
                _AplFindReplaceInfoIndex = value;
                OnPropertyChanged("AplFindReplaceInfoIndex");
            }
        }

        public ObservableCollection<string> AplFindReplaceTextColl
        {
            get
            {
                return _AplFindReplaceTextColl;
            }
            set
            {
                _AplFindReplaceTextColl = value;
                OnPropertyChanged("AplFindReplaceTextColl");
            }
        }

        /// <summary>
        /// FindStatus is left out of XmlSerializer output, so a loaded instance starts with an
        /// empty status.
        /// </summary>
        [XmlIgnore]
        public String FindStatus
        {
            get
            {
                return _FindStatus;
            }

            set
            {
                _FindStatus = value;
                OnPropertyChanged("FindStatus");
            }
        }

        [XmlIgnore]
        public KeyValuePair<TextEditor, string> FindTextEditor
        {
            get
            {
                return _FindTextEditor;
            }
            set
            {
                _FindTextEditor = value;
                OnPropertyChanged("FindTextEditor");
            }
        }

        public bool MatchCase
        {
            get
            {
                return _MatchCase;
            }
            set
            {
                _MatchCase = value;
                OnPropertyChanged("MatchCase");
            }
        }

        [XmlIgnore]
        public bool FindSearchForward
        {
            get
            {
                return _FindSearchForward;
            }
            set
            {
                _FindSearchForward = value;
                OnPropertyChanged("FindSearchForward");
            }
        }

        public FindSearchTypes FindSearchType
        {
            get
            {
                return _FindSearchType;
            }
            set
            {
                _FindSearchType = value;
                OnPropertyChanged("FindSearchType");
            }
        }

        public bool OmitCollapsedRegion
        {
            get
            {
                return _OmitCollapsedRegion;
            }
            set
            {
                _OmitCollapsedRegion = value;
                OnPropertyChanged("OmitCollapsedRegion");
            }
        }

        public int FindTextListMaxElts
        {
            get
            {
                return _FindTextListMaxElts;
            }
            set
            {
                _FindTextListMaxElts = value;
                OnPropertyChanged("FindTextListMaxElts");
            }
        }

        public int ReplaceTextListMaxElts
        {
            get
            {
                return _ReplaceTextListMaxElts;
            }
            set
            {
                _ReplaceTextListMaxElts = value;
                OnPropertyChanged("ReplaceTextListMaxElts");
            }
        }

        /// <summary>
        /// A public field, not a property, so assigning the current match raises no
        /// PropertyChanged.
        /// </summary>
        [XmlIgnore]
        public Match CurrentMatch;
        private string _CurrentFindText;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild the object, and this
        /// one supplies it.
        /// </summary>
        public AplFindOptions()
        {
        }

        /// <summary>
        /// The status messages are public XmlIgnore fields, so they are never saved and each
        /// instance starts with the texts set here.
        /// </summary>
        [XmlIgnore]
        public string FindStatusTxtSearchPending = "Search Pending...";

        [XmlIgnore]
        public string FindStatusTxtEmptySearchTarget = "No text in which to find desired text!";

        [XmlIgnore]
        public string FindStatusTxtEmptyTextToFindColl = "No 'Text to Find' entered!";

        [XmlIgnore]
        public string FindStatusTxtEmptyTextToFindSelected = "No 'Text to Find' entered: Using currently-selected text, if any.";

        [XmlIgnore]
        public string FindStatusTxtNoMatchesFound = "No matches Found!";

        [XmlIgnore]
        public string FindStatusTxtMatchFound = "Match Found!";

        [XmlIgnore]
        public string FindStatusTxtRegExDeemedDefective = "Regex expression deemed defective";

        [XmlIgnore]
        public string FindStatusTxtNoReplacements = "No Replacements!";

        [XmlIgnore]
        public string CurrentFindText
        {
            get
            {
                return _CurrentFindText;
            }
            set
            {
                _CurrentFindText = value;
                OnPropertyChanged("CurrentFindText");
            }
        }

        private string _CurrentReplText;

        [XmlIgnore]
        public string CurrentReplText
        {
            get
            {
                return _CurrentReplText;
            }
            set
            {
                _CurrentReplText = value;
                OnPropertyChanged("CurrentReplText");
            }
        }
        public enum FindSearchScopes
        {
            SearchAll,
            SearchToEnd,
            SearchSelectedText
        }

        public enum FindSearchTypes
        {
            MatchAplTokens,
            MatchWholeWord,
            MatchSubstrings
        }

        public enum FindTextTypes
        {
            PlainText,
            RegexExpression,
            ContainsWildcard
        }

        /// <summary>
        /// Defaults to true and, unlike FindSearchForward, is saved with the other settings.
        /// </summary>
        private bool _FindReplToolAtTop = true;

        public bool FindReplToolAtTop
        {
            get
            {
                return _FindReplToolAtTop;
            }
            set
            {
                _FindReplToolAtTop = value;
                OnPropertyChanged("FindReplToolAtTop");
            }
        }

        /// <summary>
        /// Reads the find options from the first AplFindOptions child of xEltMain, or falls back to
        /// the supplied instance. xEltMain must not be null, because Element is called on it
        /// directly. The fallback returns the same object that was passed in, after adding an empty
        /// string to its find history and setting its index to 0. The caller's default is therefore
        /// changed in place.
        /// </summary>
        public static AplFindOptions GetAplFindOptions(XElement xEltMain, AplFindOptions aplFindOptions)
        {
            AplFindOptions oResult;

            XElement xEltWorkspaces = xEltMain.Element("AplFindOptions");
            if (xEltWorkspaces == null)
            {
                // no AplFindOptions object: use default
                oResult = aplFindOptions;
                // Gives the history one blank entry, so AplFindInfoIndex 0 points at a real item.
                oResult.AplFindTextColl.Add("");
                oResult.AplFindInfoIndex = 0;
            }
            else
            {
                // The deserializer receives the element's full outer XML, including the
                // AplFindOptions tag itself.
                oResult = AplFindOptions.DeSerializeFromXML(xEltWorkspaces.ToString());
                // Removes repeated strings, for example ["a","b","a"] becomes ["a","b"]. Because
                // the list can shrink, the saved index has to be clamped next.
                oResult.AplFindTextColl = new ObservableCollection<string>(oResult.AplFindTextColl.Distinct());
                // Clamps the index to 0..Count-1. With ["a","b"], a saved index of 2 gives
                // Min(2,1)=1. With an empty list, Count-1 is -1 and Max(0,-1) gives 0, so the
                // index is 0 even though no entry exists.
                oResult.AplFindInfoIndex = Math.Max(0, Math.Min(oResult.AplFindInfoIndex, oResult.AplFindTextColl.Count - 1));
                // The replace history gets the same de-duplication and index clamp as the find
                // history.
                oResult.AplFindReplaceTextColl = new ObservableCollection<string>(oResult.AplFindReplaceTextColl.Distinct());
                oResult.AplFindReplaceInfoIndex = Math.Max(0, Math.Min(oResult.AplFindReplaceInfoIndex, oResult.AplFindReplaceTextColl.Count - 1));
            }

            return oResult;
        }

        /// <summary>
        /// Appends the serialized options as a new child of xEltRoot and returns that same root. A
        /// second call adds a second child, but GetAplFindOptions reads only the first
        /// AplFindOptions element. That element must carry the name AplFindOptions, or the loader
        /// falls back to defaults.
        /// </summary>
        public static XElement SetAplFindOptions(XElement xEltRoot, AplFindOptions arg)
        {
            // Parses the string back into an XElement so it can be attached. PreserveWhitespace
            // keeps whitespace-only text nodes, so a history entry made only of spaces keeps its
            // spaces.
            XElement xElt = XElement.Parse(SerializeToXML(arg), LoadOptions.PreserveWhitespace);
            xEltRoot.Add(xElt);

            return xEltRoot;
        }

        public static string SerializeToXML(AplFindOptions wp)
        {
            return Tools.SerializeToXML(wp);
        }

        public static AplFindOptions DeSerializeFromXML(string s)
        {
            return Tools.DeSerializeFromXML<AplFindOptions>(s);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter passes its property name as a literal, so the CallerMemberName default is
        /// not used. Renaming a property means updating that literal too, or bound views stop
        /// refreshing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// Holds five integer settings. Each setter stores the value and raises PropertyChanged with
    /// its property name.
    /// </summary>
    [Common.RegisterAs(Common.Lifespan.Singleton)]
    public class AplOutputBuffering : INotifyPropertyChanged, Common.Session.IAplOutputBuffering
    {
        /// <summary>
        /// These defaults hold until a setter assigns a value; the setters accept any int without a
        /// range check.
        /// </summary>
        private int _EventLimit = 50;
        private int _LineLimit = 200;
        private int _TimeLimit = 2000;
        private int _SampleCount = 10;
        private int _SampleAge = 10000;

        public AplOutputBuffering() { }

        public int EventLimit
        {
            get
            {
                return _EventLimit;
            }
            set
            {
                _EventLimit = value;
                OnPropertyChanged("EventLimit");
            }
        }

        public int LineLimit
        {
            get
            {
                return _LineLimit;
            }
            set
            {
                _LineLimit = value;
                OnPropertyChanged("LineLimit");
            }
        }

        public int TimeLimit
        {
            get
            {
                return _TimeLimit;
            }
            set
            {
                _TimeLimit = value;
                OnPropertyChanged("TimeLimit");
            }
        }

        public int SampleCount
        {
            get
            {
                return _SampleCount;
            }
            set
            {
                _SampleCount = value;
                OnPropertyChanged("SampleCount");
            }
        }

        public int SampleAge
        {
            get
            {
                return _SampleAge;
            }
            set
            {
                _SampleAge = value;
                OnPropertyChanged("SampleAge");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public static string SerializeToXML(AplSessionOptions aso)
        {
            return Tools.SerializeToXML(aso);
        }

        public static AplSessionOptions DeSerializeFromXML(string s)
        {
            return Tools.DeSerializeFromXML<AplSessionOptions>(s);
        }

    }
}
