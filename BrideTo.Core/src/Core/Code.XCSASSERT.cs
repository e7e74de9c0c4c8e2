/*
 * Pops one value and raises AssertionFailure depending on its content. The value is released in
 * finally, and a null pop does nothing.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Code
    {
        //------------------------
        //  XCSASSERT : CONTROL STRUCTURE :: ASSERT STATEMENT
        //------------------------

        [DevStatus(X.XCSASSERT, "CodeBy: Alex", "Done")]
        internal class XCSASSERT() : Code()
        {
            internal override void Exec(Apl apl)
            {
                Aval _a = null;
                try
                {
                    _a = apl.PopKeep();
                    if (_a != null)
                    {
                        // Char, Bool, Int and Double values are turned into trimmed text, and any
                        // non-empty text fails with that text as the message. An empty or
                        // all-blank value therefore passes.
                        switch (_a.Type)
                        {
                        case DT.Char or DT.Bool or DT.Int or DT.Double:
                            var msg = _a.GetString().Trim();
                            if (msg.Length > 0)
                                throw new AssertionFailure(msg);
                            break;
                        // Values of other types fail when IsConditionTrue is false, and the
                        // message is empty.
                        default:
                            if (!_a.IsConditionTrue())
                                throw new AssertionFailure("");
                            break;
                        }
                    }
                }
                finally
                {
                    _a?.ReleaseRef();
                }
            }
            public override string ToString()
            {
                return "XCSASSERT";
            }
            internal override X X => X.XCSASSERT;
        }
    }
}
