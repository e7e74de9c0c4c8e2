/*
 * Converts between single-byte character codes held in an Aval and 32-bit code points through the
 * lookup tables in a Translate8Bit. Set must run first: it coerces the Aval to DT.Zc when its type
 * differs and keeps it as the store that the other methods read and write. CopyToUcs4 indexes
 * toUcs directly by each byte, while CopyFromUcs4 binary-searches the sorted fromUcs list and
 * takes the matching to8Bit entry. Each direction therefore produces exactly one output per input,
 * and both count methods return the input length.
 */
using System;
using System.Runtime.CompilerServices;
using BrideTo.Data;

namespace BrideTo.Core;

internal static class SerCoreExtensions
{
    /// <summary>
    /// Casts the Ser's Root to Apl; a Root of any other type throws InvalidCastException.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static Apl Apl(this Ser a) => (Apl)a.Root;
}

internal class UCS_8Bit
{
    internal Type ValueType => typeof(byte);
    public DT AvalCode => DT.Zc;
    public byte Untranslateable => 0x01;
}

internal struct Translate8Bit
{
    internal uint[] toUcs;
    internal int n8Bit;
    internal uint[] fromUcs;
    internal byte[] to8Bit;
    internal byte untranslateable;
    /// <summary>
    /// toUcs is indexed by the byte itself, so it needs an entry for every byte value that can
    /// occur.
    /// </summary>
    internal uint XlateToUcs4(byte b) => toUcs[b];

    /// <summary>
    /// Binary search over the first n8Bit entries of fromUcs, which must be ascending, with to8Bit
    /// as the parallel result column. Example: with fromUcs {65, 66, 200}, n8Bit 3 and ucs 200, mid
    /// starts at 1; 200 &gt; 66 sets left to 1, mid 2 matches, and to8Bit[2] is returned. A miss
    /// returns untranslateable.
    /// </summary>
    internal byte XlateFromUcs4(uint ucs)
    {
        int left = 0;
        int right = left + n8Bit;
        int mid = left + (right - left) / 2;
        while (ucs != fromUcs[mid] && left + 1 != right)
        {
            if (ucs < fromUcs[mid])
            {
                right = mid;
            }
            else
            {
                left = mid;
            }
            mid = left + (right - left) / 2;
        }
        return ucs == fromUcs[mid] ? to8Bit[mid] : untranslateable;
    }
}

internal class UcsConverter_8Bit : UCS_8Bit, UcsConverter
{
    protected Aval store;
    protected Translate8Bit _8Bit;

    internal UcsConverter_8Bit(Translate8Bit t8Bit) => _8Bit = t8Bit;

    public bool Set(Aval av)
    {
        if (av.Type != this.GetAvalcode()) av.Coerce(new DTX(this.GetAvalcode(), 0));
        store = av;
        return true;
    }

    public int CountUcs4(ref UcsConverter ppThis) => store.Nelm;

    public int CopyToUcs4(uint[] pUcs)
    {
        int untranslated = 0;
        int outIndex = 0;
        if (store.Type == DT.Zc)
        {
            int inIndex = 0;
            byte[] zcValues = store.ZcValues;
            int length = zcValues.Length;
            while (inIndex < length)
            {
                int current = inIndex;
                int next = current + 1;
                uint ucs4 = _8Bit.XlateToUcs4(zcValues[current]);
                if (ucs4 == UcsTranslateTables.Untranslateable) ++untranslated;
                pUcs[outIndex++] = ucs4;
                inIndex = next;
            }
        }
        else if (store.Type == DT.Char)
        {
            int inIndex = 0;
            char[] charValues = store.CharValues;
            int length = charValues.Length;
            while (inIndex < length)
            {
                int current = inIndex;
                int next = current + 1;
                uint ucs4 = _8Bit.XlateToUcs4(Chars.ToZc(charValues[current]));
                if (ucs4 == UcsTranslateTables.Untranslateable) ++untranslated;
                pUcs[outIndex++] = ucs4;
                inIndex = next;
            }
        }
        else if (store.Type == DT.Int)
        {
            int inIndex = 0;
            int[] intValues = store.IntValues;
            int length = intValues.Length;
            while (inIndex < length)
            {
                int current = inIndex;
                int next = current + 1;
                // The cast keeps the low 8 bits in an unchecked context, so 300 is looked up as
                // 44.
                uint ucs4 = _8Bit.XlateToUcs4((byte) intValues[current]);
                if (ucs4 == UcsTranslateTables.Untranslateable) ++untranslated;
                pUcs[outIndex++] = ucs4;
                inIndex = next;
            }
        }
        else
            throw new NonceError("", Array.Empty<object>());
        return untranslated;
    }

    public int CountType(uint[] pUcs) => pUcs.Length;

    /// <summary>
    /// Writes into store.ZcValues, so Set must have left a DT.Zc store at least as long as pUcs.
    /// </summary>
    public int CopyFromUcs4(uint[] pUcs)
    {
        int untranslated = 0;
        int outIndex = 0;
        int inIndex = 0;
        while (inIndex < pUcs.Length)
        {
            int current = inIndex++;
            byte value = _8Bit.XlateFromUcs4(pUcs[current]);
            if (value == _8Bit.untranslateable) ++untranslated;
            store.ZcValues[outIndex++] = value;
        }
        return untranslated;
    }

    public uint GetUntranslateable() => _8Bit.untranslateable;

    public DT GetAvalcode() => this.AvalCode;
}
