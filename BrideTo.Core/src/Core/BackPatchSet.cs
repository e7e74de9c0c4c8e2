/*
 * Tracks jump edges that still need a target, threaded through a shared int array with two slots
 * per statement: slot 2·s holds the false edge of statement s and slot 2·s+1 its true edge. Head
 * names the first pending slot, each pending slot holds the index of the next, and 0 ends the
 * list, so several sets can share one array, be joined by MergeIn or copied by CopyFrom. Insert
 * methods push slots and Patch writes the final target into every pending slot. Bit 30 of a slot
 * is a frame-check mark that linking and patching keep.
 */
namespace BrideTo.Core
{
    internal class BackPatchSet    // for flow-control edges
    {
        /// <summary>
        /// Masking a slot with BPS_UNCHECK_FRAME clears the mark bit and leaves the link or target
        /// part.
        /// </summary>
        private const int BPS_CHECK_FRAME = 1 << 30;
        private const int BPS_UNCHECK_FRAME = ~BPS_CHECK_FRAME;
        /// <summary>
        /// Largest value below the mark bit; it is the default upper statement bound of
        /// SetFrameCheckHint.
        /// </summary>
        private const int BPS_MAX_INDEX = BPS_CHECK_FRAME - 1;

        private const int FALSE_LINK = 0;
        private const int TRUE_LINK = 1;

        private int Head { get; set; }
        private int[] Links { get; }

        internal BackPatchSet(int[] links, int head = 0)
        {
            Links = links;
            Head = head;
        }

        /// <summary>
        /// Appends the other list after this one's tail, so Head stays and only the tail slot
        /// changes. Example: this list is 6→3→0 and the other head is 10; the walk stops at slot 3,
        /// whose value becomes 10 with its own mark bit kept, giving 6→3→10→…. An empty set simply
        /// takes the other head.
        /// </summary>
        internal void MergeIn(BackPatchSet bpsX)
        {
            var myHd = Head;
            var newHd = bpsX.Head;

            if (myHd == 0) myHd = newHd;
            else if (newHd != 0)
            {
                var index = myHd;
                var nextIndex = BPS_UNCHECK_FRAME & Links[index];
                while (nextIndex != 0)
                {
                    index = nextIndex;
                    nextIndex = BPS_UNCHECK_FRAME & Links[index];
                }
                Links[index] = (BPS_CHECK_FRAME & Links[index]) | newHd;
            }
            Head = myHd;
        }

        /// <summary>
        /// The next index is read before the write because writing the target destroys the link;
        /// the mark bit of each slot survives.
        /// </summary>
        internal void Patch(int iTarget)
        {
            var index = Head;
            while (index != 0)
            {
                System.Diagnostics.Debug.Assert(0 <= index);
                var nextIndex = BPS_UNCHECK_FRAME & Links[index];
                if ((BPS_CHECK_FRAME & Links[index]) != 0)
                {
                    Links[index] = iTarget | BPS_CHECK_FRAME;
                }
                else
                {
                    Links[index] = iTarget;
                }
                index = nextIndex;
            }
        }

        /// <summary>
        /// Resolves every pending edge to iTarget, then restarts the list with only the
        /// unconditional edge of statement iTarget, so leaving that statement is still pending.
        /// </summary>
        internal void FlowThrough(int iTarget)
        {
            Patch(iTarget);
            Empty();
            InsertU(iTarget);
        }

        /// <summary>
        /// Marks pending slots whose statement lies in stmtMin..stmtMax; for 3 and 5 that is slots
        /// 6 to 11.
        /// </summary>
        internal void SetFrameCheckHint(int stmtMin = 0, int stmtMax = BPS_MAX_INDEX)
        {
            System.Diagnostics.Debug.Assert(true);
            var minIndex = 2 * stmtMin;
            var maxIndex = 1 + 2 * stmtMax;
            var index = Head;
            while (index != 0)
            {
                System.Diagnostics.Debug.Assert(0 <= index);
                var nextIndex = BPS_UNCHECK_FRAME & Links[index];
                if (index >= minIndex && index <= maxIndex)
                {
                    Links[index] |= BPS_CHECK_FRAME;
                }
                index = nextIndex;
            }
        }

