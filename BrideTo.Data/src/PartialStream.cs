using System;
using System.IO;

namespace BrideTo.Data;

/// <summary>
/// Read-only window of length bytes starting at offset in another stream; Ser hashes a part of a
/// workspace stream through it. Disposing it leaves the underlying stream open.
/// </summary>
internal class PartialStream : Stream
{
    private readonly Stream _stream;
    private readonly long _offset;
    private readonly long _length;
    private long _position;

    internal PartialStream(Stream stream, long offset, long length)
    {
        _stream = stream;
        _offset = offset;
        _length = length;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        long left = _length - _position;
        if (count > left) count = (int)Math.Max(0, left);
        if (count == 0) return 0;
        _stream.Position = _offset + _position;
        int n = _stream.Read(buffer, offset, count);
        _position += n;
        return n;
    }

    public override bool CanRead => true;
    public override bool CanSeek => true;
    public override bool CanWrite => false;
    public override long Length => _length;
    public override long Position { get => _position; set => _position = value; }
    public override void Flush() { }

    public override long Seek(long offset, SeekOrigin origin) => _position = origin switch
    {
        SeekOrigin.Begin => offset,
        SeekOrigin.Current => _position + offset,
        _ => _length + offset,
    };

    public override void SetLength(long value) => throw new NotSupportedException();
    public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
}
