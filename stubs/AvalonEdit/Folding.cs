// Stand-in for the AvalonEdit text-editor library (not served), written from its callers: the foldable sections of a
// text area's document, kept from one parse to the next and moved with the text; the stand-in's view hides no lines.
using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit.Folding
{
    public class FoldingManager
    {
        private readonly TextArea textArea;
        private readonly TextDocument document;
        private List<FoldingSection> foldings = new List<FoldingSection>();

        private FoldingManager(TextArea textArea)
        {
            this.textArea = textArea;
            document = textArea.Document;
            document.Changed += OnDocumentChanged;
        }

        /// <summary>
        /// A manager for the foldings of the text area's document.
        /// </summary>
        public static FoldingManager Install(TextArea textArea) => new FoldingManager(textArea);

        /// <summary>
        /// The manager stops following its document.
        /// </summary>
        public static void Uninstall(FoldingManager manager) => manager.document.Changed -= manager.OnDocumentChanged;

        /// <summary>
        /// In order of their starts.
        /// </summary>
        public IEnumerable<FoldingSection> AllFoldings => foldings.AsReadOnly();

        /// <summary>
        /// The new foldings take the place of the old ones; an old folding with the same range stays, folded or not. When
        /// parsing stopped at an error (firstErrorOffset not negative), old foldings starting at or after it stay too.
        /// </summary>
        public void UpdateFoldings(IEnumerable<NewFolding> newFoldings, int firstErrorOffset)
        {
            List<FoldingSection> next = new List<FoldingSection>();
            foreach (NewFolding folding in newFoldings)
                next.Add(foldings.FirstOrDefault(old => old.StartOffset == folding.StartOffset && old.EndOffset == folding.EndOffset && !next.Contains(old))
                    ?? new FoldingSection(this, folding.StartOffset, folding.EndOffset));
            if (firstErrorOffset >= 0)
                next.AddRange(foldings.Where(old => old.StartOffset >= firstErrorOffset && !next.Contains(old)));
            foldings = next.OrderBy(folding => folding.StartOffset).ToList();
            textArea.TextView.Redraw();
        }

        internal void Redraw() => textArea.TextView.Redraw();

        private void OnDocumentChanged(object sender, DocumentChangeEventArgs e)
        {
            foreach (FoldingSection folding in foldings)
            {
                folding.StartOffset = e.GetNewOffset(folding.StartOffset);
                folding.EndOffset = Math.Max(folding.StartOffset, e.GetNewOffset(folding.EndOffset, true));
            }
        }
    }

    /// <summary>
    /// A range of the document that can be folded away; its ends follow the document's changes, text put in at either
    /// end staying outside.
    /// </summary>
    public class FoldingSection
    {
        private readonly FoldingManager manager;
        private bool isFolded;

        internal FoldingSection(FoldingManager manager, int startOffset, int endOffset)
        {
            this.manager = manager;
            StartOffset = startOffset;
            EndOffset = endOffset;
        }

        public int StartOffset { get; internal set; }
        public int EndOffset { get; internal set; }
        public int Length => EndOffset - StartOffset;

        public bool IsFolded
        {
            get => isFolded;
            set
            {
                if (isFolded == value)
                    return;
                isFolded = value;
                manager.Redraw();
            }
        }
    }

    /// <summary>
    /// A folding found by a parse: its range and the text shown in its place when folded.
    /// </summary>
    public class NewFolding
    {
        public string Name { get; set; }
        public int StartOffset { get; set; }
        public int EndOffset { get; set; }
    }
}
