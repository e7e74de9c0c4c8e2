// Stand-in for zlib.net's ZStream (the package is not served): only the members that BrideTo.Core's DrZip calls,
// written from that caller. The machine's zlib (libz.so.1) does the deflating and inflating, with zlib's own return
// codes (0 ok, 1 stream end, -2 stream, -3 data, -5 buffer error) and flush modes (0 none, 4 finish).
using System.Runtime.InteropServices;

namespace ComponentAce.Compression.Libs.zlib
{
    public sealed unsafe class ZStream
    {
        const string Lib = "libz.so.1";
        const int Z_STREAM_ERROR = -2;

        public byte[] next_in;
        public int next_in_index;
        public int avail_in;
        public long total_in;
        public byte[] next_out;
        public int next_out_index;
        public int avail_out;
        public long total_out;

        Native* z;
        bool deflating;
        byte[] scratch = [];

        /// <summary>A negative windowBits means raw deflate data without a header; the level is set by deflateParams.</summary>
        public int deflateInit(int memLevel, int windowBits)
        {
            Open(true);
            return Opened(deflateInit2_(z, -1, 8, windowBits, memLevel, 0, zlibVersion(), sizeof(Native)));
        }

        public int deflateParams(int level, int strategy) => Run(s => zdeflateParams(s, level, strategy));

        public int deflate(int flush) => Run(s => zdeflate(s, flush));

        public int deflateEnd() => End();

        public int inflateInit(int windowBits)
        {
            Open(false);
            return Opened(inflateInit2_(z, windowBits, zlibVersion(), sizeof(Native)));
        }

        public int inflate(int flush) => Run(s => zinflate(s, flush));

        public int inflateEnd() => End();

        ~ZStream() => End();

        void Open(bool deflate)
        {
            End();
            deflating = deflate;
            z = (Native*)NativeMemory.AllocZeroed((nuint)sizeof(Native));
        }

        int Opened(int rc)
        {
            if (rc != 0)
            {
                NativeMemory.Free(z);
                z = null;
            }
            else
            {
                total_in = total_out = 0;
            }
            return rc;
        }

        int End()
        {
            if (z == null) return Z_STREAM_ERROR;
            int rc = deflating ? zdeflateEnd(z) : zinflateEnd(z);
            NativeMemory.Free(z);
            z = null;
            return rc;
        }

        /// <summary>
        /// Runs one zlib call over next_in and next_out from their indexes, then moves the indexes, counts and totals on
        /// as zlib did. The caller may count more room in avail_out than next_out has: zlib then writes to a scratch
        /// buffer, and output past the end of next_out fails as a write past an array's end does.
        /// </summary>
        int Run(Call call)
        {
            if (z == null) return Z_STREAM_ERROR;
            int inLength = next_in?.Length ?? 0, outLength = next_out?.Length ?? 0;
            if ((uint)next_in_index > (uint)inLength || (uint)avail_in > (uint)(inLength - next_in_index)
                || (uint)next_out_index > (uint)outLength || avail_out < 0)
                throw new IndexOutOfRangeException();
            int room = outLength - next_out_index;
            byte[] output = next_out;
            int at = next_out_index;
            if (avail_out > room)
            {
                if (scratch.Length < avail_out) scratch = new byte[avail_out];
                output = scratch;
                at = 0;
            }
            int rc, written;
            fixed (byte* pin = next_in, pout = output)
            {
                z->next_in = pin + next_in_index;
                z->avail_in = (uint)avail_in;
                z->next_out = pout + at;
                z->avail_out = (uint)avail_out;
                rc = call(z);
                next_in_index = (int)(z->next_in - pin);
                written = (int)(z->next_out - pout) - at;
            }
            avail_in = (int)z->avail_in;
            total_in = (long)z->total_in.Value;
            total_out = (long)z->total_out.Value;
            if (output != next_out && written > 0)
            {
                if (written > room) throw new IndexOutOfRangeException();
                Buffer.BlockCopy(output, 0, next_out, next_out_index, written);
            }
            next_out_index += written;
            avail_out -= written;
            return rc;
        }

        delegate int Call(Native* strm);

        /// <summary>zlib's z_stream.</summary>
        [StructLayout(LayoutKind.Sequential)]
        struct Native
        {
            public byte* next_in;
            public uint avail_in;
            public CULong total_in;
            public byte* next_out;
            public uint avail_out;
            public CULong total_out;
            public IntPtr msg, state, zalloc, zfree, opaque;
            public int data_type;
            public CULong adler, reserved;
        }

        [DllImport(Lib)] static extern IntPtr zlibVersion();
        [DllImport(Lib)] static extern int deflateInit2_(Native* strm, int level, int method, int windowBits, int memLevel, int strategy, IntPtr version, int streamSize);
        [DllImport(Lib, EntryPoint = "deflateParams")] static extern int zdeflateParams(Native* strm, int level, int strategy);
        [DllImport(Lib, EntryPoint = "deflate")] static extern int zdeflate(Native* strm, int flush);
        [DllImport(Lib, EntryPoint = "deflateEnd")] static extern int zdeflateEnd(Native* strm);
        [DllImport(Lib)] static extern int inflateInit2_(Native* strm, int windowBits, IntPtr version, int streamSize);
        [DllImport(Lib, EntryPoint = "inflate")] static extern int zinflate(Native* strm, int flush);
        [DllImport(Lib, EntryPoint = "inflateEnd")] static extern int zinflateEnd(Native* strm);
    }
}
