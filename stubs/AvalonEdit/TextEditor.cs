// Stand-in for the AvalonEdit text-editor library (not served), written from its callers: the editor control is a plain
// WPF shell around its text area; the comparison row and the editor's comparison members are the fork's additions.
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using AlbeTix.DiffMatchPatchText;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit
{
    public class TextEditor : Control
    {
        public TextEditor()
        {
            TextArea = new TextArea { Document = new TextDocument() };
        }

        public TextArea TextArea { get; }
        public int LineCount => TextArea.Document.LineCount;
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// The rows comparing the original text with the edited one, shared by the two editors of a comparison.
        /// </summary>
        public List<AplCodeCompare> CodeComparisons { get; set; }
        public bool IsCodeCompare { get; set; }
        public SolidColorBrush ColorBackgroundModified { get; set; }
        public SolidColorBrush ColorBackgroundDeletedOriginal { get; set; }
        public SolidColorBrush ColorBackgroundInsertedCurrent { get; set; }
    }

    /// <summary>
    /// One row of a side-by-side comparison of an original and an edited text: the zero-based line on each side (-1
    /// where that side has none), how the line changed, its character diffs, and the text lengths that size the row.
    /// </summary>
    public class AplCodeCompare
    {
        /// <summary>
        /// Modified is the renderer's name for Changed.
        /// </summary>
        public enum AplAEDocLineChangeType { None, Changed, Inserted, Deleted, Modified = Changed }

        public int OriginalLineNumber { get; set; }
        public int ModifiedLineNumber { get; set; }
        public AplAEDocLineChangeType AplAEDocLineChange { get; set; }
        public List<TxtDiff> TxtDiffs { get; set; }
        public int OriginalLineTextLength { get; set; }
        public int EditedLineTextLength { get; set; }
        /// <summary>
        /// Rows the taller side of the row takes, as of the last UpdateMaxTextLines.
        /// </summary>
        public int MaxTextLines { get; private set; }

        /// <summary>
        /// The stand-in editor does not wrap lines, so a side with text takes one row and an empty side none.
        /// </summary>
        public void UpdateMaxTextLines() => MaxTextLines = OriginalLineTextLength > 0 || EditedLineTextLength > 0 ? 1 : 0;
    }
}
