/*
 * Gets and sets aplSysState.SuppressUnassignedHistoryOutputFromQuoteQuadOutput, reading assigned
 * values as booleans with GetBool.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.QQO, "CodeBy: Corin")]
        internal static Aval QQO(Apl apl)
        {
            return new Aval(apl.aplSysState.SuppressUnassignedHistoryOutputFromQuoteQuadOutput);
        }

        internal static void QQO(Apl apl, Aval av)
        {
            apl.aplSysState.SuppressUnassignedHistoryOutputFromQuoteQuadOutput = av.GetBool();
        }
    }
}
