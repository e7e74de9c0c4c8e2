using BrideTo.Core;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Folding;
using System.Collections.Generic;
using System.Linq;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// Converts parsed syntax regions into AvalonEdit foldings.
    /// </summary>
    public class AplFoldingStrategy
    {
        public bool ShowAttributesWhenFolded { get; set; }

        /// <summary>
        /// When synRegions is null, CreateNewFoldings returns null and the manager is left
        /// unchanged.
        /// </summary>
        public void UpdateFoldings(FoldingManager manager, SynRegion[] synRegions, TextDocument document, bool isFunc=true)
        {
            int firstErrorOffset;
            IEnumerable<NewFolding> newFoldings = CreateNewFoldings(document, synRegions, out firstErrorOffset, isFunc);
            if(newFoldings != null)
                manager.UpdateFoldings(newFoldings, firstErrorOffset);
        }

        /// <summary>
        /// This overload allows folding to occur within functions 
        /// (Not all fn foldings can be detected via parser – for example, folded fn headers are detected via use of a state machine)
        /// </summary>
        public void UpdateFoldings(FoldingManager manager, ISynContext synContext, TextDocument document, bool isFunc = true)
        {
            IEnumerable<NewFolding> newFoldings;
            int firstErrorOffset;
            newFoldings = CreateNewFoldings(document, synContext, out firstErrorOffset, isFunc);
            if(newFoldings != null)
                manager.UpdateFoldings(newFoldings, firstErrorOffset);
        }

        /// <summary>
        /// The Select is deferred, so errors in the regions show up when the manager enumerates the
        /// result, not inside this try.
        /// </summary>
        public IEnumerable<NewFolding> CreateNewFoldings(TextDocument document, SynRegion[] synRegions, out int firstErrorOffset, bool isFunc)
        {
            firstErrorOffset = 0;
            try
            {
                return synRegions?.Select(c => new NewFolding { Name = c.Name, StartOffset = c.StartOffset, EndOffset = c.EndOffset });
            }
            catch
            {
                return Enumerable.Empty<NewFolding>();
            }
        }

        public IEnumerable<NewFolding> CreateNewFoldings(TextDocument document, ISynContext synContext, out int firstErrorOffset, bool isFunc)
        {
            try
            {
                // Next deals specifically with allowing folding within function definitions:
                var synRegions = synContext.ParseRegions(document.Text, out firstErrorOffset, isFunc);
                // The fold begins after the region's name, so the name stays visible and the fold
                // shows "...".
                return synRegions?.Select(c => new NewFolding { Name = "...", StartOffset = c.StartOffset + c.Name.Length, EndOffset = c.EndOffset });
            }
            catch
            {
                firstErrorOffset = 0; //avoid any possibility of negative firstErrorOffset which can crash DocumentCollection.SetNextMarker
                return Enumerable.Empty<NewFolding>(); //fallback case
            }
        }

        /// <summary>
        /// Folds every folding that starts on the given 0-based line.
        /// </summary>
        public void FoldClosedRegion(int aplLineNumber, TextDocument document, FoldingManager foldingmanager)
        {
            int avEditLineNumber = aplLineNumber + avalonEditLinenumberBias;

            foreach (var fs in foldingmanager.AllFoldings)
            {
                var startlinenumber = document.GetLineByOffset(fs.StartOffset).LineNumber;
                if (startlinenumber == avEditLineNumber)
                    fs.IsFolded = true; 
            }
        }
        int avalonEditLinenumberBias = 1; // because avalon editor line numbering is 1 based
    }
}
