/*
 * dMaxInt and dMinInt hold the 32-bit int range as doubles; the three Enable flags are mutable
 * static switches.
 */
using System.Text.Json;

namespace BrideTo.Data
{
    class DataLimits
    {
        internal const double dMaxInt = 2147483647;
        internal const double dMinInt = -2147483648;
        internal static bool EnableMergeConst = true;
        internal static bool EnableHexX = true;
        internal static bool EnableHexR = true;
    }
}
