/*
 * Lets the user edit the debugger's watchpoints, each a variable name, an executable expression
 * and an active flag, in a list with a detail editor. The watchpoint objects in aplWatchpointColl
 * are edited in place. On first activation the window restores its saved state, builds the combo
 * box's list of names and selects the first watchpoint. OK checks for empty fields and asks OnApl
 * whether each name is valid, then records the outcome in UserClickedOK. Closing compares the XML
 * form of the edited list with the XML form of OnApl.LoadWatchpoints() to decide whether to ask
 * about unsaved changes, and it always saves the window state. The window never writes the
 * watchpoints back itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlbeTix.MaintWinState;
using BrideTo.Core;
using AlbeTix.Common;
using AlbeTix.SessionConfigOpts;
using AlbeTix.XMLTools;

namespace AlbeTix.APL64WpfSession
{
    public partial class WinDebugWatchpoints : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Set to true by a clean OK or by answering Yes to the unsaved-changes prompt. Closing
        /// reads it to decide whether to compare and prompt.
        /// </summary>
        public bool UserClickedOK = false;
        /// <summary>
        /// The names offered by the variable-name combo box. It is always replaced as a whole
        /// rather than changed in place, so that the setter raises PropertyChanged.
        /// </summary>
        public ObservableCollection<string> AplWatchpointVariableNameColl
        {
            get => _AplWatchpointVariableNameColl;
            set
            {
                _AplWatchpointVariableNameColl = value;
                OnPropertyChanged(nameof(AplWatchpointVariableNameColl));
            }
        }

        /// <summary>
        /// Must be filled before the first activation, because the Activated handler selects its
        /// first item and adds its names to the combo box list.
        /// </summary>
        public ObservableCollection<Watchpoint> aplWatchpointColl
        {
            get => _aplWatchpointColl;
            set
            {
                _aplWatchpointColl = value;
                OnPropertyChanged(nameof(aplWatchpointColl));
            }
        }

        public AlbeTix.SessionConfigOpts.AplSessionOptions aplSessionOptions
        {
            get => _aplSessionOptions;
            set
            {
                _aplSessionOptions = value;
                OnPropertyChanged(nameof(aplSessionOptions));

                // Runs on every assignment, null included.
                ToolTipBehavior.SetToolTipBehavior(this, value);
            }
        }


        private ObservableCollection<string> _AplWatchpointVariableNameColl = new ObservableCollection<string>();
        private ObservableCollection<Watchpoint> _aplWatchpointColl = new ObservableCollection<Watchpoint>();
        private AplSessionOptions _aplSessionOptions;

        // WinDebugWatchpoints.xaml windices (for saving/retrieving window positions, sizes, states)
        internal BrideTo.Core.ISessToApl OnApl { get; set; }
        /// <summary>
        /// Replaced by Init_WinStates during activation and written back in Closing, both times
        /// under this.Name.
        /// </summary>
        public WinStates winStates { get; set; } = new WinStates();

        public WinDebugWatchpoints()
        {
            InitializeComponent();
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "") => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        #endregion




        public string ProductName { get; set; }
        /// <summary>
        /// Removes itself first, so the set-up below runs only on the first activation, and the
        /// LostFocus handler is attached only once.
        /// </summary>
        private void winDebugWatchPoints_Activated(object sender, EventArgs e)
        {
            //
            // This event handler executes the code that should be
            //   processed exactly once, right after the window is
            //   displayed.
            //
            // Do one-time stuff here.
            //
            this.Activated -= winDebugWatchPoints_Activated;
            this.Title = ProductName + ": Debug Watchpoints";

            // The window state is saved under this same key in winDebugWatchpoints_Closing.
            winStates = WinStates.Init_WinStates(winStates, this, this.Name, false);
            ToolTipBehavior.ResetToolTipBehavior(this);
            AplWatchpointVariableNameColl = GetCurrentAplWatchpointVariableNameColl();
            borderWatchpoints.DataContext = this;
            // With no watchpoints, nothing is selected and the detail border keeps whatever
            // IsEnabled value the XAML gives it.
            if (aplWatchpointColl.Count > 0)
            {
                borderWatchpoint.IsEnabled = true;
                listViewExistingWatchpoints.SelectedIndex = 0;
                // Sets the combo box selection directly, as
                // UpdatecbxVariableNameaplComboBoxSelectedItem does on later selection changes.
                cbxVariableName.aplComboBox.SelectedItem = aplWatchpointColl[0].VariableName;
            }
            cbxVariableName.aplComboBox.LostFocus += cbxVariableName_aplComboBox_LostFocus;
            bnOK.Focus();
        }

        /// <summary>
        /// Starts from OnApl.GetNameList(false, true) and adds each watchpoint's name that is not
        /// already there, using case-sensitive string equality and skipping null entries. For
        /// example, interpreter names {A, B} and watchpoints on B and C give {A, B, C}.
        /// </summary>
        private ObservableCollection<string> GetCurrentAplWatchpointVariableNameColl()
        {
            ObservableCollection<string> retColl = new ObservableCollection<string>(OnApl.GetNameList(false, true));
            for (int i = 0; i < aplWatchpointColl.Count; i++)
            {
                if (aplWatchpointColl[i] != null && !retColl.Contains(aplWatchpointColl[i].VariableName))
                {
                    retColl.Add(aplWatchpointColl[i].VariableName);
                }
            }
            return retColl;
        }

        private void bnOK_Click(object sender, RoutedEventArgs e)
        {
            #region Check AplWatchpoints for incomplete entries
            // Only the first incomplete watchpoint matters, so the user sees at most one prompt
            // for this check.
            bool incompleteEntries = false;
            for (int i = 0; i < aplWatchpointColl.Count; i++)
            {
                Watchpoint wp = aplWatchpointColl[i];
                if (   string.IsNullOrEmpty(wp.VariableName.Trim())
                    || string.IsNullOrEmpty(wp.ExecutableExpression.Trim()))
                {
                    incompleteEntries = true;
                    break;
                }
            }
            if (incompleteEntries)
            {
                // No leaves the window open for editing. Yes goes on to the name check, so
                // incomplete entries can get through it.
                if (
                        MessageBox.Show
                        (
                            "Incomplete Watchpoint entry exists.\nContinue with saving watchpoints?",
                            ProductName + ": Debug Watchpoints",
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question,
                            MessageBoxResult.OK
                        )
                    == MessageBoxResult.No
                   )
                {
                    return;     // Abort bnOK_Click so user can fix the problem.
                }
            }
            #endregion // Check AplWatchpoints for incomplete entries

            // Stops at the first watchpoint whose trimmed name OnApl rejects. If every name is
            // accepted, the loop falls through to the clean OK.
            for (int i = 0; i < aplWatchpointColl.Count; i++)
            {
                Watchpoint wp = aplWatchpointColl[i];
                if (!OnApl.IsValidWatchName(wp.VariableName.Trim()))
                {
                    if
                    (
                        MessageBox.Show
                        (
                            "Invalid Watchpoint Variable name '" + wp.VariableName.Trim() + "' entered." + "\n" 
                                +"Continue with saving watchpoints?",
                            ProductName + ": Debug Watchpoints",
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question,
                            MessageBoxResult.OK
                        )
                        == MessageBoxResult.Yes
                    )
                    {
                        // With UserClickedOK false, the Close below still runs the Closing
                        // comparison. The user may therefore be asked about unsaved changes, and
                        // Cancel there keeps the window open.
                        UserClickedOK = false;   // This will stop the Closing proc from prompting to save changes
                        this.Close();    // Close the Watchpoints window without saving it
                    }

                    //  Make the invalid item be the selected item and allow the user to edit it.
                    listViewExistingWatchpoints.SelectedItems.Clear();
                    // Setting the selection raises SelectionChanged, which enables the detail
                    // border and brings the combo box in line with the selected watchpoint.
                    listViewExistingWatchpoints.SelectedItem = wp;      // The item that is the subject of bad inputs.
                                                                        //   Selecting it should scroll the ListView such
                                                                        //   that the item is in view.
                    listViewExistingWatchpoints.ScrollIntoView(wp);     // Redundant.
                    cbxVariableName.aplComboBox.Focus();
                    
                    return;     // Allow user to correct the bad item(s)
                }

            }
            // Each watchpoint's variable name and expression appears valid
            UserClickedOK = true;
            // Closing sees UserClickedOK as true, so it skips the unsaved-changes prompt and only
            // saves the window state.
            this.Close();    // Close the Watchpoints window and save any changes
        }

        private void bnCancel_Click(object sender, RoutedEventArgs e)
        {
            // UserClickedOK stays false here, so Closing may still ask whether to keep the
            // changes.
            this.Close();    // Close the Watchpoints window without saving it
        }

        private void winDebugWatchpoints_Closing(object sender, CancelEventArgs e)
        {

            // Any difference in the serialized text counts as a change, including a change in
            // order. For example, deleting a watchpoint and adding an identical one at the end
            // still triggers the prompt.
            string strSavedWatchpointItems = Tools.SerializeToXML(OnApl.LoadWatchpoints());
            bool loadedWatchpointItemsAreIdenticalWithCurrentWatchpointItems
            = strSavedWatchpointItems.Equals(Tools.SerializeToXML(aplWatchpointColl));
            if (!UserClickedOK && !loadedWatchpointItemsAreIdenticalWithCurrentWatchpointItems)
            {
                // user has not clicked on OK so check for unsaved changes.
                switch
                (
                    MessageBox.Show
                    (
                         "Unsaved changes exist\nSave Changes Now?"
                        , ProductName + ": Debug Watchpoints"
                        , MessageBoxButton.YesNoCancel
                        , MessageBoxImage.Question
                        , MessageBoxResult.OK
                    )
                )
                {                    // Now applying the MessageBox Results
                    case MessageBoxResult.Yes:
                        // Marks the outcome as an OK, but none of the OK button's checks run.
                        UserClickedOK = true;       // Behave exactly as though user clicked OK
                        break;
                    
                    case MessageBoxResult.Cancel:   // cancel the close action
                        // The window stays open, yet the window-state save below still runs,
                        // because it sits outside the switch.
                        e.Cancel = true;
                        break;
                    
                    case MessageBoxResult.No:       // ignore unsaved changes, do not save,
                        break;                      //   allow app to close without saving changes

                    default:
                        break;
                }
            }

            // Runs on every close attempt, including a cancelled one.
            winStates.GetSet_WinState(this.Name, false, new WinState(this, this.Name), true);
        }

        private void UpdatecbxVariableNameaplComboBoxSelectedItem()
        {
            if (aplWatchpointColl.Count > 0 && listViewExistingWatchpoints.SelectedIndex > -1)
            {
                // The selected item is only read. SelectedIndex > -1 has already been checked by
                // the caller's condition and by this method.
                Watchpoint selectedWatchpoint = listViewExistingWatchpoints.SelectedItem as Watchpoint;

                // Without this, the UcAplComboBox becomes out of sync with the dataContext
                cbxVariableName.aplComboBox.SelectedItem = selectedWatchpoint.VariableName;
            }
        }

        private void listViewExistingWatchpoints_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The detail editor is enabled only for exactly one selected watchpoint. Zero or
            // several selected items disable it, so it never shows more than one entry.
            if (listViewExistingWatchpoints.SelectedItems.Count == 1)
            {
                borderWatchpoint.IsEnabled = true;
                if (aplWatchpointColl.Count > 0 && listViewExistingWatchpoints.SelectedIndex > -1)
                {
                    listViewExistingWatchpoints.ScrollIntoView(listViewExistingWatchpoints.SelectedItem);
                    // Without this, the UcAplComboBox becomes out of sync with the dataContext
                    UpdatecbxVariableNameaplComboBoxSelectedItem();
                }
            }
            else
            {
                borderWatchpoint.IsEnabled = false;
            }
        }

        /// <summary>
        /// A new watchpoint starts active, with empty name and expression. It counts as incomplete
        /// for the OK check until both fields are filled.
        /// </summary>
        private void bnNewWatchpoint_Click(object sender, RoutedEventArgs e)
        {
            // Add a new Watchpoint to aplWatchpointColl
            Watchpoint newWatchpoint = new Watchpoint()
            {
                VariableName = string.Empty,
                ExecutableExpression = string.Empty,
                ActivateWatchpoint = true
            };
            aplWatchpointColl.Add(newWatchpoint);
            // Always true at this point, because an item was just added.
            borderWatchpoint.IsEnabled = aplWatchpointColl.Count > 0;

            // Make the new watchpoint be the selected watchpoint
            listViewExistingWatchpoints.SelectedItems.Clear();
            listViewExistingWatchpoints.SelectedItem = newWatchpoint; // This selects the new watchpoint
            listViewExistingWatchpoints.ScrollIntoView(newWatchpoint); // Redundant

            // Allow the new item to be changed by focusing the variable name combo box
            cbxVariableName.aplComboBox.Focus();
        }

        /// <summary>
        /// Copies the selection, notes where the last entry of SelectedItems sits, and detaches
        /// SelectionChanged while it removes items. It then rebuilds the name list, clamps the
        /// saved index to the new count and selects that position. For example, with 5 items and
        /// the last selected entry at index 3, removing two items leaves 3 items, so index min(2,
        /// 3) = 2 is selected.
        /// </summary>
        private void DeleteSelectedWatchpoints()
        {
            if (listViewExistingWatchpoints != null && (listViewExistingWatchpoints.SelectedItems.Count > 0))
            {
                // Copy SelectedItems to an array so the items can be removed from the collection
                Watchpoint[] selected = new Watchpoint[listViewExistingWatchpoints.SelectedItems.Count];
                // The copy is needed because removing items from aplWatchpointColl also changes
                // SelectedItems while it is being used.
                listViewExistingWatchpoints.SelectedItems.CopyTo(selected, 0);
                borderWatchpoint.IsEnabled = false;

                // Save the index of the last item selected
                int indexItemFollowingSelectedWatchpoints
                    = aplWatchpointColl.IndexOf(listViewExistingWatchpoints.SelectedItems[listViewExistingWatchpoints.SelectedItems.Count - 1] as Watchpoint);

                // Detached so that the handler does not run for each item as it is removed.
                listViewExistingWatchpoints.SelectionChanged -= listViewExistingWatchpoints_SelectionChanged;
                listViewExistingWatchpoints.SelectedItems.Clear();

                foreach (Watchpoint markerItem in selected)
                {
                    aplWatchpointColl.Remove(markerItem);
                }
                borderWatchpoint.IsEnabled = aplWatchpointColl.Count > 0;

                AplWatchpointVariableNameColl = GetCurrentAplWatchpointVariableNameColl();

                // Select the item that is now in the position of the last previously selected item.
                indexItemFollowingSelectedWatchpoints = Math.Min(aplWatchpointColl.Count - 1, indexItemFollowingSelectedWatchpoints);
                // Reattached before SelectedIndex is set, so that the new selection enables the
                // border and syncs the combo box as usual.
                listViewExistingWatchpoints.SelectionChanged += listViewExistingWatchpoints_SelectionChanged;
                // The index is -1 when the list is now empty, and then nothing is selected.
                if (indexItemFollowingSelectedWatchpoints > -1)
                {
                    listViewExistingWatchpoints.SelectedIndex = indexItemFollowingSelectedWatchpoints;
                }
            }
        }
        private void bnDeleteSelectedWatchpoint_Click(object sender, RoutedEventArgs e)
        {
            DeleteSelectedWatchpoints();
        }

        private void bnDeleteAllWatchpoints_Click(object sender, RoutedEventArgs e)
        {
            // After this the name list holds only the interpreter's names.
            aplWatchpointColl.Clear();
            borderWatchpoint.IsEnabled = false;
            AplWatchpointVariableNameColl = GetCurrentAplWatchpointVariableNameColl();
        }

        private void bnDeleteAllInactiveWatchpoints_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as DeleteSelectedWatchpoints. When nothing is selected, the index
            // defaults to 0, so the first remaining watchpoint is selected afterwards.
            if (aplWatchpointColl.Count > 0)
            {
                // Save the index of the last item selected
                int indexItemFollowingSelectedWatchpoints
                    = listViewExistingWatchpoints.SelectedItems.Count > 0
                        ? aplWatchpointColl.IndexOf(listViewExistingWatchpoints.SelectedItems[listViewExistingWatchpoints.SelectedItems.Count - 1] as Watchpoint)
                        : 0;

                listViewExistingWatchpoints.SelectionChanged -= listViewExistingWatchpoints_SelectionChanged;
                listViewExistingWatchpoints.SelectedItems.Clear();
                // Walks backwards so that RemoveAt never moves an item that has not been checked
                // yet.
                for (int i = aplWatchpointColl.Count - 1;  i > -1; i--)
                {
                    if (!aplWatchpointColl[i].ActivateWatchpoint)
                    {
                        aplWatchpointColl.RemoveAt(i);
                    }
                }
                borderWatchpoint.IsEnabled = aplWatchpointColl.Count > 0;

                AplWatchpointVariableNameColl = GetCurrentAplWatchpointVariableNameColl();

                // Select the item that is now in the position of the last previously selected item.
                indexItemFollowingSelectedWatchpoints = Math.Min(aplWatchpointColl.Count - 1, indexItemFollowingSelectedWatchpoints);
                listViewExistingWatchpoints.SelectionChanged += listViewExistingWatchpoints_SelectionChanged;
                if (indexItemFollowingSelectedWatchpoints > -1)
                {
                    listViewExistingWatchpoints.SelectedIndex = indexItemFollowingSelectedWatchpoints;
                }
            }
        }

        private void listViewExistingWatchpoints_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Opens the editor for editing only when exactly one watchpoint is selected. Otherwise
            // it disables the editor.
            if (   (((ListView)sender).SelectedIndex > -1) 
                && aplWatchpointColl.Count > 0
                && listViewExistingWatchpoints.SelectedItems.Count == 1)
            {
                borderWatchpoint.IsEnabled = true;
                cbxVariableName.aplComboBox.Focus();
            }
            else
            {
                borderWatchpoint.IsEnabled = false;
            }
        }

        private void listViewExistingWatchpoints_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Marked handled so the list view does not also act on Delete.
            if (e.Key == Key.Delete)
            {
                // The Delete key deletes the selected watchpoints
                DeleteSelectedWatchpoints();
                e.Handled = true;
            }
            else if (e.Key == Key.A)
            {
                // Swallows every A key press, Ctrl+A included, before the list view gets it.
                e.Handled = true;
            }
        }

        private void cbxVariableName_aplComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Validate cbxVariableName.AplText to avoid the MessageBox displayed by UcAplComboBox
            if (cbxVariableName.AplText.Trim().Length > 0 && !OnApl.IsValidWatchName(cbxVariableName.AplText.Trim()))
            {
                System.Media.SystemSounds.Beep.Play();
                MessageBox.Show
                    (
                        "Invalid Variable name: '" + cbxVariableName.AplText.Trim() + "'"
                      , ProductName + ": Debug Watchpoints"
                      , MessageBoxButton.OK
                    );
            }
        }
    }
}
