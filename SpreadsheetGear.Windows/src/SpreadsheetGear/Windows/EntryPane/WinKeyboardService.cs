/*
 * Windows key handling that claims function keys, paging keys, Tab and Enter at key-down, ignores
 * text input, and marks every key-up handled.
 */
using System.Threading.Tasks;

namespace SpreadsheetGear.Windows.EntryPane
{
	abstract class WinKeyboardService : DefaultKeyboardService
	{
		internal WinKeyboardService(WorkbookViewHost host) : base(host)
		{
		}

		internal override async Task KeyDownCoreAsync(WorkbookSetLock set, ViewKeyEventArgs e)
		{
			// Set first so that Tab and Enter stay handled with no action taken. Function and page
			// keys take their helper's result, and every other key is reset to unhandled.
			e.Handled = true;
			switch (e.Key)
			{
				case KeyCode.F2:
				case KeyCode.F3:
				case KeyCode.F6:
				case KeyCode.F9:
				case KeyCode.F12:
					e.Handled = await LockHelper.Unlocked(set, FunctionKeyDownAsync(set, e));
					break;

				case KeyCode.PageUp:
				case KeyCode.PageDown:
					e.Handled = await LockHelper.Unlocked(set, PageKeyDownAsync(set, e));
					break;

				case KeyCode.Tab:
				case KeyCode.Enter:
					break;

				default:
					e.Handled = false;
					break;
			}
		}

		internal override Task TextInputCoreAsync(WorkbookSetLock set, ViewTextInputEventArgs e)
		{
			return LockHelper.Completed;
		}

		internal override Task KeyUpCoreAsync(WorkbookSetLock set, ViewKeyEventArgs e)
		{
			e.Handled = true;
			return LockHelper.Completed;
		}
	}
}
