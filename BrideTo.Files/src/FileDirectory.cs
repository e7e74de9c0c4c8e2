/*
 * Keeps a table of 24-byte entries, each holding a component's address, length, owner and
 * timestamp, that starts at the file offset held in directory, so entry n sits at directory + n *
 * 24. Single entries and ranges pass between the FileStream and DirectoryEntryStruct values
 * through OS.ReadData and OS.WriteData, with MemoryMarshal reinterpreting the structs as raw
 * bytes. ReadEntireDirectoyEntries can hold the whole table in DirectoryEntries. ResizeDirectory
 * copies from that array instead of the file when isLockNotRequired is set, so the array must be
 * loaded before that call.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace BrideTo.Files
{
    internal class FileDirectory
    {
        private FileStream fs;
        private long directory;
        private DirectoryEntryStruct[] directoryEntries;

        public FileDirectory(FileStream strm , long dir)
        {
            this.fs = strm;
            this.directory = dir;
        }

        public void ClearDirectory(uint dirsize)
        {
            DirectoryEntryStruct direntry;

            // Every field is set so the struct is definitely assigned before
            // MemoryMarshal.CreateSpan takes a ref to it. The resulting 24 zero bytes go to
            // OS.AppendData dirsize times, one blank entry per call.
            direntry.CompAddr = 0L;
            direntry.CompLen = 0;
            direntry.Owner = 0;
            direntry.Timestamp = 0L;
            byte[] cleardata = MemoryMarshal.Cast<DirectoryEntryStruct, byte>(MemoryMarshal.CreateSpan(ref direntry, 1)).ToArray();
            for (int i = 0; i < dirsize; i++)
            {
                OS.AppendData(this.fs, cleardata, 24);
            }
        }

        public void ResizeDirectory(uint oldSize, long oldAddress, uint newSize, ref long newAddress, uint firstCompno, uint offset, bool isLockNotRequired)
        {
            System.IO.SeekOrigin origin;
            long dstOffset, srcAddress;

            // A zero newAddress selects SeekOrigin.End with offset 0, so every write is placed
            // relative to the file end. Otherwise writes start at newAddress from the beginning
            // and advance 24 bytes per entry.
            if (newAddress == 0)
            {
                dstOffset = 0;
                origin = System.IO.SeekOrigin.End;
            }
            else
            {
                dstOffset = newAddress;
                origin = System.IO.SeekOrigin.Begin;
            }

            // Keep the DirEntry for zeroth column when index origin is 1
            uint i = firstCompno - offset;
            // copyNeeded and copyOnSize gate the later in-memory shift, which only happens when
            // entries are skipped (i > 0) and some remain (i < oldSize).
            bool copyNeeded = i != 0;
            uint copySize = oldSize;
            bool copyOnSize = i < oldSize;
            uint elemNum = oldSize - i;
            uint copyPosition = i;

            bool firstTime = true;
            DirectoryEntryStruct dataBuffer = new DirectoryEntryStruct();
            // Copies entries i through oldSize - 1. Each comes from the cached array when
            // isLockNotRequired is set, and otherwise from its 24 bytes at oldAddress + i * 24.
            // Example: oldSize 10, firstCompno 3 and offset 1 give i = 2 and 8 copied entries.
            for (; i < oldSize; i++)
            {
                srcAddress = oldAddress + (i * 24);
                if (isLockNotRequired)
                {
                    OS.WriteData(fs, MemoryMarshal.Cast<DirectoryEntryStruct, byte>(MemoryMarshal.CreateSpan(ref directoryEntries[i], 1)), origin, ref dstOffset, 24);
                }
                else
                {
                    OS.ReadData(fs, MemoryMarshal.Cast<DirectoryEntryStruct, byte>(MemoryMarshal.CreateSpan(ref dataBuffer, 1)), srcAddress, 24);
                    OS.WriteData(fs, MemoryMarshal.Cast<DirectoryEntryStruct, byte>(MemoryMarshal.CreateSpan(ref dataBuffer, 1)), origin, ref dstOffset, 24);
                }
                // newAddress takes dstOffset as it stands after the first WriteData call, which is
                // how the new table's start reaches the caller.
                if (firstTime)
                {
                    newAddress = dstOffset;
                    firstTime = false;
                }
                if (origin == System.IO.SeekOrigin.Begin) dstOffset = dstOffset + 24;
                else dstOffset = 0;
            }
            if (isLockNotRequired && copyOnSize && copyNeeded)
            {
                // Shifts the cache down by copyPosition so that old entry i lands in slot 0,
                // matching the new table. Slots past elemNum keep their old values.
                Array.Copy(directoryEntries, copyPosition, directoryEntries, 0, elemNum);
            }

            // Only a table placed at the end is padded, with newSize - (oldSize - i) zero entries
            // after the copied ones, so it holds newSize entries. In the example above, newSize 16
            // gives 8 padding entries. The unsigned subtraction expects newSize to be at least the
            // copied count.
            if (System.IO.SeekOrigin.End == origin)
            {
                i = 0;
                copySize = (newSize - (oldSize - (firstCompno - offset)));
                dataBuffer.CompLen = 0;
                dataBuffer.CompAddr = 0;
                dataBuffer.Owner = 0;
                dataBuffer.Timestamp = 0;
                Span<byte> datab = MemoryMarshal.Cast<DirectoryEntryStruct, byte>(MemoryMarshal.CreateSpan(ref dataBuffer, 1));
                for (; i < copySize; i++)
                {
                    OS.WriteData(fs, datab, origin, ref dstOffset, 24);
                    if (origin == System.IO.SeekOrigin.Begin) dstOffset = dstOffset + 24;
                    else dstOffset = 0;
                }
            }
        }

        public void WriteDirEntry(long dirIndex, long compAddr, uint compLen, uint owner, ulong timestamp)
        {
            DirectoryEntryStruct dataBuffer;

            System.IO.SeekOrigin origin = System.IO.SeekOrigin.Begin;
            long offset = this.directory + (dirIndex * 24);

            dataBuffer.CompAddr = compAddr;
            dataBuffer.CompLen = compLen;
            dataBuffer.Owner = owner;
            dataBuffer.Timestamp = timestamp;

            OS.WriteData(fs, MemoryMarshal.Cast<DirectoryEntryStruct, byte>(MemoryMarshal.CreateSpan(ref dataBuffer, 1)), origin, ref offset, 24);
        }

        public void WriteDirEntry(long dirIndex, ref DirectoryEntryStruct dirent)
        {
            System.IO.SeekOrigin origin = System.IO.SeekOrigin.Begin;
            long offset = this.directory + (dirIndex * 24);

            OS.WriteData(fs, MemoryMarshal.Cast<DirectoryEntryStruct, byte>(MemoryMarshal.CreateSpan(ref dirent, 1)), origin, ref offset, 24);
        }

        // compAddr, totalLen, compLen, owner, timestamp
        public void ReadDirEntry(long dirIndex, ref long? compAddr, ref uint? totalLen, ref uint? compLen, ref int? owner, ref ulong? timestamp)
        {
            DirectoryEntryStruct dataBuffer;

            dataBuffer.CompAddr = 0;
            dataBuffer.CompLen = 0;
            dataBuffer.Owner = 0;
            dataBuffer.Timestamp = 0;

            long offset = this.directory + (dirIndex * 24);
            OS.ReadData(fs, MemoryMarshal.Cast<DirectoryEntryStruct, byte>(MemoryMarshal.CreateSpan(ref dataBuffer, 1)), offset, 24);

            // Each nullable ref works as a request flag: only arguments passed with a value are
            // overwritten, so a caller passes null for any field it does not want. totalLen
            // receives the stored length as is, and compLen receives it minus 48, an unsigned
            // subtraction that assumes a stored length of at least 48.
            if (compAddr.HasValue) compAddr = dataBuffer.CompAddr;
            if (totalLen.HasValue) totalLen = dataBuffer.CompLen;
            if (compLen.HasValue) compLen = dataBuffer.CompLen - 48u;
            if (owner.HasValue) owner = (int)dataBuffer.Owner;
            if (timestamp.HasValue) timestamp = dataBuffer.Timestamp;
        }

        public DirectoryEntryStruct[] ReadDirEntries(uint compOffset, uint startComp, uint endComp, bool addOne = true)
        {
            long offset;
            uint dirEntrySize = 24;
            // addOne makes the range inclusive, and table index 0 corresponds to component
            // compOffset. Example: compOffset 1, startComp 5 and endComp 9 read 5 entries, 120
            // bytes, from directory + 96.
            uint entriesNum = endComp - startComp + (uint)(addOne ? 1 : 0);
            uint bytesNum = dirEntrySize * entriesNum;
            DirectoryEntryStruct[] dirEntries = new DirectoryEntryStruct[entriesNum];
            offset = directory + ((long)(startComp - compOffset) * dirEntrySize);
            OS.ReadData(fs, MemoryMarshal.Cast<DirectoryEntryStruct, byte>(dirEntries.AsSpan()), offset, bytesNum);
            return dirEntries;
        }

        public void ReadEntireDirectoyEntries(int size)
        {
            int bytesNum = 24 * size;

            // The array is allocated only on the first call. Later calls fill the existing array
            // in place, and its length may have been changed by Resize or the setter.
            if (directoryEntries == null) directoryEntries = new DirectoryEntryStruct[size];
            OS.ReadData(fs, MemoryMarshal.Cast<DirectoryEntryStruct, byte>(directoryEntries.AsSpan()), this.directory, (uint)bytesNum);
        }

        public long Directory { get => directory; set => directory = value; }

        public void Resize(int nSize)
        {
            Array.Resize(ref this.directoryEntries, nSize);
        }

        public DirectoryEntryStruct[] DirectoryEntries { get => directoryEntries; set => directoryEntries = value; }
    }
}
