/*
 * Tracks the one in-progress text edit for a host by holding at most one Editor and routing start,
 * commit, cancel, clipboard and input calls to it. StartEditAsync chooses a shape or cell editor
 * from the active view's selection, and it stores that editor only after the editor's StartAsync
 * reports success. EndEditAsync and CancelEditAsync drop the editor through ClearEditor once it
 * finishes. Most getters return null or None unless IsEditing holds. The starting, committing and
 * cancelling flags stop a second call from re-entering while an awaited step is still running.
 */
using SpreadsheetGear;
namespace Editing
{
	internal sealed partial class EditSession : EditSessionBase
	{
		internal EditSession(IEditHost A_0)
		{
			this.host = A_0;
			this.editingEnabled = true;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal SheetView ActiveView()
		{
			return this.Host().ActiveView();
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal override bool IsDirty()
		{
			// The short-circuit matters: ActiveEditor returns null when not editing, so it is only
			// dereferenced after IsEditing has been confirmed.
			return this.IsEditing() && this.ActiveEditor().IsDirty();
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal IFont EditorFont()
		{
			if (!this.IsEditing())
			{
				return null;
			}
			return this.ActiveEditor().Font();
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal Editor ActiveEditor()
		{
			if (!this.IsEditing())
			{
				return null;
			}
			return this.editor;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal Editor.TextState EditorTextState()
		{
			if (!this.IsEditing())
			{
				return null;
			}
			return this.editor.TextState();
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal EditorFactory EditorFactory()
		{
			return this.Host().EditorFactory();
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal EditMode GetEditMode()
		{
			return this.editMode;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal void SetEditMode(EditMode A_0)
		{
			this.editMode = A_0;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal ISheet EditSheet()
		{
			if (!this.IsEditing())
			{
				return null;
			}
			return this.editor.Sheet();
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal EditorKind CurrentEditorKind()
		{
			if (!this.IsEditing())
			{
				return EditorKind.None;
			}
			return this.editor.Kind();
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal IWorkbook EditWorkbook()
		{
			if (!this.IsEditing())
			{
				return null;
			}
			return this.editor.Workbook();
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal SheetView EditView()
		{
			if (!this.IsEditing())
			{
				return null;
			}
			return this.editor.View();
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal EditLocation CurrentLocation()
		{
			if (!this.IsEditing())
			{
				return null;
			}
			return this.editor.Location();
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal bool CanEdit()
		{
			return this.Host().CanEdit();
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal override bool IsCommitting()
		{
			return this.committing;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal override bool IsEditing()
		{
			// An editor that is still stored but no longer reports itself active counts as not
			// editing. Every guarded getter therefore returns null or None even before ClearEditor
			// runs.
			return this.editor != null && this.editor.IsActive();
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal bool IsCellEditing()
		{
			EditorKind e = this.CurrentEditorKind();
			// Both in-cell and formula-bar editing count as cell editing. Shape editors and the
			// not-editing case (None) give false.
			return e == EditorKind.InCell || e == EditorKind.FormulaBar;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal bool IsFormulaEditing()
		{
			return this.IsEditing() && this.editor.IsFormula();
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal bool GetEditingEnabled()
		{
			return this.editingEnabled;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal void SetEditingEnabled(bool A_0)
		{
			this.editingEnabled = A_0;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal bool IsPointMode()
		{
			return this.editMode == EditMode.Point;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal bool GetExternalEdit()
		{
			return this.externalEdit;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal void SetExternalEdit(bool A_0)
		{
			this.externalEdit = A_0;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal EditSettings HostSettings()
		{
			return ((EditHost)this.Host()).Settings();
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal bool HasTextSelection()
		{
			return this.IsEditing() && this.editor.HasTextSelection();
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal IEditHost Host()
		{
			return this.host;
		}

		internal System.Threading.Tasks.Task<bool> StartEditAsync(UiContext A_0, EditTrigger A_1)
		{
			// This overload uses the defaults: Edit entry, no end-edit options and no initial
			// text.
			return UiTask.Wrap<bool>(A_0, this.StartEditAsync(A_0, A_1, EditEntry.Edit, EndEditOptions.None, null));
		}

		internal async System.Threading.Tasks.Task<bool> StartEditAsync(UiContext A_0, EditTrigger A_1, EditEntry A_2, EndEditOptions A_3, string A_4)
		{
			// Guards against re-entry. When already editing, this returns true at once. While
			// another start is still awaiting, it returns the current state without starting a
			// second editor.
			if (this.IsEditing() || this.starting)
			{
				return this.IsEditing();
			}
			this.starting = true;
			try
			{
				if (this.CanEdit())
				{
					SheetView view = this.ActiveView();
					// With RespectProtection set on a protected sheet, this returns false before
					// the view is prepared and without showing any message.
					if ((A_3 & EndEditOptions.RespectProtection) != EndEditOptions.None && view.Sheet().IsProtected())
					{
						return false;
					}
					// The view is prepared before its selection is read, so the selection is taken
					// from the prepared state.
					await UiTask.Wrap(A_0, ((IView)view).PrepareForEditAsync(A_0));
					SelectionInfo selection = view.GetSelectionInfo();
					if (selection != null)
					{
						if (selection.IsShapeSelection())
						{
							ShapeSelection shapes = selection.GetShapes();
							// An editor is created only for exactly one shape. Zero or several
							// shapes fall through, and the method then ends by returning false.
							if (shapes.Shapes().Count == 1)
							{
								SpreadsheetGear.Shapes.IShape shape = shapes.Shapes()[0];
								if (!ShapeHelper.IsReadOnly(shape) && ShapeHelper.CanHoldText(shape))
								{
									Editor shapeEditor = this.EditorFactory().CreateShapeEditor();
									if (shapeEditor != null)
									{
										// For a Default-kind shape, the editor receives a
										// selection built from the shape's parent rather than the
										// single selected shape.
										if ((shape as ShapeModel.ShapeImpl).Kind() == ShapeModel.ShapeKind.Default)
										{
											shapes = shapes.Parent().AsSelection();
										}
										ShapeTextEditor.StartArgs args = new ShapeTextEditor.StartArgs(shapeEditor, selection.GetOwner(), shapes, A_1, A_2, A_4);
										if (await UiTask.Wrap<bool>(A_0, shapeEditor.StartAsync(A_0, args)))
										{
											// The editor is stored only when StartAsync reports
											// true. A failed start leaves the session not editing,
											// and the unstored editor is never closed here.
											this.editor = shapeEditor;
										}
									}
								}
							}
						}
						else
						{
							// Any selection that is not a shape selection goes to a cell editor,
							// which receives the whole selection info.
							Editor cellEditor = this.EditorFactory().CreateCellEditor();
							if (cellEditor != null)
							{
								CellTextEditor.StartArgs args = new CellTextEditor.StartArgs(cellEditor, selection, A_1, A_2, A_4);
								if (await UiTask.Wrap<bool>(A_0, cellEditor.StartAsync(A_0, args)))
								{
									this.editor = cellEditor;
								}
							}
						}
					}
					else
					{
						// With no selection, this falls back to the view's active shape text. The
						// message is shown only when there is none. A target that exists but
						// cannot be edited ends silently with false.
						ShapeTextTarget shapeText = view.GetActiveShapeText();
						if (shapeText == null)
						{
							await UiTask.Wrap(A_0, this.ShowMessageAsync(A_0, "Unable to edit the current selection."));
						}
						else if (shapeText.CanEdit())
						{
							ShapeSelection shapes = shapeText.GetShapes();
							if (shapes.Shapes().Count == 1)
							{
								SpreadsheetGear.Shapes.IShape shape = shapes.Shapes()[0];
								if (!ShapeHelper.IsReadOnly(shape) && ShapeHelper.CanHoldText(shape))
								{
									Editor shapeEditor = this.EditorFactory().CreateShapeEditor();
									if (shapeEditor != null)
									{
										ShapeTextEditor.StartArgs args = new ShapeTextEditor.StartArgs(shapeEditor, shapeText.GetOwner(), shapes, A_1, A_2, A_4);
										if (await UiTask.Wrap<bool>(A_0, shapeEditor.StartAsync(A_0, args)))
										{
											this.editor = shapeEditor;
										}
									}
								}
							}
						}
					}
				}
				else
				{
					await UiTask.Wrap(A_0, this.ShowMessageAsync(A_0, "Unable to edit the current selection."));
				}
			}
			finally
			{
				// Reset in finally so that an exception or an early return false does not leave
				// later starts permanently blocked.
				this.starting = false;
			}
			// The result is read from live state, so it is true only if an editor was stored and
			// is still active.
			return this.IsEditing();
		}

		internal System.Threading.Tasks.Task<bool> CancelEditAsync(UiContext A_0)
		{
			return this.CancelEditAsync(A_0, EndEditOptions.None);
		}

		internal System.Threading.Tasks.Task<bool> CancelEditQuietAsync(UiContext A_0)
		{
			return this.CancelEditAsync(A_0, EndEditOptions.Quiet);
		}

		internal override async System.Threading.Tasks.Task<bool> CancelEditForViewAsync(UiContext A_0, IView A_1)
		{
			// The view must be the same instance as the one being edited. Otherwise this returns
			// false and leaves the edit untouched.
			if (!object.ReferenceEquals(A_1, this.EditView()))
			{
				return false;
			}
			return await UiTask.Wrap<bool>(A_0, this.CancelEditQuietAsync(A_0));
		}

		internal async System.Threading.Tasks.Task<bool> CancelEditAsync(UiContext A_0, EndEditOptions A_1)
		{
			// The cancelling flag stops a nested cancel from calling CancelAsync on the editor a
			// second time.
			if (this.IsEditing() && !this.cancelling)
			{
				this.cancelling = true;
				try
				{
					// The editor decides whether cancelling succeeds. When it returns false, the
					// editor stays stored and editing continues.
					if (await UiTask.Wrap<bool>(A_0, this.editor.CancelAsync(A_0, A_1)))
					{
						this.ClearEditor();
					}
				}
				finally
				{
					this.cancelling = false;
				}
			}
			// Reports success when no edit remains. A call made while an outer cancel is still
			// running skips the work and also returns true, because cancelling is set.
			return !this.IsEditing() || this.cancelling;
		}

		internal void RefreshEditor()
		{
			if (this.IsEditing())
			{
				this.editor.Refresh();
			}
		}

		internal void SetEditorVisible(bool A_0)
		{
			if (this.IsEditing())
			{
				this.editor.SetVisible(A_0);
			}
		}

		internal System.Threading.Tasks.Task ShowMessageAsync(UiContext A_0, string A_1)
		{
			return UiTask.Wrap(A_0, this.Host().ShowMessageAsync(A_0, A_1));
		}

		internal async System.Threading.Tasks.Task<bool> CommitEditAsync(UiContext A_0)
		{
			EndEditResult result = await UiTask.Wrap<EndEditResult>(A_0, this.EndEditAsync(A_0, EndEditTrigger.None, EndEditOptions.None));
			// Only Cancelled and StillEditing count as failure. NotEditing, and Pending if it is
			// ever returned, both give true.
			return result != EndEditResult.Cancelled && result != EndEditResult.StillEditing;
		}

		internal async System.Threading.Tasks.Task<bool> CommitEditCheckedAsync(UiContext A_0)
		{
			// With CheckPending, a Pending result (input still queued) also yields true, even
			// though nothing was committed and the editor stays open.
			EndEditResult result = await UiTask.Wrap<EndEditResult>(A_0, this.EndEditAsync(A_0, EndEditTrigger.None, EndEditOptions.CheckPending));
			return result != EndEditResult.Cancelled && result != EndEditResult.StillEditing;
		}

		internal async System.Threading.Tasks.Task<bool> CommitEditQuietAsync(UiContext A_0)
		{
			// The result is awaited and then ignored, so a quiet commit always reports true, even
			// if the edit was cancelled or is still open.
			await UiTask.Wrap<EndEditResult>(A_0, this.EndEditAsync(A_0, EndEditTrigger.None, EndEditOptions.Quiet));
			return true;
		}

		internal async System.Threading.Tasks.Task<bool> CommitEditForViewAsync(UiContext A_0, SheetView A_1)
		{
			// Like CancelEditForViewAsync, this commits only when the given view is the very view
			// being edited.
			if (!object.ReferenceEquals(A_1, this.EditView()))
			{
				return false;
			}
			return await UiTask.Wrap<bool>(A_0, this.CommitEditQuietAsync(A_0));
		}

		internal async System.Threading.Tasks.Task<EndEditResult> EndEditAsync(UiContext A_0, EndEditTrigger A_1, EndEditOptions A_2)
		{
			// A nested call made while a commit is running is reported as NotEditing rather than
			// waiting for the outer commit.
			if (!this.IsEditing() || this.committing)
			{
				return EndEditResult.NotEditing;
			}
			// The editor is asked about pending input only when CheckPending is set. A Pending
			// result returns before committing is set, so the editor stays open.
			bool pending = (A_2 & EndEditOptions.CheckPending) != EndEditOptions.None;
			if (pending)
			{
				pending = await UiTask.Wrap<bool>(A_0, this.editor.HasPendingInputAsync(A_0));
			}
			if (pending)
			{
				return EndEditResult.Pending;
			}
			this.committing = true;
			try
			{
				EndEditResult result = await UiTask.Wrap<EndEditResult>(A_0, this.editor.CommitAsync(A_0, A_1, A_2));
				// StillEditing keeps the current editor in place. Every other result closes it and
				// resets the edit mode.
				if (result != EndEditResult.StillEditing)
				{
					this.ClearEditor();
				}
				return result;
			}
			finally
			{
				// Cleared in finally so that a failed CommitAsync does not leave every later
				// EndEditAsync returning NotEditing.
				this.committing = false;
			}
		}

		internal bool IsActiveEditor(Editor A_0)
		{
			// Compares object identity, not equality, so only the exact stored instance matches.
			return (object)this.editor == (object)A_0;
		}

		internal void CutText()
		{
			this.editor.Cut();
		}

		internal void CopyText()
		{
			this.editor.Copy();
		}

		internal void PasteText()
		{
			this.editor.Paste();
		}

		internal void NotifyEditorChanged()
		{
			((EditHost)this.Host()).EditorChanged();
		}

		internal void NotifyEditModeChanged()
		{
			((EditHost)this.Host()).EditModeChanged();
		}

		internal void PostToView(UiContext.Phase A_0, System.Action<UiContext> A_1)
		{
			// When there is no active view, the action is dropped without running.
			SheetView x = this.ActiveView();
			if (x != null)
			{
				x.Post(A_0, A_1);
			}
		}

		internal System.Threading.Tasks.Task OnKeyDownAsync(UiContext A_0, object A_1, KeyInput A_2)
		{
			if (this.IsEditing())
			{
				return this.editor.HandleKeyDownAsync(A_0, A_1, A_2);
			}
			return UiTask.Completed;
		}

		internal System.Threading.Tasks.Task OnKeyPressAsync(UiContext A_0, object A_1, CharInput A_2)
		{
			if (this.IsEditing())
			{
				return UiTask.Wrap(A_0, this.editor.HandleKeyPressAsync(A_0, A_1, A_2));
			}
			return UiTask.Completed;
		}

		internal void OnKeyUp(object A_0, KeyInput A_1)
		{
			if (this.IsEditing())
			{
				this.editor.HandleKeyUp(A_0, A_1);
			}
		}

		internal System.Threading.Tasks.Task OnMouseDownAsync(UiContext A_0, object A_1, MouseInput A_2)
		{
			if (this.IsEditing())
			{
				return UiTask.Wrap(A_0, this.editor.HandleMouseDownAsync(A_0, A_1, A_2));
			}
			return UiTask.Completed;
		}

		internal void OnMouseMove(object A_0, MouseMoveInput A_1)
		{
			if (this.IsEditing())
			{
				this.editor.HandleMouseMove(A_0, A_1);
			}
		}

		internal System.Threading.Tasks.Task OnCommandAsync(UiContext A_0, object A_1, CommandInput A_2)
		{
			// Deactivating the window or closing it cancels any edit quietly. Activation to any
			// other state, and all other command kinds, do nothing.
			switch (A_2.Kind())
			{
			case CommandKind.Activated:
				if (A_2.State() == ActivationState.Inactive)
				{
					return this.CancelEditQuietAsync(A_0);
				}
				break;
			case CommandKind.Closing:
				return this.CancelEditQuietAsync(A_0);
			}
			return UiTask.Completed;
		}

		private void ClearEditor()
		{
			// Close runs before the reference is dropped, so the editor can release its UI while
			// still reachable.
			if (this.editor != null)
			{
				this.editor.Close();
				this.editor = null;
			}
			// The edit mode is reset even when no editor was stored, so point mode never outlives
			// an edit.
			this.editMode = EditMode.None;
		}
	}
}
