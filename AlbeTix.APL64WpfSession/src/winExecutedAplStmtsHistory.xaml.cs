/*
 * Shows a WPF list of recorded APL statements, filtered by session options: executed, result or
 * all statements, with or without blank and imported ones. The user picks some statements and
 * sends them to the clipboard, to a UTF-8 text file, or to the session's command line or history
 * through an event. The aplSessionOptions setter and the first activation each refresh the toggle
 * state, list contents and title. The first activation also binds the window to itself, restores
 * saved window state and swaps its handler for a tool-tip reset. Unless the history is pinned,
 * copying or cancelling closes the window, and closing saves window state before raising the
 * closing event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using Clipboard = System.Windows.Clipboard;

namespace AlbeTix.APL64WpfSession
    {
    /// <summary>
    /// Interaction logic for winExecutedAplStmtsHistory.xaml
    /// </summary>
    public partial class WinExecutedAPLStmtsHistory : Window, INotifyPropertyChanged
        {
        #region Constructors

        public WinExecutedAPLStmtsHistory()
            {
            InitializeComponent ();
            }

        #endregion Constructors

        #region Public event handlers

        /// <summary>
        /// Raised without arguments from the Closing handler, after this window's state has been
        /// stored in winStates.
        /// </summary>
        public event WinExecutedAPLStmtsHistoryDelegate OnWinExecutedAPLStmtsHistoryClosing;

        /// <summary>
        /// The sender is an object array of the selected statements' text and the target name,
        /// "History" or "CommandLine"; the EventArgs is null. It is raised only when that text is
        /// non-empty.
        /// </summary>
        public event WinExecutedAPLStmtsHistoryUpdateSessionCmdLine OnWinExecutedAPLStmtsHistoryUpdateSessionCmdLine;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Public event handlers

        #region Public delegate declarations

        public delegate void WinExecutedAPLStmtsHistoryDelegate ();

        public delegate void WinExecutedAPLStmtsHistoryUpdateSessionCmdLine (object sender, EventArgs e);

        #endregion Public delegate declarations

        #region Public properties

        /// <summary>
        /// Replaced on first activation by the result of Init_WinStates, and written back on
        /// closing.
        /// </summary>
        public WinStates winStates { get; set; } = new WinStates ();

        /// <summary>
        /// Raises PropertyChanged so that bindings against the DataContext, which is set to this
        /// window on first activation, pick up each new title.
        /// </summary>
        public string WinTitle
            {
            get => _WinTitle;

            set
                {
                _WinTitle = value;
                OnPropertyChanged (("WinTitle"));
                }
            }

        public string ProductName { get; set; }

        public AplStmts aplStmts
            {
            get => _aplStmts;

            set
                {
                _aplStmts = value;
                OnPropertyChanged ("aplStmts");
                }
            }

        /// <summary>
        /// The setter applies tool-tip behaviour, toggle state, list contents and title at once.
        /// The list is built from whatever aplStmts holds at that moment. Setting aplStmts
        /// afterwards only raises PropertyChanged and does not rebuild the list.
        /// </summary>
        public AplSessionOptions aplSessionOptions
            {
            get => _aplSessionOptions;

            set
                {
                _aplSessionOptions = value;
                OnPropertyChanged ("aplSessionOptions");

                ToolTipBehavior.SetToolTipBehavior (this, value);

                SetToggleButtonCaptions ();

                UpdateLbItemsSource ();

                UpdateWinTitle ();
                }
            }

        #endregion Public properties

        #region Event handlers

        /// <summary>
        /// The three-state toggle maps null to ExecStmts, true to ResultStmts and false to
        /// AllStmts. SetToggleButtonCaptions uses the reverse mapping, so both must change
        /// together.
        /// </summary>
        private void ToggleBnStmtsType_OnClick (object sender, RoutedEventArgs e)
            {
            switch (toggleBnStmtsType.IsChecked)
                {
                case null:
                    aplSessionOptions.AplStmtsHistoryStmtTypeToList = AplSessionOptions.AplStmtsHistoryTypesToList.ExecStmts;
                    break;

                case true:
                    aplSessionOptions.AplStmtsHistoryStmtTypeToList = AplSessionOptions.AplStmtsHistoryTypesToList.ResultStmts;
                    break;

                case false:
                    aplSessionOptions.AplStmtsHistoryStmtTypeToList = AplSessionOptions.AplStmtsHistoryTypesToList.AllStmts;
                    break;
                }

            UpdateLbItemsSource ();

            UpdateWinTitle ();
            }

        private void ListBoxExecdAPLStmts_OnMouseDoubleClick (object sender, MouseButtonEventArgs e)
            {
            CopyStmtsToTarget ();

            // Marks the double click handled so it is not routed any further after the copy.
            e.Handled = true;

            bnCopySetEnabled ();

            if ( !aplSessionOptions.AplStmtsHistoryIsPinned )
                {
                Close ();
                }
            }

        private void BnCopy_OnClick (object sender, RoutedEventArgs e)
            {
            CopyStmtsToTarget ();

            bnCopySetEnabled ();

            if ( !aplSessionOptions.AplStmtsHistoryIsPinned )
                {
                Close ();
                }
            }

        /// <summary>
        /// Dispatches on the current copy target. A value matching no case copies nothing.
        /// </summary>
        private void CopyStmtsToTarget ()
            {
            switch ( aplSessionOptions.AplStmtsHistoryCopyTarget )
                {
                case AplSessionOptions.APlStmtsHistoryCopyTargets.Clipboard:
                    CopySelectedExecutedAPLStatementsToClipboard ();
                    break;

                case AplSessionOptions.APlStmtsHistoryCopyTargets.History:
                    UpdateSessionCmdLineWithSelectedExecutedAPLStatements ("History");
                    break;

                case AplSessionOptions.APlStmtsHistoryCopyTargets.CommandLine:
                    UpdateSessionCmdLineWithSelectedExecutedAPLStatements ("CommandLine");
                    break;

                case AplSessionOptions.APlStmtsHistoryCopyTargets.UTF8File:
                    CopySelectedAplStatementsToUtf8File ();
                    break;

                default:
                    break;
                }
            }

        private void CopySelectedAplStatementsToUtf8File ()
            {
            // The text is gathered before the dialog opens. Cancelling the dialog returns without
            // writing anything.
            string stmts = GetSelectedExecutedAPLStatements ();

            Microsoft.Win32.SaveFileDialog sf = new SaveFileDialog
                {
                AddExtension = true,
                DefaultExt = ".txt",
                Filter = "Text file (*.txt)|*.txt",
                OverwritePrompt = true,
                RestoreDirectory = true,
                Title = ProductName + ": Save Selected APL Statements to UTF8 File"
                };

            if ( sf.ShowDialog () != true )
                return;

            // Encoding.UTF8 writes a byte order mark ahead of the text, and an existing file is
            // overwritten after the dialog's prompt.
            File.WriteAllText (sf.FileName, stmts, Encoding.UTF8);
            }

        private void UpdateSessionCmdLineWithSelectedExecutedAPLStatements (string target)
            {
            string stmts = GetSelectedExecutedAPLStatements ();

            if ( !string.IsNullOrEmpty (stmts) )
                OnWinExecutedAPLStmtsHistoryUpdateSessionCmdLine?.Invoke (new object[] { stmts, target }, null);
            }

        /// <summary>
        /// Joins each selected item's text with line breaks, in the order SelectedItems holds them,
        /// and strips every trailing CR and LF. For example, items "a", "b" and a blank "" give
        /// "a\r\nb\r\n\r\n", which trims to "a\r\nb". No selection yields an empty string.
        /// </summary>
        private string GetSelectedExecutedAPLStatements ()
            {
            StringBuilder stmts = new StringBuilder ();

            IList items = listBoxExecdAPLStmts.SelectedItems;

            if ( items.Count > 0 )
                {
                foreach ( Object o in items )
                    {
                    stmts.AppendLine (o.ToString ());
                    }
                }

            return stmts.ToString ().TrimEnd ("\r\n".ToCharArray ());
            }

        private void CopySelectedExecutedAPLStatementsToClipboard ()
            {
            string stmts = GetSelectedExecutedAPLStatements ();

            // Skipped for empty text, so a blank selection leaves the clipboard unchanged.
            if ( !string.IsNullOrEmpty (stmts) )
                Clipboard.SetText (stmts);
            }

        private void ListBoxExecdAPLStmts_SelectionChanged (object sender, SelectionChangedEventArgs e)
            {
            bnCopySetEnabled ();
            }

        private void bnCopySetEnabled ()
            {
            // The copy button is usable only while at least one statement is selected.
            bnCopy.IsEnabled = ( listBoxExecdAPLStmts.SelectedItems.Count > 0 );
            }

        private void BnCancel_OnClick (object sender, RoutedEventArgs e)
            {
            // While pinned, Cancel leaves the window open.
            if ( !aplSessionOptions.AplStmtsHistoryIsPinned )
                {
                Close ();
                }
            }

        private void winExecutedAPLStmtsHistory_OnClosing (object sender, CancelEventArgs e)
            {
            // Stores a WinState snapshot of this window under its Name in winStates before the
            // closing event is raised.
            winStates.GetSet_WinState (Name, false, new WinState (this, Name), true);

            OnWinExecutedAPLStmtsHistoryClosing?.Invoke ();
            }

        /// <summary>
        /// Runs once: it detaches itself from Activated and attaches the reactivation handler,
        /// which only resets tool tips.
        /// </summary>
        private void winExecutedAPLStmtsHistory_OnActivated (object sender, EventArgs e)
            {
            winExecutedAplStmtsHistory.Activated -= winExecutedAPLStmtsHistory_OnActivated;

            winExecutedAplStmtsHistory.Activated += winExecutedAPLStmtsHistory_ReActivated;

            DataContext = this;

            ToolTipBehavior.ResetToolTipBehavior (this);

            // Restores or registers this window's saved state under its Name, replacing the
            // winStates instance.
            winStates = WinStates.Init_WinStates (winStates, this, Name, false);

            SetToggleButtonCaptions ();

            UpdateLbItemsSource ();

            UpdateWinTitle ();

            bnCopySetEnabled ();

            SetBnTargetContent(aplSessionOptions.AplStmtsHistoryCopyTarget);

            // Focuses the list before SelectStatement so the selected item's container can take
            // focus inside it.
            listBoxExecdAPLStmts.Focus ();

            SelectStatement ();
            }

        private void winExecutedAPLStmtsHistory_ReActivated (object sender, EventArgs e)
            {
            ToolTipBehavior.ResetToolTipBehavior (this);
            }

        private void checkBoxAplSmtmtsHistoryInclBlankStmts_Click (object sender, RoutedEventArgs e)
            {
            UpdateLbItemsSource ();

            UpdateWinTitle ();
            }

        private void bnTarget_Click (object sender, RoutedEventArgs e)
            {
            // Adds one to the target's numeric value and wraps modulo 4, so the result stays in 0
            // to 3 and 3 wraps back to 0. The cycle follows the enum's numeric order.
            int iTarget = 1 + (int)aplSessionOptions.AplStmtsHistoryCopyTarget;

            iTarget %= 4;

            aplSessionOptions.AplStmtsHistoryCopyTarget = (AplSessionOptions.APlStmtsHistoryCopyTargets)iTarget;

            SetBnTargetContent(aplSessionOptions.AplStmtsHistoryCopyTarget);
            }

        /// <summary>
        /// Shows the StackPanel resource matching the target. A resource that is not a StackPanel
        /// becomes null content, and an unmatched target leaves the content as it was.
        /// </summary>
        private void SetBnTargetContent (AplSessionOptions.APlStmtsHistoryCopyTargets target)
            {
            switch (target)
                {
                case AplSessionOptions.APlStmtsHistoryCopyTargets.Clipboard:
                    bnTarget.Content = Resources["spClipboardTarget"] as StackPanel;
                    break;

                case AplSessionOptions.APlStmtsHistoryCopyTargets.History:
                    bnTarget.Content = Resources["spHistoryTarget"] as StackPanel;
                    break;

                case AplSessionOptions.APlStmtsHistoryCopyTargets.CommandLine:
                    bnTarget.Content = Resources["spCmdLineTarget"] as StackPanel;
                    break;

                case AplSessionOptions.APlStmtsHistoryCopyTargets.UTF8File:
                    bnTarget.Content = Resources["spFileTarget"] as StackPanel;
                    break;

                default:
                    break;
                }
            }

        private void checkBoxAplStmtsHistorySelectLastStmt_Click (object sender, RoutedEventArgs e)
            {
            SelectStatement ();
            }

        /// <summary>
        /// Clears the selection, then selects the last item when AplStmtsHistorySelectLastStmt is
        /// set, otherwise the first. For example, with 5 items and the option on, index 4 is
        /// chosen. An empty list stays unselected.
        /// </summary>
        private void SelectStatement ()
            {
            listBoxExecdAPLStmts.SelectedItems.Clear ();

            if ( listBoxExecdAPLStmts.Items.Count > 0 )
                {
                int iItem = aplSessionOptions.AplStmtsHistorySelectLastStmt ? listBoxExecdAPLStmts.Items.Count - 1 : 0;

                // Scrolls before focusing so the item's container is more likely to be generated.
                listBoxExecdAPLStmts.ScrollIntoView (listBoxExecdAPLStmts.Items[iItem]);
                listBoxExecdAPLStmts.SelectedIndex = iItem;

                // ContainerFromIndex returns null for an item without a generated container, and
                // the pattern test then skips the focus call.
                if ( (ListBoxItem)listBoxExecdAPLStmts.ItemContainerGenerator.ContainerFromIndex (iItem) is ListBoxItem item )
                    {
                    item.Focus ();
                    }
                }
            }

        private void checkBoxConsiderImportedStmts_OnClick (object sender, RoutedEventArgs e)
            {
            // Rebuilds only the list; the title depends solely on the statement type.
            UpdateLbItemsSource ();
            }

        #endregion Event handlers

        #region Other event handlers

        /// <summary>
        /// CallerMemberName supplies the caller's name when none is passed; the setters here pass
        /// their property names explicitly.
        /// </summary>
        protected void OnPropertyChanged ([CallerMemberName] string name = "")
            {
            PropertyChanged?.Invoke (this, new PropertyChangedEventArgs (name));
            }

        #endregion Other event handlers

        #region Private data members

        private string _WinTitle;

        private AplStmts _aplStmts;

        /// <summary>
        /// Starts with a default instance so handlers that run before the setter still find
        /// options.
        /// </summary>
        private AplSessionOptions _aplSessionOptions = new AplSessionOptions ();

        #endregion Private data members

        #region Public methods

        /// <summary>
        /// Rebuilds the list from the statements chosen by the current options and aplStmts.
        /// </summary>
        public void UpdateLbItemsSource ()
            {
            // Clearing ItemsSource first means an empty result leaves the list empty rather than
            // showing stale statements.
            listBoxExecdAPLStmts.ItemsSource = null;

            List<string> stmts = MainWindow.GetSelectedAplStmtsTexts (aplSessionOptions.AplStmtsHistoryStmtTypeToList,
                                                                     aplSessionOptions.AplSmtmtsHistoryInclBlankStmts, this.aplStmts,
                                                                     aplSessionOptions.AplStmtsHistoryConsiderImportedStmts);

            if ( stmts.Count == 0 )
                return;

            listBoxExecdAPLStmts.ItemsSource = stmts;

            SelectStatement ();

            bnCopySetEnabled ();
            }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Sets the toggle's three states from the stored statement type. An unmatched type leaves
        /// the toggle unchanged.
        /// </summary>
        private void SetToggleButtonCaptions ()
            {
            switch ( aplSessionOptions.AplStmtsHistoryStmtTypeToList )
                {
                case AplSessionOptions.AplStmtsHistoryTypesToList.ExecStmts:
                    toggleBnStmtsType.IsChecked = null;
                    break;

                case AplSessionOptions.AplStmtsHistoryTypesToList.ResultStmts:
                    toggleBnStmtsType.IsChecked = true;
                    break;

                case AplSessionOptions.AplStmtsHistoryTypesToList.AllStmts:
                    toggleBnStmtsType.IsChecked = false;
                    break;

                default:
                    break;
                }
            }

        private void UpdateWinTitle ()
            {
            string title = "";

            switch ( aplSessionOptions.AplStmtsHistoryStmtTypeToList )
                {
                case AplSessionOptions.AplStmtsHistoryTypesToList.ExecStmts:
                    title = "Executed";
                    break;

                case AplSessionOptions.AplStmtsHistoryTypesToList.ResultStmts:
                    title = "Result";
                    break;

                case AplSessionOptions.AplStmtsHistoryTypesToList.AllStmts:
                    title = "All";
                    break;

                default:
                    break;
                }

            // For example, with ResultStmts the title is ProductName followed by ": Result
            // Statements History". An unmatched type leaves the word empty, which gives a double
            // space.
            WinTitle = ProductName + ": " + title + " Statements History";
            }

        #endregion Private methods
        }
    }
