// Stand-in for the AvalonEdit text-editor library (not served), written from its callers: the editing area is a plain
// WPF control holding its document and selection.
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Editing
{
    public class TextArea : Control
    {
        public TextDocument Document { get; set; }
        public Selection Selection { get; } = new EmptySelection();
        public Brush SelectionBrush { get; set; }
        public Brush SelectionForeground { get; set; }
    }

    public abstract class Selection
    {
        public abstract IEnumerable<SelectionSegment> Segments { get; }
        /// <summary>
        /// Whether the selection may reach past the end of a line.
        /// </summary>
        public bool EnableVirtualSpace { get; set; }
    }

    internal sealed class EmptySelection : Selection
    {
        public override IEnumerable<SelectionSegment> Segments => Array.Empty<SelectionSegment>();
    }

    /// <summary>
    /// A selected range of offsets; a visual column of -1 means the selection ends on text, not in virtual space.
    /// </summary>
    public class SelectionSegment
    {
        public SelectionSegment(int startOffset, int startVisualColumn, int endOffset, int endVisualColumn)
        {
            StartOffset = startOffset;
            StartVisualColumn = startVisualColumn;
            EndOffset = endOffset;
            EndVisualColumn = endVisualColumn;
        }

        public int StartOffset { get; }
        public int EndOffset { get; }
        public int StartVisualColumn { get; }
        public int EndVisualColumn { get; }
    }
}
