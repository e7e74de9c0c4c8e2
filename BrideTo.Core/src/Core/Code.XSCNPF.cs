/*
 * Scans a primitive scalar function along the first axis of the value on top of the stack and
 * leaves the result in that value's place. The function is fixed when the instruction is built.
 */
using BrideTo.Data;
namespace BrideTo.Core
{
	internal abstract partial class Code
    {
        [DevStatus(X.XSCNPF, "CodeBy: Morgan", "Done")]
        internal class XSCNPF : Code
        {
            Prim.DSF Pfn { get; }
            internal XSCNPF(Prim.DSF pfn)
            {
                Pfn = pfn;
            }
            internal override void Exec(Apl apl)
            {
                var omega = apl.Peek();
                // Axis 0 is passed as a constant, so no axis entry is read from the stack, unlike
                // the axis-taking scan.
                var result = apl.Scex.scnpfnc(Pfn,omega,0);
                apl.Replace(result);  // Pop the argument and push the result
            }
            public override string ToString()
            {
                return $"XSCNPF({Pfn}) : Scan primitive scalar function on first axis";
                // Overrides ToString( ) to allow "improved" diagnostics
            }

            internal override X X => X.XSCNPF;
        }
    }
}
