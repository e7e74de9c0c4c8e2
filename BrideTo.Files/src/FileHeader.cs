/*
 * Holds the 240-byte file header as a HeaderMapStruct in memory and exchanges it with offset 0 of
 * the FileStream as raw bytes through OS.ReadData and OS.WriteData. One constructor only binds the
 * stream, for a header loaded afterwards with ReadHeader. The other fills in a new header whose
 * layout puts the hole directory at 248 and the component directory right after it. The Fetch and
 * Store accessors touch only the in-memory copy, so stored values reach the file only through a
 * later WriteHeader, which TaintFile and UnTaintFile call themselves.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BrideTo.Files
{
    internal class FileHeader
    {
        private bool HeaderValid;
        private FileStream Fs;
        /// <summary>
        /// These eight bytes are zeroed and passed to OS.AppendData after the header when
        /// WriteHeader gets a nonzero lockarea. The 240 header bytes plus these 8 give the 248 at
        /// which a new header places the hole directory.
        /// </summary>
        private byte[] LockingAreaStructBuffer = new byte[8];
        private HeaderMapStruct HeaderMap = new HeaderMapStruct();

        internal FileHeader(FileStream fs)
        {
            this.Fs = fs;
            // HeaderValid starts false and is set true by WriteHeader and ReadHeader.
            this.HeaderValid = false;
        }

        internal FileHeader(FileStream fs, uint dirsize, int holedirsize, uint firstcompno, int user, ulong timestamp)
        {
            this.Fs = fs;
            this.HeaderValid = false;

            // The 32-byte span starts at Sig00, so it relies on the signature fields being laid
            // out one after another in HeaderMapStruct.
            Span<byte> sigspan = MemoryMarshal.CreateSpan(ref this.HeaderMap.Sig00, 32);
            FileHeader.FileSig.AsSpan().CopyTo(sigspan);
            this.HeaderMap.Version = 6;
            // Flag00 starts at 0, so a new header has the taint bit clear.
            this.HeaderMap.Flag00 = 0;
            this.HeaderMap.FirstCompNo = firstcompno;
            // A new file's first, next and offset component numbers all start at firstcompno, with
            // no directory entries or holes in use yet.
            this.HeaderMap.NextCompNo = firstcompno;
            this.HeaderMap.User = user;
            this.HeaderMap.Timestamp = timestamp;
            // Each hole entry takes 16 bytes, so the directory follows the hole table. For
            // example, holedirsize 10 puts it at 248 + 160 = 408.
            this.HeaderMap.Directory = 248 + (holedirsize * 16);
            this.HeaderMap.DirSize = dirsize;
            this.HeaderMap.DirCount = 0;
            this.HeaderMap.Holes = 248;
            this.HeaderMap.HolesSize = holedirsize;
            this.HeaderMap.HolesCount = 0;
            this.HeaderMap.AccessMat = 0;
            this.HeaderMap.AccessMatBytes = 0;
            this.HeaderMap.Gas = 0;
            this.HeaderMap.CompOffset = firstcompno;
            this.HeaderMap.LostSpace = 0;
            this.HeaderMap.Transaction = 0;
            this.HeaderMap.Comp0Addr = 0;
            this.HeaderMap.Comp0Len = 0;
            this.HeaderMap.Comp0Timestamp = 0;
            this.HeaderMap.Comp0User = 0;
            this.HeaderMap.CreateTimestamp = timestamp;
            this.HeaderMap.CreateUser = user;
            this.HeaderMap.HolesDigestWord00 = 0;
            this.HeaderMap.HolesDigestWord01 = 0;
            // The 56 reserved bytes from Reserved00 onward are zeroed through one span covering
            // that field and those laid out after it.
            Span<byte> zeroSpan = MemoryMarshal.CreateSpan(ref this.HeaderMap.Reserved00, 56);
            zeroSpan.Fill(0);
        }

        internal void WriteHeader(int lockarea = 0)
        {
            long offset = 0;
            // Every call passes the full 240 bytes at offset 0, so all pending Store calls go out
            // together.
            OS.WriteData(this.Fs, MemoryMarshal.Cast<HeaderMapStruct, byte>(MemoryMarshal.CreateSpan(ref this.HeaderMap, 1)), System.IO.SeekOrigin.Begin, ref offset, 240);
            if (lockarea != 0)
            {
                this.LockingAreaStructBuffer.AsSpan().Fill(0);
                OS.AppendData(this.Fs, this.LockingAreaStructBuffer, (uint)this.LockingAreaStructBuffer.Length);
            }
            this.HeaderValid = true;
        }

        internal void ReadHeader()
        {
            // Overwrites every in-memory field, discarding any Store calls that have not been
            // written yet.
            OS.ReadData(this.Fs, MemoryMarshal.Cast<HeaderMapStruct, byte>(MemoryMarshal.CreateSpan(ref this.HeaderMap, 1)), 0, 240);
            this.HeaderValid = true;
        }

        internal void TaintFile()
        {
            // The bit is set in memory and the header is rewritten at once, without the locking
            // area. FileTainted reads only the in-memory flag, so it reflects the file only after
            // ReadHeader or one of these calls.
            this.HeaderMap.Flag00 |= (int)FLAG00.Tainted;
            this.WriteHeader(0);
        }

        internal bool FileTainted()
        {
            return (this.HeaderMap.Flag00 & (int)FLAG00.Tainted) != 0;
        }

        internal void UnTaintFile()
        {
            this.HeaderMap.Flag00 &= ~(int)FLAG00.Tainted;
            this.WriteHeader(0);
        }

        internal Span<byte> FetchSignature() { return MemoryMarshal.CreateSpan(ref this.HeaderMap.Sig00, 32); }
        internal int FetchVersion() { return this.HeaderMap.Version; }
        internal uint FetchFirstCompNo() { return this.HeaderMap.FirstCompNo; }
        internal uint FetchNextCompNo() { return this.HeaderMap.NextCompNo; }
        internal int FetchUser() { return this.HeaderMap.User; }
        internal ulong FetchTimestamp() { return this.HeaderMap.Timestamp; }
        internal long FetchDirectory() { return this.HeaderMap.Directory; }
        internal int FetchDirSize() { return (int)this.HeaderMap.DirSize; }
        internal int FetchDirCount() { return (int)this.HeaderMap.DirCount; }
        internal long FetchHolesAddr() { return this.HeaderMap.Holes; }
        internal int FetchHolesSize() { return this.HeaderMap.HolesSize; }
        internal int FetchHolesCount() { return this.HeaderMap.HolesCount; }
        internal long FetchGas() { return this.HeaderMap.Gas; }
        internal uint FetchCompOffset() { return this.HeaderMap.CompOffset; }
        internal long FetchLostSpace() { return this.HeaderMap.LostSpace; }
        internal long FetchComp0Addr() { return this.HeaderMap.Comp0Addr; }
        internal int FetchComp0Len() { return this.HeaderMap.Comp0Len; }
        internal ulong FetchComp0Timestamp() { return this.HeaderMap.Comp0Timestamp; }
        internal int FetchComp0User() { return this.HeaderMap.Comp0User; }
        internal ulong FetchCreateTimestamp() { return this.HeaderMap.CreateTimestamp; }
        internal int FetchCreateUser() { return this.HeaderMap.CreateUser; }
        /// <summary>
        /// Returns the stored transaction number plus one without saving it. The counter moves only
        /// when the caller passes the value to StoreTransaction and writes the header. Example: a
        /// stored 7 gives 8 on every call until then.
        /// </summary>
        internal ulong FetchNextTransaction() { return 1 + this.HeaderMap.Transaction; }
        internal void FetchHolesDigest(ref Files.Digest digest) { digest.word00 = this.HeaderMap.HolesDigestWord00; digest.word01 = this.HeaderMap.HolesDigestWord01; }

        internal void StoreFirstCompNo(uint compno) { this.HeaderMap.FirstCompNo = compno; }
        internal void StoreNextCompNo(uint compno) { this.HeaderMap.NextCompNo = compno; }
        internal void StoreUser(int user) { this.HeaderMap.User = user; }
        internal void StoreTimestamp(ulong timestamp) { this.HeaderMap.Timestamp = timestamp; }
        internal void StoreDirectory(long directory) { this.HeaderMap.Directory = directory; }
        internal void StoreDirSize(uint dirsize) { this.HeaderMap.DirSize = dirsize; }
        internal void StoreDirCount(uint dircount) { this.HeaderMap.DirCount = dircount; }
        internal void StoreHolesCount(int count) { this.HeaderMap.HolesCount = count; }
        internal void StoreGas(long gas) { this.HeaderMap.Gas = gas; }
        internal void StoreCompOffset(uint compoffset) { this.HeaderMap.CompOffset = compoffset; }
        internal void StoreLostSpace(long lostspace) { this.HeaderMap.LostSpace = lostspace; }
        internal void StoreTransaction(ulong transaction) { this.HeaderMap.Transaction = transaction; }
        internal void StoreComp0Addr(long comp0addr) { this.HeaderMap.Comp0Addr = comp0addr; }
        internal void StoreComp0Len(int comp0len) { this.HeaderMap.Comp0Len = comp0len; }
        internal void StoreComp0Timestamp(ulong timestamp) { this.HeaderMap.Comp0Timestamp = timestamp; }
        internal void StoreComp0User(int user) { this.HeaderMap.Comp0User = user; }

        /// <summary>
        /// Only the in-memory words change; the digest reaches the file with the next WriteHeader.
        /// </summary>
        internal void StoreHolesDigest(BrideTo.Files.Digest digest)
        {
            this.HeaderMap.HolesDigestWord00 = digest.word00;
            this.HeaderMap.HolesDigestWord01 = digest.word01;
        }

        private byte LockByte0 { get => this.LockingAreaStructBuffer[0]; set => this.LockingAreaStructBuffer[0] = value; }
        private byte LockByte1 { get => this.LockingAreaStructBuffer[1]; set => this.LockingAreaStructBuffer[1] = value; }
        private byte LockByte2 { get => this.LockingAreaStructBuffer[2]; set => this.LockingAreaStructBuffer[2] = value; }
        private byte LockByte3 { get => this.LockingAreaStructBuffer[3]; set => this.LockingAreaStructBuffer[3] = value; }
        private byte LockByte4 { get => this.LockingAreaStructBuffer[4]; set => this.LockingAreaStructBuffer[4] = value; }
        private byte LockByte5 { get => this.LockingAreaStructBuffer[5]; set => this.LockingAreaStructBuffer[5] = value; }
        private byte LockByte6 { get => this.LockingAreaStructBuffer[6]; set => this.LockingAreaStructBuffer[6] = value; }
        private byte LockByte7 { get => this.LockingAreaStructBuffer[7]; set => this.LockingAreaStructBuffer[7] = value; }
        /// <summary>
        /// This is copied into every new header's 32 signature bytes, and its final byte is a
        /// terminating zero.
        /// </summary>
        internal static readonly byte[] FileSig = new byte[32] { (byte)'A', (byte)'P', (byte)'L', (byte)'2', (byte)'0', (byte)'0', (byte)'0', (byte)' ', (byte)'C', (byte)'o', (byte)'l', (byte)'o', (byte)'s', (byte)'s', (byte)'a', (byte)'l',
                                                         (byte)' ', (byte)'C', (byte)'o', (byte)'m', (byte)'p', (byte)'o', (byte)'n', (byte)'e', (byte)'n', (byte)'t', (byte)' ', (byte)'F', (byte)'i', (byte)'l', (byte)'e', (byte)'\0' };
    }
}
