/*
 * Fixed-layout value types for the component file format and its parsed arguments. Digest and
 * DirectoryEntryStruct set explicit byte offsets, so their sizes match fixed-size records.
 */
using System;
using System.Runtime.InteropServices;

namespace BrideTo.Files
{
    /// <summary>
    /// Two 64-bit words at offsets 0 and 8 fill exactly the declared 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 16, CharSet = CharSet.Ansi)]
    unsafe struct Digest
    {
        [FieldOffset(0)]
        internal UInt64 word00;
        [FieldOffset(8)]
        internal UInt64 word01;
    }

    struct CmpAL
    {
        public UInt32 ca;  // ? 31:0] account  
        public Int32 cl;   // 63:32] lenstore  
        public Int32 rp;   // 95:64] cmptharow 
    }

    struct Cal
    {
        public UInt32 ca;  // ? 31:0] account  
        public Int32 cl;   // 63:32] lenstore  
    }

    struct Fspec
    {
        public Int32 fln;
        public String fn;
        public Int32 fslspecified;
        public UInt32 fsl;
        public Int32 fcn;
    }

    struct Frdci
    {
        public Int32 cuno;
        public Int32 cts;
    }

    /// <summary>
    /// Fields at offsets 0, 8, 12 and 16 end at byte 24, which matches DIRECTORYENTRYSTRUCTSIZE;
    /// changing a field width means changing that constant too.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = (Int32)CONSTS.DIRECTORYENTRYSTRUCTSIZE, CharSet = CharSet.Ansi)]
    unsafe struct DirectoryEntryStruct
    {
        [FieldOffset(0)]
        internal Int64 CompAddr;      // Address of component (file address)
        [FieldOffset(8)]
        internal UInt32 CompLen;       // Length of component 
        [FieldOffset(12)]
        internal UInt32 Owner;         // 4 Not used used; tie No actually
        [FieldOffset(16)]
        internal UInt64 Timestamp;     // 8 Save FileTime to support re-tie preservation.
    }
}
