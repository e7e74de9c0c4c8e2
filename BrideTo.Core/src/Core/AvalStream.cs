using System.Buffers.Binary;
using System.IO;
using BrideTo.Data;

namespace BrideTo.Core;

/// <summary>
/// Reads and writes whole arrays in a byte stream (the shared buffer of the 32-bit bridge), one
/// after another from Position. Each array is one wrapped block (Wrapl), which starts with its own
/// length; a missing array (null) is written as a length of 0.
/// </summary>
internal class AvalStream
{
    private readonly Stream _stream;
    private readonly Wrapl _wrapl = new Wrapl();

    internal AvalStream(Stream stream) => _stream = stream;

    internal long Position
    {
        get => _stream.Position;
        set => _stream.Position = value;
    }

    internal void WriteAval(Aval av)
    {
        byte[] block = av == null ? new byte[4] : _wrapl.Wrap(av, Wrapl.Mode.std);
        _stream.Write(block, 0, block.Length);
    }

    internal Aval ReadAval()
    {
        var length = new byte[4];
        _stream.ReadExactly(length);
        int n = BinaryPrimitives.ReadInt32LittleEndian(length);
        if (n == 0) return null;
        var block = new byte[n];
        length.CopyTo(block, 0);
        _stream.ReadExactly(block, 4, n - 4);
        return _wrapl.UnWrap(block, Wrapl.Mode.std, true);
    }
}
