/*
 * Stores a Boolean vector one bit per element, MSB-first, in a byte buffer taken from Aval's
 * allocator, and converts it to and from bool, int and double arrays. The New factories wrap the
 * constructors and turn an OutOfMemoryException into WsFull.Throw, while Free and FreeLocked hand
 * the buffer back to Aval and leave the instance with no storage. Persistence has three routes:
 * ISerializable, the internal Ser reader and writer, and XML. For XML, Add collects bits per
 * instance in a thread-local cache that XmlInit must create first, and XmlFinish packs those bits
 * into each instance afterwards. PackedLongs and TailMask64 expose the buffer as little-endian
 * 64-bit words, with a mask for the partial last word.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Serialization;

namespace BrideTo.Data;

/// <summary>
/// Bit-packed Boolean array: 1 bit per element in the buffer.
/// <para>
/// Storage is MSB-first within each byte. Position <c>i</c> lives in byte <c>i/8</c>,
/// bit <c>7 - i%8</c>. Buffers are sized by <see cref="PaddedByteLength"/>; only bits in
/// positions <c>[0, Length)</c> are meaningful.
/// </para>
/// </summary>
[Serializable]
[SerAttribute(13)]
public class BoolArray : ISerializable, IEnumerable<bool>
{
    /// <summary>
    /// Packed bit storage, set to null by Free and FreeLocked; every accessor dereferences it
    /// without a null check.
    /// </summary>
    [XmlIgnore] private byte[]? _bytes;

    /// <summary>
    /// Mask constants for the MSB-first bit-pack convention.
    /// Bit position <c>p</c> within a byte corresponds to value <c>0x80 &gt;&gt; p</c>;
    /// i.e. position 0 is the most significant bit, position 7 the least.
    /// </summary>
    public const int ResidueMask64 = 0x3F; // 63
    /// <summary>
    /// Mask0 through Mask7 select stream positions 0 through 7 of a byte, and the unpack routines
    /// test them in that order.
    /// </summary>
    const uint Mask0 = 0x00000080; // 1000 0000
    const uint Mask1 = 0x00000040; // 0100 0000
    const uint Mask2 = 0x00000020; // 0010 0000
    const uint Mask3 = 0x00000010; // 0001 0000
    const uint Mask4 = 0x00000008; // 0000 1000
    const uint Mask5 = 0x00000004; // 0000 0100
    const uint Mask6 = 0x00000002; // 0000 0010
    const uint Mask7 = 0x00000001; // 0000 0001

    /// <summary>
    /// Only the low byte is cleared, so shifting right by p still fills that byte with ones from
    /// above and leaves a single zero at position p, e.g. p = 3 gives byte 0xEF, which clears
    /// Mask3.
    /// </summary>
    const uint NotMask = 0xFFFFFF7F; // 1111 1111 1111 1111 1111 1111 0111 1111

    /// <summary>
    /// Private parameterless constructor used by serializers; it leaves _bytes null and Length 0
    /// until XmlFinish or another reader fills them.
    /// </summary>
    BoolArray() { }

    /// <summary>
    /// Entry <c>r</c> holds the first <c>r</c> bits of the MSB-first bit stream, as a
    /// ulong read little-endian from the packed bytes.
    /// </summary>
    private static readonly ulong[] _tailMasks64 = new ulong[] {
        0x0000000000000000UL, 0x0000000000000080UL, 0x00000000000000C0UL, 0x00000000000000E0UL,
        0x00000000000000F0UL, 0x00000000000000F8UL, 0x00000000000000FCUL, 0x00000000000000FEUL,
        0x00000000000000FFUL, 0x00000000000080FFUL, 0x000000000000C0FFUL, 0x000000000000E0FFUL,
        0x000000000000F0FFUL, 0x000000000000F8FFUL, 0x000000000000FCFFUL, 0x000000000000FEFFUL,
        0x000000000000FFFFUL, 0x000000000080FFFFUL, 0x0000000000C0FFFFUL, 0x0000000000E0FFFFUL,
        0x0000000000F0FFFFUL, 0x0000000000F8FFFFUL, 0x0000000000FCFFFFUL, 0x0000000000FEFFFFUL,
        0x0000000000FFFFFFUL, 0x0000000080FFFFFFUL, 0x00000000C0FFFFFFUL, 0x00000000E0FFFFFFUL,
        0x00000000F0FFFFFFUL, 0x00000000F8FFFFFFUL, 0x00000000FCFFFFFFUL, 0x00000000FEFFFFFFUL,
        0x00000000FFFFFFFFUL, 0x00000080FFFFFFFFUL, 0x000000C0FFFFFFFFUL, 0x000000E0FFFFFFFFUL,
        0x000000F0FFFFFFFFUL, 0x000000F8FFFFFFFFUL, 0x000000FCFFFFFFFFUL, 0x000000FEFFFFFFFFUL,
        0x000000FFFFFFFFFFUL, 0x000080FFFFFFFFFFUL, 0x0000C0FFFFFFFFFFUL, 0x0000E0FFFFFFFFFFUL,
        0x0000F0FFFFFFFFFFUL, 0x0000F8FFFFFFFFFFUL, 0x0000FCFFFFFFFFFFUL, 0x0000FEFFFFFFFFFFUL,
        0x0000FFFFFFFFFFFFUL, 0x0080FFFFFFFFFFFFUL, 0x00C0FFFFFFFFFFFFUL, 0x00E0FFFFFFFFFFFFUL,
        0x00F0FFFFFFFFFFFFUL, 0x00F8FFFFFFFFFFFFUL, 0x00FCFFFFFFFFFFFFUL, 0x00FEFFFFFFFFFFFFUL,
        0x00FFFFFFFFFFFFFFUL, 0x80FFFFFFFFFFFFFFUL, 0xC0FFFFFFFFFFFFFFUL, 0xE0FFFFFFFFFFFFFFUL,
        0xF0FFFFFFFFFFFFFFUL, 0xF8FFFFFFFFFFFFFFUL, 0xFCFFFFFFFFFFFFFFUL, 0xFEFFFFFFFFFFFFFFUL,
        0xFFFFFFFFFFFFFFFFUL,
    };

    ///<inheritdoc/>
    protected BoolArray(SerializationInfo info, StreamingContext context)
    {
        // Unlike the Ser reader, this does not pad the stored buffer, so it is used at whatever
        // length it was written.
        _bytes = (byte[])info.GetValue("V", typeof(byte[]))!;
        Length = info.GetInt32("L");
    }

    ///<inheritdoc/>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Writes the whole buffer, padding included, so a round trip keeps the same byte length.
        info.AddValue("V", _bytes);
        info.AddValue("L", Length);
    }

    /// <summary>
    /// Internal <see cref="Ser"/> reader. Wire layout: byte[] field "V" followed
    /// by Int32 field "L". A buffer shorter than the padded length is copied into
    /// a padded one.
    /// </summary>
    internal BoolArray(Ser ser)
    {
        _bytes = ser.GetValue<byte[]>("V");
        Length = ser.GetInt32("L");
        // Pads only when the stored buffer is shorter than PaddedByteLength(Length); a longer
        // buffer is kept as it is.
        int expectedBytes = PaddedByteLength(Length);
        if (_bytes.Length < expectedBytes)
        {
            var padded = Aval.New<byte>(expectedBytes);
            Array.Copy(_bytes, padded, _bytes.Length);
            _bytes = padded;
        }
    }

    /// <summary>
    /// Internal <see cref="Ser"/> writer — wire layout: byte[] field "V" (the packed
    /// bit-data bytes) followed by Int32 field "L" (Length in bits, MSB-first). See
    /// <see cref="BoolArray(Ser)"/> for the symmetric reader.
    /// </summary>
    internal void GetObjectData(Ser ser)
    {
        // Field order "V" then "L" matches what the Ser constructor reads.
        ser.AddValue("V", _bytes);
        ser.AddValue("L", Length);
    }

    /// <summary>
    /// Iterates bits in MSB-first order.
    /// </summary>
    public IEnumerator<bool> GetEnumerator()
    {
        // Unpack runs on the first MoveNext and takes a snapshot, so bits changed later in the
        // enumeration are not seen.
        var bools = Unpack();
        for (int i = 0; i < bools.Length; ++i)
            yield return bools[i];
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// Collects a single bit for this BoolArray during XML deserialization; the bits
    /// are packed when <see cref="XmlFinish"/> runs.
    /// </summary>
    public void Add(bool value) => XmlCache.Add(this, value);

    /// <summary>
    /// XmlInit must run before XML deserialization and XmlFinish after it; otherwise Add throws a
    /// SerializationException.
    /// </summary>
    internal static void XmlInit() => XmlCache.Init();

    internal static void XmlFinish() => XmlCache.Finish();

    internal static void XmlReset() => XmlCache.Reset();

    /// <summary>
    /// Maps each BoolArray being deserialized to its collected bits. Keys compare by reference
    /// because BoolArray does not override Equals or GetHashCode.
    /// </summary>
    internal class XmlCache : Dictionary<BoolArray, List<bool>>
    {
        internal static void Init()
        {
            // Clears any cache left on this thread before a fresh one replaces it.
            ThreadLocalCache.Value?.Clear();
            ThreadLocalCache.Value = new XmlCache();
        }

        internal static void Add(BoolArray array, bool item)
        {
            // A null cache means XmlInit was not called on this thread, which is why the else
            // branch throws.
            var xmlCache = ThreadLocalCache.Value;
            if (xmlCache != null)
            {
                // The first bit for an array creates its list; later bits append in document
                // order, which becomes stream position order.
                if (xmlCache.TryGetValue(array, out var bools))
                    bools.Add(item);
                else
                    xmlCache.Add(array, [item]);
            }
            else
                throw new SerializationException("Use Aval.FromXml() to deserialize XML streams containing Aval objects");
        }

        internal static void Finish()
        {
            try
            {
                var xmlCache = ThreadLocalCache.Value;
                if (xmlCache != null)
                {
                    // Each array's Length is set from the count of collected bits, and its buffer
                    // is replaced by a freshly packed, padded one.
                    foreach (var kvp in xmlCache)
                    {
                        var array = kvp.Key;
                        var bools = kvp.Value.ToArray();
                        array.Length = bools.Length;
                        array._bytes = Pack64(bools);
                    }
                }
                else
                    throw new SerializationException("Use Aval.FromXml() to deserialize XML streams containing Aval objects");
            }
            finally
            {
                // Runs in finally, so the thread's cache is dropped even when packing or the
                // missing-cache check throws.
                Reset();
            }
        }

        internal static void Reset()
        {
            ThreadLocalCache.Value?.Clear();
            ThreadLocalCache.Value = null;
        }

        /// <summary>
        /// One cache per thread, so concurrent XML deserializations on different threads do not mix
        /// their bits.
        /// </summary>
        static ThreadLocal<XmlCache?> ThreadLocalCache = new ThreadLocal<XmlCache?>(() => null);

    }

    /// <summary>
    /// Thin forwarders to Aval's lock; the key from EnterLock is what FreeLocked and ExitLock
    /// expect.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    static long EnterLock() => Aval.EnterLock();

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    static void ExitLock(long key) => Aval.ExitLock(key);

    /// <summary>
    /// Each New overload maps allocation failure to WsFull.Throw instead of letting an
    /// OutOfMemoryException escape.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static BoolArray New(int nelm)
    {
        try
        {
            return new BoolArray(nelm);
        }
        catch (OutOfMemoryException)
        {
            WsFull.Throw();
            return null!; // unreachable
        }
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static BoolArray New(byte[] bytes, int nelm)
    {
        try
        {
            return new BoolArray(bytes, nelm);
        }
        catch (OutOfMemoryException)
        {
            WsFull.Throw();
            return null!; // unreachable
        }
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static BoolArray New(bool b)
    {
        try
        {
            return new BoolArray(b);
        }
        catch (OutOfMemoryException)
        {
            WsFull.Throw();
            return null!; // unreachable
        }
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static BoolArray New(bool[] bools)
    {
        try
        {
            return new BoolArray(bools);
        }
        catch (OutOfMemoryException)
        {
            WsFull.Throw();
            return null!; // unreachable
        }
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Free()
    {
        // The field is read into a local and nulled before Aval.Free, so a second Free finds null
        // and does nothing.
        var bytes = _bytes;
        if (bytes != null)
        {
            _bytes = null;
            Aval.Free(bytes);
        }
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void FreeLocked(long key)
    {
        // Same as Free, but passes the caller's lock key so Aval frees under a lock the caller
        // already holds.
        var bytes = _bytes;
        if (bytes != null)
        {
            _bytes = null;
            Aval.FreeLocked(bytes, key);
        }
    }

    /// <summary>
    /// Addition binds tighter than shift, so this is (8 + ceil(nelm/64)) &lt;&lt; 3. For example,
    /// nelm = 100 gives (100 + 63) &gt;&gt; 6 = 2, then (8 + 2) &lt;&lt; 3 = 80 bytes. The result
    /// is always a whole number of 8-byte words.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int PaddedByteLength(int nelm) => 8 + (nelm + ResidueMask64 >> 6) << 3;

    public BoolArray(int nelm)
    {
        Length = nelm;
        // ClearAll zeroes every byte, padding included, so all bits start false whatever Aval.New
        // returns.
        _bytes = Aval.New<byte>(PaddedByteLength(nelm)); ClearAll();
    }

    public BoolArray(bool value)
    {
        Length = 1;
        // An 8-byte buffer is one ulong, which covers LongCount = 1 for PackedLongs; 0x80 sets
        // stream position 0.
        if (value)
            _bytes = [0x80, 0, 0, 0, 0, 0, 0, 0];
        else
            _bytes = new byte[8];
    }

    public BoolArray(bool[] values)
    {
        Length = values.Length;
        _bytes = Pack64(values);
    }

    public BoolArray(byte[] bytes, int nelm)
    {
        Length = nelm;
        // Adopts the caller's buffer without copying or checking its size. It needs at least
        // ByteCount bytes for indexing and unpacking, and LongCount * 8 bytes for PackedLongs.
        _bytes = bytes;
    }

    /// <summary>
    /// Reallocates padded storage for <paramref name="nelm"/> bits, copies the existing
    /// bytes that fit and frees the old buffer.
    /// </summary>
    internal void Resize(int nelm)
    {
        // For example, growing from 10 to 200 bits goes from 72 to 96 bytes and copies all 72 old
        // bytes. Shrinking copies only as many bytes as the new size holds.
        int paddedLength = PaddedByteLength(nelm);
        var bytes = Aval.New<byte>(paddedLength);
        Array.Copy(_bytes!, bytes, Math.Min(_bytes!.Length, paddedLength));
        Aval.Free(_bytes);
        _bytes = bytes;
        Length = nelm;
    }

    /// <summary>
    /// Packs the bools MSB-first into a newly allocated padded buffer.
    /// </summary>
    private static byte[] Pack64(bool[] bools)
    {
        // Pack writes only the first ceil(n/8) bytes, so the rest of the buffer is whatever
        // Aval.New supplied.
        var bytes = Aval.New<byte>(PaddedByteLength(bools.Length));
        Pack(bools, bytes);
        return bytes;
    }

    /// <summary>
    /// Write one partial byte at a time; the current byte is held in a
    /// register until we either roll over to the next byte or finish.
    /// </summary>
    private static void Pack(bool[] bools, byte[] bytes)
    {
        // bIdx is the next byte to write, current accumulates the bits of that byte, and mask
        // walks from 0x80 down to 0x01.
        int bIdx = 0;
        byte current = 0;
        uint mask = Mask0;
        for (int i = 0; i < bools.Length; ++i)
        {
            if (bools[i])
                current |= (byte)mask;
            mask >>= 1;
            // After the eighth bit the mask shifts to zero, so the full byte is stored and the
            // mask restarts at Mask0.
            if (mask == 0)
            {
                bytes[bIdx++] = current;
                current = 0;
                mask = Mask0;
            }
        }
        // A partial last byte is flushed only here. For example, {true, false, true} leaves
        // current = 0xA0, which is stored at bytes[0].
        if ((bools.Length & (8 - 1)) != 0)
            bytes[bIdx] = current;
    }

    public static bool[] UnpackAsBool(byte[] bytes, int nelm)
    {
        // For nelm = 0 this returns the empty array from Aval.New without reading bytes.
        var bools = Aval.New<bool>(nelm);
        if (nelm > 0)
        {
            int i = -1;
            int bIdx = -1;
            // end counts whole bytes. Indices start at -1 because every write pre-increments, and
            // after the loop bIdx equals end, which is the byte holding any remainder.
            int end = nelm >> 3;
            while (++bIdx < end)
            {
                var b = bytes[bIdx];
                bools[++i] = (Mask0 & b) != 0;
                bools[++i] = (Mask1 & b) != 0;
                bools[++i] = (Mask2 & b) != 0;
                bools[++i] = (Mask3 & b) != 0;
                bools[++i] = (Mask4 & b) != 0;
                bools[++i] = (Mask5 & b) != 0;
                bools[++i] = (Mask6 & b) != 0;
                bools[++i] = (Mask7 & b) != 0;
            }
            // l is the number of leftover bits. For example, nelm = 11 reads one whole byte and
            // then the top 3 bits of bytes[1].
            int l = nelm & (8 - 1);
            if (l > 0)
            {
                var b = bytes[bIdx];
                switch (l)
                {
                    case 1:
                        bools[++i] = (Mask0 & b) != 0;
                        break;
                    case 2:
                        bools[++i] = (Mask0 & b) != 0;
                        bools[++i] = (Mask1 & b) != 0;
                        break;
                    case 3:
                        bools[++i] = (Mask0 & b) != 0;
                        bools[++i] = (Mask1 & b) != 0;
                        bools[++i] = (Mask2 & b) != 0;
                        break;
                    case 4:
                        bools[++i] = (Mask0 & b) != 0;
                        bools[++i] = (Mask1 & b) != 0;
                        bools[++i] = (Mask2 & b) != 0;
                        bools[++i] = (Mask3 & b) != 0;
                        break;
                    case 5:
                        bools[++i] = (Mask0 & b) != 0;
                        bools[++i] = (Mask1 & b) != 0;
                        bools[++i] = (Mask2 & b) != 0;
                        bools[++i] = (Mask3 & b) != 0;
                        bools[++i] = (Mask4 & b) != 0;
                        break;
                    case 6:
                        bools[++i] = (Mask0 & b) != 0;
                        bools[++i] = (Mask1 & b) != 0;
                        bools[++i] = (Mask2 & b) != 0;
                        bools[++i] = (Mask3 & b) != 0;
                        bools[++i] = (Mask4 & b) != 0;
                        bools[++i] = (Mask5 & b) != 0;
                        break;
                    case 7:
                        bools[++i] = (Mask0 & b) != 0;
                        bools[++i] = (Mask1 & b) != 0;
                        bools[++i] = (Mask2 & b) != 0;
                        bools[++i] = (Mask3 & b) != 0;
                        bools[++i] = (Mask4 & b) != 0;
                        bools[++i] = (Mask5 & b) != 0;
                        bools[++i] = (Mask6 & b) != 0;
                        break;
                }
            }
        }
        return bools;
    }

    private static int[] UnpackAsInt(byte[] bytes, int nelm)
    {
        var ints = Aval.New<int>(nelm);
        if (nelm > 0)
        {
            int i = -1;
            int bIdx = -1;
            int end = nelm >> 3;
            while (++bIdx < end)
            {
                var b = bytes[bIdx];
                // Same layout as UnpackAsBool, but each bit is shifted down to 0 or 1 instead of
                // being tested against a mask.
                ints[++i] = (b >> 7) & 1;
                ints[++i] = (b >> 6) & 1;
                ints[++i] = (b >> 5) & 1;
                ints[++i] = (b >> 4) & 1;
                ints[++i] = (b >> 3) & 1;
                ints[++i] = (b >> 2) & 1;
                ints[++i] = (b >> 1) & 1;
                ints[++i] = (b >> 0) & 1;
            }
            int l = nelm & (8 - 1);
            if (l > 0)
            {
                var b = bytes[bIdx];
                switch (l)
                {
                    case 1:
                        ints[++i] = (b >> 7) & 1;
                        break;
                    case 2:
                        ints[++i] = (b >> 7) & 1;
                        ints[++i] = (b >> 6) & 1;
                        break;
                    case 3:
                        ints[++i] = (b >> 7) & 1;
                        ints[++i] = (b >> 6) & 1;
                        ints[++i] = (b >> 5) & 1;
                        break;
                    case 4:
                        ints[++i] = (b >> 7) & 1;
                        ints[++i] = (b >> 6) & 1;
                        ints[++i] = (b >> 5) & 1;
                        ints[++i] = (b >> 4) & 1;
                        break;
                    case 5:
                        ints[++i] = (b >> 7) & 1;
                        ints[++i] = (b >> 6) & 1;
                        ints[++i] = (b >> 5) & 1;
                        ints[++i] = (b >> 4) & 1;
                        ints[++i] = (b >> 3) & 1;
                        break;
                    case 6:
                        ints[++i] = (b >> 7) & 1;
                        ints[++i] = (b >> 6) & 1;
                        ints[++i] = (b >> 5) & 1;
                        ints[++i] = (b >> 4) & 1;
                        ints[++i] = (b >> 3) & 1;
                        ints[++i] = (b >> 2) & 1;
                        break;
                    case 7:
                        ints[++i] = (b >> 7) & 1;
                        ints[++i] = (b >> 6) & 1;
                        ints[++i] = (b >> 5) & 1;
                        ints[++i] = (b >> 4) & 1;
                        ints[++i] = (b >> 3) & 1;
                        ints[++i] = (b >> 2) & 1;
                        ints[++i] = (b >> 1) & 1;
                        break;
                }
            }
        }
        return ints;
    }

    private static double[] UnpackAsDouble(byte[] bytes, int nelm)
    {
        // Same traversal as UnpackAsInt; each 0 or 1 int result is widened to 0.0 or 1.0.
        var dbls = Aval.New<double>(nelm);
        if (nelm > 0)
        {
            int i = -1;
            int bIdx = -1;
            int end = nelm >> 3;
            while (++bIdx < end)
            {
                var b = bytes[bIdx];
                dbls[++i] = (b >> 7) & 1;
                dbls[++i] = (b >> 6) & 1;
                dbls[++i] = (b >> 5) & 1;
                dbls[++i] = (b >> 4) & 1;
                dbls[++i] = (b >> 3) & 1;
                dbls[++i] = (b >> 2) & 1;
                dbls[++i] = (b >> 1) & 1;
                dbls[++i] = (b >> 0) & 1;
            }
            int l = nelm & (8 - 1);
            if (l > 0)
            {
                var b = bytes[bIdx];
                switch (l)
                {
                    case 1:
                        dbls[++i] = (b >> 7) & 1;
                        break;
                    case 2:
                        dbls[++i] = (b >> 7) & 1;
                        dbls[++i] = (b >> 6) & 1;
                        break;
                    case 3:
                        dbls[++i] = (b >> 7) & 1;
                        dbls[++i] = (b >> 6) & 1;
                        dbls[++i] = (b >> 5) & 1;
                        break;
                    case 4:
                        dbls[++i] = (b >> 7) & 1;
                        dbls[++i] = (b >> 6) & 1;
                        dbls[++i] = (b >> 5) & 1;
                        dbls[++i] = (b >> 4) & 1;
                        break;
                    case 5:
                        dbls[++i] = (b >> 7) & 1;
                        dbls[++i] = (b >> 6) & 1;
                        dbls[++i] = (b >> 5) & 1;
                        dbls[++i] = (b >> 4) & 1;
                        dbls[++i] = (b >> 3) & 1;
                        break;
                    case 6:
                        dbls[++i] = (b >> 7) & 1;
                        dbls[++i] = (b >> 6) & 1;
                        dbls[++i] = (b >> 5) & 1;
                        dbls[++i] = (b >> 4) & 1;
                        dbls[++i] = (b >> 3) & 1;
                        dbls[++i] = (b >> 2) & 1;
                        break;
                    case 7:
                        dbls[++i] = (b >> 7) & 1;
                        dbls[++i] = (b >> 6) & 1;
                        dbls[++i] = (b >> 5) & 1;
                        dbls[++i] = (b >> 4) & 1;
                        dbls[++i] = (b >> 3) & 1;
                        dbls[++i] = (b >> 2) & 1;
                        dbls[++i] = (b >> 1) & 1;
                        break;
                }
            }
        }
        return dbls;
    }

    public bool this[int index]
    {
        // Reads byte index >> 3 against 0x80 shifted right by index & 7. No check against Length
        // is made, and an index outside the buffer throws from the array access.
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        get => (_bytes![index >> 3] & 0x80 >>> (index & 7)) != 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        set
        {
            // true ORs in the position's mask, and false ANDs with NotMask shifted to the same
            // position, leaving the other seven bits unchanged.
            if (value)
                _bytes![index >> 3] |= (byte)(Mask0 >> (index & 7));
            else
                _bytes![index >> 3] &= (byte)(NotMask >> (index & 7));
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void SetBit(int index)
    {
        // Sets one bit to 1 without bounds checks; ClearBit below is its inverse, using the
        // NotMask shift.
        _bytes![index >> 3] |= (byte)(Mask0 >> (index & 7));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ClearBit(int index)
    {
        _bytes![index >> 3] &= (byte)(NotMask >> (index & 7));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ClearAll()
    {
        // Zeroes the whole buffer, padding included, not just ByteCount bytes.
        Array.Clear(_bytes!);
    }

    /// <summary>
    /// Returns 0 or 1 for the bit at <paramref name="index"/>.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public int GetInt(int index) => (_bytes![index >> 3] >> (7 - (index & 7))) & 1;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Fill(bool value)
    {
        var bytes = _bytes!;
        // Only ByteCount bytes are filled, so true also sets the unused bits of the last byte. For
        // example, Length 10 sets bits 10 to 15 as well. Bytes past ByteCount are untouched.
        var span = bytes.AsSpan(0, ByteCount);
        span.Fill(value ? (byte)0xFF : (byte)0x00);
    }

    /// <summary>
    /// Mask of the first <c>residue &amp; 63</c> bits of a 64-bit chunk of the packed
    /// buffer, read as a little-endian ulong.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static ulong TailMask64(int residue) => _tailMasks64[residue & ResidueMask64];

    /// <summary>
    /// Exposes the live buffer, padding included, with no copy.
    /// </summary>
    public byte[] PackedBytes => _bytes!;

    [XmlIgnore]
    public Span<ulong> PackedLongs => MemoryMarshal.Cast<byte, ulong>(_bytes.AsSpan()).Slice(0, LongCount);

    [XmlIgnore]
    public int Length { get; private set; }

    /// <summary>
    /// Ceiling divisions of the bit count. For example, Length 65 gives ByteCount 9, IntCount 3 and
    /// LongCount 2.
    /// </summary>
    [XmlIgnore]
    public int ByteCount => ((Length + 7) >> 3);

    [XmlIgnore]
    public int IntCount => ((Length + 31) >> 5);

    [XmlIgnore]
    public int LongCount => ((Length + ResidueMask64) >> 6);

    public bool[] Unpack() => UnpackAsBool(_bytes!, Length);

    public int[] UnpackAsInt() => UnpackAsInt(_bytes!, Length);

    public double[] UnpackAsDouble() => UnpackAsDouble(_bytes!, Length);

    public override string ToString()
    {
        var sb = new System.Text.StringBuilder();
        // i walks the bits, and j counts bits in the current group so that a ':' goes before every
        // ninth bit. For example, 10 bits give "10000000:01".
        int i = 0;
        int j = 0;
        for (; i < Length; ++i)
        {
            if (++j > 8)
            {
                j = 1;
                _ = sb.Append(':');
                // The length is checked only at group boundaries, so output stops after a whole
                // group, just past 1024 characters, and ends with "...".
                if (sb.Length > 1024)
                {
                    _ = sb.Append("...");
                    return sb.ToString();
                }
            }
            _ = sb.Append(this[i] ? '1' : '0');
        }
        return sb.ToString();
    }

}
