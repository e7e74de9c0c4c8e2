using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using AlbeTix.WpfDataGridTools;
using AlbeTix.WpfVisualTreeTools;
using BrideTo.Core;
using BrideTo.Data;

namespace AlbeTix.APL64WpfSession
{
    // Interaction logic for WinAplUserToolArgs.xaml
    
    public partial class WinAplUserToolArgs : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Read by the caller after close. Only BnOK sets it to true, so the X or Escape count as
        /// cancel.
        /// </summary>
        public bool UserClickedOK = false;

        #region public fields

        #region events and methods

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion  // events and methods

        /// <summary>
        /// Product to use in message boxes, title bar
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// _aplUserTool (private) and aplUserTool (public get/set)
        /// </summary>
        private AplUserTool _aplUserTool;
        public AplUserTool aplUserTool
        {
            set
            {
                _aplUserTool = value;
                OnPropertyChanged("aplUserTool");
            }
            get
            {
                return _aplUserTool;
            }
        }

        /// <summary>
        /// _aplSessionOptions (private) and aplSessionOptions (public get/set)
        /// </summary>
        private AplSessionOptions _aplSessionOptions;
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

        /// <summary>
        /// _aplUserTools (private) and aplUserTools (get/set)
        /// </summary>
        private AplUserTools _aplUserTools = new AplUserTools();
        public AplUserTools aplUserTools
        {
            set
            {
                _aplUserTools = value;
                OnPropertyChanged("aplUserTools");
            }
            get
            {
                return _aplUserTools;
            }
        }

        /// <summary>
        /// saved window states
        /// </summary>
        public WinStates winStates { set; get; } = new WinStates();

        #endregion  // public fields

        #region private fields

        /// <summary>
        /// Set by the caller before showing the window. It is only displayed, and only when the
        /// action text contains ∇.
        /// </summary>
        public string currentSelection = "";

        #endregion  // private fields

        #region constructor

        public WinAplUserToolArgs()
        {
            InitializeComponent();
        }

        #endregion  // constructor

        #region window events

        /// <summary>
        /// This runs once. aplUserTool must already be set, because the title and visibility checks
        /// below dereference it and its text fields.
        /// </summary>
        private void WinAplUserToolArgs_OnActivated(object sender, EventArgs e)
        {
            // Note: Binding isn't immediate. The thread needs to complete the object construction before binding occurs. So bind on activation.
            //       During constrution, and until binding occurs, the UI will only be able to pick up bindings to static properties.
            //
            // de-register this event handler
            winUserToolArgs.Activated -= WinAplUserToolArgs_OnActivated;

            // set the data context to this class for display
            DataContext = this;

            ToolTipBehavior.ResetToolTipBehavior(this);

            #region  init the Title banner

            Title = ProductName + ": " + aplUserTool.AplUserToolMenuText;

            #endregion  // init the Title banner

            #region restore window position, state and size

            winStates = WinStates.Init_WinStates(winStates, this, Name, false);   // false = value passed is not a child window
            #endregion  // restore window state

            #region headers and text box

            // if no text in description, hide textBoxDocumentation (borderToolDoc will collapse around it)
            if (aplUserTool.AplUserToolDocumentation.Length == 0)
            {
                textBoxDocumentation.Visibility = Visibility.Collapsed;
            }
            // initialize text boxes with currentSelection
            textBlockCurrentSelection.Text = currentSelection;

            // if action doesn't use tool arguments and current selection hide spCurrentSelection (the grid row will collapse around it)
            // if action doesn't use action text selection (not having a ∇ in it)
            if (aplUserTool.AplUserToolActionText.Contains("∇") == false)
            {
                spCurrentSelection.Visibility = Visibility.Collapsed;
            }
            #endregion  // headers and text box

            #region focus on first user input

            // if action uses the argument currentSelection focus on cell 0 (first block of APL code)
            if (aplUserTool.AplUserToolActionText.Contains("⍵"))
            {
                // Row 0 may not be generated yet, or the grid may have no rows. Failures are
                // swallowed, which just leaves focus where it is.
                try
                {
                    UcAplTextBoxWithTextBinding ucTbox = dgUserToolArgs.GetRow(0).GetVisualChild<UcAplTextBoxWithTextBinding>();
                    if (ucTbox != null)
                        Keyboard.Focus(ucTbox.APLTextEditor.TextArea);
                }
                catch { }
            }
            #endregion  // focus on first user input
        }

        private void BnOK_OnClick(object sender, RoutedEventArgs e)
        {
            UserClickedOK = true;
            Close();
        }

        private void WinAplUserToolArgs_OnClosing(object sender, CancelEventArgs e)
        {
            winStates.GetSet_WinState(Name, false, new WinState(this, Name), true);
        }

        /// <summary>
        /// IsCancel closes the window by itself, so Close is not called here.
        /// </summary>
        private void BnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            UserClickedOK = false;
        }

        #endregion  // window events
    }
}
