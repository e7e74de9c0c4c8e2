/*
 * A WPF window shows the built-in APL64 idioms and the user's own idioms in two grids. The user
 * can add, delete, clear or import user idioms, or pick any idiom to insert. Bindings start on
 * first activation, when the window becomes its own DataContext, and the option properties raise
 * PropertyChanged so bindings refresh when those objects are replaced. Picking an idiom sets
 * InsertAPLIdiom and SelectedAplIdiom and then closes the window, so the caller reads both after
 * it closes. Window placement is restored on activation and saved on closing through winStates.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Xml.Serialization;
using AlbeTix.SessionConfigOpts;
using AlbeTix.AplCmdLineArgs;
using AlbeTix.MaintWinState;
using AlbeTix.WpfVisualTreeTools;
using BrideTo.Core;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for WinAplIdiomsManager.xaml
    /// </summary>
    public partial class WinAplIdiomsManager : Window, INotifyPropertyChanged
    {
        #region public logic

        /// <summary>
        /// Stays false unless an insert button closed the window, so callers should test it before
        /// using SelectedAplIdiom.
        /// </summary>
        public bool InsertAPLIdiom;

        /// <summary>
        /// Set only by the two insert handlers, always together with InsertAPLIdiom.
        /// </summary>
        public AplEditorOptions.AplIdiom SelectedAplIdiom;

        #region events and methods

        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// CallerMemberName fills in the caller's name, but the setters here pass their property
        /// names explicitly.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion  // events and methods

        #region properties

        /// <summary>
        /// Product to use in message boxes, title bar
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// aplSessionOptions
        /// </summary>
        public AplSessionOptions aplSessionOptions
        {
            // Besides notifying bindings, the setter passes the new options to ToolTipBehavior for
            // this window.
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
        private AplSessionOptions _aplSessionOptions = new AplSessionOptions();

        /// <summary>
        /// aplEditorOptions
        /// </summary>
        public AplEditorOptions aplEditorOptions
        {
            // Replacing the whole options object raises PropertyChanged, so bindings that go
            // through aplEditorOptions pick up the new instance.
            set { _aplEditorOptions = value; OnPropertyChanged("aplEditorOptions"); }
            get { return _aplEditorOptions; }
        }
        private AplEditorOptions _aplEditorOptions = new AplEditorOptions();

        /// <summary>
        /// saved window states
        /// </summary>
        public WinStates winStates { set; get; } = new WinStates();
        
        #endregion  // properties

        #endregion  // public logic

        #region constructor

        public WinAplIdiomsManager()
        {
            InitializeComponent();
        }

        #endregion  // constructor

        #region window events

        private void winAplIdiomsManager_Activated(object sender, EventArgs e)
        {
            // Note: Binding isn't immediate. The thread needs to complete the object construction before binding occurs. So bind on activation.
            //       During constrution, and until binding occurs, the UI will only be able to pick up bindings to static properties.
            //
            // de-register this event handler
            winAplIdiomsManager.Activated -= winAplIdiomsManager_Activated;

            // set the data context to this class for display
            DataContext = this;

            // Runs after DataContext is set, so tooltip settings apply to the bound window.
            ToolTipBehavior.ResetToolTipBehavior(this);

            #region  init the Title banner

            Title = ProductName + ": Idioms Manager";

            #endregion  // init the Title banner

            #region restore window position, state and size

            // Restores the placement saved under this window's Name; the Closing handler writes it
            // back under the same Name.
            winStates = WinStates.Init_WinStates(winStates, this, Name, false);   // false = value passed is not a child window
            #endregion  // restore window state

            #region init main data grid properties

            // allow no row to be selected
            dgAPL64Idioms.SelectedIndex = -1;
            // Index -1 means neither grid starts with a selected row.
            dgUserIdioms.SelectedIndex = -1;

            #endregion  // init main data grid properties
        }

        private void winAplIdiomsManager_Closing(object sender, CancelEventArgs e)
        {
            // Saves the current position, state and size under the same Name used when restoring
            // on activation.
            winStates.GetSet_WinState(Name, false, new WinState(this, Name), true);
        }

        #endregion  // window events

        #region idioms control event handlers

        private void bnAddNewUserIdiom_Click(object sender, RoutedEventArgs e)
        {
            AplEditorOptions.AplIdiom idiom = new AplEditorOptions.AplIdiom();
            // The new idiom has default values and is appended, so it shows as the last row of the
            // user grid.
            aplEditorOptions.UserIdiomsColl.Add(idiom);
        }

        private void bnDeleteUserIdiom_Click(object sender, RoutedEventArgs e)
        {
            Button delButton = sender as Button;
            if (delButton != null)
            {
                // The button sits inside a cell template and has no item binding of its own, so
                // the row is found by walking up the visual tree. Its item is then looked up in
                // UserIdiomsColl.
                DataGridRow row = VTreeTools.FindUpVisualTree<DataGridRow>(delButton);
                // If no DataGridRow is found above the button, nothing is deleted.
                if (row != null)
                {
                    // The row's item is looked up in the collection, so the index stays correct
                    // after users sort the grid.
                    int rowIndex = aplEditorOptions.UserIdiomsColl.IndexOf(row.Item as AplEditorOptions.AplIdiom);
                    if (rowIndex != -1)
                    {
                        // Builds a copy that skips the clicked row, then assigns it in place of
                        // the old collection. For example, with three idioms and rowIndex 1,
                        // tmpList holds items 0 and 2.
                        ObservableCollection<AplEditorOptions.AplIdiom> tmpList = new ObservableCollection<AplEditorOptions.AplIdiom>();
                        for (int i = 0; i < aplEditorOptions.UserIdiomsColl.Count; i++)
                        {
                            if (i != rowIndex)
                                tmpList.Add(aplEditorOptions.UserIdiomsColl[i]);
                        }
                        aplEditorOptions.UserIdiomsColl = tmpList;
                    }
                }
            }
        }

        private void bnDeleteAllUserIdioms_Click(object sender, RoutedEventArgs e)
        {
            // Assigns a new empty collection instead of clearing the old one, so anything still
            // holding the old collection keeps its items.
            aplEditorOptions.UserIdiomsColl = new ObservableCollection<AplEditorOptions.AplIdiom>();
        }

        private void bnInsertUserIdiom_Click(object sender, RoutedEventArgs e)
        {
            // Finds the row the same way as delete. If the row's item is not in UserIdiomsColl,
            // IndexOf returns -1 and the window stays open.
            Button delButton = sender as Button;
            if (delButton != null)
            {
                DataGridRow row = VTreeTools.FindUpVisualTree<DataGridRow>(delButton);
                if (row != null)
                {
                    int rowIndex = aplEditorOptions.UserIdiomsColl.IndexOf(row.Item as AplEditorOptions.AplIdiom);
                    if (rowIndex != -1)
                    {
                        InsertAPLIdiom = true;
                        SelectedAplIdiom = aplEditorOptions.UserIdiomsColl[rowIndex];
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Same as the user-idiom insert, but looks up the clicked row in the built-in
        /// Apl64IdiomsColl.
        /// </summary>
        private void bnInsertAPL64Idiom_Click(object sender, RoutedEventArgs e)
        {
            Button delButton = sender as Button;
            if (delButton != null)
            {
                DataGridRow row = VTreeTools.FindUpVisualTree<DataGridRow>(delButton);
                if (row != null)
                {
                    int rowIndex = aplEditorOptions.Apl64IdiomsColl.IndexOf(row.Item as AplEditorOptions.AplIdiom);
                    if (rowIndex != -1)
                    {
                        InsertAPLIdiom = true;
                        SelectedAplIdiom = aplEditorOptions.Apl64IdiomsColl[rowIndex];
                        Close();
                    }
                }
            }
        }

        private void bnImportUserIdioms_Click(object sender, RoutedEventArgs e)
        {
            // Import only works when the owner is a MainWindow, because its GetOpenFile shows the
            // file dialog; otherwise the click does nothing.
            MainWindow mw = Owner as MainWindow;

            if (mw != null)
            {
                int cancelled;
                string filePath = mw.GetOpenFile(ProductName + ": Import User Idioms", ProductName + ": Import User Idioms failed: ", "", 
                                                                " (*xml)|*xml;", ProductName + ": Import User Idioms from APL64 XML-format Configuration File", 0, out cancelled, "", "APL64.xml", true);

                // An empty or null path means no file was chosen, so nothing is imported.
                if (String.IsNullOrEmpty(filePath))
                    return;

                try
                {
                    AplCmdLineArgs.AplCmdLineArgs args = new AplCmdLineArgs.AplCmdLineArgs();
                    // Reads the chosen XML config into a separate args object. A non-empty
                    // returned string is an error message, and only
                    // args.aplEditorOptions.UserIdiomsColl is used afterwards.
                    string err = args.GetAPL64FiledConfig(filePath, false, false, false, false, false, true, false, false, false, false, false, false, false, false, false, false, false);

                    if (!String.IsNullOrEmpty(err))
                    {
                        MessageBox.Show(ProductName + ": Import User Idioms failed: " + "\r\n" + err, "Import User Idioms",
                                         MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    // if we're here, we good
                    foreach (AplEditorOptions.AplIdiom userIdiom in args.aplEditorOptions.UserIdiomsColl)
                    {
                        aplEditorOptions.UserIdiomsColl.Add(userIdiom);
                    }
                }
                catch (Exception eg)
                {
                    // Any exception from reading or parsing is shown here; idioms already added
                    // before the exception stay in the collection.
                    MessageBox.Show(eg.Message, ProductName + ": Import APL64 Idioms from File", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        #endregion // idioms control event handlers
    }
}
