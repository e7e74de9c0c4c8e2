/*
 * Feeds imaginary-line counts to an AvalonEdit text view as each visual line is built. Transform
 * leaves the elements unchanged. It asks CodeCompare.GetNumImaginaryLines for the counts around
 * the visual line's first document line and copies them onto the view.
 */
using System.Collections.Generic;
using System.Runtime;

namespace AlbeTix.CodeCompareUtils.Controls.ImaginaryLine
{
    /// <summary>
    /// Class to allocate the number of imaginary lines after and prior to each doc line
    /// </summary>
    public class ImaginaryLineTransformer : ICSharpCode.AvalonEdit.Rendering.IVisualLineTransformer
    {

        public List<ICSharpCode.AvalonEdit.AplCodeCompare> aplCodeCompares { get; set; }
        public bool isOriginal { get; set; }

        public ImaginaryLineTransformer(List<ICSharpCode.AvalonEdit.AplCodeCompare> aplCodeCompares, bool isOriginal)
        {
            this.aplCodeCompares = aplCodeCompares;
            this.isOriginal = isOriginal;
        }

        public void Transform(ICSharpCode.AvalonEdit.Rendering.ITextRunConstructionContext context, IList<ICSharpCode.AvalonEdit.Rendering.VisualLineElement> elements)
        {
            NumberImaginaryLines nim = CodeCompare.GetNumImaginaryLines(aplCodeCompares, isOriginal, context.VisualLine.FirstDocumentLine.LineNumber);
            // These view properties are overwritten for every visual line, so they reflect the
            // line transformed most recently.
            context.TextView.NumImaginaryLinesPriorToFirstLine = nim.Prior;
            context.TextView.NumImaginaryLines = nim.After;
            context.TextView.MaxTextLines = nim.AfterMaxTextLine;
        }
    }

    public class NumberImaginaryLines
    {
        /// <summary>
        /// Starts at 1, matching AvalonEdit's 1-based line numbers.
        /// </summary>
        public int DocLineNumber { get; set; } = 1;
        public int Prior { get; set; }
        public int PriorMaxTextLine { get; set; }
        public int After { get; set; }
        public int AfterMaxTextLine { get; set; }
    }

}
