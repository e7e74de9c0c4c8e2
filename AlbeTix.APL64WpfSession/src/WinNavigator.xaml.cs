/*
 * Pane switcher that lists focusable UI elements paired with strings and reports which pair the
 * user picked. The caller supplies ProductName, the starting listBoxActivePanesSelectedIndex and
 * the element dictionary. The first activation focuses the list, binds the window and applies the
 * starting index. Tab and Shift+Tab cycle the selection with wrap-around. The window closes on a
 * double click, on a left click with a row selected, on Cancel, or on release of either Ctrl key.
 * Every close path runs Closing, which copies the selected pair into selectedDictElt for the
 * caller to read.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlbeTix.SessionConfigOpts;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using ListBox = System.Windows.Controls.ListBox;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for WinNavigator.xaml
    /// </summary>
    public partial class WinNavigator : Window, System.ComponentModel.INotifyPropertyChanged
    {
        private AplSessionOptions _aplSessionOptions;
        // ReSharper disable once InconsistentNaming
        private System.Collections.Generic.Dictionary<UIElement, string> _dictFocusableUiElements = new System.Collections.Generic.Dictionary<UIElement, string>();
        private System.Collections.Generic.KeyValuePair<UIElement, string> _selectedDictElt;

        public WinNavigator()
        {
            InitializeComponent();
        }

        public System.Collections.Generic.Dictionary<UIElement, string> dictFocusableUiElements
        {
            set
            {
                _dictFocusableUiElements = value;
                OnPropertyChanged("dictFocusableUiElements");
            }
            get { return _dictFocusableUiElements; }
        } // end of members to support Navigator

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

        public System.Collections.Generic.KeyValuePair<UIElement, string> selectedDictElt
        {
            set
            {
                _selectedDictElt = value;
                OnPropertyChanged("selectedDictElt");
            }
            get { return _selectedDictElt; }
        }

        /// <summary>
        /// Applied to the list only once, on the first activation, so it must be set before the
        /// window is shown.
        /// </summary>
        public int listBoxActivePanesSelectedIndex { set; get; }

        public string ProductName { set; get; }

        private void WinNavigator_OnActivated(object sender, EventArgs e)
        {
            // Unsubscribing makes this setup run on the first activation only.
            Activated -= new System.EventHandler(WinNavigator_OnActivated);
            Title = ProductName + ": Active Session Panes";
            // The list takes keyboard focus first so that its PreviewKeyDown handler receives the
            // Tab presses.
            listBoxActivePanes.Focus();
            DataContext = this;
            ToolTipBehavior.ResetToolTipBehavior(this);
            listBoxActivePanes.SelectedIndex = listBoxActivePanesSelectedIndex;
        }

        private void ListBoxActivePanes_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        private void BnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void WinNavigator_OnKeyUp(object sender, KeyEventArgs e)
        {
            // Closing on Ctrl release lets the window work while Ctrl is held: Tab moves the
            // selection, and letting go of Ctrl commits it.
            if (e.Key is Key.LeftCtrl or Key.RightCtrl)
            {
                Close();
            }
        }

        private void ListBoxActivePanes_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (listBoxActivePanes.SelectedIndex != -1)
            {
                Close();
            }
        }

        private void ListBoxActivePanes_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The var _ pattern always matches, so the test is simply Tab with a row selected.
            // Example with 4 rows: Shift+Tab on index 0 wraps to 3, and Tab on index 3 wraps to 0.
            // Marking the key handled stops Tab from moving focus out of the list.
            if (e.Key is Key.Tab and var _ && listBoxActivePanes.SelectedIndex != -1)
            {
                if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift))
                {
                    if (listBoxActivePanes.SelectedIndex == 0)
                    {
                        listBoxActivePanes.SelectedIndex = listBoxActivePanes.Items.Count - 1;
                    }
                    else
                    {
                        listBoxActivePanes.SelectedIndex = listBoxActivePanes.SelectedIndex - 1;
                    }
                }
                else
                {
                    if (listBoxActivePanes.SelectedIndex == listBoxActivePanes.Items.Count - 1)
                    {
                        listBoxActivePanes.SelectedIndex = 0;
                    }
                    else
                    {
                        listBoxActivePanes.SelectedIndex = listBoxActivePanes.SelectedIndex + 1;
                    }
                }
                e.Handled = true;
            }
        }

        private void WinNavigator_OnClosing(object sender, CancelEventArgs e)
        {
            // SelectedItem is cast to a nullable pair so that no selection yields null.
            // selectedDictElt then becomes the default pair, whose Key and Value are both null.
            selectedDictElt
            = (System.Collections.Generic.KeyValuePair<UIElement, string>?)listBoxActivePanes.SelectedItem ?? default;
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
