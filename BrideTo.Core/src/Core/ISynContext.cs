/*
 * Only declarations: colouring starts with BeginColoring, which returns nothing, and the SynNodes,
 * SynLines and SynRegion results come from the other members.
 */
namespace BrideTo.Core
{
    /// <summary>
    /// Syntax colouring, regions and navigation of APL text for the session's editors
    /// (ISessToApl.CreateSynContext).
    /// </summary>
    public interface ISynContext
    {
        string Name { get; }
        event OnColoringDoneHandler OnColoringDone;
        void BeginColoring(string text);
        SynNodes ColorOutput(string output);
        SynRegion[] GetRegions();
        SynNodes GetSynNodes(int startLine, int endLine);
        int NavKeyword(NavKeywordOp keyword, string text, int startOffset);
        /// <summary>
        /// The optional parameters default to no header, a zero-length prefix and SynType.NoType,
        /// so Parse(code) alone is a valid call.
        /// </summary>
        SynNodes Parse(string code, bool hasHeader = false, int prefixLength = 0, SynType prefixType = SynType.NoType);
        SynLines ParseLines(string code, bool hasHeader = false);
        SynRegion[] ParseRegions(string code, out int firstErrorOffset, bool isFunc);
    }
}
