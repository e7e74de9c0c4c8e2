namespace AlbeTix.APL64WpfSession {
	/// <summary>
	/// For the line where the selection starts, colorize the selected range.
	/// This provides black on yellow for selecting debug rows highlight.
	/// </summary>
	public class AplDebugDocumentColorizerTransfomer : ICSharpCode.AvalonEdit.Rendering.DocumentColorizingTransformer {
		//
		ICSharpCode.AvalonEdit.TextEditor _textEditor;
		//
		public AplDebugDocumentColorizerTransfomer () {
		}
		public AplDebugDocumentColorizerTransfomer (ICSharpCode.AvalonEdit.TextEditor te) {
			// te is dereferenced before the null check, so a null editor throws
			// NullReferenceException rather than ArgumentNullException.
			if (te.TextArea == null) {
				throw new System.ArgumentNullException("textArea");
			}
			this._textEditor = te;
		}
		public System.Windows.Media.Brush ForegroundBrush { get; set; }
		public System.Windows.Media.Brush BackgroundBrush { get; set; }
		//
		protected override void ColorizeLine (ICSharpCode.AvalonEdit.Document.DocumentLine line) {
			// The brushes are reset on every line, so values left by the four-argument
			// ChangeLinePart last only until the next ColorizeLine call.
			ForegroundBrush = System.Windows.Media.Brushes.Black;
			BackgroundBrush = System.Windows.Media.Brushes.Yellow;
			_ = CurrentContext;
			// Only the line holding the selection start is coloured. The end offset can lie past
			// this line, so it is clipped to the end of the current line.
			if (this._textEditor.SelectionLength > 0 && line == _textEditor.Document.GetLineByOffset(_textEditor.SelectionStart)) {
				ChangeLinePart(_textEditor.SelectionStart, System.Math.Min(_textEditor.SelectionStart + _textEditor.SelectionLength, line.EndOffset), ApplyChanges);
			}
		}
		/// <summary>
		/// The brushes stay set after this call, so later ApplyChanges calls use them until
		/// ColorizeLine resets them.
		/// </summary>
		public void ChangeLinePart (int offset, int endoffset, System.Windows.Media.Brush foregroundBrush,
		System.Windows.Media.Brush backgroundBrush) {
			this.ForegroundBrush = foregroundBrush;
			this.BackgroundBrush = backgroundBrush;
			ChangeLinePart(offset, endoffset, ApplyChanges);
		}
		//
		private void ApplyChanges (ICSharpCode.AvalonEdit.Rendering.VisualLineElement element) {
			element.TextRunProperties.SetForegroundBrush(this.ForegroundBrush);
			element.TextRunProperties.SetBackgroundBrush(this.BackgroundBrush);
		}
	}
}
