/*
 * Modal prompt that asks the user for one line of text with a caption, prompt, optional note and
 * default value. Minimum width depends on the Apl instance's AskSource, so apl must be set before
 * the window is activated. On closing, the edited text is copied back into defaultValue and
 * userCancelled tells whether the user cancelled, so the caller reads both after the window
 * closes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using AlbeTix.MaintWinState;
using AlbeTix.SessionConfigOpts;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Media;
using BrideTo.Core;

namespace AlbeTix.APL64WpfSession
{
	/// <summary>
	/// Interaction logic for WinAsk.xaml
	/// </summary>
	public partial class WinAsk : Window, INotifyPropertyChanged
	{
		internal Apl apl;

		public string ProductName;

		public WinStates winStates { get; set; }

		public FontFamily APL64FontFamily;

		public string caption { get; set; }

		public string prompt { get; set; }

		public string defaultValue { get; set; }

		public bool selectDefaultResponse { get; set; }

		public string userNote { get; set; }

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

		/// <summary>
		/// Set only by bnCancel_Click; Enter, OK and closing by the title bar leave it false, so
		/// those count as accepting the text.
		/// </summary>
		public bool userCancelled;

		public WinAsk()
		{
			InitializeComponent();
		}

		private void WinAsk_OnActivated(object sender, EventArgs e)
		{
			// Removing the handler keeps reactivation from resetting the text box contents and the
			// focus.
			winAsk.Activated -= WinAsk_OnActivated;

			DataContext = this;
			// For example, ASK_SOURCE_PROMPT gives 150, ASK_SOURCE_PROMPTANDEXLINE 190, and every
			// other source 500.
			switch (apl.AskSource)
			{
				case Apl.AskSources.ASK_SOURCE_PROMPT:
					winAsk.MinWidth = 150.0;
					break;
				case Apl.AskSources.ASK_SOURCE_PROMPTANDEXLINE:
					winAsk.MinWidth = 190.0;
					break;
				default:
					winAsk.MinWidth = 500.0;
					break;
			}
			winStates = WinStates.Init_WinStates(winStates, this, Name);
			// The separator is added only when caption has visible text: caption "Save" gives
			// "ProductName: Save", while a null caption gives just ProductName.
			winAsk.Title = ProductName + (string.IsNullOrWhiteSpace(caption) ? "" : ": ") + caption;
			lPrompt.Content = prompt;
			if (!string.IsNullOrWhiteSpace(userNote))
			{
				textBlockUserNote.Text = userNote;
				textBlockUserNote.Visibility = Visibility.Visible;
			}
			aplTextBoxDefaultValue.APLTextBoxText = defaultValue;
			aplTextBoxDefaultValue.APLTextEditor.TextArea.Focus();
			aplTextBoxDefaultValue.APLSelectDefaultResponse = selectDefaultResponse;
			textBlockUserNote.FontSize = 10;
			textBlockUserNote.FontFamily = APL64FontFamily;
		}

		private void WinAsk_OnClosing(object sender, CancelEventArgs e)
		{
			winStates.GetSet_WinState(Name, false, new WinState(this, Name));
			// Runs on every close path, so defaultValue carries the typed text even when
			// userCancelled is true.
			defaultValue = aplTextBoxDefaultValue.APLTextBoxText;
		}

		private void WinAsk_OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Keys are acted on only when no modifier is held, so Shift+Enter or Ctrl+Escape reach
			// the text box.
			if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
			{
				if (e.Key == Key.Enter || e.Key == Key.Return)
				{
					// Closes without setting userCancelled, which makes Enter the same as OK.
					this.Close();
				}
				else if (e.Key == Key.Escape)
				{
					// Null arguments are fine because bnCancel_Click does not read its sender or
					// event args.
					bnCancel_Click(null, null);
				}
			}
		}

		private void bnOK_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void bnCancel_Click(object sender, RoutedEventArgs e)
		{
			userCancelled = true;
			this.Close();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string name = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}
