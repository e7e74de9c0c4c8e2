/*
 * Monadic ⎕SI with options. The right argument's items are scanned in order: character items add
 * display flags, and integer items fill skip, count and width by position. SiBuilder then renders
 * the stack as a character matrix.
 */
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
	[DevStatus(Q.SIX, "CodeBy: Lee", "Done", "Experimental feature", "Need to do documentation", "TestBy: Ray")]

        internal static Aval SIX(Apl apl, Aval left, Aval right)
        {
            // Any left argument is a ValenceError, since only the monadic form exists.
            if (left != null)
                ValenceError.Throw();

            // Immediate-execution lines and code are always shown, and option letters can only add
            // flags.
            var mode = SiMode.ShowImm | SiMode.ShowCode;
            var skip = 0;
            var count = 0;
            var width = 100;
            var numberIndex = 0;

            for (var i = 0; i < right.Nelm; i++)
            {
                var item = right.Pick(i);
                if (item.IsChar())
                {
                    foreach (var ch in item.GetString())
                    {
                        // Letters are case-insensitive. L adds locals, S adds locals plus shadows,
                        // and G adds globals. Any other letter is a DomainError, so 'lx' fails.
                        switch (char.ToUpper(ch))
                        {
                            case 'L':
                                mode |= SiMode.ShowLocals;
                                break;

                            case 'S':
                                mode |= SiMode.ShowLocals | SiMode.ShowShadows;
                                break;

                            case 'G':
                                mode |= SiMode.ShowGlobals;
                                break;

                            default:
                                throw new DomainError("");
                        }
                    }
                }
                else
                {
                    foreach (int number in item.AsInt())
                    {
                        if (number < 0)
                            throw new DomainError("");

                        // numberIndex counts integers across all numeric items, so (2 5) 80 and 2
                        // 5 80 both give skip 2, count 5 and width 80. A fourth integer is a
                        // LengthError.
                        switch (numberIndex++)
                        {
                            case 0:
                                skip = number;
                                break;

                            case 1:
                                count = number;
                                break;

                            case 2:
                                width = number;
                                // Widths below 40 are raised rather than rejected, so 10 becomes
                                // 40.
                                if (width < 40)
                                    width = 40;
                                break;

                            default:
                                throw new LengthError("");
                        }
                    }
                }
            }

            var siStack = new SiBuilder(apl).Build(mode, skip, count, width, false);
            return Aval.MakeCharMat(siStack);
        }
    }
}
