using BrideTo.Data;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// What the interpreter reports to the argument browser for one call (SessToApl.OnArgBrowser):
    /// the pass, the function and its arguments, axis, value, subscript and result.
    /// </summary>
    public class AplArgumentBrowser
    {
        public int Pass;
        public string What;
        public Aval Left, Right, Axis, Value, Subscript, Result;
    }
}
