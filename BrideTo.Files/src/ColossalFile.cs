/*
 * Reads and writes numbered components in an open component file and keeps the file's header,
 * component directory and hole (free-space) directory in step with every change. The constructor
 * decodes the open mode into lock, read-only, write and exclusive flags, which later decide
 * whether a method reads directory entries from the in-memory cache or from disk. Write paths
 * (append, replace, drop) take space from a hole or the file end, then write a 48-byte prefix and
 * the data. They then update the directory entry and the header and store a fresh digest of the
 * hole directory. LockAndLoad is the step that re-reads the header and, when asked, the hole
 * directory after a lock is taken.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using BrideTo.Data;
#pragma warning disable CS0162,CS0219
namespace BrideTo.Files {
    /// <summary>
    /// Holds the open stream and the header, directory and hole objects that every component
    /// operation reads and updates.
    /// </summary>
    public class ColossalFile : AplFile {
        // A ColossalFile object contains the information about an
        // open CF file
// Internal instance members
        private int             TieType;
        private FileHeader      Header;
        private FileDirectory   FileDir;
        private HoleDirectory   HoleClass;
        /// <summary>
        /// Starts as FILESYNCUNTIE; after each append, replace or drop the stream is synchronised
        /// only when this equals FILESYNCCOMPOP.
        /// </summary>
        private FILESYNC        FileSync;
        private bool            locked;
        /// <summary>
        /// Supplies the MD5 instance used for data and hole digests and the value passed to
        /// OS.LockByte, so methods that use either need it set, here or through the Fmgr setter.
        /// </summary>
        private ColossalFiles   fmgr;
        private bool            isLockNotRequired;
        private bool            isReadOnly;
        private bool            isWriteGranted;
        private bool            isLockWithoutReload;
        private bool            isExclusive;
        /// <summary>
        /// Needs the stream already open, because the header, directory and hole objects are built
        /// over it at once; none of them is read here.
        /// </summary>
        public ColossalFile(
                        string         filename,
                        FileStream     fs,
                        int            tieType,
                        int            openMode = 0,
                        ColossalFiles? mgr = null) {
            // Constructor of a ColossalFile
            LongName        =  filename;
            Fs              =  fs;
            Header          =  new FileHeader(          Fs);
            FileDir         =  new FileDirectory(       Fs, 0);
            HoleClass       =  new HoleDirectory(       Fs);
            TieType         =  tieType;
            OpenMode        =  openMode;
            FileSync        =  FILESYNC.FILESYNCUNTIE;
            locked          =  false;
            ExFlag          =  ExFlag.Ext;
            fmgr            =  mgr;
            // For example, openMode 0x12 gives lock not required, writable and exclusive; 0x22
            // gives lock not required, writable, lock without reload and not exclusive; 0x02 is
            // writable and exclusive but still needs a lock.
            isLockNotRequired   = openMode is
                                        0x00 or
                                        0x10 or
                                        0x12 or
                                        0x20 or
                                        0x22;
            isReadOnly          =  openMode is
                                        0x00 or
                                        0x10 or
                                        0x20;
            // Only the low nibble is tested, so 0x02, 0x12 and 0x22 all grant writes.
            isWriteGranted      =  (openMode & 0x0f) == 0x02;
            isLockWithoutReload =  openMode == 0x22;
            // The high nibble selects sharing: 0x00 and 0x10 count as exclusive, while 0x20 and
            // above do not.
            var openModeT       = openMode & 0xf0;
            isExclusive         =  openModeT == 0 || openModeT == 0x10;
        }
        public void NewFileName(string filename) {
            LongName = filename;
        }
        public void CloseFile() {
            Fs.Close();
        }
        public string FetchFileName() {
            return LongName;
        }
        public long GetFileSize() {
            return Fs.Length;
        }
        public FileStream FetchFileHandle() {
            return Fs;
        }
        public int FetchTieType() {
            return TieType;
        }
        internal FileHeader FetchHeader() {
            return Header;
        }
        internal FileDirectory FetchFileDirectory() {
            return FileDir;
        }
        internal HoleDirectory FetchHole() {
            return HoleClass;
        }
        /// <summary>
        /// Locks or unlocks (op) the byte at offset and, on locking, reloads the header; a non-zero
        /// type also reloads the hole directory. In cached modes a read skips the lock entirely,
        /// and a write skips it unless the mode is 0x22.
        /// </summary>
        public void LockAndLoad(
                        bool         op,
                        int          type,
                        bool         isWrite,
                        uint offset = 240u) {
            // A write still locks under lock-without-reload, so other openers are kept out even
            // though the cache is not refreshed.
            if (isWrite) {
                if (isLockWithoutReload || !IsLockNotRequired) {
                    // Need to lock for write
                } else {
                    return;
                }
            } else {
                if (IsLockNotRequired) {
                    return;
                }
            }
            LockByte(op, type, offset);
            // In lock-without-reload mode the cached header and directory are kept as they are, so
            // nothing is re-read after the lock.
            if (isWrite && isLockWithoutReload) {
                return;
            }
            // Reloading only on lock (op true) picks up changes other openers made while the file
            // was unlocked.
            if (op) {
                Header.ReadHeader();
                if (type != 0) {
                    // The hole directory's location, count, size and lost space come from the
                    // header just read, so ReadHeader must run first.
                    HoleClass.SetHoleParams(Header.FetchHolesAddr(),
                                            Header.FetchHolesCount(),
                                            Header.FetchHolesSize(),
                                            Header.FetchLostSpace());
                    HoleClass.ReadHoleDirectory();
                    var fileDigest = new Digest();
                    // The digest stored in the header is compared with one computed over the
                    // loaded holes; a mismatch is handled inside VerifyHolesDigest.
                    Header.FetchHolesDigest(ref fileDigest);
                    HoleClass.VerifyHolesDigest(fileDigest,
                                                fmgr.MD5);
                }
            }
        }
        /// <summary>
        /// Makes room for more directory entries either by reusing dropped slots in place or by
        /// doubling the directory. Returns through discard and discardSize the old region the
        /// caller must turn into a hole; both are zero when nothing was freed.
        /// </summary>
        public void ResizeDirectory(
                        ref long discard,
                        ref long discardSize) {
            long newDir;
            uint newDirSize;
            var oldDir      = Header.FetchDirectory();
            var oldDirSize  = (uint)Header.FetchDirSize();
            var nDirComps   = (uint)Header.FetchDirCount();
            var firstComp   = Header.FetchFirstCompNo();
            var nextComp    = Header.FetchNextCompNo();
            var compOffset  = Header.FetchCompOffset();
            // A directory of fewer than four entries is taken as a damaged header.
            if (oldDirSize < 4) {
                throw new FsysInconsistent();
            }
            // Reuse is chosen when more than half the slots lie below the first live component.
            // Example: oldDirSize 8, compOffset 1, firstComp 6 gives (6-1)*2 = 10 > 8, so the live
            // entries fit in the first half and the directory keeps its address.
            if ((firstComp - compOffset) << 1 > oldDirSize) {
                // Reuse the directory in-place
                /* New directory occupies the first half of the old dir */
                /* entries can be moved independently */
                newDir  = oldDir;
                newDirSize = oldDirSize;
                discard = discardSize = 0;
            } else {
                // Double the dir size and move the entire directory
                newDir  = 0;
                discard = oldDir;
                // The freed size is the entry count times 24, which matches the factor this code
                // uses for one directory entry.
                discardSize = oldDirSize * 24u;
                // Doubling is only done below int.MaxValue, so 2*oldDirSize fits in a uint; larger
                // sizes are capped at uint.MaxValue.
                if (oldDirSize < int.MaxValue) {
                    newDirSize  = (uint)(2 * oldDirSize);
                } else {
                    newDirSize = uint.MaxValue;
                }
                // Only when the old size is already uint.MaxValue can the capped size fail to
                // grow, and then the file is reported full.
                if (newDirSize <= oldDirSize) {
                    throw new FileFullError();
                }
            }
            if (newDirSize > oldDirSize) {
                FileDir.Resize((int)newDirSize);
            }
            FileDir.ResizeDirectory(
                            nDirComps,
                            oldDir,
                            newDirSize,
                            ref newDir,
                            firstComp,
                            compOffset,
                            IsLockNotRequired
);
            // After the move the slot numbering starts at firstComp, so CompOffset becomes
            // firstComp and the entry count becomes the live range nextComp - firstComp.
            Header.StoreDirectory(newDir);
            Header.StoreDirSize(newDirSize);
            Header.StoreCompOffset(firstComp);
            Header.StoreDirCount(nextComp - firstComp);
            Header.WriteHeader(0);
        }
        /// <summary>
        /// Sets the lock flag to match op whatever the open mode; LockByte2 does the same but does
        /// nothing in exclusive mode.
        /// </summary>
        public void LockByte(
                        bool op,
                        int type,
                        uint offset) {
            OS.LockByte(Fs, op, offset, type, fmgr.AplToFiles);
            locked = op ? true: false;
        }
        public void LockByte2(
                        bool op,
                        int type,
                        uint offset) {
            if (isExclusive) {
                // In exclusive mode, do nothing when lock or unlock requests are issued
                return;
            }
            OS.LockByte(Fs, op, offset, type, fmgr.AplToFiles);
            locked = op ? true: false;
        }
        public FILESYNC FetchFileSync() {
            return FileSync;
        }
        public void StoreFileSync(
                        FILESYNC filesync) {
            FileSync = filesync;
        }
        /// <summary>
        /// Fills only the fields whose incoming value is non-null, so a caller asks for a field by
        /// passing any non-null placeholder and skips it with null.
        /// </summary>
        public void FetchHeaderData(
                        ref  uint?    dirSize,
                        ref  int?     holeDirSize,
                        ref  uint?    firstCompNo,
                        ref  int?     user,
                        ref  ulong? timestamp) {
            if (dirSize != null) {
                dirSize = (uint)Header.FetchDirSize();
            }
            if (holeDirSize != null) {
                holeDirSize = Header.FetchHolesSize();
            }
            if (firstCompNo != null) {
                firstCompNo = Header.FetchFirstCompNo();
            }
            if (user != null) {
                user = Header.FetchUser();
            }
            if (timestamp != null) {
                timestamp = Header.FetchTimestamp();
            }
        }
                /// <summary>
                /// True only when the requested sync mode is the current one and the open mode has
                /// either of its two low bits set, as in a writable mode such as 0x02.
                /// </summary>
                public bool SynchonizeQuery(
                        FILESYNC filesync) {
            return filesync == FileSync &&
                    (OpenMode & 3) != 0;
        }
        /// <summary>
        /// Returns the data length, owner and timestamp of one component without reading its data,
        /// checking the on-disk prefix against the directory entry. Valid regular numbers run from
        /// firstcn up to but not including nextcn, and entry slots are numbered from the header's
        /// component offset.
        /// </summary>
        public void dofrdci(
                        uint     cn,
                        ref uint size,
                        ref int? user,
                        ref ulong? timestamp) {
            var nextcn = Header.FetchNextCompNo();
            var firstcn = Header.FetchFirstCompNo();
            var dir = Header.FetchDirectory();
            var offset = Header.FetchCompOffset();
            var components = dir;
            var len = (uint?)0;
            long? addr      = 0;
            uint? blen      = null;
            Prefix comp;
            if (cn != 0) {
                if (cn >= nextcn || cn < firstcn) {
                    throw new FileIndexError();
                }
                // In cached modes the in-memory entry is read directly; otherwise FileDir is
                // pointed at the header's directory address and reads the entry from disk.
                if (IsLockNotRequired) {
                    ref var entry = ref FileDir.DirectoryEntries[cn - offset];
                    addr    = entry.CompAddr;
                    len     = entry.CompLen;
                    user    = (int)entry.Owner;
                    timestamp = entry.Timestamp;
                } else {
                    /* Read directory entry */
                    FileDir.Directory = components;
                    FileDir.ReadDirEntry(
                                    cn - offset,
                                    ref addr, ref len, ref blen,
                                    ref user, ref timestamp);
                }
            } else {
                /* Get data from the header */
                addr = Header.FetchComp0Addr();
                // A zero address for component 0 means it was never written, so the creation user
                // and time are reported with size 0 and no prefix is read.
                if (addr == 0) {
                    /* Workspace component did not exist in */
                    /* the latest version of the save file */
                    timestamp = Header.FetchCreateTimestamp();
                    user = Header.FetchCreateUser();
                    size = 0;
                    return;
                }
                len = (uint)Header.FetchComp0Len();
                timestamp = Header.FetchComp0Timestamp();
                user = Header.FetchComp0User();
            }
            comp = new();
            // The prefix read from addr must carry the component marker, the directory length,
            // this component number and the same timestamp, or the file is treated as
            // inconsistent.
            comp.ReadPrefix(Fs, addr.Value);
            if (!comp.VerifyPrefix(PREFIXGLITTER.ComponentGlitter,
                                   len.Value,
                                   cn,
                                   timestamp.Value)) {
                throw new FsysInconsistent();
            }
            size = comp.DataLen;
        }
        /// <summary>
        /// Gets directory entries for a list of components in one pass and rewrites each listed
        /// entry's CompLen. With isCompVec, a listed entry whose address is not -1 is shortened by
        /// the 48-byte prefix and given address -1. Otherwise CompLen becomes the data length
        /// checked against the component's prefix. startComp returns the smallest number, which is
        /// the component held at index 0 of the returned span.
        /// </summary>
        internal Span<DirectoryEntryStruct> dofrdci(
                        uint[] comps, out uint startComp,
                        bool isCompVec) {
            var nextcn = Header.FetchNextCompNo();
            var firstcn = Header.FetchFirstCompNo();
            var dir = Header.FetchDirectory();
            var offset = Header.FetchCompOffset();
            /* Determine min/max comp */
            startComp = comps[0];
            uint lastComp;
            // When comps[0] is 0 the code goes to the component-0 branch and returns that single
            // entry; the other list elements are not examined.
            if (startComp != 0) {
                lastComp = startComp;
                var i = 1;
                var n  = comps.Length;
                if (n > 1) {
                    // Finds the smallest and largest numbers, and rejects component 0 anywhere
                    // after the first position.
                    for (; i < n; ++i) {
                        var compTemp = comps[i];
                        if (compTemp == 0) {
                            throw new FileArgumentError("Component 0 cannot be accessed in parallel");
                        }
                        if (compTemp < startComp) {
                            startComp = compTemp;
                        }
                        if (compTemp > lastComp) {
                            lastComp = compTemp;
                        }
                    }
                }
                if (startComp != 0 &&
                    (startComp >= nextcn || startComp < firstcn)) {
                    throw new FileIndexError();
                }
                // The upper bound is only checked for lists of more than one element; a single
                // element has already passed the range check on startComp.
                if (n > 1 && lastComp != 0 && lastComp >= nextcn) {
                    throw new FileIndexError();
                }
                Span<DirectoryEntryStruct> entries;
                if (IsLockNotRequired) {
                    // The span covers every slot from startComp to lastComp, gaps included.
                    // Example: comps {7,5,9} with offset 1 gives startComp 5, lastComp 9, n2 5,
                    // slots 4 through 8.
                    var n2 = (int)(lastComp - startComp) + 1;
                    var start = (System.Index)(int)(startComp - offset);
                    var end = (System.Index)((int)(startComp - offset) + (n2 == 0 ? 1 : n2));
                    entries =  FileDir.DirectoryEntries[start..end];
                } else {
                    FileDir.Directory = dir;
                    entries = FileDir.ReadDirEntries(offset,
                                                startComp,
                                                lastComp,
                                                true);
                }
                for (i = 0; i < n; ++i) {
                    var cn = comps[i];
                    // Entries are indexed relative to startComp, so in the example above component
                    // 7 is at index 2.
                    var index = (int)(cn - startComp);
                    var dirEntryCompLen = entries[index].CompLen;
                    if (isCompVec) {
                        // DetachComponents
                        if (entries[index].CompAddr != -1) {
                            entries[index].CompLen = dirEntryCompLen - 48u;
                            entries[index].CompAddr = -1;
                        }
                    } else {
                        // Each listed entry's CompLen now holds the prefix's data length rather
                        // than the space the component takes on disk.
                        entries[index].CompLen
                                = ReadPrefixCompLen(cn,
                                        entries[index].CompAddr,
                                        entries[index].Timestamp,
                                        dirEntryCompLen);
                    }
                }
                return entries;
            } else {
                // Start comp 0
                if (isCompVec) {
                    // DetachComponents
                    throw new FileArgumentError(
                        "Component 0 cannot be accessed in parallel");
                }
                // Component 0 has no directory slot, so a one-element array is filled from the
                // header fields instead.
                Span<DirectoryEntryStruct> entry = new DirectoryEntryStruct[1];
                ref var comp0 = ref entry[0];
                var compAddr = Header.FetchComp0Addr();
                // As in the single-component path, a zero address yields the creation user and
                // time with length 0.
                if (compAddr == 0) {
                    /* Workspace component did not exist in */
                    /* the latest version of the save file */
                    comp0.Timestamp = Header.FetchCreateTimestamp();
                    comp0.Owner     = (uint)Header.FetchCreateUser();
                    comp0.CompLen   = 0;
                } else {
                    comp0.Timestamp = Header.FetchComp0Timestamp();
                    comp0.Owner     = (uint)Header.FetchComp0User();
                    comp0.CompLen = ReadPrefixCompLen(cn: 0,
                                            compAddr,
                                            comp0.Timestamp,
                                            (uint)Header.FetchComp0Len());
                }
                return entry;
            }
            // Reads the 48-byte prefix at componentAddr straight into a Prefix value and returns
            // its data length. It throws FsysInconsistent unless the marker, total length,
            // component number and timestamp match and the data fits in totalLen minus 48.
            uint ReadPrefixCompLen(uint cn,
                                    long componentAddr,
                                    ulong dirTimestamp,
                                    uint totalLen) {
                var comp = new Prefix();
                OS.ReadData(Fs, MemoryMarshal.AsBytes(MemoryMarshal.CreateSpan(ref comp, 1)), componentAddr, 48u);
                if (PREFIXGLITTER.ComponentGlitter != comp.Glitter ||
                    totalLen != comp.CompLen ||
                    totalLen - 48u < comp.DataLen ||
                    cn != comp.Component ||
                    dirTimestamp != comp.TimeStamp) {
                    throw new FsysInconsistent();
                }
                return comp.DataLen;
            }
        }
        /// <summary>
        /// Reports the component range, gas, lost space and the current stream length; nothing is
        /// locked or re-read here.
        /// </summary>
        public void dofsize(
                        ref uint firstCompNo,
                        ref uint nextCompNo,
                        ref long size,
                        ref long gas,
                        ref long lostSpace) {
            firstCompNo    = Header.FetchFirstCompNo();
            nextCompNo     = Header.FetchNextCompNo();
            gas            = Header.FetchGas();
            lostSpace      = Header.FetchLostSpace();
            size           = Fs.Length;
        }
        /// <summary>
        /// Copies one component's data into dest after checking its prefix. On success destlen is
        /// the data length. Bit 0 of flags skips the MD5 check of the data. The isLockNotRequired
        /// argument, not the field, chooses between the cached and the on-disk directory entry.
        /// </summary>
        public void dofread(
                        uint     cn,
                        byte[] dest,
                        ref uint destlen,
                        uint flags = 0,
                        bool isLockNotRequired = false) {
            var nextcn = Header.FetchNextCompNo();
            var firstcn = Header.FetchFirstCompNo();
            var dir = Header.FetchDirectory();
            var offset = Header.FetchCompOffset();
            // flags is unsigned, so only values above 1 are rejected here.
            if (flags < 0 || flags > 1) {
                throw new DomainError();
            }
            var len = (uint?)0;
            long? addr      = 0;
            ulong? timestamp = 0;
            Prefix comp;
            if (cn != 0) {
                if (cn >= nextcn || cn < firstcn) {
                    throw new FileIndexError();
                }
                if (isLockNotRequired) {
                    ref var entry = ref FileDir.DirectoryEntries[cn - offset];
                    addr = entry.CompAddr;
                    len = entry.CompLen;
                    timestamp = entry.Timestamp;
                } else {
                    /* Read directory entry */
                    uint? t = null;
                    int? u = null;
                    FileDir.Directory = dir;
                    FileDir.ReadDirEntry(cn - offset,
                                     ref addr, ref len, ref t, ref u, ref timestamp);
                }
            } else {
                /* Get data from the header */
                addr = Header.FetchComp0Addr();
                len = (uint)Header.FetchComp0Len();
                timestamp = Header.FetchComp0Timestamp();
                // Unlike dofrdci and doflen, a missing component 0 is an error here, since there
                // is no data to return.
                if (addr == 0) {
                    /* Can't get at it anymore */
                    throw new FsysInconsistent();
                }
            }
            /* Fetch component prefix */
            comp = new Prefix();
            comp.ReadPrefix(Fs, addr.Value);
            if (!comp.VerifyPrefix(PREFIXGLITTER.ComponentGlitter,
                                   len.Value,
                                   cn,
                                   timestamp.Value)) {
                throw new FsysInconsistent();
            }
            var datalen = comp.DataLen;
            // destlen is set to the needed size before the throw, so a caller catching the error
            // can see how large dest must be.
            if (destlen < datalen) {
                destlen = datalen;
                throw new FsysInconsistent();
            }
            // ReadNext reads the data that follows the prefix just read, so no seek happens
            // between the two reads.
            OS.ReadNext(Fs, dest, datalen);
            destlen = datalen;
            if ((flags & 1) == 0) {
                // The first two words of the MD5 of the data read must equal the two digest words
                // stored in the prefix when it was written.
                var digest = MemoryMarshal.Cast<byte, Digest>
                                    (fmgr.MD5.ComputeHash(
                                                dest,
                                                0,
                                                (int)datalen
                                            ))[0];
                if (digest.word00 != comp.Digest00 ||
                    digest.word01 != comp.Digest01) {
                    throw new FsysInconsistent();
                }
            }
        }
        /// <summary>
        /// Returns a component's data length from its prefix, or 0 for a component 0 that was never
        /// written; range and lookup rules match dofrdci.
        /// </summary>
        public uint doflen(
                        uint cn) {
            var len = (uint?)0;
            long? addr   = 0;
            ulong? timestamp = 0;
            var nextcn = Header.FetchNextCompNo();
            var firstcn = Header.FetchFirstCompNo();
            var dir = Header.FetchDirectory();
            var offset = Header.FetchCompOffset();
            Prefix comp;
            if (cn != 0) {
                if (cn >= nextcn || cn < firstcn) {
                    throw new FileIndexError();
                }
                uint? t = null;
                int? u = null;
                if (IsLockNotRequired) {
                    ref var entry = ref FileDir.DirectoryEntries[cn - offset];
                    addr = entry.CompAddr;
                    len = entry.CompLen;
                    timestamp = entry.Timestamp;
                } else {
                    FileDir.Directory = dir;
                    FileDir.ReadDirEntry(cn - offset,
                                     ref addr, ref len, ref t, ref u, ref timestamp);
                }
            } else {
                /* Get data from the header */
                addr = Header.FetchComp0Addr();
                if (addr == 0) {
                    /* Workspace component did not exist in */
                    /* the latest version of the save file */
                    return 0;
                }
                len = (uint)Header.FetchComp0Len();
                timestamp = Header.FetchComp0Timestamp();
            }
            /* Fetch component prefix */
            comp = new Prefix();
            comp.ReadPrefix(Fs, addr.Value);
            // Any exception from VerifyPrefix becomes FsysInconsistent; its boolean result is not
            // used here.
            try {
                comp.VerifyPrefix(PREFIXGLITTER.ComponentGlitter,
                                  len.Value,
                                  cn,
                                  timestamp.Value);
            } catch {
                throw new FsysInconsistent();
            }
            return (comp.DataLen);
        }
        /// <summary>
        /// Writes src as a new component numbered with the current next number, which is returned
        /// through pcn before the write. The directory is grown first when full. Space comes from a
        /// hole or the end of the file, and then the directory entry, header and hole digest are
        /// updated.
        /// </summary>
        public void dofappend(
                        ref uint pcn,
                        byte[] src,
                        uint datalen,
                        int user,
                        ulong timestamp,
                        bool isCalledByFdup = false) {
            if (!IsWriteGranted) {
                throw new GenericError("Write permission is not granted");
            }
            var nextcn = Header.FetchNextCompNo();
            var dir = Header.FetchDirectory();
            var dirsize = Header.FetchDirSize();
            var ncomp = (uint)Header.FetchDirCount();
            var dirlimit = Header.FetchCompOffset();
            var transaction = Header.FetchNextTransaction();
            /* get next component number and update it */
            if (nextcn >= uint.MaxValue) {
                throw new FileFullError();
            }
            /* Update regular component numbers */
            if (nextcn < dirlimit) {
                throw new FsysInconsistent();
            }
            if (dirlimit < 1) {
                throw new FsysInconsistent();
            }
            pcn = nextcn;
            long size = 0, spaceLost = 0;
            // When every slot is used the directory is resized and all directory values are read
            // again from the header that ResizeDirectory rewrote.
            if (ncomp >= dirsize) {
                /* if no space in directory resize directory */
                ResizeDirectory(ref size, ref spaceLost);
                dir = Header.FetchDirectory();
                dirsize = Header.FetchDirSize();
                ncomp = (uint)Header.FetchDirCount();
                dirlimit = Header.FetchCompOffset();
                // A doubled directory frees its old region; that region becomes a hole and its
                // size is added to gas, while lost space is whatever UpdateHoleEntry returns.
                if (size != 0 && spaceLost != 0) {
                    long discard  = 0;
                    var newHolesCount = (int)HoleClass.UpdateHoleEntry(size, spaceLost, ref discard);
                    Header.StoreLostSpace(discard);
                    Header.StoreHolesCount(newHolesCount);
                    Header.StoreGas(spaceLost + Header.FetchGas());
                    HoleClass.WriteHoleDirectory();
                }
            } /* directory expanded */
            // This limit, uint.MaxValue minus 120, keeps datalen + 48 inside the uint range.
            if (datalen > 4294967175) {
                throw new FsysMaxData();
            }
            var  comp = src;
            var compLen = datalen + 48u;
            long holeAddr = 0, filePos = 0;
            /* Find space in the file for the datum */
            var space = HoleClass.FindSpace(compLen, ref holeAddr);
            SeekOrigin seek;
            if (space == 0) {
                /* Not found - extend the file */
                space = compLen;
                /* Seek end for further writes */
                seek = SeekOrigin.End;
                // With SeekOrigin.End and a zero position the prefix goes at the current end of
                // the file.
                filePos = 0;
            } else {
                /* We got some space - write the hole directory */
                HoleClass.WriteHoleDirectory();
                /* Adjust SPACE in file */
                Header.StoreGas(Header.FetchGas() - space);
                /* Seek hole for further writes */
                seek = SeekOrigin.Begin;
                filePos = holeAddr;
            }
            /* Generate digest of datum */
            var digest = MemoryMarshal.Cast<byte, Digest>
                                    (fmgr.MD5.ComputeHash(
                                                src,
                                                0,
                                                (int)datalen
                                            ))[0];
            /* Write the prefix */
            var prefix = new Prefix(PREFIXGLITTER.ComponentGlitter,
                                    space,
                                    datalen,
                                    nextcn,
                                    timestamp,
                                    transaction,
                                    digest.word00,
                                    digest.word01);
            // filePos is passed by ref, and its value after this call is what the directory entry
            // stores as the component address.
            OS.WriteData(Fs,
                        MemoryMarshal.AsBytes(MemoryMarshal.CreateSpan(ref prefix, 1)),
                        seek,
                        ref filePos,
                        48u);
            OS.AppendData(Fs, comp, datalen);

            /* Write the directory */
            if (IsLockNotRequired && !isCalledByFdup) {
                /* If we do not need to reload, we use cache for writing directory */
                FileDir.Directory = dir;
                // The slot index is the component number minus the directory offset, for example
                // component 12 with offset 5 goes in slot 7.
                ref var entryClosure = ref FileDir.DirectoryEntries[(int)(nextcn - dirlimit)];
                entryClosure.CompAddr = filePos;
                entryClosure.CompLen = space;
                entryClosure.Owner = (uint)user;
                entryClosure.Timestamp = timestamp;
                /* Write to the disk */
                FileDir.WriteDirEntry(nextcn - dirlimit,ref entryClosure);
            } else {
                FileDir.Directory = dir;
                FileDir.WriteDirEntry(nextcn - dirlimit,
                                 filePos,
                                 space,
                                 (uint)user,
                                 timestamp);
            }

            /* Update header */
            ++nextcn;
            ++ncomp;
            Header.StoreUser(user);
            Header.StoreTimestamp(timestamp);
            Header.StoreNextCompNo(nextcn);
            Header.StoreDirCount(ncomp);
            Header.StoreTransaction(transaction);
            // The hole directory may have changed, so its digest is recomputed and stored before
            // the header is written.
            var t = new Digest();
            HoleClass.DigestHoles(ref t, fmgr.MD5);
            Header.StoreHolesDigest(t);
            Header.WriteHeader(0);
            /* Sync file */
            if (FileSync == FILESYNC.FILESYNCCOMPOP) {
                OS.Synchronize(Fs);
            }
        }
        /// <summary>
        /// Writes new contents for an existing component, including component 0, to freshly found
        /// space. The directory entry or the header's component-0 fields then point to the new
        /// copy, and the old copy's space goes back to the holes. Component 0 skips the range
        /// check.
        /// </summary>
        public void dofreplace(
                        uint cn,
                        byte[] src,
                        uint datalen,
                        int user,
                        ulong timestamp) {
            // Replace component
            if (!IsWriteGranted) {
                throw new GenericError("Write permission is not granted");
            }
            var nextcn = Header.FetchNextCompNo();
            var firstcn = Header.FetchFirstCompNo();
            var dir = Header.FetchDirectory();
            Header.FetchDirSize();
            var offset = Header.FetchCompOffset();
            var transaction = Header.FetchNextTransaction();
            if (cn != 0) {
                if (cn >= nextcn || cn < firstcn) {
                    throw new FileIndexError();
                }
            }
            if (datalen > 4294967175) {
                throw new FsysMaxData();
            }
            var comp = src;
            /* Get space for the new component */
            var compLen = datalen + 48u;
            long holeAddr = 0, filePos = 0;
            uint space;
            var seek = SeekOrigin.Begin;
            space = HoleClass.FindSpace(compLen, ref holeAddr);
            // Space is found exactly as in dofappend: a hole when FindSpace gives one, otherwise
            // the end of the file.
            if (space == 0) {
                /* Not found - extend the file */
                space = compLen;
                /* Seek end to write new component */
                seek = SeekOrigin.End;
                filePos = 0;
            } else {
                /* We got hole space - rewrite hole directory */
                HoleClass.WriteHoleDirectory();
                /* Adjust space in file */
                Header.StoreGas(Header.FetchGas() - space);
                /* Seek hole to write new component */
                seek = SeekOrigin.Begin;
                filePos = holeAddr;
            }
            /* Generate digest of new datum */
            var digest = MemoryMarshal.Cast<byte, Digest>
                        (fmgr.MD5.ComputeHash(
                                    comp,
                                    0,
                                    (int)datalen
                                ))[0];
            /* Write the new component */
            var prefix = new Prefix(PREFIXGLITTER.ComponentGlitter,
                                    space,
                                    datalen,
                                    cn,
                                    timestamp,
                                    transaction,
                                    digest.word00,
                                    digest.word01);
            OS.WriteData(Fs,
                        MemoryMarshal.AsBytes(MemoryMarshal.CreateSpan(ref prefix, 1)),
                        seek,
                        ref filePos,
                        48u);
            OS.AppendData(Fs, comp, datalen);
            // Despite their names, newAddr and newlen receive the location and length of the old
            // copy, which is freed below.
            long? newAddr = 0;
            uint? newlen = 0;
            /* Update the directory */
            if (cn != 0) {
                uint? len = null;
                int? isSuspended = null;
                ulong? ts = null;
                if (IsLockNotRequired) {
                    // The old address and length are taken from the cached entry before it is
                    // overwritten with the new location.
                    ref var entry = ref FileDir.DirectoryEntries[cn - offset];
                    newAddr = entry.CompAddr;
                    newlen = entry.CompLen;
                    len = entry.CompLen - 48u;
                    entry.CompAddr = filePos;
                    entry.CompLen = space;
                    entry.Owner = (uint)user;
                    entry.Timestamp = timestamp;
                    FileDir.Directory = dir;
                    FileDir.WriteDirEntry(cn - offset, ref entry);
                } else {
                    FileDir.Directory = dir;
                    // The old entry is read before the write, so its location is not lost.
                    FileDir.ReadDirEntry(cn - offset,
                                        ref newAddr,
                                        ref newlen,
                                        ref len,
                                        ref isSuspended,
                                        ref ts);
                    FileDir.WriteDirEntry(cn - offset,
                                        filePos,
                                        space,
                                        (uint)user,
                                        timestamp);
                }
            } else {
                // For component 0 the old location comes from the header, and the header's
                // component-0 fields then point to the new copy.
                newAddr = Header.FetchComp0Addr();
                newlen = (uint?)Header.FetchComp0Len();
                /* Update header */
                Header.StoreComp0Addr(filePos);
                Header.StoreComp0Len((int)space);
                Header.StoreComp0Timestamp(timestamp);
                Header.StoreComp0User(user);
            }
            /* Update hole/space accounting */
            if (newlen > 0) {
                long discardOffset = 0;
                var newholescount = HoleClass.UpdateHoleEntry(
                    newAddr.Value,
                    newlen.Value,
                    ref discardOffset);
                // The freed length is added to gas, and lost space and hole count become what
                // UpdateHoleEntry returned.
                Header.StoreGas(
                        newlen.Value + Header.FetchGas());
                Header.StoreLostSpace(discardOffset);
                Header.StoreHolesCount((int)newholescount);
            }
            var digestClosure = new Digest();
            HoleClass.DigestHoles(ref digestClosure, fmgr.MD5);
            Header.StoreHolesDigest(digestClosure);
            Header.StoreUser(user);
            Header.StoreTimestamp(timestamp);
            Header.StoreTransaction(transaction);
            Header.WriteHeader(0);
            HoleClass.WriteHoleDirectory();
            if (FileSync == FILESYNC.FILESYNCCOMPOP) {
                OS.Synchronize(Fs);
            }
        }
        /// <summary>
        /// Drops components from the end (negative nComps) or the start (positive nComps), writes
        /// the new header and turns each dropped component's space into a hole. Zero does nothing.
        /// </summary>
        public void dofdrop(
                        long nComps,
                        int user,
                        ulong timestamp) {
            // Drop components
            if (!IsWriteGranted) {
                throw new GenericError("Write permission is not granted");
            }
            if (nComps == 0) {
                return;
            }
            var nextcn = Header.FetchNextCompNo();
            var firstcn = Header.FetchFirstCompNo();
            var ncomp = (uint)Header.FetchDirCount();
            var dir = Header.FetchDirectory();
            var offset = Header.FetchCompOffset();
            var transaction = Header.FetchNextTransaction();
            long numCompRequested = 0;
            if (nComps < 0) {
                numCompRequested = -nComps;
            } else {
                numCompRequested = nComps;
            }
            // More components than exist in the live range cannot be dropped.
            if (numCompRequested > (nextcn - firstcn)) {
                throw new FileIndexError();
            }
            uint end = 0, start = 0;
            // Example with firstcn 1 and nextcn 11: nComps -3 drops 8, 9 and 10, leaving nextcn 8
            // and the entry count down by 3. nComps 3 drops 1, 2 and 3, leaving firstcn 4 with the
            // entry count unchanged.
            if (nComps < 0) {
                end = nextcn;
                start = (uint)(end + nComps);
                nextcn = start;
                ncomp = (uint)(ncomp + nComps);
            } else if (nComps > 0) {
                start = firstcn;
                end = (uint)(start + nComps);
                firstcn = end;
            }
            /* Write new header */
            Header.StoreUser(user);
            Header.StoreTimestamp(timestamp);
            Header.StoreNextCompNo(nextcn);
            Header.StoreFirstCompNo(firstcn);
            Header.StoreDirCount(ncomp);
            Header.StoreTransaction(transaction);
            // The header is written before the holes are added, so the new component range takes
            // effect before the hole directory is updated.
            Header.WriteHeader(0);
            /* May as well reclaim isolated holes */
            HoleClass.PopBubbles();
            long? addr = 0;
            uint? len = 0;
            uint? blen = null;
            int? isSuspended = null;
            ulong? ts = null;
            int numHoles = 0;
            long lostSpace = 0;
            long countGas = 0;
            // Each dropped entry's address and on-disk length become a hole, and that length is
            // added to the gas total.
            while (start < end) {
                /* Add the hole(s) */
                if (IsLockNotRequired) {
                    ref var entry = ref FileDir.DirectoryEntries[start - offset];
                    addr = entry.CompAddr;
                    len = entry.CompLen;
                    blen = entry.CompLen -  48u;
                } else {
                    FileDir.Directory = dir;
                    FileDir.ReadDirEntry(start - offset,
                                    ref addr,
                                    ref len,
                                    ref blen,
                                    ref isSuspended,
                                    ref ts);
                }
                /* Add the new hole */
                numHoles = (int)HoleClass.AddHoleEntry(addr.Value,
                                len.Value,
                                ref lostSpace);
                countGas += len.Value;
                ++start;
            }
            /* Sort the hole directory and relax it */
            HoleClass.SortHoles();
            /* Collapse and coalesce the hole directory */
            HoleClass.MergeHoles();
            /* Rewrite it */
            HoleClass.WriteHoleDirectory();
            /* Update the header */
            var digest = new Digest();
            HoleClass.DigestHoles(ref digest, fmgr.MD5);
            Header.StoreHolesDigest(digest);
            Header.StoreLostSpace(lostSpace);
            Header.StoreGas(countGas + Header.FetchGas());
            Header.StoreHolesCount(numHoles);
            Header.WriteHeader(0);
            if (FileSync == FILESYNC.FILESYNCCOMPOP) {
                OS.Synchronize(Fs);
            }
        }
        /// <summary>
        /// Copies every component into file2: component 0 through dofreplace and each regular
        /// component in order through dofappend. A single buffer from Aval is grown as needed and
        /// freed on failure and at the end.
        /// </summary>
        public void dofdup(ColossalFile file2) {
            ulong? comp0TimeStamp = 0;
            int? comp0User = 0;
            byte[] buffer = null;
            uint nextCompNo = 0;
            var comp0Len = Header.FetchComp0Len();
            // A length of 48 or less is only the prefix, so a component 0 without data is not
            // copied.
            if (comp0Len > 48) {
                /* Duplicate the workspace component */
                // Retrieve from the current file
                uint comp0Bufflen = (uint)(comp0Len - 48);
                comp0TimeStamp = Header.FetchComp0Timestamp();
                comp0User = Header.FetchComp0User();
                // Component-0 data shorter than 24 bytes is taken as damage.
                if (comp0Bufflen < 24) {
                    throw new FsysInconsistent();
                }
                buffer = Aval.New<byte>((int)comp0Bufflen);
                try {
                    // Retrive and check validity
                    dofread(0, buffer, ref comp0Bufflen, 0, IsLockNotRequired);

                    file2.dofreplace(0, buffer, comp0Bufflen, comp0User.Value, comp0TimeStamp.Value);
                } catch {
                    Aval.Free(buffer);
                    throw;
                }
            }
            /* Duplicate regular components */
            var firstComp = Header.FetchFirstCompNo();
            var lastComp = Header.FetchNextCompNo();
            uint compBuffLen = 0;
            /* Duplicate the regular components in order */
            for (; firstComp < lastComp; firstComp++) {
                // dofrdci gives the data length, owner and timestamp, so each copy keeps its
                // original owner and time.
                dofrdci(firstComp, ref compBuffLen, ref comp0User, ref comp0TimeStamp);
                if (compBuffLen < 24) {
                    throw new FsysInconsistent();
                }
                // The buffer is only replaced when it is too small, so a later, shorter component
                // reuses it and passes its own length.
                if (buffer == null) {
                    buffer = Aval.New<byte>((int)compBuffLen);
                } else if (buffer.Length < compBuffLen) {
                    Aval.Free(buffer);
                    buffer = Aval.New<byte>((int)compBuffLen);
                }
                try {
                    /* Read the original component into the buffer */
                    dofread(firstComp, buffer, ref compBuffLen, 0, IsLockNotRequired);
                    /* Write back the buffer into the new file */
                    file2.dofappend(ref nextCompNo, buffer, compBuffLen, comp0User.Value, comp0TimeStamp.Value, true);
                } catch {
                    Aval.Free(buffer);
                    throw;
                }
            }
            if (buffer != null) {
                Aval.Free(buffer);
            }
        }
        /// <summary>
        /// Returns the creating, last-changing and component-0 user and timestamp straight from the
        /// header in memory, without re-reading it.
        /// </summary>
        public void dofhist(
                        ref int createu,
                        ref ulong createts,
                        ref int changeu,
                        ref ulong changets,
                        ref int comp0u,
                        ref ulong comp0ts) {
            createu = Header.FetchCreateUser();
            createts = Header.FetchCreateTimestamp();
            changeu = Header.FetchUser();
            changets = Header.FetchTimestamp();
            comp0u = Header.FetchComp0User();
            comp0ts = Header.FetchComp0Timestamp();
        }
        /// <summary>
        /// Lets the manager be set after construction, because the constructor's mgr argument may
        /// be null.
        /// </summary>
        internal ColossalFiles Fmgr { set => fmgr = value; }
        /// <summary>
        /// Reflects only the last LockByte or LockByte2 call that acted.
        /// </summary>
        internal bool IsLocked => locked;
        internal bool IsLockNotRequired => isLockNotRequired;
        internal bool IsReadOnly => isReadOnly;
        internal bool IsWriteGranted => isWriteGranted;
        internal bool IsLockWithoutReload => isLockWithoutReload;
        internal bool IsExclusive => isExclusive;
    }
}
