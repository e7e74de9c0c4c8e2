using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using SpreadsheetGear.Windows;
using IOPath = System.IO.Path;

namespace SpreadsheetGear.Windows.Controls
{
	public partial class WorkbookView : System.Windows.Controls.Control
	{
	}
}
