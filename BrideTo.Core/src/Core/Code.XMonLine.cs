using BrideTo.Data;

namespace BrideTo.Core;

internal partial class Code
{
    /// <summary>
    /// Symbol Check: XMonLine - Prefix instruction that starts monitoring of a function line.
    /// </summary>
    [DevStatus(X.XMonLine, "CodeBy: Jordan", "Done")]
    internal class XMonLine : Code
    {
        int Line;

        /// <summary>
        /// <see cref="XMonLine"/> tells the monitor that a new statement on <see cref="Line"/> begins.
        /// </summary>
        internal override void Exec(Apl apl)
        {
            // The monitor is told about the new line before the rest of the line's instructions
            // run.
            apl.mfnewstmt(Line);
        }

        internal XMonLine(int line)
        {
            Line = line;
        }

        public override string ToString()
        {
            return $"{X} : Start monitoring line [{Line}]";
        }

        internal override X X => X.XMonLine;

        /// <summary>
        /// As a prefix, this instruction runs ahead of the statement it monitors.
        /// </summary>
        internal override bool IsPrefix { get => true; }
    }
}
