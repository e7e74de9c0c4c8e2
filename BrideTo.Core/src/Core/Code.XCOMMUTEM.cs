/*
 * Pushes the top value of the stack again, so the same value appears in the two topmost slots.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //--------------------------------------
        // XCOMMUTEM : COMMUTE MONADIC
        //--------------------------------------

        [DevStatus(X.XCOMMUTEM, "CodeBy: Alex", "Done")]
        internal class XCOMMUTEM : Code
        {
            internal XCOMMUTEM() : base()
            {
            }

            /// <summary>
            /// Needs a non-empty stack and leaves it one entry deeper.
            /// </summary>
            internal override void Exec(Apl apl)
            {
                // This duplicates the top of the stack
                apl.Push(apl.Peek());
            }

            public override string ToString()
            {
                return "XCOMMUTEM";
            }

            internal override X X => X.XCOMMUTEM;
        }
    }
}
