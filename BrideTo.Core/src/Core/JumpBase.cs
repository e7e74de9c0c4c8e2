namespace BrideTo.Core
{
    internal class JumpBase : Code
    {
        /// <summary>
        /// JumpTarget is stored as the leader of a block. The UnLeader of
        /// JumpTarget is the actual target. This is done to have a quick test
        /// for the leader of the target when a jump is made.
        /// </summary>
        private Code _jumpTarget;
        /// <summary>
        /// The setter stores the leader, so reading the property gives the leader and not the
        /// target. Use JumpTarget.UnLeader to get the real target. A null value stays null.
        /// </summary>
        internal override Code JumpTarget
        {
            get => _jumpTarget;
            set => _jumpTarget = value?.Leader;
        }

        /// <summary>
        /// Return the offset of a jump Code object relative to the jump target.
        /// </summary>
        protected string JumpOffset
        {
            get
            {
                int labelNo;
                // The search covers only codes in the same statement, because the loops stop when
                // StmtIndex changes.
                Code st = JumpTarget.UnLeader;
                Code cd;
                /*
                 * Search backwards for jump target code object
                 * If found then return offset as negative value
                 */
                for (cd = st, labelNo = 0; cd != null && cd.StmtIndex == StmtIndex; cd = cd.NextCode, labelNo += 1)
                {
                    if (cd == this)
                    {
                        return "-" + labelNo;
                    }
                }
                /*
                 * In an optimized jump loop it may not be possible
                 * to find the jump target backwards for instance
                 * "→(←0=N) / L,⌽⍳N"
                 * 
                 * Search forawrds for jump target code object
                 * If found then return offset as positive value
                 */
                labelNo = 1;
                for (cd = NextCode; cd != null && cd.StmtIndex == StmtIndex; cd = cd.NextCode, labelNo += 1)
                {
                    if (cd == st)
                    {
                        return "+" + labelNo;
                    }
                }
                return "+?";
            }
        }
    }
}
