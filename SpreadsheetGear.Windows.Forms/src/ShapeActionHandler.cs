/*
 * Handles a shape mouse action by firing the workbook view's shape action event, using type 1 when
 * the flag is true and type 2 otherwise. It returns an already completed task.
 */
using WorkbookView = SpreadsheetGear.WorkbookView;
using SpreadsheetGear.Windows.Shapes;
using System.Threading.Tasks;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Windows.Forms;

internal class ShapeActionHandler : ShapeMouseHandler
{
	internal ShapeActionHandler(MouseTracker P_0, SelectionController P_1)
		: base(P_0, P_1)
	{
	}

	internal override Task 舀(ᡐ P_0, IShape P_1, bool P_2)
	{
		GetWorkbookView().FireShapeAction(P_1, (ShapeActionType)(P_2 ? 1 : 2), null);
		return CompletedTask.__nd3d5aef8d9089b9a45e08a37;
	}

	[System.Runtime.CompilerServices.SpecialName]
	private WorkbookView GetWorkbookView()
	{
		return (WorkbookView)(object)base.__nd3d5aef8d9089b9a45e08a37();
	}
}
