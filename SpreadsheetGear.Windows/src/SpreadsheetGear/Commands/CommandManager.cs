namespace SpreadsheetGear.Commands
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using SpreadsheetGear;
	using SpreadsheetGear.Shapes;
	
	/// <summary>
	/// The <see cref="CommandManager"/> class manages a <see cref="ICommand"/> instances pushed
	/// onto a "undo" stack.  The last <see cref="ICommand"/> on the stack can be reversed by
	/// calling Undo.  The last <see cref="ICommand"/> reversed by Undo can be re-excuted by calling <see cref="Redo"/>.
	/// <para>
	/// Every <see cref="IWorkbookSet"/> has a <see cref="CommandManager"/>.  The <see cref="IWorkbookSet.CommandManager"/>
	/// property returns a reference.  The workbook's CommandManager is used by the
	/// GUI to manage "undo" lists.  All events (such as a cell value change) are
	/// passed to the command handler.  The command handler either ignores
	/// events or creates and executes <see cref="ICommand"/> instances which directly
	/// implement the desired operation.  In a commercial quality program the use of
	/// the CommandManager is required, there is substantial overhead.  In simple
	/// demonstration or command line applications the use of this class is not required.
	/// There is nothing stopping the application from changing cell properties
	/// or executing methods on the Excel Object.  The CommandManager merely registers
	/// all changes or executes commands through <see cref="ICommands"/> which is
	/// why the command manager must be used to implement and "undo" operation.
	/// </para>
	/// </summary>
	public class CommandManager
	{ 
		/// <summary>
		/// <see cref="CommandManager"/> may not be constructed by application code.  Use
		/// <see cref="IWorkbookSet.CommandManager"/> to get this classes instance from an interface.
		/// </summary>
		protected CommandManager(IWorkbookSet workbookSet)
		{
			_UIManager uiManager = _UIManager._GetUIManager(workbookSet as _WorkbookSet, false);
			// The lock is taken here, after the UI manager is looked up, because Init and
			// _CreateCommandManager call the UI manager directly.
			workbookSet.GetLock();	// We need to lock up front because we are about to directly call methods on UIManager.
			try
			{
				Init(uiManager);
				uiManager._CreateCommandManager(this);
			}
			finally
			{
				// Released in finally so a failing Init does not leave the workbook set locked.
				workbookSet.ReleaseLock();
			}
		}

		/// <summary>
		/// Used by the UI manager itself, which is expected to hold the lock already, so none is
		/// taken here.
		/// </summary>
		private CommandManager(_UIManager uiManager)
		{
			Init(uiManager);
		}

		private void Init(_UIManager uiManager)
		{
			_uiManager = uiManager;
			_activeValidator = new _ActiveValidator(uiManager);
			_undoList = new LinkedList<Command>();
			_redoList = new LinkedList<Command>();
			_executingCommand = null;
			// The default limit keeps 16 entries on each stack.
			_undoLimit = 16;
		}

		internal static CommandManager CreateCommandManager(_UIManager uiManager)
		{
			return new CommandManager(uiManager);
		}

		/// <summary>
		/// Gets a flag indicating if a command is ready to be re-executed by the Redo method.
		/// </summary>
		/// <value>Returns true if there is a command in the "redo" stack.</value>
		public bool CanRedo
		{
			get { return CurrentRedo != null; }
		}

		/// <summary>
		/// Gets a flag indicating if a command is ready to be dis-executed by calling the Undo method.
		/// </summary>
		/// <value>Returns true if the "undo" stack is not empty.</value>
		public bool CanUndo
		{
			get { return CurrentUndo != null; }
		}

		/// <summary>
		/// Gets the text describing the command that would be re-executed by <see cref="Redo"/>.
		/// </summary>
		/// <value>"Redo" followed by the display text of the next command on the "redo" stack, if any.</value>
		public string RedoDisplayText
		{
			get
			{
				// The stack is read under the UI manager lock so the label matches a consistent
				// stack top.
				GetLockSync();
				try
				{
					// With an empty stack the label is just "Redo". Otherwise the command text is
					// appended after one space.
					string displayText = "Redo";
					if (CurrentRedo != null)
						displayText = displayText + " " + CurrentRedo.DisplayText;
					return displayText;
				}
				finally
				{
					ReleaseLockSync();
				}
			}
		}

		/// <summary>
		/// Gets the text describing the command that would be reversed by <see cref="Undo"/>.
		/// </summary>
		/// <value>"Undo" followed by the display text of the last command on the "undo" stack, if any.</value>
		public string UndoDisplayText
		{
			get
			{
				GetLockSync();
				try
				{
					// With an empty stack the label is just "Undo". Otherwise the command text is
					// appended after one space.
					string displayText = "Undo";
					if (CurrentUndo != null)
						displayText = displayText + " " + CurrentUndo.DisplayText;
					return displayText;
				}
				finally
				{
					ReleaseLockSync();
				}
			}
		}

		/// <summary>
		/// Gets or sets the limit for the "undo" and "redo" stack's.  This property defaults to 16.
		/// Setting this property to 0 will turn of the collection of undo information.
		/// Calling methods like <see cref="IRange.Clear"/> will not create undo information (and will
		/// be a little faster if UndoLimit is zero).
		/// Note that the undo/redo commands also consume memory, so you'll want to use relatively small limits.
		/// Setting this number too large to can consume huge ammounts of memory and use the system swap file.
		/// In some cases setting this number too small can cause the undo/redo command information to be lost.
		/// <para>
		/// For example, the <see cref="IRange.Copy"/> operation is undone by removing the
		/// marquee.  There is no way to project what the clipboard contained prior
		/// to the copy operation.  Since the clipboard is not managed by the <see cref="CommandManager"/>,
		/// copying will effectively erase all command history.
		/// </para>
		/// </summary>
		/// <value>The largest value allowed, defaults to 16.<see cref="UndoLimit"/></value>
		public int UndoLimit
		{
			get { return _undoLimit; }
			set
			{
				// Trimming happens only on a real change. Setting the limit to 0 disposes every
				// undo and redo entry, and because UndoSupported then turns false, nothing new is
				// recorded.
				if (_undoLimit != value)
				{
					_undoLimit = value;
					// Each list keeps its newest entries; the excess is disposed from the front.
					ClearCommandsRedosToLimits();
					ClearCommandsUndosToLimits();
					UpdateUndo();
				}
			}
		}

		/// <summary>
		/// Clears the "undo" and "redo" stacks.
		/// </summary>
		public void ClearCommands()
		{
			ClearCommandsUndos();
			ClearCommandsRedos();
		}

		/// <summary>
		/// Clears the undo/redo stacks for the specified workbook.
		/// </summary>
		public void ClearCommands(IWorkbook workbook)
		{
			ClearCommands(_undoList, workbook);
			ClearCommands(_redoList, workbook);
		}

		/// <summary>
		/// This method is called whenever a <see cref="IRange.Clear"/> method is made.
		/// The default implementation simply calls IRange.Clear  You might override
		/// this method to pass new <see cref="ICommand"/> reference.
		/// </summary>
		/// <remarks>
		/// Override this method to customize and/or de-bugger your command implementation code.
		/// </remarks>
		/// <param name="range">The <see cref="IRange"/> objects who's Clear method will be called.</param>
		/// <returns>A new <see cref="ICommand"/> that provides implementatation for the command.  This <see cref="ICommand"/> is executed with you call it <see cref="Execute"/>.</returns>
		public virtual Command CreateCommandClear(IRange range)
		{
			return new CommandRange.Clear(range);
		}

		/// <summary>
		/// This method is called whenever a <see cref="IRange.ClearContents"/> method is made.
		/// The default implementation simply calls IRange.ClearContents  You might override
		/// this method to pass new <see cref="ICommand"/> reference.
		/// </summary>
		/// <remarks>
		/// Override this method to customize and/or de-bugger your command implementation code.
		/// </remarks>
		/// <param name="range">The <see cref="IRange"/> objects who's ClearContents method will be called.</param>
		/// <returns>A new <see cref="ICommand"/> that provides implementatation for the command.  This <see cref="ICommand"/> is executed with you call it <see cref="Execute"/>.</returns>
		public virtual Command CreateCommandClearContents(IRange range)
		{
			return new CommandRange.ClearContents(range);
		}

		/// <summary>
		/// This method is called whenever a <see cref="IRange.ClearFormats"/> method is made.
		/// The default implementation simply calls IRange.ClearFormats  You might override
		/// this method to pass new <see cref="ICommand"/> reference.
		/// </summary>
		/// <remarks>
		/// Override this method to customize and/or de-bugger your command implementation code.
		/// </remarks>
		/// <param name="range">The <see cref="IRange"/> objects who's ClearFormats method will be called.</param>
		/// <returns>A new <see cref="ICommand"/> that provides implementatation for the command.  This <see cref="ICommand"/> is executed with you call it <see cref="Execute"/>.</returns>
		public virtual Command CreateCommandClearFormats(IRange range)
		{
			return new CommandRange.ClearFormats(range);
		}

		/// <summary>
		/// This method is called whenever a <see cref="IRange.Copy"/> method is made.
		/// The default implementation simply calls IRange.Copy  You might override
		/// this method to pass new <see cref="ICommand"/> reference.
		/// </summary>
		/// <remarks>
		/// Override this method to customize and/or de-bugger your command implementation code.
		/// </remarks>
		/// <param name="range">The <see cref="IRange"/> objects who's Copy method will be called.</param>
		/// <returns>A new <see cref="ICommand"/> that provides implementatation for the command.  This <see cref="ICommand"/> is executed with you call it <see cref="Execute"/>.</returns>
		public virtual Command CreateCommandCopy(IRange range)
		{
			return new CommandRange.Copy(range);
		}

		/// <summary>
		/// This method is called whenever a <see cref="IRange.Cut()"/> method is made.
		/// The default implementation simply calls IRange.Cut  You might override
		/// this method to pass new <see cref="ICommand"/> reference.
		/// </summary>
		/// <remarks>
		/// Override this method to customize and/or de-bugger your command implementation code.
		/// </remarks>
		/// <param name="range">The <see cref="IRange"/> objects who's Cut method will be called.</param>
		/// <returns>A new <see cref="ICommand"/> that provides implementatation for the command.  This <see cref="ICommand"/> is executed with you call it <see cref="Execute"/>.</returns>
		public virtual Command CreateCommandCut(IRange range)
		{
			return new CommandRange.Cut(range);
		}

		/// <summary>
		/// This method is called whenever a <see cref="IRange.Delete()"/> method is made.
		/// The default implementation simply calls IRange.Delete  You might override
		/// this method to pass new <see cref="ICommand"/> reference.
		/// </summary>
		/// <remarks>
		/// Override this method to customize and/or de-bugger your command implementation code.
		/// </remarks>
		/// <param name="range">The <see cref="IRange"/> objects who's Delete method will be called.</param>
		/// <returns>A new <see cref="ICommand"/> that provides implementatation for the command.  This <see cref="ICommand"/> is executed with you call it <see cref="Execute"/>.</returns>
		public virtual Command CreateCommandDelete(IRange range)
		{
			return new CommandRange.Delete(range);
		}

		/// <summary>
		/// This method is called whenever a <see cref="IRange.Delete(DeleteShiftDirection)"/> method is made.
		/// The default implementation simply calls IRange.Delete  You might override
		/// this method to pass new <see cref="ICommand"/> reference.
		/// </summary>
		/// <remarks>
		/// Override this method to customize and/or de-bugger your command implementation code.
		/// </remarks>
		/// <param name="range">The <see cref="IRange"/> objects who's Delete method will be called.</param>
		/// <param name="shiftDirection">One of <see cref="DeleteShiftDirection"/>.  Specifies the direction in which the adjacent cells shift after deleting.</param>
		/// <returns>A new <see cref="ICommand"/> that provides implementatation for the command.  This <see cref="ICommand"/> is executed with you call it <see cref="Execute"/>.</returns>
		public virtual Command CreateCommandDelete(IRange range, DeleteShiftDirection shiftDirection)
		{
			return new CommandRange.Delete(range, shiftDirection);
		}

		/// <summary>
		/// This method is called whenever a <see cref="IRange.Insert()"/> method is made.
		/// The default implementation simply calls IRange.Insert  You might override
		/// this method to pass new <see cref="ICommand"/> reference.
		/// </summary>
		/// <remarks>
		/// Override this method to customize and/or de-bugger your command implementation code.
		/// </remarks>
		/// <param name="range">The <see cref="IRange"/> objects who's Insert method will be called.</param>
		/// <returns>A new <see cref="ICommand"/> that provides implementatation for the command.  This <see cref="ICommand"/> is executed with you call it <see cref="Execute"/>.</returns>
		public virtual Command CreateCommandInsert(IRange range)
		{
			return new CommandRange.Insert(range);
		}

		/// <summary>
		/// This method is called whenever a <see cref="IRange.Insert(InsertShiftDirection)"/> method is made.
		/// The default implementation simply calls IRange.Insert  You might override
		/// this method to pass new <see cref="ICommand"/> reference.
		/// </summary>
		/// <remarks>
		/// Override this method to customize and/or de-bugger your command implementation code.
		/// </remarks>
		/// <param name="range">The <see cref="IRange"/> objects who's Insert method will be called.</param>
		/// <param name="shiftDirection">One of <see cref="InsertShiftDirection"/>.  Specifies the direction in which the adjacent cells are shifted when inserting the new cells.</param>
		/// <returns>A new <see cref="ICommand"/> that provides implementatation for the command.  This <see cref="ICommand"/> is executed with you call it <see cref="Execute"/>.</returns>
		public virtual Command CreateCommandInsert(IRange range, InsertShiftDirection shiftDirection)
		{
			return new CommandRange.Insert(range, shiftDirection);
		}

		/// <summary>
		/// This method is called whenever a paste method is made.
		/// The default implementation calls <see cref="IRange.Paste(PasteType,PasteOperation,bool,bool)"/>.
		/// </summary>
		/// <remarks>
		/// Override this method to customize and/or de-bugger your command implementation code.
		/// </remarks>
		/// <param name="range">The paste method will apply to this range.</param>
		/// <returns>A new <see cref="ICommand"/> that provides implementatation for the command.  This <see cref="ICommand"/> is executed with you call it <see cref="Execute"/>.</returns>
		public virtual Command CreateCommandPaste(IRange range)
		{
			return new CommandRange.Paste(range);
		}

		/// <summary>
		/// This method is called whenever a paste method is made.
		/// The default implementation calls <see cref="IRange.Paste(PasteType,PasteOperation,bool,bool)"/>.
		/// </summary>
		/// <remarks>
		/// Override this method to customize and/or de-bugger your command implementation code.
		/// </remarks>
		/// <param name="range">The paste method will apply to this range.</param>
		/// <param name="pasteType">One of the <see cref="PasteType"/> enumeration values.</param>
		/// <param name="pasteOperation">One of the <see cref="PasteOperation"/> enumeration values:
		/// specifies how to combine the range's existing data and the paste data in the clipboard when pasting.
		/// </param>
		/// <param name="skipBlanks">True if blank cells in the copy range are skipped in the paste range.</param>
		/// <param name="transpose">True if pasted data is transposed (rows become columns and vice versa).</param>
		/// <returns>A new <see cref="ICommand"/> that provides implementatation for the command.  This <see cref="ICommand"/> is executed with you call it <see cref="Execute"/>.</returns>
		public virtual Command CreateCommandPasteSpecial(IRange range, PasteType pasteType, PasteOperation pasteOperation, bool skipBlanks, bool transpose)
		{
			return new CommandRange.PasteSpecial(range, pasteType, pasteOperation, skipBlanks, transpose);
		}

		/// <summary>
		/// This method is called whenever <see cref="ISheet.Print(IPageSetup,Printing.PrintWhat,bool,bool)"/> is made.
		/// Returns the command created by the command manager delegate, or null if there is none.
		/// </summary>
		/// <param name="sheet"></param>
		/// <param name="printWhat"></param>
		/// <param name="printPreview"></param>
		/// <param name="showPrintDialog"></param>
		/// <returns></returns>
		public virtual Command CreateCommandPrint(ISheet sheet, Printing.PrintWhat printWhat, bool printPreview, bool showPrintDialog)
		{
			// With no delegate the result is null, so callers must accept a missing print command.
			_UIManager._CommandManagerDelegate del = this.CommandManagerDelegate;
			if(del != null)
				return del.CreateCommandPrint(sheet, printWhat, printPreview, showPrintDialog);
			return null;
		}

		/// <summary>
		/// This method is called whenever the <see cref="IWorkbookSet.Print"/> method is made.
		/// Returns the command created by the command manager delegate, or null if there is none.
		/// </summary>
		/// <param name="printables"></param>
		/// <param name="printPreview"></param>
		/// <param name="showPrintDialog"></param>
		/// <returns></returns>
		public virtual Command CreateCommandPrint(System.Collections.Generic.ICollection<IPrintable> printables, bool printPreview, bool showPrintDialog)
		{
			// With no delegate the result is null, so callers must accept a missing print command.
			_UIManager._CommandManagerDelegate del = this.CommandManagerDelegate;
			if(del != null)
				return del.CreateCommandPrint(printables, printPreview, showPrintDialog);
			return null;
		}

		/// <summary>
		/// Executes the call method using a <see cref="ICommand"/> instance.  
		/// </summary>
		internal System.Threading.Tasks.Task<bool> ExecuteAsync(_UIJob uiJob, Command command)
		{
			return _ExecuteAsync(uiJob, command);
		}

		/// <summary>
		/// Executes the call method using a <see cref="ICommand"/> instance.  
		/// </summary>
		/// <param name="command"></param>
		/// <returns>True if execution was successful.</returns>
		public virtual bool Execute(Command command)
		{
			// Runs synchronously through the UI manager, which awaits the async core on a UI job.
			return UIManager.Invoke(_UIJob.Execute, async (uiJob) => await _ExecuteAsync(uiJob, command));
		}

		private async System.Threading.Tasks.Task<bool> _ExecuteAsync(_UIJob uiJob, Command command)
		{
			// Rejects a nested call while another command is still running. Every command entry
			// point starts here, so only one command at a time can be held in _executingCommand.
			CheckExecuting();

			// must done after we waited (above) and after we have the lock.
			if (command != null)
			{
				// Write protection is checked only for a real command. A null command still passes
				// through the execute path.
				await WorkbookSet._CheckWorkbookWriteProtection(uiJob);
			}

			// _executingCommand now owns the command. Unless ownership passes to the undo list
			// below, the finally block disposes it. Setting it also makes ClearCommandsCoreEvents
			// ignore the change events this command raises while it runs.
			_executingCommand = command;

			try
			{
				// Automatic recalculation is paused while the command runs, and it resumes when
				// the scope is disposed, even after an exception.
				using (EditManager.TemporarilyDisableRecalcIfAutomatic())
				{
					bool allSuccess = await(_uiManager.WorkbookSet as _WorkbookSet)._Execute(uiJob, command, false);

					// AddUndo runs only when execution succeeded and UndoLimit is above zero. A
					// true result means the undo list now holds the command.
					if (allSuccess && UndoSupported && AddUndo(command))
					{
						// The undo list owns the command now, so it must not be disposed in the
						// finally block.
						_executingCommand = null; // make sure we don't do any dispose stuff below.
						// A new undoable action invalidates every pending redo. This is skipped
						// when AddUndo returns false, so redo history survives a command that was
						// not recorded.
						ClearCommandsRedos();
					}

					ValidateUndo();

					return allSuccess;
				}
			}
			finally
			{
				// Still set means the command failed, undo is off, or AddUndo did not keep it.
				// Nothing else references it, so it is disposed here.
				if (_executingCommand != null)
				{
					_executingCommand.DisposeInternal();
					_executingCommand = null;
				}

			}
		}

		/// <summary>
		/// Re-execute the last command that was "undone" but not "redone".
		/// </summary>
		/// <remarks>
		/// A commmand is "undone" by calling the <see cref="Undo"/> method.  Any actions
		/// that follow this "undo" action clear the "redo" stack.
		/// </remarks>
		/// <returns>True if re-execution was successful.</returns>
		internal System.Threading.Tasks.Task<bool> RedoAsync(_UIJob uiJob)
		{
			// When the caller is already on this job's UI thread, the call runs directly rather
			// than being queued to the thread it is on.
			if (UIManager.IsUIJobThread(uiJob))
				return _RedoAsync(uiJob);
			else
				return UIManager.InvokeAsync(uiJob, async (uiJob) => await _RedoAsync(uiJob));
		}

		public virtual bool Redo()
		{
			// The command that will be redone decides which workbook view's job runs it. With no
			// view, or an empty stack, the job runs through the UI manager, and _RedoAsync then
			// throws if there is nothing to redo.
			Command command = CurrentRedo;
			var workbookView = command?.WorkbookView;
			if (workbookView != null)
					return workbookView.InvokeTryMaybeAsync(_UIJob.Invoke, async (uiJob) => await _RedoAsync(uiJob));
			else
				return UIManager.Invoke(_UIJob.Invoke, async (uiJob) => await _RedoAsync(uiJob));
		}

		private async System.Threading.Tasks.Task<bool> _RedoAsync(_UIJob uiJob)
		{
			CheckExecuting();

			// must done after we waited (above) and after we have the lock.
			await WorkbookSet._CheckWorkbookWriteProtection(uiJob);

			Command commandToRedo = CurrentRedo;

			if (commandToRedo == null)
				throw new InvalidOperationException("Nothing to Redo.");

			// The command leaves the redo stack before it runs, so a failed redo does not stay at
			// the top. The finally block disposes it instead.
			RemoveLastRedo();

			_executingCommand = commandToRedo;

			try
			{
				using (EditManager.TemporarilyDisableRecalcIfAutomatic())
				{
					bool allSuccess = await commandToRedo.ExecuteAsync(uiJob, true);

					// A successful redo goes back on the undo stack, as an ordinary execute would.
					// The redo stack is not cleared here, so the other pending redos stay
					// available.
					if (allSuccess && AddUndo(commandToRedo))
						_executingCommand = null; // make sure we don't do any dispose stuff below.

					return allSuccess;
				}
			}
			finally
			{
				if (_executingCommand != null)
				{
					_executingCommand.DisposeInternal();
					_executingCommand = null;

					ValidateUndo();
				}
			}
		}

		/// <summary>
		/// Undo the last command that was executed, moving that command to the "redo" stack.
		/// </summary>
		/// <returns>True if the undo operation was successfull.</returns>
		internal System.Threading.Tasks.Task<bool> UndoAsync(_UIJob uiJob)
		{
			return _UndoAsync(uiJob);
		}

		public virtual bool Undo()
		{
			// Same routing as Redo, using the top of the undo stack.
			Command command = CurrentUndo;
			var workbookView = command?.WorkbookView;
			if (workbookView != null)
					return workbookView.InvokeTryMaybeAsync(_UIJob.Invoke, async (uiJob) => await _UndoAsync(uiJob));
			else
				return UIManager.Invoke(_UIJob.Invoke, async (uiJob) => await _UndoAsync(uiJob));
		}

		private async System.Threading.Tasks.Task<bool> _UndoAsync(_UIJob uiJob)
		{
			CheckExecuting();

			// must done after we waited (above) and after we have the lock.
			await WorkbookSet._CheckWorkbookWriteProtection(uiJob);

			Command commandToUndo = CurrentUndo;

			if (commandToUndo == null)
				throw new InvalidOperationException("Nothing to Undo.");

			// The command leaves the undo stack before it runs. If UndoAsync fails, it is neither
			// restored nor moved to redo; the finally block disposes it.
			RemoveLastUndo();

			_executingCommand = commandToUndo;

			try
			{
				using (EditManager.TemporarilyDisableRecalcIfAutomatic())
				{
					bool allSuccess = await commandToUndo.UndoAsync(uiJob);

					if (allSuccess)
					{
						// AddRedo trims the redo stack to UndoLimit, which may dispose the oldest
						// redo.
						AddRedo(commandToUndo);
						_executingCommand = null; // make sure we don't do any dispose stuff below.
					}

					return allSuccess;
				}
			}
			finally
			{
				if (_executingCommand != null)
				{
					_executingCommand.DisposeInternal();
					_executingCommand = null;

					// The menu state is refreshed only on failure. On success, AddRedo has already
					// invalidated it.
					ValidateUndo();
				}
			}
		}

		internal System.Threading.Tasks.Task<_ActiveValidator> GetActiveValidatorAsync(_UIJob uiJob)
		{
			return _activeValidator.GetAsync(uiJob);
		}

		internal _ActiveValidator ActiveValidator
		{
			get { return _activeValidator; }
		}

		internal Command CurrentUndo
		{
			get
			{
				// The end of the list is the most recent command, and it is the one Undo reverses.
				if (_undoList.Count == 0)
					return null;
				else
					return _undoList.Last.Value;
			}
		}

		internal Command ExecutingCommand
		{
			get { return _executingCommand; }
		}

		internal bool IsExecuting
		{
			get { return _executingCommand != null; }
		}

		// This should always be called on UI thread.
		internal bool RedoEnabled
		{
			// In interactive mode, redo is offered only while the edit manager reports a valid
			// edit mode.
			get { return CanRedo && (!UIManager.IsInteractiveMode || EditManager.IsValidEditMode()); }
		}

		// This should always be called on UI thread.
		internal bool UndoEnabled
		{
			// In interactive mode, undo is offered only while the edit manager reports a valid
			// edit mode.
			get { return CanUndo && (!UIManager.IsInteractiveMode || EditManager.IsValidEditMode()); }
		}

		internal bool UndoSupported
		{
			// A limit of 0 or less disables recording.
			get { return UndoLimit > 0; }
		}

		internal IWorkbookSet WorkbookSet
		{
			get { return UIManager.WorkbookSet; }
		}

		// Used to verify debug build.
		[Conditional("DEBUG")]
		internal void AssertValidCommands()
		{
		}

		// Used to verify debug build.
		[Conditional("DEBUG")]
		internal void AssertValidCommands(LinkedList<Command> list)
		{
		}

		/// <summary>
		/// Maps workbook change events to two effects. Some drop all undo and redo history through
		/// ClearCommandsCoreEvents, and some clear the cached active validator. Both effects are
		/// suppressed for history while a command executes.
		/// </summary>
		internal void OnStateChange(object sender, _WorkbookChangedEventArgs e)
		{
			switch (e.ChangeType)
			{
				case _WorkbookChangeType.CellCut:
				case _WorkbookChangeType.CellValueChanged:
					ClearCommandsCoreEvents();
					InvalidateValidator();
					break;

				case _WorkbookChangeType.DataSeriesChanged:
					ClearCommandsCoreEvents();
					InvalidateValidator();
					break;

				// Outside changes make history invalid, but the cached validator is left as it is.
				case _WorkbookChangeType.ExternalChange:
					ClearCommandsCoreEvents();
					break;

				case _WorkbookChangeType.FormatChanged:
				{
					bool invalidateValidator = false;

					// Name, window and workbook-collection changes clear the validator. Any format
					// change not listed also falls through to the history check, but it does not
					// clear the validator.
					switch (e.FormatChangeType)
					{
						case _FormatChangeType.Name:
						case _FormatChangeType.NameBoolean:
						case _FormatChangeType.Window:
						case _FormatChangeType.WorkbookCollection:
							invalidateValidator = true;
							InvalidateValidator();
							break;
						case _FormatChangeType.BuiltinName:
						case _FormatChangeType.NameWithListColumnIndex:
						case _FormatChangeType.Shape:
							break;
						default:
							invalidateValidator = true;
							break;
					}

					if (invalidateValidator)
					{
						var formatChangeSourceRanges = e.FormatChangeSourceRanges;
						// History is cleared once, at the first source range that is not a shape
						// drawn without row and column info. If every range is such a shape,
						// history is kept.
						for (int i = 0, count = formatChangeSourceRanges.Count; i < count; i++)
						{
							if (!_WDrawn.IsDrawnWithoutRowColumnInfo(formatChangeSourceRanges[i] as IShape))
							{
								ClearCommandsCoreEvents();
								return;
							}
						}
					}
					return;
				}

				case _WorkbookChangeType.PreValidateUndoableChange:
					ValidateUndo();
					break;
				
				case _WorkbookChangeType.RangeChanged:
					switch (e.RangeChangeType)
					{
						case _RangeChangeType.Clear:
						case _RangeChangeType.Cut:
						case _RangeChangeType.Delete:
						case _RangeChangeType.Insert:
						case _RangeChangeType.InsertLeft:
							ClearCommandsCoreEvents();
							break;
					}
					InvalidateValidator();
					break;
				
				case _WorkbookChangeType.UndoableChange:
					switch (e.UndoableChangeType)
					{
						// Calculation and culture settings changes keep the history. Every other
						// undoable change drops it.
						case _UndoableChangeType.CalculationSettingsChanged:
						case _UndoableChangeType.CultureInfo:
							break;

						default:
							ClearCommandsCoreEvents();
							break;
					}
					InvalidateValidator();
					break;

				case _WorkbookChangeType.Saved:
				case _WorkbookChangeType.SheetCopied:
				case _WorkbookChangeType.WorkbookRenamed:
				case _WorkbookChangeType.WorkbookPropertiesChanged:
					InvalidateValidator();
					break;

				case _WorkbookChangeType.SheetSelectionChanged:
				case _WorkbookChangeType.SheetActivated:
				case _WorkbookChangeType.SheetInserted:
				case _WorkbookChangeType.CalculationProgressComplete:
				case _WorkbookChangeType.CalculationProgressStarted:
				case _WorkbookChangeType.AutomaticUndoExpansion:
					break;

				// Protection changes can alter whether undo is allowed, so the ribbon's undo state
				// is marked stale as well.
				case _WorkbookChangeType.WorkbookProtection:
				case _WorkbookChangeType.WorkbookProtectionOfWindows:
					InvalidateValidator();
					InvalidateUndo();
					break;

				default:
					InvalidateValidator();
					break;
			}
		}

		/// <summary>
		/// Marks the ribbon undo state stale, then rebuilds it at once.
		/// </summary>
		internal void UpdateUndo()
		{
			InvalidateUndo();
			ValidateUndo();
		}


		private _UIManager._CommandManagerDelegate CommandManagerDelegate
		{
			get { return UIManager.CommandManagerDelegate; }
		}

		private Command CurrentRedo
		{
			get
			{
				// The end of the list is the most recently undone command, and it is redone first.
				if (_redoList.Count == 0)
					return null;
				else
					return _redoList.Last.Value;
			}
		}

		private EditManager EditManager
		{
			get { return UIManager.EditManager; }
		}

		private _UIManager UIManager
		{
			get { return _uiManager; }
		}

		private void AddRedo(Command command)
		{
			_redoList.AddLast(command);
			ClearCommandsRedosToLimits();
			InvalidateUndo();
		}

		/// <summary>
		/// Returns true only when the command was appended to the undo list, which transfers
		/// ownership. Incomplete support, or Full support without a valid undo state, drops all
		/// history for the command's workbook. Any other UndoSupport value records nothing and
		/// clears nothing.
		/// </summary>
		private bool AddUndo(Command command)
		{
			// Commands can indicate wether they need to be moved to the "undo" stack.
			// Otherwise we look at any commands that were created.  If they don't support
			// undo then we clear the undo/redo stacks.
			bool addToUndo = false;
			bool clearAll = false;

			switch (command.UndoSupport)
			{
				case CommandUndoSupport.Incomplete:
					clearAll = true;
					break;

				case CommandUndoSupport.Full:
					if (command.HasValidUndoState)
						addToUndo = true;
					else
						clearAll = true;
					break;
			}

			if (addToUndo)
			{
				// The newest entry is at the end, so trimming removes from the front. With a limit
				// of 16, a 17th command disposes the oldest one.
				_undoList.AddLast(command);
				ClearCommandsUndosToLimits();
			}

			if (clearAll)
			{
				// The command was not recorded, so earlier entries for this workbook could no
				// longer be undone correctly and are disposed.
				ClearCommands(command.Workbook);
			}

			InvalidateUndo();
			return addToUndo;
		}

		// Used to verify debug build.
		[Conditional("DEBUG")]
		private void AssertValid()
		{
		}

		private void CheckExecuting()
		{
			if (IsExecuting)
				throw new InvalidOperationException("Command Manager cannot execute until current execution is finished.");
		}

		internal void ClearCommands(_WorkbookView workbookView)
		{
			ClearCommands(_undoList, workbookView);
			ClearCommands(_redoList, workbookView);
		}

		private void ClearCommands(LinkedList<Command> list, IWorkbook workbook)
		{
			LinkedListNode<Command> redoNode;

			for (LinkedListNode<Command> node = list.First; node != null; node = redoNode)
			{
				// The next node is read before Remove, because the current node is detached from
				// the list once it is removed.
				redoNode = node.Next;

				if (node.Value.Workbook == workbook)
				{
					node.Value.DisposeInternal();
					list.Remove(node);
					InvalidateUndo();
				}
			}
		}

		private void ClearCommands(LinkedList<Command> list, _WorkbookView workbookView)
		{
			LinkedListNode<Command> redoNode;

			for (LinkedListNode<Command> node = list.First; node != null; node = redoNode)
			{
				// The next node is read before Remove, because the current node is detached from
				// the list once it is removed.
				redoNode = node.Next;

				if (node.Value.WorkbookView == workbookView)
				{
					node.Value.DisposeInternal();
					list.Remove(node);
					InvalidateUndo();
				}
			}
		}

		/// <summary>
		/// Skipped while a command runs, so a command's own change events never wipe the history it
		/// is about to join. DontClearCommandsCoreEvents lets callers suppress this in the same
		/// way.
		/// </summary>
		private void ClearCommandsCoreEvents()
		{
			if (!IsExecuting && !DontClearCommandsCoreEvents)
			{
				ClearCommandsUndos();
				ClearCommandsRedos();
			}
		}

		internal void ClearCommandsRedos()
		{
			// Each command is disposed before its node is removed. The list owns its commands.
			while (_redoList.Count != 0)
			{
				_redoList.First.Value.DisposeInternal();
				RemoveFirstRedo();
			}
		}

		private void ClearCommandsRedosToLimits()
		{
			// The front holds the oldest entry, so the newest UndoLimit entries are kept.
			while (_redoList.Count > UndoLimit)
			{
				_redoList.First.Value.DisposeInternal();
				RemoveFirstRedo();
			}
		}

		internal void ClearCommandsUndos()
		{
			while (_undoList.Count != 0)
			{
				_undoList.First.Value.DisposeInternal();
				RemoveFirstUndo();
			}
		}

		private void ClearCommandsUndosToLimits()
		{
			// The front holds the oldest entry, so the newest UndoLimit entries are kept.
			while (_undoList.Count > UndoLimit)
			{
				_undoList.First.Value.DisposeInternal();
				RemoveFirstUndo();
			}
		}

		internal bool DontClearCommandsCoreEvents;

		private void GetLockSync()
		{
			UIManager.GetLock();
		}

		private void ReleaseLockSync()
		{
			UIManager.ReleaseLock();
		}

		private void RemoveFirstRedo()
		{
			_redoList.RemoveFirst();
			InvalidateUndo();
		}

		private void RemoveFirstUndo()
		{
			_undoList.RemoveFirst();
			InvalidateUndo();
		}

		private void RemoveLastRedo()
		{
			_redoList.RemoveLast();
			InvalidateUndo();
		}

		private void RemoveLastUndo()
		{
			_undoList.RemoveLast();
			InvalidateUndo();
		}

		/// <summary>
		/// Has no effect when no ribbon tab is attached. Only the tab's undo display is affected.
		/// </summary>
		private void InvalidateUndo()
		{
			CommandManagerRibbonTab commandManagerRibbonTab = UIManager.CommandManagerRibbonTab;
			if (commandManagerRibbonTab != null)
				commandManagerRibbonTab.InvalidateUndoState();
		}

		private void ValidateUndo()
		{
			CommandManagerRibbonTab commandManagerRibbonTab = UIManager.CommandManagerRibbonTab;
			if (commandManagerRibbonTab != null)
				commandManagerRibbonTab.ValidateUndoState();
		}

		private void InvalidateValidator()
		{
			this._activeValidator.Clear();
		}

		private _UIManager _uiManager;
		private _ActiveValidator _activeValidator;
		private LinkedList<Command> _undoList;
		private LinkedList<Command> _redoList;
		private Command _executingCommand;
		private int _undoLimit;
	}
}
