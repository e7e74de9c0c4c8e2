/*
 * Records one toolbar's position as a name plus band and band index numbers, with each setter
 * raising PropertyChanged so bound views update. The static helpers convert one such record to and
 * from XML through the shared serializer helpers.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using AlbeTix.XMLTools;

namespace AlbeTix.SessionConfigOpts
{
    public class ToolbarInfo : INotifyPropertyChanged


    {
        /// <summary>
        /// No defaults: a new instance has a null name and a band and index of zero until set.
        /// </summary>
        private string _ToolbarName;
        private int _ToolbarBand;
        private int _ToolbarBandIndex;

        public ToolbarInfo()
        {
        }



        public string ToolbarName
        {
            get
            {
                return _ToolbarName;
            }
            set
            {
                _ToolbarName = value;
                OnPropertyChanged(nameof(ToolbarName));
            }
        }

        public int ToolbarBand
        {
            get
            {
                return _ToolbarBand;
            }
            set
            {
                _ToolbarBand = value;
                OnPropertyChanged(nameof(ToolbarBand));
            }
        }

        public int ToolbarBandIndex
        {
            get
            {
                return _ToolbarBandIndex;
            }
            set
            {
                _ToolbarBandIndex = value;
                OnPropertyChanged(nameof(ToolbarBandIndex));
            }
        }


        /// <summary>
        /// Serializes a single record. Inside a tray, the same public properties are written as
        /// items of ToolbarInfoColl.
        /// </summary>
        public static string SerializeToXML(ToolbarInfo asco)
        {
            return Tools.SerializeToXML(asco);
        }
        public static ToolbarInfo DeSerializeFromXML(string s)
        {
            return Tools.DeSerializeFromXML<ToolbarInfo>(s);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
