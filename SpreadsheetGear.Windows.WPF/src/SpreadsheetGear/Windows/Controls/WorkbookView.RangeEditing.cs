/*
 * Clipboard actions for the view: Cut, Copy, Paste and PasteSpecial each have a public method and
 * an explicit interface member, and both lead to one private async method. The public method
 * checks disposal and the UI thread, takes a job with UI_COMMAND usage and blocks on the async
 * work. The interface member returns that task directly. Each async method brings layout and
 * activation up to date, then acts on the first target that applies: the in-cell editor, the shape
 * selection through ShapeRangeClipboard, or the range selection through a command run by the
 * active command manager.
 */
using CommandManager = SpreadsheetGear.Commands.CommandManager;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Automation.Peers;
using System.Printing;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Windows.Printing;

namespace SpreadsheetGear.Windows.Controls
{
	public partial class WorkbookView
	{
		public void Cut()
		{
			CheckDisposedAndUIThread();
			// Uses UI_COMMAND usage, where the editing and location wrappers use DEFAULT_LOCK;
			// RunSync holds the UI thread until CutAsync finishes.
			WithUIJobAndLock(UIJob.USAGE.UI_COMMAND, (uiJob) => { AsyncHelper.RunSync(uiJob, CutAsync(uiJob)); });
		}
		/// <summary>
		/// Skips the disposal and thread check and the job lock, so the caller must pass a job it
		/// already holds.
		/// </summary>
		Task Loki.ICore.Cut(UIJob uiJob)
		{
			return CutAsync(uiJob);
		}
		/// <summary>
		/// Priority order is the in-cell editor, then the shape selection, then the range selection
		/// through a command, so undo and recalculation go through the command manager.
		/// </summary>
		private async Task CutAsync(UIJob uiJob)
		{
			// Only Cut validates the job here; Copy and Paste rely on the caller.
			CheckUIJob(uiJob);
			// Ensures layout and activation so the selection read below is current.
			await UIJobAwaiter.Await(uiJob, CheckLayoutActiveAsync(uiJob));
			if (IsEditingInternal)
				EditManager.Cut();
			else
			{
				IShapeRange shapeRange = ShapeSelectionVerified;
				// A null shape selection sends the cut to the cell range selection.
				if (shapeRange != null)
					ShapeRangeClipboard.Cut(shapeRange);
				else
				{
					CommandManager commandManager = ActiveCommandManagerVerified;
					Command command = commandManager.CreateCommandCut(RangeSelectionVerified);
					// The dynamic cast makes the ExecuteAsync overload be chosen at run time from
					// the job's actual type.
					await UIJobAwaiter.Await(uiJob, commandManager.ExecuteAsync((dynamic)uiJob, command));
				}
			}
		}

		public void Copy()
		{
			CheckDisposedAndUIThread();
			WithUIJobAndLock(UIJob.USAGE.UI_COMMAND, (uiJob) => { AsyncHelper.RunSync(uiJob, CopyAsync(uiJob)); });
		}

		Task Loki.ICore.Copy(UIJob uiJob)
		{
			return CopyAsync(uiJob);
		}
		private async Task CopyAsync(UIJob uiJob)
		{
			await UIJobAwaiter.Await(uiJob, CheckLayoutActiveAsync(uiJob));
			if (IsEditingInternal)
				EditManager.Copy();
			else
			{
				IShapeRange shapeRange = ShapeSelectionVerified;
				if (shapeRange != null)
					ShapeRangeClipboard.Copy(shapeRange);
				else
				{
					CommandManager commandManager = ActiveCommandManagerVerified;
					// Copy goes through the command manager like Cut, with the current range
					// selection as the source.
					Command command = commandManager.CreateCommandCopy(RangeSelectionVerified);
					await UIJobAwaiter.Await(uiJob, commandManager.ExecuteAsync((dynamic)uiJob, command));
				}
			}
		}

		public void Paste()
		{
			CheckDisposedAndUIThread();
			// The job is cast to SpreadsheetGear.UIJob before PasteAsync, as the editing and
			// location wrappers also do.
			WithUIJobAndLock(UIJob.USAGE.UI_COMMAND, (uiJob) => { AsyncHelper.RunSync(uiJob, PasteAsync((SpreadsheetGear.UIJob)uiJob)); });
		}

		Task Loki.ICore.Paste(UIJob uiJob)
		{
			return PasteAsync(uiJob);
		}
		private async Task PasteAsync(UIJob uiJob)
		{
			await UIJobAwaiter.Await(uiJob, CheckLayoutActiveAsync(uiJob));
			if (IsEditingInternal)
				EditManager.Paste();
			else
			{
				IShapeRange shapeRange = ShapeSelectionVerified;
				if (shapeRange != null)
					ShapeRangeClipboard.Paste(shapeRange);
				else
				{
					CommandManager commandManager = ActiveCommandManagerVerified;
					// The paste target is the current range selection as read after the layout
					// check.
					Command command = commandManager.CreateCommandPaste(RangeSelectionVerified);
					await UIJobAwaiter.Await(uiJob, commandManager.ExecuteAsync((dynamic)uiJob, command));
				}
			}
		}

		public void PasteSpecial(PasteType pasteType, PasteOperation pasteOperation, bool skipBlanks, bool transpose)
		{
			CheckDisposedAndUIThread();
			WithUIJobAndLock(UIJob.USAGE.UI_COMMAND, (uiJob) => { AsyncHelper.RunSync(uiJob, PasteSpecialAsync((SpreadsheetGear.UIJob)uiJob, pasteType, pasteOperation, skipBlanks, transpose)); });
		}
		Task Loki.ICore.PasteSpecial(UIJob uiJob, PasteType pasteType, PasteOperation pasteOperation, bool skipBlanks, bool transpose)
		{
			return PasteSpecialAsync(uiJob, pasteType, pasteOperation, skipBlanks, transpose);
		}
		/// <summary>
		/// Paste special has no in-cell form, so it throws while editing; with shapes selected the
		/// options are ignored and a plain shape paste runs.
		/// </summary>
		private async Task PasteSpecialAsync(UIJob uiJob, PasteType pasteType, PasteOperation pasteOperation, bool skipBlanks, bool transpose)
		{
			await UIJobAwaiter.Await(uiJob, CheckLayoutActiveAsync(uiJob));
			// Checked before any selection is read, so nothing is pasted while a cell is being
			// edited, even with shapes selected.
			if (IsEditingInternal)
				throw new InvalidOperationException("Unable to paste.");

			IShapeRange shapeRange = ShapeSelectionVerified;
			if (shapeRange != null)
				ShapeRangeClipboard.Paste(shapeRange);
			else
			{
				CommandManager commandManager = ActiveCommandManagerVerified;
				// All four options are passed unchanged to the command; no check of them is made
				// here.
				Command command = commandManager.CreateCommandPasteSpecial(RangeSelectionVerified, pasteType, pasteOperation, skipBlanks, transpose);
				await UIJobAwaiter.Await(uiJob, commandManager.ExecuteAsync((dynamic)uiJob, command));
			}
		}
	}
}
