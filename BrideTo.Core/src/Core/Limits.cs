/*
 * Holds process-wide switches and a logging limit as mutable statics, and the int range bounds as
 * double constants.
 */
namespace BrideTo.Core
{
    internal class Limits
    {
        internal static bool EnableMergeConst = true;
        internal static bool EnableHexX = true;
        internal static bool EnableHexR = true;
        internal static int MaxLogRefSi = 10;  // 0=none, Trace 4+5

        internal const double dMaxInt = int.MaxValue;   // 2_147_483_647
        internal const double dMinInt = int.MinValue;   // -2_147_483_648
    }
}
