/*
 * Groups the toolbars of one named tray as an observable collection of ToolbarInfo, and sits
 * inside ToolbarTraysInfo in the saved layout. Both properties raise PropertyChanged when
 * replaced, and the static helpers convert a tray to and from XML.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using AlbeTix.XMLTools;

namespace AlbeTix.SessionConfigOpts
{
    public class ToolbarTrayInfo : INotifyPropertyChanged

    {
        private string _ToolbarTrayName;

        /// <summary>
        /// Starts empty rather than null, so items can be added to a new tray directly. Replacing
        /// it through the setter notifies bound views, while adding items raises only the
        /// collection's own events.
        /// </summary>
        private ObservableCollection<ToolbarInfo> _ToolbarInfoColl = new ObservableCollection<ToolbarInfo>();

        public ToolbarTrayInfo()
        {
        }



        public string ToolbarTrayName
        {
            get
            {
                return _ToolbarTrayName;
            }
            set
            {
                _ToolbarTrayName = value;
                OnPropertyChanged(nameof(ToolbarTrayName));
            }
        }

        public ObservableCollection<ToolbarInfo> ToolbarInfoColl
        {
            get
            {
                return _ToolbarInfoColl;
            }
            set
            {
                _ToolbarInfoColl = value;
                OnPropertyChanged(nameof(ToolbarInfoColl));
            }
        }


        public static string SerializeToXML(ToolbarTrayInfo asco)
        {
            return Tools.SerializeToXML(asco);
        }
        public static ToolbarTrayInfo DeSerializeFromXML(string s)
        {
            return Tools.DeSerializeFromXML<ToolbarTrayInfo>(s);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
