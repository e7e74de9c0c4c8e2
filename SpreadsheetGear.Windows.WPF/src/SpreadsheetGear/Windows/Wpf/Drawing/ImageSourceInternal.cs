/*
 * Declares a class that has no members, so it holds no state and has no behavior.
 */
using System.Windows;
using System.Windows.Media;

namespace SpreadsheetGear.Windows.Wpf.Drawing
{
	class ImageSourceInternal
	{
	}
}
