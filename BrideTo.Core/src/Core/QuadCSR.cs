using BrideTo.Data;
using System.Text;
using util = BrideTo.Data.Extensions.StringBuilderExtensions;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// [⍺] ⎕CR '*', ⎕CR 'dyadicname', ⎕CR 'monadicname'
        /// </summary>
        /// <param name="apl"></param>
        /// <param name="left">
        /// left arg is the code representation style, if given: the name of a PublicFnsDefsOpts value
        /// (Name, Header or Full). If omitted, only the headers are returned.
        /// </param>
        /// <param name="right">char value of name or * indicating all fn/op defs req'd.</param>
        /// <returns></returns>
        /// <exception cref="DomainError"></exception>
        [DevStatus(Q.CSR, "CodeBy: Alex", "Done")]
        internal static Aval CSR(Apl apl, Aval left, Aval right)
        {
            // Without a left argument, or when the left text names no PublicFnsDefsOpts value,
            // only headers are produced; the name match ignores case.
            PublicFnsDefsOpts publicFnsDefsOpts = PublicFnsDefsOpts.Header;  // default is just headers.
            if (left != null)
            {
                string pfdo = left.GetString();
                if (Enum.TryParse(typeof(PublicFnsDefsOpts), pfdo, true, out object pfdoOut))
                    publicFnsDefsOpts = (PublicFnsDefsOpts)pfdoOut;
            }
            StringBuilder sb = new StringBuilder();
            Chars arg = right.GetChars();
            int idx = 0;
            // Leading blanks are skipped, so '  *' and '*' both request every definition.
            arg.SkipWhite(ref idx);
            var chr0 = arg[idx];
            if (chr0 == '*')  // all defin fn/op defs
            {
                idx++;
                arg.SkipWhite(ref idx);
                // After the name or '*' only blanks may follow; a char of 0 here marks the end of
                // the argument, and anything else is a domain error.
                if (arg[idx] != 0)
                {
                    throw new Data.DomainError("");
                }
                sb.Append(GetPublicDefs(apl, publicFnsDefsOpts));
            }
            else  // single fn/op def
            {
                string name = Parser.ScanID(arg, ref idx);
                arg.SkipWhite(ref idx);
                if (arg[idx] != 0)
                {
                    throw new Data.DomainError("");
                }
                // An empty name, or a symbol that is not a method, gives an empty result rather
                // than an error.
                if (name.Length > 0)
                {
                    Sym s = apl.SymTab[name];
                    if (s.HasCode)
                    {
                        CodeBlock c = s.GetCodeBlock();
                        if (c is not null)
                        {
                            if (c.IsMethod)
                            {
                                if (publicFnsDefsOpts == PublicFnsDefsOpts.Name)
                                    sb.Append(c.Name);
                                else if (publicFnsDefsOpts == PublicFnsDefsOpts.Header)
                                    sb.Append(c.Stmts[0].GetSource());
                                else
                                    sb.Append(c.MethodDef.GenerateCs());
                            }

                        }
                    }
                }
            }
            return Aval.MakeChars(sb.ToString(), true);  // if multi lines will have \r between.
        }

        /// <summary>
        /// Returns the definitions of all defined methods, sorted by name and separated by \r.
        /// </summary>
        /// <param name="apl"></param>
        /// <param name="publicFnsDefsOpts"></param>
        /// <returns></returns>
        internal static string GetPublicDefs(Apl apl, PublicFnsDefsOpts publicFnsDefsOpts = PublicFnsDefsOpts.Full)
        {
            StringBuilder sb = new StringBuilder();
            List<string> sortList = new List<string>();
            foreach (var entry in apl.SymTab.Table)
            {
                Sym s = entry.Value;
                if (s.HasCode)
                {
                    CodeBlock c = s.GetCodeBlock();
                    if (c is not null)
                    {
                        if (c.IsMethod)
                        {
                            sortList.Add(s.Name);
                        }
                    }
                }
            }
            // Names are gathered first and then sorted, so the output order does not depend on the
            // symbol table's iteration order.
            sortList.Sort();
            foreach (string name in sortList)
            {
                // Each sorted name is looked up again, because only names were kept in the first
                // pass.
                Sym s = apl.SymTab[name];
                if (s.HasCode)
                {
                    CodeBlock c = s.GetCodeBlock();
                    if (c is not null)
                    {
                        if (c.IsMethod)
                        {
                            if (publicFnsDefsOpts == PublicFnsDefsOpts.Full)
                                sb.Append(c.MethodDef.GenerateCs());
                            else if (publicFnsDefsOpts == PublicFnsDefsOpts.Header)
                                sb.Append(c.Stmts[0].GetSource());
                            else
                                sb.Append(c.Name);
                            // Every entry is followed by \r, so a result with one entry still ends
                            // in a separator until the trim below.
                            sb.Append('\r');
                        }
                    }
                }
            }
            if (sb.Length > 0)
            {
                // The last \r is dropped so that the lines are only separated, not terminated; an
                // empty result stays empty.
                sb.Length -= 1;
            }
            return sb.ToString();
        }
    }
}
