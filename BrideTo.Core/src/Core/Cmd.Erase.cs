/*
 * Handles )ERASE. It splits the argument text on white space, parses each word as a name, and
 * erases the name when it has a value. Words that don't parse, have no value or fail to erase are
 * gathered and printed on one line after NOT ERASED:. Nothing is printed when every word succeeds.
 */
using System.Collections.Generic;
using System.Text;

using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Erase, "CodeBy: Dana", "Done", "Need to resolve some **FIXME** item(s)")]
        #region )ERASE - erase names
        void OnErase()
        {
            List<string> names = null;

            int i = 0;
            int n = Args.Length;

            while (i < n)
            {
                Args.SkipWhite(ref i);

                if (i < n)
                {
                    int start = i;

                    while (i < n && !Parser.IsWhite(Args[i])) ++i;

                    Sym sym = Apl.ParseName(Args.SubChars(start, i - start), ParseNameFlags.Normal);

                    // On success the word is not recorded. The outer loop resumes at i, which is
                    // already past the word.
                    if (sym != null && sym.HasValue && sym.Erase())
                        continue;

                    names = names ?? new List<string>();
                    names.Add(Args.Substring(start, i - start));
                }
            }
            // No failures means no output. For example, )ERASE A B with B undefined prints NOT
            // ERASED: B.
            if (names == null) return;

            var sb = new StringBuilder();
            sb.Append("NOT ERASED:");

            foreach (string name in names)
            {
                sb.Append(" " + name);
            }

            Apl.OnOutput(sb.ToString());
        }
        #endregion
    }
}
