using System;
using System.Xml.Serialization;
using System.IO;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using BrideTo.Core;

namespace AlbeTix.APL64WpfSession
{
    public partial class WinAplSessionLogOptions : Window, INotifyPropertyChanged
    {
        #region public logic
        /// <summary>
        /// Callers set APLSessionLogOptions, ProductName, aplSessionOptions and winStates before
        /// showing the window. aplSessionLogOptions is the working copy the controls bind to.
        /// </summary>
        internal Apl apl { get; set; }

        /// <summary>
        /// APLSessionLogOptions
        /// </summary>
        public AplSessionLogOptions APLSessionLogOptions { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Product to use in message boxes, title bar
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// aplSessionLogOptions
        /// </summary>
        public AplSessionLogOptions aplSessionLogOptions
        {
            set
            {
                _aplSessionLogOptions = value;
                OnPropertyChanged("aplSessionLogOptions");
            }
            get
            {
                return _aplSessionLogOptions;
            }
        }
        /// <summary>
        /// This stays null until activation builds the copy. Browse and OK depend on activation
        /// having run first.
        /// </summary>
        private AplSessionLogOptions _aplSessionLogOptions;

        /// <summary>
        /// aplSessionOptions
        /// </summary>
        public AplSessionOptions aplSessionOptions
        {
            set
            {
                _aplSessionOptions = value;
                OnPropertyChanged("aplSessionOptions");
                ToolTipBehavior.SetToolTipBehavior(this, value);
            }
            get
            {
                return _aplSessionOptions;
            }
        }
        private AplSessionOptions _aplSessionOptions;

        /// <summary>
        /// saved window states
        /// </summary>
        public WinStates winStates { set; get; } = new WinStates();

        #endregion  // public fields

        public WinAplSessionLogOptions()
        {
            InitializeComponent();
        }

        #region window events

        /// <summary>
        /// This runs only once. Building the copy again on a later activation would throw away the
        /// user's pending edits.
        /// </summary>
        private void winAplSessionLogOptions_OnActivated(object sender, EventArgs e)
        {
            // Note: Binding isn't immediate. The thread needs to complete the object construction before binding occurs. So bind on activation.
            //       During constrution, and until binding occurs, the UI will only be able to pick up bindings to static properties.
            //
            // de-register this event handler
            winAplSessionLogOptions.Activated -= winAplSessionLogOptions_OnActivated;

            // set the data context to this class for display
            DataContext = this;

            #region  init the Title banner

            Title = ProductName + ": APL Session Log Options";

            #endregion  // init the Title banner

            #region restore window position, state and size

            winStates = WinStates.Init_WinStates(winStates, this, Name, false);   // last parameter - window is never a child
            #endregion  // restore window state

            #region init session log controls with current settings

            // make this local variable a deep copy of APLSessionLogOptions by serializing then deserializing APLSessionLogOptions
            // this is because changes to the session log options set (via bindings) are processed by APL immediately (e.g., active session log)
            string tmpXML = AplSessionLogOptions.SerializeToXML(APLSessionLogOptions);
            // Edits go to this copy only. The caller's object is untouched until OK, so Cancel or
            // the X leaves the live log settings as they were.
            aplSessionLogOptions = AplSessionLogOptions.DeSerializeFromXML(tmpXML);        // local variable is a copy of APLSessionLogOptions

            #endregion  / init log options controls with current settings

            ToolTipBehavior.ResetToolTipBehavior(this);
        }

        private void winAplSessionLogOptions_OnClosing(object sender, CancelEventArgs e)
        {
            winStates.GetSet_WinState(Name, false, new WinState(this, Name), true);
        }

        #endregion  // window events

        #region control events

        private void bnBrowseLogFilePath_OnClick(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowserDlg.Description = "APL Session Log File Path";
            // Starts the folder picker at the current path. Only an OK result replaces it, so
            // cancelling keeps the old value.
            folderBrowserDlg.SelectedPath = aplSessionLogOptions.AplSessionLogFilePath;
            folderBrowserDlg.ShowNewFolderButton = true;

            if (folderBrowserDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                aplSessionLogOptions.AplSessionLogFilePath = folderBrowserDlg.SelectedPath;
            }
        }



        private void bnOK_OnClick(object sender, RoutedEventArgs e)
        {
            // Hands back the edited copy as a new instance rather than copying fields into the
            // original. The caller must read APLSessionLogOptions after the dialog closes.
            APLSessionLogOptions = aplSessionLogOptions;
            Close();
        }

        private void bnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion  // control events
    }
}
