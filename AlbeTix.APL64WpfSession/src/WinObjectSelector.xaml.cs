/*
 * A WPF dialog that lists names from the APL session (functions, variables or both), filters them
 * against typed text, shows a one-line value tip beside each, and reports the name the user picks.
 * On first activation it binds to itself, hides optional controls, sets its radio buttons from the
 * public flags, seeds the text editor and fills the list; later activations only refresh the list.
 * Every change to the text, object type, match type or checkbox goes through
 * Update_lbObjNames_ItemsSource, which rebuilds a name-to-tip dictionary and rebinds the list box.
 * OK, Enter and double-click all go through ActOnSelectedItem, which runs the session's
 * name-selected handlers on a worker thread, then raises OnObjectSelectedEvent on the UI thread
 * and closes the window unless it is pinned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using BrideTo.Core;
using Xceed.Wpf.Toolkit;

using StateType = AlbeTix.MaintWinState.WinStates;

namespace AlbeTix.APL64WpfSession
{
    // ReSharper disable once UnusedMember.Global
    // ReSharper disable once RedundantExtendsListEntry
    // ReSharper disable once UnassignedGetOnlyAutoProperty
    // ReSharper disable once ClassNeverInstantiated.Global
    public partial class WinObjectSelector : INotifyPropertyChanged
    {
        /// <summary>
        /// Session object whose editEventsObject runs the preview handlers on each activation and
        /// the name-selected handlers after a pick.
        /// </summary>
        internal BrideTo.Core.Apl apl { get; set; }
        #region Fields
        /// <summary>
        /// Source of the name lists, each name's class and the value tips shown in the list.
        /// </summary>
        public BrideTo.Core.ISessToApl OnApl { get; set; }

        private bool _objectSelectorIsPinned;
        private bool _IsFetchDialog;
        private AlbeTix.SessionConfigOpts.AplSysState _aplSysState;
        private bool _objectSelectorMatchCase = false;
        private AlbeTix.SessionConfigOpts.AplSessionOptions _aplSessionOptions;
        private AlbeTix.SessionConfigOpts.AplSessionOptions.ObjectSelectorMatchTypes _objectSelectorMatchType = SessionConfigOpts.AplSessionOptions.ObjectSelectorMatchTypes.Contains;

        // ReSharper disable once InconsistentNaming
        private string _InputTextToMatch = String.Empty;
        /// <summary>
        /// Key of the last selected list entry, kept so a refresh can reselect the same name when
        /// it survives the new filter.
        /// </summary>
        private string _PriorObjectNameToMatch = "";

        // ReSharper disable once InconsistentNaming
        private int _lbObjNamesSelectedIndex = -1;
        #endregion

        #region Dialogue-Related Public Properties

        public string windowTitle { get; set; }
        public string winStateDesc { get; set; }
        public bool objectSelectorFunctions { get; set; }

        public bool objectSelectorVariables { get; set; }

        /// <summary>
        /// Raises PropertyChanged so bindings can react when the dialog is switched into or out of
        /// fetch mode.
        /// </summary>
        public bool IsFetchDialog
        {
            get
            {
                return _IsFetchDialog;
            }
            set
            {
                _IsFetchDialog = value;
                OnPropertyChanged();
            }
        }

        public AlbeTix.SessionConfigOpts.AplSysState aplSysState
        {
            get
            {
                return _aplSysState;
            }
            set
            {
                _aplSysState = value;
                OnPropertyChanged();
            }
        }

        public bool objectSelectorIsPinned
        {
            get
            {
                return _objectSelectorIsPinned;
            }

            set
            {
                _objectSelectorIsPinned = value;
                OnPropertyChanged();
            }
        }

        public AlbeTix.SessionConfigOpts.AplSessionOptions.ObjectSelectorMatchTypes objectSelectorMatchType
        {
            get
            {
                return _objectSelectorMatchType;
            }

            set
            {
                _objectSelectorMatchType = value;
                OnPropertyChanged();
            }
        }

        public bool objectSelectorMatchCase
        {
            get
            {
                return _objectSelectorMatchCase;
            }

            set
            {
                _objectSelectorMatchCase = value;
                OnPropertyChanged();
            }
        }


        public string InputTextToMatch
        {
            get
            {
                return _InputTextToMatch;
            }

            set
            {
                _InputTextToMatch = value;
                OnPropertyChanged();
            }
        }

        public string PriorObjectNameToMatch
        {
            get
            {
                return _PriorObjectNameToMatch;
            }

            set
            {
                _PriorObjectNameToMatch = value;
                OnPropertyChanged();
            }
        }


        public int lbObjNamesSelectedIndex
        {
            get
            {
                return _lbObjNamesSelectedIndex;
            }
            set
            {
                _lbObjNamesSelectedIndex = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Besides notifying bindings, the setter hands the new options to ToolTipBehavior, so
        /// setting this property also configures the window's tooltips.
        /// </summary>
        public AplSessionOptions aplSessionOptions
        {
            get
            {
                return _aplSessionOptions;
            }

            set
            {
                _aplSessionOptions = value;
                OnPropertyChanged();
                ToolTipBehavior.SetToolTipBehavior(this, value);
            }
        }

        /// <summary>
        /// Window-state store, replaced by Init_WinStates on first activation and used on closing
        /// to drop this window's entry by winStateDesc.
        /// </summary>
        public WinStates winStates { get; set; } = new WinStates();
        /// <summary>
        /// Checked on first activation to collapse the push-pin button, so it must be set before
        /// the window is shown.
        /// </summary>
        public bool ObjectSelectorCanBePinned { get; set; } = true;
        public bool ObjectSelectorCanSelectObjectType { get; set; } = true;

        #endregion
        #region Interface-Related Public Properties
        /// <summary>
        /// Execution-stack level passed to ValueTip when building each entry's tip; its setter does
        /// not raise PropertyChanged.
        /// </summary>
        private int selectedSILevel;

        public int SelectedSILevel
        {
            get
            {
                return selectedSILevel;
            }
            set
            {
                selectedSILevel = value;
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// The icon is set from a packed resource before InitializeComponent loads the XAML.
        /// </summary>
        public WinObjectSelector()
        {
            var uri = new Uri("pack://application:,,,/AlbeTix.APL64WpfSession;component/Images/Del.gif");
            this.Icon = BitmapFrame.Create(uri);
            InitializeComponent();
        }
        #endregion
        #region AvalonEdit-based TextBox (for InputTextToMatch)
        /// <summary>
        /// One-time setup: the handler swaps itself for winObjectSelector_SubsequentActivation, so
        /// everything below runs on the first activation only.
        /// </summary>
        private void winObjectSelector_OnActivated(object sender, EventArgs e)
        {
            Activated -= winObjectSelector_OnActivated;
            Activated += winObjectSelector_SubsequentActivation;

            DataContext = this;

            // Both visibility checks read properties the caller sets before showing the window;
            // changing them later has no effect.
            if (!ObjectSelectorCanBePinned)
            {
                bnPushPin.Visibility = Visibility.Collapsed;
            }

            if (!ObjectSelectorCanSelectObjectType)
            {
                borderObjectType.Visibility = Visibility.Collapsed;
            }
            // Preview handlers run before the list is built, on this and on every later
            // activation.
            this.RunPreviewObjectNameSelectionEventHandler();
            winObjectSelector.Title = this.windowTitle;
            // Init_WinStates receives the current store and this window, and its result replaces
            // winStates.
            winStates = WinStates.Init_WinStates(winStates, this, this.winStateDesc, false);
            // Each radio button is checked only for its exact flag combination; for example
            // functions true and variables false checks only rbFns, and both flags false leaves
            // all three unchecked.
            rbFns.IsChecked = objectSelectorFunctions && !objectSelectorVariables;
            rbVars.IsChecked = objectSelectorVariables && !objectSelectorFunctions;
            rbBoth.IsChecked = objectSelectorFunctions && objectSelectorVariables;

            // Only the three listed match types select a radio button; any other value leaves all
            // three unchecked.
            switch (objectSelectorMatchType)
            {
                case AlbeTix.SessionConfigOpts.AplSessionOptions.ObjectSelectorMatchTypes.BeginsWith:
                    rbBeginsMatch.IsChecked = true;
                    break;

                case AlbeTix.SessionConfigOpts.AplSessionOptions.ObjectSelectorMatchTypes.Contains:
                    rbContainsMatch.IsChecked = true;
                    break;

                case AlbeTix.SessionConfigOpts.AplSessionOptions.ObjectSelectorMatchTypes.Exact:
                    rbExactMatch.IsChecked = true;
                    break;
            }

            DataContext = this;
            ToolTipBehavior.ResetToolTipBehavior(this);

            // Set initial content for Edit.Text.
            this.tbxTextToMatch.APLTextEditor.Text = InputTextToMatch;
            // Preselect the entire content.
            tbxTextToMatch.APLTextEditor.SelectionStart = tbxTextToMatch.APLTextEditor.CaretOffset;
            // Selects the whole seeded text so the first keystroke replaces it, then moves the
            // caret to its end.
            tbxTextToMatch.APLTextEditor.SelectionLength = InputTextToMatch.Length;
            tbxTextToMatch.APLTextEditor.CaretOffset = InputTextToMatch.Length;
            // Fills the list from the seeded text and, by the default argument, moves focus into
            // the editor.
            Update_lbObjNames_ItemsSource(InputTextToMatch);
        }

        /// <summary>
        /// Later activations refresh the list with the current text without taking focus from the
        /// list.
        /// </summary>
        private void winObjectSelector_SubsequentActivation(object sender, EventArgs e)
        {
            this.RunPreviewObjectNameSelectionEventHandler();
            Update_lbObjNames_ItemsSource(InputTextToMatch, false);
        }

        /// <summary>
        /// Calls GetSet_WinState with remove: true for this window's description, then tells
        /// listeners the dialog has closed, passing null event args.
        /// </summary>
        private void winObjectSelector_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            winStates.GetSet_WinState(this.winStateDesc, false, new WinState(this, this.winStateDesc), remove: true);
            OnObjectSelectedDialogueClosedEvent?.Invoke(this, null);
        }

        /// <summary>
        /// The fixed string is the only argument these handlers are given.
        /// </summary>
        private void RunPreviewObjectNameSelectionEventHandler()
        {
            apl.editEventsObject.RunPreviewObjectNameSelectionEventHandlers("reservedArg");
        }

        /// <summary>
        /// Builds the filtered list in three stages: collect the selected kinds of names, filter
        /// them against textToMatch with the current match type and case rule, then attach each
        /// name's value tip. Blank or whitespace-only text skips filtering, so every collected name
        /// is shown.
        /// </summary>
        public void Update_lbObjNames_ItemsSource(string textToMatch, bool setFocusOnTextToMatch = true)
        {
            List<string> items = new List<string>();

            if (objectSelectorFunctions)
            {
                // Function names and variable names come from separate GetNameList calls and are
                // concatenated when both flags are set.
                items = items.Concat(this.OnApl.GetNameList(objectSelectorFunctions)).ToList();
            }

            if (objectSelectorVariables)
            {
                items = items.Concat(this.OnApl.GetNameList(false, objectSelectorVariables)).ToList();
            }
            if (items.Count > 0)
            {
                items.Sort();
                if (!string.IsNullOrWhiteSpace(textToMatch))
                {
                    textToMatch = textToMatch.Trim();

                    // Without case matching, the pattern is upper-cased here and each name is
                    // upper-cased inside the filters, so "abc" finds "ABC" and "Abc".
                    if (objectSelectorMatchCase == false)
                    {
                        textToMatch = textToMatch.ToUpper();
                    }

                    // Trimmed pattern length, used by the Exact filter below.
                    int ttmLength = textToMatch.Length;

                    switch (objectSelectorMatchType)
                    {
                        case SessionConfigOpts.AplSessionOptions.ObjectSelectorMatchTypes.BeginsWith:
                            if (objectSelectorMatchCase == false)
                            {
                                items = items.Where(elt => elt.ToUpper().StartsWith(textToMatch)).ToList();
                            }
                            else
                            {
                                items = items.Where(elt => elt.StartsWith(textToMatch)).ToList();
                            }
                            break;

                        case SessionConfigOpts.AplSessionOptions.ObjectSelectorMatchTypes.Contains:
                            if (objectSelectorMatchCase == false)
                            {
                                items = items.Where(elt => elt.ToUpper().Contains(textToMatch)).ToList();
                            }
                            else
                            {
                                items = items.Where(elt => elt.Contains(textToMatch)).ToList();
                            }
                            break;

                        // Keeps names whose first ttmLength characters equal the pattern; the
                        // length check comes first so Substring never runs past the end of a
                        // shorter name. For example, with pattern "AB", "ABX" is kept and "A" is
                        // rejected by the length test.
                        case SessionConfigOpts.AplSessionOptions.ObjectSelectorMatchTypes.Exact:
                            if (objectSelectorMatchCase == false)
                            {
                                items = items.Where(elt => elt.Length >= ttmLength && textToMatch.Equals(elt.Substring(0, textToMatch.Length).ToUpper())).ToList();
                            }
                            else
                            {
                                items = items.Where(elt => elt.Length >= ttmLength && textToMatch.Equals(elt.Substring(0, textToMatch.Length))).ToList();
                            }
                            break;
                    }
                }

                // Empty names are dropped and duplicates removed before building the dictionary,
                // because Dictionary.Add throws on a repeated key.
                items = items.Where(e => (!string.IsNullOrEmpty(e))).ToList();
                items = items.Distinct().ToList();
                items = items.OrderBy(elt => elt).ToList();
            }

            Dictionary<string, string> dict = new Dictionary<string, string>();

            // Every name becomes a key; functions and variables get a tip, and all other classes
            // get an empty string.
            foreach (string itm in items)
            {
                BrideTo.Core.SessionNameClass sessionNameClass = OnApl.GetNameClass(itm);

                if (sessionNameClass == SessionNameClass.AS_FUNCTION
                    || sessionNameClass == SessionNameClass.AS_VARIABLE)
                {
                    // Relies on ValueTip returning at least two CRLF-separated lines, and uses the
                    // second as the tip shown beside the name.
                    string[] vtLines = OnApl.ValueTip(itm, 0, SelectedSILevel, 100).Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    dict.Add(itm, vtLines[1]);
                }
                else
                {
                    dict.Add(itm, "");
                }
            }

            // List updates run through the dispatcher so they happen on the UI thread.
            Dispatcher.Invoke(delegate
            {
                // The selection handler is detached while the source is replaced, so the rebinding
                // does not overwrite PriorObjectNameToMatch before the prior name can be
                // reselected.
                lbObjNames.SelectionChanged -= lbObjNames_SelectionChanged;
                lbObjNames.ItemsSource = dict;
                this.lbObjNamesSelectedIndex = (lbObjNames.Items.Count >= 0) ? 0 : -1;

                if (lbObjNames.ItemsSource != null)
                {
                    // Selecting an equal KeyValuePair built from the remembered key and its
                    // current tip restores the earlier pick when that name is still in the
                    // filtered list.
                    if (dict.ContainsKey(PriorObjectNameToMatch))
                    {
                        lbObjNames.SelectedItem = new KeyValuePair<string, string>(PriorObjectNameToMatch, dict[PriorObjectNameToMatch]);
                    }
                }

                if (setFocusOnTextToMatch)
                {
                    tbxTextToMatch.APLTextEditor.TextArea.Focus();
                }
                // Reattached last, so only selection changes made by the user update
                // PriorObjectNameToMatch.
                lbObjNames.SelectionChanged += lbObjNames_SelectionChanged;
            });
        }

        /// <summary>
        /// Keeps InputTextToMatch equal to the editor text and refilters the list on every edit.
        /// </summary>
        private void TbxTextToMatch_OnAPLTextBoxTextChanged(object source, PropertyChangedEventArgs e)
        {
            this.InputTextToMatch = this.tbxTextToMatch.APLTextEditor.Text;
            Update_lbObjNames_ItemsSource(InputTextToMatch.Trim());
            this.InputTextToMatch = this.tbxTextToMatch.APLTextEditor.Text;
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Tags "1", "2" and "3" select functions, variables or both; any other tag leaves the
        /// flags as they were, but the list is still refreshed.
        /// </summary>
        private void ObjType_Checked(object sender, RoutedEventArgs e)
        {
            // Safely cast the sender to a RadioButton  
            if (sender is RadioButton radioButton)
            {
                // Get the Tag property of the RadioButton  
                string tag = radioButton.Tag as string;

                if (tag != null)
                {
                    switch (tag)
                    {
                        case "1":
                            objectSelectorFunctions = true;
                            objectSelectorVariables = false;
                            break;

                        case "2":
                            objectSelectorVariables = true;
                            objectSelectorFunctions = false;
                            break;
                        case "3":
                            objectSelectorFunctions = true;
                            objectSelectorVariables = true;
                            break;
                    }
                }
                Update_lbObjNames_ItemsSource(this.InputTextToMatch);
            }
        }

        /// <summary>
        /// Maps the button's Tag to a match type; any other tag keeps the current type, and the
        /// list is refreshed either way.
        /// </summary>
        private void MatchType_Checked(object sender, RoutedEventArgs e)
        {
            // Safely cast the sender to a RadioButton  
            if (sender is RadioButton radioButton)
            {
                // Get the Tag property of the RadioButton  
                string tag = radioButton.Tag as string;

                if (tag != null)
                {
                    switch (tag)
                    {
                        case "ExactMatch":
                            objectSelectorMatchType = AlbeTix.SessionConfigOpts.AplSessionOptions.ObjectSelectorMatchTypes.Exact;
                            break;

                        case "ContainsMatch":
                            objectSelectorMatchType = AlbeTix.SessionConfigOpts.AplSessionOptions.ObjectSelectorMatchTypes.Contains;
                            break;

                        case "BeginsMatch":
                            objectSelectorMatchType = AlbeTix.SessionConfigOpts.AplSessionOptions.ObjectSelectorMatchTypes.BeginsWith;
                            break;
                    }
                }
                Update_lbObjNames_ItemsSource(this.InputTextToMatch);
            }
        }
        #endregion

        #region OnObjectSelectorEvent-Related Items

        /// <summary>
        /// Raised on the UI thread with the selected name as sender and null event args.
        /// </summary>
        public event EventHandler OnObjectSelectedEvent;
        public event EventHandler OnObjectSelectedDialogueClosedEvent;

        /// <summary>
        /// Records the chosen key in ObjectSelectedName, then runs the name-selected handlers on a
        /// worker thread. The event and Close are queued back to the dispatcher because window work
        /// must run on the UI thread. With nothing selected, the window just closes unless pinned.
        /// </summary>
        private void ActOnSelectedItem()
        {

            if (lbObjNames.SelectedIndex > -1)
            {
                string itemselected = ((KeyValuePair<string, string>)lbObjNames.SelectedItem).Key;
                _ = ObjectSelectedName = itemselected;
                Task.Run(() =>
                {
                    this.apl.editEventsObject.RunObjectNameSelectedEventHandlers(itemselected);
                    _ = Dispatcher.BeginInvoke(((Action)(() =>
                    {
                        OnObjectSelectedEvent?.Invoke(itemselected, null);

                        if (!objectSelectorIsPinned)
                        {
                            Close();
                        }
                    })));
                });
            }
            else
            {
                if (!objectSelectorIsPinned)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// Holds the last selected name; Cancel sets it to null.
        /// </summary>
        public string ObjectSelectedName { get; set; }

        #endregion

        #region Events

        private void bnOK_Click(object sender, RoutedEventArgs e)
        {
            ActOnSelectedItem();
        }

        /// <summary>
        /// Enter and Return in the text editor act like OK, using whatever the list has selected.
        /// </summary>
        private void tbxTextToMatch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter
                || e.Key == Key.Return)
            {
                ActOnSelectedItem();
            }
        }

        /// <summary>
        /// Clears the result and the pin flag before closing.
        /// </summary>
        private void bnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.ObjectSelectedName = null;
            this.objectSelectorIsPinned = false;
            Close();
        }

        /// <summary>
        /// Case sensitivity lives in objectSelectorMatchCase, so the refresh here uses whatever
        /// value that property holds.
        /// </summary>
        private void cb_CheckedChanged(object sender, RoutedEventArgs e)
        {
            Update_lbObjNames_ItemsSource(this.InputTextToMatch);
        }

        /// <summary>
        /// The window sees keys before the editor does. Ctrl-Tab (without Alt or Windows) opens the
        /// owner's navigator, and arrow keys and Ctrl-Home/Ctrl-End move the list selection while
        /// focus stays in the editor.
        /// </summary>
        private void winObjectSelector_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl-Tab shows the main window's navigator
            if (e.Key == Key.Tab && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)
            && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
            && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows))
            {
                e.Handled = true;

                APL64WpfSession.MainWindow mw = Owner as APL64WpfSession.MainWindow;
                if (mw != null)
                {
                    // Queued at ContextIdle so the navigator opens after the current input has
                    // been processed.
                    _ = Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                     {
                         mw.ShowNavigatorWindowEx();
                     }));
                }
            }
            else if (sender is Window
                && lbObjNames.Items.Count > 0)
            {

                bool ctlKeyCond = e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control);
                bool shiftKeyCond = e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift);
                bool noModifierKeysCond = e.KeyboardDevice.Modifiers == ModifierKeys.None;
                // ReSharper disable once ArrangeRedundantParentheses
                bool altKeyCond = e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt);

                // Up and Down qualify with any modifiers, but only unmodified presses move below;
                // for example Shift-Up keeps the current index while still being marked handled.
                if (e.Key == Key.Up || e.Key == Key.Down
                    || ((e.Key == Key.Home) && ctlKeyCond && !(shiftKeyCond | altKeyCond))
                    || ((e.Key == Key.End) && ctlKeyCond && !(shiftKeyCond | altKeyCond)))
                {
                    int selIndex = this.lbObjNames.SelectedIndex;
                    // With no selection, any of these keys selects the first entry.
                    if (lbObjNames.SelectedIndex == -1)
                    {
                        selIndex = 0;
                    }
                    else if ((e.Key == Key.Up) & noModifierKeysCond)
                    {
                        selIndex = Math.Max(0, selIndex - 1);
                    }
                    else if ((e.Key == Key.Home) && ctlKeyCond && !(shiftKeyCond | altKeyCond))
                    {
                        selIndex = 0;
                    }
                    else if ((e.Key == Key.Down) & noModifierKeysCond)
                    {
                        // Clamped to the last entry; for example with 5 entries at index 4, Down
                        // gives Min(4, 5) = 4.
                        selIndex = Math.Min(lbObjNames.Items.Count - 1, selIndex + 1);
                    }
                    else if ((e.Key == Key.End) && ctlKeyCond && !(shiftKeyCond | altKeyCond))
                    {
                        selIndex = lbObjNames.Items.Count - 1;
                    }


                    _ = Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                     {
                         // Setting -1 first makes the second assignment a real change even when
                         // the index is unchanged, so bindings always see a new value; the editor
                         // then gets focus back so typing continues.
                         this.lbObjNamesSelectedIndex = -1;
                         this.lbObjNamesSelectedIndex = selIndex;
                         this.lbObjNames.ScrollIntoView(lbObjNames.SelectedItem);
                         this.tbxTextToMatch.APLTextEditor.TextArea.Focus();
                     }));

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// A double-click on an entry picks it as OK would.
        /// </summary>
        private void ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is ListBoxItem item)
            {
                lbObjNames.SelectedItem = item;
                ActOnSelectedItem();
                e.Handled = true;
            }
        }

        private void WinObjectSelector_OnGotFocus(object sender, RoutedEventArgs e)
        {
            WinObjectSelector_SetFocus();
        }

        private void WinObjectSelector_SetFocus()
        {
        }

        /// <summary>
        /// Remembers the selected key, or an empty string when nothing is selected, for the next
        /// refresh.
        /// </summary>
        private void lbObjNames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PriorObjectNameToMatch = (lbObjNames.SelectedIndex != -1) ? ((KeyValuePair<string, string>)lbObjNames.SelectedItem).Key : "";
        }

        /// <summary>
        /// Hands the fetch action to the owning main window when there is one, then closes unless
        /// pinned.
        /// </summary>
        private void bnFetchTextFileContent_Click(object sender, RoutedEventArgs e)
        {
            if (Owner is APL64WpfSession.MainWindow mw)
            {
                mw.bnFetchTextFileContent_Click();
            }
            if (!objectSelectorIsPinned)
            {
                Close();
            }
        }
        #endregion

        #region INPC

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so each setter raises
        /// PropertyChanged for itself.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        #endregion
    }
}
