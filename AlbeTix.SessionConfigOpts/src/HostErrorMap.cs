/*
 * Holds one mapping entry: a host type, an HResult and a host error number that together identify
 * an error, plus the message text and a HostMapUse switch. HostErrorMappings matches entries on
 * the first three values, and GetHostErrorMaps skips any entry whose HostMapUse is false. Each
 * setter raises PropertyChanged with the property name.
 */
using System.Runtime.CompilerServices;

using AlbeTix.Common;
using AlbeTix.Common.Session;
using System.ComponentModel;

namespace AlbeTix.SessionConfigOpts
{
    [RegisterAs(Lifespan.Singleton)]
    public class HostErrorMap : INotifyPropertyChanged, IHostErrorMap
    {
        private HostTypes _HostType;
        private int _HResult;
        private int _HostErrorNo;
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string _HostMessage = "";
        /// <summary>
        /// Defaults to true, so a new entry takes part in lookups until it is switched off.
        /// </summary>
        private bool _HostMapUse = true;


        public HostErrorMap()
        {
        }


        public HostTypes HostType
        {
            get
            {
                return _HostType;
            }
            set
            {
                _HostType = value;
                OnPropertyChanged(nameof(HostType));
            }
        }


        public int HResult
        {
            get
            {
                return _HResult;
            }
            set
            {
                _HResult = value;
                OnPropertyChanged(nameof(HResult));
            }
        }

        public int HostErrorNo
        {
            get
            {
                return _HostErrorNo;
            }
            set
            {
                _HostErrorNo = value;
                OnPropertyChanged(nameof(HostErrorNo));
            }
        }
        public string HostMessage
        {
            get
            {
                return _HostMessage;
            }
            set
            {
                _HostMessage = value;
                OnPropertyChanged(nameof(HostMessage));
            }
        }

        public bool HostMapUse
        {
            get
            {
                return _HostMapUse;
            }
            set
            {
                _HostMapUse = value;
                OnPropertyChanged(nameof(HostMapUse));
            }
        }

        /// <summary>
        /// Serialized as a plain XML element by the shared helpers. HostErrorMappings also reads
        /// and writes entries with its own XmlSerializer for this type.
        /// </summary>
        public static string SerializeToXML(HostErrorMap wp)
        {
            return XMLTools.Tools.SerializeToXML(wp);
        }
        public static HostErrorMap DeSerializeFromXML(string s)
        {
            return XMLTools.Tools.DeSerializeFromXML<HostErrorMap>(s);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
