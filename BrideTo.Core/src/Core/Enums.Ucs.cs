namespace BrideTo.Core
{
    /// <summary>
    /// Byte order of a UCS encoding: native (little-endian), swapped, or taken from a byte order
    /// mark.
    /// </summary>
    public enum EndianType
    {
        EndianUnspecified,
        EndianNative,
        EndianSwapped,
    }

    /// <summary>
    /// Code points the UCS converters treat specially.
    /// </summary>
    internal static class UcsTranslateTables
    {
        /// <summary>Put in place of a value that has no translation (U+FFFD REPLACEMENT CHARACTER).</summary>
        internal const uint Untranslateable = 0xFFFD;
        /// <summary>U+FEFF, read and written to mark the byte order.</summary>
        internal const uint BYTE_ORDER_MARK = 0xFEFF;
    }
}
