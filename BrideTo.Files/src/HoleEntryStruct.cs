/*
 * Fixed 16-byte record holding two signed 64-bit values: HoleAddr at offset 0, then HoleLen at 8.
 */
using System.Runtime.InteropServices;

namespace BrideTo.Files
{
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    internal struct HoleEntryStruct
    {
        [FieldOffset(0)]
        internal long HoleAddr;
        [FieldOffset(8)]
        internal long HoleLen;
    }
}
