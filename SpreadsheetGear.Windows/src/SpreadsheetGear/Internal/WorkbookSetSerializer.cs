/*
 * Reads and writes a set of workbooks as a flat binary stream of records, with base64 string
 * wrappers around the byte forms. Each record is a little-endian 32-bit type, a 32-bit byte length
 * and then the payload. SaveToBytes writes a Header record, then a Workbook record holding each
 * workbook's saved bytes and a Name record holding its full name as UTF-16 code units, and ends
 * with an End record. Load reads records until End, opens each Workbook payload into the held set
 * and passes each Name to the most recently opened workbook.
 */
using System;
using System.IO;
using System.Text;

using SpreadsheetGear;

namespace SpreadsheetGear.Internal
{
    class WorkbookSetSerializer : IDisposable
    {
        IWorkbookSet workbookSet;

        internal WorkbookSetSerializer(IWorkbookSet set) { workbookSet = set; }

        /// <summary>
        /// The new set is filled at once, so data must contain at least an End record or the read
        /// throws EndOfStreamException.
        /// </summary>
        internal WorkbookSetSerializer(byte[] data) { workbookSet = 緡.䋇().__na51d692a2a39900fb89d01f7(); Load(data); }

        internal IWorkbookSet WorkbookSet
        {
            get { return workbookSet; }
            set { workbookSet = value; }
        }

        void IDisposable.Dispose()
        {
            if (workbookSet != null)
            {
                ((IDisposable)workbookSet).Dispose();
                // Clearing the field makes a second Dispose do nothing.
                workbookSet = null;
            }
        }

        internal void Load(byte[] data)
        {
            Stream stream = 佋.__nd4fe012e34da90638e4e5613(new MemoryStream(data), false, -1L, data.Length);
            IWorkbook workbook = null;
            StringBuilder name = new StringBuilder();
            for (; ; )
            {
                RecordType type = (RecordType)ReadInt32(stream);
                int len = ReadInt32(stream);
                // The length is checked for every record type, End included, before any payload is
                // read.
                if (len < 0)
                    throw new InvalidDataException();
                switch (type)
                {
                    case RecordType.End:
                        return;
                    case RecordType.Header:
                        // The Header payload is read as one integer whatever len says, which
                        // matches the length of 4 written by SaveToBytes.
                        ReadInt32(stream);
                        break;
                    case RecordType.Workbook:
                        // A later Name record applies to this workbook; a Name that arrives before
                        // any Workbook record passes null on.
                        workbook = workbookSet.Workbooks.OpenFromMemory(ReadBytes(stream, len));
                        break;
                    case RecordType.Name:
                        name.Length = 0;
                        // Names take two bytes per character, so an odd length cannot be valid;
                        // "Book1" has length 10.
                        if ((len & 1) != 0)
                            throw new InvalidDataException();
                        for (; len > 0; len -= 2)
                            name.Append(ReadChar(stream));
                        煝.__nd3d5aef8d9089b9a45e08a37(workbook).㶐().__nd3d5aef8d9089b9a45e08a37(name.ToString());
                        break;
                    default:
                        // Unknown record types are skipped by their length, so readers can step
                        // over them.
                        ReadBytes(stream, len);
                        break;
                }
            }
        }

        internal void Load(string data) { Load(Convert.FromBase64String(data)); }

