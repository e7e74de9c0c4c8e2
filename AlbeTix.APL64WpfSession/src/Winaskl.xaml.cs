/*
 * Shows a list of options and lets the user pick one; defaultValue carries the starting index in
 * and the chosen index out. Closing by OK, Enter or double-click is refused while nothing is
 * selected, and the lSelectItem label is shown instead. Escape or Cancel sets userCancelled and
 * closes without changing defaultValue or saving window state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;

namespace AlbeTix.APL64WpfSession
{
	/// <summary>
	/// Interaction logic for WinAskL.xaml
	/// </summary>
	public partial class WinAskL : Window, System.ComponentModel.INotifyPropertyChanged
	{
		public string ProductName;
		public WinStates winStates { get; set; }
		public string caption { get; set; }	
		public string[] options { get; set; }	
		public int defaultValue { get; set; }

		public bool userCancelled;
		
		private AplSessionOptions _aplSessionOptions;

		public AplSessionOptions aplSessionOptions
		{
			get
			{
				return _aplSessionOptions;
			}

			set 
			{ 
				_aplSessionOptions = value; 
				OnPropertyChanged(nameof(aplSessionOptions));
				ToolTipBehavior.SetToolTipBehavior(this, value);
			}
		}


		public WinAskL()
		{
			InitializeComponent();
		}

		private void WinAskL_OnActivated(object? sender, EventArgs e)
		{
			// Removes itself, so setup runs only once, on the first activation.
			winAskL.Activated -= WinAskL_OnActivated;
			DataContext = this;
			winStates = WinStates.Init_WinStates(winStates, this, Name);
			winAskL.Title = ProductName + (string.IsNullOrWhiteSpace(caption) ? "" : ": ") + caption;
			lbOptions.ItemsSource = options;
			// A defaultValue of -1 leaves nothing selected, which the closing check then catches.
			lbOptions.SelectedIndex = defaultValue;
			lbOptions.ScrollIntoView(lbOptions.SelectedItem);
			lbOptions.Focus();
		}	

		private void WinAskL_OnClosing(object? sender, System.ComponentModel.CancelEventArgs e)
		{
			if (userCancelled)
				return;

			defaultValue = lbOptions.SelectedIndex;

			// SelectedIndex is -1 when nothing is picked; the close is cancelled and the hint
			// label shown so the user can select an option or cancel.
			if (defaultValue == -1)
			{
				lSelectItem.Visibility = Visibility.Visible;
				e.Cancel = true;
				return;
			}
			
			// Reached only for an accepted choice, so window state is saved only then.
			winStates.GetSet_WinState(Name, false, new WinState(this, Name));
		}
		
		private void LbOptions_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			Close();
		}	

		private void LbOptions_OnPreviewKeyDown(object? sender, KeyEventArgs e)
		{
			if (e.KeyboardDevice.Modifiers != ModifierKeys.None)
				return;
			
			if (e.Key == Key.Enter || e.Key == Key.Return)
			{
				// Marked handled so the ListBox does not also act on Enter.
				e.Handled = true;
				Close();
				return;
			}

			if (e.Key != Key.Escape)
				return;
			
			bnCancel_Click(null, null);
		}

		private void bnOK_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void bnCancel_Click(object sender, RoutedEventArgs e)
		{
			userCancelled = true;
			Close();
		}

		public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
		
		protected void OnPropertyChanged([CallerMemberName] string name = "")
		{
			PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
		}
	}
}
