// Stand-in for the spreadsheet library (not served), written by hand from the fragments' calls: the few stand-in
// members whose type the callers' compiler must know (a dynamic one cannot pass a constructor initializer); the rest of
// these types stand in Generated.cs.
namespace SpreadsheetGear
{
	public partial interface ISheet
	{
		IWorkbook Workbook => default;
	}

	public partial interface IChartSheet : ISheet
	{
	}

	public partial interface IWorksheet : ISheet
	{
	}

	public partial interface IWorkbooks
	{
		bool Contains(IWorkbook workbook) => default;
	}

	public enum ExSt { AutoFont, Font, Interior, NoInterior }
}

namespace SpreadsheetGear.Shapes
{
	public partial interface IShape
	{
		ISheet Sheet => default;
	}

	public partial interface IShapes
	{
		ISheet Sheet => default;
	}

	public partial interface IShapeRange
	{
		ISheet Sheet => default;
	}
}

namespace SpreadsheetGear.Charts
{
	public partial interface IChart
	{
		ISheet Sheet => default;
	}
}
