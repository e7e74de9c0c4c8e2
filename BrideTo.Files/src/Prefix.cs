// APL File System Prefix structure
using System.Runtime.InteropServices;

namespace BrideTo.Files;

/// <summary>
/// Fixed 48-byte header read straight from disk. The explicit offsets of its eight fields must
/// match the on-disk layout.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal struct Prefix {
    [FieldOffset(0)]
    internal PREFIXGLITTER Glitter;

    [FieldOffset(4)]
    internal uint CompLen;

    [FieldOffset(8)]
    internal uint DataLen;

    [FieldOffset(12)]
    internal uint Component;

    [FieldOffset(16)]
    internal ulong TimeStamp;

    [FieldOffset(24)]
    internal ulong Transaction;

    [FieldOffset(32)]
    internal ulong Digest00;

    [FieldOffset(40)]
    internal ulong Digest01;

    public Prefix() {
        Glitter = PREFIXGLITTER.NoGlitter;
        CompLen = 0;
        DataLen = 0;
        Component = 0;
        TimeStamp = 0;
        Transaction = 0;
        Digest00 = 0;
        Digest01 = 0;
    }

    public Prefix(PREFIXGLITTER glitter, uint complen, uint datalen, uint component, ulong timestamp, ulong transaction,
        ulong digest00, ulong digest01) {
        Glitter = glitter;
        CompLen = complen;
        DataLen = datalen;
        Component = component;
        TimeStamp = timestamp;
        Transaction = transaction;
        Digest00 = digest00;
        Digest01 = digest01;
    }

    /// <summary>
    /// Fills this struct in place by viewing it as 48 bytes, so fields take host byte order. A
    /// short read is FsysReadFailure.
    /// </summary>
    public void ReadPrefix(FileStream fs, long address) {
        OS.ReadData(fs, MemoryMarshal.Cast<Prefix, byte>(MemoryMarshal.CreateSpan(ref this, 1)),
            address, 48u);
    }

    /// <summary>
    /// True only when glitter, component and timestamp match, CompLen equals totallen, and DataLen
    /// fits after the header. Example: a totallen of 148 allows a DataLen up to 100.
    /// </summary>
    public bool VerifyPrefix(PREFIXGLITTER glitter, uint totallen, uint component, ulong timestamp) {
        if (glitter != Glitter || totallen != CompLen || totallen - 48u < DataLen ||
            component != Component || timestamp != TimeStamp)
            return false;
        else
            return true;
    }
}
