/*
 * Implements ⎕FX by turning the right argument into one text via CharRepr and passing it to
 * apl.DefineFuncEx, with an optional timestamp from the left argument. When DefineFuncEx returns
 * null, the result is the out value bad shifted by ⎕IO, so bad 2 with ⎕IO 1 gives 3. Otherwise the
 * returned string comes back as characters.
 */
using BrideTo.Data;
using System;
using BrideTo.Files;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.FX, "CodeBy: Sam", "CheckBy: Chris", "Done", dateOfCode: 10)]
        internal static Aval FX(Apl apl, Aval avLeft, Aval avRight)
        {
            Quad.CharRepr cr = new Quad.CharRepr(avRight, apl.aplSysState.CharScalarAsCharVectInCmCnCvDefFx);
            Aval vc = cr.VectorRepr(null, true);
            string linesInOne = vc.GetString();
            DateTime? timestamp = null;
            if (avLeft != null)
            {
                timestamp = AplTime.Timestamp_to_DateTime(avLeft);
            }
            int bad, badLine;
            string badStr;
            string defineRet = apl.DefineFuncEx(linesInOne, out bad, out badLine, out badStr, 0, timestamp, false);
            if (defineRet == null)
            {
                return new Aval(apl.QuadIO + bad);
            }
            else
            {
                return Aval.MakeChars(defineRet);
            }
        }
    }
}
