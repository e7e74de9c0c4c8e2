/*
 * Shows a modal message box. Show creates the dialog, sets its owner, icon, visible buttons and
 * default button, blocks in ShowDialog, and then returns Result. Each visible button stores its
 * result and closes the window. Cancel, Escape and closing without a choice all give Cancel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace SpreadsheetGear.Windows.Controls
{
	partial class MessageDialog
	{
		/// <summary>
		/// ShowDialog is modal, so Result is read only after the window has closed.
		/// </summary>
		internal static MessageDialogResult Show(object owner, string message, string title, MessageDialogButtons buttons, MessageDialogIcon icon, MessageDialogDefaultResult defaultResult)
		{
			MessageDialog messageBox = new MessageDialog();
			messageBox.SetDialogParameters(owner, message, title, buttons, icon, defaultResult);
			messageBox.ShowDialog();
			return messageBox.Result;
		}

		Button defaultButton = null;
		/// <summary>
		/// Zero means no button has been chosen yet, and OnClosing turns it into Cancel, for
		/// example when the title bar close box is used.
		/// </summary>
		MessageDialogResult result = 0;

		public MessageDialog()
		{
			InitializeComponent();
		}

		Button DefaultButton { get { return defaultButton; } set { defaultButton = value; } }

		MessageDialogResult Result { get { return result; } set { result = value; } }

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			if (Result == 0)
				Result = MessageDialogResult.Cancel;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Escape gives Cancel even with YesNo, where no Cancel button is shown.
			if (e.Key == System.Windows.Input.Key.Escape)
			{
				DoResult();
				e.Handled = true;
			}
		}

		void SetDialogParameters(object owner, string message, string title, MessageDialogButtons buttons, MessageDialogIcon icon, MessageDialogDefaultResult defaultResult)
		{
			// A Window becomes the WPF owner. An IntPtr is treated as a native owner handle. Any
			// other value, including null, leaves the dialog unowned but topmost.
			Owner = owner as Window;
			if (Owner == null)
			{
				if (owner is IntPtr)
					new WindowInteropHelper(this).Owner = (IntPtr)owner;
				else
					Topmost = true;
			}
			labelMessage.Text = message;
			Title = title;

			Image image;
			switch (icon)
			{
				case MessageDialogIcon.Stop:
					image = global::SpreadsheetGear.Windows.Controls.Resources.LoadPngResource("alertStop_Image.png");
					break;
				case MessageDialogIcon.Warning:
					image = global::SpreadsheetGear.Windows.Controls.Resources.LoadPngResource("alertWarn_Image.png");
					break;
				case MessageDialogIcon.Information:
					image = global::SpreadsheetGear.Windows.Controls.Resources.LoadPngResource("alertInfo_Image.png");
					break;
				// Any other icon value shows no image and sets contentAlert's content to null.
				default:
					image = null;
					break;
			}
			if (image != null)
			{
				// Loaded icons are shown at 32 by 32 regardless of the PNG's own size.
				image.Width = 32;
				image.Height = 32;
			}
			contentAlert.Content = image;

			bool showOK = false;
			bool showRetry = false;
			bool showYes = false;
			bool showNo = false;
			bool showCancel = false;
			// In the two-button cases, Button1 selects the first button and any other default
			// selects the second. For example, OKCancel with Button2 focuses Cancel. Unknown
			// button values fall back to OK alone.
			switch (buttons)
			{
				case MessageDialogButtons.OKCancel:
					showOK = showCancel = true;
					DefaultButton = defaultResult == MessageDialogDefaultResult.Button1 ? buttonOK : buttonCancel;
					break;
				case MessageDialogButtons.RetryCancel:
					showRetry = showCancel = true;
					DefaultButton = defaultResult == MessageDialogDefaultResult.Button1 ? buttonRetry : buttonCancel;
					break;
				case MessageDialogButtons.YesNo:
					showYes = showNo = true;
					DefaultButton = defaultResult == MessageDialogDefaultResult.Button1 ? buttonYes : buttonNo;
					break;
				case MessageDialogButtons.YesNoCancel:
					showYes = showNo = showCancel = true;
					// With YesNoCancel, Button2 selects No, Button3 selects Cancel, and anything
					// else, including Button1, selects Yes.
					switch (defaultResult)
					{
						case MessageDialogDefaultResult.Button2:
							DefaultButton = buttonNo;
							break;
						case MessageDialogDefaultResult.Button3:
							DefaultButton = buttonCancel;
							break;
						default:
							DefaultButton = buttonYes;
							break;
					}
					break;
				default:
					showOK = true;
					DefaultButton = buttonOK;
					break;
			}
			WpfHelper.SetVisible(buttonOK, showOK);
			WpfHelper.SetVisible(buttonRetry, showRetry);
			WpfHelper.SetVisible(buttonYes, showYes);
			WpfHelper.SetVisible(buttonNo, showNo);
			WpfHelper.SetVisible(buttonCancel, showCancel);
		}

		void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Every branch of the buttons switch in SetDialogParameters assigns DefaultButton, and
			// Show calls that before ShowDialog, so it is set by the time the window loads.
			DefaultButton.Focus();
		}

		void buttonOK_Click(object sender, RoutedEventArgs e)
		{
			FireButtonClick();
		}
		void buttonRetry_Click(object sender, RoutedEventArgs e)
		{
			FireButtonClick2();
		}
		void buttonYes_Click(object sender, RoutedEventArgs e)
		{
			FireButtonClick3();
		}
		void buttonNo_Click(object sender, RoutedEventArgs e)
		{
			FireButtonClick4();
		}
		void buttonCancel_Click(object sender, RoutedEventArgs e)
		{
			// The Cancel button shares DoResult with the Escape key.
			DoResult();
		}

		void FireButtonClick()
		{
			Result = MessageDialogResult.OK;
			Close();
		}

		void FireButtonClick2()
		{
			Result = MessageDialogResult.Retry;
			Close();
		}

		void FireButtonClick3()
		{
			Result = MessageDialogResult.Yes;
			Close();
		}

		void FireButtonClick4()
		{
			Result = MessageDialogResult.No;
			Close();
		}

		void DoResult()
		{
			Result = MessageDialogResult.Cancel;
			Close();
		}

	}
}
