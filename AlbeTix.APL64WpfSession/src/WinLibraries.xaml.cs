/*
 * Dialog for editing the list of APL library definitions, each a number, a folder path and a
 * transient flag, held in aplLibraries.AplLibraryColl and shown in the dgLibs grid. Edits act
 * directly on the AplLibraries object the caller passed in, and OK only sets ClickedOK before
 * closing. New entries come from the bound newLibNo, newPath and newLibraryIsTransient values,
 * which Add validates and then clears. Delete, Delete All and Move Up/Down change the collection
 * and re-point the grid at it. The first activation binds the grid and the window, and Closing
 * saves the window's state through winStates.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using AlbeTix.LibraryInfo;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using Application = System.Windows.Application;
using CheckBox = System.Windows.Controls.CheckBox;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using MessageBox = System.Windows.MessageBox;
using ModifierKeys = System.Windows.Input.ModifierKeys;
using Button =System.Windows.Controls.Button;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for WinLibraries.xaml
    /// </summary>
    public partial class WinLibraries : Window, System.ComponentModel.INotifyPropertyChanged
    {
        private AplSessionOptions _aplSessionOptions;
        private AplLibraries _aplLibraries;

        // Properties for New Library to Add Capability
        private string _newLibNo = string.Empty;
        private string _newPath = string.Empty;
        private bool _newLibraryIsTransient;

        public WinLibraries()
        {
            InitializeComponent();
        }

        public WinStates winStates { set; get; }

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

        public bool ClickedOK { set; get; }

        public AplLibraries aplLibraries
        {
            set
            {
                _aplLibraries = value;
                OnPropertyChanged("aplLibraries");
            }
            get { return _aplLibraries; }
        } // end of library manager


        public string newLibNo
        {
            get => _newLibNo;
            set
            {
                _newLibNo = value;
                OnPropertyChanged("newLibNo");
            }
        }

        public string newPath
        {
            get => _newPath;
            set
            {
                _newPath = value;
                OnPropertyChanged("newPath");
            }
        }
        public bool newLibraryIsTransient
        {
            get => _newLibraryIsTransient;
            set
            {
                _newLibraryIsTransient = value;
                OnPropertyChanged("newLibraryIsTransient");
            }
        }

        public string ProductName { set; get; }

        private void winLibraries_Activated(object sender, EventArgs e)
        {
            // Unsubscribing makes this setup run on the first activation only.
            winLibraries.Activated -= new System.EventHandler(winLibraries_Activated);
            Title = ProductName + ": Library Definitions";
            winStates = WinStates.Init_WinStates(winStates, this, Name, false);
            DataContext = this;
            ToolTipBehavior.ResetToolTipBehavior(this);
            dgLibs.ItemsSource = aplLibraries.AplLibraryColl;
            if (aplLibraries.AplLibraryColl.Count > 0)
            {
                dgLibs.SelectedIndex = 0;
            }
        } // end of activated EH

        /// <summary>
        /// Re-pointing ItemsSource is required after DeletedSelectedLibraries swaps in a new
        /// collection object, since the grid would otherwise keep showing the old one. The first
        /// row is then selected if any rows remain.
        /// </summary>
        private void SetDgLibsItemsSource()
        {
            dgLibs.ItemsSource = aplLibraries.AplLibraryColl;
            if (aplLibraries.AplLibraryColl.Count > 0)
            {
                dgLibs.SelectedIndex = 0;
            }
        }

        private void winLibraries_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            winStates.GetSet_WinState(Name, false, new WinState(this, Name), true);
        }
		
        private void bnOK_Click(object sender, RoutedEventArgs e)
        {
            ClickedOK = true;
            Close();
        }

        private void bnCancel_Click(object sender, RoutedEventArgs e)
        {
            return;
        }

        /// <summary>
        /// Validation example: " 12 " trims to 12 and is accepted, "abc" fails TryParse, and "-3"
        /// is rejected as negative. 0 passes because only values below zero are refused. A path is
        /// also required, but it is not checked to exist.
        /// </summary>
        private void BnAdd_OnClick(object sender, RoutedEventArgs e)
        {
            newLibNo = newLibNo.Trim();
            if (string.IsNullOrEmpty(newLibNo) || !int.TryParse(newLibNo, out int newLibNumber) || newLibNumber < 0)
            {
                MessageBox.Show("New Library Number must be a positive integer", "Add Library", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (string.IsNullOrEmpty(newPath))
            {
                MessageBox.Show("New Library Path cannot be empty", "Add Library", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            var newLibrary = new AplLibrary() { LibraryNo = newLibNumber, LibraryPath = newPath, LibraryIsTransient = newLibraryIsTransient };
            // Remove is called with the new number before the append. The new entry always lands
            // at the end of the collection, and the grid's selection is then moved to it.
            aplLibraries.Remove(newLibrary.LibraryNo);
            aplLibraries.AplLibraryColl.Add(newLibrary);
            dgLibs.ItemsSource = aplLibraries.AplLibraryColl;
            dgLibs.SelectedIndex = aplLibraries.AplLibraryColl.IndexOf(newLibrary);
            // Clearing the inputs through the properties notifies the bound controls, so the add
            // row is ready for the next entry.
            newLibNo = string.Empty;
            newPath = string.Empty;
            newLibraryIsTransient = false;
        }

        private void BnBrowse_OnClick(object sender, RoutedEventArgs e)
        {
            var dialog = new FolderBrowserDialog
            {
                Description = @"Select New Path for APL Library",
                ShowNewFolderButton = true
            };
            // newPath changes only when the user confirms the folder dialog; cancelling keeps
            // whatever was already there.
            var result = dialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                newPath = dialog.SelectedPath;
            }
        }

        private void BnDelete_OnClick(object sender, RoutedEventArgs e)
        {
            DeletedSelectedLibraries();
        }

        private void DgLibs_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // HasFlag(ModifierKeys.None) tests against zero and is true in every modifier state,
            // so Delete removes the selection whether or not Ctrl, Shift or Alt is held.
            if (e.Key == Key.Delete && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.None))
            {
                DeletedSelectedLibraries();
            }
        }

        /// <summary>
        /// Keeps every item that is not in the grid's SelectedItems by copying it into a new
        /// collection. This avoids removing rows from AplLibraryColl while SelectedItems, which
        /// shrinks as rows disappear, is still being checked. The new collection replaces
        /// AplLibraryColl and the grid is re-bound to it, leaving the first row selected. With
        /// nothing selected, every item is copied and the list is unchanged.
        /// </summary>
        private void DeletedSelectedLibraries()
        {
            var selectedItems = dgLibs.SelectedItems;
            var updated = new ObservableCollection<AplLibrary>();
            foreach (var item in aplLibraries.AplLibraryColl)
            {
                if (selectedItems.Contains(item)) continue;
                updated.Add(item);
            }

            aplLibraries.AplLibraryColl = updated;
            SetDgLibsItemsSource();
        }

        private void bnDeleteAll_Click(object sender, RoutedEventArgs e)
        {
            // Clearing in place keeps the same collection object, so anything else holding
            // AplLibraryColl sees it empty too.
            aplLibraries.AplLibraryColl.Clear();
            dgLibs.ItemsSource = aplLibraries.AplLibraryColl;
        }

        /// <summary>
        /// Acts only when exactly one row is selected, and the selection follows the row. Index 3
        /// moves to 2, while index 0 gives Move(0, 0) and nothing changes.
        /// </summary>
        private void BnMoveUp_OnClick(object sender, RoutedEventArgs e)
        {
            var selectedIndex = dgLibs.SelectedIndex;
            if (selectedIndex != -1 && dgLibs.SelectedItems.Count == 1)
            {
                var selectedItem = (AplLibrary)dgLibs.SelectedItem;
                aplLibraries.AplLibraryColl.Move(selectedIndex, Math.Max(0, -1 + selectedIndex));
                dgLibs.ItemsSource = aplLibraries.AplLibraryColl;
                dgLibs.SelectedIndex = Math.Max(0, -1 + selectedIndex);
            }
        }

        /// <summary>
        /// Mirror of Move Up, clamped at the last index: with 5 rows, index 1 moves to 2 and index
        /// 4 stays at 4.
        /// </summary>
        private void BnMoveDn_OnClick(object sender, RoutedEventArgs e)
        {
            var selectedIndex = dgLibs.SelectedIndex;
            if (selectedIndex != -1 && dgLibs.SelectedItems.Count == 1)
            {
                var selectedItem = (AplLibrary)dgLibs.SelectedItem;
                aplLibraries.AplLibraryColl.Move(selectedIndex, Math.Min(-1 + aplLibraries.AplLibraryColl.Count, 1 + selectedIndex));
                dgLibs.ItemsSource = aplLibraries.AplLibraryColl;
                dgLibs.SelectedIndex = Math.Min(-1 + aplLibraries.AplLibraryColl.Count, 1 + selectedIndex);
            }
        }

        #region INotifyPropertyChange,  OnPropertyChanged                                                               

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged so bindings on this window refresh; the name defaults to the
        /// caller's member name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this,
                                    new System.ComponentModel.PropertyChangedEventArgs(propertyName: name));
        }

        #endregion  // INotifyPropertyChanged,  OnPropertyChanged
    }
}