        /// <summary>
        /// Pushes the false slot of the statement (statement 4 gives slot 8) onto the list, storing
        /// the old head in it.
        /// </summary>
        internal void InsertF(int iStatement)
        {
            var iLink = 2 * iStatement;
            Links[iLink] = Head;
            Head = iLink;
        }

        internal void InsertT(int iStatement)
        {
            var iLink = 1 + 2 * iStatement;
            Links[iLink] = Head;
            Head = iLink;
        }

        /// <summary>
        /// Add an unconditional jump
        /// </summary>
        /// <param name="iStatement"></param>
        internal void InsertU(int iStatement)
        {
            var iPair = 2 * iStatement;
            Links[iPair] = Head;
            // -1 in the true slot tells an unconditional edge apart from a false edge, which uses
            // the same slot.
            Links[iPair + 1] = -1;
            Head = iPair;
        }

        internal int GetTarget(int stmt, bool iTorF)
        {
            var index = 2 * stmt + (iTorF ? 1 : 0);
            return Links[index];
        }

        internal int Replace(int stmt, bool iTorF, int value)
        {
            var index = 2 * stmt + (iTorF ? 1 : 0);
            var item = Links[index];
            Links[index] = value;
            return item;
        }

        internal void Empty()
        {
            Head = FALSE_LINK;
        }

        /// <summary>
        /// Empty sets 0, so an emptied set is still active; only a head of -1 is not.
        /// </summary>
        internal bool IsActive()
        {
            return Head != -1;
        }

        internal bool IsNotEmpty()
        {
            return Head > 0;
        }

        internal void CopyFrom(BackPatchSet from)
        {
            // Only the head is copied, so both sets must thread through the same array.
            System.Diagnostics.Debug.Assert(Links == from.Links);
            Head = from.Head;
        }

        /// <summary>
        /// Builds a debugging text from a copy of the array: a Pend part naming pending slots by
        /// statement with T, U or F, then a Set part with each statement's filled edges.
        /// </summary>
        public override string ToString()
        {
            var sbHead = new System.Text.StringBuilder();

            var ix = Head;
            var links = (int[])Links.Clone();
            if (ix > 0)
            {
                sbHead.Append("Pend: ");
                while (ix > 0)
                {
                    var stmt = ix / 2;
                    if (ix % 2 == 1)
                    {
                        sbHead.Append($"{stmt}T ");
                        links[ix] = -2;
                    }
                    else
                    {
                        if (links[ix + 1] == -1)
                        {
                            sbHead.Append($"{stmt}U ");
                            links[ix] = links[ix + 1] = -2;
                        }
                        else
                        {
                            sbHead.Append($"{stmt}F ");
                            links[ix] = -2;
                        }
                    }
                    ix = links[ix];
                }
                if (sbHead.Length > 0) sbHead.Length -= 1;
            }

            var sbSet = new System.Text.StringBuilder();
            // Set part example: statement 4 with false slot 9 and true slot 12 prints 4→12/9; a
            // true slot of -1 prints only the false target.
            for (var i = 0; i < links.Length >> 1; i++)
            {
                ix = i * 2;
                var ixT = ix + 1;
                var ixF = links[ix];
                var ixU = links[ixT];

                if (ixF > 0 || ixU > 0)
                {
                    sbSet.Append($"{i}→");
                    if (ixF > 0)
                    {
                        if (ixU > 0)
                        {
                            sbSet.Append($"{ixU}/{ixF}, ");
                        }
                        else if (ixU == -1)
                        {
                            sbSet.Append($"{ixF}, ");
                        }
                        else
                        {
                            sbSet.Append($"{ixF}F, ");
                        }
                    }
                    else
                    {
                        sbSet.Append($"{ixU}T, ");
                    }
                }
            }
            if (sbSet.Length > 0)
            {
                sbSet.Insert(0, "Set: ");
                sbSet.Length -= 2;
            }
            if (sbHead.Length > 0 && sbSet.Length > 0) sbHead.Append("; ");
            sbHead.Append(sbSet);
            return sbHead.ToString();
        }
    }
}
