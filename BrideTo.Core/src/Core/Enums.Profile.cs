namespace BrideTo.Core
{
    /// <summary>
    /// What a ProfileItem measures: an instruction opcode, a primitive or an argument kind.
    /// </summary>
    public enum ProfileType
    {
        Code,
        Op,
        Arg,
    }

    /// <summary>
    /// Output format of ⎕PROFILE; None takes the format from the file extension.
    /// </summary>
    internal enum ProfileFormat
    {
        None,
        Text,
        Xml,
        Json,
    }

    /// <summary>
    /// Which profile entries ⎕PROFILE returns.
    /// </summary>
    internal enum ProfileSelect
    {
        All,
        Codes,
        Ops,
        Args,
    }
}
