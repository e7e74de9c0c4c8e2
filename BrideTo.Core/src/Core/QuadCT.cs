using BrideTo.Data;

namespace BrideTo.Core
{
    /// <summary>
    /// Specs:
    /// System# variables
    /// ⎕CT ← qct ⋄ qct ⋄ ⎕CT
    /// qct constitutes a system variable; its initial value is system-dependant. A value δ is valid for this system if and only if 0 ≤ δ ≤ 1E¯10.
    /// </summary>
    internal partial class Quad
    {
        /// <summary>
        /// CT := δ : System# variables: ⎕CT ← qct ⋄ qct ⋄ ⎕CT, qct constitutes a system variable; 
        /// its initial value is system-dependant. A value δ is valid for this system 
        /// if and only if 0 ≤ δ ≤ 1E¯10.
        /// </summary>
        /// <param name="apl"></param>
        [DevStatus(Q.CT, "CodeBy: Alex", "Done", "CheckBy: Blake", "TestBy: Blake")]
        internal static Aval CT( Apl apl )
        {
            return new Aval(apl.QuadCT);
        }

        /// <exception cref="DomainError"></exception>
        internal static void CT(Apl apl, Aval av)
        {
            double dbl = Num.getds(av);
            // The upper bound sits a little above 1E¯10, so a value typed as 1E¯10 is accepted
            // even after rounding. Negative values and larger values are domain errors, and ⎕CT
            // keeps its old value.
            if (dbl >=0.0 && dbl <= 1.0000000000000008e-10)
            {
                apl.QuadCT = dbl;
                return;
            }
            else throw new DomainError();
        }

        /// <summary>
        /// Builds the symbol for ⎕CT as a system variable, so reads and assignments go through the
        /// two CT overloads above.
        /// </summary>
        internal static SymQuad CT(string name, QDef qdef)
        {
            return new SymQuadCT(name, new SymDefQuadVar(qdef));
        }
    }
}
