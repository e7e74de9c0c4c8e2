/*
 * Holds a set of delimiter choices: four boolean flags for tab, semicolon, comma and space, plus a
 * free-form Other string, all stored as plain mutable fields that the constructor fills.
 */
namespace SpreadsheetGear.Windows.Internal;

internal class DelimiterOptions
{
	private bool tab;

	private bool semicolon;

	private bool comma;

	private bool space;

	private string other;

	internal DelimiterOptions(string other, bool tab, bool semicolon, bool comma, bool space)
	{
		Other = other;
		Tab = tab;
		Semicolon = semicolon;
		Comma = comma;
		Space = space;
	}

	internal bool Tab
	{
		get
		{
			return tab;
		}
		set
		{
			tab = value;
		}
	}

	internal bool Semicolon
	{
		get
		{
			return semicolon;
		}
		set
		{
			semicolon = value;
		}
	}

	internal bool Comma
	{
		get
		{
			return comma;
		}
		set
		{
			comma = value;
		}
	}

	internal bool Space
	{
		get
		{
			return space;
		}
		set
		{
			space = value;
		}
	}

	/// <summary>
	/// Returns the Other string's single character only when it is exactly one character long; for
	/// null, empty or longer strings it falls back to a space.
	/// </summary>
	internal char OtherChar
	{
		get
		{
			if (OtherLength == 1)
			{
				return Other[0];
			}
			return ' ';
		}
	}

	internal string Other
	{
		get
		{
			return other;
		}
		set
		{
			other = value;
		}
	}

	/// <summary>
	/// Treats a null Other as length 0, so OtherChar can test the length without a null check of
	/// its own.
	/// </summary>
	internal int OtherLength
	{
		get
		{
			if (Other == null)
			{
				return 0;
			}
			return Other.Length;
		}
	}
}
