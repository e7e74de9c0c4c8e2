/*
 * Returns the lines of a named function's code as a character matrix. The name is looked up at the
 * scope given by the left argument. An unresolved name, a locked code block, or a TypeCheckError
 * from GetCodeBlock each give the MC0RHOC constant instead.
 */
using static BrideTo.Core.Q;

using BrideTo.Data;
using BrideTo.Base;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus
        (
            Q.CR,
            "CodeBy: Sam",
            "Done",
            null, null, null, null, null, null, null
        )]
        static internal Aval CR(Apl apl, Aval avLeft, Aval avRight)
        {
            int scope = ParseScope(apl, avLeft);
            Sym sym = apl.ParseName(avRight);
            SymDef symDef = sym != null ? apl.SymDefAtScope(sym, scope) : null;
            if (symDef == null)
            {
                return Aval.Const(MC.MC0RHOC);
            }

            try
            {
                CodeBlock codeBlock = symDef.GetCodeBlock();
                if (codeBlock.IsLocked)
                {
                    return Aval.Const(MC.MC0RHOC);
                }

                string[] lines = codeBlock.GetLines();
                return Aval.MakeCharMat(lines);
            }
            catch (TypeCheckError)
            {
                return Aval.Const(MC.MC0RHOC);
            }
        }
    }
}