        internal byte[] SaveToBytes()
        {
            䦻 output = new 䦻();
            Stream stream = 亙.__nd3d5aef8d9089b9a45e08a37(output);
            WriteInt32(stream, (int)RecordType.Header);
            WriteInt32(stream, 4);
            WriteInt32(stream, 0);
            for (int i = 0; i < workbookSet.Workbooks.Count; i++)
            {
                var workbook = (勅)(object)workbookSet.Workbooks[i];
                var data = new 䦻();
                // Whatever this field holds is put back in the finally block, even if SaveToStream
                // throws.
                勅.__nc2d5df78c1455fd4954029ed saved = workbook.ㆾ;
                if (ⱺ.__nd4fe012e34da90638e4e5613(saved.__nd4fe012e34da90638e4e5613, (ⱺ)null))
                {
                    workbook.__nd3d5aef8d9089b9a45e08a37(ⳓ.__n3dbd8a0ced0f8fcadc81d608);
                    workbook.__nd3d5aef8d9089b9a45e08a37((__n6a5abaa672b663831646373f)null);
                }

                try
                {
                    workbook.SaveToStream(data, workbook.__na51d692a2a39900fb89d01f7);
                }
                finally
                {
                    workbook.ㆾ = saved;
                }

                WriteInt32(stream, (int)RecordType.Workbook);
                // The length is written before the payload because Load reads exactly this many
                // bytes for the workbook.
                WriteInt32(stream, (int)((Stream)data).Length);
                data.__nd3d5aef8d9089b9a45e08a37(stream, true);
                WriteInt32(stream, (int)RecordType.Name);
                var name = workbook.FullName;
                // Byte count, not character count: a 5-character name is written as 10.
                WriteInt32(stream, name.Length * 2);
                for (int i2 = 0; i2 < name.Length; i2++)
                    WriteChar(stream, name[i2]);
            }
            WriteInt32(stream, (int)RecordType.End);
            // End carries a zero length so it has the same shape as the other records.
            WriteInt32(stream, 0);
            stream.Close();
            return ((MemoryStream)output).ToArray();
        }

        internal string SaveToString() { return Convert.ToBase64String(SaveToBytes()); }

        static byte[] ReadBytes(Stream stream, int count)
        {
            if (count < 0)
                throw new InvalidDataException();
            using (MemoryStream buffer = new MemoryStream())
            {
                // The buffer is capped at 81920 bytes and reused, so a large count is read in
                // pieces.
                byte[] chunk = new byte[Math.Min(count, 81920)];
                while (count > 0)
                {
                    int read = stream.Read(chunk, 0, Math.Min(count, chunk.Length));
                    // Read may return fewer bytes than asked, so the loop continues; a zero result
                    // means the data ended early.
                    if (read <= 0)
                        throw new EndOfStreamException();
                    buffer.Write(chunk, 0, read);
                    count -= read;
                }
                return buffer.ToArray();
            }
        }

        static char ReadChar(Stream stream)
        {
            int lo = stream.ReadByte(), hi = stream.ReadByte();
            // Only hi is checked, because if lo hit the end of the stream then hi did too; bytes
            // 41 00 give 'A'.
            if (hi < 0)
                throw new EndOfStreamException();
            return (char)((hi << 8) + lo);
        }

        static int ReadInt32(Stream stream)
        {
            int b1 = stream.ReadByte(), b2 = stream.ReadByte(), b3 = stream.ReadByte(), b4 = stream.ReadByte();
            if (b4 < 0)
                throw new EndOfStreamException();
            // Little-endian: bytes 01 00 00 00 give 1, and bytes 00 01 00 00 give 256.
            return (b4 << 24) + (b3 << 16) + (b2 << 8) + b1;
        }

        static void WriteBytes(Stream stream, byte[] value)
        {
            stream.Write(value, 0, value.Length);
        }

        static void WriteChar(Stream stream, char value)
        {
            stream.WriteByte((byte)(value & 0xFF));
            stream.WriteByte((byte)((value >> 8) & 0xFF));
        }

        static void WriteInt32(Stream stream, int value)
        {
            stream.WriteByte((byte)(value & 0xFF));
            stream.WriteByte((byte)((value >> 8) & 0xFF));
            stream.WriteByte((byte)((value >> 16) & 0xFF));
            stream.WriteByte((byte)((value >> 24) & 0xFF));
        }

        enum Reserved
            : int
        {
            None = 0,
        }

        /// <summary>
        /// These numbers are written into the stream, so changing them breaks loading of data saved
        /// earlier.
        /// </summary>
        enum RecordType
            : int
        {
            Header = 0,
            Workbook = 1,
            Name = 2,
            End = 3,
        }
    }
}
