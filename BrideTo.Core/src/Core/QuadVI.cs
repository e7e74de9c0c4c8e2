/*
 * Returns one boolean per blank-separated item of the right argument, true where the item scans as
 * a number. The left argument is ignored.
 */
using BrideTo.Data;

using OldAval = BrideTo.Data.Aval;

namespace BrideTo.Core;

internal partial class Quad
{
    [DevStatus(Q.VI, "CodeBy: Lee", "Done")]
    internal static Aval VI(Apl apl, Aval left, Aval right)
    {
        int num_items = ViFiSub(right);

        if (num_items == 0)
        {
            return new Aval(DT.Bool, 0);
        }

        Aval result = new Aval(DT.Bool, num_items);

        BoolArray results = result.BoolValues;

        int resultIndex = 0;

        double dum = 0;

        int idum = 0;

        int i = 0;
        Chars chars = right.GetChars(false, false);
        while (--num_items >= 0)
        {
            while (chars[i] == ' ') i++; // skip leading spaces
            // An item counts only if ScanNum succeeds and stops at a blank or at the end, so text
            // such as 3x is false. A failed item is skipped up to its next blank so the following
            // pass starts at a separator.
            if (ScanNum(apl, chars, ref i, ref dum, ref idum, false, true) != 0
                && (i >= chars.Length || chars[i] == ' '))
            {
                results[resultIndex] = true;
            }
            else
            { // skip to next blank space
                results[resultIndex] = false;
                while (i < chars.Length && !(chars[i] == ' ')) i++;
            }
            resultIndex++;
        }
        return result;
    }
}
