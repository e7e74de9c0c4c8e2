/*
 * Holds a list of numbered library entries, each pairing a library number with a path, and moves
 * that list to and from XML. AplLibraries wraps an observable collection that can be looked up and
 * pruned by LibraryNo. AplLibrary.GetAplLibraryFromLibraryString builds one entry from text of the
 * form "number path". SetAplLibraries writes only the entries not flagged transient, and
 * GetAplLibraries reads them back. All XML work goes through XMLTools.Tools serialization.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using System.Xml.Serialization;

using AlbeTix.Common.Modularity;
using AlbeTix.ObsvCollExtns;
using Session = AlbeTix.Common.Session;
using XMLTools = AlbeTix.XMLTools;

namespace AlbeTix.LibraryInfo
{
    /// <summary>
    /// Lookups match on LibraryNo but nothing prevents duplicate numbers; Remove drops all matches,
    /// while the Get methods use the first.
    /// </summary>
    public class AplLibraries : INotifyPropertyChanged
    {
        private System.Collections.ObjectModel.ObservableCollection<AplLibrary> _AplLibraryColl = new System.Collections.ObjectModel.ObservableCollection<AplLibrary>();

        public AplLibraries()
        {
        }

        public System.Collections.ObjectModel.ObservableCollection<AplLibrary> AplLibraryColl
        {
            get
            {
                return _AplLibraryColl;
            }

            set
            {
                // Replacing the collection raises the change event, but handlers attached to the
                // old collection's own events will not see later edits to the new one.
                _AplLibraryColl = value;
                this.OnPropertyChanged("AplLibraryColl");
            }
        }

        public bool Contains(int libNo)
        {
            return (from elt in AplLibraryColl where elt.LibraryNo == libNo select elt).Any();
        }

        public void Remove(int libNo)
        {
            // Removes matching entries in place, so views bound to AplLibraryColl and
            // references obtained earlier see the change.
            foreach (var elt in (from x in _AplLibraryColl where x.LibraryNo == libNo select x).ToList())
            {
                // The query was copied with ToList first, so removing here never changes the
                // collection being enumerated, which would otherwise throw.
                _AplLibraryColl.Remove(elt);
            }
        }

        /// <summary>
        /// Throws when no entry has this number; GetAplLibraryPath below returns an empty string
        /// for the same case.
        /// </summary>
        public AplLibrary GetAplLibrary(int libNo)
        {
            var query = (from elt in _AplLibraryColl where elt.LibraryNo == libNo select elt).FirstOrDefault();

            if (query == null)
            {
                throw new Exception($"GetAplLibrary failed: Library#: {libNo}");
            }
            else
            {
                return query;
            }
        }

        public string GetAplLibraryPath(int libNo)
        {
            var query = (from elt in _AplLibraryColl where elt.LibraryNo == libNo select elt).FirstOrDefault();

            if (query == null)
            {
                return string.Empty;
            }
            else
            {
                return query.LibraryPath;
            }
        }

        /// <summary>
        /// Reads the child "AplLibraries" element, for example from a saved session document; if it
        /// is absent, the caller's aplLibraries is returned unchanged as the default.
        /// </summary>
        public static AplLibraries GetAplLibraries(XElement xEltMain, AplLibraries aplLibraries)
        {
            AplLibraries r;

            var xelt = xEltMain.Element("AplLibraries");

            if (xelt == null)
            {
                r = aplLibraries;
            }
            else
            {
                r = AplLibraries.DeSerializeFromXML(xelt.ToString());
            }

            return r;
        }

        public static XElement SetAplLibraries(XElement xEltRoot, AplLibraries arg)
        {
            // A serialize and deserialize round trip gives a separate copy, so filtering it leaves
            // the caller's live collection and its bound views untouched.
            AplLibraries d = AplLibraries.DeSerializeFromXML(AplLibraries.SerializeToXML(arg));

            // Transient entries are dropped here, so only entries with LibraryIsTransient false
            // reach the XML; the flag itself is still written for the ones kept.
            d.AplLibraryColl = (from elt in d.AplLibraryColl where !elt.LibraryIsTransient select elt).ToObservableCollection();

            XElement xelt = XElement.Parse(AplLibraries.SerializeToXML(d), LoadOptions.PreserveWhitespace);

            xEltRoot.Add(xelt);

            return xEltRoot;
        }

        // INotifyProperty implementation-------------------------------------
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="name">The name.</param>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        /// <summary>
        /// Serializes to XML.
        /// </summary>
        /// <param name="aso">The aso.</param>
        /// <returns></returns>
        public static string SerializeToXML(AplLibraries aso)
        {
            return XMLTools.Tools.SerializeToXML(aso);
        }

        /// <summary>
        /// De serialize from XML.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <returns></returns>
        public static AplLibraries DeSerializeFromXML(string s)
        {
            return XMLTools.Tools.DeSerializeFromXML<AplLibraries>(s);
        }
   }

    public class AplLibrary : INotifyPropertyChanged
    {
        private int _LibraryNo;

        private string _LibraryPath;

        /// <summary>
        /// New entries start as transient, so they are skipped on save until something sets this to
        /// false.
        /// </summary>
        private bool _LibraryIsTransient = true;

        public AplLibrary()
        {
        }

        /// <summary>
        /// Not serialized, so entries made by deserialization have no AplSysState; only the parse
        /// method sets it.
        /// </summary>
        [XmlIgnore]
        public Session.IAplSysState AplSysState { get; internal set; }

        [XmlAttribute(AttributeName = "LibraryNo")]
        public int LibraryNo
        {
            get
            {
                return _LibraryNo;
            }

            set
            {
                _LibraryNo = value;
                this.OnPropertyChanged("LibraryNo");
            }
        }

        public string LibraryPath
        {
            get
            {
                return _LibraryPath;
            }

            set
            {
                _LibraryPath = value;
                this.OnPropertyChanged("LibraryPath");
            }
        }

        public bool LibraryIsTransient
        {
            get
            {
                return _LibraryIsTransient;
            }

            set
            {
                _LibraryIsTransient = value;
                this.OnPropertyChanged("LibraryIsTransient");
            }
        }

        /// <summary>
        /// Parses text such as "3 C:\libs" into LibraryNo 3 and path "C:\libs". pathcase, when
        /// given, overrides the session's PathCase setting.
        /// </summary>
        public static AplLibrary GetAplLibraryFromLibraryString(string libDefnText, bool? pathcase = null)
        {
            AplLibrary q = new AplLibrary();

            q.AplSysState = ServiceLocator.Instance.Resolve<Session.IAplSysState>();  // Get the reference to the AplSysState service

            // If null or empty string, create and return an empty object with LibraryNo = -1
            if (string.IsNullOrEmpty(libDefnText))
            {
                q.LibraryNo = -1;
                q.LibraryPath = string.Empty;
            }
            else
            {
                // Example: for "  5 lib", the index is 2.
                int ndxSpace = Array.FindIndex(libDefnText.ToCharArray(), x => !char.IsWhiteSpace(x)); // Locate the first non-whitespace char, or -1

                // If the text is only whitespace, return -1
                if (ndxSpace == -1)
                {
                    q.LibraryNo = -1;
                    q.LibraryPath = libDefnText;
                    return q;
                }

                int ndxNext = libDefnText.IndexOf(" ", ndxSpace);  // Locate the next space following the first non-whitespace char, or -1

                // With no space after the number, the whole text is parsed; int.TryParse accepts
                // the surrounding whitespace, so "  5" still gives 5.
                string wksp = (ndxNext == -1 ? libDefnText : libDefnText.Substring(ndxSpace, ndxNext - ndxSpace));



                int num = 0;
                // Text that does not start with a number, such as "abc", gives LibraryNo -1 and
                // keeps the full text as the path.
                if (!int.TryParse(wksp, out num))
                {
                    q.LibraryNo = -1;
                    q.LibraryPath = libDefnText;
                }
                else
                {
                    // Negative numbers are clamped, so "-7 x" gives LibraryNo -1 with path "x".
                    q.LibraryNo = Math.Max(-1, num);
                    // A single trailing space, as in "3 ", leaves nothing after it, so the path is
                    // empty.
                    if (ndxNext == -1 || ndxNext == -1 + libDefnText.Length)
                    {
                        q.LibraryPath = string.Empty;
                    }
                    else
                    {
                        // The path starts right after the first space, so "3  x" gives " x"; that
                        // leading space is only trimmed in the case step below.
                        q.LibraryPath = libDefnText.Substring(1 + ndxNext);
                    }
                }
            }

            // PathCase is read from the session only when pathcase is null; when the chosen
            // setting is false, the path is trimmed and upper-cased, for example "C:\libs"
            // becoming "C:\LIBS".
            if (!pathcase.HasValue ? !q.AplSysState.PathCase : !pathcase.Value)
            {
                q.LibraryPath = q.LibraryPath.Trim().ToUpperInvariant();
            }

            return q;

        }


        // INotifyProperty implementation-------------------------------------
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="name">The name.</param>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        public static string SerializeToXML(AplLibrary aso)
        {
            return XMLTools.Tools.SerializeToXML(aso);
        }

        public static AplLibrary DeSerializeFromXML(string s)
        {
            return XMLTools.Tools.DeSerializeFromXML<AplLibrary>(s);
        }
    }
}
