/*
 * Menu, form and layout event handlers for a workbook designer window that hosts workbook windows
 * as MDI children. Most menu items either build a command from the ActiveValidator's current view
 * and pass it to CommandManager through Execute, or open a dialog or explorer through UIManager.
 * Shape-creating items instead run a selection-manager job inside WithUIJobAndLock. Handlers that
 * touch workbook or window state pair GetLock with ReleaseLock in try/finally. Before a DPI
 * change, MDI child bounds are snapshotted into _mdiChildBounds; the next OnLayout rescales the
 * children from that snapshot and then clears it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Collections.Specialized;
using SpreadsheetGear.Commands;
using RENNOTIA.Windows.Forms;
using SP = SpreadsheetGear.Windows.Forms.Properties;
using FX = System.Windows.Forms;
using SGWin = SpreadsheetGear.Windows;
using SGWinForm = SpreadsheetGear.Windows.Forms;
using SC = SpreadsheetGear.Commands;
using SGWinFormCtl = SpreadsheetGear.Windows.Forms;

namespace SpreadsheetGear.Windows.Forms
{
	public partial class WorkbookDesigner : Form, IWorkbookDesigner, ICommandExecutor, IDesignerSurface, IFocusTarget
	{
		#region Menu Event Handlers

		private void InsertFormControlOptionButton_Click ( object sender, EventArgs e )
		{
			// WithUIJobAndLock supplies the UI job and holds the lock, and UiJobAwaiter.Run drives
			// the selection manager's create job to completion inside it; the scroll bar and
			// spinner items below follow the same pattern.
			WithUIJobAndLock ( delegate ( UiJob uiJob )
			{
				UiJobAwaiter.Run ( uiJob, SelectionManager.SelectPerformCreateFormControl ( uiJob, SpreadsheetGear.Shapes.FormControlType.OptionButton ) );
			}
			);
		}

		private void InsertFormControlScrollBar_Click ( object sender, EventArgs e )
		{
			WithUIJobAndLock ( delegate ( UiJob uiJob )
			{
				UiJobAwaiter.Run ( uiJob, SelectionManager.SelectPerformCreateFormControl ( uiJob, SpreadsheetGear.Shapes.FormControlType.ScrollBar ) );
			}
			);
		}

		private void InsertFormControlSpinner_Click ( object sender, EventArgs e )
		{
			WithUIJobAndLock ( delegate ( UiJob uiJob )
			{
				UiJobAwaiter.Run ( uiJob, SelectionManager.SelectPerformCreateFormControl ( uiJob, SpreadsheetGear.Shapes.FormControlType.Spinner ) );
			}
			);
		}

		private void InsertAutoShape_Click ( object sender, EventArgs e )
		{
			AutoShapeDialog dlg = new AutoShapeDialog ( ActiveWorkbookSet );
			// The shape is requested only when the dialog returns OK and a shape was picked. The
			// delegate captures dlg, so GetSelectedShape is read inside the job.
			if ( ShowDialog ( dlg ) == DialogResult.OK && dlg.HasSelectedShape () )
			{
				WithUIJobAndLock ( delegate ( UiJob uiJob )
				{
					UiJobAwaiter.Run ( uiJob, SelectionManager.SelectPerformCreateAutoShape ( uiJob, dlg.GetSelectedShape () ) );
				}
				);
			}
		}

		private void InsertLine_Click ( object sender, EventArgs e )
		{
			WithUIJobAndLock ( delegate ( UiJob uiJob )
			{
				UiJobAwaiter.Run ( uiJob, SelectionManager.SelectPerformCreateLine ( uiJob ) );
			}
			);
		}

		private void InsertHyperlink_Click ( object sender, EventArgs e )
		{
			SelectionManager.RequestHyperlinkManipulation ( this );
		}

		private void FormatSelection_Click ( object sender, EventArgs e )
		{
			SelectionManager.RequestFormatSelection ( this );
		}

		private void RowHeight_Click ( object sender, EventArgs e )
		{
			ShowDialog ( typeof ( RowHeightDialog ) );
		}

		private void RowAutoFit_Click ( object sender, EventArgs e )
		{
			Execute ( new RowHeightCommand ( ActiveValidator.WorkbookView (), 0d, true ) );
		}

		private void RowHide_Click ( object sender, EventArgs e )
		{
			Execute ( new RowHideCommand ( ActiveValidator.WorkbookView (), true ) );
		}

		private void RowUnhide_Click ( object sender, EventArgs e )
		{
			Execute ( new RowUnhideCommand ( ActiveValidator.WorkbookView (), true ) );
		}

		private void ColWidth_Click ( object sender, EventArgs e )
		{
			ShowDialog ( typeof ( ColumnWidthDialog ) );
		}

		private void ColAutoFit_Click ( object sender, EventArgs e )
		{
			Execute ( new AutoFitColumnCommand ( ActiveValidator.WorkbookView (), 0d, true ) );
		}

		private void ColHide_Click ( object sender, EventArgs e )
		{
			// Builds the same RowHideCommand as RowHide_Click but with the flag false, and
			// ColUnhide_Click does the same with RowUnhideCommand.
			Execute ( new RowHideCommand ( ActiveValidator.WorkbookView (), false ) );
		}

		private void ColUnhide_Click ( object sender, EventArgs e )
		{
			Execute ( new RowUnhideCommand ( ActiveValidator.WorkbookView (), false ) );
		}

		private void ColStandardWidth_Click ( object sender, EventArgs e )
		{
			ShowDialog ( typeof ( StandardWidthDialog ) );
		}

		private void SheetRename_Click ( object sender, EventArgs e )
		{
			ShowWorkbookExplorer ( ActiveValidator.ActiveSheet (), null, false, true );
		}

		private void SheetHide_Click ( object sender, EventArgs e )
		{
			Execute ( new SheetVisibilityCommand ( ActiveValidator.ActiveSheet (), SheetVisibility.Hidden ) );
		}

		private void SheetUnhide_Click ( object sender, EventArgs e )
		{
			// Unhiding has no direct command here: the workbook explorer opens on all sheets with
			// focus on its checkBoxHidden control.
			ShowWorkbookExplorer ( ActiveValidator.Sheets (), "checkBoxHidden", false, false );
		}

		private void FormatConditional_Click ( object sender, EventArgs e )
		{
			ShowRangeExplorer ( "ConditionalFormats", null, true, false );
		}

		private void ProtectSheet_Click ( object sender, EventArgs e )
		{
			ShowWorkbookExplorer ( ActiveValidator.ActiveSheet (), "checkBoxProtectContents", false, false );
		}

		private void ProtectWorkbook_Click ( object sender, EventArgs e )
		{
			ShowWorkbookExplorer ( ActiveValidator.Workbook (), "checkBoxProtectStructure", false, false );
		}

		private void ToolsCalcOptions_Click ( object sender, EventArgs e )
		{
			ShowWorkbookExplorer ( ActiveWorkbookSet, null, false, false );
		}

		private void ToolsWorkbookOptions_Click ( object sender, EventArgs e )
		{
			ShowWorkbookExplorer ( ActiveValidator.Workbook (), null, false, false );
		}

		private void ToolsSheetOptions_Click ( object sender, EventArgs e )
		{
			ShowWorkbookExplorer ( ActiveValidator.ActiveSheet (), null, false, false );
		}

		private void ToolsOptions_Click ( object sender, EventArgs e )
		{
			OptionsDialogManager odm = OptionsDialogManager.Create ( this, null, false, false, false, true );
			// UIManager.ShowDialog's result is cast to Form to read its DialogResult, so settings
			// are saved only when the options dialog closes with OK.
			if ( ( (Form) UIManager.ShowDialog ( this, typeof ( OptionsDialog ), odm ) ).DialogResult == DialogResult.OK )
				SaveSettings ();
		}

		private void ToolsResetSettings_Click ( object sender, EventArgs e )
		{
			// Open dialogs are closed before the stored settings are reset to their defaults. Both
			// the general settings and the designer window's location and size are then reloaded
			// under the lock.
			DialogManager.CloseDialogs ();
			Properties.Settings.Default.Reset ();
			GetLock ();
			try
			{
				LoadSettings ();
				LoadSettingsDesigner ();
			}
			finally
			{
				ReleaseLock ();
			}
		}

		private void DataSort_Click ( object sender, EventArgs e )
		{
			ShowDialog ( typeof ( SortExplorer ) );
		}

		private void DataFilter_Click ( object sender, EventArgs e )
		{
			Execute ( new ApplyFilterCommand ( ActiveValidator.WorkbookView (), ActiveValidator.Selection () ) );
		}

		private void DataFilterClear_Click ( object sender, EventArgs e )
		{
			Execute ( new AutoFilterToggleCommand ( ActiveValidator.WorkbookView (), false ) );
		}

		private void DataFilterApply_Click ( object sender, EventArgs e )
		{
			Execute ( new AutoFilterToggleCommand ( ActiveValidator.WorkbookView (), true ) );
		}

		private void DataValidation_Click ( object sender, EventArgs e )
		{
			ShowRangeExplorer ( "Validation", null, false, false );
		}

		private void DataGoalSeek_Click ( object sender, EventArgs e )
		{
			ShowDialog ( typeof ( GoalSeekDialog ) );
		}

		private void OutlineGroup_Click ( object sender, EventArgs e )
		{
			bool rows = ActiveValidator.SelectionContainsRows ();
			bool cols = ActiveValidator.SelectionContainsCols ();
			// Equal flags mean the selection holds both whole rows and whole columns, or neither,
			// so the dialog asks which to group. Otherwise the rows flag picks the axis: a
			// selection of whole rows only gives GroupCommand(view, true).
			if ( rows == cols )
				ShowDialog ( typeof ( GroupDialog ) );
			else if ( rows || cols )
				Execute ( new GroupCommand ( ActiveValidator.WorkbookView (), rows ) );
		}

		private void OutlineUngroup_Click ( object sender, EventArgs e )
		{
			bool rows = ActiveValidator.SelectionContainsRows ();
			bool cols = ActiveValidator.SelectionContainsCols ();
			// Uses the same row and column decision as OutlineGroup_Click, with UngroupDialog and
			// UngroupCommand.
			if ( rows == cols )
				ShowDialog ( typeof ( UngroupDialog ) );
			else if ( rows || cols )
				Execute ( new UngroupCommand ( ActiveValidator.WorkbookView (), rows ) );
		}

		private void OutlineShowDetail_Click ( object sender, EventArgs e )
		{
		}

		private void OutlineHideDetail_Click ( object sender, EventArgs e )
		{
		}

		private void OutlineClear_Click ( object sender, EventArgs e )
		{
			Execute ( new ClearOutlineCommand ( ActiveValidator.WorkbookView () ) );
		}

		private void OutlineSettings_Click ( object sender, EventArgs e )
		{
			ShowWorkbookExplorer ( ActiveValidator.ActiveWorksheet ().Outline, null, false, false );
		}

		private void NewWindow_Click ( object sender, EventArgs e )
		{
			NewWindow ();
		}

		private void Cascade_Click ( object sender, EventArgs e )
		{
			// Children are first made normal, sizable windows so the cascade or tile layout can
			// place and size them. ArrangeIcons skips this step.
			LayoutMdiCheckBorderStyles ();
			LayoutMdi ( MdiLayout.Cascade );
		}

		private void TileVertical_Click ( object sender, EventArgs e )
		{
			LayoutMdiCheckBorderStyles ();
			LayoutMdi ( MdiLayout.TileVertical );
		}

		private void TileHorizontal_Click ( object sender, EventArgs e )
		{
			LayoutMdiCheckBorderStyles ();
			LayoutMdi ( MdiLayout.TileHorizontal );
		}

		private void ArrangeIcons_Click ( object sender, EventArgs e )
		{
			LayoutMdi ( MdiLayout.ArrangeIcons );
		}

		private void LayoutMdiCheckBorderStyles ()
		{
			// Any child that is maximized or not sizable is brought to the front and restored to
			// Normal before its border style is set to Sizable.
			foreach ( Form mdiChild in MdiChildren )
				if ( mdiChild.FormBorderStyle != FormBorderStyle.Sizable || mdiChild.WindowState == FormWindowState.Maximized )
				{
					mdiChild.BringToFront ();
					mdiChild.WindowState = FormWindowState.Normal;
					mdiChild.FormBorderStyle = FormBorderStyle.Sizable;
				}
		}

		/// <summary>
		/// With a worksheet view active and no split to remove, the split is placed at the active
		/// cell relative to the scroll position. Otherwise the split is removed.
		/// </summary>
		private void Split_Click ( object sender, EventArgs e )
		{
			GetLock ();
			try
			{
				// A split is placed only when the active view is a worksheet and
				// CanUndoCommandSplit is false. In every other case both split counts become 0,
				// which removes the split.
				bool active = ActiveValidator.ActiveViewIsWorksheet () && !((ActiveValidator) ActiveValidator).CanUndoCommandSplit ();
				int splitRows, splitCols;
				bool handled = false;
				IWorksheetWindowInfo wsInfo = ActiveValidator.WorksheetWindowInfo ();
				if ( active )
				{
					bool visibleOnly, clamp;
					IRange activeCell = ActiveWorkbookView.GetSelectionInfo ().GetActiveCellOrFirstVisibleCell ( out visibleOnly, out clamp );

					// Split counts are measured from the scroll origin. For example, active cell
					// row 12 with ScrollRow 5 gives 7 split rows.
					splitRows = activeCell.Row - wsInfo.ScrollRow;
					splitCols = activeCell.Column - wsInfo.ScrollColumn;
					// handled is true when the cell returned by the selection info differs from
					// the window's ActiveCell. Only when they match is the last pane activated
					// below.
					handled = !activeCell.Equals ( wsInfo.ActiveCell );
				}
				else
					splitRows = splitCols = 0;
				wsInfo.SplitRows = splitRows;
				wsInfo.SplitColumns = splitCols;
				if ( !handled )
				{
					// Guards the index: with no panes there is nothing to activate.
					int paneCount = wsInfo.Panes.Count;
					if ( paneCount > 0 )
						wsInfo.Panes [ paneCount - 1 ].Activate ();
				}
			}
			finally
			{
				ReleaseLock ();
			}
		}

		private void FreezePanes_Click ( object sender, EventArgs e )
		{
			GetLock ();
			try
			{
				// NotSplitOrFrozen decides whether to freeze. When the window is already split or
				// frozen, freeze is false, and the else branch clears FreezePanes.
				bool freeze = ActiveValidator.NotSplitOrFrozen ();
				IWorksheetWindowInfo wsInfo = ActiveValidator.WorksheetWindowInfo ();
				ObjectWrapper frozenInfo = (ObjectWrapper) wsInfo;
				if ( freeze && ActiveValidator.ActiveViewIsWorksheet () )
				{
					bool visibleOnly, clamp;
					IRange activeCell = ActiveWorkbookView.GetSelectionInfo ().GetActiveCellOrFirstVisibleCell ( out visibleOnly, out clamp );
					int row = activeCell.Row;
					int col = activeCell.Column;
					// The clamp and visibleOnly flags zero the row or column count respectively.
					// For example, active cell row 4, column 2 with both flags false calls
					// FreezePanes(4, 2, true) and then scrolls to row 4, column 2.
					int splitRows = clamp ? 0 : row;
					int splitCols = visibleOnly ? 0 : col;
					int scrollRow = row;
					int scrollCol = col;
					// The three-argument FreezePanes is reached through the ObjectWrapper cast of
					// the same window info object.
					frozenInfo.FreezePanes ( splitRows, splitCols, true );
					wsInfo.ScrollRow = scrollRow;
					wsInfo.ScrollColumn = scrollCol;
				}
				else
					wsInfo.FreezePanes = freeze;
			}
			finally
			{
				ReleaseLock ();
			}
		}

		private void WindowMenu_Click ( object sender, EventArgs e )
		{
			// Numbered window entries carry their form in Tag. The "More Windows..." entry has no
			// Tag, so it opens the window list dialog instead.
			Form form = ( sender as DesignerMenuItem ).Tag as Form;
			if ( form != null )
				form.Activate ();
			else
			{
				WindowListDialog dlg = new WindowListDialog ( ActiveWorkbookSet, MdiChildren, ActiveMdiChild );
				if ( ShowDialog ( dlg ) == DialogResult.OK )
					dlg.SelectedForm ().Activate ();
			}
		}

		private void HelpContents_Click ( object sender, EventArgs e )
		{
		}

		private void HelpIndex_Click ( object sender, EventArgs e )
		{
		}

		private void HelpSearch_Click ( object sender, EventArgs e )
		{
		}

		private void HelpBuyNow_Click ( object sender, EventArgs e )
		{
			WebLinks.OpenBuyNow ();
		}

		private void HelpAbout_Click ( object sender, EventArgs e )
		{
			ShowDialog ( new AboutDialog ( ActiveWorkbookSet ) );
		}

		#endregion

		#region Methods

		#region ICommandExecutor Members

		/// <summary>
		/// Every command-based menu handler in this class goes through here, and the return value
		/// is CommandManager's result.
		/// </summary>
		private bool Execute ( Command command )
		{
			return CommandManager.Execute ( command );
		}

		#endregion

		/// <summary>
		/// The Type overload lets UIManager create and show the dialog. The Form overload shows an
		/// instance that is already built and returns its DialogResult.
		/// </summary>
		private DialogJob ShowDialog ( Type type )
		{
			return UIManager.ShowDialog ( this, type );
		}

		private DialogResult ShowDialog ( Form dlg )
		{
			return WindowUtil.ShowDialog ( UIManager, this, dlg );
		}

		private RangeExplorer ShowRangeExplorer ( object obj, string focusControlName, bool expand, bool edit )
		{
			return UIManager.ShowRangeExplorer ( this, obj, focusControlName, expand, edit ) as RangeExplorer;
		}

		private ShapeExplorer ShowShapeExplorer ( object obj, string focusControlName, bool expand, bool edit )
		{
			return UIManager.ShowShapeExplorer ( this, obj, focusControlName, expand, edit ) as ShapeExplorer;
		}

		private WorkbookExplorer ShowWorkbookExplorer ( object obj, string focusControlName, bool expand, bool edit )
		{
			return UIManager.ShowWorkbookExplorer ( this, obj, focusControlName, expand, edit ) as WorkbookExplorer;
		}

		#endregion

		#region Event Handlers

		private void Form_Load ( object sender, EventArgs e )
		{
			// _formLoaded is set before windows are validated under the lock. Location and size
			// are applied last, through LoadSettingsDesigner.
			_formLoaded = true;
			GetLock ();
			try
			{
				ValidateWindows ();
			}
			finally
			{
				ReleaseLock ();
			}
			if ( Properties.Settings.UseDesignToolsServer )
			{
				// Required for proxying over separate process to start showing up.
				WindowState = FormWindowState.Normal;
				Activate ();
			}
			LoadSettingsDesigner ();
		}

		private void Form_Shown ( object sender, EventArgs e )
		{
			_formShown = true;
			// Files are loaded first, then Application.DoEvents processes pending messages before
			// the saved dialog forms are reopened. Window, toolbar and undo state are validated
			// afterwards under the lock.
			LoadFiles ();
			Application.DoEvents ();
			LoadSettingsDesignerForms ();

			GetLock ();
			try
			{
				ValidateWindows ();
				ValidateToolbarCommands ();
				ValidateUndo ();
			}
			finally
			{
				ReleaseLock ();
			}
		}

		private void Form_Closing ( object sender, FormClosingEventArgs e )
		{
			// A close that is already cancelled does nothing, so the open-dialog list is not
			// overwritten.
			if ( e.Cancel )
				return;

			// The open-dialog list is stored before the InDesigner check, so it is saved whether
			// or not workbooks are queried.
			SP.Settings.Default.WorkbookDesignerForms = WindowUtil.ToStringCollection ( DialogManager.GetDialogs () );

			if ( !UIManager.InDesigner () )
				return;
			GetLock ();
			try
			{
				List<IWorkbook> workbooks = GetWorkbooks ();
				// For each workbook, a modified one first has its first window activated through
				// ActivateQuit, then the close query runs. The first refusal cancels the close and
				// stops the loop, so later workbooks are not queried.
				for ( int i = 0; i < workbooks.Count; i++ )
				{
					IWorkbook workbook = workbooks [ i ];
					if ( workbook.IsModified )
						GetFirstWindow ( workbook ).ActivateQuit ();
					if ( !UiJobAwaiter.Result<bool> ( UIManager.QueryCloseWorkbook ( workbook ) ) )
					{
						e.Cancel = true;
						break;
					}
				}
			}
			finally
			{
				ReleaseLock ();
			}
		}

		private void Form_Closed ( object sender, FormClosedEventArgs e )
		{
			// Clears the active designer, then persists settings, including the size and location
			// recorded while the form was in Normal state.
			UIManager.SetActiveDesigner ( null );
			SaveSettings ();
			WindowUtil.CenterFormOnScreen ( this );
		}

		private void Form_SizeChanged ( object sender, EventArgs e )
		{
			// Only Normal-state sizes are recorded, and only after initialization, so maximized or
			// minimized sizes never replace the stored size. The size is passed through
			// WindowUtil.ScaleSizeUp before it is stored.
			if ( WindowState == FormWindowState.Normal && IsInitializedComponent )
			{
				Size normalizedLogicalSave = WindowUtil.ScaleSizeUp ( this, Size );
				Properties.Settings.Default.WorkbookDesignerSize = normalizedLogicalSave;
			}
		}

		private void Form_LocationChanged ( object sender, EventArgs e )
		{
			// Same rule as the size handler: positions are kept only while the window is in Normal
			// state.
			if ( WindowState == FormWindowState.Normal )
				Properties.Settings.Default.WorkbookDesignerLocation = Location;
		}

		private void Form_Activated ( object sender, EventArgs e )
		{
			// If no child is active, the first one is activated. The view activation is then
			// posted as a Level.Three UI job rather than run inline.
			if ( ActiveMdiChild == null && MdiChildren.Length > 0 )
				MdiChildren [ 0 ].Activate ();
			UIManager.Post ( UiJob.Level.Three,
				uiJob =>
					UiJobAwaiter.Run ( uiJob, UIManager.ActivateView ( uiJob, ActiveWorkbookView, false ) ) );
		}

		private void Form_MDIChildActivate ( object sender, EventArgs e )
		{
			UIManager.Post ( UiJob.Level.Three,
				uiJob =>
					UiJobAwaiter.Run ( uiJob, UIManager.ActivateView ( uiJob, ActiveWorkbookView, false ) ) );
		}

		private void MainMenuItem_Closed ( object sender, EventArgs e )
		{
			// _menuOpenedCount tracks how many main menus are open: Opened increments it and
			// Closed decrements it.
			_menuOpenedCount--;
		}

		private void MainMenuItem_Opened ( object sender, EventArgs e )
		{
			_menuOpenedCount++;
			ToolStripItemCollection items = ( sender as ToolStripMenuItem ).DropDown.Items;
			WindowUtil.SetDropDownImageScalingSize ( items );
		}

		private void MainMenuItem_Opening ( object sender, EventArgs e )
		{
			GetLock ();
			try
			{
				// Menu enabled states are refreshed under the lock before the drop-down shows. The
				// recent file list is enabled only when UIManager reports no available form.
				ValidateMenuCommands ();
			}
			finally
			{
				ReleaseLock ();
			}
			RecentFileList.SetEnabled ( !UIManager.IsFormAvailable () );

			if ( sender == windowsMenu )
			{
				ToolStripItemCollection items = windowsMenu.DropDownItems;
				// Everything past the menu's first nine items is removed, which drops the window
				// entries added the last time the menu opened.
				while ( items.Count > 9 )
					items.RemoveAt ( items.Count - 1 );
				Form [] mdiChildren = MdiChildren;
				int formsCount = mdiChildren.Length;
				if ( formsCount > 0 )
				{
					Form activeForm = ActiveMdiChild;
					// At most nine window entries are listed. Slot nine shows the active form if
					// it has not appeared in slots one to eight, so the active window is always
					// listed and checked. For example, with 12 children and child 11 active, the
					// entries are children 1 to 8, then child 11, then "More Windows...".
					int maxForms = 9;
					items.Add ( new ToolStripSeparator () );
					for ( int i = 0; i < formsCount; i++ )
					{
						DesignerMenuItem item = new DesignerMenuItem ();
						item.Name = "windowsChildMenuItem" + ( i + 1 ).ToString ();
						if ( i < maxForms )
						{
							Form form;
							if ( activeForm != null && i == maxForms - 1 )
								form = activeForm;
							else
								form = mdiChildren [ i ];
							if ( form == activeForm )
							{
								SetMenuItemChecked ( item, true );
								// Clearing activeForm keeps slot nine from substituting the active
								// form again once it is already listed.
								activeForm = null; // Ignore subsequent active indicator.
							}
							item.Tag = form;
							item.Text = "&" + ( i + 1 ) + " " + form.Text;
						}
						else
							item.Text = "&More Windows...";
						item.Click += new EventHandler ( WindowMenu_Click );
						items.Add ( item );
						// Only the "More Windows..." entry has a null Tag, so adding it ends the
						// list.
						if ( item.Tag == null )
							break;
					}
				}
			}
		}

		private void MdiClient_DpiChangedBeforeParent ( object sender, System.EventArgs e )
		{
			// The snapshot is taken only once per DPI change: repeated events before the next
			// layout keep the first set of bounds. A maximized child is remembered together with
			// its saved restore bounds, and layout is suspended until the after-parent event.
			if ( _mdiChildBounds == null )
			{
				_mdiClientOldSize = MdiClient.ClientRectangle.Size;
				Form [] mdiChildren = MdiChildren;
				_mdiChildBounds = new Rectangle [ mdiChildren.Length ];
				for ( int i = 0; i < mdiChildren.Length; i++ )
				{
					Form child = mdiChildren [ i ];
					_mdiChildBounds [ i ] = child.Bounds;

					if ( child.WindowState == FormWindowState.Maximized )
					{
						_mdiChildMaximized = (WorkbookWindow) child;
						_mdiChildMaximizedRestoreBounds = _mdiChildMaximized.SavedBounds ();
					}
				}
			}
			this.SuspendLayout ();
		}

		private void MdiClient_DpiChangedAfterParent ( object sender, System.EventArgs e )
		{
			// Rescales the toolbar icons for the new DPI. ResumeLayout then lets OnLayout consume
			// the bounds snapshot.
			ResizeToolStripIcons ();
			this.ResumeLayout ();
		}

		private void ResizeToolStripIcons ()
		{
			// A 16-pixel icon at the default DPI is scaled to an integral width, and the toolbar's
			// image scaling size is set to a square of that width.
			int integralWidth = DpiAndBoundsInfo.Create ( this ).ScaledIntegralWidthFromDefaultDpi ( 16 );
			this.toolStripStandard.ImageScalingSize = new Size ( integralWidth, integralWidth );
		}

		protected override void OnLayout ( LayoutEventArgs levent )
		{
			base.OnLayout ( levent );
			if ( Created )
			{
				Rectangle clientRectangle = ClientRectangle;

				int left = clientRectangle.Left;
				int top = clientRectangle.Top;
				int right = clientRectangle.Right;
				int bottom = clientRectangle.Bottom;

				// The MDI client sits below the menu and any visible toolbar and formula bar, and
				// above a visible status strip. For example, a 800x600 client area with a 24 px
				// menu, 25 px toolbar, 20 px formula bar and 22 px status strip gives
				// SetBounds(-3, 67, 804, 512).
				top += menuStrip.Height;
				if ( toolStripStandard.Visible )
					top += toolStripStandard.Height;
				if ( formulaBar.Visible )
					top += formulaBar.FixedHeight;
				if ( statusStrip.Visible )
					bottom -= statusStrip.Height;

				left -= 3; // Extra offset to fix left and top border positioning.
				top -= 2;

				right += 1;
				bottom += 1;

				MdiClient.SetBounds ( left, top, right - left, bottom - top );

				if ( _mdiChildBounds != null )
				{
					Form [] mdiChildren = MdiChildren;
					Size newMdiClientSize = MdiClient.ClientRectangle.Size;
					int clientNewWidth = newMdiClientSize.Width;
					int clientNewHeight = newMdiClientSize.Height;
					int clientOldWidth = _mdiClientOldSize.Width;
					int clientOldHeight = _mdiClientOldSize.Height;

					// Children are scaled by the ratio of new to old client size. For example, an
					// old width of 1000 and a new width of 1500 give a widthRatio of 1.5.
					double widthRatio = ( double ) clientNewWidth / ( double ) clientOldWidth;
					double heightRatio = ( double ) clientNewHeight / ( double ) clientOldHeight;

					for ( int i = 0; i < mdiChildren.Length; i++ )
					{
						Form child = mdiChildren [ i ];
						// The maximized child and minimized children keep their state. All other
						// children are restored to Normal and given scaled bounds, and Bounds is
						// set only when it changes.
						if ( child != _mdiChildMaximized && child.WindowState != FormWindowState.Minimized )
						{
							child.WindowState = FormWindowState.Normal;
							Rectangle newRect = ScaleRectangle ( _mdiChildBounds [ i ], widthRatio, heightRatio,
								clientNewWidth, clientNewHeight, clientOldWidth, clientOldHeight );
							if ( child.Bounds != newRect )
								child.Bounds = newRect;
						}
					}

					if ( _mdiChildMaximized != null )
					{
						// The maximized child is maximized again and its restore bounds are scaled
						// the same way. Afterwards the snapshot fields are cleared so later
						// layouts skip this block.
						_mdiChildMaximized.WindowState = FormWindowState.Maximized;
						if ( _mdiChildMaximizedRestoreBounds.IsEmpty == false )
							_mdiChildMaximized.SavedBounds ( ScaleRectangle ( _mdiChildMaximizedRestoreBounds, widthRatio, heightRatio,
								clientNewWidth, clientNewHeight, clientOldWidth, clientOldHeight ) );
						_mdiChildMaximized = null;
					}

					_mdiChildBounds = null;
				}
			}
		}

		private Rectangle ScaleRectangle ( Rectangle rect, double ratioX, double ratioY, int clientNewWidth, int clientNewHeight, int clientOldWidth, int clientOldHeight )
		{
			// Each coordinate is scaled and rounded separately. When rounding pushes a rectangle
			// that fit inside the old client area past the new right or bottom edge, its width or
			// height is trimmed to end exactly at that edge. Rectangles that already overhung the
			// old edge are left as scaled.
			Rectangle newRect = new Rectangle (
				( int ) Math.Round ( rect.X * ratioX ), ( int ) Math.Round ( rect.Y * ratioY ),
				( int ) Math.Round ( rect.Width * ratioX ), ( int ) Math.Round ( rect.Height * ratioY ) );
			if ( newRect.Right > clientNewWidth && rect.Right <= clientOldWidth )
				newRect.Width -= newRect.Right - clientNewWidth;
			if ( newRect.Bottom > clientNewHeight && rect.Bottom <= clientOldHeight )
				newRect.Height -= newRect.Bottom - clientNewHeight;
			return newRect;
		}

		protected override bool ProcessCmdKey ( ref Message msg, Keys keyData )
		{
			bool mightChangeState = false;
			switch ( keyData & Keys.KeyCode )
			{
				case Keys.D1:
				case Keys.C:
				case Keys.D:
				case Keys.F:
				case Keys.G:
				case Keys.H:
				case Keys.K:
				case Keys.N:
				case Keys.O:
				case Keys.P:
				case Keys.R:
				case Keys.S:
				case Keys.V:
				case Keys.W:
				case Keys.X:
				case Keys.Y:
				case Keys.Z:
					// Only Ctrl alone with one of these keys counts, because the modifier test is
					// exact. Ctrl+Z qualifies, but Ctrl+Shift+Z does not. Delete counts with any
					// modifiers.
					mightChangeState = ( keyData & Keys.Modifiers ) == Keys.Control;
					break;
				case Keys.Delete:
					mightChangeState = true;
					break;
			}
			if ( mightChangeState )
			{
				// Menu command states are revalidated under the lock before base.ProcessCmdKey
				// handles the key.
				GetLock ();
				try
				{
					ValidateMenuCommands ();
				}
				finally
				{
					ReleaseLock ();
				}
			}
			return base.ProcessCmdKey ( ref msg, keyData );
		}

		#endregion

		#region Load/Save Settings

		private void LoadSettings ()
		{
			if ( Properties.Settings.UseDesignToolsServer )
			{
				// Required for proxying over separate process to start showing up.
				WindowState = FormWindowState.Minimized;
			}
			_recentFileList.SetEntries ( Properties.Settings.Default.RecentFileList, Properties.Settings.Default.RecentFileListMaxEntries );
			ControlType = (ControlKind) Properties.Settings.Default.WorkbookDesignerControlType;
			DisplayFormulaBar = Properties.Settings.Default.DisplayFormulaStrip;
			DisplayStatusStrip = Properties.Settings.Default.DisplayStatusStrip;
			DisplayToolStripStandard = Properties.Settings.Default.DisplayToolStripStandard;
			UndoLimit = Properties.Settings.Default.UndoLimit;
			// The alternate startup path, default font name and size, and number of sheets in a
			// new workbook are applied only when UIManager reports running in the designer.
			if ( UIManager.InDesigner () )
			{
				AltStartupPath = Properties.Settings.Default.AltStartupPath;
				DefaultFontName = Properties.Settings.Default.DefaultFontName;
				DefaultFontSize = Properties.Settings.Default.DefaultFontSize;
				SheetsInNewWorkbook = Properties.Settings.Default.SheetsInNewWorkbook;
			}
		}

		internal void SetRelativeStartLocation ( int x, int y )
		{
			// Consumed once by the next LoadSettingsDesigner, which then clears it.
			RelativeStartLocation = new Point ( x, y );
		}

		private void LoadSettingsDesigner ()
		{
			// A relative start location, when set, takes the place of the stored location. Each
			// stored value is passed next to a fixed point (100, 100) or size (720 x 540), along
			// with the stored window state.
			WindowUtil.SetFormLocationAndSize ( this, null,
				RelativeStartLocation.IsEmpty ? Properties.Settings.Default.WorkbookDesignerLocation : RelativeStartLocation,
				new Point ( 100, 100 ),
				Properties.Settings.Default.WorkbookDesignerSize, new Size ( 720, 540 ),
				Properties.Settings.Default.WorkbookDesignerWindowState );
			// Cleared so that later reloads, such as a settings reset, use the stored location.
			RelativeStartLocation = Point.Empty;
		}

		private void LoadSettingsDesignerForms ()
		{
			StringCollection dialogStrings = Properties.Settings.Default.WorkbookDesignerForms;
			if ( dialogStrings != null )
			{
				// Reopens the dialog forms saved when the designer last closed. The designer is
				// activated again only when at least one entry was saved.
				DialogManager.Execute ( this, WindowUtil.ConvertToShapeExplorerList ( dialogStrings ) );
				if ( dialogStrings.Count > 0 )
					Activate ();
			}
		}

		#endregion

	}
}
