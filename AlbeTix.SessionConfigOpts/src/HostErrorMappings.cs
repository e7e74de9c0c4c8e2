/*
 * Keeps the user's host error mappings alongside a built-in list of defaults, and GetHostErrorMaps
 * merges the two for one host type. There, a user entry with the same host type, HResult and host
 * error number replaces the matching default. Only the user collection goes to XML: the defaults
 * are marked XmlIgnore and rebuilt by the field initializer in every new instance. Custom ReadXml
 * and WriteXml store the user entries as HostErrorMap elements inside a HostErrorMapColl wrapper.
 * GetHostErrorMappings and SetHostErrorMappings place the whole object as a HostErrorMappings
 * child of a settings tree.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using AlbeTix.Common.Session;

namespace AlbeTix.SessionConfigOpts
{
    public class HostErrorMappings : IXmlSerializable
    {
        private ObservableCollection<IHostErrorMap> _HostErrorMapColl = new ObservableCollection<IHostErrorMap>();
        /// <summary>
        /// Built-in entries, all for HostTypes.File. Some share an HResult but differ in host error
        /// number, so an entry is identified by both values together, as GetHostErrorMaps does.
        /// </summary>
        private ObservableCollection<IHostErrorMap> _DefaultHostErrorMapColl = new ObservableCollection<IHostErrorMap> {
          new SessionConfigOpts.HostErrorMap() { HostType = HostTypes.File, HResult = -2147024816, HostErrorNo = 1018, HostMessage = "XFHOST ERROR _sopen 1018 17 80 The file exists." }
        , new SessionConfigOpts.HostErrorMap() { HostType = HostTypes.File, HResult = -2147024773, HostErrorNo = 1018, HostMessage = "XFHOST ERROR CreateNew 1018 0 -2147024773 The filename, directory name, or volume label syntax is incorrect." }
        , new SessionConfigOpts.HostErrorMap() { HostType = HostTypes.File, HResult = -2147024864, HostErrorNo = 1005, HostMessage = "XFHOST ERROR _sopen 1005 13 32 The process cannot access the file because it is being used by another process." }
        , new SessionConfigOpts.HostErrorMap() { HostType = HostTypes.File, HResult = -2147024894, HostErrorNo = 1005, HostMessage = "XFHOST ERROR _sopen 1005 2 2 The system cannot find the file specified." }
        , new SessionConfigOpts.HostErrorMap() { HostType = HostTypes.File, HResult = -2147024891, HostErrorNo = 1006, HostMessage = "XFHOST ERROR _sopen 1006 13 5 Access is denied." }
        , new SessionConfigOpts.HostErrorMap() { HostType = HostTypes.File, HResult = -2147024864, HostErrorNo = 1027, HostMessage = "HOST ERROR MoveFile 1026 17 32 The process cannot access the file because it is being used by another process." }
        , new SessionConfigOpts.HostErrorMap() { HostType = HostTypes.File, HResult = -2147024713, HostErrorNo = 1027, HostMessage = "XFHOST ERROR MoveFile 1026 13 183 Cannot create a file when that file already exists." }
        , new SessionConfigOpts.HostErrorMap() { HostType = HostTypes.File, HResult = -2147024816, HostErrorNo = 1010, HostMessage = "XFHOST ERROR _sopen 1010 17 80 The file exists." }
        , new SessionConfigOpts.HostErrorMap() { HostType = HostTypes.File, HResult = -2147024893, HostErrorNo = 4017, HostMessage = "HOST ERROR _chdrive 4001 0 3 The system cannot find the path specified." }
        , new SessionConfigOpts.HostErrorMap() { HostType = HostTypes.File, HResult = -2147024773, HostErrorNo = 4040, HostMessage = "XFHOST ERROR FindFirstFile 1 0 123 The filename, directory name, or volume label syntax is incorrect." }
        , new SessionConfigOpts.HostErrorMap() { HostType = HostTypes.File, HResult = -2147024773, HostErrorNo = 4041, HostMessage = "XFHOST ERROR FindFirstFile 1 0 123 The filename, directory name, or volume label syntax is incorrect." }
        };

        public HostErrorMappings()
        {
        }

        /// <summary>
        /// Returns the passed fallback when the settings tree has no HostErrorMappings child.
        /// Otherwise it returns a new object filled through ReadXml.
        /// </summary>
        public static HostErrorMappings GetHostErrorMappings(XElement xEltMain, HostErrorMappings hostErrorMappings)

        {
            HostErrorMappings result;
            XElement xEltResult = xEltMain.Element("HostErrorMappings");
            if (xEltResult == null)
            {
                result = hostErrorMappings;
            }
            else
            {
                result = DeSerializeFromXML(xEltResult.ToString());
            }

            return result;
        }

        /// <summary>
        /// Appends under the root and returns that same root. WriteXml supplies only the content
        /// inside the HostErrorMappings element.
        /// </summary>
        public static XElement SetHostErrorMappings(XElement xEltRoot, HostErrorMappings arg)
        {
            XElement xHostErrorMappings = XElement.Parse(SerializeToXML(arg), LoadOptions.PreserveWhitespace);
            xEltRoot.Add(xHostErrorMappings);
            return xEltRoot;
        }

        public ObservableCollection<IHostErrorMap> HostErrorMapColl
        {
            get
            {
                return _HostErrorMapColl;
            }
            set
            {
                _HostErrorMapColl = value;
                OnPropertyChanged(nameof(HostErrorMapColl));
            }
        }


        /// <summary>
        /// Each read returns a new collection, so adding to or removing from it leaves the stored
        /// defaults alone, though the entries themselves are shared. XmlIgnore keeps the defaults
        /// out of saved settings.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<IHostErrorMap> DefaultHostErrorMapColl
        {
            get
            {
                return new ObservableCollection<IHostErrorMap>(_DefaultHostErrorMapColl.Distinct());
            }
            set
            {
                _DefaultHostErrorMapColl = value;
                OnPropertyChanged(nameof(DefaultHostErrorMapColl));
            }
        }

        /// <summary>
        /// User entries of the given type that are switched on come first, then each switched-on
        /// default of that type that no user entry overrides. A user entry overrides a default when
        /// HostType, HResult and HostErrorNo all match, even if its own HostMapUse is false.
        /// Example: a user entry (File, -2147024816, 1018, HostMapUse false) is itself skipped and
        /// also hides the default with 1018. The default (File, -2147024816, 1010) still appears.
        /// </summary>
        public ObservableCollection<IHostErrorMap> GetHostErrorMaps(HostTypes hostType)
        {
            ObservableCollection<IHostErrorMap> thisHostErrorMapColl = new ObservableCollection<IHostErrorMap>();
            foreach (IHostErrorMap hem in HostErrorMapColl)
            {
                if (hem.HostType == hostType && hem.HostMapUse == true)
                {
                    thisHostErrorMapColl.Add(hem);
                }
            }

            foreach (IHostErrorMap dhem in DefaultHostErrorMapColl)
            {
                if (dhem.HostMapUse == true && dhem.HostType == hostType)
                {
                    if (this.HostErrorMapColl.Count == 0 || !this.HostErrorMapColl.Any(elt => elt.HResult == dhem.HResult && elt.HostErrorNo == dhem.HostErrorNo && elt.HostType == dhem.HostType ))
                    {
                        thisHostErrorMapColl.Add(dhem);
                    }
                }
            }

            return thisHostErrorMapColl;
        }

        public static string SerializeToXML(HostErrorMappings wp)
        {
            return XMLTools.Tools.SerializeToXML(wp);
        }
        public static HostErrorMappings DeSerializeFromXML(string s)
        {
            return XMLTools.Tools.DeSerializeFromXML<HostErrorMappings>(s);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")

        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {

            // The reader starts on the HostErrorMappings element, which ReadXml must consume
            // itself, from start tag through end tag.
            reader.ReadStartElement("HostErrorMappings");
            // Recorded before reading, because ReadStartElement on a self-closing HostErrorMapColl
            // consumes it whole and leaves no end tag to read.
            bool collIsEmpty = reader.IsStartElement("HostErrorMapColl") && reader.IsEmptyElement;
            reader.ReadStartElement("HostErrorMapColl");
            while (reader.IsStartElement("HostErrorMap"))
            {
                XmlSerializer xSerializer = new XmlSerializer(typeof(SessionConfigOpts.HostErrorMap));
                // Entries are appended to the existing list, which is empty on a newly created
                // instance. Deserialize moves the reader past each HostErrorMap element.
                this._HostErrorMapColl.Add((IHostErrorMap)xSerializer.Deserialize(reader));

            }
            if (!collIsEmpty)
            {
                reader.ReadEndElement();
            }
            reader.ReadEndElement();

        }

        /// <summary>
        /// Writes only the content, because the serializer has already opened the HostErrorMappings
        /// element. Each entry is written as a HostErrorMap element inside the wrapper, which is
        /// the layout ReadXml expects.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("HostErrorMapColl");
            {
                foreach (IHostErrorMap temp in _HostErrorMapColl)
                {
                    SessionConfigOpts.HostErrorMap xTemp = temp as SessionConfigOpts.HostErrorMap;

                    XmlSerializer xSerializer = new XmlSerializer(typeof(SessionConfigOpts.HostErrorMap));

                    xSerializer.Serialize(writer, xTemp);
                }
                writer.WriteEndElement();
            }
        }
    }
}
