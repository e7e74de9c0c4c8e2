/*
 * Handles )LIB, )FLIB and )WSLIB, which ask LegacyFiles.LibCmd for a listing, and )LIBS, which
 * takes Quad.LIBS. Both results are character matrices that Dplynl lays out as text fitting ⎕PW,
 * one name per matrix row, filling each column from top to bottom. Unlike Cmd.DisplayNames, it
 * keeps trailing blanks and ends lines with AppendNL, and it returns the text rather than printing
 * it.
 */
using System.Text;

using BrideTo.Data;
using BrideTo.Data.Extensions;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Lib, "CodeBy: Robin", "Done")]
        #region System command )LIB - throw the ball to the host

        void OnLib()
        {
            char libType;
            if (CmdName == "lib")
            {
                libType = 'L'; // in WSPATH;
            }
            else if (CmdName == "flib")
            {
                libType = 'f'; // in filesys outside of ws path
            }
            else
            {
                // Any other name that reaches here is wslib.
                libType = 'w'; // both kinds;
            }

            Aval result = Apl.LegacyFiles.LibCmd(Args, libType);
            // A null result ends the command without output.
            if (result == null)
                return;

            string res = Dplynl(result, Apl.QuadPW);

            if (res.Length > 0)
                Out(res);
        }
        #endregion

        [DevStatus(SysCmd.Libs, "CodeBy: Robin", "Done")]
        #region )LIBS - ask host for a list of LIBs
        void OnLibs()
        {
            if (Args.Length > 0)
            {
                IncorrectCommand();
                return;
            }

            Aval res = Quad.LIBS(Apl);

            // In case there was an attn, do not output anything else.
            if (res.Nelm == 0)
                return;

            Out(Dplynl(res, Apl.QuadPW));
        }

        /// <summary>
        /// Shape[0] is the number of names and Shape[1] their padded width, so a rank-2 argument is
        /// expected. An argument with no elements gives an empty string.
        /// </summary>
        internal static string Dplynl(Aval arg, int quadPW)
        {
            if (arg.Nelm == 0) return "";

            Chars chars;

            DT argType = arg.Type;
            if (argType == DT.Zc)
                chars = new Chars(arg.ZcValues);
            else
                chars = new Chars(arg.CharValues);

            int rows, cols, part, prts, left, stride, src;

            rows = arg.Shape[0];
            cols = arg.Shape[1];
            part = prts = left = stride = 0;

            // One line is enough when every name plus two blanks fits. For example, 3 names of
            // width 5 need 21 characters, which fits 80, and they come out trimmed on a single
            // line, each followed by two blanks.
            if (rows * (cols + 2) <= quadPW)
            {
                prts = 1;
            }
            else
            {
                // For example, quadPW 20, width 4 and 10 rows give part = 22/6 = 3 names per line
                // and prts = 12/3 = 4 lines. Part is then rebalanced to 13/4 = 3, left = 12 - 10 =
                // 2 lines are one name short, and stride = 16 characters, which is four rows down
                // the column.
                part = (quadPW + 2) / (cols + 2);
                if (part < 1) part = 1;

                prts = (rows + part - 1) / part;
                if (prts < 1) prts = 1;

                part = (rows + prts - 1) / prts;
                left = prts * part - rows;

                stride = cols * prts;
            }

            var sb = new StringBuilder();
            src = 0;

            if (prts == 1)
            {
                // Rows is lowered once here and once per pass, so the loop runs exactly once per
                // original row.
                rows--;
                while (rows >= 0)
                {
                    rows--;

                    // skip trailing blanks
                    int end = src + cols;
                    while (chars[--end] == ' ') ;

                    int pos = src;

                    // skip leading blanks
                    while (chars[pos] == ' ') pos++;

                    // write characters
                    while (pos <= end)
                        sb.Append(chars[pos++]);

                    // second level indentation
                    for (var brk = 0; brk < 2; ++brk)
                    {
                        sb.Append(' ');
                    }

                    src += cols;
                }
            }
            else
            {
                int dst;
                int pos;
                int brk;

                // Each pass writes one line, and names are written at full padded width. In the
                // example, the first two lines hold rows 0,4,8 and 1,5,9. After that part drops to
                // 2, so the last two lines hold 2,6 and 3,7.
                while (prts-- > left)
                {
                    dst = src;

                    for (int col = 0; col < part; ++col)
                    {
                        pos = dst;
                        brk = cols;
                        while (--brk >= 0)
                            sb.Append(chars[pos++]);
                        // second level indentation
                        for (brk = 0; brk < 2; ++brk)
                        {
                            sb.Append(' ');
                        }

                        // The stride jumps to the same position in the next column, prts rows
                        // further down the matrix.
                        dst += stride;
                    }

                    sb.AppendNL();

                    src += cols;

                    if (prts == left)
                    {
                        left = 0;
                        --part;
                    }
                }
                sb.Length--;     //Because there is no return character at the end.
            }

            return sb.ToString();
        }
        #endregion
    }
}
