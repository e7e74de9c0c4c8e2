using System.Diagnostics;
using System.Text;
using BrideTo.Data;
using BrideTo.Logger;

namespace BrideTo.Core
{
    internal partial class Code
    {
        ////---------------------------
        ////  XCSCHOOSE : CONTROL STRUCTURE :: CHOOSE
        ////---------------------------

        [DevStatus(X.XCSCHOOSE, "CodeBy: Alex", "Done")]
        internal partial class XCSCHOOSE : Code
        {
            private int _cases;
            /// <summary>
            /// Slot 0 is the else target and slots 1..cases are the numbered choices, which is why
            /// both arrays have cases+1 entries.
            /// </summary>
            private Code[] _targets; // Avoids putting addresses on Code
            private int[] _offsets;

            internal XCSCHOOSE(int cases)
            {
                Debug.Assert(cases > 0);
                _cases = cases;
                _targets = new Code[cases + 1];
                _offsets = new int[cases + 1];
            }
            internal override void Exec(Apl apl)
            {
                Aval _a = apl.Peek(); // could be Pick
                                      // Convert to integer starting at 0

                int index;

                // Converts the chosen value to 1-based regardless of ⎕IO; for example, with ⎕IO 0,
                // a value of 2 gives index 3.
                index = 1 + _a.GetInt() - apl.QuadIO;

                // Popped only after GetInt, so a conversion error leaves the value on the stack.
                apl.PopFree();  // Remove from stack

                // uses index as-is UNLESS out of range.
                if (index < 0 || _cases < index)
                {
                    //  Use else case.
                    index = 0;
                }

                Code target = _targets[index];

                // An absent else clause, marked XCSNULL, on an out-of-range value raises an index
                // error when the following code qualifies under query_lafvek.
                if (index == 0 && target?.X == X.XCSNULL)
                {
                    var ncode = target.NextCode; // Might be JUMP to EOS
                    var ncode2 = ncode?.NextCode; // If a jump, skip over it
                    if (ncode != null && ncode.X == X.XCSHEAD && ncode2 != null && query_lafvek(ncode2))
                    {
                        throw new IndexError("");
                    }
                }

                // Jumps to the leader of the chosen clause.
                apl.CurrCode = target.Leader;
            }
            public override string ToString()
            {
                StringBuilder str = new();

                for (var I = 1; I <= _cases; I++) { str.Append($"{_offsets[I]}:"); }
                str.Append($"ELSE {_offsets[0]}");
                return $"{nameof(XCSCHOOSE)}({str}) : ICS CHOOSE";
            }
        }
    }
}
