namespace BrideTo.Core
{
    /// <summary>
    /// Type conversion of whole arrays for the primitives.
    /// </summary>
    internal static class Coercion
    {
        /// <summary>
        /// The array converted to type. ERR: a number must be an exact integer to become Int or
        /// Bool; FUZZERR: within comparison tolerance; NOERR: as FUZZERR, but a value that cannot
        /// be converted gives null instead of DOMAIN ERROR.
        /// </summary>
        internal static Aval Coerce(Apl apl, Aval av, DT type, ConvFlag flag)
        {
            if (av.Type == type)
            {
                return av;
            }
            try
            {
                if (!av.CanCast(type))
                {
                    throw new DomainError("");
                }
                if (flag == ConvFlag.ERR && av.Type == DT.Double)
                {
                    foreach (double d in av.DoubleValues)
                    {
                        if (!Num.isexint(d)) throw new DomainError("");
                    }
                }
                return new Aval(type, av.Shape, av.Cast(type));
            }
            catch (DomainError) when (flag == ConvFlag.NOERR)
            {
                return null;
            }
        }

        /// <summary>
        /// A single value extended to a vector of n items (n⍴av).
        /// </summary>
        internal static Aval slcoerce(Apl apl, Aval av, int n)
        {
            return Prim.Reshape(apl, new Aval(n), av);
        }
    }

    /// <summary>
    /// Formatting of values for trace output.
    /// </summary>
    internal static class Qf
    {
        internal static string Format(Aval av) => av.ToString();
    }

    internal static class CvExtensions
    {
        extension(BoolArray bits)
        {
            /// <summary>
            /// The match marks of ⎕SS: the bits themselves.
            /// </summary>
            internal BoolArray zvals => bits;
        }
    }
}
