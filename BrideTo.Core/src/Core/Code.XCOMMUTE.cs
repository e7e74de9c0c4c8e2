/*
 * Swaps the two topmost values on the value stack in place; StackIndex and the number of entries
 * do not change.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //--------------------------------------
        // XCOMMUTE : COMMUTE (switch)
        //--------------------------------------

        [DevStatus(X.XCOMMUTE, "CodeBy: Alex", "Done")]
        internal class XCOMMUTE : Code
        {
            internal XCOMMUTE() : base()
            {
            }

            /// <summary>
            /// StackIndex addresses the top slot, so at least two values must be on the stack, at
            /// StackIndex and StackIndex - 1.
            /// </summary>
            internal override void Exec(Apl apl)
            {
                // Swap the top 2 values
                (apl.ValueStack[apl.StackIndex - 1], apl.ValueStack[apl.StackIndex]) = 
                    (apl.ValueStack[apl.StackIndex], apl.ValueStack[apl.StackIndex - 1]);
            }

            public override string ToString()
            {
                return "XCOMMUTE";
            }

            internal override X X => X.XCOMMUTE;
        }
    }
}
