/*
 * Represents one distinct font color or interior fill found in a selection, identified by a state
 * kind (ExSt) and a RangeProps value. The nested Array_2D_Lvl2 creates entries from ranges through
 * InitFont or InitInterior. It keeps only the first entry for each equal kind and properties pair,
 * numbering kept entries by insertion order. It counts explicit fonts and fills separately from
 * automatic-font and no-fill entries. Sort orders entries by ExSt and then by that insertion
 * number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpreadsheetGear;
using SpreadsheetGear.Drawing;
using SpreadsheetGear.Windows;

namespace SpreadsheetGear
{
	internal partial class EditSelection_Range : IComparable, IEquatable<SpreadsheetGear.EditSelection_Range>
	{
		#region Private data members

		private readonly Array_2D_Lvl2 _array;

		private ExSt _exSt;
		/// <summary>
		/// Insertion index assigned by Array_2D_Lvl2.Add; used only to break ties in CompareTo.
		/// </summary>
		private int _rangeClusterType;
		#endregion

		#region Constructor

		internal EditSelection_Range(Array_2D_Lvl2 array)
		{
			_array = array;
		}

		#endregion

		#region Private methods

		bool IEquatable<EditSelection_Range>.Equals(SpreadsheetGear.EditSelection_Range other)
		{
			return this.Equals(other);
		}

		/// <summary>
		/// Equality ignores the insertion index, so entries that differ only in when they were
		/// added count as duplicates. other must be non-null.
		/// </summary>
		internal bool Equals(SpreadsheetGear.EditSelection_Range other)
		{
			return _exSt == other._exSt && RangeProps.Equals(_props, other._props);
		}

		/// <summary>
		/// The hash uses the same two fields as Equals, which the duplicate-detection dictionary in
		/// Array_2D_Lvl2 relies on.
		/// </summary>
		public override int GetHashCode()
		{
			return _exSt.GetHashCode() ^ ((object)_props).GetHashCode();
		}

		#endregion

		#region Internal properties

		internal ExSt ExSt { get { return _exSt; } }
		internal RangeProps Props { get { return _props; } }

		#endregion

		#region Internal methods

		internal int GetRangeClusterType() { return _rangeClusterType; }
		internal void SetRangeClusterType(int t) { _rangeClusterType = t; }

		internal void InitFont(ICellPosition cellPosition, IRange range)
		{
			IFont font = range.Font;
			// A ColorIndex of -1 is treated as an automatic font color.
			InitFont(cellPosition, font.Color, font.ColorIndex == -1, range.Row, range.Column, true);
		}

		internal void InitFont(ICellPosition cellPosition, Color fcol, bool isAuto, int row, int col, bool insertTransIcon)
		{
			// InitCellStyle may replace fcol; if it sets its flag, isAuto is cleared so the
			// replaced color is kept as an explicit font.
			if (insertTransIcon)
			{
				AxAlign xAlign = AxAlign.General;
				UnderlineStyle uStyle = default(UnderlineStyle);
				bool isAuto_notused = false, hasUndo_notused = false;

				cellPosition.InitCellStyle(row, col, ref xAlign, ref uStyle, ref fcol, ref isAuto_notused, ref hasUndo_notused);

				if (isAuto_notused)
					isAuto = false;
			}
			// Automatic fonts store Colors.Empty, so every automatic font compares equal whatever
			// color was reported.
			if (isAuto)
			{
				_exSt = ExSt.AutoFont;
				fcol = Colors.Empty;
			}
			else
				_exSt = ExSt.Font;
			_props = new RangeProps(fcol);
		}

		internal void InitInterior(ICellPosition cellPosition, IRange range)
		{
			InitInterior(cellPosition, range.Interior as Interior, range.Row, range.Column, true);
		}

		internal void InitInterior(ICellPosition cellPosition, Interior xInterior, int row, int col, bool isInterior_insertTransIcon)
		{
			Pattern pattern = ((IInterior)xInterior).Pattern;

			UColors xUColors = xInterior.GetUColors();
			Color colorIdx = InteriorHelper.GetColor(xInterior);
			Color colorIdxPattern = InteriorHelper.GetPatternColor(xInterior);

			if (isInterior_insertTransIcon)
			{
				bool hasUndo_notused = false;
				cellPosition.InitCellStyle(row, col, ref pattern, ref colorIdx, ref colorIdxPattern, ref xUColors, ref hasUndo_notused);
			}

			// Normalizes the fill: None clears both colors. Automatic becomes Solid with no
			// pattern color, so Automatic and Solid fills of one color merge. Gradients clear both
			// colors but keep xUColors. Other patterns keep both colors.
			switch (pattern)
			{
				case Pattern.None:
					_exSt = ExSt.NoInterior;
					colorIdx = colorIdxPattern = Colors.Empty;
					break;
				case Pattern.Automatic:
				case Pattern.Solid:
					_exSt = ExSt.Interior;
					pattern = Pattern.Solid;
					colorIdxPattern = Colors.Empty;
					break;
				case Pattern.LinearGradient:
				case Pattern.RectangularGradient:
					_exSt = ExSt.Interior;
					colorIdx = colorIdxPattern = Colors.Empty;
					break;
				default:
					_exSt = ExSt.Interior;
					break;
			}

			_props = new RangeProps(pattern, colorIdx, colorIdxPattern, xUColors);
		}
		#endregion

		#region IComparable implementation

		/// <summary>
		/// Sorts first by ExSt order and then by insertion index. Add gives each kept entry a
		/// distinct index, so two entries from one list never compare as 0. obj must be an
		/// EditSelection_Range, or the cast throws.
		/// </summary>
		int IComparable.CompareTo(object obj)
		{
			SpreadsheetGear.EditSelection_Range other = (SpreadsheetGear.EditSelection_Range)obj;
			ExSt otherS = other.ExSt;

			if (_exSt < otherS)
				return -1;
			else if (_exSt > otherS)
				return 1;
			else
			{
				int otherDrawingPriority = other.GetRangeClusterType();
				if (_rangeClusterType < otherDrawingPriority)
					return -1;
				else if (_rangeClusterType > otherDrawingPriority)
					return 1;
				else
					return 0;
			}
		}

		#endregion

		internal class Array_2D_Lvl2
		{
			/// <summary>
			/// The list keeps insertion order for indexing and sorting; the dictionary finds
			/// duplicates by value.
			/// </summary>
			private readonly List<EditSelection_Range> _list;
			private readonly Dictionary<EditSelection_Range, EditSelection_Range> _dictionary;
			private int _total;
			private bool _hasAutomatic;

			internal Array_2D_Lvl2()
			{
				_list = new List<EditSelection_Range>();
				_dictionary = new Dictionary<EditSelection_Range, EditSelection_Range>();
			}

			internal EditSelection_Range this[int index] { get { return _list[index]; } }

			/// <summary>
			/// SpecifiedCount counts only explicit Font and Interior entries. For example, adding
			/// red, automatic and red fonts gives Count 2, SpecifiedCount 1 and HasAutomatic true.
			/// </summary>
			internal int SpecifiedCount { get { return _total; } }
			internal int Count { get { return _list.Count; } }

			internal bool HasAutomatic { get { return _hasAutomatic; } }

			internal bool HasRange { get { return this.Count > 0; } }
			internal bool HasMultipleRanges { get { return this.Count > 1; } }

			internal void Clear()
			{
				_list.Clear();
				_dictionary.Clear();
				_total = 0;
				_hasAutomatic = false;
			}

			internal void AddFont(ICellPosition cellPosition, IRange xRange)
			{
				EditSelection_Range tmp = new EditSelection_Range(this);
				tmp.InitFont(cellPosition, xRange);
				Add(tmp);
			}

			internal void AddInterior(ICellPosition cellPosition, IRange xRange)
			{
				EditSelection_Range tmp = new EditSelection_Range(this);
				tmp.InitInterior(cellPosition, xRange);
				Add(tmp);
			}

			/// <summary>
			/// Sorting reorders the list, so the indexer returns entries in sorted order; each
			/// entry keeps the insertion index it was given.
			/// </summary>
			internal void Sort() { _list.Sort(); }

			private void Add(SpreadsheetGear.EditSelection_Range newItem)
			{
				if (!_dictionary.ContainsKey(newItem))
				{
					// The index is taken before the entry is appended, so the first kept entry
					// gets 0, the next 1, and so on.
					newItem.SetRangeClusterType(this.Count);
					_list.Add(newItem);
					_dictionary.Add(newItem, newItem);

					switch (newItem.ExSt)
					{
						case ExSt.Interior:
						case ExSt.Font:
							_total++;
							break;
						case ExSt.NoInterior:
						case ExSt.AutoFont:
							_hasAutomatic = true;
							break;
					}
				}
			}
		}
	}
}
