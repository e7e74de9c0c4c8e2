/*
 * ⎕CRL and ⎕CRLPC both go through Qcrl. It parses a right argument of the form name[n], resolves
 * the name at the scope from the left argument, and fetches line n through CrlGuts. Parse or
 * lookup failures, a locked or code-less definition, an out-of-range line and TypeCheckError all
 * yield the MC0RHO0 constant. Only a rank above 1 or a non-character argument raises an error.
 */
using static BrideTo.Core.Q;

using BrideTo.Data;
using BrideTo.Base;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        [DevStatus
        (
            Q.CRL,
            "CodeBy: Sam",
            "Done",
            null, null, null, null, null, null, null
        )]
        static internal Aval CRL(Apl apl, Aval left, Aval right)
        {
            return Qcrl(apl, left, right, true);
        }

        /// <summary>
        /// crl true returns the whole line; false, which ⎕CRLPC passes, returns only the line's
        /// trailing ⍝∇ comment.
        /// </summary>
        static internal Aval Qcrl(Apl apl, Aval left, Aval right, bool crl)
        {
            int scope = ParseScope(apl, left);
            if (right.Rank > 1)
            {
                throw new RankError("");
            }

            switch (right.Type)
            {
                default:
                    throw new DomainError("");
                case DT.Char:
                case DT.Zc:
                case DT.String:
                    break;
            }

            int ix = 0;
            Chars chars = right.GetChars(false, false);
            int p = chars.Length;
            Sym sym = apl.ParseName(chars, ref ix, p);
            SymDef symDef = sym != null ? apl.SymDefAtScope(sym, scope) : null;
            if (symDef == null)
            {
                return Aval.Const(MC.MC0RHO0);
            }

            while (ix < p && Parser.IsWhite(chars[ix]))
            {
                ix++;
            }

            if (ix >= p || chars[ix] != '[')
            {
                return Aval.Const(MC.MC0RHO0);
            }

            ix++;
            while (ix < p && Parser.IsWhite(chars[ix]))
            {
                ix++;
            }

            if (ix >= p || !Parser.IsDig(chars[ix]))
            {
                return Aval.Const(MC.MC0RHO0);
            }

            int lineNo = 0;
            while (ix < p && Parser.IsDig(chars[ix]))
            {
                // The low four bits of an ASCII digit give its value: '7' is 0x37, and 0x37 & 0xF
                // is 7. So '12' builds 1*10+2 = 12.
                lineNo = lineNo * 10 + (chars[ix++] & 0xF);
            }

            while (ix < p && Parser.IsWhite(chars[ix]))
            {
                ix++;
            }

            if (ix >= p || chars[ix] != ']')
            {
                return Aval.Const(MC.MC0RHO0);
            }

            ix++;
            while (ix < p && Parser.IsWhite(chars[ix]))
            {
                ix++;
            }

            // Any character other than a blank after ']' makes the whole text invalid.
            if (ix != p)
            {
                return Aval.Const(MC.MC0RHO0);
            }

            try
            {
                if (symDef.HasCode)
                {
                    CodeBlock codeBlock = symDef.GetCodeBlock();
                    if (codeBlock.IsLocked)
                    {
                        return Aval.Const(MC.MC0RHO0);
                    }

                    return CrlGuts(codeBlock, lineNo, crl);
                }

                return Aval.Const(MC.MC0RHO0);
            }
            catch (TypeCheckError)
            {
                return Aval.Const(MC.MC0RHO0);
            }
        }

        static internal Aval CrlGuts(CodeBlock block, int lineNo, bool pcsw)
        {
            string[] lines = block.GetLines();
            int count = lines.Length;
            if (lineNo < 0 || lineNo >= count)
            {
                return Aval.Const(MC.MC0RHO0);
            }

            string text = lines[lineNo];
            if (pcsw)
            {
                return Aval.MakeChars(text);
            }

            int pos = 0;
            int length = text.Length;
            bool inQuote = false;
            for (pos = 0; pos < length; pos++)
            {
                if (!inQuote && text[pos] == '⍝')
                {
                    break;
                }

                if (text[pos] == '\'')
                {
                    inQuote = !inQuote;
                }
            }

            if (pos + 1 >= length || text[pos + 1] != '∇')
            {
                return Aval.Const(MC.MC0RHO0);
            }

            return Aval.MakeChars(text.Substring(pos, length - pos));
        }
    }
}
