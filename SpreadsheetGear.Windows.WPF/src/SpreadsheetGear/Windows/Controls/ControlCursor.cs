/*
 * Holds the WPF side of cursor tracking and cell editing. CellTypeTimer runs two DispatcherTimers.
 * A 50 ms sample timer calls the base DoSampleCell on each tick, and a 250 ms rest timer calls
 * DoRest. Setting Cell changes the view's mouse cursor to whatever ControlCursor.GetCursor returns
 * for that cell. CoreEditor repaints through the view's EditorPainter and refreshes formula
 * content when there is some. CoreTextEditor only passes its editor to the base.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SpreadsheetGear.Windows.Controls
{
	partial class ControlCursor : CursorImp
	{
		sealed partial class CellTypeTimer : CellTypeTimerImp
		{
			/// <summary>
			/// A DispatcherTimer built without a dispatcher uses the current thread's Dispatcher,
			/// so both Tick handlers run on the thread that creates this object.
			/// </summary>
			public CellTypeTimer(WorkbookView workbookView) : base(workbookView)
			{
				this.sampleTimer = new System.Windows.Threading.DispatcherTimer();
				this.sampleTimer.Interval = TimeSpan.FromMilliseconds(50);
				this.sampleTimer.Tick += sampleTimer_Tick;

				this.restTimer = new System.Windows.Threading.DispatcherTimer();
				this.restTimer.Interval = TimeSpan.FromMilliseconds(250);
				this.restTimer.Tick += restTimer_Tick;
			}

			internal override IRange Cell
			{
				set
				{
					// The cursor is assigned only when GetCursor returns one and it differs from
					// the current cursor, so a null result leaves the cursor as it is.
					Cursor cursor = ControlCursor.GetCursor(WorkbookView, value);
					if (cursor != null && cursor != WorkbookView.Cursor)
						WorkbookView.Cursor = cursor;
				}
			}
			/// <summary>
			/// Stop is called only on the view's thread, but both fields are set to null either
			/// way, so every later Start, Stop or ResetRest call does nothing.
			/// </summary>
			internal override void DisposeOf()
			{
				if (this.sampleTimer != null)
				{
					if (this.CheckAccess())
						this.sampleTimer.Stop();
					this.sampleTimer = null;
				}
				if (this.restTimer != null)
				{
					if (this.CheckAccess())
						this.restTimer.Stop();
					this.restTimer = null;
				}
			}

			internal override void ResetRest()
			{
				if (this.restTimer != null)
				{
					// Stopping and then starting restarts the 250 ms countdown, so DoRest fires
					// only after 250 ms pass with no further ResetRest call.
					restTimer.Stop();
					restTimer.Start();
				}
			}
			internal override void StartTimer()
			{
				if (this.sampleTimer != null)
					this.sampleTimer.Start();
			}
			internal override void StopTimer()
			{
				if (this.sampleTimer != null)
					this.sampleTimer.Stop();
			}
			internal override void StopRestTimer()
			{
				if (this.restTimer != null)
					this.restTimer.Stop();
			}

			WorkbookView WorkbookView { get { return (WorkbookView)this.WorkbookViewBase; } }
			bool CheckAccess()
			{
				return WorkbookView.CheckAccessEx();
			}

			void sampleTimer_Tick(object sender, EventArgs e) { this.DoSampleCell(); }
			void restTimer_Tick(object sender, EventArgs e) { this.DoRest(); }

			System.Windows.Threading.DispatcherTimer sampleTimer;
			System.Windows.Threading.DispatcherTimer restTimer;
		}
	}

	partial class CoreEditor : CoreImp
	{
		internal CoreEditor(EditorImp editor) : base(editor)
		{
		}

		protected override void UpdateView()
		{
            this.WorkbookView.EditorPainter.RenderAll(true, true, false);
			if (this.HasFormulaContent)
				this.UpdateFormulaContent(FormulaContentUpdate.Refresh);
		}
		new Editor Editor { get { return (Editor)base.Editor; } }
		WorkbookView WorkbookView { get { return this.Editor.WorkbookView; } }
	}

	class CoreTextEditor : CoreTextImp
	{
		internal CoreTextEditor(EditorImp editor) : base(editor)
		{
		}
	}
}
