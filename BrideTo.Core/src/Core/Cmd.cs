/*
 * Dispatches system commands. Exec splits the command name from its arguments, matches the name
 * against a table of CmdNode entries built once by Init, and calls the handler. Handlers live in
 * the partial files and read shared per-call state: CmdName, AltIndex, Args and ArgIndex. Names
 * may be shortened to four or more letters, and the first node that matches in table order wins.
 * The argument helpers walk Args with ArgIndex as a cursor, and the display helpers print name
 * lists in columns that fit ⎕PW.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

using BrideTo.Base;
using BrideTo.Data;
using BrideTo.Files;

namespace BrideTo.Core
{
    partial class Cmd
    {
        /// <summary>
        /// There is one member per handler. DevComp_SysCmd_Filter looks for the method named On
        /// plus the member name, so renaming either side breaks the link, and that is reported as
        /// an error in the display name.
        /// </summary>
        [DevComp("System Commands", null, true, -1, typeof(Cmd))]
#pragma warning disable CS0419 // Ambiguous reference in cref attribute
        internal enum SysCmd
        {
            Break,      // trigger the debugger
            Clear,      // Clear variables and fn
            ChDir,      // change current working directory
            Check,      // Automatic validation and reflow of workspace
            Cmd,
            Copy,       // Copy from workspace - do not overwrite existing objects.
            Crash,      // Intentional interpreter failure
            Debug,      // Automatic entry to debia mode
            Drop,
            Edit,       // Edit function in a popup window
            Edss,       // Edit string session
            Erase,      // Erase global variables and functions
            Evlevel,    // Evaluation level
            FnsVars,
            Frisk,      // Search for and possibly repair workspace consistency errors
            Help,       // Luanch a help file
            Lib,        // List the library workspaces provided by this host
            Libs,       // List the library workspaces provided by this host
            Load,       // Load workspace
            MkDir,      // make directory (Win32 mkdir)
            Off,        // Sign off
            Output,     // Controls output of the uneaten stack at the end of evaluation (including λENT)
            Pack,       // Garbage collection
            Ports,
            Reset,      // Releases all unheld resources
#pragma warning restore CS0419 // Ambiguous reference in cref attribute
            RmDir,      // remove directory (Win32 rmdir)
            Save,       // Save in workspace
            Si,
            Store,
            Symbols,
            Tempdir,
            [DevItem(DevSkip.This)]
            Test,
            Trace,
            WReset,
            Wsid,       // get/set workspace id
            Wsname,     // get/set workspace name
            Wssize,     // get workspace size
            Wsts,       // get workspace timestamp
            Profile,
        }
#pragma warning restore CS0612 // Type or member is obsolete

        #region Member data

        internal delegate void Action();
        /// <summary>
        /// This is the shortest abbreviation Compare accepts; shorter names must match exactly. For
        /// example, )SYM is refused, but )SYMB runs OnSymbols.
        /// </summary>
        private const int MatchLen = 4;

        private Apl Apl { get; }
        /// <summary>
        /// Holds the lower-cased name as typed until a node matches, then the full node name, so
        /// handlers switch on full names such as pcopy even when )PCOP was typed.
        /// </summary>
        private string CmdName { get; set; }
        /// <summary>
        /// Gives the position of the matched name in its Add list; for example, cd under OnChDir
        /// gives 1.
        /// </summary>
        private int AltIndex { get; set; }
        /// <summary>
        /// After Exec, holds the trimmed argument text without the command name.
        /// </summary>
        private Chars Args { get; set; }
        /// <summary>
        /// Acts as the cursor into Args for the token helpers; Exec resets it to 0 before each
        /// dispatch.
        /// </summary>
        private int ArgIndex { get; set; }

        private List<CmdNode> Nodes { get; set; }
        #endregion

        #region Static functions

        /// <summary>
        /// Builds a display name for one SysCmd value. It constructs a throwaway Cmd with no Apl,
        /// fills its table and reads only Nodes, so no handler runs. For example, SysCmd.FnsVars
        /// finds OnFnsVars under fns, vars and names, and yields )FNS and )VARS and )NAMES via
        /// Cmd.OnFnsVars().
        /// </summary>
        internal static void DevComp_SysCmd_Filter(DevItemAttribute item, int value)
        {
            SysCmd cmd = (SysCmd)value;

            StringBuilder sb = new StringBuilder();
            sb.Append("SysCmd.**" + cmd.ToString() + "**");

            string methodName = "On" + cmd.ToString();

            // find the Cmd that implements this SysCmd

            var cmds = new Cmd(null);
            cmds.Init();

            List<CmdNode> nodes = new();
            foreach (var node in cmds.Nodes)
            {
                // Matching is by method name, so every alias of a handler is collected in table
                // order.
                if (node.Action.Method.Name == methodName)
                {
                    nodes.Add(node);
                }
            }

            // A SysCmd with no handler is logged and flagged in the display name instead of
            // throwing.
            if (nodes.Count == 0)
            {
                string sDef = $"Didn't find CmdNode definition for SysCmd.{cmd}";
                DevUtil.LogError(item, sDef);
                sb.Append(": ***ERROR*** " + sDef);
            }
            else
            {
                sb.Append(" implements ");
                foreach (var node in nodes)
                {
                    sb.Append($"**`){node.Name.ToUpper()}`** and ");
                }
                sb.Length -= 5;         // remove trailing " and "
                sb.Append($" via **`Cmd.{nodes[0].Action.Method.Name}()`**");
            }

            item.DisplayName = sb.ToString();
        }
        #endregion

        #region Constructor

        internal Cmd(Apl apl)
        {
            Apl = apl;
        }
        #endregion

        #region Execution control and Init

        /// <summary>
        /// Fills the dispatch table, and the order matters because Exec takes the first node that
        /// Compare accepts. For example, )CSAV reaches csave rather than csaveover, since csave is
        /// added first. Each alias gets its list position as AltIndex.
        /// </summary>
        private void Init()
        {
            Nodes = new List<CmdNode>();
            Add(OnBreak, "break");
            Add(OnChDir, "chdir", "cd");
            Add(OnCheck, "check");
            Add(OnClear, "clear");
            Add(OnCmd, "cmd", "cmda");
            Add(OnCopy, "copy", "pcopy", "wcopy", "wpcopy");
            Add(OnCrash, "crash");
            Add(OnDebug, "debug");
            Add(OnDrop, "drop");
            Add(OnEdit, "edit", "ed");
            Add(OnEdss, "edss");
            Add(OnErase, "erase");
            Add(OnEvlevel, "evlevel");
            Add(OnFnsVars, "fns", "vars", "names");
            Add(OnFrisk, "frisk");
            Add(OnHelp, "help");
            Add(OnLib, "lib", "wslib", "flib");
            Add(OnLibs, "libs");
            Add(OnLoad, "xload", "xlaod", "load", "laod", "wload", "wxload");
            Add(OnMkDir, "mkdir", "md");
            Add(OnOff, "off");
            Add(OnOutput, "output");
            Add(OnPack, "pack");
            Add(OnProfile, "pro", "profile");
            Add(OnPorts, "ports");
            Add(OnReset, "reset", "sic");
            Add(OnRmDir, "rmdir", "rd");
            Add(OnSave, "save", "psave", "rsave", "saveover", "saveup", "csave", "csaveover");
            Add(OnSi, "si", "sinl");
            Add(OnStore, "store", "pstore");
            Add(OnSymbols, "symbols");
            Add(OnTempdir, "tempdir");
            Add(OnTest, "test");
            Add(OnTrace, "trace");
            Add(OnWReset, "wreset", "wsic");
            Add(OnWsid, "wsid");
            Add(OnWsname, "wsname");
            Add(OnWsts, "wsts");
            Add(OnWssize, "wssize");
        }

        /// <summary>
        /// Builds the table on first use, takes the leading letters as the command name, and
        /// dispatches to the first matching node. Any failure to match prints INCORRECT COMMAND,
        /// and nothing is thrown from here.
        /// </summary>
        internal void Exec(Chars cmd)
        {
            if (Nodes == null)
            {
                Init();
            }
            int i = 0;
            Args = new Chars(cmd, 0).TrimWhite();
            ArgIndex = 0;

            while (char.IsLetter(Args[i])) ++i;

            CmdName = Args.Substring(0, i).ToLower();

            // Only end of text, a blank or a tab may follow the name. With )SAVE1, the name stops
            // at '1', no case applies, and the command is rejected.
            switch (Args[i])
            {
                case '\0':
                case ' ':
                case '\t':
                    // The name is removed here, so handlers see only the argument text in Args.
                    Args.Drop(i).TrimWhite();
                    foreach (var node in Nodes)
                    {
                        if (Compare(node))
                        {
                            CmdName = node.Name;
                            AltIndex = node.AltIndex;
                            // CmdName and AltIndex are set before the handler runs, and returning
                            // here skips the INCORRECT COMMAND below.
                            node.Action();
                            return;
                        }
                    }
                    break;
            }

            IncorrectCommand();
        }

        /// <summary>
        /// Adds one name with AltIndex 0. Unlike the params overload, it does not lower-case the
        /// name, so a name with capitals could never equal the lower-cased CmdName.
        /// </summary>
        internal void Add(string name, Action action)
        {
            Nodes.Add(new CmdNode(name, 0, action));
        }

        /// <summary>
        /// Adds one node per alias, lower-cased, with its index as AltIndex, and all of them share
        /// the same handler.
        /// </summary>
        internal void Add(Action action, params string[] names)
        {
            for (int i = 0; i < names.Length; ++i)
            {
                Nodes.Add(new CmdNode(names[i].ToLower(), i, action));
            }
        }

        /// <summary>
        /// Accepts an exact match, or a CmdName of at least MatchLen letters that is a prefix of
        /// the node name. For example, SAVEO picks saveover, while SAVEOVERX is longer than the
        /// name and fails.
        /// </summary>
        private bool Compare(CmdNode node)
        {
            string name = node.Name;

            if (name == CmdName) return true;

            int len = CmdName.Length;
            if (len > name.Length || len < MatchLen) return false;

            return name.Substring(0, len) == CmdName;
        }
        #endregion

        #region Arg processing

        /// <summary>
        /// Consumes the next token by moving ArgIndex past it and past the white space after it.
        /// </summary>
        string GetToken()
        {
            string token = PeekToken(out int next);
            ArgIndex = next;

            return token;
        }

        /// <summary>
        /// Returns the next white-space-delimited token without moving ArgIndex. It sets next to
        /// the index after the token and its trailing white space, so a caller can commit the
        /// token. It gives an empty string when only white space remains.
        /// </summary>
        string PeekToken(out int next)
        {

            next = ArgIndex;
            Args.SkipWhite(ref next);

            int start = next;
            while (next < Args.Length && !char.IsWhiteSpace(Args[next])) ++next;

            string token = Args.Substring(start, next - start);
            Args.SkipWhite(ref next);

            return token;
        }

        string PeekToken()
        {
            return PeekToken(out int _);
        }

        /// <summary>
        /// True only when the next token parses as an int; the token is not consumed.
        /// </summary>
        bool IsNum
        {
            get
            {
                string token = PeekToken();
                if (0 == token.Length) return false;

                return int.TryParse(token, out int _);
            }
        }

        /// <summary>
        /// Consumes the token only when it parses. On failure ArgIndex stays where it was and n is
        /// 0, so the token is still there for IsMore.
        /// </summary>
        bool GetNum(out int n)
        {
            string token = PeekToken(out int next);
            if (token.Length > 0 && int.TryParse(token, out n))
            {
                ArgIndex = next;
                return true;
            }

            n = 0;
            return false;
        }

        /// <summary>
        /// Returns everything from the cursor on, without leading white space, and moves the cursor
        /// to the end, so IsMore is false afterwards.
        /// </summary>
        Chars GetRest()
        {
            int next = ArgIndex;
            Args.SkipWhite(ref next);
            ArgIndex = Args.Length;

            return Args.SubChars(next);
        }

        /// <summary>
        /// True when any non-white text remains after ArgIndex; handlers use it to reject extra
        /// arguments.
        /// </summary>
        bool IsMore
        {
            get
            {
                int i = ArgIndex;
                Args.SkipWhite(ref i);
                return i < Args.Length;
            }
        }

        bool IsDone => !IsMore;

        #endregion

        #region Generic error and state

        /// <summary>
        /// Only prints the message; it neither throws nor stops the caller, so each caller returns
        /// by itself after calling it.
        /// </summary>
        private void Error(string msg)
        {
            Apl.OnOutput(msg);
        }

        private void IncorrectCommand()
        {
            Error("INCORRECT COMMAND");
        }
        #endregion

        #region Display functions

        /// <summary>
        /// With null patterns every name is shown; otherwise only names that Util.IsMatch accepts
        /// are shown.
        /// </summary>
        private void DisplayNames(IEnumerable<string> names, List<Regex> patterns)
        {
            if (patterns != null)
            {
                var selectedNames = new List<string>();

                foreach (var name in names)
                {
                    if (Util.IsMatch(name, patterns))
                    {
                        selectedNames.Add(name);
                    }
                }

                // The cast steers the call to the single-argument IEnumerable overload.
                DisplayNames((IEnumerable<string>)selectedNames.ToArray());
            }
            else
            {
                DisplayNames(names);
            }
        }

        private void DisplayNames(IEnumerable<string> names)
        {
            // The names become a character matrix, one row per name, for the column layout below.
            DisplayNames(Aval.MakeCharMat(names, true));
        }

        /// <summary>
        /// Lays a rank-2 character matrix out in columns that fit ⎕PW, using the same arithmetic as
        /// Dplynl. It prints nothing when AttnCount is above zero or when the built text is empty.
        /// </summary>
        private void DisplayNames(Aval names)
        {
            if (Apl.AttnCount > 0) return;

            System.Diagnostics.Debug.Assert(names.Type == DT.Zc || names.Type == DT.Char,
                "Cmd.DisplayNames expected arg.Type == DT.Zc || arg.Type == DT.Char");
            System.Diagnostics.Debug.Assert(names.Rank == 2,
                "Cmd.DisplayNames expected arg.Rank == 2");

            char[] chars = names.AsChar();

            int nrows = names.Shape[0];
            int width = names.Shape[1];

            int prts = 0;
            int cols = 0;
            int left = 0;
            int stride = 0;

            int pw = Apl.QuadPW;

            // For example, pw 20, width 4 and 10 names overflow, since 60 > 20. That gives cols =
            // 22/6 = 3, prts = 12/3 = 4 lines, cols rebalanced to 13/4 = 3, left = 2 and stride =
            // 16, which is four names down the matrix.
            if (nrows * (width + 2) <= pw)
            {
                prts = 1;
            }
            else
            {
                cols = (pw + 2) / (width + 2);
                if (cols < 1) cols = 1;

                prts = (nrows + cols - 1) / cols;
                if (prts < 1) prts = 1;

                cols = (nrows + prts - 1) / prts;
                left = prts * cols - nrows;

                stride = width * prts;
            }

            StringBuilder sb = new StringBuilder();
            int src = 0;

            if (prts == 1)
            {
                while (--nrows >= 0)
                {
                    int pos = src;

                    // skip trailing blanks
                    int end = src + width;
                    while (chars[--end] == ' ') ;

                    // skip leading blanks
                    while (chars[pos] == ' ')
                        ++pos;

                    // write characters
                    while (pos <= end)
                        sb.Append(chars[pos++]);

                    // second level indentation
                    for (int brk = 0; brk < 2; ++brk)
                        sb.Append(' ');

                    src += width;
                }

                // On a single line, this drops the two separator blanks after the last name.
                LegacyTrim();
            }
            else
            {
                // In the example, the first two lines hold names 0,4,8 and 1,5,9. When prts
                // reaches left, cols drops to 2, so the last two lines hold 2,6 and 3,7.
                while (prts-- > left)
                {
                    int dst = src;

                    for (int col = 0; col < cols; ++col)
                    {
                        int pos = dst;
                        int brk = width;

                        while (--brk >= 0)
                            sb.Append(chars[pos++]);

                        // second level indentation
                        for (brk = 0; brk < 2; ++brk)
                            sb.Append(' ');

                        dst += stride;
                    }

                    // Each line is trimmed before its '\r', so padded names at the end of a line
                    // leave no trailing blanks.
                    LegacyTrim();
                    sb.Append('\r');

                    src += width;

                    if (prts == left)
                    {
                        left = 0;
                        --cols;
                    }
                }

                //Because there is no return character at the end.
                if (sb.Length > 0)
                    sb.Length -= 1;
            }

            if (sb.Length > 0)
            {
                Apl.OnOutput(sb.ToString());
            }

            void LegacyTrim()
            {
                while (sb.Length > 0)
                {
                    if (sb[sb.Length - 1] != ' ') return;
                    sb.Length--;
                }
            }
        }

        #endregion

        #region ApplyOption

#pragma warning disable CS0612 // Type or member is obsolete
        /// <summary>
        /// Looks for '@' in Args. The text after it names a workspace file, and Args is cut back to
        /// the text before it, so callers parse only their own arguments. It returns the read
        /// workspace with any read errors, or the current Apl with errors null when there is no '@'
        /// or nothing follows it. A file that doesn't exist throws WsNotFound.
        /// </summary>
        internal Apl LoadArgWs(out string errors)
        {
            char c;
            int i = 0;
            while ((c = Args[i]) != 0)
            {
                if (c == '@')
                {
                    string wsFilePath = Apl.NormalizeWsName(Args.Substring(i + 1), true, true);
                    // Args is cut before the path is checked, so even an empty path after '@' is
                    // removed from the arguments.
                    Args = Args.SubChars(0, i).TrimWhite();
                    if (wsFilePath.Length == 0)
                    {
                        break;
                    }
                    if (!System.IO.File.Exists(wsFilePath))
                    {
                        throw new WsNotFound(wsFilePath);
                    }

                    var lib = WsMgr.Read(wsFilePath, out errors);
                    // If the symbol table of the read workspace has no Apl set, it is pointed at
                    // the read workspace itself.
                    if (lib.SymTab.Apl == null)
                    {
                        lib.SymTab.Apl = lib;
                    }
                    // Tells the user which file the names come from, showing its WSID and the time
                    // it was last saved.
                    Apl.OnOutput($@"FROM WS ""{Apl.GetWsid(wsFilePath, true)}"" LAST SAVED {Apl.FormatTs(lib.WsTs)}");
                    return lib;
                }
                i++;
            }
            errors = null;
            return Apl;
        }
#pragma warning restore CS0612 // Type or member is obsolete


        #endregion

        internal void Out(string output)
        {
            Apl.OnOutput(output);
        }

        /// <summary>
        /// Joins the parts with no separator before printing; for example, Out("IS ", name) prints
        /// IS followed by the name.
        /// </summary>
        internal void Out(params string[] output)
        {
            Apl.OnOutput(string.Concat(output));
        }
    }
}
