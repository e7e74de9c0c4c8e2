using BrideTo.Data;
using System;

namespace BrideTo.Core
{
    /// <summary>
    /// Primitive implementations. A Primitive work on items (Avals). It has no
    /// knowledge of the stack, nor tokens. It has no knowledge of nets.
    /// </summary>
    public partial class Prim
    {
        /// <summary>
        /// Job: Return the shape of an array as an array.
        /// </summary>
        [DevStatus(MNF.Shape, "CodeBy: Morgan", "Done")]
        internal static Aval Shape(Apl apl, Aval right)
        {
            int[] shape = new int[right.Shape.Length];
            // The shape is copied so the result does not share the argument's shape array.
            // BlockCopy counts in bytes, hence the multiply by sizeof(int).
            Buffer.BlockCopy(right.Shape, 0, shape, 0, right.Shape.Length * sizeof(int));
            return new Aval(shape);
        }
    }
}
