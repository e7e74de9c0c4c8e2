/*
 * A status bar user control that shows an AplStatusBarInfo through its own dependency property. On
 * Loaded it binds its layout root to itself and finds the main window. The highlight button uses
 * that window to show the system highlight topics.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Threading;
using System.Runtime.CompilerServices;

using SpreadsheetGear;

using AlbeTix.WpfDataGridTools;

using AlbeTix.SessionConfigOpts;
using AlbeTix.WpfVisualTreeTools;

using System.Drawing.Printing;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for ucAplStatusBar.xaml
    /// </summary>
    public partial class ucAplStatusBar : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Null until Loaded runs, and it stays null if no main window is found, in which case the
        /// button does nothing.
        /// </summary>
        private MainWindow mainWindow;

        public ucAplStatusBar()
        {
            InitializeComponent();
        }

        public AplStatusBarInfo APLStatusBarInfo
        {
            get => (AplStatusBarInfo)GetValue(APLStatusBarInfoProperty);
            set => SetValue(APLStatusBarInfoProperty, value);
        }
        
        /// <summary>
        /// The default AplStatusBarInfo is made once, so every status bar that doesn't set this
        /// property shares that one instance.
        /// </summary>
        public static readonly DependencyProperty APLStatusBarInfoProperty = DependencyProperty.Register("APLStatusBarInfo", typeof(AplStatusBarInfo), typeof(ucAplStatusBar), new PropertyMetadata(new AplStatusBarInfo()));

        #region events

        private void UcAplStatusBar_OnLoaded(object sender, RoutedEventArgs e)
        {
            sbLayoutRoot.DataContext = this;

            this.mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
        }

        #endregion // events

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged; protected void OnPropertyChanged([CallerMemberName] string name = "") { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name)); }

        #endregion // INotifyPropertyChanged implementation

        #region routed events

        /// <summary>
        /// Passes false to ShowSystemHighlightTopics.
        /// </summary>
        private void bnShowSystemHighlight_Click(object sender, RoutedEventArgs e)
        {
            if (this.mainWindow != null)
            {
                this.mainWindow.ShowSystemHighlightTopics(false);
            }
        }
        #endregion // routed events
    }
}
