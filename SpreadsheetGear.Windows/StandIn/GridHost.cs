// Stand-in, written by hand: the grid host's activation, which the absent engine holds; there is no grid to activate.
using System.Threading.Tasks;

internal static class StandInGridHost_009
{
	internal static Task ActivateAsync(this SpreadsheetGear.Advanced.Cells.IGridHost host, SpreadsheetGear.UIContext context) => Task.CompletedTask;
}
