namespace BrideTo.Core
{
    /// <summary>
    /// How the developer documentation (DevUtil) skips enum members: This skips the member, Rest
    /// skips it and every member after it.
    /// </summary>
    public enum DevSkip
    {
        None,
        This,
        Rest,
    }

    /// <summary>
    /// How much of each public function ⎕CSR's public definitions show; parsed by name from the
    /// caller's option.
    /// </summary>
    internal enum PublicFnsDefsOpts
    {
        Name,
        Header,
        Full,
    }

    /// <summary>
    /// Symbols used when displaying code.
    /// </summary>
    internal static class Tokens
    {
        /// <summary>The del that opens and closes a function definition.</summary>
        internal const char DEL = '∇';
    }

    /// <summary>
    /// What a request to the 32-bit helper asks for (MmfHub.Send); passed through the shared
    /// buffer.
    /// </summary>
    internal enum CommandAction
    {
    }
}
