/*
 * Highlights stored regex matches in an AvalonEdit view. For each line the editor renders,
 * ColorizeLine clips every match to that line, and ApplyChanges paints the clipped part with the
 * two brushes. A match that spans lines is coloured piece by piece.
 */
namespace AlbeTix.APL64WpfSession {
	/// <summary>
	/// Colours every find match (document offsets) with the all-matches brushes.
	/// </summary>
	public class AplColorizerTransformerMatchAll : ICSharpCode.AvalonEdit.Rendering.DocumentColorizingTransformer {
		private System.Collections.Generic.List<System.Text.RegularExpressions.Match> matchList;

		public System.Windows.Media.Brush mForeground { get; set; }
		public System.Windows.Media.Brush mBackground { get; set; }

		public AplColorizerTransformerMatchAll (System.Collections.Generic.List<System.Text.RegularExpressions.Match> matchlist,
		ICSharpCode.AvalonEdit.Editing.TextArea ta, System.Windows.Media.Brush matchForeground, System.Windows.Media.Brush matchBackground) {
			if (ta == null) {
				throw new System.ArgumentNullException("textArea");
			}
			// A null list becomes an empty one, so ColorizeLine then colours nothing.
			matchList = matchlist ?? new System.Collections.Generic.List<System.Text.RegularExpressions.Match>();
			mForeground = matchForeground;
			mBackground = matchBackground;
		}

		protected override void ColorizeLine (ICSharpCode.AvalonEdit.Document.DocumentLine line) {
			foreach (System.Text.RegularExpressions.Match m in matchList) {
				// For example, a match at 10 of length 8 on a line covering offsets 15 to 30 gives
				// start 15 and end 18.
				int start = System.Math.Max(m.Index, line.Offset);
				int end = System.Math.Min(m.Index + m.Length, line.EndOffset);
				// Skips empty matches and matches that lie wholly outside this line.
				if (start < end) {
					base.ChangeLinePart(start, end, ApplyChanges);
				}
			}
		}

		private void ApplyChanges (ICSharpCode.AvalonEdit.Rendering.VisualLineElement element) {
			element.TextRunProperties.SetForegroundBrush(this.mForeground);
			element.TextRunProperties.SetBackgroundBrush(this.mBackground);
		}
	}
}
