/*
 * Implements ⎕DTR as Prim.Transpose with the same left argument. It then applies itself to each
 * item of a nested result, so inner arrays are transposed as well.
 */
using System;
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.DTR, "CodeBy: Lee", "Done")]
        internal static Aval DTR(Apl apl, Aval left, Aval right) {
            Aval result = Prim.Transpose(apl,left, right);
            if (result.Type == DT.Aval) {
                int loopCount = result.Nelm;
                // An empty nested result still has its item at index 0 processed.
                if (loopCount == 0)
                    loopCount++;
                for (int i = 0; i < loopCount; i++) {
                    result.AvalValues[i] = Quad.DTR(apl, left, result.AvalValues[i]);
                }
            }
            return result;
        }
    }
}
