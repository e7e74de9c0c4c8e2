/*
 * Handles )OUTPUT, which reads and sets the implicit output mode held in four interpreter flags.
 * The current mode is the first flag set, in the order ON, ERROR, STRICT, NOCALLBACK, with OFF
 * when none is set; with no argument it is printed after IS. A recognised word (any case) sets
 * exactly its own flag and clears the other three, then WAS and NOW are printed. Any other word
 * throws ArgumentError before a flag changes.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    partial class Cmd
    {
        [DevStatus(SysCmd.Output, "CodeBy: Robin", "Done")]
        private void OnOutput()
        {
            string wasValue;
            // The order matters only if several flags were set elsewhere; for example, with both
            // On and Strict set, the mode reads as ON.
            if (Apl.IsImplicitOutputOn)
                wasValue = "ON";
            else if (Apl.IsImplicitOutputError)
                wasValue = "ERROR";
            else if (Apl.IsImplicitOutputStrict)
                wasValue = "STRICT";
            else if (Apl.NoCallbackOutput)
                wasValue = "NOCALLBACK";
            else
                wasValue = "OFF";

            if (Args.Length == 0)
            {
                Out($"IS {wasValue}");
                return;
            }
            string value = Args.ToString().ToUpper();

            // Every case writes all four flags, so afterwards at most one of them is true.
            switch (value)
            {
                case "ON":
                    Apl.IsImplicitOutputOn = true;
                    Apl.IsImplicitOutputError = false;
                    Apl.IsImplicitOutputStrict = false;
                    Apl.NoCallbackOutput = false;
                    break;
                case "OFF":
                    Apl.IsImplicitOutputOn = false;
                    Apl.IsImplicitOutputError = false;
                    Apl.IsImplicitOutputStrict = false;
                    Apl.NoCallbackOutput = false;
                    break;
                case "ERROR":
                    Apl.IsImplicitOutputOn = false;
                    Apl.IsImplicitOutputError = true;
                    Apl.IsImplicitOutputStrict = false;
                    Apl.NoCallbackOutput = false;
                    break;
                case "STRICT":
                    Apl.IsImplicitOutputOn = false;
                    Apl.IsImplicitOutputError = false;
                    Apl.IsImplicitOutputStrict = true;
                    Apl.NoCallbackOutput = false;
                    break;
                case "NOCALLBACK":
                    Apl.IsImplicitOutputOn = false;
                    Apl.IsImplicitOutputError = false;
                    Apl.IsImplicitOutputStrict = false;
                    Apl.NoCallbackOutput = true;
                    break;
                default:
                    throw new ArgumentError("");
            }

            Out($"WAS {wasValue}");
            // NOW echoes the upper-cased argument rather than reading the flags back.
            Out($"NOW {value}");
        }
    }
}
