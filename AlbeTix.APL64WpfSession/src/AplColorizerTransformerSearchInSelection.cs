namespace AlbeTix.APL64WpfSession {
	/// <summary>
	/// For finding occurrences of the same thing in what is presumed to be a line segment.
	/// </summary>
	public class AplColorizerTransformerSearchInSelection : ICSharpCode.AvalonEdit.Rendering.DocumentColorizingTransformer {
		private System.Collections.Generic.List<(int, int)> segList;
		private ICSharpCode.AvalonEdit.Editing.TextArea textArea;
		//
		//
		private System.Text.RegularExpressions.Regex regEx { get; set; }
		public System.Windows.Media.Brush mForeground { get; set; }
		public System.Windows.Media.Brush mBackground { get; set; }
		//
		//
		public AplColorizerTransformerSearchInSelection (System.Collections.Generic.List<(int, int)> _segList,
		ICSharpCode.AvalonEdit.Editing.TextArea ta, System.Windows.Media.Brush backgroundBrush,
		System.Windows.Media.Brush foregroundBrush) {
			if (ta == null) {
				throw new System.ArgumentNullException("textArea");
			}
			this.textArea = ta;

			segList = _segList;

			mBackground = backgroundBrush;
			mForeground = foregroundBrush;
		}
		protected override void ColorizeLine (ICSharpCode.AvalonEdit.Document.DocumentLine line) {
			// Each tuple is (start offset, length). A null list throws here, so callers pass an
			// empty list when there is nothing to show.
			if (!line.IsDeleted && segList.Count > 0) {
				foreach ((int, int) tentry in segList) {
					// Only segments lying wholly inside this line are coloured; a segment that
					// crosses a line boundary is skipped on every line. For example, with the line
					// at 100..120, the segment (115, 10) ends at 125 and is not drawn.
					if (tentry.Item1 >= line.Offset && (tentry.Item1 + tentry.Item2) <= line.EndOffset) {
						base.ChangeLinePart(tentry.Item1, (tentry.Item1 + tentry.Item2), ApplyChanges);
					}
				}
			}
		}
		/// <summary>
		/// ChangeLinePart: Modifies the properties of the VisualLineElements between the specified 
		///	offsets.Use this to look up your VisualLineElements and change the values 
		///	of their TextRunProperties.
		/// <arg name="soffset"> The start offset of the changed portion. </arg>
		/// <arg name="endoffset> The end offset of the changed portion." /> </arg>
		/// </summary>
		public void ChangeLinePart (int offset, int endoffset) {
			base.ChangeLinePart(offset, endoffset, ApplyChanges);
		}
		/// <summary>
		/// Sets the Foreground and Background in the VisualLineElement
		/// <arg name="element"> The element where the changes should be applied </arg>
		/// </summary>
		private void ApplyChanges (ICSharpCode.AvalonEdit.Rendering.VisualLineElement element) {
			// With a null background nothing is changed, not even the foreground, so that text
			// keeps its normal colours.
			if (mBackground != null) {  // Mimics actions done by TextArea
				element.TextRunProperties.SetBackgroundBrush(mBackground);
				element.TextRunProperties.SetForegroundBrush(mForeground);
			}
		}
	}
}
