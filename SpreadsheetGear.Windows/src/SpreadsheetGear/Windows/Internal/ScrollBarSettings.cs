/*
 * Gathers the settings for one vertical and one horizontal scroll bar: visibility, current value,
 * range limits and change amounts. SetHorizontal and SetVertical each update one bar in a single
 * call, and only the vertical side carries a small change and a viewport size. Every property also
 * has its own setter, and values assigned that way are stored without the adjustment that
 * SetVertical applies.
 */
namespace SpreadsheetGear.Windows.Internal;

internal class ScrollBarSettings
{
	private double verticalMaximum;

	private double verticalValue;

	private double verticalLargeChange;

	private double verticalMinimum;

	private double verticalSmallChange;

	private bool verticalVisible;

	private double verticalViewportSize;

	private double horizontalValue;

	private double horizontalMaximum;

	private double horizontalMinimum;

	private double horizontalLargeChange;

	private bool horizontalVisible;

	internal double VerticalMaximum
	{
		get
		{
			return verticalMaximum;
		}
		set
		{
			verticalMaximum = value;
		}
	}

	internal double VerticalValue
	{
		get
		{
			return verticalValue;
		}
		set
		{
			verticalValue = value;
		}
	}

	internal double VerticalLargeChange
	{
		get
		{
			return verticalLargeChange;
		}
		set
		{
			verticalLargeChange = value;
		}
	}

	internal double VerticalMinimum
	{
		get
		{
			return verticalMinimum;
		}
		set
		{
			verticalMinimum = value;
		}
	}

	internal double VerticalSmallChange
	{
		get
		{
			return verticalSmallChange;
		}
		set
		{
			verticalSmallChange = value;
		}
	}

	internal bool VerticalVisible
	{
		get
		{
			return verticalVisible;
		}
		set
		{
			verticalVisible = value;
		}
	}

	internal double VerticalViewportSize
	{
		get
		{
			return verticalViewportSize;
		}
		set
		{
			verticalViewportSize = value;
		}
	}

	internal double HorizontalValue
	{
		get
		{
			return horizontalValue;
		}
		set
		{
			horizontalValue = value;
		}
	}

	internal double HorizontalMaximum
	{
		get
		{
			return horizontalMaximum;
		}
		set
		{
			horizontalMaximum = value;
		}
	}

	internal double HorizontalMinimum
	{
		get
		{
			return horizontalMinimum;
		}
		set
		{
			horizontalMinimum = value;
		}
	}

	internal double HorizontalLargeChange
	{
		get
		{
			return horizontalLargeChange;
		}
		set
		{
			horizontalLargeChange = value;
		}
	}

	internal bool HorizontalVisible
	{
		get
		{
			return horizontalVisible;
		}
		set
		{
			horizontalVisible = value;
		}
	}

	/// <summary>
	/// Stores every argument as given; unlike SetVertical, it does not adjust the maximum.
	/// </summary>
	internal void SetHorizontal(bool visible, double position, double maximum, double minimum, double largeChange)
	{
		HorizontalVisible = visible;
		HorizontalValue = position;
		HorizontalMaximum = maximum;
		HorizontalMinimum = minimum;
		HorizontalLargeChange = largeChange;
	}

	/// <summary>
	/// The stored maximum is shifted down by the large change and then up by one, and the large
	/// change is also kept as the viewport size. For example, maximum 100 with largeChange 20 gives
	/// VerticalMaximum 81 and VerticalViewportSize 20; a largeChange of 0 leaves VerticalMaximum at
	/// 101.
	/// </summary>
	internal void SetVertical(bool visible, double position, double maximum, double minimum, double largeChange, double smallChange)
	{
		double num = largeChange;
		maximum = maximum - num + 1.0;
		VerticalVisible = visible;
		VerticalValue = position;
		VerticalMaximum = maximum;
		VerticalMinimum = minimum;
		VerticalLargeChange = largeChange;
		VerticalSmallChange = smallChange;
		VerticalViewportSize = num;
	}
}
