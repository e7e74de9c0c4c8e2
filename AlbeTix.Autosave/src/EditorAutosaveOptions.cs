/*
 * Holds the editor's autosave settings as bindable properties and moves them in and out of an XML
 * document. Each setter stores its value and raises PropertyChanged with the property's name, so
 * bound views refresh. SetEditorAutosaveOptions serializes an instance and appends it under a
 * caller-supplied root. GetEditorAutosaveOptions finds that child again and deserializes it, or
 * falls back to a given instance when the child is absent. The collection of autosaved records
 * lives on the object but is kept out of the XML.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using System.Xml.Serialization;
using AlbeTix.XMLTools;
namespace AlbeTix.Autosave
{   
    /// <summary>
    /// Setters do not compare old and new values, so assigning the same value again still raises
    /// PropertyChanged.
    /// </summary>
    public class EditorAutosaveOptions : INotifyPropertyChanged
    {
       
        private bool _IsActive = true;
        public bool IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                _IsActive = value;
                OnPropertyChanged("IsActive");

            }

        }
        /// <summary>
        /// Defaults to 5; the setter has no range check, so zero or negative values are stored as
        /// given.
        /// </summary>
        private int _Frequency = 5;
        public int Frequency
        {
            get
            {
                return _Frequency;
            }
            set
            {
                _Frequency = value;
                OnPropertyChanged("Frequency");

            }

        }
        private string _Location = "";
        public string Location
        {
            get
            {
                return _Location;
            }
            set
            {
                _Location = value;
                OnPropertyChanged("Location");

            }

        }

        private bool _SaveFns = true;
        public bool SaveFns
        {
            get
            {
                return _SaveFns;
            }
            set
            {
                _SaveFns = value;
                OnPropertyChanged("SaveFns");

            }

        }
        private bool _SaveVars = false;
        public bool SaveVars
        {
            get
            {
                return _SaveVars;
            }
            set
            {
                _SaveVars = value;
                OnPropertyChanged("SaveVars");

            }

        }
        private bool _DeleteLastVersion = true;
        public bool DeleteLastVersion
        {
            get
            {
                return _DeleteLastVersion;
            }
            set
            {
                _DeleteLastVersion = value;
                OnPropertyChanged("DeleteLastVersion");

            }

        }
        private bool _SaveLastVersion = true;
        public bool SaveLastVersion 
        {
            get
            {
                return _SaveLastVersion;
            }
            set
            {
                _SaveLastVersion = value;
                OnPropertyChanged("SaveLastVersion");

            }

        }
        private bool _DeleteRecordsWhenAplEnds = false;
        public bool DeleteRecordsWhenAplEnds
        {
            get
            {
                return _DeleteRecordsWhenAplEnds;
            }
            set
            {
                _DeleteRecordsWhenAplEnds = value;
                OnPropertyChanged("DeleteRecordsWhenAplEnds");

            }

        }

        /// <summary>
        /// Starts as an empty collection. Replacing it through the setter raises a change for the
        /// whole property, while adding or removing items raises only the collection's own events.
        /// </summary>
        private ObservableCollection<EditorAutosavedRecord> _editorAutosavedRecords = new ObservableCollection<EditorAutosavedRecord>();
        /// <summary>
        /// XmlIgnore keeps the records out of XmlSerializer output, so the options XML carries
        /// settings only.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<EditorAutosavedRecord> editorAutosavedRecords
        {
            get
            {
                return _editorAutosavedRecords;
            }
            set
            {
                _editorAutosavedRecords = value;
                OnPropertyChanged("editorAutosavedRecords");

            }

        }

        /// <summary>
        /// Default age limit of 30 days; like Frequency, it has no range check.
        /// </summary>
        private int _DeleteWhenOlderThanNDays = 30;
        public int DeleteWhenOlderThanNDays
        {
            get
            {
                return _DeleteWhenOlderThanNDays;
            }
            set
            {
                _DeleteWhenOlderThanNDays = value;
                OnPropertyChanged("DeleteWhenOlderThanNDays");

            }

        }




        /// <summary>
        /// XmlSerializer needs this parameterless constructor to build instances on read; fields
        /// keep their initializer defaults.
        /// </summary>
        public EditorAutosaveOptions() { }

        public static EditorAutosaveOptions GetEditorAutosaveOptions(XElement xEltMain, EditorAutosaveOptions editorAutosaveOptions)
        {
            // Element looks only at direct children with this exact name and returns the first
            // one, so if SetEditorAutosaveOptions ran twice on the same root, the earlier copy
            // wins.
            XElement x = xEltMain.Element("EditorAutosaveOptions");
            if (x == null)
            {
                // Returns the caller's fallback unchanged, which may itself be null.
                return editorAutosaveOptions;
            }
            else
            {

                // Builds a fresh instance from the element's text; the fallback is discarded, not
                // merged.
                return EditorAutosaveOptions.DeSerializeFromXML(x.ToString());
            }
        }
        public static XElement SetEditorAutosaveOptions(XElement xEltRoot, EditorAutosaveOptions arg)
        {
            // Round-trips through a string so the serialized options become an XElement that can
            // be attached to the root.
            XElement xEltMain = XElement.Parse(EditorAutosaveOptions.SerializeToXML(arg), LoadOptions.PreserveWhitespace);
            // Adds without removing any existing options element, so repeated calls leave
            // duplicate children.
            xEltRoot.Add(xEltMain);

            // The root is changed in place; returning it only allows chaining.
            return xEltRoot;
        }

        public static string SerializeToXML(EditorAutosaveOptions wp)
        {
            return Tools.SerializeToXML<EditorAutosaveOptions>(wp);

        }
        public static EditorAutosaveOptions DeSerializeFromXML(string s)
        {
            return Tools.DeSerializeFromXML<EditorAutosaveOptions>(s);

        }

        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        }
    }
}
