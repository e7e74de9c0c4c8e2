/*
 * Implements ⎕WHERE. It returns the ⎕IO-based positions of the elements of a scalar or vector
 * right argument that differ from a scalar left value, which defaults to 0, so with no left
 * argument it lists the nonzero positions. The right argument's type picks the path. Boolean data
 * with no left value goes to the packed-bit scan in WhereBool, and Boolean data with a left 0 or 1
 * is compared bit by bit. Integer and floating data are compared element by element through Prim
 * not-equal helpers. Every path gathers indices into a list from apl.GetIntList and wraps it in a
 * new Aval.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// With ⎕IO 1, 2 ⎕WHERE 1 2 3 gives 1 3, and ⎕WHERE 0 1 1 0 gives 2 3.
        /// </summary>
        [DevStatus(Q.WHERE,
            "CodeBy: Alex", "CodeBy: Sam",
            "Done",null,null,null,null,
            null,null,
            12)]
        internal static Aval WHERE(Apl apl, Aval avLeft, Aval avRight)
        {
            if (avRight.Rank > 1)
            {
                throw new RankError("⎕WHERE: Right: Rank > 1");
            }

            // Every index added below is shifted by ⎕IO, so element 0 is reported as 0 or 1.
            int startIndex = apl.QuadIO;

            switch (avRight.Type)
            {
                case DT.Bool:
                {
                    var resultIndices = apl.GetIntList();

                    // Without a left value the comparison is against 0, so the 1-bits are the
                    // result; they are read straight from the packed bytes rather than one element
                    // at a time.
                    if (avLeft == null)
                    {
                        WhereBool(avRight.BoolValues.PackedBytes, avRight.Nelm, resultIndices, startIndex);
                    }
                    else
                    {
                        if (avLeft.Rank > 0)
                        {
                            throw new RankError("⎕WHERE: Left: Rank > 0");
                        }

                        bool A;

                        // A Boolean right side is only compared bitwise against 0 or 1. Any other
                        // left value reruns the whole call with the right argument converted to
                        // integers. For example, 5 ⎕WHERE 1 0 1 then goes through the Int case and
                        // returns every index.
                        switch (avLeft.Type)
                        {
                            case DT.Bool: {
                                A = avLeft.BoolValues[0];
                                break;
                            }
                            case DT.Int: {
                                if (avLeft.IntValues[0] != 0 && avLeft.IntValues[0] != 1)
                                {
                                    return WHERE(apl, avLeft, avRight.MakeLike(DT.Int));
                                }
                                A = avLeft.IntValues[0] != 0;
                                break;
                            }
                            case DT.Double: {
                                // Both tests use the interpreter's equality helper, so a value it
                                // judges equal to 0 or 1 still counts as Boolean; a value equal to
                                // neither, such as 0.5, takes the integer path.
                                var isZero = Prim.EQUALidbA(0, avLeft.DoubleValues[0], apl);
                                var isOne = Prim.EQUALidbA(1, avLeft.DoubleValues[0], apl);
                                if (!isZero && !isOne)
                                {
                                    return WHERE(apl, avLeft, avRight.MakeLike(DT.Int));
                                }
                                A = isOne;
                                break;
                            }
                            default:
                            {
                                throw new DomainError("⎕WHERE: Left: Simple type not supported");
                            }
                        }

                        var B = avRight.BoolValues;
                        for (int i = 0; i < B.Length; i++)
                        {
                            // With A true this collects the 0-bits, and with A false the 1-bits.
                            if (A != B[i]) resultIndices.Add(i + startIndex);
                        }
                    }

                    return new Aval(resultIndices);
                }
                // The left value may be Int, Bool or Double; only a Double left value switches to
                // the mixed double-integer not-equal helper, and RIA then goes unused.
                case DT.Int:
                {
                    int[] Z;
                    double RIA;
                    bool fuzzyEqual = false;

                    Z = avRight.IntValues;

                    if (avLeft == null)
                    {
                        RIA = 0;
                    }
                    else
                    {
                        if (avLeft.Rank > 0)
                        {
                            throw new RankError("⎕WHERE: Left: Rank > 0");
                        }

                        switch (avLeft.Type)
                        {
                            case DT.Int: {
                                RIA = avLeft.IntValues[0];
                                break;
                            }
                            case DT.Bool: {
                                RIA = avLeft.BoolValues.GetInt(0);
                                break;
                            }
                            case DT.Double: {
                                RIA = avLeft.DoubleValues[0];
                                fuzzyEqual = true;
                                break;
                            }
                            default:
                            {
                                throw new DomainError("⎕WHERE: Left: Valid type");
                            }
                        }
                    }

                    var Result = apl.GetIntList();

                    for (int i = 0; i < avRight.Nelm; i++)
                    {
                        if (fuzzyEqual)
                        {
                            // The left value is read again from the argument rather than from RIA,
                            // and each integer is compared with it through the helper.
                            var fuzzyNE = Prim.NEQUALdibA(avLeft.DoubleValues[0], Z[i], apl);
                            if (fuzzyNE) Result.Add(i + startIndex);
                        }
                        else if (RIA != Z[i])
                        {
                            Result.Add(i + startIndex);
                        }
                    }

                    return new Aval(Result);
                }
                // Unlike the other cases, the left argument is checked by element count, not rank,
                // so a one-element vector or matrix is accepted as the left value.
                case DT.Double:
                {
                    var Z = avRight.DoubleValues;
                    double RIA;

                    if (avLeft == null)
                    {
                        RIA = 0;
                    }
                    else
                    {
                        if (avLeft.Nelm > 1)
                        {
                            throw new RankError("⎕WHERE: Left: # of Elements > 1");
                        }

                        switch (avLeft.Type)
                        {
                            case DT.Int: {
                                RIA = avLeft.IntValues[0];
                                break;
                            }
                            case DT.Bool: {
                                RIA = avLeft.BoolValues.GetInt(0);
                                break;
                            }
                            case DT.Double: {
                                RIA = avLeft.DoubleValues[0];
                                break;
                            }
                            default:
                            {
                                throw new DomainError("⎕WHERE: Left: Valid type");
                            }
                        }
                    }

                    var Result = apl.GetIntList();

                    for (int i = 0; i < avRight.Nelm; i++)
                    {
                        // Each comparison takes ⎕CT, so elements within tolerance of the left
                        // value count as equal and are left out.
                        var ne = Prim.NEQUALddbT(RIA, Z[i], apl.QuadCT);
                        if (ne) Result.Add(i + startIndex);
                    }

                    return new Aval(Result);
                }
            }

            // Reached for any right type the switch does not handle, such as character data.
            throw new DomainError("⎕WHERE: Simple type not supported");
        }

        /// <summary>
        /// Find indices of 1-bits in bit-packed Boolean data.
        /// ReverseBitsPerByte compensates for the MSB-first packing: it reverses bits within
        /// each byte, transforming MSB-first to LSB-first so TrailingZeroCount finds minimum set bit correctly.
        /// </summary>
        private static void WhereBool(byte[] bytes, int nelm, List<int> result, int io)
        {
            // An empty argument yields no indices.
            if (nelm <= 0) return;

            // Views the packed bytes as 64-bit words. MemoryMarshal.Cast drops trailing bytes that
            // do not fill a whole ulong, so the tail read below needs the buffer to reach a
            // multiple of 8 bytes.
            var bytesAsULong = System.Runtime.InteropServices.MemoryMarshal
                .Cast<byte, ulong>(bytes);
            // nBytes is the bit count nelm. neQ is the number of bytes holding those bits, nFull
            // the number of completely filled bytes, and remainder the number of completely filled
            // ulongs. For nelm 70 these are 9, 8 and 1.
            int nBytes = nelm;
            int neQ = (nBytes + 7) >> 3;
            int nFull = nBytes >> 3;
            int remainder = nFull >> 3;    // full ulong count

            // pos is the index reported for bit 0 of the current word; it starts at the index
            // origin and advances 64 per word.
            int pos = io;

            // The word layout depends on byte order, so each branch uses a different reversal to
            // bring the first element of a word to bit 0.
            if (BitConverter.IsLittleEndian)
            {
                // Full ulong blocks
                for (int j = 0; j < remainder; j++)
                {
                    ulong v = bytesAsULong[j];
                    if (v != 0)
                    {
                        // After the per-byte reversal on a little-endian machine, element k of the
                        // word sits at bit k.
                        v = Prim.ReverseBitsPerByte(v);
                        while (v != 0)
                        {
                            // TrailingZeroCount finds the lowest remaining set bit and v &= v - 1
                            // clears it. Indices therefore come out in ascending order, and the
                            // loop runs once per 1-bit.
                            int bitPos = BitOperations.TrailingZeroCount(v);
                            result.Add(pos + bitPos);
                            v &= v - 1;
                        }
                    }
                    pos += 64;
                }

                // Partial remainder bytes
                int remBytes = neQ - remainder * 8;
                // remBytes counts the bytes left after the full words; for nelm 70 it is 1.
                if (remBytes > 0)
                {
                    ulong v = Prim.ReverseBitsPerByte(bytesAsULong[remainder]);
                    int bitsInLast = nBytes - remainder * 64;
                    // Masks off bits past the last element, so padding in the final byte and any
                    // bytes beyond it are ignored. For nelm 70, bitsInLast is 6 and the mask is
                    // 0x3F.
                    v &= ((1UL << bitsInLast) - 1);
                    while (v != 0)
                    {
                        int bitPos = BitOperations.TrailingZeroCount(v);
                        result.Add(pos + bitPos);
                        v &= v - 1;
                    }
                }
            }
            else
            {
                for (int j = 0; j < remainder; j++)
                {
                    ulong v = bytesAsULong[j];
                    if (v != 0)
                    {
                        // On a big-endian machine byte 0 is the top byte and its first element the
                        // top bit, so reversing all 64 bits puts element 0 at bit 0.
                        v = Prim.ReverseBits(v);
                        while (v != 0)
                        {
                            int bitPos = BitOperations.TrailingZeroCount(v);
                            result.Add(pos + bitPos);
                            v &= v - 1;
                        }
                    }
                    pos += 64;
                }

                int remBytes = neQ - remainder * 8;
                if (remBytes > 0)
                {
                    ulong v = Prim.ReverseBits(bytesAsULong[remainder]);
                    int bitsInLast = nBytes - remainder * 64;
                    v &= ((1UL << bitsInLast) - 1);
                    while (v != 0)
                    {
                        int bitPos = BitOperations.TrailingZeroCount(v);
                        result.Add(pos + bitPos);
                        v &= v - 1;
                    }
                }
            }
        }
    }
}
