namespace AlbeTix.EnumLib
{
    public static class Enums
    {
        /// <summary>
        /// How an editor shows APL statements: Expanded (the default, and the only state in which the debug-image
        /// margin draws its marks) or as the read-only text of a function, as the debugger shows it.
        /// </summary>
        public enum AplStmtsEditStateOpts
        {
            Expanded,
            ReadOnlyStDocFns
        }
    }
}
