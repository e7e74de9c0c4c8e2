/*
 * Holds the status bar's bindable state: interpreter state, transient text, editor text, row and
 * column text, session history format, the Insert, Caps Lock and Num Lock flags, and the keyboard
 * definition name. Each setter raises PropertyChanged with the property's name, even if the value
 * did not change. The text fields start as empty strings, the three toggle flags start false, and
 * the keyboard definition starts as "EN-US". A binding therefore never sees null until a caller
 * sets one.
 */
using BrideTo.Data;
using ICSharpCode.AvalonEdit.Document;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace AlbeTix.APL64WpfSession
{
    public class AplStatusBarInfo : INotifyPropertyChanged
    {
        string      _InterpStateDesc = string.Empty;
        string      _TransientInfo = string.Empty;
        string      _EditorInfo = string.Empty;
        string      _RowAndColumnInfo = string.Empty;
        string      _SessionHistoryFormatDesc = string.Empty;
        bool        _InsertKeyMode = false;
        bool        _CapsLockMode = false;
        bool        _NumLockMode = false;
        /// <summary>
        /// Initial keyboard definition shown until a caller assigns another.
        /// </summary>
        string      _CurrKbdDefn = "EN-US";

        public AplStatusBarInfo()
        {
        }
        
        public string           InterpStateDesc
        {
            get { return _InterpStateDesc; }
            set
            {
                _InterpStateDesc   = value;
                this.OnPropertyChanged("InterpStateDesc");
            }
        }
        public string           TransientInfo
        {
            get { return _TransientInfo; }
            set
            {
                _TransientInfo     = value;
                this.OnPropertyChanged("TransientInfo");
            }
        }
        public string           EditorInfo
        {
            get { return _EditorInfo; }
            set
            {
                _EditorInfo        = value;
                this.OnPropertyChanged("EditorInfo");
            }
        }
        public string RowAndColumnInfo
        {
            get { return _RowAndColumnInfo; }
            set
            {
                _RowAndColumnInfo = value;
                this.OnPropertyChanged("RowAndColumnInfo");
            }
        }

        public string SessionHistoryFormatDesc
        {
            get { return _SessionHistoryFormatDesc; }
            set
            {
                _SessionHistoryFormatDesc = value;
                this.OnPropertyChanged("SessionHistoryFormatDesc");
            }
        }

        public bool InsertKeyMode
        {
            get { return _InsertKeyMode; }
            set
            {
                _InsertKeyMode = value;
                this.OnPropertyChanged("InsertKeyMode");
            }
        }

        public bool CapsLockMode
        {
            get { return _CapsLockMode; }
            set
            {
                _CapsLockMode = value;
                this.OnPropertyChanged("CapsLockMode");
            }
        }

        public bool NumLockMode
        {
            get { return _NumLockMode; }
            set
            {
                _NumLockMode = value;
                this.OnPropertyChanged("NumLockMode");
            }
        }

        public string CurrKbdDefn
        {
            get { return _CurrKbdDefn; }
            set
            {
                _CurrKbdDefn = value;
                this.OnPropertyChanged("CurrKbdDefn");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setters pass the name explicitly; if it is omitted, CallerMemberName supplies the
        /// caller's name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
