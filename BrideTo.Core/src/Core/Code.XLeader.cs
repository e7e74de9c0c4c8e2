using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    /// <summary>
    /// Symbol Check: XLeader - Statement header that marks the start of a statement.
    /// </summary>
    [DevStatus(X.XLeader, "CodeBy: Jordan", "Done")]
    internal class XLeader : Code
    {
        /// <summary>
        /// XLeader does nothing at run-time; it only marks a statement boundary.
        /// </summary>
        internal override void Exec(Apl apl)
        {
            // intentionally empty
        }

        internal XLeader(Code next)
        {
            NextCode = next;
            // The leader takes the statement index of the instruction it precedes, so both report
            // the same statement.
            StmtIndex = next.StmtIndex; // copy from the following instruction
        }

        public override string ToString()
        {
            return $"{X} : {NextCode}";
        }

        /// <summary>
        /// Loop instructions jump back to a leader. Their asserts check that JumpTarget is an
        /// XLeader.
        /// </summary>
        internal override bool IsLeader => true;

        internal override X X => X.XLeader;
    }
}
