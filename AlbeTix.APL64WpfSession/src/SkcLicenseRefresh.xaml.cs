/*
 * A dialog window whose bindings read its own properties, chiefly the license object, and which
 * closes when OK is pressed. Callers set aplSessionOptions, ProductName and skcLicense after
 * construction. On first activation the window runs its window-state setup, makes itself the data
 * context and builds its title. On closing, it hands its state to winStates under its Name.
 */
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for SkcLicenseRefresh.xaml
    /// </summary>
    public partial class SkcLicenseRefresh : Window, INotifyPropertyChanged
    {
        #region Properties

        AplSessionOptions _aplSessionOptions;
        public AplSessionOptions aplSessionOptions
        {
            get
            {
                return _aplSessionOptions;
            }
            set
            {
                _aplSessionOptions = value;
                OnPropertyChanged(nameof(aplSessionOptions));
                // Tooltip behavior is reapplied each time new options are assigned, so it follows
                // the current options object.
                ToolTipBehavior.SetToolTipBehavior(this, value);
            }
        }

        public string ProductName { get; set; }

        public WinStates winStates { get; set; } = new WinStates();

        SkcLicense _skcLicense;

        public SkcLicense skcLicense
        {
            get
            {
                return _skcLicense;
            }
            set
            {
                _skcLicense = value;
                OnPropertyChanged(nameof(skcLicense));
            }
        }

        #endregion

        #region Constructors

        public SkcLicenseRefresh()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        void winLicenseRefresh_Activated(object sender, EventArgs e)
        {
            // Activated fires every time the window regains focus. Unsubscribing here makes the
            // setup below run once, instead of resetting DataContext and state on each focus
            // change.
            winLicenseRefresh.Activated -= new EventHandler(winLicenseRefresh_Activated);
            //
            winStates = WinStates.Init_WinStates(winStates, this, Name);
            // This is set only at activation, so bindings first evaluate after callers have
            // assigned skcLicense and the other properties.
            DataContext = this;
            ToolTipBehavior.ResetToolTipBehavior(this);
            // If ProductName is null, the title starts with ": " because string concatenation
            // treats null as empty.
            Title = ProductName + ": Refresh License";
        }

        void winLicenseRefresh_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Hands a snapshot of this window, keyed by its Name, to winStates while it closes.
            winStates.GetSet_WinState(Name, false, new WinState(this, Name), true);
        }

        void bnOK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion

        #region INotifyProperty Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills name with the calling member's name when it is omitted. The
        /// null-conditional call skips raising the event when there are no listeners.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #endregion
    }
}
