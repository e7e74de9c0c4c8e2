using System.Linq;
using APLEdit = ICSharpCode.AvalonEdit;
namespace AlbeTix.APL64WpfSession {
	/// <summary>
	/// AplDocumentColorizerTransformer will colorize background and stuff.
	/// https://stackoverflow.com/questions/16848579/avalonedit-partially-modify-part-of-a-line
	/// https://www.codeproject.com/Tips/395471/Avalonedit-Syntax-Highlighting-TextTransformers-a
	/// </summary>
	public class AplDocumentColorizerTransformer : ICSharpCode.AvalonEdit.Rendering.DocumentColorizingTransformer {
		//
		ICSharpCode.AvalonEdit.Editing.TextArea _textArea;
		//
		/// <summary>
		/// An empty AplDocumentColorizerTransformer constructor
        /// </summary>
		public AplDocumentColorizerTransformer () {

		}
		/// <summary>
		/// Setup the highlighting. This is only used for searching.
		/// </summary>
		/// <param name="hfcd">Delegate to return forground color in case the line is highlighted (e.g. breakpoint/debug/search results)
		/// </param>
		/// <param name="tefd">Delegate to Toggle error on the lines that have error characters</param>
		/// <param name="ta">the text area view to change</param>
		public AplDocumentColorizerTransformer (HighlightForegroundColorDelegateType hfcd, ToggleErrorFlagDelegateType tefd, ICSharpCode.AvalonEdit.Editing.TextArea ta) {
			if (ta == null) {
				throw new System.ArgumentNullException("textArea");
			}
			HighlightForegroundColorDelegate = hfcd;
			ToggleErrorFlagDelegate = tefd;
			_textArea = ta;
		}
		public HighlightForegroundColorDelegateType HighlightForegroundColorDelegate { get; set; }
		public ToggleErrorFlagDelegateType ToggleErrorFlagDelegate { get; set; }
		public System.Windows.Media.Brush ForegroundBrush { get; set; }
		public System.Windows.Media.Brush BackgroundBrush { get; set; }
		/// <summary>
		/// Called by AvalonEdit to Colorize.
		/// </summary>
		/// <param name="context"> Data that transformers might be interested in. </param>
		protected override void Colorize (ICSharpCode.AvalonEdit.Rendering.ITextRunConstructionContext context) {
			if (context == null) {
				throw new System.ArgumentNullException("context");
			}
			// offset2 is the end of the visual line including its delimiter, so selection segments
			// that end right at a newline still overlap this line.
			int vLineAvalonEditDocumentOffset = context.VisualLine.FirstDocumentLine.Offset;
			int offset2 = context.VisualLine.LastDocumentLine.Offset + context.VisualLine.LastDocumentLine.TotalLength;
			// A visual line with no elements clears the error flag for its first document line
			// before any other colouring is done.
			if (context.VisualLine.Elements.Count == 0) {
				ICSharpCode.AvalonEdit.Document.DocumentLine line = context.VisualLine.FirstDocumentLine;
				if (ToggleErrorFlagDelegate != null) {
					ToggleErrorFlagDelegate(line.LineNumber, false);
				}
			}
			// Selection colours are applied after the base pass, so they override colours set in
			// ColorizeLine.
			base.Colorize(context);
			if (this._textArea != null && this._textArea.Selection.Segments.Count() > 0) {
				foreach (ICSharpCode.AvalonEdit.Editing.SelectionSegment segment in this._textArea.Selection.Segments) {
					int segstart = segment.StartOffset;
					if (segstart < offset2) {
						int segend = segment.EndOffset;
						if (segend > vLineAvalonEditDocumentOffset) {
							int selectionBrushColorizeStart;
							// A segment that starts before this line is coloured from column 0;
							// one that continues past it reaches the end-of-line marker, or the
							// whole width when virtual space is enabled.
							if (segstart < vLineAvalonEditDocumentOffset) {
								selectionBrushColorizeStart = 0;
							} else {
								selectionBrushColorizeStart = context.VisualLine.ValidateVisualColumn(segment.StartOffset, segment.StartVisualColumn, this._textArea.Selection.EnableVirtualSpace);
							}
							int selectionBrushColorizeEnd;
							if (segend > offset2) {
								selectionBrushColorizeEnd = this._textArea.Selection.EnableVirtualSpace ? int.MaxValue : context.VisualLine.VisualLengthWithEndOfLineMarker;
							} else {
								selectionBrushColorizeEnd = context.VisualLine.ValidateVisualColumn(segment.EndOffset, segment.EndVisualColumn, this._textArea.Selection.EnableVirtualSpace);
							}
							ChangeVisualElements(selectionBrushColorizeStart, selectionBrushColorizeEnd, (element) => {
								// select a visual range of text to be the selection, and turn the selection visually into black on white.
								if (_textArea.SelectionBrush != null) {
									element.TextRunProperties.SetBackgroundBrush(_textArea.SelectionBrush);
								}
								if (this._textArea.SelectionForeground != null) {
									element.TextRunProperties.SetForegroundBrush(this._textArea.SelectionForeground);
								}
							});
						}
					}
				}
			}
		}
		/// <summary>
		/// Notification about document line changes in the document being colorized.
		/// If background style based on comment or string it is necessary to recolorize
		/// For simple search, do not expect comments or strings.		
		/// </summary>
		protected override void ColorizeLine (ICSharpCode.AvalonEdit.Document.DocumentLine line) {
			if (!line.IsDeleted) {
				ICSharpCode.AvalonEdit.Rendering.ITextRunConstructionContext context = CurrentContext;
				// Empty lines never reach the delegate; only lines with text are reported, along
				// with their text.
				string s = "";
				if (line.Length > 0) {
					s = context.Document.GetText(line.Offset, line.EndOffset - line.Offset);
					if (HighlightForegroundColorDelegate != null) {
						HighlightForegroundColorDelegate(line.LineNumber, line.Offset, line.EndOffset, s);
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
		public void ChangeLinePart (int offset, int endoffset, System.Windows.Media.Brush foregroundBrush,
		System.Windows.Media.Brush backgroundBrush) {
			this.ForegroundBrush = foregroundBrush;
			this.BackgroundBrush = backgroundBrush;
			ChangeLinePart(offset, endoffset, ApplyChanges);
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
			// Both brushes are set unconditionally, so a null brush given to ChangeLinePart is
			// applied as is.
			element.TextRunProperties.SetForegroundBrush(this.ForegroundBrush);
			element.TextRunProperties.SetBackgroundBrush(this.BackgroundBrush);
		}
		public delegate void HighlightForegroundColorDelegateType (int linenumber, int offset, int endoffset, string text);
		//
		public delegate void ToggleErrorFlagDelegateType (int linenumber, bool error);
	}
}
