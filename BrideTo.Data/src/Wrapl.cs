using System;
using System.Buffers.Binary;
using System.IO;

namespace BrideTo.Data;

/// <summary>
/// Wraps an array into bytes and back. A block is four little-endian Int32s (its total length,
/// Nelm, type as DT, rank), the shape, then the values: Zc one byte each, Ucs and Int four bytes,
/// Double eight, Bool packed MSB first; nested and mixed arrays hold the offsets (from the start
/// of the wrapped bytes) of their items' blocks, which follow. An empty nested array holds its
/// prototype. Blocks are padded to a multiple of four bytes; a simple block ends with a 4-byte
/// trailer. The type is read from byte 8 alone (the file systems set byte 9). Mode array adds 4
/// spare bytes at the end; mode bits unwraps a block whose first 8 bytes were left out.
/// </summary>
public class Wrapl
{
    public enum Mode { std, mode6, array, bits, COMPACT, AV, BA }

    private const int HeaderLength = 16;
    private byte[] _data;
    private int _pos;
    private int _shift; // bits: the data starts 8 bytes into a block

    public byte[] Wrap(Aval av, Mode mode)
    {
        var w = new BinaryWriter(new MemoryStream());
        WriteBlock(w, av);
        if (mode == Mode.array) w.Write(0);
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    /// <summary>With check set, a block longer than the bytes given is a CONVERSION ERROR.</summary>
    public Aval UnWrap(byte[] data, Mode mode, bool check)
    {
        _data = data;
        _shift = mode == Mode.bits ? 8 : 0;
        try { return check && _shift == 0 && DrGetLeadingLength(data) > data.Length ? throw new ConversionError("Wrapped data truncated") : ReadBlock(0); }
        catch (Exception e) when (e is ArgumentException or IndexOutOfRangeException) { throw new ConversionError("Wrapped data damaged"); }
        finally { _data = null; }
    }

    private static void WriteBlock(BinaryWriter w, Aval av)
    {
        if (av.Type == DT.String) av = av.DeString();
        if (av.Type == DT.Char) av = av.DemoteCharToZc() is { Type: DT.Zc } zc ? zc : new Aval(DT.Ucs, av.Shape, Array.ConvertAll(av.CharValues, c => (uint)c));
        int start = (int)w.BaseStream.Position;
        w.Write(0);
        w.Write(av.Nelm);
        w.Write((int)av.WraplType); // byte 8: type; byte 9: status, set by the file systems
        w.Write(av.Rank);
        foreach (int d in av.Shape) w.Write(d);
        switch (av.Type)
        {
            case DT.Zc: w.Write(av.ZcValues, 0, av.Nelm); break;
            case DT.Ucs: for (int i = 0; i < av.Nelm; i++) w.Write(av.UcsValues[i]); break;
            case DT.Bool: w.Write(av.BoolValues.PackedBytes, 0, av.BoolValues.ByteCount); break;
            case DT.Int: for (int i = 0; i < av.Nelm; i++) w.Write(av.IntValues[i]); break;
            case DT.Double: for (int i = 0; i < av.Nelm; i++) w.Write(av.DoubleValues[i]); break;
            case DT.Aval:
                Aval[] items = av.AvalValues.UnsafeValues;
                int offsets = (int)w.BaseStream.Position;
                w.Write(new byte[4 * items.Length]);
                for (int i = 0; i < items.Length; i++)
                {
                    int pos = (int)w.BaseStream.Position;
                    w.Seek(offsets + 4 * i, SeekOrigin.Begin);
                    w.Write(pos);
                    w.Seek(pos, SeekOrigin.Begin);
                    WriteBlock(w, items[i]);
                }
                break;
            default: throw new ConversionError("Unsupported data type DT.{0}", av.Type.ToString());
        }
        while (w.BaseStream.Position % 4 != 0) w.Write((byte)0);
        if (av.Type != DT.Aval) w.Write(0); // trailer: the component files leave it out
        int end = (int)w.BaseStream.Position;
        w.Seek(start, SeekOrigin.Begin);
        w.Write(end - start);
        w.Seek(end, SeekOrigin.Begin);
    }

    private Aval ReadBlock(int start)
    {
        int rank = ReadInt(start + 12);
        if (rank < 0 || rank > Aval.MaxRank) throw new ConversionError("Invalid rank");
        int[] shape = rank == 0 ? Aval.ScalarShape : new int[rank];
        for (int i = 0; i < rank; i++) shape[i] = ReadInt(start + HeaderLength + 4 * i);
        _pos = start + HeaderLength + 4 * rank;
        var av = new Aval(this, (DT)_data[start + 8 - _shift], shape, start == 0 && _shift != 0 ? Aval.ProdShape(shape) : ReadInt(start + 4));
        av.UnWrap(this);
        return av;
    }

    private int ReadInt(int pos) => BinaryPrimitives.ReadInt32LittleEndian(_data.AsSpan(pos - _shift));

    private ReadOnlySpan<byte> Take(int n)
    {
        var span = _data.AsSpan(_pos - _shift, n);
        _pos += n;
        return span;
    }

    internal object ReadZcValues(int nelm) => Take(nelm).ToArray();

    internal object ReadUcsValues(int nelm) => System.Runtime.InteropServices.MemoryMarshal.Cast<byte, uint>(Take(4 * nelm)).ToArray();

    internal object ReadIntValues(int nelm) => System.Runtime.InteropServices.MemoryMarshal.Cast<byte, int>(Take(4 * nelm)).ToArray();

    internal object ReadDoubleValues(int nelm) => System.Runtime.InteropServices.MemoryMarshal.Cast<byte, double>(Take(8 * nelm)).ToArray();

    internal object ReadBoolValues(int nelm)
    {
        var bytes = Aval.New<byte>(BoolArray.PaddedByteLength(nelm));
        Take((nelm + 7) >> 3).CopyTo(bytes);
        return BoolArray.New(bytes, nelm);
    }

    /// <summary>A mixed array holds offsets of its items, like a nested one.</summary>
    internal object ReadHetValues(int nelm) => ReadIntValues(nelm);

    internal AvalArray OffsetsToAvals(int[] offsets)
    {
        var items = AvalArray.New(offsets.Length);
        for (int i = 0; i < offsets.Length; i++)
            items[i] = ReadBlock(offsets[i]);
        return items;
    }

    // ── header of a wrapped block held in bytes

    public static int DrGetLeadingLength(byte[] data) => BinaryPrimitives.ReadInt32LittleEndian(data);

    public static int DrGetNelm(byte[] data) => BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(4));

    public static DT DrGetType(byte[] data) => (DT)BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(8));

    public static int DrGetRank(byte[] data) => BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(12));

    public static int[] DrGetShape(byte[] data)
    {
        int[] shape = new int[DrGetRank(data)];
        for (int i = 0; i < shape.Length; i++) shape[i] = BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(HeaderLength + 4 * i));
        return shape;
    }

    public static int DrGetValueOffset(byte[] data) => HeaderLength + 4 * DrGetRank(data);

    /// <summary>A copy of the header (up to the values) with id in place of the leading length.</summary>
    public static byte[] DrGetHeader(byte[] data, int id)
    {
        byte[] header = data.AsSpan(0, DrGetValueOffset(data)).ToArray();
        BinaryPrimitives.WriteInt32LittleEndian(header, id);
        return header;
    }
}
