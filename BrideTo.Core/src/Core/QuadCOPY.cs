/*
 * Implements ⎕COPY by joining the right argument's name list and the optional character left
 * argument into one request string and handing it to WsMgr.Copy. The list that call receives is
 * returned as a pooled integer vector. QuadCopy takes the calling function so it can serve other
 * variants, choosing CopyOpts.Copy only for Q.COPY and CopyOpts.Pcopy otherwise.
 */
using BrideTo.Common;
using BrideTo.Data;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace BrideTo.Core
{
    /// <summary>
    ///     ⎕COPY - Copy objects from the GRP.
    /// </summary>
    internal partial class Quad
    {
        /// <summary>
        ///     ⎕COPY - Copy objects from the GRP.
        /// </summary>
        [DevStatus(Q.COPY,
            "CodeBy: Blake",
            "Done",
            "CheckBy: Avery",
            "TestBy: Casey"
        )]
        internal static Aval COPY(Apl apl, Aval left, Aval right)
        {
            var intDataScalar = Aval.EnPool(QuadCopy(apl, left, right, Q.COPY));
            return new Aval(intDataScalar);
        }

        internal static int[] QuadCopy(Apl apl, Aval left, Aval right, Q ops)
        {
            if (left != null)
            {
                if (left.Rank > 2)
                    throw new RankError();
                if (!left.IsChar())
                    throw new DomainError();
            }

            CheckLoadArg(right);
            var objid = ParseNameList(apl, left, right);
            var wsMgr = new WsMgr(apl);
            List<int> prevId = new();
            wsMgr.Copy(objid, ops == Q.COPY ? WsMgr.CopyOpts.Copy : WsMgr.CopyOpts.Pcopy, ops, prevId, true);
            return prevId.ToArray();
        }

        /// <summary>
        /// The request is the trimmed right text, followed, when a left argument is given, by '; '
        /// and the text Quad.CV makes of that argument; a left matrix of up to rank 2 is allowed.
        /// </summary>
        private static string ParseNameList(Apl apl, Aval left, Aval right)
        {
            StringBuilder sb = new();
            sb.Append(right.GetChars(true).TrimWhite());
            if (left != null)
            {
                sb.Append("; ");
                var options = Quad.CV(apl, Aval.Const(MC.MC0RHO0), left);
                sb.Append(options.GetString());
            }

            return sb.ToString();
        }
    }
}
