/*
 * Reads or updates apl.QQDefaultBuffer, and only outside the runtime system with SessToApl
 * present. A left argument of 2 returns the buffer as characters with newlines changed to carriage
 * returns. Otherwise the left argument, 1 by default, must be -1, 0 or 1, and it is passed with
 * the right string to UpdateQQDefaultBuffer.
 */
using AlbeTix.Cse;
using BrideTo.Data;
using System;
using System.Text;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.QQDEFAULT, "CodeBy: Corin", "Done")]
        internal static Aval QQDEFAULT(Apl apl, Aval left, Aval right)
        {
            if (apl.IsRunTime || apl.SessToApl == null)
                throw new RuntimeError("⎕QQDEFAULT not supported in runtime system");

            int op = 1;

            // left
            if (left != null)
                op = left.GetInt();

            // With op 2 the right argument is never read.
            if (op == 2)
            {
                return Aval.MakeChars(apl.QQDefaultBuffer.Replace('\n','\r'), true);
            }
            else
            {
                if(op < -1 || op > 1)
                    throw new DomainError();

                // right
                string rhs = right.GetString();
                apl.UpdateQQDefaultBuffer(op,rhs);
                return null;
            }
        }
    }
}
