// Stand-in, written by hand: members that these classes name bare and that the library's absent engine holds; they
// store what is set.
namespace SpreadsheetGear.Windows.RowColumn
{
	partial class Track
	{
		internal dynamic ActiveWorksheet { get; set; }
		internal dynamic Worksheet { get; set; }
		internal dynamic Input { get; set; }
	}
}

namespace SpreadsheetGear.Themes.Generic
{
	partial class EditModeCell
	{
		internal dynamic Culture { get; set; }

		partial class EditRectangle
		{
			internal dynamic Grid { get; set; }
		}
	}
}

namespace SpreadsheetGear.Windows.UI.Commands
{
	partial class ShapeCommand
	{
		// the shape commands ask with the shape layer's own button ids
		internal Task<TButton> ShowConfirmationWithEventAsync<TButton>(object uiJob, string message, TButton button) => Task.FromResult(default(TButton));
	}
}

partial class WorkbookSetUI
{
	internal SpreadsheetGear.WorkbookSetImpl WorkbookSet { get; set; }

	internal List<SpreadsheetGear.SheetView> GetViews() => new();
}

namespace SpreadsheetGear.Shapes
{
	partial class ShapeCommands
	{
		// the command that deletes the selected shapes: the engine that would do it is absent
		public class DeleteShapes : SpreadsheetGear.Commands.Command
		{
			public DeleteShapes(object shapes) { }

			public override string DisplayText => default;

			public override SpreadsheetGear.Commands.CommandUndoSupport UndoSupport => default;
		}
	}
}
