/*
 * Pairs an FnErr code with its message text, as one error-table entry.
 */
namespace BrideTo.Core
{
    internal struct FnErrTab
    {
        internal FnErr code;
        internal string msg;

        internal FnErrTab(FnErr code, string msg)
        {
            this.code = code;
            this.msg = msg;
        }
    }
}
