/*
 * ⎕LOCK parses the right argument into symbols and locks each code block that is not external,
 * clearing its DceasInfo. Names without code, without a code block, or with external code are left
 * alone and collected. Those names are returned as a character matrix, and their order is not
 * significant.
 */
using System.Diagnostics;
using BrideTo.Data;

namespace BrideTo.Core;

partial class Quad
{
    [DevStatus(Q.LOCK, "CodeBy: Quinn", "Done", ws: 11)]
    internal static Aval LOCK(Apl apl, Aval? left, Aval right)
    {
        // Debug.Assert runs only in debug builds, so a release build silently ignores a left
        // argument.
        Debug.Assert(left is null, "Quad.LOCK expected left == null");
        List<string> names = new();
        var syms = apl.ParseNames(right, ParseNameFlags.Throw);
        foreach (var sym in syms)
        {
            if (!sym.HasCode)
            {
                names.Add(sym.Name);
            }
            else
            {
                var cb = sym.GetCodeBlock();
                if (cb is null)
                {
                    // This can't happen. Unless...
                    names.Add(sym.Name);
                }
                else if (cb.Flags.HasFlag(FnFlags.External))
                {
                    names.Add(sym.Name);
                }
                else
                {
                    cb.Lock(true);
                    cb.DceasInfo = null;
                }
            }
        }
        return Aval.MakeCharMat(names, true);          // we don't care about order
    }
}
