/*
 * Three xcodes run a dyadic reduce with a primitive scalar function. Each stores its DSF at
 * construction and passes it to apl.XDREDP. They differ only in the second argument: XDREDPA
 * passes null for the form with an axis, XDREDPF passes true for the first axis, and XDREDP passes
 * false for the last axis.
 */
namespace BrideTo.Core;

using DSF  = Prim.DSF;

internal partial class Code
{
    [DevStatus(X.XDREDPA, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 55)]
    internal class XDREDPA : Code
    {
        /// <summary>
        /// The function is fixed at construction and is read-only afterwards.
        /// </summary>
        private DSF                 Dsf        { get; }
        internal XDREDPA(DSF dsf)
        {
            Dsf                                  = dsf;
        }

        internal override void Exec(Apl apl)
        {
            // The null axis selector is what distinguishes this form from the first-axis and
            // last-axis forms.
            apl.XDREDP(Dsf, null);
        }

        public override string ToString() => $"XDREDPA({Dsf}) : Dyadic Reduce primitive scalar function with axis";
        internal override X X => X.XDREDPA;
    }

    [DevStatus(X.XDREDPF, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 79)]
    internal class XDREDPF : Code
    {
        private DSF                 Dsf        { get; }

        internal XDREDPF(DSF dsf)
        {
            Dsf                                  = dsf;
        }

        internal override void Exec(Apl apl)
        {
            // Passing true selects reduction along the first axis.
            apl.XDREDP(Dsf, true);
        }

        public override string ToString() => $"XDREDPF({Dsf}) : Dyadic Reduce primitive scalar function on first axis";
        internal override X X => X.XDREDPF;
    }

    [DevStatus(X.XDREDP, "CodeBy: Dana", "Done", null, null, null, null, null, null, null, 103)]
    internal class XDREDP : Code
    {
        private DSF                 Dsf        { get; }

        internal XDREDP(DSF dsf)
        {
            Dsf                                  = dsf;
        }

        internal override void Exec(Apl apl)
        {
            // Passing false selects reduction along the last axis.
            apl.XDREDP(Dsf, false);
        }

        public override string ToString() => $"XDREDP({Dsf}) : Dyadic Reduce primitive scalar function on last axis";
        internal override X X => X.XDREDP;
    }
}
