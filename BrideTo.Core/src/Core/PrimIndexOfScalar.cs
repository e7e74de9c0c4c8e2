/*
 * Reverses the order of bits inside each fixed-width block of a packed bit stream, where bits run
 * from the most significant bit of byte 0 onward and blocks lie back to back. The span routine
 * picks a method from the block width. A width of 1 is a plain copy, and widths 2, 4 and 8 swap
 * bits within bytes over whole 64-bit words and then a byte tail. Other widths below BitwiseCutoff
 * move one bit at a time, and multiples of 8 reverse the byte order and the bit order in each
 * byte. All remaining widths work on 8-byte big-endian windows, one block at a time. The scalar
 * ReverseBits overloads for ulong, uint, ushort and byte do the whole-value reversals these paths
 * rely on, and ReverseBitsPerByte reverses each byte where it stands.
 */
using BrideTo.Data;
using System;
using System.Buffers.Binary;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BrideTo.Core
{
    /// <summary>
    /// Primitive implementations. A Primitive work on items (Avals). It has no
    /// knowledge of the stack, nor tokens. It has no knowledge of nets.
    /// </summary>
    public partial class Prim
    {
        /// <summary>
        /// Reverse the last bitCount bits of each bitCount bit block in an array
        /// Input: from[...] contains blockCount concatenated blocks
        /// Output: to[...] has the bits reversed in each block
        /// Required:
        ///   from &lt;= to (this function runs backwards);
        ///   to.Length &gt;= ((blockCount * bitCount + 7) &gt;&gt; 3)
        ///   from.Length &gt;= ((blockCount * bitCount + 7) &gt;&gt; 3)
        ///   blockCount &gt;= 0;
        /// </summary>
        public static void ReverseBits(ReadOnlySpan<byte> from, Span<byte> to,
                int bitCount, int blockCount)
        {
            // https://derkeiler.com/Newsgroups/microsoft.public.dotnet.languages.csharp/2006-01/
            // msg05401.html

            if (blockCount == 0) return;

            switch(bitCount)
            {
            // Zero-width blocks hold no bits, so nothing is written.
            case 0: break;

            case 1:
                {
                    // Reversing a one-bit block leaves it unchanged, so the bytes holding all
                    // blockCount bits are copied; the name counts bytes here, rounded up, e.g. 10
                    // blocks give (10 + 7) >> 3 = 2 bytes.
                    int quadCount = (bitCount * blockCount + 7) >> 3;
                    Span<byte> toslice = to.Slice(0, quadCount);
                    ReadOnlySpan<byte> fromslice = from.Slice(0, quadCount);
                    fromslice.CopyTo(toslice);
                    }
                break;

            case 2:
                {
                    // Whole 64-bit words are done first. Example: 40 two-bit blocks are 80 bits,
                    // which gives 80 >> 6 = 1 word, and the remaining bytes are done one at a time.
                    int quadCount = (bitCount * blockCount) >> 6;
                    // The word view uses machine byte order, which does not matter here because
                    // every mask repeats per byte, so each swap stays inside one byte whatever the
                    // order of bytes in the word.
                    Span<ulong> toquad = MemoryMarshal.Cast<byte, ulong>(to);
                    Span<ulong> toslice = toquad.Slice(0, quadCount);
                    ReadOnlySpan<ulong> fromquad = MemoryMarshal.Cast<byte, ulong>(from);
                    ReadOnlySpan<ulong> fromslice = fromquad.Slice(0, quadCount);
                    for(int i = 0; i < fromslice.Length; i++)
                    {
                        ulong ret = fromslice[i];
                        // Reversing a two-bit block just swaps its two bits, so each bit trades
                        // places with its neighbour in the pair; e.g. the byte 0b10_01_11_00
                        // becomes 0b01_10_11_00.
                        ret = (ret >> 1) & 0x5555555555555555UL
                            |  (ret & 0x5555555555555555UL) << 1;
                        toslice[i] = ret;
                    }
                    // The tail starts after the bytes covered by whole words and runs to the byte
                    // holding the last bit, applying the same swap one byte at a time.
                    for(int k = quadCount * 8; k < (bitCount * blockCount + 7) >> 3; k++)
                    {
                        int b = from[k];
                        to[k] = (byte) ((b >> 1) & 0x55 | (b & 0x55) << 1);
                    }
                }
                break;

            case 4:
                {
                    int quadCount = (bitCount * blockCount) >> 6;
                    Span<ulong> toquad = MemoryMarshal.Cast<byte, ulong>(to);
                    Span<ulong> toslice = toquad.Slice(0, quadCount);
                    ReadOnlySpan<ulong> fromquad = MemoryMarshal.Cast<byte, ulong>(from);
                    ReadOnlySpan<ulong> fromslice = fromquad.Slice(0, quadCount);
                    for(int i = 0; i < fromslice.Length; i++)
                    {
                        ulong ret = fromslice[i];
                        // A four-bit block is reversed by swapping single bits and then pairs;
                        // e.g. nibble 0b1100 stays 0b1100 after the bit swap and becomes 0b0011
                        // after the pair swap.
                        ret = (ret >> 1) & 0x5555555555555555UL
                            |  (ret & 0x5555555555555555UL) << 1;
                        ret = (ret >> 2) & 0x3333333333333333UL
                            |  (ret & 0x3333333333333333UL) << 2;
                        toslice[i] = ret;
                    }
                    for(int k = quadCount * 8; k < (bitCount * blockCount + 7) >> 3; k++)
                    {
                        int b = from[k];
                        b = (b >> 1) & 0x55 | (b & 0x55) << 1;
                        to[k] = (byte) ((b >> 2) & 0x33 | (b & 0x33) << 2);
                    }
                }
                break;

            case 8:
                {
                    int quadCount = (bitCount * blockCount) >> 6;
                    Span<ulong> toquad = MemoryMarshal.Cast<byte, ulong>(to);
                    Span<ulong> toslice = toquad.Slice(0, quadCount);
                    ReadOnlySpan<ulong> fromquad = MemoryMarshal.Cast<byte, ulong>(from);
                    ReadOnlySpan<ulong> fromslice = fromquad.Slice(0, quadCount);
                    for(int i = 0; i < fromslice.Length; i++)
                    {
                        ulong ret = fromslice[i];
                        // Swapping bits, then pairs, then nibbles reverses each byte where it
                        // stands, the same three steps as ReverseBitsPerByte.
                        ret = (ret >> 1) & 0x5555555555555555UL
                            |  (ret & 0x5555555555555555UL) << 1;
                        ret = (ret >> 2) & 0x3333333333333333UL
                            |  (ret & 0x3333333333333333UL) << 2;
                        ret = (ret >> 4) & 0x0F0F0F0F0F0F0F0FUL
                            |  (ret & 0x0F0F0F0F0F0F0F0FUL) << 4;
                        toslice[i] = ret;
                    }
                    for(int k = quadCount * 8; k < (bitCount * blockCount + 7) >> 3; k++)
                    {
                        // Leftover bytes past the last whole word use the single-byte reversal.
                        to[k] = ReverseBits(from[k]);
                    }
                }
                break;

            default:
                // Widths below BitwiseCutoff are moved one bit at a time; fromIx starts at the
                // last bit of the first block and toIx at its first bit, so each block is read
                // from its end while the output is filled from its start.
                if(bitCount < BitwiseCutoff)
                {
                    int fromIx = bitCount - 1;
                    int toIx   = 0;
                    int toID, toOff;
                    byte ret = 0;
                    do
                    {
                        // A bit position splits into a byte index and an offset counted from the
                        // most significant bit, which is why the tests use 0x80 >> offset.
                        int fromID = fromIx >> 3;
                        int fromOff = fromIx & 0x07;
                        toID = toIx >> 3;
                        toOff = toIx & 0x07;

                        int bits = from[fromID];
                        for(int i = 0; i < bitCount; i++)
                        {
                            // The output byte is built up in ret by OR, so it depends on ret being
                            // zero at the start and after every flush.
                            if((bits & (0x80 >> fromOff)) != 0)
                            {
                                ret |= (byte) (0x80 >> toOff);
                            }
                            // When the read offset passes the top of a byte it steps to the
                            // previous byte; the check on fromID stops the last step of the first
                            // block from reading before byte 0.
                            if(--fromOff < 0 && --fromID >= 0)
                            {
                                fromOff = 7;
                                bits = from[fromID];
                            }

                            // After eight output bits the byte is stored and a new one begun, so
                            // output bytes are written whole and in order.
                            if(++toOff > 7)
                            {
                                to[toID] = ret;
                                ret = 0;
                                toOff = 0;
                                toID++;
                            }
                        }

                        // Both positions advance by one block; e.g. with width 3, bits 2, 1, 0 go
                        // to 0, 1, 2, then bits 5, 4, 3 go to 3, 4, 5.
                        fromIx += bitCount;
                        toIx += bitCount;
                    } while(--blockCount > 0);

                    // A partly filled last byte is still stored, and its bits after the last block
                    // are written as zero.
                    if(toOff != 0)
                    {
                        to[toID] = ret;
                    }
                }
                else
                if((bitCount & 0x07) == 0)
                {
                    // Easy case 1: bitCount is a multiple of 8 bits
                    int byteBitCount = bitCount >> 3;
                    // byteBitCount is the block size in bytes, quadBitCount the whole 8-byte words
                    // in a block and fewBitCount the 0 to 7 bytes left over; e.g. 88-bit blocks
                    // give 11 bytes, one word and three bytes.
                    int quadBitCount = byteBitCount >> 3;
                    int fewBitCount = byteBitCount & 0x07;
                    // readIx counts ulong words on the 1a path and bytes on the 1b path.
                    int readIx = 0;
                    if(fewBitCount == 0)
                    {
                        // Easy case 1a - the nice one: even multiple of 8 bytes
                        Span<ulong> tolong = MemoryMarshal.Cast<byte, ulong>(to);
                        ReadOnlySpan<ulong> fromlg = MemoryMarshal.Cast<byte, ulong>(from);
                        // A block made of whole words is reversed by putting its words in reverse
                        // order and fully reversing each one; a full 64-bit reversal also swaps
                        // the byte order and the bits in each byte, so it gives the same bit
                        // stream on either machine byte order.
                        for(int i = 0; i < blockCount; i++)
                        {
                            // toId starts one word past the block's end and is filled downward
                            // while readIx moves upward through the same block.
                            int toId = readIx + quadBitCount;
                            for(int j = 0; j < quadBitCount; j++)
                            {
                                tolong[--toId] = ReverseBits(fromlg[readIx++]);
                            }
                        }
                    }
                    else
                    {
                        // Easy case 1b - a little trickier: (n * 8 + few) bytes
                        // Note: few is between 0 and 7
                        for(int i = 0; i < blockCount; i++)
                        {
                            // toId starts one byte past the block's end; whole words fill the
                            // block from its end downward and the leftover bytes land at its
                            // front.
                            int toId = readIx + byteBitCount;
                            for(int j = 0; j < quadBitCount; j++)
                            {
                                // Reading big-endian and writing little-endian reverses the order
                                // of the 8 bytes, and the three swaps reverse the bits in each
                                // byte, so together they reverse the word's 64 bits in the stream;
                                // e.g. with 10-byte blocks, source bytes 0 to 7 land reversed in
                                // bytes 2 to 9.
                                ulong ret = BinaryPrimitives.ReadUInt64BigEndian(
                                        from.Slice(readIx, sizeof(ulong)));
                                readIx += sizeof(ulong);
                                ret = (ret >> 1) & 0x5555555555555555UL
                                    |  (ret & 0x5555555555555555UL) << 1;
                                ret = (ret >> 2) & 0x3333333333333333UL
                                    |  (ret & 0x3333333333333333UL) << 2;
                                ret = (ret >> 4) & 0x0F0F0F0F0F0F0F0FUL
                                    |  (ret & 0x0F0F0F0F0F0F0F0FUL) << 4;
                                toId -= sizeof(ulong);
                                BinaryPrimitives.WriteUInt64LittleEndian(
                                        to.Slice(toId, sizeof(ulong)), ret);
                            }

                            // The leftover bytes are the last ones read from the block, so once
                            // reversed they go just below toId, at the block's front; fewBitCount
                            // is 0 only on the 1a path, so each value from 1 to 7 has a case.
                            switch(fewBitCount)
                            {
                            case 1:
                                // A single leftover byte is reversed into the byte just below
                                // toId, which is the block's first byte.
                                to[toId - 1] = ReverseBits(from[readIx]);
                                readIx += 1;
                                break;

                            case 2:
                                {
                                    // Two bytes are reversed as one 16-bit value: a big-endian
                                    // read, the per-byte swaps, then a little-endian write.
                                    ushort ret = BinaryPrimitives.ReadUInt16BigEndian(
                                            from.Slice(readIx, sizeof(ushort)));
                                    ret = (ushort) ((ret >> 1) & 0x5555
                                        |  (ret & 0x5555) << 1);
                                    ret = (ushort) ((ret >> 2) & 0x3333
                                        |  (ret & 0x3333) << 2);
                                    ret = (ushort) ((ret >> 4) & 0x0F0F
                                        |  (ret & 0x0F0F) << 4);
                                    BinaryPrimitives.WriteUInt16LittleEndian(
                                            to.Slice(toId - sizeof(ushort), sizeof(ushort)), ret);
                                    readIx += 2;
                                }
                                break;

                            case 3:
                                {
                                    ushort ret = BinaryPrimitives.ReadUInt16BigEndian(
                                            from.Slice(readIx, sizeof(ushort)));
                                    ret = (ushort) ((ret >> 1) & 0x5555
                                        |  (ret & 0x5555) << 1);
                                    ret = (ushort) ((ret >> 2) & 0x3333
                                        |  (ret & 0x3333) << 2);
                                    ret = (ushort) ((ret >> 4) & 0x0F0F
                                        |  (ret & 0x0F0F) << 4);
                                    BinaryPrimitives.WriteUInt16LittleEndian(
                                            to.Slice(toId - sizeof(ushort), sizeof(ushort)), ret);
                                    // The third leftover byte is the last one read, so it goes to
                                    // the lowest position, toId - 3, below the two-byte part.
                                    to[toId - 3] = ReverseBits(from[readIx + 2]);
                                    readIx += 3;
                                }
                                break;

                            case 4:
                                {
                                    // Four bytes use the same read, swap and write pattern on a
                                    // 32-bit value.
                                    uint ret = BinaryPrimitives.ReadUInt32BigEndian(
                                            from.Slice(readIx, sizeof(uint)));
                                    ret = (ret >> 1) & 0x55555555
                                        |  (ret & 0x55555555) << 1;
                                    ret = (ret >> 2) & 0x33333333
                                        |  (ret & 0x33333333) << 2;
                                    ret = (ret >> 4) & 0x0F0F0F0F
                                        |  (ret & 0x0F0F0F0F) << 4;
                                    BinaryPrimitives.WriteUInt32LittleEndian(
                                            to.Slice(toId - sizeof(uint), sizeof(uint)), ret);
                                    readIx += 4;
                                }
                                break;

                            case 5:
                                {
                                    uint ret = BinaryPrimitives.ReadUInt32BigEndian(
                                            from.Slice(readIx, sizeof(uint)));
                                    ret = (ret >> 1) & 0x55555555
                                        |  (ret & 0x55555555) << 1;
                                    ret = (ret >> 2) & 0x33333333
                                        |  (ret & 0x33333333) << 2;
                                    ret = (ret >> 4) & 0x0F0F0F0F
                                        |  (ret & 0x0F0F0F0F) << 4;
                                    BinaryPrimitives.WriteUInt32LittleEndian(
                                            to.Slice(toId - sizeof(uint), sizeof(uint)), ret);
                                    // The fifth byte is reversed on its own into toId - 5, the
                                    // block's front.
                                    to[toId - 5] = ReverseBits(from[readIx + 4]);
                                    readIx += 5;
                                }
                                break;

                            case 6:
                                {
                                    // The 6 bytes are gathered into the top of an 8-byte word
                                    // before the reversal.
                                    ulong  ret = ReverseBits((ulong) BinaryPrimitives.ReadUInt32BigEndian(
                                            from.Slice(readIx, sizeof(uint))) << 32
                                            | (ulong) BinaryPrimitives.ReadUInt16BigEndian(
                                            from.Slice(readIx + 4, sizeof(ushort))) << 16);
                                    // After the full reversal the six source bytes occupy the low
                                    // 48 bits: the low 32 go to the last four bytes and bits 32 to
                                    // 47 go to the two bytes below them, both written big-endian
                                    // to keep stream order.
                                    BinaryPrimitives.WriteUInt32BigEndian(
                                            to.Slice(toId - sizeof(uint), sizeof(uint)), (uint) ret);
                                    BinaryPrimitives.WriteUInt16BigEndian(
                                            to.Slice(toId - 6, sizeof(ushort)), (ushort) (ret >> 32));
                                    readIx += 6;
                                }
                                break;

                            case 7:
                                {
                                    // Seven bytes are gathered into the top 56 bits of a word;
                                    // after the reversal they sit in the low 56 bits.
                                    ulong  ret = ReverseBits((ulong) BinaryPrimitives.ReadUInt32BigEndian(
                                            from.Slice(readIx, sizeof(uint))) << 32
                                            | (ulong) BinaryPrimitives.ReadUInt16BigEndian(
                                            from.Slice(readIx + 4, sizeof(ushort))) << 16
                                            | (ulong) from[readIx + 6] << 8);
                                    BinaryPrimitives.WriteUInt32BigEndian(
                                            to.Slice(toId - sizeof(uint), sizeof(uint)), (uint) ret);
                                    BinaryPrimitives.WriteUInt16BigEndian(
                                            to.Slice(toId - 6, sizeof(ushort)), (ushort) (ret >> 32));
                                    // Bits 48 to 55 of the reversed word are the first output
                                    // byte, at toId - 7.
                                    to[toId - 7] = (byte) (ret >> 48);
                                    readIx += 7;
                                }
                                break;

                            default:
                                throw new SystemError(
                                    $"ReverseBits unexpected nRes=={fewBitCount} case");
                            }
                        }
                    }
                    // We cannot fall into case 2 because (bitCount & 7) == 0
                }
                else
                {
                    // Hard case: some bit reversals cross 64 bit boundaries
                    int nelm64 = bitCount * blockCount;
                    // Each block is handled on its own, stepping one block width at a time through
                    // the bit stream.
                    for(int startBitOffset = 0; startBitOffset < nelm64; startBitOffset += bitCount)
                    {
                        // Example with width 13, third block: start 26 and end 39 give srcByte 3,
                        // endByte 5, srcShift 2, destShift 1, n8num 2, n8full 8 and n8differ 1, so
                        // one 8-byte window covers it.
                        int endBitOffset = startBitOffset + bitCount;
                        int srcByte = startBitOffset >> 3;
                        int endByte = (endBitOffset + 7) >> 3;
                        int srcShift = startBitOffset & 0x07;
                        // Subtraction binds tighter than &, so this is (8 - end % 8) % 8: the
                        // unused bits after the block in its last byte, and 0 when the block ends
                        // on a byte boundary; an end of 39 gives 1.
                        int destShift = 8 - (endBitOffset & 0x07) & 0x07;
                        int n8num = endByte - srcByte;
                        // n8full rounds the byte span up to a multiple of 8 (n8num + 7 is computed
                        // before the mask), and n8differ counts those 8-byte windows.
                        int n8full = n8num + 7 & ~0x0007;
                        int n8differ = n8full >> 3;
                        // Reversing the window that ends at endByte and laying it at srcByte puts
                        // the block destShift bits into the word, but it must start srcShift bits
                        // in; so here the reversed data shifts toward later bits by srcShift -
                        // destShift, and in the other branch toward earlier bits by destShift -
                        // srcShift.
                        if(srcShift >= destShift) // read must move back
                        {
                            // The incoming byte block length is n8num
                            // and the full length is n8full.
                            // Both rounded up from the bit counts.
                            // In the last 8 byte block we have this:
                            //    [n8full - n8num ---v]
                            // [0 .. ixRoundDown .. n8full ...n8num]
                            //  this is word aligned ^            ^ ends
                            //    [unknown in dest][3..
                            int advance = n8full - n8num;
                            // Reads start at endByte - n8full and move up by 8, the last one
                            // ending at endByte, while writes start at the highest window above
                            // srcByte and move down, because the lowest source window, reversed,
                            // belongs in the highest destination window; in the example readStart
                            // is -3 and writeEnd is 3.
                            int readStart = srcByte - advance;
                            int writeEnd = endByte + advance - 8;
                            int shiftF = srcShift - destShift;

                            // There will be a tail byte block shorter than 8 bytes
                            // indicated by read258 having a negative number.
                            ulong  last258;
                            // A window that starts before byte 0 is read from byte 0 and shifted
                            // right by the missing bytes, so it still ends at the same byte and
                            // its front reads as zero; -3 gives a 24-bit shift.
                            if(readStart < 0)
                            {
                                last258 = BinaryPrimitives.ReadUInt64BigEndian(from.Slice(0, 8));
                                last258 = last258 >> -readStart * 8;
                            }
                            else
                            {
                                last258 = BinaryPrimitives.ReadUInt64BigEndian(from.Slice(readStart, 8));
                            }
                            last258 = ReverseBits(last258);

                            // With shiftF above zero, each destination word takes the current
                            // reversed window shifted right, plus the low bits of the next
                            // reversed window in its top shiftF bits.
                            if(shiftF > 0) // dest is mid-word
                            {
                                last258 = last258 >> shiftF;
                                int iy = 64 - shiftF;
                                ulong imsk = ulong.MaxValue >> shiftF;

                                while(writeEnd > srcByte)
                                {
                                    readStart += 8;
                                    ulong  this258 = BinaryPrimitives.ReadUInt64BigEndian(from.Slice(readStart, 8));
                                    this258 = ReverseBits(this258);

                                    last258 = (last258 & imsk) | (this258 << iy);

                                    BinaryPrimitives.WriteUInt64BigEndian(to.Slice(writeEnd, 8), last258);
                                    writeEnd -= 8;

                                    // The bits of this window not yet written carry over into the
                                    // next, lower destination word.
                                    last258 = this258 >> shiftF;
                                }
                            }
                            else // dest is word-aligned
                            {
                                while(writeEnd > srcByte)
                                {
                                    BinaryPrimitives.WriteUInt64BigEndian(to.Slice(writeEnd, 8), last258);
                                    writeEnd -= 8;
                                    readStart += 8;
                                    last258 = BinaryPrimitives.ReadUInt64BigEndian(from.Slice(readStart, 8));
                                    last258 = ReverseBits(last258);
                                }
                            }

                            Debug.Assert(writeEnd == srcByte); // reverse loop did not underrun
                            // When srcShift is above zero, the top srcShift bits of the first
                            // destination byte lie before the block and are kept from to[srcByte];
                            // in the example the top 2 bits are kept.
                            if(srcShift > 0)
                            {
                                // Some bits in the dest are outside the field to be changed
                                ulong msk = (ulong) to[srcByte] << 56;
                                ulong invMsk = ulong.MaxValue >> srcShift;
                                last258 = (last258 & invMsk) | (msk & ~invMsk);
                            }
                            // The lowest window, starting at srcByte, is written last.
                            BinaryPrimitives.WriteUInt64BigEndian(to.Slice(writeEnd, 8), last258);
                        }
                        else // read stalls as write advances
                        {
                            // The incoming byte block length is n8num
                            // and the full length is n8full.
                            // Both rounded up from the bit counts.
                            // In the first 8 byte block we have this:
                            //   [8 8 1 1 1 1 1 <- from block length
                            //    3 3 3 3 3 3 3 <- to block length
                            //    1 2 2 2 3 3 4 <- written/read
                            //                  _
                            //    7 0 7 6 5 4 3|2 1 1 8 7 6 5|_
                            //    0 5 4 3 2 1 0|1 0 9 8 7 6 5|0 -- bit number
                            //  ^ 8th (rightmost) bit of write
                            //      ^ rightmost unwritten bit of 1st word
                            //        ^ bit about to be read
                            // The last width is likely shorter than the others.
                            // It is written as defined by llen.
                            int srcFirst = endByte - 8;
                            // Here the window ending at endByte is read first, reads move down and
                            // writes move up from srcByte, because the source's last window,
                            // reversed, comes first in the destination.
                            int writePtr = srcByte;
                            // rw8 is destShift - srcShift, above zero on this branch, and shifts
                            // reversed data toward the start of the word; rw8c is the rest of 64,
                            // so the next window's top rw8 bits can fill the bottom. For the first
                            // 13-bit block, srcShift 0 and destShift 3 give rw8 3.
                            int rw8 = destShift - srcShift;
                            int rw8c = 64 - rw8;
                            // imsk covers the bits from srcShift onward; imskf covers the srcShift
                            // bits before the block, which keep their values from the destination.
                            ulong  imsk = ulong.MaxValue >> srcShift;
                            ulong  imskf = ~imsk;

                            // We need to do two things before te main event.
                            // First, init last258 as the defined msb-justified bit pattern
                            ulong  last258;
                            // A window reaching before srcByte is read from srcByte and shifted so
                            // that it still ends at endByte; for the first 13-bit block, srcFirst
                            // -6 gives a 48-bit shift.
                            if(srcFirst < srcByte)
                            {
                                last258 = BinaryPrimitives.ReadUInt64BigEndian(from.Slice(srcByte, 8));
                                last258 = last258 >> (srcByte - srcFirst) * 8;
                                srcFirst = srcByte;
                            }
                            else
                            {
                                last258 = BinaryPrimitives.ReadUInt64BigEndian(from.Slice(srcFirst, 8));
                            }
                            // cod holds the top srcShift bits of the first destination byte,
                            // merged into the first word written.
                            ulong   cod = (ulong) to[srcByte] << 56 & imskf;
                            last258 = ReverseBits(last258);

                            if(rw8 > 0)
                            {
                                // Next, copy until the fading out loop reaches 40
                                last258 = (last258 << rw8 & imsk) | cod;

                                // While more than five windows remain, each pass reads four source
                                // windows downward and writes four destination words upward; each
                                // word is the previous window shifted left by rw8 joined with the
                                // next window's top rw8 bits.
                                while(n8differ > 5)
                                {
                                    ulong  v8 = ReverseBits(BinaryPrimitives.ReadUInt64BigEndian(from.Slice(srcFirst - 8, 8)));
                                    ulong  v1 = ReverseBits(BinaryPrimitives.ReadUInt64BigEndian(from.Slice(srcFirst - 16, 8)));
                                    ulong  v2 = ReverseBits(BinaryPrimitives.ReadUInt64BigEndian(from.Slice(srcFirst - 24, 8)));
                                    ulong  v3 = ReverseBits(BinaryPrimitives.ReadUInt64BigEndian(from.Slice(srcFirst - 32, 8)));
                                    srcFirst -= 32;

                                    writePtr += 32;
                                    BinaryPrimitives.WriteUInt64BigEndian(to.Slice(writePtr - 32, 8), last258 | (v8 >> rw8c));
                                    BinaryPrimitives.WriteUInt64BigEndian(to.Slice(writePtr - 24, 8), (v8 << rw8) | (v1 >> rw8c));
                                    BinaryPrimitives.WriteUInt64BigEndian(to.Slice(writePtr - 16, 8), (v1 << rw8) | (v2 >> rw8c));
                                    BinaryPrimitives.WriteUInt64BigEndian(to.Slice(writePtr - 8, 8), (v2 << rw8) | (v3 >> rw8c));

                                    // The remainder of the fourth window carries into the next
                                    // pass or into the single-window loop.
                                    last258 = v3 << rw8;
                                    n8differ -= 4;
                                }

                                // Next, unrolled loop until n8differ == 1
                                while(--n8differ > 0)
                                {
                                    srcFirst -= 8;
                                    ulong  tmp;

                                    if(srcFirst < 0) // read shortens as it faces readStart
                                    {
                                        // Shifting right by the missing bytes keeps the window
                                        // ending where it would and fills its front with zeros.
                                        tmp = BinaryPrimitives.ReadUInt64BigEndian(from.Slice(0, 8));
                                        tmp = tmp >> (-srcFirst) * 8;
                                        srcFirst = 0;
                                    }
                                    else // Usual read
                                    {
                                        tmp = BinaryPrimitives.ReadUInt64BigEndian(from.Slice(srcFirst, 8));
                                    }
                                    tmp = ReverseBits(tmp);
                                    // Each pass writes one word and keeps the rest of the window,
                                    // shifted by rw8, for the next word; the final window is
                                    // written after the loop.
                                    BinaryPrimitives.WriteUInt64BigEndian(to.Slice(writePtr, 8), last258 | tmp >> rw8c);
                                    writePtr += 8;
                                    last258 = tmp << rw8;
                                }
                            }
                            else
                            {
                                // Next, copy until the fading out loop reaches 40
                                last258 = (last258 & imsk) | cod;

                                while(n8differ > 5)
                                {
                                    ulong  v8 = ReverseBits(BinaryPrimitives.ReadUInt64BigEndian(from.Slice(srcFirst - 8, 8)));
                                    ulong  v1 = ReverseBits(BinaryPrimitives.ReadUInt64BigEndian(from.Slice(srcFirst - 16, 8)));
                                    ulong  v2 = ReverseBits(BinaryPrimitives.ReadUInt64BigEndian(from.Slice(srcFirst - 24, 8)));
                                    ulong  v3 = ReverseBits(BinaryPrimitives.ReadUInt64BigEndian(from.Slice(srcFirst - 32, 8)));
                                    srcFirst -= 32;

                                    writePtr += 32;
                                    BinaryPrimitives.WriteUInt64BigEndian(to.Slice(writePtr - 32, 8), last258);
                                    BinaryPrimitives.WriteUInt64BigEndian(to.Slice(writePtr - 24, 8), v8);
                                    BinaryPrimitives.WriteUInt64BigEndian(to.Slice(writePtr - 16, 8), v1);
                                    BinaryPrimitives.WriteUInt64BigEndian(to.Slice(writePtr - 8, 8), v2);

                                    last258 = v3;
                                    n8differ -= 4;
                                }

                                // Next, unrolled loop until n8differ == 1
                                while(--n8differ > 0)
                                {
                                    BinaryPrimitives.WriteUInt64BigEndian(to.Slice(writePtr, 8), last258);
                                    writePtr += 8;
                                    srcFirst -= 8;
                                    if(srcFirst < 0) // read shortens as it faces readStart
                                    {
                                        last258 = BinaryPrimitives.ReadUInt64BigEndian(from.Slice(0, 8));
                                        last258 = last258 >> (-srcFirst) * 8;
                                        srcFirst = 0;
                                    }
                                    else // Usual read
                                    {
                                        last258 = BinaryPrimitives.ReadUInt64BigEndian(from.Slice(srcFirst, 8));
                                    }
                                    last258 = ReverseBits(last258);
                                }
                            }

                            // Next, fading out the copy-in from the read side
                            BinaryPrimitives.WriteUInt64BigEndian(to.Slice(writePtr, 8), last258);
                        }
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Reverse the bits in a single ulong
        /// </summary>
        public static ulong ReverseBits(ulong value)
        {
            // The first four masked steps swap neighbouring single bits, pairs, nibbles and bytes,
            // each reversing order within groups twice as wide; the remaining steps exchange
            // larger groups using the named shift constants.
            value = (value >>  1) & 0x5555555555555555UL | (value & 0x5555555555555555UL) << 1;
            value = (value >>  2) & 0x3333333333333333UL | (value & 0x3333333333333333UL) << 2;
            value = (value >>  4) & 0x0F0F0F0F0F0F0F0FUL | (value & 0x0F0F0F0F0F0F0F0FUL) << 4;
            value = (value >>  8) & 0x00FF00FF00FF00FFUL | (value & 0x00FF00FF00FF00FFUL) << 8;
            value = (value >> 16) & 0x0000FFFF0000FFFFUL | (value & 0x0000FFFF0000FFFFUL) << BitwiseCutoff;
            return (value >> NHEADS) | (value << NHEADS);
        }

        /// <summary>
        /// Reverse the bits in each byte of a ulong
        /// </summary>
        public static ulong ReverseBitsPerByte(ulong value)
        {
            // Only the three in-byte steps run, so bytes keep their places and only their bits are
            // reversed; e.g. 0x01 in any byte becomes 0x80.
            value = (value >>  1) & 0x5555555555555555UL | (value & 0x5555555555555555UL) << 1;
            value = (value >>  2) & 0x3333333333333333UL | (value & 0x3333333333333333UL) << 2;
            return (value >>  4) & 0x0F0F0F0F0F0F0F0FUL | (value & 0x0F0F0F0F0F0F0F0FUL) << 4;
        }

        /// <summary>
        /// Reverse the bits in a single uint
        /// </summary>
        public static uint ReverseBits(uint value)
        {
            // The same masked swaps as the ulong version, applied over 32 bits, end with a
            // rotation by BitwiseCutoff.
            value = (value >>  1) & 0x55555555 | (value & 0x55555555) << 1;
            value = (value >>  2) & 0x33333333 | (value & 0x33333333) << 2;
            value = (value >>  4) & 0x0F0F0F0F | (value & 0x0F0F0F0F) << 4;
            value = (value >>  8) & 0x00FF00FF | (value & 0x00FF00FF) << 8;
            return (value >> BitwiseCutoff) | (value << BitwiseCutoff);
        }

        /// <summary>
        /// Reverse the bits in a single ushort
        /// </summary>
        public static ushort ReverseBits(ushort value)
        {
            value = (ushort) ((value >>  1) & 0x5555 | (value & 0x5555) << 1);
            value = (ushort) ((value >>  2) & 0x3333 | (value & 0x3333) << 2);
            value = (ushort) ((value >>  4) & 0x0F0F | (value & 0x0F0F) << 4);
            // After the three in-byte steps, exchanging the two bytes completes the 16-bit
            // reversal; e.g. 0x0001 becomes 0x8000.
            return (ushort) ((value >>  8) | (value << 8));
        }

        /// <summary>
        /// Reverse the bits in a single byte
        /// </summary>
        public static byte ReverseBits(byte value)
        {
            // The byte is reversed with a single multiply, mask and remainder by 1023 instead of
            // shift steps; e.g. 0x01 becomes 0x80 and 0x0F becomes 0xF0.
            value = (byte) (((value * 0x0202020202UL) & 0x010884422010UL) % 1023);
            return value;
        }
    }
}
