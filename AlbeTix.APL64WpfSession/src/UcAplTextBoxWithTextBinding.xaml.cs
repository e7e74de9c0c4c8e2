/*
 * A user control that wraps an AvalonEdit text editor (APLTextEditor) behind bindable dependency
 * properties for text, read-only state, border, height, Enter handling and Tab behaviour. On
 * Loaded it binds its layout root to itself, sets the border colour, turns null text into an empty
 * string and begins forwarding the editor's TextChanged as APLTextBoxTextChanged. PreviewKeyDown
 * catches keys in the TextArea. It moves focus on Tab when set to MoveToControl, drops Enter
 * unless returns are accepted, and turns other keys into APL characters through KbdDefn. Focus
 * handling selects the text or moves the caret to the end, and the border colour tracks keyboard
 * focus. Mouse wheel events are passed on to the main window.
 */
using AlbeTix.AplKeyboardTools;
using AlbeTix.WpfVisualTreeTools;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Interaction logic for ucAplTextBoxWithTextBinding.xaml
    /// </summary>
    public partial class UcAplTextBoxWithTextBinding : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Only loads the XAML. The DataContext that the inner bindings use is set later, in the
        /// Loaded handler.
        /// </summary>
        public UcAplTextBoxWithTextBinding()
        {
            InitializeComponent();
        }

        #region dependency properties
        
        /// <summary>
        /// Defaults to null, which the Loaded handler replaces with an empty string.
        /// </summary>
        public static readonly DependencyProperty APLTextBoxTextProperty = DependencyProperty.Register("APLTextBoxText", typeof(string), typeof(UcAplTextBoxWithTextBinding),
                                                                                                            new FrameworkPropertyMetadata { DefaultValue = null });

        public static readonly DependencyProperty APLTextBoxIsReadOnlyProperty = DependencyProperty.Register("APLTextBoxIsReadOnly", typeof(bool), typeof(UcAplTextBoxWithTextBinding),
                                                                                                             new FrameworkPropertyMetadata(false));

        /// <summary>
        /// When true, focusing the control selects all of the text. When false, the caret goes to
        /// the end.
        /// </summary>
        public static readonly DependencyProperty APLSelectDefaultResponseProperty = DependencyProperty.Register("APLSelectDefaultResponse", typeof(bool), 
                                                                                                                  typeof(UcAplTextBoxWithTextBinding), 
                                                                                                                  new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty APLTextBoxBorderThicknessProperty = DependencyProperty.Register("APLTextBoxBorderThickness", typeof(Thickness), typeof(UcAplTextBoxWithTextBinding),
                                                                                                                    new FrameworkPropertyMetadata(new Thickness(0.5)));

        public static readonly DependencyProperty APLTextBoxMaxHeightProperty = DependencyProperty.Register("APLTextBoxMaxHeight", typeof(double), typeof(UcAplTextBoxWithTextBinding),
                                                                                                            new FrameworkPropertyMetadata(Double.NaN));
        /// <summary>
        /// Defaults to false, so Enter is dropped in PreviewKeyDown unless a consumer enables it.
        /// </summary>
        public static readonly DependencyProperty APLTextBoxAcceptsReturnProperty = DependencyProperty.Register("APLTextBoxAcceptsReturn", typeof(Boolean), typeof(UcAplTextBoxWithTextBinding),
                                                                                                                new FrameworkPropertyMetadata(false, 
                                                                                                                                    new PropertyChangedCallback(OnAPLTextBoxAcceptsReturnChanged)));
        /// <summary>
        /// Writes the new value back through the CLR setter so that changes made by a binding or
        /// SetValue also raise APLTextBoxAcceptsReturnChanged. The setter's SetValue passes the
        /// same value, so WPF does not call this callback again.
        /// </summary>
        private static void OnAPLTextBoxAcceptsReturnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UcAplTextBoxWithTextBinding ctrl = ((UcAplTextBoxWithTextBinding)d);
            ctrl.APLTextBoxAcceptsReturn = (Boolean)e.NewValue;
        }

        /// <summary>
        /// Defaults to InsertSpaces, which leaves Tab to the editor. MoveToControl makes Tab and
        /// Shift+Tab move focus in PreviewKeyDown.
        /// </summary>
        public static readonly DependencyProperty APLTextBoxTabOptionProperty = DependencyProperty.Register("APLTextBoxTabOption", typeof(APLTextBoxTabOptions), typeof(UcAplTextBoxWithTextBinding),
                                                                                 new FrameworkPropertyMetadata(APLTextBoxTabOptions.InsertSpaces,
                                                                                             new PropertyChangedCallback(OnAPLTextBoxTabOptionChanged)));

        private static void OnAPLTextBoxTabOptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion

        #region events

        /// <summary>
        /// Setting the DataContext to this control lets the XAML bindings resolve against the
        /// APLTextBox properties. A null text is turned into "" before TextChanged is hooked up.
        /// </summary>
        private void UcAplTextBoxWithTextBinding_OnLoaded(object sender, RoutedEventArgs e)
        {
            gridLayoutRoot.DataContext = this;
            string defaultBorderBrushColorString = "#383838";
            APLTextEditor.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(defaultBorderBrushColorString);

            if (this.APLTextBoxText == null)
                this.APLTextBoxText = "";

            this.APLTextEditor.TextChanged += APLTextEditor_TextChanged;
        }

        public event APLTextBoxTextChangedEH APLTextBoxTextChanged;

        public delegate void APLTextBoxTextChangedEH(object source, PropertyChangedEventArgs e);

        /// <summary>
        /// The sender is the inner editor, not this control. Subscribers get null arguments unless
        /// the editor's arguments are a PropertyChangedEventArgs.
        /// </summary>
        private void APLTextEditor_TextChanged(object sender, EventArgs e)
        {
            APLTextBoxTextChanged?.Invoke(sender, e as PropertyChangedEventArgs);
        }

        private void APLTextEditor_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            string focusBorderBrushColorString = "#FF569DE5";
            APLTextEditor.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(focusBorderBrushColorString);
        }

        /// <summary>
        /// Puts back the unfocused border colour and clears any selection, so the selected text
        /// isn't left highlighted after focus leaves.
        /// </summary>
        private void APLTextEditor_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            string defaultBorderBrushColorString = "#383838";
            APLTextEditor.BorderBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(defaultBorderBrushColorString);
            APLTextEditor.SelectionLength = 0;
        }

        private void UcAplTextBoxWithTextBinding_OnGotFocus(object sender, RoutedEventArgs e)
        {
            SetFocus();
        }

        /// <summary>
        /// The work is queued at ContextIdle, so it runs after pending input and layout work. Focus
        /// goes to the inner TextArea, not the control. For the text "abc" the result is either the
        /// selection 0 to 3 or the caret at 3.
        /// </summary>
        private void SetFocus()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(delegate ()
            {
                APLTextEditor.TextArea.Focus();

                if (this.APLSelectDefaultResponse)
                {
                    APLTextEditor.SelectionStart = 0;
                    APLTextEditor.SelectionLength = APLTextEditor.Document.TextLength;
                }
                else
                    APLTextEditor.CaretOffset = APLTextEditor.Document.TextLength;
            }));
        }

        public string APLTextBoxText
        {
            get => (string)GetValue(APLTextBoxTextProperty);
            set => SetValue(APLTextBoxTextProperty, value);
        }

        public bool APLTextBoxIsReadOnly
        {
            get => (bool)GetValue(APLTextBoxIsReadOnlyProperty);
            set => SetValue(APLTextBoxIsReadOnlyProperty, value);
        }

        public bool APLSelectDefaultResponse
        {
            get => (bool)GetValue(APLSelectDefaultResponseProperty);
            set => SetValue(APLSelectDefaultResponseProperty, value);
        }

        public Thickness APLTextBoxBorderThickness
        {
            get => (Thickness)GetValue(APLTextBoxBorderThicknessProperty);
            set => SetValue(APLTextBoxBorderThicknessProperty, value);
        }

        public Double APLTextBoxMaxHeight
        {
            get => (Double)GetValue(APLTextBoxMaxHeightProperty);
            set => SetValue(APLTextBoxMaxHeightProperty, value);
        }

        /// <summary>
        /// SetValue comes first so handlers that read the property see the new value. The event is
        /// raised on every set, even when the value does not change.
        /// </summary>
        public Boolean APLTextBoxAcceptsReturn
        {
            get => (Boolean)GetValue(APLTextBoxAcceptsReturnProperty);
            set
            {
                // Note: 'SetValue' must be first.
                SetValue(APLTextBoxAcceptsReturnProperty, value);

                if (APLTextBoxAcceptsReturnChanged != null)
                {
                    PropertyChangedEventArgs e = new PropertyChangedEventArgs(nameof(APLTextBoxAcceptsReturn));
                    APLTextBoxAcceptsReturnChanged(this, e);
                }
            }
        }

        public event APLTextBoxAcceptsReturnChangedEH APLTextBoxAcceptsReturnChanged;

        public delegate void APLTextBoxAcceptsReturnChangedEH(object source, PropertyChangedEventArgs e);

        /// <summary>
        /// Unlike AcceptsReturn, the change callback for this property does not call the setter, so
        /// only assignments through this setter raise APLTextBoxTabOptionChanged.
        /// </summary>
        public APLTextBoxTabOptions APLTextBoxTabOption
        {
            get => (APLTextBoxTabOptions)GetValue(APLTextBoxTabOptionProperty);
            set
            {
                // Note: 'SetValue' must be first.
                SetValue(APLTextBoxTabOptionProperty, value);

                if (APLTextBoxTabOptionChanged != null)
                {
                    PropertyChangedEventArgs e = new PropertyChangedEventArgs(nameof(APLTextBoxTabOption));
                    APLTextBoxTabOptionChanged(this, e);
                }
            }
        }
        public event APLTextBoxTabOptionChangedEH APLTextBoxTabOptionChanged;

        public delegate void APLTextBoxTabOptionChangedEH(object source, PropertyChangedEventArgs e);

        public enum APLTextBoxTabOptions
        {
            InsertSpaces,
            MoveToControl,
        }

        #endregion

        #region routed events

        /// <summary>
        /// Only keys from the AvalonEdit TextArea are handled. With Alt held, WPF reports
        /// Key.System and the real key is in SystemKey.
        /// </summary>
        private void APLTextEditor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.OriginalSource is ICSharpCode.AvalonEdit.Editing.TextArea textArea)
            {
                Key realKey;

                if (e.Key == Key.System)
                    realKey = e.SystemKey;
                else
                    realKey = e.Key;

                // If a modifier key on its own was pressed, return - Otherwise the code below will interfere with processing of the key.
                if (realKey == Key.LeftAlt || realKey == Key.RightAlt ||
                    realKey == Key.LeftShift || realKey == Key.RightShift || realKey == Key.LeftCtrl || realKey == Key.RightCtrl || realKey == Key.LWin || realKey == Key.RWin)
                    return;

                // Do Next/Prev with tab key first.
                if (this.APLTextBoxTabOption == APLTextBoxTabOptions.MoveToControl && e.Key == Key.Tab &&
                    !Keyboard.Modifiers.HasFlag(ModifierKeys.Control) && !Keyboard.Modifiers.HasFlag(ModifierKeys.Alt))
                {
                    // If the sender is not that editor type, focus does not move but the Tab is
                    // still marked handled, so it is dropped.
                    AvalonEditTextEditorWithBindableTextProperty avedit = sender as AvalonEditTextEditorWithBindableTextProperty;
                    if (avedit != null)
                    {
                        TraversalRequest tRequest;

                        // Shift+Tab moves back from the whole editor, while plain Tab moves from
                        // the TextArea so that it reaches the next item inside this control first.
                        if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
                        {
                            tRequest = new TraversalRequest(FocusNavigationDirection.Previous);
                            avedit.MoveFocus(tRequest);
                        }
                        else
                        {
                            tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                            
                            // Use MoveFocus on the 'TextArea' to get what was the next item within the UcAplTextBoxWithTextBinding 
                            // and prevent jumps in the overall tab order.
                            textArea.MoveFocus(tRequest);
                        }
                    }
                    e.Handled = true;
                }

                // If there are any modifier keys other than Alt and Shift, ignore the key.
                if ((Keyboard.Modifiers & ~(ModifierKeys.Alt | ModifierKeys.Shift)) != ModifierKeys.None)
                    return;

                // Only keys with no modifiers, or with just Alt or Shift, get this far, so Ctrl
                // and Windows shortcuts keep their default handling. Key.Return and Key.Enter are
                // the same WPF value, so either name catches the key.
                if (this.APLTextBoxAcceptsReturn == false)
                {
                    if (e.Key == Key.Return || e.Key == Key.Enter)
                    {
                        e.Handled = true;
                        return;
                    }
                }

                // Maps the key plus the Alt and Shift state to a code point, with -1 meaning no
                // mapping, in which case the editor handles the key normally. The Control flag is
                // always false here because of the modifier check above.
                int KeyCode = KbdDefn.KeyToDecimalUnicode(realKey, e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt), e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift), 
                                                                     Keyboard.Modifiers.HasFlag(ModifierKeys.Control), false);

                if (KeyCode != -1)
                {
                    // Convert.ToChar throws for codes above 0xFFFF, so only single UTF-16
                    // characters can be produced.
                    String c = Convert.ToChar(KeyCode).ToString();
                    // The character goes in as typed text, and marking the key handled stops the
                    // default key handling from also inserting a character.
                    APLTextEditor.TextArea.PerformTextInput(c);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Passes every wheel event to the main window's handler when the main window can be found.
        /// Otherwise the event goes on as usual.
        /// </summary>
        private void UcAplTextBoxWithTextBinding_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            MainWindow mainWindow = PreviewKeyDownSharedCommands.GetMainWindow(this);
            if (mainWindow != null)
                mainWindow.MainWindow_PreviewMouseWheel(sender, e);
        }
        #endregion // routed events

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// OnPropertyChanged takes the caller's member name, so a property setter can call it with
        /// no argument.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged; protected void OnPropertyChanged([CallerMemberName] string name = "") { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name)); }

        #endregion // INotifyPropertyChanged implementation
    }
}
