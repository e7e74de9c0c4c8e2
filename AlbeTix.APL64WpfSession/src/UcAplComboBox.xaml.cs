/*
 * A WPF user control that wraps an editable combo box and exposes its text, item list, focus,
 * drop-down state and list cap as dependency properties. Key presses go through an APL keyboard
 * mapping and the mapped character is written at the caret or over the selection. Values typed by
 * the user are put at the head of the item list and logged in addedItems; on lost focus or
 * drop-down opening, all but the latest are removed again. Setting AplItemsSource or
 * AplMaxEltsInList in code re-trims the list. Loading binds the control's layout scale to the
 * session options' ViewScale.
 */
using AlbeTix.ObsvCollExtns;
using AlbeTix.SessionConfigOpts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Runtime.CompilerServices;


namespace AlbeTix.APL64WpfSession {
    public partial class UcAplComboBox : UserControl {

        /// <summary>
        /// Defaults to true; when true, the Loaded handler moves keyboard focus to the inner combo
        /// box.
        /// </summary>
        public static readonly DependencyProperty AplFocusProperty =
            DependencyProperty.Register(
                "AplFocus",
                typeof(bool),
                typeof(UcAplComboBox),
                new PropertyMetadata((bool)true)
            );

        public bool AplFocus {
            get {
                return ((bool)(this.GetValue(AplFocusProperty)));
            }

            set {
                SetValue(AplFocusProperty, value);
            }
        }

        public static readonly DependencyProperty AplTextProperty =
            DependencyProperty.Register(
                "AplText",
                typeof(string),
                typeof(UcAplComboBox),
                new PropertyMetadata((string)"")
            );

        /// <summary>
        /// WPF bindings write through SetValue, not this setter, so AplComboBoxAplTextChanged is
        /// raised only when AplText is assigned in code. It is raised even when the value is
        /// unchanged.
        /// </summary>
        public string AplText {
            get {
                return ((string)(this.GetValue(AplTextProperty)));
            }

            set {
                SetValue(AplTextProperty, value);
                if (AplComboBoxAplTextChanged != null) { AplComboBoxAplTextChanged(AplText); }
            }
        }

        public static readonly DependencyProperty AplMaxEltsInListProperty =
       DependencyProperty.Register(
           "AplMaxEltsInList",
           typeof(int),
           typeof(UcAplComboBox),
           new PropertyMetadata((int)0)
       );

        /// <summary>
        /// Zero, the default, means no cap. The setter re-trims at once, but only when the value is
        /// assigned in code.
        /// </summary>
        public int AplMaxEltsInList {
            get {
                return ((int)(this.GetValue(AplMaxEltsInListProperty)));
            }

            set {
                SetValue(AplMaxEltsInListProperty, value);

                ApplyAplMaxEltsInList();
            }
        }

        /// <summary>
        /// Trims only when the list is longer than the cap. Empty entries and AplText are filtered
        /// out, and AplText is put back first. Example: items a, b, "", c with AplText c and cap 2
        /// become c, a, b, then are cut to c, a. Assigning AplItemsSource runs this again, and the
        /// new count is within the cap, so it stops there.
        /// </summary>
        private void ApplyAplMaxEltsInList() {
            if (AplMaxEltsInList == 0)
                return;

            if (AplItemsSource.Count() > AplMaxEltsInList) {
                var aplItemsSourceExceptAplText = AplItemsSource.Where(e => !string.IsNullOrEmpty(e) && !e.Equals(AplText));
                var newAplItemsSourceObs = aplItemsSourceExceptAplText.ToObservableCollection();
                if (!string.IsNullOrEmpty(AplText))
                    newAplItemsSourceObs.Insert(0, AplText);
                var maxItemsAvail = Math.Min(AplMaxEltsInList, newAplItemsSourceObs.Count);
                newAplItemsSourceObs = newAplItemsSourceObs.Take(maxItemsAvail).ToObservableCollection();
                AplItemsSource = newAplItemsSourceObs;

            }
        }

        public static readonly DependencyProperty AplIsDropDownOpenProperty =
            DependencyProperty.Register(
                "AplIsDropDownOpen",
                typeof(bool),
                typeof(UcAplComboBox),
                new PropertyMetadata((bool)false)
            );

        public bool AplIsDropDownOpen {
            get {
                return ((bool)(this.GetValue(AplIsDropDownOpenProperty)));
            }

            set {
                SetValue(AplIsDropDownOpenProperty, value);
            }
        }

        public static readonly DependencyProperty AplItemsSourceProperty =
            DependencyProperty.Register(
                "AplItemsSource",
                typeof(System.Collections.ObjectModel.ObservableCollection<string>),
                typeof(UcAplComboBox),
                new PropertyMetadata(new System.Collections.ObjectModel.ObservableCollection<string>())
            );

        /// <summary>
        /// The setter enforces AplMaxEltsInList on each assigned list. Items added to the existing
        /// collection in place are not trimmed.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<string> AplItemsSource {
            get {
                return ((System.Collections.ObjectModel.ObservableCollection<string>)(this.GetValue(AplItemsSourceProperty)));
            }

