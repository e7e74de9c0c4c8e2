/*
 * Gathers the distinct conditional-format icons shown by a set of cells. Collection.Add evaluates
 * a cell, wraps its icon in an entry, and keeps it only if no entry with the same kind and icon is
 * held yet. Each kept entry gets its first-seen position as Index. Sort orders entries by kind,
 * then by that position.
 */
using System;
using System.Collections.Generic;
using SpreadsheetGear;

internal class CellIconEntry : IComparable, IEquatable<CellIconEntry>
{
	internal class Collection
	{
		private readonly List<CellIconEntry> entries;

		/// <summary>
		/// Keyed by the entry itself, so cells with the same kind and icon collapse to one entry
		/// through Matches and GetHashCode.
		/// </summary>
		private readonly Dictionary<CellIconEntry, CellIconEntry> lookup;

		private int iconCount;

		private bool hasNoIcon;

		internal CellIconEntry this[int index]
		{
			get
			{
				return entries[index];
			}
		}

		internal int IconCount
		{
			get
			{
				return iconCount;
			}
		}

		internal int Count
		{
			get
			{
				return entries.Count;
			}
		}

		internal bool HasNoIcon
		{
			get
			{
				return hasNoIcon;
			}
		}

		internal bool HasAny
		{
			get
			{
				return Count > 0;
			}
		}

		internal bool HasMultiple
		{
			get
			{
				return Count > 1;
			}
		}

		internal Collection()
		{
			entries = new List<CellIconEntry>();
			lookup = new Dictionary<CellIconEntry, CellIconEntry>();
		}

		internal void Clear()
		{
			entries.Clear();
			lookup.Clear();
			iconCount = 0;
			hasNoIcon = false;
		}

		internal void Add(ConditionalFormatEvaluator evaluator, IRange cell)
		{
			CellIconEntry entry = new CellIconEntry(this);
			entry.LoadFromCell(evaluator, cell);
			Add(entry);
		}

		internal void Sort()
		{
			entries.Sort();
		}

		private void Add(CellIconEntry entry)
		{
			if (lookup.ContainsKey(entry))
			{
				return;
			}
			// Entries are numbered 0, 1, 2… in first-seen order, and CompareTo uses this number as
			// its tie-breaker.
			entry.Index = Count;
			entries.Add(entry);
			lookup.Add(entry, entry);
			// Duplicates return early above, so IconCount counts distinct icons, not cells.
			switch (entry.Kind)
			{
			case CellIconKind.Icon:
				iconCount++;
				break;
			case CellIconKind.NoIcon:
				hasNoIcon = true;
				break;
			}
		}
	}

	private readonly Collection owner;

	private CellIconKind kind;

	private Icon icon;

	private int index;

	internal CellIconKind Kind
	{
		get
		{
			return kind;
		}
	}

	internal Icon Icon
	{
		get
		{
			return icon;
		}
	}

	internal int Index
	{
		get
		{
			return index;
		}
		set
		{
			index = value;
		}
	}

	internal CellIconEntry(Collection owner)
	{
		this.owner = owner;
	}

	bool IEquatable<CellIconEntry>.Equals(CellIconEntry other)
	{
		return Matches(other);
	}

	internal bool Matches(CellIconEntry other)
	{
		if (kind == other.kind)
		{
			return icon == other.icon;
		}
		return false;
	}

	public override int GetHashCode()
	{
		// Hashes the same two fields that Matches compares, so equal entries get equal hashes.
		return HashHelper.Combine((int)kind, (int)icon);
	}

	internal void LoadFromCell(ConditionalFormatEvaluator evaluator, IRange cell)
	{
		int row = cell.Row;
		int column = cell.Column;
		CellFormatResult format = CellFormatResult.Empty;
		CellIconResult iconResult = CellIconResult.Empty;
		bool firstFlag = false;
		bool secondFlag = false;
		// Only the icon result is used; the format and the two flags are filled in but ignored.
		evaluator.Evaluate(row, column, ref format, ref iconResult, ref firstFlag, ref secondFlag);
		SetIcon(iconResult.Icon);
	}

	internal void LoadFrom(CellIconSource source)
	{
		SetIcon(source.GetIcon());
	}

	private void SetIcon(Icon value)
	{
		icon = value;
		if (value == Icon.NoCellIcon)
		{
			kind = CellIconKind.NoIcon;
		}
		else
		{
			kind = CellIconKind.Icon;
		}
	}

	int IComparable.CompareTo(object obj)
	{
		CellIconEntry other = (CellIconEntry)obj;
		CellIconKind otherKind = other.Kind;
		// Kind is compared by its enum number first. Within one kind, earlier-added entries sort
		// first.
		if (kind < otherKind)
		{
			return -1;
		}
		if (kind > otherKind)
		{
			return 1;
		}
		int otherIndex = other.Index;
		if (index < otherIndex)
		{
			return -1;
		}
		if (index > otherIndex)
		{
			return 1;
		}
		return 0;
	}
}
