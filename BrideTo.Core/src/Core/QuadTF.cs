namespace BrideTo.Core
{
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;

    using BrideTo.Data;

    internal partial class Quad
    {
        [DevStatus(Q.TF, "CodeBy: Chris",
                         "Done")]
        internal static Aval TF(Apl apl)
        {
            return new Aval((double)Stopwatch.Frequency);
        }
    }
}
