/*
 * Holds print settings as bindable properties that raise PropertyChanged when set: syntax
 * coloring, four page margins and a switch for a printer message. GetAplPrintOptions reads them
 * from an AplPrintOptions child of an XML settings tree, and SetAplPrintOptions appends them to
 * one. Both go through the static XML helpers that delegate to Tools.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace AlbeTix.SessionConfigOpts
{
    public class AplPrintOptions : INotifyPropertyChanged
    {
        private bool _PrintSyntaxColor = true;
        /// <summary>
        /// The margin defaults apply until a setter or a load replaces them; no setter checks the
        /// value it is given.
        /// </summary>
        private int _LeftMargin = 75;
        private int _TopMargin = 75;
        private int _RightMargin = 50;
        private int _BottomMargin = 50;
        private bool _ShowMsgIfPrinterIsNotXpsCompatible = true;

        public AplPrintOptions() { }

        /// <summary>
        /// Unlike the find-options loader, the fallback returns the supplied default unchanged.
        /// When the element is found, a newly deserialized object replaces the default completely.
        /// xEltMain must not be null, because Element is called on it directly.
        /// </summary>
        public static AplPrintOptions GetAplPrintOptions(XElement xEltMain, AplPrintOptions aplPrintOptions)
        {
            AplPrintOptions oResult;

            XElement xEltWorkspaces = xEltMain.Element("AplPrintOptions");
            if (xEltWorkspaces == null)
            {
                // no AplPrintOptions object: use default
                oResult = aplPrintOptions;
            }
            else
            {
                oResult = DeSerializeFromXML(xEltWorkspaces.ToString());
            }

            return oResult;
        }

        /// <summary>
        /// Appends one new AplPrintOptions child to xEltRoot and returns that same root. Only the
        /// first such child is read back by GetAplPrintOptions. PreserveWhitespace keeps
        /// whitespace-only text when the serialized string is parsed.
        /// </summary>
        public static XElement SetAplPrintOptions(XElement xEltRoot, AplPrintOptions arg)
        {
            XElement xElt = XElement.Parse(SerializeToXML(arg), LoadOptions.PreserveWhitespace);
            xEltRoot.Add(xElt);

            return xEltRoot;
        }

        public bool PrintSyntaxColor
        {
            get
            {
                return _PrintSyntaxColor;
            }
            set
            {
                _PrintSyntaxColor = value;
                OnPropertyChanged("PrintSyntaxColor");
            }
        }

        public int LeftMargin
        {
            get
            {
                return _LeftMargin;
            }
            set
            {
                _LeftMargin = value;
                OnPropertyChanged("LeftMargin");
            }
        }

        public int TopMargin
        {
            get
            {
                return _TopMargin;
            }
            set
            {
                _TopMargin = value;
                OnPropertyChanged("TopMargin");
            }
        }

        public int RightMargin
        {
            get
            {
                return _RightMargin;
            }
            set
            {
                _RightMargin = value;
                OnPropertyChanged("RightMargin");
            }
        }

        public int BottomMargin
        {
            get
            {
                return _BottomMargin;
            }
            set
            {
                _BottomMargin = value;
                OnPropertyChanged("BottomMargin");
            }
        }

        public bool ShowMsgIfPrinterIsNotXpsCompatible
        {
            get
            {
                return _ShowMsgIfPrinterIsNotXpsCompatible;
            }
            set
            {
                _ShowMsgIfPrinterIsNotXpsCompatible = value;
                OnPropertyChanged("ShowMsgIfPrinterIsNotXpsCompatible");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public static string SerializeToXML(AplPrintOptions aso)
        {
            return AlbeTix.XMLTools.Tools.SerializeToXML<AplPrintOptions>(aso);
        }

        public static AplPrintOptions DeSerializeFromXML(string s)
        {
            return AlbeTix.XMLTools.Tools.DeSerializeFromXML<AplPrintOptions>(s);
        }

    }
}
