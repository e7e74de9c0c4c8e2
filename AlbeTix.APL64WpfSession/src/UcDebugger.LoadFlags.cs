namespace AlbeTix.APL64WpfSession
{
    public partial class UcDebuggerFn
    {
        /// <summary>
        /// Gives the flag margin one entry per line of the shown function, each with that line's
        /// stop and trace flags (the SI level's line info), as the function editor reads them.
        /// </summary>
        internal void LoadFlags()
        {
            MarginFlags.Clear();
            BrideTo.Core.FnLineInfo[] info = SIL?.Code.Info ?? [];
            for (int line = 0; line < DebuggerFnTe.Document.LineCount; line++)
                MarginFlags.Add(line < info.Length ? ConverterImplementations.GetDebugFlagsFromFnStmtFlags(info[line].Flags) : BrideTo.Core.DebugFlags.None);
        }
    }
}
