/*
 * Holds per-instance settings for the CSE as bindable properties and moves them to and from XML.
 * Each backed setter stores its value and then raises PropertyChanged with the property's name.
 * SetCseInstanceOptions appends the serialized options under a root element, GetCseInstanceOptions
 * reads them back or returns a fallback, and DeepClone copies an object by serializing it and
 * deserializing the text through Tools.
 */
using AlbeTix.XMLTools;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace AlbeTix.CseOptions
{
    // Options that are passed to the CSE instance (1 per instance).
    // It doesn't include options that are passed along with the command
    // (e.g., a timeout value is passed as an argument)
    public class CseInstanceOptions : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Starts with zero rows and two columns; being XmlIgnore, it is left out of an
        /// XmlSerializer round trip, so a rebuilt object holds this empty array again.
        /// </summary>
        [XmlIgnore]
        public string[,] ReplaceString { get; set; } = new string[0,2];

        private bool _ReturnOnError;
        private bool _TrackEvents;
        private int _CsePortNum = 10999;
        private bool _Transpose = true;
        private bool _Unicode = true;

        public int CsePortNum
        {
            get
            {
                return _CsePortNum;
            }
            set
            {
                _CsePortNum = value;
                OnPropertyChanged(nameof(CsePortNum));
            }
        }

        public bool ReturnOnError
        {
            get
            {
                return _ReturnOnError;
            }
            set
            {
                _ReturnOnError = value;
                OnPropertyChanged(nameof(ReturnOnError));
            }
        }

        public bool TrackEvents
        {
            get
            {
                return _TrackEvents;
            }
            set
            {
                _TrackEvents = value;
                OnPropertyChanged(nameof(TrackEvents));
            }
        }

        /// <summary>
        /// Marked XmlIgnore, so it is not saved with the other options, and after an XmlSerializer
        /// round trip it holds the field initializer, true.
        /// </summary>
        [XmlIgnore]
        public bool Transpose
        {
            get
            {
                return _Transpose;
            }
            set
            {
                _Transpose = value;
                OnPropertyChanged(nameof(Transpose));
            }
        }

        public bool Unicode
        {
            get
            {
                return _Unicode;
            }
            set
            {
                _Unicode = value;
                OnPropertyChanged(nameof(Unicode));
            }
        }
        public bool UseReplStr { get; set; }

        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        /// <summary>
        /// Only the first direct child named CseInstanceOptions is read; when there is none, the
        /// fallback argument itself is returned, not a copy, so later edits change the caller's
        /// object.
        /// </summary>
        public static CseInstanceOptions GetCseInstanceOptions(XElement xEltMain, CseInstanceOptions cseInstanceOptions)
        {
            var xElt = xEltMain.Element("CseInstanceOptions");
            if (xElt == null)
            {
                return cseInstanceOptions;
            }
            else
            {
                return DeSerializeFromXML(xElt.ToString());
            }
        }
        // When we don't use DeepClone, nested objects (like lists) are the same instance!?
        public static CseInstanceOptions DeepClone(CseInstanceOptions defaultCseInstanceOptions)
        {
            var doClone = CseInstanceOptions.DeSerializeFromXML(CseInstanceOptions.SerializeToXML(defaultCseInstanceOptions));
            // Whatever the source held, the copy's ReplaceString is reset to an empty array with
            // zero rows and two columns.
            doClone.ReplaceString = new string[0, 2];
            return doClone;
        }


        /// <summary>
        /// Changes xEltRoot in place by adding the serialized options as a new child and returns
        /// that same root, so calling it twice leaves two such children.
        /// </summary>
        public static XElement SetCseInstanceOptions(XElement xEltRoot, CseInstanceOptions arg)
        {
            XElement xElt = XElement.Parse(SerializeToXML(arg),LoadOptions.PreserveWhitespace);
            xEltRoot.Add(xElt);
            return xEltRoot;
        }


        public static string SerializeToXML(CseInstanceOptions aso)
        {
            return Tools.SerializeToXML(aso);
        }
        public static CseInstanceOptions DeSerializeFromXML(string s)
        {
            return Tools.DeSerializeFromXML<CseInstanceOptions>(s);
        }
    }
}
