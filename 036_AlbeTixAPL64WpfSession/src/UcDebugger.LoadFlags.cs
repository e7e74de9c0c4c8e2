namespace AlbeTix.APL64WpfSession
{
    public partial class UcDebuggerFn
    {
        /// <summary>
        /// Gives the flag margin one entry per line of the shown function, each with no flag set.
        /// </summary>
        internal void LoadFlags()
        {
            MarginFlags.Clear();
            for (int line = 0; line < DebuggerFnTe.Document.LineCount; line++)
                MarginFlags.Add(default(BrideTo.Core.DebugFlags));
        }
    }
}
