using SpreadsheetGear.Advanced;
using System.Windows;
using System.Windows.Controls;
using SpreadsheetGear.Commands;
using SpreadsheetGear.Shapes;
using Lorvevik = SpreadsheetGear;

namespace SpreadsheetGear.Windows.Controls
{
	public partial class WorkbookView : IWorkbookView, Loki.Core
	{
	}
}
