/*
 * Asks the user for a value in an APL text box that starts with defaultValue, and on closing
 * writes the typed text back into defaultValue for the caller. Unless the user cancelled, the
 * window may close only when Quad.VI, run with the shared Apl instance on that text, gives a
 * non-empty result whose every element is true; otherwise it stays open. Enter and OK both pass
 * through that check, while Escape and Cancel set userCancelled first and skip it.
 */
using System;
using System.Runtime.CompilerServices;
using BrideTo.Core;
using BrideTo.Data;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;

namespace AlbeTix.APL64WpfSession
{
	/// <summary>
	/// Interaction logic for WinAskN.xaml
	/// </summary>
	public partial class WinAskN : System.Windows.Window, System.ComponentModel.INotifyPropertyChanged
	{
		public string ProductName;
		public WinStates winStates { get; set; }
		public string caption { get; set; }	
		public string prompt { get; set; }	
		public string defaultValue { get; set; }
		internal Apl apl { get; set; }
		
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


		public WinAskN()
		{
			InitializeComponent();
		}

		private void WinAsk_OnActivated(object? sender, EventArgs e)
		{
			// Removes itself, so this setup runs only on the first activation.
			winAskN.Activated -= WinAsk_OnActivated;
			DataContext = this;
			winStates = WinStates.Init_WinStates(winStates, this, Name);
			// Adds the ': ' separator only when a caption is given, so an empty caption leaves
			// just ProductName.
			winAskN.Title = ProductName + (string.IsNullOrWhiteSpace(caption) ? "" : ": ") + caption;
			lPrompt.Content = prompt;
			aplTextBoxDefaultValue.APLTextBoxText = defaultValue;
			aplTextBoxDefaultValue.APLTextEditor.TextArea.Focus();
		}	

		private void WinAsk_OnClosing(object? sender, System.ComponentModel.CancelEventArgs e)
		{
			// Window state is saved on every close attempt, including those the check below
			// cancels.
			winStates.GetSet_WinState(Name, false, new WinState(this, Name));
			// Copied back before the cancel test, so defaultValue holds the typed text even after
			// a cancel or a failed check.
			defaultValue = aplTextBoxDefaultValue.APLTextBoxText;
			
			if (userCancelled)
				return;

			bool numericValue = true;
			
			Aval nVal = Quad.VI(apl, null, Aval.MakeChars(defaultValue, true));

			// An empty result counts as not numeric and keeps the window open.
			if (nVal.Nelm == 0)
				numericValue = false;
			else
			{
				for (int i = 0; i < nVal.Nelm; i++)
				{
					if (nVal.Pick(i).GetBool() == false)
					{
						numericValue = false;
						break;
					}
				}
			}
				
			if (!numericValue)
				e.Cancel = true;
		}

		
		private void WinAsk_OnPreviewKeyDown(object? sender, System.Windows.Input.KeyEventArgs e)
		{
			// Keys pressed with any modifier are left alone here.
			if (e.KeyboardDevice.Modifiers != System.Windows.Input.ModifierKeys.None)
				return;
			
			if (e.Key == System.Windows.Input.Key.Enter || e.Key == System.Windows.Input.Key.Return)
			{
				Close();
				return;
			}

			if (e.Key != System.Windows.Input.Key.Escape)
				return;
			
			bnCancel_Click(null, null);
		}

		private void bnOK_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Close();
		}

		private void bnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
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
