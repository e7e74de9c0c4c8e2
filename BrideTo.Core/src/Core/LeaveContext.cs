/*
 * Keeps a BackPatchSet built from the given links and 0, tagged with a Kind of FOR, NOT_FOR or
 * NONE.
 */
namespace BrideTo.Core
{
    internal class LeaveContext
    {
        internal enum Kind { NONE, FOR, NOT_FOR }

        private BackPatchSet bps_;
        private Kind kind_;

        internal LeaveContext(int[] links, Kind kind)
        {
            bps_ = new BackPatchSet(links, 0);
            kind_ = kind;
        }

        internal BackPatchSet GetBps()
        {
            // Asking for the set of a NONE context fails only in debug builds.
            System.Diagnostics.Debug.Assert(kind_ != Kind.NONE);
            return bps_;
        }

        internal Kind GetKind()
        {
            return kind_;
        }
    }
}
