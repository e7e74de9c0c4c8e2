/*
 * Top of the saved toolbar layout: a collection of ToolbarTraysInfo groups, each holding named
 * trays of ToolbarInfo entries. GetToolBarTraysInfoForAPL64 reads it back from a
 * ToolBarTraysInfoForAPL64 child of a settings XML tree. SetToolBarTraysInfoForAPL64 appends it
 * there, and both use the shared XML serializer helpers.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using AlbeTix.XMLTools;
using System.Xml.Linq;

namespace AlbeTix.SessionConfigOpts
{
    public class ToolBarTraysInfoForAPL64 : INotifyPropertyChanged

    {
        private ObservableCollection<ToolbarTraysInfo> _ToolbarTraysInfosColl = new ObservableCollection<ToolbarTraysInfo>();

        public ToolBarTraysInfoForAPL64()
        {

        }

        /// <summary>
        /// Falls back to the given object when the child is missing. If several such children were
        /// appended, only the first is read.
        /// </summary>
        public static ToolBarTraysInfoForAPL64 GetToolBarTraysInfoForAPL64(XElement xEltMain, ToolBarTraysInfoForAPL64 toolBarTraysInfoForAPL64)
        {
            ToolBarTraysInfoForAPL64 result;
            XElement xEltResult = xEltMain.Element("ToolBarTraysInfoForAPL64");
            if (xEltResult == null)
            {
                result = toolBarTraysInfoForAPL64;
            }
            else
            {
                result = DeSerializeFromXML(xEltResult.ToString());
            }

            return result;
        }

        public static XElement SetToolBarTraysInfoForAPL64(XElement xEltRoot, ToolBarTraysInfoForAPL64 arg)
        {
            // Parsed with whitespace preserved and added to the root in place. The returned root
            // is the argument itself.
            XElement xToolBarTraysInfoForAPL64 = XElement.Parse(SerializeToXML(arg), LoadOptions.PreserveWhitespace);
            xEltRoot.Add(xToolBarTraysInfoForAPL64);
            return xEltRoot;
        }

        /// <summary>
        /// The setter swaps the whole collection and raises a notification. Adding items raises
        /// only the collection's own change events.
        /// </summary>
        public ObservableCollection<ToolbarTraysInfo> ToolbarTraysInfosColl
        {
            get
            {
                return _ToolbarTraysInfosColl;
            }
            set
            {
                _ToolbarTraysInfosColl = value;
                OnPropertyChanged(nameof(ToolbarTraysInfosColl));
            }
        }

        public static string SerializeToXML(ToolBarTraysInfoForAPL64 asco)
        {
            return Tools.SerializeToXML(asco);
        }
        public static ToolBarTraysInfoForAPL64 DeSerializeFromXML(string s)
        {
            return Tools.DeSerializeFromXML<ToolBarTraysInfoForAPL64>(s);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
