using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlbeTix.MaintWinState;
using AlbeTix.Common;
using AlbeTix.SessionConfigOpts;
using BrideTo.Core;

namespace AlbeTix.APL64WpfSession
{
    public partial class WinDebugEventStopsBalloon : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Borderless, topmost-styled balloon shown when execution stops on a debug event; any key
        /// or mouse click hides it and returns focus to priorFocusedElt.
        /// </summary>
        public WinDebugEventStopsBalloon()
        {
            InitializeComponent();
        }

        private void WinDebugEventStopsBalloon_OnActivated(object sender, EventArgs e)
        {
            //
            // This event handler executes the code that should be
            //   processed exactly once, right after the window is
            //   displayed.
            //
            // Do one-time stuff here.
            //
            winDebugEventStopsBalloon.Activated -= WinDebugEventStopsBalloon_OnActivated;
            // The window binds to itself, so aplSessionOptions change notices reach any binding in
            // the balloon.
            DataContext = this;
            ToolTipBehavior.ResetToolTipBehavior(this);
            this.Focus();            // Without this, the Window is not focused until the
                                     //   user clicks in it.
        }

        private AlbeTix.SessionConfigOpts.AplSessionOptions _aplSessionOptions;
        public AlbeTix.SessionConfigOpts.AplSessionOptions aplSessionOptions
        {
            get => _aplSessionOptions;
            set
            {
                _aplSessionOptions = value;
                OnPropertyChanged(nameof(aplSessionOptions));

                // Setting null still raises PropertyChanged but skips the tooltip setup, which
                // needs real options.
                if (aplSessionOptions != null)
                {
                    ToolTipBehavior.SetToolTipBehavior(this, value);
                }
            }
        }

        /// <summary>
        /// Set by the owner before showing; focus goes back here after a key or click dismisses the
        /// balloon, and nothing is focused if it stays null.
        /// </summary>
        public IInputElement priorFocusedElt = null;

        private void WinDebugEventStopsBalloon_OnClosing(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// The owner uses this to track whether the balloon is visible; it is called with false
        /// before every Hide so that state never lags.
        /// </summary>
        public delegate void SetwinDebugEventStopsBalloonVisibilityDelegateType(bool b);
        public SetwinDebugEventStopsBalloonVisibilityDelegateType SetwinDebugEventStopsBalloonVisibility { get; set; }

        private void BnClose_OnClick(object sender, RoutedEventArgs e)
        {
            SetwinDebugEventStopsBalloonVisibility?.Invoke(false);
            this.Hide();
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "") => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        #endregion


        /// <summary>
        /// Every key but Shift or Alt alone dismisses the balloon, not just the debugger keys handled
        /// here; the owner must be a MainWindow or the casts throw.
        /// </summary>
        private void WinDebugEventStopsBalloon_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            bool setHandled = true;
            // A modifier pressed on its own leaves the balloon up so the key it modifies can arrive.
            Key pressedKey = e.Key == Key.System ? e.SystemKey : e.Key;
            if (pressedKey == Key.LeftShift || pressedKey == Key.RightShift || pressedKey == Key.LeftAlt || pressedKey == Key.RightAlt)
            {
                return;
            }
            // F10 or Alt+F10
            if (e.Key == Key.F10 || (e.Key == Key.System && e.SystemKey == Key.F10))
            {
                ((MainWindow)this.Owner).DebuggerFn.StepToNextStatement();
            }
            // F11
            else if (e.Key == Key.F11)
            {
                ((MainWindow)this.Owner).DebuggerFn.StepIntoFunction();
            }
            // F5 or Shift+F5
            else if (e.Key == Key.F5)
            {
                // Shift+F5 runs on only when the line-changed stop flag is set; otherwise the
                // balloon just closes.
                if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Shift))
                {
                    if (((EsFlags)((MainWindow)this.Owner).DebuggerFn.APLDebugEventStopsOptions.DebugEventStopsFlag).HasFlag
                    (EsFlags.DebugEventStops_LineChanged))
                    {
                        ((MainWindow)this.Owner).DebuggerFn.Runfinal();
                    }
                }
                else
                {
                    ((MainWindow)this.Owner).DebuggerFn.Runfinal();
                }
            }
            // F8
            else if (e.Key == Key.F8)
            {
                // F8 is left unhandled so the key still reaches the owner after the balloon hides.
                setHandled = false;
            }

            // Hide rather than Close keeps the same instance for the next stop.
            SetwinDebugEventStopsBalloonVisibility?.Invoke(false);  // Invoke changes visibility to false
            this.Hide();
            e.Handled = setHandled;
            // Focus is restored last, after Hide, so the hidden balloon cannot take it back.
            priorFocusedElt?.Focus();
        }

        private void WinDebugEventStopsBalloon_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            SetwinDebugEventStopsBalloonVisibility?.Invoke(false);  // Invoke changes visibility to false
            this.Hide();
            priorFocusedElt?.Focus();
        }
    }
}
