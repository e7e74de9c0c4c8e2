/*
 * Dialog that asks for a zero-based line number to jump to in a named target. The caller fills
 * NLines, CurrentLineN, TargetName, ProductName, winStates and aplSessionOptions before showing
 * it. The first Activated event turns those into the range label, the up-down maximum, the title
 * and the starting value, then binds the window to itself. OK copies the up-down value into
 * TargetLineN and sets ClickedOK, which the caller reads after the window closes, and Closing
 * hands the window's state to winStates.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using Xceed.Wpf.Toolkit;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for WinJumpToLine.xaml
    /// </summary>
    public partial class WinJumpToLine : Window, System.ComponentModel.INotifyPropertyChanged
    {
        private AplSessionOptions _aplSessionOptions;
        public WinJumpToLine()
        {
            InitializeComponent();
        }

        public WinStates winStates { set; get; }

        /// <summary>
        /// Setting the options also applies their tooltip settings to this window through
        /// ToolTipBehavior.
        /// </summary>
        public AplSessionOptions aplSessionOptions
        {
            set
            {
                _aplSessionOptions = value;
                OnPropertyChanged("aplSessionOptions");
                ToolTipBehavior.SetToolTipBehavior(this, value);
            }
            get { return _aplSessionOptions; }
        }

        public string TargetName { set; get; }
        public UIElement TargetControl { set; get; }
        private int _CurrentLineN;
        public int CurrentLineN
        {
            set
            {
                _CurrentLineN = value;
                OnPropertyChanged("CurrentLineN");
            }
            get { return _CurrentLineN; }
        }

        public int NLines { set; get; }
        private int? _TargetLineN;

        public int? TargetLineN
        {
            set
            {
                _TargetLineN = value;
                OnPropertyChanged("TargetLineN");
            }
            get { return _TargetLineN; }
        }

        private string _LineNumRange;

        public string LineNumRange
        {
            set
            {
                _LineNumRange = value;
                OnPropertyChanged("LineNumRange");
            }
            get { return _LineNumRange; }
        }

        private int _Maximum;

        public int Maximum
        {
            set
            {
                _Maximum = value;
                OnPropertyChanged("Maximum");
            }
            get { return _Maximum; }
        }

        private string _TitleText;

        public string TitleText
        {
            set
            {
                _TitleText = value;
                OnPropertyChanged("TitleText");
            }
            get { return _TitleText; }
        }

        public bool ClickedOK { set; get; }

        public string ProductName { set; get; }

        #region WinJumpToLine EH

        private void winJumpToLine_Activated(object sender, EventArgs e)
        {
            // Unsubscribing makes this setup run on the first activation only, so a later
            // re-activation does not reset a value the user already typed.
            winJumpToLine.Activated -= new System.EventHandler(winJumpToLine_Activated);

            // The object returned by Init_WinStates replaces winStates, and it is the one Closing
            // later uses.
            winStates = WinStates.Init_WinStates(winStates, this, Name, false);
            // Lines are zero-based: with NLines = 120 the label reads "Line# Range: [0 - 119]" and
            // Maximum is 119.
            LineNumRange = $"Line# Range: [0 - {NLines - 1}]";
            Maximum = NLines - 1;
            TitleText = ProductName + ": Jump to Line in " + TargetName;
            // Starting from CurrentLineN means pressing OK without typing returns the current line
            // as the target.
            TargetLineN = CurrentLineN;
            ctrlJIntegerUpDown.Value = TargetLineN;
            // DataContext is set after the values above, so the bindings read them in their final
            // state.
            DataContext = this;
            ToolTipBehavior.ResetToolTipBehavior(this);
            MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        } // end of activatd EH

        private void winJumpToLine_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            winStates.GetSet_WinState(Name, false, new WinState(this, Name), true);
        }

        #endregion WinJumpToLine EH

        #region Button EH

        private void bnOK_Click(object sender, RoutedEventArgs e)
        {
            // TargetLineN is nullable because the up-down control's Value is null when its box is
            // empty.
            TargetLineN = ctrlJIntegerUpDown.Value;
            ClickedOK = true;
            Close();
        }

        private void bnCancel_Click(object sender, RoutedEventArgs e)
        {
            return;
        }

        #endregion Button EH

        /// <summary>
        /// Rejects typed text by setting Handled. The text must parse as an int and, when the
        /// source is an IntegerUpDown, lie within its Minimum and Maximum. For example, with
        /// Maximum 119 typing "7" passes, while "x" or "-" fails TryParse and never reaches the
        /// box.
        /// </summary>
        private void ctrlJIntegerUpDown_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            bool parsed = int.TryParse(e.Text, out int value);
            var source = e.Source as IntegerUpDown;
            e.Handled = !(parsed
                          && (source == null
                              || (value >= source.Minimum
                                  && value <= source.Maximum)));
        }

        ///////// Standard Code ////////////////////

        #region INotifyPropertyChange, OnPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setters pass their property name explicitly; CallerMemberName fills it in only when
        /// the argument is left out.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this,
                                    new System.ComponentModel.PropertyChangedEventArgs(propertyName: name));
        }

        #endregion INotifyPropertyChange, OnPropertyChanged
    }
}
