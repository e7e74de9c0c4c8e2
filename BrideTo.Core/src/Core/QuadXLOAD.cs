/*
 * Checks the right argument, trims it to a path, and clears the execute cache. It then loads the
 * workspace through WsMgr with the NoLx option and returns no value.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    ///  Alias for )LOAD. Loads a saved workspace.
    /// </summary>
    partial class Quad
    {
        [DevStatus(Q.XLOAD, "CodeBy: Dana", "CodeBy: Robin", "Done")]
        internal static Aval? XLOAD(Apl apl, Aval? left, Aval right)
        {
            CheckLoadArg(right);
            string path = right.GetString().Trim();
            apl.ClearExecuteCache(); 
            new WsMgr(apl).Load(path, WsMgr.LoadOpts.NoLx, out _, out _, true);
            return null;
        }
    }
}
