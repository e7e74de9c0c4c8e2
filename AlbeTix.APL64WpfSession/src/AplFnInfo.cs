/*
 * Holds one function's statement text, per-line info, name, prior name and index as bindable
 * properties. Each setter stores the value and raises PropertyChanged with the property's name,
 * even when the new value equals the old one.
 */
using AlbeTix.Common;
using BrideTo.Core;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace AlbeTix.APL64WpfSession
{
    public class AplFnInfo : INotifyPropertyChanged
    {
        string     _FnStmts;
        FnLineInfo[] _FnLinesInfo;
        string _FnName;
        string _PriorFnName;

        /// <summary>
        /// Starts at -1 until a caller assigns an index.
        /// </summary>
        int _FnIndex = -1;

        public AplFnInfo()
        {

        }

        public string FnStmts
        {
            get { return _FnStmts; }
            set
            {
                _FnStmts = value;
                this.OnPropertyChanged("FnStmts");
            }
        }
        public FnLineInfo[] FnLinesInfo
        {
            get { return _FnLinesInfo; }
            set
            {
                _FnLinesInfo = value;
                this.OnPropertyChanged("FnLinesInfo");
            }
        }
        public string FnName
        {
            get { return _FnName; }
            set
            {
                _FnName = value;
                this.OnPropertyChanged("FnName");
            }
        }
        public string PriorFnName
        {
            get { return _PriorFnName; }
            set
            {
                _PriorFnName = value;
                this.OnPropertyChanged("PriorFnName");
            }
        }

        public int FnIndex
        {
            get { return _FnIndex; }
            set
            {
                _FnIndex = value;
                this.OnPropertyChanged("FnIndex");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setters pass the name explicitly; if the argument is omitted, CallerMemberName supplies
        /// the calling member's name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
