namespace AlbeTix.APL64WpfSession {
	/// <summary>
	/// AplColorizerTransformer will colorize background and stuff.
	/// </summary>
	public class AplColorizerTransformerMatchOne : ICSharpCode.AvalonEdit.Rendering.DocumentColorizingTransformer {
		//
		//
		private ICSharpCode.AvalonEdit.Editing.TextArea _textArea;


		/// <summary>
		/// Set up the highlighting
		/// </summary>
		/// <param name="lineNumber">The existing logical line number.</param>
		/// <param name="soffset">start offset for  change</param>
		/// <param name="eoffset">end offset for  change</param>
		/// <param name="ta">The TextArea</param>
		/// <param name="matchForeground">Brush to use for foreground.</param>
		/// <param name="matchBackground">Brush to use for background.</param>
		public AplColorizerTransformerMatchOne (int lineNumber, int soffset, int eoffset, ICSharpCode.AvalonEdit.Editing.TextArea ta,
		System.Windows.Media.Brush matchForeground, System.Windows.Media.Brush matchBackground) {
			if (ta == null) {
				throw new System.ArgumentNullException("textArea");
			}
			// The line number and the two offsets are stored but never read in this class; the
			// range that gets coloured comes from the arguments to ChangeLinePart.
			this.lineNumber = lineNumber;
			this.startOffset = soffset;
			this.endOffset = eoffset;

			this._textArea = ta;
			this.mForeground = matchForeground;
			this.mBackground = matchBackground;
		}
		//
		//
		//
		private int lineNumber { get; set; }
		private int startOffset { get; set; }
		private int endOffset { get; set; }

		public System.Windows.Media.Brush mForeground { get; set; }
		public System.Windows.Media.Brush mBackground { get; set; }
		//
		//
		/// <summary>
		/// Do nothing. Need because it is expected.
		/// </summary>
		/// <param name="line"></param>
		protected override void ColorizeLine (ICSharpCode.AvalonEdit.Document.DocumentLine line) {
			return;
		}
		/// <summary>
		/// ChangeLinePart: Modifies the properties of the VisualLineElements between the specified 
		///	offsets.Use this to look up your VisualLineElements and change the values 
		///	of their TextRunProperties.
		/// <arg name="soffset"> The start offset of the changed portion. </arg>
		/// <arg name="endoffset> The end offset of the changed portion." /> </arg>
		/// </summary>
		public void ChangeLinePart (int offset, int endoffset) {
			// ColorizeLine never applies these offsets itself, so the match is coloured only while
			// a caller invokes this method during a colorizing pass, when the base class has a
			// current line to work on.
			base.ChangeLinePart(offset, endoffset, ApplyChanges);
		}
		//
		//
		//
		/// <summary>
		/// Sets the Foreground and Background in the VisualLineElement
		/// <arg name="element"> The element where the changes should be applied </arg>
		/// </summary>
		/// 
		private void ApplyChanges (ICSharpCode.AvalonEdit.Rendering.VisualLineElement element) {
			// Both brushes are applied unconditionally, so a null brush passed to the constructor
			// is set as is on every element in the range.
			element.TextRunProperties.SetForegroundBrush(this.mForeground);
			element.TextRunProperties.SetBackgroundBrush(this.mBackground);
		}
	}
}
