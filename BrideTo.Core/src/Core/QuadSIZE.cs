/*
 * Reports a size for each name in the right argument, looked up at the scope the left argument
 * selects. One HeapSize walker is shared across the loop. Variables are measured by walking their
 * array value with it, and functions, operators and methods by asking their code block to size
 * itself with it. Namespaces, other kinds and names with no definition report 0. Sizes collect in
 * a double vector that is narrowed to integers at the end when every value fits.
 */
using System.Collections.Generic;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
	[DevStatus(Q.SIZE, "CodeBy: Lee", "Done")]

        internal static Aval SIZE(Apl apl, Aval avLeft, Aval avRight)
        {
            int scope = ParseScope(apl, avLeft);
            List<Sym> lSym = apl.ParseNames(avRight, ParseNameFlags.Throw);

            // One double slot per parsed name, filled in order through i, so the result length
            // equals the name count and a repeated name gets its own slot.
            Aval avRes = new Aval(DT.Double, lSym.Count);
            double[] dbl = avRes.DoubleValues;
            bool is32 = true;
            int i = 0;
            HeapSize hs = new HeapSize();
            try
            {
                foreach (Sym s in lSym)
                {
                    long size = 0;
                    // A name with no definition at this scope skips the switch and keeps size 0,
                    // so it reports 0 rather than raising an error.
                    SymDef sd = apl.SymDefAtScope(s, scope);
                    if (sd != null)
                    {
                        switch (sd.Kind)
                        {
                            case SymKind.Var:
                                Aval av = sd.GetAval(apl);
                                if (av != null)
                                {
                                    // The heap walker is reset before each object, so shared parts
                                    // are counted again for every name.
                                    hs.Reset();
                                    size = hs.SizeOf(av);
                                }
                                break;

                            case SymKind.Fn:
                            case SymKind.Op1:
                            case SymKind.Op2:
                            case SymKind.Op3:
                            case SymKind.NGo:
                            case SymKind.Nilad:
                            case SymKind.Monad:
                            case SymKind.Dyad:
                            case SymKind.Ambi:
                            case SymKind.Method:
                                // Every callable kind shares this branch, and a null code block
                                // leaves the size at 0.
                                CodeBlock d = sd.GetCodeBlock();
                                if (d != null)
                                {
                                    hs.Reset();
                                    size = d.SizeOf(hs);
                                }
                                break;

                            // Namespaces report 0 here, like any kind not listed.
                            case SymKind.Ns:
                                break;

                            default:
                                break;
                        }
                    }
                    // If any size exceeds Int32.MaxValue, the whole result stays floating point;
                    // otherwise it is converted to integers.
                    if (size > 0x7fffffffL)
                        is32 = false;
                    dbl[i++] = size;
                }
            }
            finally
            {
                // Resetting in finally releases the walker's state even if sizing throws.
                hs.Reset();
            }

            if (is32)
            {
                // The conversion keeps the shape, so three names whose sizes all fit in Int32 give
                // a three-element integer vector.
                avRes = new Aval(DT.Int, avRes.Shape, avRes.Cast(DT.Int));
            }
            return avRes;
        }
    }
}
