/*
 * Shows the glyphs that a keyboard definition assigns to each on-screen key and lets the user
 * switch to another definition. On first activation it copies the session's definition into the
 * shared KbdDefn.CurrentKeyboardDefinition. It then paints every key's base, shift, alt and
 * alt-shift text blocks from that definition and selects the key at row 0, column 0. Picking a
 * definition in the combo box repaints all keys, and clicking a key highlights it and fills the
 * detail fields with its glyphs and decimal code points. OK compares the chosen definition with
 * the one seen at activation and, once the user confirms, stores it in the session options and
 * sets RestartRequired for the caller to read.
 */
using AlbeTix.AplCmdLineArgs;
using AlbeTix.AplKeyboardTools;
using AlbeTix.Common;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for WinDefineKeyboard.xaml
    /// </summary>
    public partial class WinDefineKeyboard : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// These three method access methods and the event handler implement
        /// a property changed notification.  They are used to update bindings
        /// automatically if the associated variable's value changes.
        /// 
        /// The event is not in itself sufficient, unless
        /// we are willing to instantiate an INotifyPropertyChanged class as
        /// the DataContext at initialization.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// The setters below pass their names explicitly, so the CallerMemberName default only
        /// applies to calls made without an argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// SelectedRow and SelectedCol are one-based, while control names and KbdDefn lookups are
        /// zero-based, so callers subtract 1. The initial value 1 for both matches the bnR0C0
        /// button selected at activation.
        /// </summary>
        public int SelectedRow { get => _SelectedRow; set { _SelectedRow = value; OnPropertyChanged("SelectedRow"); } }
        int _SelectedRow = 1;
        public int SelectedCol { get => _SelectedCol; set { _SelectedCol = value; OnPropertyChanged("SelectedCol"); } }
        int _SelectedCol = 1;
        public string NetKeyName { get => _NetKeyName; set { _NetKeyName = value; OnPropertyChanged("NetKeyName"); } }
        string _NetKeyName;
        public KeyValuePair<string, string> SelectedAltGlyphItem { get => _SelectedAltGlyphItem; set { _SelectedAltGlyphItem = value; OnPropertyChanged("SelectedAltGlyphItem"); } }
        KeyValuePair<string, string> _SelectedAltGlyphItem;
        public KeyValuePair<string, string> SelectedAltShiftGlyphItem { get => _SelectedAltShiftGlyphItem; set { _SelectedAltShiftGlyphItem = value; OnPropertyChanged("SelectedAltShiftGlyphItem"); } }
        KeyValuePair<string, string> _SelectedAltShiftGlyphItem;
        public WinStates winStates { get; set; }

        /// <summary>
        /// The setter also applies the tooltip behaviour for the new options. It must be set before
        /// the window is activated, because activation reads CurrentKeyboardDefinition from it.
        /// </summary>
        public AplSessionOptions aplSessionOptions
        {
            get => _aplSessionOptions;
            set
            {
                _aplSessionOptions = value;
                OnPropertyChanged("aplSessionOptions");
                ToolTipBehavior.SetToolTipBehavior(this, value);
            }
        }
        AplSessionOptions _aplSessionOptions;
        /// <summary>
        /// This is true after closing only when OK was clicked, the definition differed from the
        /// one at activation, and the user confirmed the restart prompt.
        /// </summary>
        public bool RestartRequired = false;

        // Constructor.
        public WinDefineKeyboard()
        {
            InitializeComponent();
        } // WinDefineKeyboard() constructor.

        public string ProductName { get; set; }
        /// <summary>
        /// The default brush and thickness are captured from bnR0C0 before any highlighting, so
        /// that a deselected button can be restored to them.
        /// </summary>
        Button? _SelectedButton;
        Brush? _ButtonBorderBrushDefault;
        Thickness _ButtonBorderThicknessDefault;
        Key _SelectedKey;
        /// <summary>
        /// This is the definition in effect at activation, and bnOK_Click compares against it to
        /// decide whether anything changed.
        /// </summary>
        KbdDefn.KeyboardDefinitions originalKeyboardDefinition;

        private void winDefineKeyboard_Activated(object sender, EventArgs e)
        {
            // Activated fires every time the window regains focus, so the handler detaches itself.
            // Without this, each refocus would reset the selection and reload the session's
            // definition.
            this.Activated -= winDefineKeyboard_Activated;
            // Binding to the window itself lets the XAML resolve the notifying properties above.
            this.DataContext = this;

            // Enable tooltips.
            ToolTipBehavior.ResetToolTipBehavior(this);

            // Manage window state: restore last left, top, width, height and maximized state.
            winStates = WinStates.Init_WinStates(winStates, this, this.Name, caseSensitive: false);
            Title = $"{ProductName}: Keyboard Definition";

            originalKeyboardDefinition = aplSessionOptions.CurrentKeyboardDefinition;
            cbxAvailKbdDefns.ItemsSource = KbdDefn.DictKbdDefnsItemsSource;

            // KbdDefn.CurrentKeyboardDefinition is static shared state. ApplyAllGlyphs,
            // SetSelectedButton and bnOK_Click all read it.
            KbdDefn.CurrentKeyboardDefinition = aplSessionOptions.CurrentKeyboardDefinition;
            ApplyAllGlyphs();

            // These defaults must be read before SetSelectedButton thickens bnR0C0's border.
            _ButtonBorderBrushDefault = bnR0C0.BorderBrush;
            _ButtonBorderThicknessDefault = bnR0C0.BorderThickness;
            SetSelectedButton(bnR0C0);

            FillInputFields(SelectedRow - 1, SelectedCol - 1);
            // The index is the enum cast to int, so the combo items must be in enum order. If this
            // changes the index, cbxAvailKbdDefns_SelectionChanged runs and repaints with the same
            // definition.
            cbxAvailKbdDefns.SelectedIndex = (int)KbdDefn.CurrentKeyboardDefinition;

        } // winDefineKeyboard_Activated().

        private void winDefineKeyboard_Closing(object? sender, CancelEventArgs e)
        {
            // Remember the dimensions of this window before closing it.
            WinState thisWindowState = new(this, this.Name);
            winStates.GetSet_WinState(this.Name, false, thisWindowState, true);
        } // winDefineKeyboard_Closing().

        private void ApplyAllGlyphs()
        {
            // In each entry, val[0] to val[3] hold the base, shift, alt and alt-shift character
            // codes, and val[4] and val[5] hold the key's row and column. A value of -1 means
            // none.
            foreach (KeysListElt setting in KbdDefn.DictKbdDefns[KbdDefn.CurrentKeyboardDefinition])
            {
                // Entries with no on-screen position are skipped. An entry whose key is 0 is drawn
                // with all four glyphs blank.
                if ((setting.val[4] != -1) && (setting.val[5] != -1))
                {
                    TextBlock[] textblock = GetButtonTextBlocks(setting.val[4], setting.val[5]);
                    // Base and shift codes go through Math.Abs, so a negative code displays the
                    // same character as its positive value. Alt and alt-shift codes are converted
                    // as they are.
                    textblock[0].Text = (setting.val[0] == -1 || setting.key == 0) ? string.Empty : Convert.ToChar(Math.Abs(setting.val[0])).ToString();
                    textblock[1].Text = (setting.val[1] == -1 || setting.key == 0) ? string.Empty : Convert.ToChar(Math.Abs(setting.val[1])).ToString();
                    textblock[2].Text = (setting.val[2] == -1 || setting.key == 0) ? string.Empty : Convert.ToChar(setting.val[2]).ToString();
                    textblock[3].Text = (setting.val[3] == -1 || setting.key == 0) ? string.Empty : Convert.ToChar(setting.val[3]).ToString();
                } // if ((setting.val[4] != -1) && (setting.val[5] != -1)).
            } // foreach (KeysListElt setting in KbdDefn.DictKbdDefns[KbdDefn.CurrentKeyboardDefinition]).
            // The detail fields are refreshed so that they show the newly painted glyphs of the
            // currently selected key.
            FillInputFields(SelectedRow - 1, SelectedCol - 1);
        } // ApplyAllGlyphs().

        /// <summary>
        /// This returns the base, shift, alt and alt-shift blocks in that order for zero-based
        /// coordinates. For example, row 2, column 10 looks up textBlockR2C10_Base through
        /// textBlockR2C10_AltShift.
        /// </summary>
        TextBlock[] GetButtonTextBlocks(int row, int col)
        {
            TextBlock[] result = new TextBlock[]
            {
                FindName($"textBlockR{row}C{col}_Base") as TextBlock,
                FindName($"textBlockR{row}C{col}_Shift") as TextBlock,
                FindName($"textBlockR{row}C{col}_Alt") as TextBlock,
                FindName($"textBlockR{row}C{col}_AltShift") as TextBlock,
            };
            return result;
        } //  getButtonTextBlocks().

        private void bnOK_Click(object sender, RoutedEventArgs e)
        {
            // The session options are touched only when the chosen definition differs from the one
            // captured at activation.
            bool modified = (this.originalKeyboardDefinition != KbdDefn.CurrentKeyboardDefinition);
            RestartRequired = modified;
            if (RestartRequired)
            {
                StringBuilder argSB = new StringBuilder();
                argSB.AppendLine($"Click OK: The current {ProductName} session will be ended, any unsaved current workspace modifications will be lost,");
                argSB.AppendLine($"the modified keyboard definition will apply to new sessions and a new session will be started.");
                argSB.AppendLine();
                argSB.AppendLine($"Click Cancel: The current {ProductName} session will continue and the modified keyboard definition will not be used.");

                // Cancel is the default button, so pressing Enter keeps the current session.
                MessageBoxResult result = MessageBox.Show(argSB.ToString(), "Keyboard Definition",
                      MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);

                if (result == MessageBoxResult.OK)
                {
                    RestartRequired = true;
                    // The new definition is written back to the session options only on
                    // confirmation.
                    aplSessionOptions.CurrentKeyboardDefinition = KbdDefn.CurrentKeyboardDefinition;
                }
                else
                {
                    RestartRequired = false;
                }
            } // if (RestartRequired) 
            // Closing raises winDefineKeyboard_Closing, which saves the window's position and
            // size.
            Close();
        } // bnOK_Click().

        private void bnCancel_Click(object sender, RoutedEventArgs e)
        {
            RestartRequired = false;
            Close();
        } // bnCancel_Click().

        private void cbxAvailKbdDefns_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when the selection is cleared. Resetting it to 0 raises this
            // event again, and that second call does the repaint, so this call returns at once.
            if (cbxAvailKbdDefns.SelectedIndex == -1)
            {
                cbxAvailKbdDefns.SelectedIndex = 0;
                return;
            }
            // SelectedValue is expected to hold a KbdDefn.KeyboardDefinitions value.
            KbdDefn.CurrentKeyboardDefinition = (KbdDefn.KeyboardDefinitions)cbxAvailKbdDefns.SelectedValue;
            ApplyAllGlyphs();
            // The same button is reselected so that _SelectedKey is looked up again in the newly
            // chosen definition.
            SetSelectedButton((_SelectedButton != null) ? _SelectedButton : bnR0C0);

        } // cbxAvailKbdDefns_SelectionChanged().
        /// <summary>
        /// This restores the previous button's border, highlights bn and records the key at its
        /// position. The button name is expected to look like "bnR2C10": one row digit at index 3,
        /// then 'C', then the column from index 5. First() throws if the current definition has no
        /// entry at that row and column.
        /// </summary>
        void SetSelectedButton(Button bn)
        {
            // Changed border back to default.
            if (_SelectedButton != null)
            {
                _SelectedButton.BorderBrush = _ButtonBorderBrushDefault;
                _SelectedButton.BorderThickness = _ButtonBorderThicknessDefault;
            }
            _SelectedButton = bn;
            _SelectedButton.BorderBrush = (SolidColorBrush)this.Resources["BorderColorForSelectedKeyPosition"];
            _SelectedButton.BorderThickness = new Thickness(2.0);

            int row = Convert.ToInt32(bn.Name.Substring(3, 1));
            int col = Convert.ToInt32(bn.Name.Substring(5));

            KeysListElt setting = KbdDefn.DictKbdDefns[KbdDefn.CurrentKeyboardDefinition].
                Where(elt => (elt.val[4] == row) &&
                    (elt.val[5] == col)).
                First();
            _SelectedKey = setting.key;
        } // SetSelectedButton().
        private void bnClickEventHandler(object sender, RoutedEventArgs e)
        {
            // Only Button senders are handled. Any other sender is ignored.
            if (sender is Button bn)
            {
                SetSelectedButton(bn);

                string s = bn.Name;
                int indxC = s.IndexOf("C");
                int strLen = s.Length;
                // Unlike SetSelectedButton, this parses up to the 'C', so the row may have several
                // digits. For example, "bnR3C12" gives indxC 4, SelectedRow 4 and SelectedCol 13,
                // and FillInputFields then receives 3 and 12.
                SelectedRow = 1 + Convert.ToInt32(s.Substring(3, indxC - 3));
                SelectedCol = 1 + Convert.ToInt32(s.Substring(indxC + 1, strLen - (indxC + 1)));

                FillInputFields(SelectedRow - 1, SelectedCol - 1);
            } // if (sender is Button bn).
        } // bnClickEventHandler().
        /// <summary>
        /// The parameters shadow the one-based properties and are zero-based.
        /// </summary>
        void FillInputFields(int SelectedRow, int SelectedCol)
        {
            NetKeyName = KbdDefn.GetWPFKeyFromDictKbdRcToKey(SelectedRow, SelectedCol).ToString();

            TextBlock[] textBlocks = GetButtonTextBlocks(SelectedRow, SelectedCol);
            // The check box is checked when the key has a base glyph and cleared when it has none.
            chkBoxKeyNone.IsChecked = (string.IsNullOrEmpty(textBlocks[0].Text)) ? false : true;
            // Empty or whitespace-only glyph text is shown as "N/A" in both the glyph and the code
            // point fields.
            if (string.IsNullOrWhiteSpace(textBlocks[0].Text))
            {
                this.tblkGlyphBase.Text = "N/A";
                this.tblkUnicodeBase.Text = "N/A";
            }
            else
            {
                // The first non-space character is shown, and its code point is shown in decimal.
                // For example, "A" displays as A and 65.
                this.tblkGlyphBase.Text = textBlocks[0].Text.Trim().Substring(0, 1);
                this.tblkUnicodeBase.Text = Convert.ToInt32(this.tblkGlyphBase.Text.Trim().Substring(0, 1).ToCharArray()[0]).ToString();
            }
            if (string.IsNullOrWhiteSpace(textBlocks[1].Text))
            {
                this.tblkGlyphShift.Text = ("N/A");
                this.tblkUnicodeShift.Text = "N/A";
            }
            else
            {
                this.tblkGlyphShift.Text = textBlocks[1].Text.Trim().Substring(0, 1);
                this.tblkUnicodeShift.Text = Convert.ToInt32(this.tblkGlyphShift.Text.Trim().Substring(0, 1).ToCharArray()[0]).ToString();
            }
            if (string.IsNullOrWhiteSpace(textBlocks[2].Text))
            {
                this.tblkGlyphAlt.Text = "N/A";
                this.tblkUnicodeAlt.Text = "N/A";
            }
            else
            {
                this.tblkGlyphAlt.Text = textBlocks[2].Text.Trim().Substring(0, 1);
                this.tblkUnicodeAlt.Text = Convert.ToInt32(this.tblkGlyphAlt.Text.Trim().Substring(0, 1).ToCharArray()[0]).ToString();
            }
            if (string.IsNullOrWhiteSpace(textBlocks[3].Text))
            {
                this.tblkGlyphAltShift.Text = "N/A";
                this.tblkUnicodeAltShift.Text = "N/A";
            }
            else
            {
                this.tblkGlyphAltShift.Text = textBlocks[3].Text.Trim().Substring(0, 1);
                this.tblkUnicodeAltShift.Text = Convert.ToInt32(this.tblkGlyphAltShift.Text.Trim().Substring(0, 1).ToCharArray()[0]).ToString();
            }

        } // FillInputFields().

    } // class WinDefineKeyboard.
} // namespace AlbeTix.APL64WpfSession.
