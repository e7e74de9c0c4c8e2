namespace BrideTo.Core
{
    /// <summary>
    /// Message texts of the interpreter, grouped by the part that reports them.
    /// </summary>
    internal static class Msg
    {
        internal static class AplcoreMsg
        {
            internal const string ALLOUTOFMEMORY = "Not enough memory";
        }
    }
}
