namespace BrideTo.Core;

internal partial class Parser
{
    internal partial class Wae
    {
        /// <summary>The node being walked: Walk sets it, Emit reads it for the caret.</summary>
        private Node walking;

        /// <summary>
        /// Finding the caret of a run-time error (errorCodes set by ParseAndEmit): when the code
        /// just emitted is the failing one, the codes of the statement up to it having been emitted
        /// again, the caret goes to the node that emitted it.
        /// </summary>
        private void MarkCaret(Code code)
        {
            if (ptw.cardisp[0] < 0 && code.X == errorCodes[0].X
                && codes.Count(c => !c.IsPrefix && !c.IsCheck && !c.IsLeader) == errorCodes.Count)
                Caret(walking);
        }
    }
}
