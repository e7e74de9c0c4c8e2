/*
 * Names a set of toolbar trays and holds them as an observable collection of ToolbarTrayInfo, one
 * level between ToolBarTraysInfoForAPL64 and the individual trays. Setters raise PropertyChanged,
 * and the static helpers turn an instance into XML text and back.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using AlbeTix.XMLTools;

namespace AlbeTix.SessionConfigOpts
{
    public class ToolbarTraysInfo : INotifyPropertyChanged

    {
        /// <summary>
        /// Null until set; nothing here gives it a default.
        /// </summary>
        private string _ToolbarTraysName;

        /// <summary>
        /// Created empty with each instance, so trays can be added without first assigning a
        /// collection.
        /// </summary>
        private ObservableCollection<ToolbarTrayInfo> _ToolbarTraysColl = new ObservableCollection<ToolbarTrayInfo>();

        public ToolbarTraysInfo()
        {
        }



        public string ToolbarTraysName
        {
            get
            {
                return _ToolbarTraysName;
            }
            set
            {
                _ToolbarTraysName = value;
                OnPropertyChanged(nameof(ToolbarTraysName));
            }
        }

        public ObservableCollection<ToolbarTrayInfo> ToolbarTraysColl
        {
            get
            {
                return _ToolbarTraysColl;
            }
            set
            {
                _ToolbarTraysColl = value;
                OnPropertyChanged(nameof(ToolbarTraysColl));
            }
        }


        /// <summary>
        /// The output includes the whole nested tree of trays and their toolbars, since the
        /// collections are public read-write properties.
        /// </summary>
        public static string SerializeToXML(ToolbarTraysInfo asco)
        {
            return Tools.SerializeToXML(asco);
        }
        public static ToolbarTraysInfo DeSerializeFromXML(string s)
        {
            return Tools.DeSerializeFromXML<ToolbarTraysInfo>(s);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
