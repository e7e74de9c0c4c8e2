/*
 * Handles )FNS, )VARS and )NAMES, which list the names of functions (class 3), variables (class 2)
 * or both. The names come from the current workspace or from a file named after '@'. Quad.NlGuts
 * supplies them, they are sorted ordinally, and any patterns left in the argument filter them
 * before DisplayNames prints them in columns that fit ⎕PW.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.FnsVars, "CodeBy: Dana", "Done")]
        #region )FNS  - list functions
        void OnFnsVars()
        {
            Apl arg0;
            string errors;

            // This must run before the patterns are parsed, because LoadArgWs cuts the '@' part
            // out of Args.
            arg0 = LoadArgWs(out errors);

            var names = Array.Empty<string>();

            if (CmdName == "fns")
            {
                names = Quad.NlGuts(arg0, null, new Aval(3), 0);
            }
            else if (CmdName == "vars")
            {
                names = Quad.NlGuts(arg0, null, new Aval(2), 0);
            }
            else if (CmdName == "names")
            {
                names = Quad.NlGuts(arg0, null, new Aval(2, 3), 0);
            }
            else
            {
                IncorrectCommand();
                return;
            }
            // Read errors from a workspace taken from file are shown before the listing.
            if (errors != null)
            {
                Apl.OnOutput(errors.TrimEnd('\r'));
            }

            List<System.Text.RegularExpressions.Regex> patterns;
            bool hasWildCardOrRegex;

            patterns = Util.ParseNamePatterns(Args.Substring(0), out hasWildCardOrRegex);
            // A pattern given without any wildcard or regex triggers the hint, but the patterns
            // are still applied below.
            if (patterns != null && !hasWildCardOrRegex)
            {
                Error("HINT: Use Wildcard or Regex expressions (such as '*ing' or '[GgSs]et.*')");
            }

            var listOfNames = names.ToList();
            listOfNames.Sort(StringComparer.Ordinal);        // Similar to ⎕NL except returns a vector not matrix.

            DisplayNames(listOfNames, patterns);

            return;
        }
        #endregion
    }
}
