/*
 * Keeps a scale source and mode and turns integer values into scaled ones, using factors taken
 * from the source's twips at 1440 twips to the inch. Clear drops the source and mode but keeps the
 * last factors.
 */
using System;

namespace SpreadsheetGear.Windows.Controls
{
	#region DisplayScale
	internal partial class DisplayScale
	{
		#region Constructor
		internal DisplayScale(WorkbookWindow window)
		{
			window_ = window;
			mode_ = ScaleMode.None;
		}
		#endregion

		#region Internal Properties
		internal ScaleSource Source
			=> source_;
		internal ScaleMode Mode
			=> mode_;
		#endregion

		#region Internal Methods
		internal void Clear()
		{
			source_ = null;
			mode_ = ScaleMode.None;
		}
		internal void Setup(ScaleSource source, ScaleMode mode)
		{
			this.source_ = source;
			this.mode_ = mode;
			this.horizontalScale_ = source.HorizontalTwips / 1440d;
			this.verticalScale_ = source.VerticalTwips / 1440d;
		}
		/// <summary>
		/// Math.Round rounds midpoints to even by default, e.g. 720 twips gives a factor of 0.5 and
		/// 101 becomes 50.
		/// </summary>
		internal int ScaleHorizontal(int value)
			=> (int)Math.Round(value * horizontalScale_);
		internal int ScaleVertical(int value)
			=> (int)Math.Round(value * verticalScale_);
		#endregion

		#region Private Fields
		private readonly WorkbookWindow window_;
		private ScaleMode mode_;
		private ScaleSource? source_;
		private double horizontalScale_;
		private double verticalScale_;
		#endregion
	}
	#endregion
}