            set {
                SetValue(AplItemsSourceProperty, value);

                ApplyAplMaxEltsInList();
            }
        }

        public static readonly DependencyProperty aplSessionOptionsProperty =
            DependencyProperty.Register(
                "aplSessionOptions",
                typeof(AplSessionOptions),
                typeof(UcAplComboBox),
                new PropertyMetadata(new AplSessionOptions())
            );

        /// <summary>
        /// Besides storing the options, the setter applies their tooltip behaviour to this control.
        /// The Loaded handler later resets that behaviour.
        /// </summary>
        public AplSessionOptions aplSessionOptions {
            get { return (AplSessionOptions)GetValue(aplSessionOptionsProperty); }
            set {
                SetValue(aplSessionOptionsProperty, value);
                ToolTipBehavior.SetToolTipBehavior(this, value);
            }
        }

        public static readonly DependencyProperty AplComboBoxForegroundProperty =
            DependencyProperty.Register(
                "AplComboBoxForeground",
                typeof(SolidColorBrush),
                typeof(UcAplComboBox),
                new PropertyMetadata(new SolidColorBrush())
            );

        /// <summary>
        /// The brush is also pushed straight to the template's text box. Before the template is
        /// applied no text box is found, and only the stored value changes.
        /// </summary>
        public SolidColorBrush AplComboBoxForeground {
            get { return (SolidColorBrush)GetValue(AplComboBoxForegroundProperty); }
            set {
                SetValue(AplComboBoxForegroundProperty, value);
                var tbox = GetComboBoxTextBox();
                if (tbox != null) {
                    tbox.Foreground = value;
                }
            }
        }

        /// <summary>
        /// Looks up the editable text part inside the combo box template. Callers check for null
        /// before use, except in the key handler after a mapped key.
        /// </summary>
        public TextBox GetComboBoxTextBox() => (TextBox)aplComboBox.Template.FindName("PART_EditableTextBox", aplComboBox);

        /// <summary>
        /// Assigning a value puts it into the list if needed, selects it, and then sets AplText,
        /// which raises AplComboBoxAplTextChanged.
        /// </summary>
        public string UserEnteredItem {
            get => _UserEnteredItem;
            set {
                _UserEnteredItem = value;
                UpdateComboBoxSelectedIndex(value);
                AplText = value;
            }
        }
        string _UserEnteredItem;

        /// <summary>
        /// A null value is ignored. A value not in the list is logged in addedItems and a new
        /// collection is built with it first, followed by the old distinct items. Example: list x,
        /// y and value z gives z, x, y and SelectedIndex 0. A value already present is only
        /// selected.
        /// </summary>
        public void UpdateComboBoxSelectedIndex(string value) {
            if (value != null) {
                if (!AplItemsSource.Contains(value)) {
                    addedItems.Add(value);
                    var newObs = new System.Collections.ObjectModel.ObservableCollection<string>();
                    newObs.Add(value);
                    newObs.AddRange(AplItemsSource.Distinct());
                    AplItemsSource = newObs;
                }
                aplComboBox.SelectedIndex = AplItemsSource.IndexOf(value);
            }
        }

        /// <summary>
        /// Each value prepended by UpdateComboBoxSelectedIndex is logged here, in order, so that
        /// UpdateAplItemsSource can keep only the newest one.
        /// </summary>
        List<string> addedItems = new List<string>();

        public delegate void AplComboBoxAplTextChangedEventHandler(string AplText);
        public event AplComboBoxAplTextChangedEventHandler AplComboBoxAplTextChanged;

        public UcAplComboBox() {
            InitializeComponent();
        }

