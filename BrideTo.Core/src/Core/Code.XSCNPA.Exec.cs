using BrideTo.Data;
namespace BrideTo.Core
{
	internal abstract partial class Code
    {
        internal partial class XSCNPA : Code
        {
            /// <summary>
            /// Expects the axis value on top of the stack with the argument just beneath it.
            /// </summary>
            internal override void Exec(Apl apl)
            {
                var omega = apl.Peek();
                var alpha = apl.Peek(apl.StackIndex-1);
                // The axis is resolved against the argument before any pop, so both values are
                // still on the stack here.
                var axis = Prim.FetchAxis(alpha,omega,null,apl.QuadIO);
                // The axis goes first, which leaves the argument on top for Replace.
                apl.PopFree();  // Pop the axis
                var result = apl.Scex.scnpfnc(Pfn,alpha,axis);
                apl.Replace(result);  // Pop the argument and push the result
            }
            public override string ToString()
            {
                return $"XSCNPA({Pfn}) : Scan primitive scalar function with axis";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSCNPA;
        }
    }
}
