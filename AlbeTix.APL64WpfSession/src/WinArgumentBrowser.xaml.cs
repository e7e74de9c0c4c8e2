/*
 * Tool window that shows an argument browser and hides instead of closing unless the owner has set
 * AllowClose. Placement is restored on first activation and saved on every close attempt through
 * winStates. Escape closes or hides it, and Ctrl+Tab hands control to the owning MainWindow's
 * navigator.
 */
using System;
using System.Windows;
using AlbeTix.MaintWinState;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace AlbeTix.APL64WpfSession
{
	/// <summary>
	/// Interaction logic for ArgumentBrowser.xaml
	/// </summary>
	public partial class WinArgumentBrowser : Window, INotifyPropertyChanged
	{
		public string winProductname { get; set; }

		private bool _argumentBrowserIsPinned;

		/// <summary>
		/// While false, every close request (Close button, Escape, title bar) only collapses the
		/// window and cancels the close, so the same instance can be shown again.
		/// </summary>
		public bool AllowClose;

		private AplArgumentBrowser _aplArgumentBrowser { get; set; }

		public AplArgumentBrowser aplArgumentBrowser
		{
			get => _aplArgumentBrowser;
			set
			{
				_aplArgumentBrowser = value;
				OnPropertyChanged(nameof(aplArgumentBrowser));
			}
		}

		public bool argumentBrowserIsPinned
		{
			get => _argumentBrowserIsPinned;
			set
			{
				_argumentBrowserIsPinned = value;
				OnPropertyChanged(nameof(argumentBrowserIsPinned));
			}
		}

		private AlbeTix.SessionConfigOpts.AplSessionOptions _aplSessionOptions;

		public AlbeTix.SessionConfigOpts.AplSessionOptions aplSessionOptions
		{
			get => _aplSessionOptions;
			set
			{
				_aplSessionOptions = value;
				OnPropertyChanged(nameof(aplSessionOptions));
				ToolTipBehavior.SetToolTipBehavior(this, value);		// value is assigned to _aplSessionOptions
			}
		}

		public WinStates winStates { get; set; } = new WinStates();

		public WinArgumentBrowser()
		{
			InitializeComponent();
		}

		private void WinArgumentBrowser_OnActivated(object sender, EventArgs e)
		{
			// Unsubscribing makes binding and state restore happen once, not each time the hidden
			// window is reactivated.
			Activated -= WinArgumentBrowser_OnActivated;

			DataContext = this;
			winStates = WinStates.Init_WinStates(winStates, this, Name);
			ToolTipBehavior.ResetToolTipBehavior(this);
		}

		private void WinArgumentBrowser_OnClosing(object sender, CancelEventArgs e)
		{
			// Saved before the cancel decision, so placement is recorded even when the window is
			// only hidden.
			winStates.GetSet_WinState(Name, false, new WinState(this, Name));
			// retain these
			if (!AllowClose)
			{
				// Unpinning when hidden means the bound pin state reads false while the window is
				// not visible.
				argumentBrowserIsPinned = false;
				Visibility = Visibility.Collapsed;
				e.Cancel = true;
			}
		}

		private void WinArgumentBrowser_OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				// Goes through the Closing handler, so with AllowClose false this only hides the
				// window.
				this.Close();
			}
			else if (e.Key == Key.Tab
			         && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control)
			         && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt)
			         && !e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Windows))
			{
				// Shift is allowed with Ctrl+Tab; Alt or the Windows key leaves the key to other
				// handlers.
				e.Handled = true;
				var mw = this.Owner as MainWindow;
				if (mw is not null)
				{
					// Queued at ContextIdle so the navigator opens after the current key event has
					// finished, not from inside it.
					Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() =>
					{
						mw.ShowNavigatorWindowEx();
					}));
				}
			}
		}

		private void BnClose_OnClick(object sender, RoutedEventArgs e)
		{
			Close();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string name = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}
