/*
 * Specializes the base formula editor for editing inside a WorkbookView and keeps one selection in
 * step across the edit state, the text view, the editor pane and, when present, the formula bar.
 * OnSelectionChanged stores a new selection in the edit state, then pushes the stored result to
 * every view that did not raise the change, or that raised it but now holds a different selection.
 * When the editor pane raised the change, it remembers the formula bar's selection source so that
 * source's next matching selection event is dropped once. Mouse clicks resolve synchronously from
 * the selection tracker.
 */
using TextSpan = System.Windows.Media.TextFormatting.TextSpan<System.Windows.Media.TextFormatting.TextRun>;
using TextSelection = System.Windows.Documents.TextSelection;
using System;
using System.Threading.Tasks;

namespace SpreadsheetGear.Windows.Controls.Formulas
{
	internal class FormulaEditor : FormulaEditorBase
	{
		private object _ignoredSelectionSource;

		internal FormulaEditor(FormulaEditorHost host)
			: base(host)
		{
		}

		internal EditorTextView TextView
		{
			get { return this.EditorPainter.TextView; }
		}

		internal EditorPainter EditorPainter
		{
			get { return this.WorkbookView.EditorPainter; }
		}

		internal override EditorPanel OwnerPanel
		{
			get
			{
				// The owning panel is the formula bar's panel while editing happens in the formula
				// bar, and the editor pane otherwise.
				return base.IsFormulaBarEditing ? base.FormulaBar.Panel : this.EditorPane;
			}
		}

		internal WorkbookView WorkbookView
		{
			get { return (WorkbookView)base.FormControl; }
		}

		internal override FormulaEditorPlacement FormulaEditorPlacement
		{
			get { return FormulaEditorPlacement.TopRight; }
		}

		internal override void OnWorkbookViewFormulaEditorOptionsChanged(bool recalc)
		{
		}

		/// <summary>
		/// Returns an already-completed task, since the tracker gives the selection at once.
		/// </summary>
		internal override Task<TextSelection> ProcessQueuedMouseClickAsync(UIContext context, TextPosition anchor)
		{
			return Task.FromResult(base.SelectionTracker.GetSelection(base.IsActive, anchor));
		}

		internal override TextPosition GetAnchorPosition(TextLayout layout, LayoutPoint point)
		{
			return layout.HitTest(point, true, TextLayout.HitTestMode.Character);
		}

		internal override TextSpan GetTextSpan(TextLayout layout, int start, int end)
		{
			return layout.GetSpan(start, end);
		}

		internal override void GetVisibleRange(TextViewport viewport, bool useBounds, int left, int right,
			out int firstColumn, out int firstLine, out int lastColumn, out int lastLine)
		{
			TextLayout layout = viewport.Layout;
			// With useBounds the caller's left and right columns replace the layout's own column
			// range; lines always come from the layout.
			firstColumn = useBounds ? left : layout.FirstColumn;
			firstLine = layout.FirstLine;
			// Last column and line are clamped to the viewport size past the first column and line,
			// so a layout wider or taller than the viewport stays in range. For example, a layout
			// from column 0 ending at column 120 in an 80-column viewport gives lastColumn 80.
			lastColumn = Math.Min(useBounds ? right : layout.LastColumn, firstColumn + viewport.ColumnCount);
			lastLine = Math.Min(layout.LastLine, firstLine + viewport.LineCount);
		}

		private object IgnoredSelectionSource
		{
			get { return _ignoredSelectionSource; }
			set { _ignoredSelectionSource = value; }
		}

		internal override void OnSelectionChanged(object source, TextSelection selection)
		{
			// One-shot filter: a matching source clears the marker and the event is dropped, so
			// only one event is skipped.
			if (this.IgnoredSelectionSource != null && this.IgnoredSelectionSource == source)
			{
				this.IgnoredSelectionSource = null;
				return;
			}

			// Equal selections are ignored, which keeps views that push selections back to each
			// other from looping.
			if (!base.EditState.Selection.IsSameAs(selection))
			{
				base.EditState.SetSelection(selection);
				// The selection is read back from the edit state because it can differ from the
				// one passed in. When it does, even the source view gets the stored value.
				TextSelection current = base.EditState.Selection;
				if (!IsEditorPane(source) || current != selection)
					this.EditorPane.SetSelection(current);
				if (base.IsActive)
					this.EditorPainter.Invalidate(true, false, true);
				// Set before the formula bar is updated below, so the event that update raises is
				// the one dropped.
				if (base.HasFormulaBar && IsEditorPane(source))
					this.IgnoredSelectionSource = base.FormulaBar.SelectionSource;
				if (base.HasFormulaBar)
				{
					if (!base.IsFormulaBarSource(source) || current != selection)
						base.FormulaBar.SetSelection(current);
				}
			}
		}

		internal override Task ActivateAsync(UIContext context)
		{
			// Base activation is run to completion before the stored selection is copied into
			// every view, and a completed task is returned.
			AsyncHelper.Run(context, base.ActivateAsync(context));
			TextSelection selection = base.EditState.Selection;
			this.TextView.SetSelection(selection);
			this.EditorPane.SetSelection(selection);
			if (base.HasFormulaBar)
				base.FormulaBar.SetSelection(selection);
			return Task.CompletedTask;
		}

		private EditorPanel EditorPane
		{
			get { return this.EditorPainter.EditorPane; }
		}

		private bool IsEditorPane(object source)
		{
			// Compares by reference against the painter's current editor pane.
			return source == this.EditorPane;
		}
	}
}
