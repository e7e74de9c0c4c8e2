/*
 * Pairs a LayoutItem with a double extent; the constructor sets both, and both stay mutable
 * afterwards.
 */
namespace SpreadsheetGear.Windows.Internal;

internal class ItemExtent
{
	private double extent;

	private LayoutItem item;

	internal ItemExtent(LayoutItem item, double extent)
	{
		Item = item;
		Extent = extent;
	}

	internal double Extent
	{
		get
		{
			return extent;
		}
		set
		{
			extent = value;
		}
	}

	internal LayoutItem Item
	{
		get
		{
			return item;
		}
		set
		{
			item = value;
		}
	}
}
