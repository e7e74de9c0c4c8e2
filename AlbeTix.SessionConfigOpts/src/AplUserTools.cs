/*
 * Collects the user tools together with two prompt options and moves the whole set in and out of
 * an AplUserTools child element of a settings XML tree. GetAplUserTools reads that element back
 * through the XML serializer helpers, and SetAplUserTools serializes the object and appends it
 * under a root. Tools are held in an observable collection so bound views see additions and
 * removals.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using AlbeTix.XMLTools;
using System.Xml.Linq;


namespace AlbeTix.SessionConfigOpts
{
    public class AplUserTools : INotifyPropertyChanged

    {

        private bool _PromptIncludesToolActionText;
        private bool _PromptIncludesToolDocumentation;

        private ObservableCollection<AplUserTool> _AplUserToolsColl = new ObservableCollection<AplUserTool>();


        public AplUserTools()
        {
        }

        /// <summary>
        /// Only the direct child named AplUserTools is examined. If it is absent, the passed-in
        /// fallback is returned unchanged, possibly null.
        /// </summary>
        public static AplUserTools GetAplUserTools(XElement xEltMain, AplUserTools aplUserTools)

        {
            AplUserTools result;
            XElement xEltResult = xEltMain.Element("AplUserTools");
            if (xEltResult == null)
            {
                result = aplUserTools;
            }
            else
            {
                result = DeSerializeFromXML(xEltResult.ToString());
            }

            return result;
        }


        /// <summary>
        /// The root is changed in place and returned for chaining. Calling this twice appends two
        /// AplUserTools elements, and GetAplUserTools then reads only the first.
        /// </summary>
        public static XElement SetAplUserTools(XElement xEltRoot, AplUserTools arg)
        {
            XElement xAplUserTools = XElement.Parse(SerializeToXML(arg), LoadOptions.PreserveWhitespace);
            xEltRoot.Add(xAplUserTools);
            return xEltRoot;
        }


        /// <summary>
        /// Plain flags, saved with the tools in the same XML element.
        /// </summary>
        public bool PromptIncludesToolActionText
        {
            get
            {
                return _PromptIncludesToolActionText;
            }
            set
            {
                _PromptIncludesToolActionText = value;
                OnPropertyChanged(nameof(PromptIncludesToolActionText));
            }
        }

        public bool PromptIncludesToolDocumentation
        {
            get
            {
                return _PromptIncludesToolDocumentation;
            }
            set
            {
                _PromptIncludesToolDocumentation = value;
                OnPropertyChanged(nameof(PromptIncludesToolDocumentation));
            }
        }

        public ObservableCollection<AplUserTool> AplUserToolsColl
        {
            get
            {
                return _AplUserToolsColl;
            }
            set
            {
                _AplUserToolsColl = value;
                OnPropertyChanged(nameof(AplUserToolsColl));
            }
        }

        public static string SerializeToXML(AplUserTools wp)
        {
            return Tools.SerializeToXML(wp);
        }
        public static AplUserTools DeSerializeFromXML(string s)
        {
            return Tools.DeSerializeFromXML<AplUserTools>(s);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

    }
}
