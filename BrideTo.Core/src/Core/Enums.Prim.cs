namespace BrideTo.Core
{
    /// <summary>
    /// Argument kinds of a vector primitive ([VectorPrim]): *_LA is the left argument, *_RA the
    /// right one; Int, Double and anyA_RA are the monadic forms.
    /// </summary>
    internal enum Arg
    {
        Int,
        Double,
        anyA_RA,
        bool_LA,
        bool_RA,
        byte_LA,
        byte_RA,
        char_LA,
        char_RA,
        int_LA,
        int_RA,
        uint_LA,
        uint_RA,
        double_LA,
        double_RA,
        string_LA,
        string_RA,
        any_LA,
        any_RA,
    }

    /// <summary>
    /// Marks an element routine of a scalar primitive with the function (MSF or DSF value) and the
    /// argument kinds it serves.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    internal class VectorPrimAttribute : Attribute
    {
        internal readonly object Fn;
        internal readonly Arg[] Args;

        internal VectorPrimAttribute(object fn, params Arg[] args)
        {
            Fn = fn;
            Args = args;
        }
    }

    /// <summary>
    /// Fill function of an each or outer-product loop (XMEACHL, XDEACHL, XOPGL): how the fill
    /// item of an empty result is made.
    /// </summary>
    internal enum FF
    {
        ITSELF,
        SNARK,
        MDIV,
        RIDENT,
        TRANSPOSE,
    }

    /// <summary>
    /// Whether Coercion.Coerce raises an error when a value cannot be converted exactly
    /// (FUZZERR: allowing for comparison tolerance).
    /// </summary>
    internal enum ConvFlag
    {
        NOERR,
        ERR,
        FUZZERR,
    }
}
