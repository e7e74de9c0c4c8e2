/*
 * Backs a WPF dialog for editing user tools: a list of tools, each with menu text, action text,
 * one key and modifier flags. The caller supplies aplUserTools, ProductName and
 * aplUserToolsPriorXml and then reads UserClickedOK after the window closes. Setup runs on the
 * first activation, which builds the key list and selects the first tool. The list's selection
 * enables or disables the editor and the move buttons. Both OK and answering Yes on close run the
 * same check, which rejects '⍺' in action text and menu texts that become equal once underscores
 * are normalised.
 */
using System;
using VkModifiers = AlbeTix.AplKeyboardTools.KbdDefn.KeySelections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using AlbeTix.AplKeyboardTools;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for WinConfigureUserTools.xaml
    /// </summary>
    public partial class WinConfigureUserTools : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Set to true only after the checks pass, either on OK or on answering Yes at close. It
        /// stays false when the user picks No or cancels.
        /// </summary>
        public bool UserClickedOK;

        #region  -=  DependencyProperty Implementations & Callbacks  =-
        #region  -=  AplSessionOptions Implementation & Callback  =-
        /// <summary>
        /// Backing field for aplSessionOptions.
        /// </summary>
        private AplSessionOptions _aplSessionOptions;

        // ReSharper disable once UnusedMember.Local
        public AplSessionOptions aplSessionOptions
        {
            get { return _aplSessionOptions; }
            set
            {
                _aplSessionOptions = value;
                // ReSharper disable once ExplicitCallerInfoArgument
                OnPropertyChanged(nameof(aplSessionOptions));
                // Each assignment also re-applies the tooltip behaviour to this window, using the
                // new options.
                ToolTipBehavior.SetToolTipBehavior(this, value);
            }
        }
        #endregion
        #region  -=  AplUserTools Implementation & Callback  =-
        /// <summary>
        /// Backing field for aplUserTools. It is the collection that every handler below reads and
        /// changes.
        /// </summary>
        private AplUserTools _aplCommandKeys;
        
        public AplUserTools aplUserTools
        {
            get { return _aplCommandKeys; }
            set
            {
                _aplCommandKeys = value;
                // ReSharper disable once ExplicitCallerInfoArgument
                OnPropertyChanged(nameof(aplUserTools));
            }
        }
        #endregion
        #region  -=  AvailableKeys Implementation & Callback  =-
        private Dictionary<Key,string> _availableKeys;

        /// <summary>
        /// Maps every WPF Key to a display label built by GetAvailableKeys. The value is assigned
        /// on the first activation, not at construction.
        /// </summary>
        public Dictionary<Key,string> availableKeys
        {
            get { return _availableKeys; }
            set
            {
                _availableKeys = value;
                // ReSharper disable once ExplicitCallerInfoArgument
                OnPropertyChanged(nameof(availableKeys));
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Starts as an empty instance and is replaced in the Activated handler. Closing then
        /// stores this window's state into it.
        /// </summary>
        public WinStates winStates { get; set; } = new WinStates();

        public string ProductName { get; set; }
        /// <summary>
        /// Serialized form of the tools before editing. Closing compares it with the current
        /// serialization to detect changes. If it is left null, Equals returns false, so the
        /// unsaved-changes prompt appears.
        /// </summary>
        public string aplUserToolsPriorXml { get; set; }

        public WinConfigureUserTools()
        {
            // Only the XAML is loaded here. Work that needs ProductName and aplUserTools waits for
            // the Activated handler, because those are set after construction.
            InitializeComponent();
        }

        private void WinConfigureUserTools_OnActivated(object sender, EventArgs e)
        {
            // Unsubscribing first makes the rest run once, on the first activation only, not every
            // time the window regains focus.
            winConfigureUserTools.Activated -= WinConfigureUserTools_OnActivated;

            // Bindings in the XAML resolve against this window's own properties, such as
            // aplUserTools and availableKeys.
            DataContext = this;
            ToolTipBehavior.ResetToolTipBehavior(this);
            Title = ProductName + ": Configure User Tools";
            winStates = WinStates.Init_WinStates(winStates, this, Name, false);
            availableKeys = GetAvailableKeys();

            if (aplUserTools.AplUserToolsColl.Count > 0)
            {
                borderaplUserToolDefinition.IsEnabled = true;
                // Selecting index 0 raises the list's SelectionChanged, which syncs the key list
                // box to that tool's key.
                listViewExistingUserToolDefinitions.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Builds one label per Key enum name. The label is the key name followed by the character
        /// each modifier produces on the current keyboard definition. For example, an entry whose
        /// Base value is 'a', whose Shift value is 'A' and whose other values are negative gives "A
        /// Base(a) Shift(A)". A key with no entry gets just its name, such as "F5".
        /// </summary>
        private Dictionary<Key, string> GetAvailableKeys()
        {
            Dictionary<Key, string> dictAvailableKeys = new Dictionary<Key, string>();
            foreach (Key appKey in Enum.GetValues(typeof(Key)).Cast<Key>())
            {
                // The Key enum has several names that share one value, such as Return and Enter.
                // The second of these would make Add throw for a duplicate key, so only the first
                // name seen for each value is kept.
                if (!dictAvailableKeys.ContainsKey(appKey))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(appKey);
                    KeysListElt keyDefn =
                        KbdDefn.DictKbdDefns[KbdDefn.CurrentKeyboardDefinition].FirstOrDefault(e => e.key == appKey);
                    if (keyDefn != null)
                    {
                        // A negative value means no character for that modifier, so no segment is
                        // added for it. Otherwise the number is turned into the character it
                        // codes.
                        if (keyDefn.val[(int) VkModifiers.Base] >= 0)
                        {
                            sb.Append($" Base({Convert.ToChar(keyDefn.val[(int) VkModifiers.Base])})");
                        }
                        if (keyDefn.val[(int)VkModifiers.Shift] >= 0)
                        {
                            sb.Append($" Shift({Convert.ToChar(keyDefn.val[(int)VkModifiers.Shift])})");
                        }
                        if (keyDefn.val[(int)VkModifiers.Alt] >= 0)
                        {
                            sb.Append($" Alt({Convert.ToChar(keyDefn.val[(int)VkModifiers.Alt])})");
                        }
                        if (keyDefn.val[(int)VkModifiers.AltShift] >= 0)
                        {
                            sb.Append($" Alt+Shift({Convert.ToChar(keyDefn.val[(int)VkModifiers.AltShift])})");
                        }
                    }
                    dictAvailableKeys.Add(appKey,sb.ToString());
                }
            }
            return dictAvailableKeys;
        }

        /// <summary>
        /// Removes every selected tool, so more than one can go at once. It does nothing when the
        /// list is empty or nothing is selected.
        /// </summary>
        private void DeleteSelectedAplUserTool()
        {
            if (aplUserTools.AplUserToolsColl.Count > 0 && 
                listViewExistingUserToolDefinitions.SelectedIndex != -1)
            {
                // Kept tools are copied in order into a new collection, and the property is then
                // reassigned. The collection is not modified while it is being enumerated.
                ObservableCollection<AplUserTool> interimUserTools = new ObservableCollection<AplUserTool>();
                foreach (AplUserTool t in aplUserTools.AplUserToolsColl)
                {
                    if (!listViewExistingUserToolDefinitions.SelectedItems.Contains(t))
                    {
                        interimUserTools.Add(t);
                    }
                }
                aplUserTools.AplUserToolsColl = interimUserTools;
                // The editor panel is disabled once no tools remain.
                borderaplUserToolDefinition.IsEnabled = (aplUserTools.AplUserToolsColl.Count > 0);
            }
        }
        private void BnDeleteSelectedAplUserTool_OnClick(object sender, RoutedEventArgs e)
        {
            DeleteSelectedAplUserTool();
        }
        private void BnDeleteAllAplUserTools_OnClick(object sender, RoutedEventArgs e)
        {
            aplUserTools.AplUserToolsColl.Clear();
            borderaplUserToolDefinition.IsEnabled = false;
        }

        private void BnNewAplUserTool_OnClick(object sender, RoutedEventArgs e)
        {
            // New tools start with no key, no modifiers and placeholder action text.
            AplUserTool newAplUserTool = new AplUserTool
            {
                AplUserToolKey = Key.None,
                AplUserToolActionText = "⍝Action Text",
                AplUserToolModifierAlt = false,
                AplUserToolModifierShift = false,
                AplUserToolModifierControl = false,
                AplUserToolModifierWindows = false
            };
            newAplUserTool.AplUserToolMenuText = GetNextMenuText();
            aplUserTools.AplUserToolsColl.Add(newAplUserTool);
            borderaplUserToolDefinition.IsEnabled = (aplUserTools.AplUserToolsColl.Count > 0);
            // Selecting the new tool moves the editor onto it, then focus goes to the menu text
            // editor.
            listViewExistingUserToolDefinitions.SelectedItem = newAplUserTool;
            listViewExistingUserToolDefinitions.ScrollIntoView(newAplUserTool);
            UserToolDefnMenuText.APLTextEditor.Focus();
        }

        /// <summary>
        /// Finds the lowest n at which "New User Tool n" differs from every existing menu text,
        /// with underscores stripped on both sides. For example, if "New User Tool 1" and "New
        /// _User Tool 2" exist, n=1 and n=2 both match, so the result is "New User Tool 3".
        /// </summary>
        private string GetNextMenuText()
        {
            string RetVal;
            int i = 0;
            do
            {
                i++;
                RetVal = $"New User Tool {i}";
            } while (aplUserTools.AplUserToolsColl.Select(elt => elt.AplUserToolMenuText.Replace("_", "")).ToList()
                .Contains(RetVal.Replace("_", "")));
            return RetVal;
        }

        private void BnOK_OnClick(object sender, RoutedEventArgs e)
        {
            // Validate: "the only way that a user tool definition can have an \'argument\' is in the menu text - action text cannot contain '⍺'"
            if (aplUserTools.AplUserToolsColl.Any(elt => elt.AplUserToolActionText.Contains('⍺')) )
            {
                MessageBox.Show("A User Tools exists with '⍺' in the Action Text\n" +
                                "which is not supported", ProductName + ": Configure User Tools",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Normalises menu text for comparison. A doubled underscore becomes '⍺' first, then
            // every remaining single underscore is removed. So "_Save" and "S_ave" both become
            // "Save" and count as duplicates, while "Run__" becomes "Run⍺" and stays distinct from
            // "Run".
            List<string> wasUserToolMenuTextValues = aplUserTools.AplUserToolsColl
                .Select(elt => elt.AplUserToolMenuText.Replace("__", "⍺").Replace("_", ""))
                .ToList();
            // Distinct is ordinal, so texts that differ only in letter case are not treated as
            // duplicates.
            if (wasUserToolMenuTextValues.Count != wasUserToolMenuTextValues.Distinct().ToList().Count)
            {
                MessageBox.Show("User Tools exist with duplicate Menu Text", 
                                ProductName + ": Configure User Tools",
                                MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            UserClickedOK = true;
            Close();
        }

        private void WinConfigureUserTools_OnClosing(object sender, CancelEventArgs e)
        {
            // The prompt appears only when closing without OK and the serialized tools differ from
            // the snapshot taken before editing.
            if (!UserClickedOK && 
                !AplUserTools.SerializeToXML(aplUserTools).Equals(aplUserToolsPriorXml))
            {
                switch (MessageBox.Show("Unsaved changes exist\n" +
                            "Save Changes Now?", ProductName + ": Configure User Tools",
                    MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.OK))
                {
                    case MessageBoxResult.Cancel:
                        // Cancel keeps the window open.
                        e.Cancel = true;
                        break;
                    case MessageBoxResult.No:
                        // No closes the window with UserClickedOK still false.
                        break;
                    case MessageBoxResult.Yes:
                        // Answering Yes runs the same '⍺' and duplicate-text checks as OK. If
                        // either fails, the error is shown and the window stays open.
                        List<string> closingMenuTextValues = aplUserTools.AplUserToolsColl
                            .Select(elt => elt.AplUserToolMenuText.Replace("__", "⍺").Replace("_", ""))
                            .ToList();
                        if (aplUserTools.AplUserToolsColl.Any(elt => elt.AplUserToolActionText.Contains('⍺')) ||
                            closingMenuTextValues.Count != closingMenuTextValues.Distinct().ToList().Count)
                        {
                            MessageBox.Show("User Tools exist with '⍺' in the Action Text or duplicate Menu Text",
                                            ProductName + ": Configure User Tools",
                                            MessageBoxButton.OK, MessageBoxImage.Error);
                            e.Cancel = true;
                            break;
                        }
                        // Reached only when both checks pass, so the caller sees the same result
                        // as after OK.
                        UserClickedOK = true;
                        break;
                }
            }

            // The window state is stored on every Closing event, including ones where e.Cancel was
            // set above.
            winStates.GetSet_WinState(Name, false, new WinState(this, Name), true);   
        }

        private void Selector_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (listViewExistingUserToolDefinitions.SelectedIndex != -1)
            {
                // Brings the key list box's current selection into view after the tool selection
                // changes.
                listBoxKeys.ScrollIntoView(listBoxKeys.SelectedItem);
            }
        }

        /// <summary>
        /// Works only with exactly one selection. It swaps the tool with the one above by removing
        /// it and re-inserting it one index earlier, then reselects it. For example, the tool at
        /// index 3 is removed and inserted at index 2, and SelectedIndex becomes 2. The top item
        /// (index 0) is left where it is.
        /// </summary>
        private void BnMoveUpInToolOrder_OnClick(object sender, RoutedEventArgs e)
        {
            if (listViewExistingUserToolDefinitions.SelectedItems.Count == 1)
            {
                AplUserTool selectedUserTool = listViewExistingUserToolDefinitions.SelectedItem as AplUserTool;

                int userToolElt = aplUserTools.AplUserToolsColl.IndexOf(selectedUserTool);
                if (userToolElt == 0)
                {
                    return;
                }

                aplUserTools.AplUserToolsColl.RemoveAt(userToolElt);
                aplUserTools.AplUserToolsColl.Insert(userToolElt - 1, selectedUserTool);
                listViewExistingUserToolDefinitions.SelectedIndex = userToolElt - 1;
                listViewExistingUserToolDefinitions.ScrollIntoView(listViewExistingUserToolDefinitions.SelectedItem);
            }
        }

        private void BnMoveDownInToolOrder_OnClick(object sender, RoutedEventArgs e)
        {
            if (listViewExistingUserToolDefinitions.SelectedItems.Count == 1)
            {
                AplUserTool selectedUserTool = listViewExistingUserToolDefinitions.SelectedItem as AplUserTool;

                int userToolElt = aplUserTools.AplUserToolsColl.IndexOf(selectedUserTool);
                // The last item cannot move down, so the method returns.
                if (userToolElt == aplUserTools.AplUserToolsColl.Count - 1)
                {
                    return;
                }

                // Removing first shifts the later items up by one. Inserting at userToolElt + 1
                // therefore puts the tool just after its old next neighbour.
                aplUserTools.AplUserToolsColl.RemoveAt(userToolElt);
                aplUserTools.AplUserToolsColl.Insert(userToolElt + 1, selectedUserTool);
                borderaplUserToolDefinition.IsEnabled = (aplUserTools.AplUserToolsColl.Count > 0);
                listViewExistingUserToolDefinitions.SelectedIndex = userToolElt + 1;
                listViewExistingUserToolDefinitions.ScrollIntoView(listViewExistingUserToolDefinitions.SelectedItem);
            }
        }

        private void listViewExistingUserToolDefinitions_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The editor and the move buttons are only enabled for exactly one selected tool. Zero
            // or multiple selections disable them, though Delete still works on several.
            if (listViewExistingUserToolDefinitions.SelectedItems.Count == 1)
            {
                borderaplUserToolDefinition.IsEnabled = true;
                bnMoveUpInToolOrder.IsEnabled = true;
                bnMoveDownInToolOrder.IsEnabled = true;
                AplUserTool selectedUserTool = listViewExistingUserToolDefinitions.SelectedItem as AplUserTool;
                if (selectedUserTool != null)
                {
                    // Keeps the key list box in step with the selected tool's key. Key.None is
                    // also a Key enum value, so it appears in the list.
                    listBoxKeys.SelectedItem = selectedUserTool.AplUserToolKey;
                }
            }
            else 
            {
                borderaplUserToolDefinition.IsEnabled = false;
                bnMoveUpInToolOrder.IsEnabled = false;
                bnMoveDownInToolOrder.IsEnabled = false;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the name when called from a property setter. The setters above
        /// pass nameof explicitly as well.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// PreviewKeyDown runs before the ListView handles the key itself. Delete removes the
        /// selected tools, and marking the event handled stops any further handling of that key.
        /// </summary>
        private void listViewExistingUserToolDefinitions_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                DeleteSelectedAplUserTool();
                e.Handled = true;
            }
            else if (e.Key == Key.A)
            {
                // The A key is marked handled and nothing else is done, so the ListView never
                // processes it, whatever modifiers are held.
                e.Handled = true;
            }
        }
    }
}
