/*
 * Holds a single integer debug flag that raises PropertyChanged when set and is converted to and
 * from XML through the Tools helpers. GetAplDebugEventStopsOptions reads it from a child element
 * of a settings tree and falls back to a supplied instance, and SetAplDebugEventStopsOptions
 * appends its serialized form to a root element.
 */
using AlbeTix.XMLTools;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace AlbeTix.SessionConfigOpts
{
    public class AplDebugEventStopsOptions : INotifyPropertyChanged
    {

        int _DebugEventStopsFlag;
        public AplDebugEventStopsOptions()
        {
        }

        /// <summary>
        /// Looks only at direct children and takes the first one named AplDebugEventStopsOptions;
        /// when none exists, it returns the passed-in fallback object itself rather than a copy.
        /// </summary>
        public static AplDebugEventStopsOptions GetAplDebugEventStopsOptions(XElement xEltMain, AplDebugEventStopsOptions aplDebugEventStopsOptions)
        {
            AplDebugEventStopsOptions o;
            XElement? X = xEltMain.Element("AplDebugEventStopsOptions");
            if (X == null) { o = aplDebugEventStopsOptions; }
            else
                o = AplDebugEventStopsOptions.DeSerializeFromXML(X.ToString());
            return o;
        }

        // Add AplDebugEventStopsOptions section
        public static XElement SetAplDebugEventStopsOptions(XElement xEltRoot, AplDebugEventStopsOptions arg)
        {
            // Each call adds another child without removing any earlier one, and the reader above
            // uses only the first.
            XElement _Options = XElement.Parse(SerializeToXML(arg), LoadOptions.PreserveWhitespace);
            xEltRoot.Add(_Options);
            return xEltRoot;
        }

        public int DebugEventStopsFlag
        {
            get { return _DebugEventStopsFlag; }
            set { _DebugEventStopsFlag = value; OnPropertyChanged(); }
        }

        public static string SerializeToXML(AplDebugEventStopsOptions adeso)
        {
            return Tools.SerializeToXML(adeso);
        }

        public static AplDebugEventStopsOptions DeSerializeFromXML(string s)
        {
            return Tools.DeSerializeFromXML<AplDebugEventStopsOptions>(s);
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
