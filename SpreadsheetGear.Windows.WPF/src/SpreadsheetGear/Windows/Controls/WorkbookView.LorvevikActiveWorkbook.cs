using Microsoft.Win32;

namespace SpreadsheetGear.Windows.Controls
{
	public partial class WorkbookView : Loki.Core
	{
	}
}
