using BrideTo.Core.Extensions;
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        /// <summary>
        /// Forwards right to the first progress callback found along the active task chain. It
        /// always returns null, even when no callback is found.
        /// </summary>
        [DevStatus(Q.PROGRESS, "CodeBy: Dario", "Done")]
        internal static Aval PROGRESS(Apl apl, Aval left, Aval right)
        {
            // For this and all executor calls, we need only worry about the first (deepest/eldest) parent AplExecTask with a PROGRESS callback, used to avoid duplicate callback chains
            // If thare are none, then this outputs nothing.
            for (AplExecTask task = apl.Executor.ActiveTask; task != null; task = task.Next)
            {
                if (task.progressCallback != null)
                {
                    task.progressCallback(right);
                    return null;
                }
            }
            return null;
        }
    }
}
