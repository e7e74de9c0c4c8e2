/*
 * Cell-level base state: always interactive, always shows an arrow cursor, and accepts every input
 * request. Mouse-down hit-tests for a drawing object. The command handler may claim the click
 * first. Otherwise, any open edit must end before a double-click opens the chart explorer or a
 * single click selects and may activate the object. Mouse-up activates the hit object or passes a
 * null hit on to selection. Deactivation does the same null selection unless the caller keeps it.
 */
using System;
using System.Threading.Tasks;
using SpreadsheetGear;

namespace SpreadsheetGear.Windows.Controls
{
    abstract partial class BaseStateCell : BaseState
    {
		#region Constructor

		internal BaseStateCell(WorkbookView wbv, WorkbookViewAdapter workbookViewAdapter) : base(wbv, workbookViewAdapter)
		{
		}

		#endregion

		#region Properties

		#region CanInteract (internal)

		internal override bool CanInteract
		{
			get
			{
				return true;
			}
		}

		#endregion
		#endregion

		#region Methods

		#region GetCursor (internal)

		internal override ViewCursor GetCursor(ViewInputArgs args)
		{
			return ViewCursor.Arrow;
		}

		#endregion

		#region CanBeginInputAsync (internal)

		internal override Task<bool> CanBeginInputAsync(InputContext context, ViewInputArgs args)
		{
			return TaskTracker.FromResult(true);
		}

		#endregion

		#region MouseDownAsync (internal)

		internal override async Task<State> MouseDownAsync(InputContext context, ViewInputArgs args)
		{
			State state = await TaskTracker.Track(context, base.MouseDownAsync(context, args));
			DrawingObject drawingObject = this.GetObjectAt(context);
			// Without a hit, or when neither charts nor shapes may be interacted with, the base
			// handler's state is returned unchanged.
			if (drawingObject == null || (!this.AllowsChartInteraction() && !this.AllowsShapeActivation()))
			{
				return state;
			}

			// First pass gives no state and false; when Item1 comes back true, the handler has
			// consumed the click and its state wins.
			Tuple<bool, State> result = await TaskTracker.Track(context, this.commandHandler.HandleObjectInputAsync(context, drawingObject, args, null, false));
			state = result.Item2;
			if (result.Item1)
			{
				return state;
			}

			// If the open edit can't end, stop here with the handler's state and leave selection
			// untouched.
			if (!await TaskTracker.Track(context, this.EditController().TryEndEditAsync(context)))
			{
				return state;
			}

			// A double-click opens the chart explorer only when both this state and the owner
			// allow it, and it never selects the object.
			if (args.ClickCount == 2)
			{
				if (this.AllowsChartInteraction() && this.GetOwner().AllowChartExplorer)
				{
					this.ShowExplorer("ChartExplorer");
				}
				return state;
			}

			// A single click selects the object as a body hit, with no drag and single-selection
			// mode.
			await TaskTracker.Track(context, this.workbookViewAdapter.SelectObjectAsync(context, drawingObject, args.X, args.Y, ObjectHitKind.Body, ObjectDragMode.None, ObjectSelectMode.Single));
			if (this.AllowsShapeActivation())
			{
				await TaskTracker.Track(context, this.workbookViewAdapter.ActivateObjectAsync(context, drawingObject));
			}

			// Second pass passes this state and true; the state it returns is the final result.
			result = await TaskTracker.Track(context, this.commandHandler.HandleObjectInputAsync(context, drawingObject, args, this, true));
			return result.Item2;
		}

		#endregion

		#region MouseUpAsync (internal)

		internal override async Task<State> MouseUpAsync(InputContext context, ViewInputArgs args)
		{
			State state = await TaskTracker.Track(context, base.MouseUpAsync(context, args));
			DrawingObject drawingObject = this.GetObjectAt(context);
			if (drawingObject != null)
			{
				if (await TaskTracker.Track(context, this.workbookViewAdapter.ActivateObjectAsync(context, drawingObject)))
				{
					// Handled is set only when activation reports true.
					args.Handled = true;
				}
			}
			else
			{
				// drawingObject is always null in this branch, so this is the same null selection
				// DeactivateAsync makes.
				await TaskTracker.Track(context, this.workbookViewAdapter.SelectObjectAsync(context, drawingObject));
			}
			return state;
		}

		#endregion

		#region DeactivateAsync (internal)

		internal override async Task DeactivateAsync(InputContext context, bool keepSelection)
		{
			// Selection is kept only when the caller asks for it.
			if (!keepSelection)
			{
				await TaskTracker.Track(context, this.workbookViewAdapter.SelectObjectAsync(context, (DrawingObject)null));
			}
		}

		#endregion
		#endregion
    }
}
