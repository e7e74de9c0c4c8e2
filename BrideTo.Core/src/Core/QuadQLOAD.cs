/*
 * Loads the workspace named by the right argument through a new WsMgr, with the RunLx and Quiet
 * options. The path is trimmed unless aplSysState.PathCase is set, and the execute cache is
 * cleared first. The version and message from Load are discarded, and the call returns null.
 */
using BrideTo.Data;
using System;
using static BrideTo.Core.Prim;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.QLOAD, "CodeBy: Alden", "CodeBy: Dario", "Done", "TestBy: Corin")]
        internal static Aval QLOAD(Apl apl, Aval left, Aval right)
        {
            CheckLoadArg(right);

            string path = right.GetString();
            if (!apl.aplSysState.PathCase)
            {
                path = path.Trim();
            }
            apl.ClearExecuteCache(); // replicate APL2020 behavior
            SerVersion ver;
            string msg;
            var wsmgr = new WsMgr(apl);
            wsmgr.Load(path, WsMgr.LoadOpts.RunLx | WsMgr.LoadOpts.Quiet, out ver, out msg, true);
            return null;
        }
    }
}
