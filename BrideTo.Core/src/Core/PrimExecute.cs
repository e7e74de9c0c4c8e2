/*
 * Executes a character argument as code. The text is flattened and looked up in the interpreter's
 * execute cache, and the resulting code block is pushed as a new FNEX stack entry. An empty
 * argument instead pushes null and calls lafvek. The value popped on entry is released by the
 * finally block on every path.
 */
namespace BrideTo.Core;
using static BrideTo.Data.Aval;

using Data;
using Files;

#region KAM013

public partial class Prim
{
    #region Execute
    [DevStatus(MNF.Execute, "CodeBy: Morgan", "Done", "TestBy: Jordan")]
    internal static void Execute(Apl apl, Aval right)
    {
        Aval left = apl.PopKeep();
        try
        {
            // Character arrays of rank 2 or more that are not String are ravelled to a vector; a
            // String array keeps its shape and is read with GetChars.
            if (right.Rank > 1)
            {
                if (right.IsChar() && right.Type != DT.String)
                {
                    right = Ravel(apl, right);
                }
            }
            string text = null;
            if (right.Nelm > 0)
            {
                if (right.Rank < 2)
                {
                    text = right.GetString();
                }
                else
                {
                    text = right.GetChars(true, false).ToString();
                }
            }
            // Covers both an empty argument, where text stays null, and one that yields an empty
            // string.
            if (text == null || text.Length == 0)
            {
                apl.Push(null!);
                apl.lafvek();
                return;
            }
            CodeBlock cachedExecuteBlock = apl.ExecuteCache.GetCachedExecuteBlock(text);
            apl.PushSi(SiType.FNEX, cachedExecuteBlock, SiFlags.SFNORM);
        }
        finally
        {
            left.ReleaseRef();
        }
    }
    #endregion Execute
}
#endregion KAM013
