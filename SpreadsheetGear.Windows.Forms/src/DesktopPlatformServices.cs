/*
 * Provides the desktop implementation of platform services: reports local mode, keeps a simple
 * clipboard lock flag, creates print commands, and reads and writes the Windows Forms clipboard.
 * Async clipboard reads finish at once, and the sync read just unwraps them.
 */
using CommandPrint = SpreadsheetGear.Windows.Forms.CommandPrint;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

using SpreadsheetGear;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Printing;
using SpreadsheetGear.Windows.Forms;

internal class DesktopPlatformServices :
	IPlatformServices
{
	/// <summary>
	/// Only set and read through the lock methods; this class does not check it when reading or
	/// writing the clipboard.
	/// </summary>
	private bool clipboardLocked;

	bool IPlatformServices.IsRemote()
	{
		return false;
	}

	bool IPlatformServices.IsLocal()
	{
		return true;
	}

	bool IPlatformServices.IsClipboardLocked()
	{
		return clipboardLocked;
	}

	void IPlatformServices.LockClipboard()
	{
		clipboardLocked = true;
	}

	void IPlatformServices.UnlockClipboard()
	{
		clipboardLocked = false;
	}

	Command IPlatformServices.CreatePrintCommand(ISheet sheet, PrintWhat printWhat, bool showDialog, bool isPreview)
	{
		return new CommandPrint(sheet, printWhat, showDialog, isPreview);
	}

	Command IPlatformServices.CreatePrintCommand(ICollection<IPrintable> printables, bool showDialog, bool isPreview)
	{
		return new CommandPrint(printables, showDialog, isPreview);
	}

	Task<object> IPlatformServices.GetClipboardDataAsync(string format)
	{
		// The clipboard is read synchronously and wrapped in an already completed task.
		return CompletedTask.FromResult<object>(Clipboard.GetData(format));
	}

	Task<string> IPlatformServices.GetClipboardTextAsync()
	{
		if (Clipboard.ContainsText())
		{
			return CompletedTask.FromResult<string>(Clipboard.GetText());
		}
		// Null signals that no text is present.
		return CompletedTask.FromResult<string>(null);
	}

	object IPlatformServices.GetClipboardData(string format)
	{
		// The async read has already completed, so taking its result here does not wait.
		return TaskHelper.GetResult<object>(((IPlatformServices)this).GetClipboardDataAsync(format));
	}

	void IPlatformServices.SetClipboardData(object data, string text, string source)
	{
		DataObject dataObject = new DataObject();
		dataObject.SetData(ClipboardFormats.WorkbookData, data);
		// Empty text skips the plain-text format, leaving only the workbook data and source info
		// on the clipboard.
		if (text.Length != 0)
		{
			dataObject.SetText(text);
		}
		dataObject.SetData(ClipboardFormats.SourceInfo, source);
		Clipboard.SetDataObject(dataObject);
	}
}