        private void ucAplComboBox_Loaded(object sender, RoutedEventArgs e) {

            // Makes the inner combo box resolve its bindings against this control's properties.
            aplComboBox.DataContext = this;

            ToolTipBehavior.ResetToolTipBehavior(this);

            // ViewScale drives both axes of the scale transform through MultiplicativeConverter.
            // TwoWay means a changed scale value is written back to the options object.
            var scaleBinding = new System.Windows.Data.Binding {
                Path = new System.Windows.PropertyPath("ViewScale"),
                Source = aplSessionOptions,
                Mode = System.Windows.Data.BindingMode.TwoWay,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged,
                Converter = new MultiplicativeConverter(),
                ConverterParameter = 0.01
            };
            // These starting values are replaced as soon as the two bindings below are set.
            ScaleTransform st = new ScaleTransform() { ScaleX = 0.01, ScaleY = 0.01 };

            BindingOperations.SetBinding(st, ScaleTransform.ScaleXProperty, scaleBinding);
            BindingOperations.SetBinding(st, ScaleTransform.ScaleYProperty, scaleBinding);
            TransformGroup group = new TransformGroup();
            group.Children.Add(st);
            aplComboBox.LayoutTransform = group;

            // Selecting the first item raises SelectionChanged, which copies that item into
            // AplText.
            if ((aplComboBox.Items.Count > 0) && (aplComboBox.SelectedIndex == -1)) aplComboBox.SelectedIndex = 0;

            var txtbox = GetComboBoxTextBox();
            if (txtbox != null) {
                // Removing before adding keeps one handler attached even when Loaded fires again
                // after the control re-enters the visual tree.
                txtbox.GotFocus -= ComboBoxTextBox_GotFocus;
                txtbox.GotFocus += ComboBoxTextBox_GotFocus;
            }

            if (AplFocus) {
                aplComboBox.Focus();
            }

        }
        private void aplComboBox_PreviewKeyDown(object sender, KeyEventArgs e) {

            // With Alt held, WPF reports Key.System and puts the real key in SystemKey. Modifier
            // keys alone are left alone here.
            if (e.Key == Key.System) {
                if ((e.SystemKey == Key.LeftAlt) || (e.SystemKey == Key.LeftCtrl) || (e.SystemKey == Key.LeftShift) || (e.SystemKey == Key.RightAlt) || (e.SystemKey == Key.RightCtrl) || (e.SystemKey == Key.RightShift) || (e.SystemKey == Key.CapsLock)) {
                    // there is no processing to be done by this handler
                    return;
                }
            }
            var k = (e.Key == Key.System ? e.SystemKey : e.Key);

            var comboBoxTextBox = GetComboBoxTextBox();
            if (comboBoxTextBox != null) {
                // Same detach-then-attach step as in Loaded, so repeated key presses do not stack
                // LostFocus handlers.
                comboBoxTextBox.LostFocus -= ComboBoxTextBox_LostFocus;
                comboBoxTextBox.LostFocus += ComboBoxTextBox_LostFocus;
            }

            // Control shortcuts are not mapped, so the combo box handles them normally.
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control)) {
                return;
            }

            var unicode = AplKeyboardTools.KbdDefn.KeyToDecimalUnicode(k,
                e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt),
                e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift),
                Keyboard.Modifiers.HasFlag(ModifierKeys.Control),
                false
            );
            // -1 means the key has no mapped character and goes through untouched. Otherwise the
            // character replaces any selection. Example: text abcd with selection start 1 and
            // length 2 plus X gives aXd, caret 2.
            if (unicode != -1) {
                string character = Convert.ToChar(unicode).ToString();
                if (comboBoxTextBox.SelectionLength > 0) //synonymous with SelectionText.Length > 0
                  {
                    int start = comboBoxTextBox.SelectionStart;
                    aplComboBox.Text = aplComboBox.Text.Remove(comboBoxTextBox.SelectionStart, comboBoxTextBox.SelectionLength).Insert(start, character);
                    comboBoxTextBox.CaretIndex = start + 1;
                } else {
                    int carIdx = comboBoxTextBox.CaretIndex;
                    if (aplComboBox.Text == null) {
                        aplComboBox.Text = character;
                    } else {
                        aplComboBox.Text = aplComboBox.Text.Insert(carIdx, character);
                    }
                    comboBoxTextBox.CaretIndex = carIdx + 1;
                }
                // Marking the event handled stops the text box from also inserting the raw key.
                e.Handled = true;
            }
        }

        /// <summary>
        /// The wheel is forwarded to the main window's own handler when one is found. Otherwise it
        /// is ignored here.
        /// </summary>
        private void ucAplComboBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
            var mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
            mainWindow?.MainWindow_PreviewMouseWheel(sender, e);
        }

        private void aplComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {

            // The new item is copied through the AplText setter, so the change event fires for
            // list picks too.
            if (e.AddedItems.Count > 0) {
                AplText = e.AddedItems[0].ToString();
            }
            
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = "") {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private void ComboBoxTextBox_LostFocus(object sender, RoutedEventArgs e) => UpdateAplItemsSource();

        private void ComboBoxTextBox_GotFocus(object sender, RoutedEventArgs e) {
            // Update AplItemsSource and SelectedIndex in case AplText was changed as we lost focus
            if (UserEnteredItem != AplText)
                UserEnteredItem = AplText;
        }

        /// <summary>
        /// The newest logged entry is kept in the list and the earlier ones are removed. Example:
        /// logged a, b, c leaves c in AplItemsSource, removes a and b, and then clears the log.
        /// </summary>
        private void UpdateAplItemsSource() {
            if (addedItems.Count > 0) {
                // Update AplItemsSource so it includes the populated value from UserEnteredItem
                addedItems.RemoveAt(addedItems.Count - 1);
                for (var i = 0; i < addedItems.Count; i++)
                    AplItemsSource.Remove(addedItems[i]);
                addedItems.Clear();
            }
        }

        /// <summary>
        /// Prunes old typed entries first, then makes sure the current text is in the list and
        /// selected before the drop-down shows.
        /// </summary>
        private void aplComboBox_DropDownOpened(object sender, EventArgs e) {
            UpdateAplItemsSource();
            UpdateComboBoxSelectedIndex(AplText);                                                     
        }
    }
}
