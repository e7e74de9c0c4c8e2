/*
 * Tracks the fill handle drawn at the corner of a single-area selection and the range the user
 * grows it into by dragging. Draw first refreshes the handle and eaten bounds through UpdateBounds
 * and then paints them, so the handle geometry always comes from the latest draw. StartEat copies
 * the selected range into the eaten range and clears the changed flag. Each Eat call after that
 * replaces the eaten range and sets the flag only when the range differs. HitTestHandle,
 * IsExtended and the range properties read this shared state.
 */
using System;
using V = SpreadsheetGear.Drawing; // Visual

namespace SpreadsheetGear
{
	internal partial class BoundsEater
	{
		private Bounds _handleBounds;
		private Bounds _selectedBounds;
		private Bounds _eatenBounds;
		private CellRect _selectedRange;
		private CellRect _eatenRange;
		private bool _changed;

		internal BoundsEater(PaneView view)
		{
			_view = view;
		}

		internal CellRect EatenRange { get { return _eatenRange; } }
		internal CellRect SelectedRange { get { return _selectedRange; } }
		internal Bounds SelectedBounds { get { return _selectedBounds; } }

		internal bool HitTestHandle(int x, int y)
		{
			// The pane's hit tester must report a hit first; only then is the point tested against
			// the handle's widened area.
			if (this.HasHandle && this.HitTester.HitTest(x, y, true, false))
			{
				Bounds prev = _handleBounds;
				// The hit area is the handle inflated by half its width, using integer division;
				// for example, a width of 9 gives 9 * 50 / 100 = 4.
				int half = prev.Width * 50 / 100;
				prev.Inflate(half, half);
				return prev.Contains(x, y);
			}
			return false;
		}

		internal bool IsExtended()
		{
			// True only after an Eat changed the range and the eaten range strictly contains the
			// selection. For example, selection A1:B2 eaten to A1:B5 gives true; a shrink to A1:A1
			// or an unchanged A1:B2 gives false.
			return _changed && _eatenRange.Contains(_selectedRange) && !_selectedRange.Contains(_eatenRange);
		}

		internal void Draw(V.Canvas drawCanvas)
		{
			// Bounds are refreshed before painting so the handle and outline match the current
			// selection and layout.
			UpdateBounds(drawCanvas.Context);
			this.Window.GetSelection();

			if (this.HasHandle)
			{
				CanvasBrush brush = drawCanvas.GetBrush(BrushKind.FillHandle);
				CanvasPen pen = drawCanvas.GetPen(PenKind.FillHandleBorder);
				drawCanvas.FillRectangle(brush, _handleBounds);
				drawCanvas.DrawRectangle(pen, _handleBounds);
			}

			// The eaten outline appears only once an Eat has changed the range and that range maps
			// to non-empty bounds.
			if (this.Changed && !_eatenBounds.IsEmpty)
				drawCanvas.DrawEatenBounds(_eatenBounds, drawCanvas.GetBrush(BrushKind.EatenBorder), drawCanvas.GetBrush(BrushKind.EatenFill));
		}

		/// <summary>
		/// Call this before a drag so Eat compares against the selection. Resetting the flag means
		/// an unmoved drag draws no outline and IsExtended stays false.
		/// </summary>
		internal void StartEat()
		{
			_eatenRange = _selectedRange;
			_eatenBounds = Bounds.Empty;
			_changed = false;
		}

		/// <summary>
		/// An empty handle makes HasHandle false, so Draw skips the handle and HitTestHandle
		/// returns false until UpdateBounds sets it again.
		/// </summary>
		internal void ClearHandle()
		{
			_handleBounds = Bounds.Empty;
		}

		internal bool Eat(CellRect range)
		{
			return Eat(range.FirstRow, range.FirstColumn, range.LastRow(), range.LastColumn());
		}

		/// <summary>
		/// Returns true only when the range actually changes, so callers can tell a real change
		/// from a repeat. Once set, _changed stays true until the next StartEat.
		/// </summary>
		internal bool Eat(int row1, int col1, int row2, int col2)
		{
			if (!_eatenRange.IsSame(row1, col1, row2, col2))
			{
				_changed = true;
				_eatenRange.Set(row1, col1, row2, col2);
				return true;
			}
			return false;
		}

		private bool Changed { get { return _changed; } }
		private bool HasHandle { get { return !_handleBounds.IsEmpty; } }
		private HitTester HitTester { get { return this.View.HitTester; } }
		private PaneLayout Layout { get { return this.View.Layout; } }
		private PaneView View { get { return _view; } }
		private ViewOptions Options { get { return this.View.Options; } }
		private LayoutTab Tab { get { return this.Window.Tab; } }
		private SheetWindow Window { get { return this.View.Window; } }

		private Bounds GetBounds(CellRect range)
		{
			return this.View.GetBounds(range, true);
		}

		private void UpdateBounds(DrawContext context)
		{
			// Nothing is recomputed unless edit commands are allowed and the edit mode is Ready.
			if (!this.Options.AllowEditCommands || this.Options.EditMode != EditMode.Ready)
				return;

			CellRectList areas = this.Window.GetSelection().GetAreas();
			// The handle is recomputed only for a selection with exactly one area that is not
			// hidden and has non-empty bounds.
			if (areas.Count == 1)
			{
				_selectedRange = areas.First;
				if (!this.Tab.IsHidden(_selectedRange))
				{
					_selectedBounds = GetBounds(_selectedRange);
					if (!_selectedBounds.IsEmpty)
					{
						// The handle is a square centred on the selection's bottom-right corner,
						// or pinned just inside the left or top pane edge when the selection ends
						// outside the pane. If Scale(90) yields 8, half is 4 and the square spans
						// centre ± 4.
						int half = context.Scale(90) / 2;
						int centerX = this.Tab.EndsLeftOfPane(_selectedRange) ? this.Layout.LeftEdge + half + 1 : _selectedBounds.Right;
						int centerY = this.Tab.EndsAbovePane(_selectedRange) ? this.Layout.TopEdge + half + 1 : _selectedBounds.Bottom;

						int xLeft = centerX - half, yTop = centerY - half, xRight = centerX + half, yBottom = centerY + half;
						_handleBounds = Bounds.CreateFromCoords(xLeft, yTop, xRight, yBottom);
					}
				}
			}

			// Eaten bounds are refreshed only while a change is pending, so an unchanged drag
			// keeps them empty.
			if (this.Changed)
				_eatenBounds = GetBounds(_eatenRange);
		}
	}
}
