namespace BrideTo.Core
{
    /// <summary>
    /// Message texts added to the errors of the ⎕-functions.
    /// </summary>
    internal static class Letters
    {
        internal const string Malformed_function_name = "Malformed function name";
        internal const string NOT_A_VARIABLE_NAME = "Not a variable name";
        internal const string ERROR_HAS_NO_VALUE = "Name has no value";
        internal const string E007_INDEX_DIGITS = "Left argument must be a scalar or vector";
        internal const string NYI = "Not yet implemented";
    }
}
