using System.Collections.Specialized; // NotifyCollectionChangedEventArgs
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Automation.Peers;

namespace SpreadsheetGear.Windows.Controls
{
	public partial class WorkbookView
	{
	}
}
