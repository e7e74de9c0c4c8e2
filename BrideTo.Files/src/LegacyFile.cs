/*
 * Stores an array-valued component file as one host file: a 1024-byte header of 4-byte fields,
 * then a directory of 8-byte (address, length) entries, then component bodies appended at the
 * first free byte. The directory grows in three stages: entries in the header itself, then header
 * pointers to 1K blocks of 128 entries, then header pointers to 4K index blocks of 1024 pointers
 * to those 1K blocks. The component and header operations begin with ChkFacc, which locks and/or
 * reloads the header into HeaderBuffer, then work on the cached fields. Those that change the file
 * write the header back with WriteHeader, and all of them call Reloplk in a finally block; their
 * catch blocks call Error so a failed change on an exclusive tie is discarded by a later reload.
 * The static Create and Open methods build or validate the header, and the Duplicate methods
 * compact a file through WruCommon into a new file, optionally swapping it in under the old name.
 */
namespace BrideTo.Files
{
    using System;
    using System.IO;
    using System.Threading;
    using AlbeTix.LibraryInfo;
    using BrideTo.Data;

    /// <summary>
    /// One tied component file. The header fields below live only in HeaderBuffer until WriteHeader
    /// persists them, and Ca, Cl and Rp carry the result of the last GetCN or Setncn call to the
    /// code that follows it.
    /// </summary>
    public class LegacyFile : AplFile, ICloneable
    {
        /// <summary>
        /// Access codes combine as bit flags. FALL is -1, so every bit is set; SetAcc returns -1
        /// when the owner is not restricted.
        /// </summary>
        public enum AccessMatrixVal
        {
            FALL = -1,   	        	/* all access                                  */
            FSTIE = 0,		        	/* no access                                   */
            FREAD = 1,		        	/* read access                                 */
            FTIE = 2,		        	/* write access                                */
            FERASE = 4,		        	/* access to erase file                        */
            FAPPEND = 8,		        /* access to append components to file         */
            FREPLACE = 16,		       	/* access to replace components in file        */
            FDROP = 32,		        	/* access to drop components from file         */
            FRENAME = 128,		       	/* access to rename a file                     */
            FRDCI = 512,		        /* allows read component information           */
            FRESIZE = 1024,		       	/* access to change file size                  */
            FHOLD = 2048,		        /* allows user to place access on file         */
            FRDAC = 4096,		        /* allows user to read access matrix           */
            FSTAC = 8192,		        /* allows user to set access matrix            */
            FDUP = 16384,		        /* allows user to duplicate file               */
            FSTATUS = 65536,                    /* allows read and write header information    */
            FLOCK = 131072,		                /* allows locking and unlocking of components */
            FFLUSH = 262144                     /* allows flushing of rwrite buffer        */
        }

        private enum FrdciSize
        {
            CFOVHD = 8,		       	/* header c.a+c.l, c.p, ... */
            LENREF = 12		       	/* LenPrefixWord + c.p + reserved           */
        }

        /// <summary>
        /// DHOLD has the same value as OPLOCK, and HLOCK follows OPLOCK at 1025, so a switch on
        /// this type cannot tell DHOLD and OPLOCK apart.
        /// </summary>
        internal enum DlockOp
        {
            LOCK = 0,
            UNLOCK,
            OPLOCK = 1024,
            HLOCK,
            DHOLD = 1024
        }

        /// <summary>
        /// SeekOrError tests only for FXHOSTERROR, which selects FxHostError; any other value,
        /// including 0 as most callers pass, yields WsHostError.
        /// </summary>
        private enum ErrorOnPoint
        {
            LOOPONINT = 1,		/* file is presumed to exist - no error if not */
            NOERRORONINT = 2,	/* error if file doesn't exist (or can't stat) */
            FXHOSTERROR = 4
        }

        #region Header fields

        /* First component */
        private const int FcnOffset = 0;

        /* Next component after last */
        private const int ZcnOffset = FcnOffset + 4;

        /* User number of owner */
        private const int OwnerOffset = ZcnOffset + 4;

        /* apl time owner set */
        private const int OwntsOffset = OwnerOffset + 4;

        /* user number of last writer */
        private const int WriterOffset = OwntsOffset + 4;

        /* writer timestamp */
        private const int WrtsOffset = WriterOffset + 4;

        /* First free byte */
        private const int FendOffset = WrtsOffset + 4;

        /* total free space in file comps         */
        private const int FfreeOffset = FendOffset + 4;

        /* recoverable dead space */
        private const int MflenOffset = FfreeOffset + 4;

        /* Last tie/lock offset */
        private const int TlockOffset = MflenOffset + 4;

        /* Access matrix component ptr / No comp = 0) */
        private const int AcmpOffset = TlockOffset + 4;

        /* Last access set */
        private const int WhoaccOffset = AcmpOffset + 4;

        /* Last access set timestamp */
        private const int AcctsOffset = WhoaccOffset + 4;

        /* comp offsets from fcn - 1 */
        private const int CmpoffOffset = AcctsOffset + 4;

         /* level of indirection */
        private const int StageOffset = CmpoffOffset + 4;

        /* Max Size before EFULL */
        private const int MaxsizOffset = StageOffset + 4;

        /* CFBSIZ when file was created */
        private const int BlksizOffset = MaxsizOffset + 4;
         
        /* file flags */
        private const int FlagsOffset = BlksizOffset + 4;

        /* file version */
        private const int FversionOffset = FlagsOffset + 4;
        
        /* reserved1                           */
        private const int Resv3Offset = FversionOffset + 4;

        /* reserved2 */
        private const int Resv4Offset = Resv3Offset + 4;

        /* reserved3 */
        private const int Resv5Offset = Resv4Offset + 4;

        /* Start of Component Directory */
        private const int DirOffset = Resv5Offset + 4;

        /* blksiz, if 1K 117,if 4K 77  DLIMs = blksiz*29, hence blksiz-1 < 2^16 and
	   limits must be obtained with divisions and multiply on the 16 and 16 bit
	   numbers.  A previous error with this is that if blksiz is 1024, but
	   defined as CFBSIZ, then overflows occur and the seperate defines don't seem
	   to prevent it. */

        private const int DirSlots = 117;

        #endregion

        /// <summary>
        /// Optional manager; its AplToFiles.Dattn flag lets Readbg and ChkFacc stop work, and
        /// ChkFacc calls its ClrHold before giving up on a lock.
        /// </summary>
        LegacyFiles fmgr = null;
        bool disposed = false;

        /* Current component address, length and padding flag as set by GetCN */
        private uint Ca;
        /// <summary>
        /// A negative length stored in a directory entry marks a component followed by a 4-byte
        /// count of spare bytes. GetCN turns Cl positive and records that mark in Rp, and Replace
        /// reads the count only when Rp is set.
        /// </summary>
        private int Cl;
        private bool Rp;

        /// <summary>
        /// Scratch holder for the user number and time stamp that Append and Replace write over the
        /// first eight bytes of each component.
        /// </summary>
        private Frdci Frd;

        /* Directory bases and cached directory block offsets used while copying */
        private uint dirbase;
        /// <summary>
        /// dirbase3 and dirbase are where WruCommon reserves the destination's 4K index blocks and
        /// 1K directory blocks; UpNdir finds block n at base plus n block sizes.
        /// </summary>
        private uint dirbase3;
        /// <summary>
        /// odseek and od3seek name the source directory blocks now held by FchOdir's caches;
        /// WruCommon resets them to 0, and since valid blocks lie past the header, the first lookup
        /// always loads.
        /// </summary>
        private uint odseek;
        /// <summary>
        /// ndseek and nd3seek name the destination blocks UpNdir is filling; 0 means nothing has
        /// been filled yet, so nothing is flushed on the first switch.
        /// </summary>
        private uint ndseek;
        private uint od3seek;
        private uint nd3seek;

        private const int STIEDQ = 32;
        const int FLEVEL = 1;
        private const int CFOVHD = 8;
        /// <summary>
        /// 88 is 22 four-byte header fields, the same as DirOffset; Setncn and WruCommon use the
        /// literal 88 for the start of the directory.
        /// </summary>
        private const int LCMPFH = 88;
        private const int LFRDCI = 8;
        private const int LENREF = 12;
        private const int WSMGROH = 12;
        private const int XLOCKKLUDGE = 1023;

        /* ************* Global Macros ****************************************** */
        internal const uint DIV = 2147942558U;
        internal const uint DIV2 = (DIV - 125);
        internal const uint DIV3 = 2147943531U;
        internal const uint DIH = 2147745807U;
        internal const uint DIFN = (DIV - 71);

        /* ************* Global Defines ***************************************** */

        private const uint CFBSIZ = 1024;
        private const uint BLKSIZ = 1024;
        /// <summary>
        /// Size of a third-stage index block: 1024 four-byte pointers, each to a 1K block of 128
        /// entries, so one index block covers 131072 components.
        /// </summary>
        private const uint BLKSIZ3 = 4096;

        /// <summary>
        /// Setncn changes stage at these counts. 117 entries of 8 bytes after offset 88 fill the
        /// 1024-byte header exactly. 29952 is 234 blocks of 128 entries, and 30670848 is 234 index
        /// blocks of 131072 entries, matching the 234 words Setncn copies out of the header.
        /// </summary>
        private const int S1LIM = 117;
        private const int D1LIM = 29952; /* 1024*29 */
        private const int D2LIM = 30670848; /* 1024*1024*29 */

        /// <summary>
        /// Upper bound on the name length that ChkFnLen reports; MkFspec rejects longer names and
        /// names ChkFnLen marks invalid with 1000.
        /// </summary>
        private const int FNLEN = 8;
        internal const int MAXQWSNL = 260; //this is total path length
        internal const int MAXQWSBL = 292;

        private const int HeaderSize = 1024;

        /// <summary>
        /// In-memory image of the header. Every header property and the stage-FIRST directory read
        /// and write it, ReadHeader replaces it, and only WriteHeader or WruCommon put it on disk.
        /// </summary>
        private byte[] HeaderBuffer = new byte[HeaderSize];

        private Wrapl _wrapl;

        /// <summary>
        /// Set when ChkFacc gets the byte lock on a shared file and cleared when Reloplk releases
        /// it; Duplicate's finally block tests it.
        /// </summary>
        private bool Locked;
        /// <summary>
        /// Shared ties lock byte 1024 and reread the header on every operation; exclusive ties
        /// reread it only when ReloadHeader is set.
        /// </summary>
        private bool IsShared;
        /// <summary>
        /// Starts true so the first ChkFacc or SetAcc on an exclusive tie reads the header; Error
        /// sets it again after a failed operation so edits left in HeaderBuffer are dropped.
        /// </summary>
        private bool ReloadHeader;

        protected LegacyFile(LegacyFiles mgr = null)
        {
            fmgr = mgr;
            Frd = new Frdci();
            Locked = false;
            ReloadHeader = true;
        }

        /// <summary>
        /// Created on first use and then kept, so one Wrapl serves every wrap and unwrap on this
        /// file.
        /// </summary>
        private Wrapl Wrapl
        {
            get
            {
                if (_wrapl == null)
                    _wrapl = new Wrapl();
                return _wrapl;
            }
        }

        /// <summary>
        /// Each header property reads or writes 4 bytes at its offset in HeaderBuffer in the
        /// machine's byte order; setters change memory only. Fcn is the first live component number
        /// and Zcn is one past the last, so Zcn - Fcn components exist.
        /// </summary>
        private int  Fcn {
            get { return BitConverter.ToInt32(HeaderBuffer, FcnOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, FcnOffset, 4);}
                            }

        private int  Zcn {
            get { return BitConverter.ToInt32(HeaderBuffer, ZcnOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, ZcnOffset, 4);}
                            }
        private int  Owner {
            get { return BitConverter.ToInt32(HeaderBuffer, OwnerOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, OwnerOffset, 4);}
                           }
        private int  Ownts {
            get { return BitConverter.ToInt32(HeaderBuffer, OwntsOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, OwntsOffset, 4);}
                           }
        private int  Writer {
            get { return BitConverter.ToInt32(HeaderBuffer, WriterOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, WriterOffset, 4);}
                            }
        private int  Wrts {
            get { return BitConverter.ToInt32(HeaderBuffer, WrtsOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, WrtsOffset, 4);}
                          }
        /// <summary>
        /// First free byte: Setncn and SetAccessMatrix append here, DropCN moves it back when the
        /// last component in the file is dropped, and WruCommon sets it to the end of the compacted
        /// data.
        /// </summary>
        internal uint Fend {
            get { return BitConverter.ToUInt32(HeaderBuffer, FendOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, FendOffset, 4);}
                           }
        private uint Ffree {
            get { return BitConverter.ToUInt32(HeaderBuffer, FfreeOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, FfreeOffset, 4);}
                            }
        /// <summary>
        /// Bytes held by dropped or relocated components that only a compacting duplicate recovers;
        /// Size reports it.
        /// </summary>
        private uint Mflen {
            get { return BitConverter.ToUInt32(HeaderBuffer, MflenOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, MflenOffset, 4);}
                            }
        private uint Tlock {
            get { return BitConverter.ToUInt32(HeaderBuffer, TlockOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, TlockOffset, 4);}
                            }
        /// <summary>
        /// File offset of the wrapped access matrix, or 0 when the file has none, which SetAcc
        /// treats as owner-only access.
        /// </summary>
        private uint Acmp {
            get { return BitConverter.ToUInt32(HeaderBuffer, AcmpOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, AcmpOffset, 4); }
                           }
        private int  Whoacc {
            get { return BitConverter.ToInt32(HeaderBuffer, WhoaccOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, WhoaccOffset, 4);}
                            }
        private int  Accts {
            get { return BitConverter.ToInt32(HeaderBuffer, AcctsOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, AcctsOffset, 4);}
                           }
        /// <summary>
        /// Number of component numbers before directory slot 0. With Fcn 1 and Cmpoff 0, component
        /// 5 uses slot 4; dropping from the front raises Fcn but leaves Cmpoff, so the dropped
        /// slots stay unused until WruCommon sets Cmpoff to Fcn - 1.
        /// </summary>
        private int  Cmpoff {
            get { return BitConverter.ToInt32(HeaderBuffer, CmpoffOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, CmpoffOffset, 4);}
                            }
        private int  Stage {
            get { return BitConverter.ToInt32(HeaderBuffer, StageOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, StageOffset, 4);}
                           }
        private uint Maxsiz {
            get { return BitConverter.ToUInt32(HeaderBuffer, MaxsizOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, MaxsizOffset, 4);}
                            }
        private int  Blksiz {
            get { return BitConverter.ToInt32(HeaderBuffer, BlksizOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, BlksizOffset, 4);}
                            }
        private int  Flags {
            get { return BitConverter.ToInt32(HeaderBuffer, FlagsOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, FlagsOffset, 4);}
                           }
        private int  Fversion {
            get { return BitConverter.ToInt32(HeaderBuffer, FversionOffset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, FversionOffset, 4);}
                             }            
        private int  Resv3 {
            get { return BitConverter.ToInt32(HeaderBuffer, Resv3Offset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, Resv3Offset, 4);}
                            }
        private int  Resv4 {
            get { return BitConverter.ToInt32(HeaderBuffer, Resv4Offset);  }
            set { Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, Resv4Offset, 4);}
                            }
        private int Resv5 {
            get { return BitConverter.ToInt32(HeaderBuffer, Resv5Offset);  }
            set {Array.Copy(BitConverter.GetBytes(value), 0, HeaderBuffer, Resv5Offset, 4);}
                          }

        #region Directory functions
        /// <summary>
        /// Entries are 8 bytes from DirOffset: address, then signed length. An index above 116
        /// would read past the 1024-byte buffer and throw, so this serves only stage-FIRST
        /// directories.
        /// </summary>
        internal void GetDirEntry(int index, out uint offset, out int length)
        {
            int offsetAdress = DirOffset + (index << 3);
            offset = BitConverter.ToUInt32(HeaderBuffer, offsetAdress);
            length = BitConverter.ToInt32(HeaderBuffer, offsetAdress + 4);
            return;
        }

        /// <summary>
        /// The length may be negative to mark a component followed by a spare-byte count, as GetCN
        /// reads it.
        /// </summary>
        internal void SetDirEntry(int index, uint offset, int length)
        {
            int offsetAdress = DirOffset + (index << 3);
            Array.Copy(BitConverter.GetBytes(offset), 0, HeaderBuffer, offsetAdress, 4);
            Array.Copy(BitConverter.GetBytes(length), 0, HeaderBuffer, offsetAdress + 4, 4);
            return;
        }
        #endregion    

        /// <summary>
        /// Only marks the instance disposed and defers to the base class for the stream.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// MemberwiseClone shares references such as the stream and the manager; the header buffer
        /// is copied so WruCommon can rewrite the clone's header without touching the source's.
        /// </summary>
        public object Clone()
        {
            LegacyFile file = (LegacyFile)this.MemberwiseClone();
            file.HeaderBuffer = HeaderBuffer.Clone() as byte[];
            return file;
        }

        /// <summary>
        /// Looks up component cn, sets Ca, Cl and Rp, and returns where its directory entry sits:
        /// an offset into HeaderBuffer in stage FIRST, or a file offset otherwise. It returns 0
        /// when an attention flag stops Readbg or the stage is unknown; callers treat 0 as nothing
        /// to do. Each pointer and the entry are checked against DirOffset and Fend, and
        /// DamagedFile is thrown on any mismatch.
        /// </summary>
        private int GetCN(int cn)
        {
            int ffp = 0;

            if (cn < Fcn || cn >= Zcn) throw new FileIndexError();

            // Component numbers map to slots as cn - 1 - Cmpoff; with Cmpoff 0, component 1 uses
            // slot 0.
            cn--;

            /* correct index for holes at front */
            cn -= Cmpoff;

            // A negative slot means cn lies below the directory's first slot, which the header
            // should never allow.
            if (cn < 0)
                throw new DamagedFile();

            var stage = Stage;
            uint iblk3offset = 0;
            uint iblk3entry = 0;
            uint sdiroffset = 0;
            byte[] entry;

            switch (stage)
            {
                case (int)FileStage.FIRST:
                    // 117 slots of 8 bytes after offset 88 fill the header exactly; a later slot
                    // in stage FIRST means the header is inconsistent.
                    if (cn >= DirSlots)
                        throw new DamagedFile();

                    ffp = DirOffset + (cn << 3);
                    Ca = BitConverter.ToUInt32(HeaderBuffer, ffp);
                    Cl = BitConverter.ToInt32(HeaderBuffer, ffp + 4);
                    if (Cl < 0)
                    {
                        Cl = -Cl;
                        Rp = true;
                    }
                    else
                        Rp = false;

                    // The ulong sum keeps a large Ca plus Cl from wrapping past the Fend check. Cl
                    // can still be negative after negation when the stored value is int.MinValue.
                    if (Cl < 0 || Ca > Fend || Ca < DirOffset || (ulong)Ca + (uint)Cl > Fend)
                        throw new DamagedFile();
                    return ffp;

                case (int)FileStage.SECOND:
                    // (cn >> 5) & ~3 equals (cn >> 7) * 4, the header pointer for 128-entry block
                    // cn / 128; for cn 300 that is slot 2 at offset 96.
                    sdiroffset = BitConverter.ToUInt32(HeaderBuffer, DirOffset + ((cn >> 5) & ~3));
                    break;

                case (int)FileStage.THIRD:
                    // (cn >> 15) & ~3 equals (cn >> 17) * 4, the header pointer to the 4K index
                    // block that covers 131072 components.
                    iblk3offset = BitConverter.ToUInt32(HeaderBuffer, DirOffset + ((cn >> 15) & ~3));
                    if (iblk3offset >= Fend || iblk3offset < DirOffset)
                        throw new DamagedFile();

                    // (cn >> 5) & 4092 equals ((cn >> 7) & 1023) * 4, the pointer to the 1K block
                    // inside the index block.
                    iblk3entry = (uint)(iblk3offset + ((cn >> 5) & 4092));
                    if (iblk3entry > Fend || iblk3entry < DirOffset || iblk3entry < iblk3offset)
                        throw new DamagedFile();

                    entry = new byte[4];
                    if (!Readbg(iblk3entry, entry, 4))
                        return 0;

                    sdiroffset = BitConverter.ToUInt32(entry, 0);
                    break;

                default:
                    return 0;
            }

            /* Validate the directory block before reading the entry from it */
            if (sdiroffset >= Fend || sdiroffset < DirOffset)
                throw new DamagedFile();

            // (cn & 127) << 3 is the entry's offset in its 1K block; for cn 300 that is 44 * 8 =
            // 352.
            ffp = (int)(sdiroffset + ((cn & 127) << 3));
            if (ffp >= Fend || ffp < DirOffset || ffp < sdiroffset)
                throw new DamagedFile();

            entry = new byte[8];
            if (!Readbg((uint)ffp, entry, 8))
                return 0;

            Ca = BitConverter.ToUInt32(entry, 0);
            Cl = BitConverter.ToInt32(entry, 4);

            if (Ca > Fend || Ca < DirOffset)
                throw new DamagedFile();

            if (Cl < 0)
            {
                Cl = -Cl;
                Rp = true;
            }
            else
                Rp = false;

            if (Cl < 0 || (ulong)Ca + (uint)Cl > Fend)
                throw new DamagedFile();

            return ffp;
        }

        /// <summary>
        /// Reserves a directory entry for a new component of size bytes at the current Fend, sets
        /// Ca and Cl to it, then advances Fend and Zcn. New directory blocks are written to disk at
        /// once, but header changes stay in memory for the caller to write. Returns 1, or 0 when a
        /// block reservation would wrap Fend.
        /// </summary>
        private int Setncn(int size)
        {
            /* Must adjust offsets for correct stage to allow for up to
               2**22 entries at the highest level.  Which creates a situation
               wherein the directory (level 2) may expand beyond fend and we have to
               record this new size should an error occur.  That is, if we couldn't do this
               the user may encounter file damage errors. */

            if (Zcn > Int32.MaxValue - 1) throw new FileIndexError();

            // fnew is the new component's slot. i is its entry in a 1K block, j the 1K block (also
            // the index-block pointer in stage THIRD), and k the header pointer to the index
            // block. Slot 300 gives i 44, j 2, k 0.
            int fnew = Zcn - Cmpoff - 1;

            //index into dir
            int i = fnew & 127;
            //index into sdir
            int j = ((fnew >> 7) & 1023);
            //index into ndir
            int k = fnew >> 17;

            UInt32 newOffset  = 0;
            byte[] newOffsetArray = null;

            /* First stage limit must be recorded for successful error recovery      */
            if ((S1LIM == fnew && (int)FileStage.FIRST == Stage) ||
                (D1LIM == fnew && (int)FileStage.SECOND == Stage))
            { 
                        // Stage change: the new block starts at the next 1K boundary past Fend, so
                        // it never overlaps component data.
                        newOffset = Fseblk();

                        if (0 == newOffset) return 0;

                        // Copies 234 words (936 bytes, the whole header directory) into the new
                        // block. In stage FIRST that is 117 entries, which become block 0; in
                        // stage SECOND it is 234 block pointers, which become index block 0.
                        SwapWritelongs(newOffset, HeaderBuffer, 88, 234, HostErrorNo.SetncnErr1);

                        newOffsetArray = BitConverter.GetBytes(newOffset);
                        // Header slot 0 now points at the block just filled; the code after this
                        // finds it there.
                        Array.Copy(newOffsetArray, 0, HeaderBuffer, 88, 4);

                        // Reserves 1K for a first 128-entry block or 4K for a first index block,
                        // so that the component placed at Fend below lands after it.
                        if (Stage == (int)FileStage.FIRST)
                        {
                            if (!NewFend(newOffset, CFBSIZ)) return 0;
                            Stage = (int)FileStage.SECOND;
                        }
                    else
                    {
                        if (!NewFend(newOffset, BLKSIZ3)) return 0;
                        Stage = (int)FileStage.THIRD;
                    }
            }
            else  if (D2LIM == fnew && (int)FileStage.THIRD == Stage)
            {
                /* Extremely improbable */
                throw new LimitError();
            }
        
            // Past this point Stage is FIRST, SECOND or THIRD, and for slot 117 just after the
            // change to SECOND, i is 117 and j is 0, so the copied entries and the new one share
            // block 0.
            uint sdiroffset = 0;
            uint iblk3offset = 0;
            if (Stage > (int)FileStage.THIRD)
            {
                /* Another extremely low likelihood - previous D2LIM logic precludes this */
                throw new LimitError();
            }
            // In stage THIRD a new index block is needed every 131072 slots (i and j both 0); its
            // pointer goes into header slot k.
            if (Stage == (int)FileStage.THIRD)
            {
                 /* need a new ndir entry */
                if (i == 0 && j == 0)
                {
                    // Fseblk rounds the current Fend, which already includes any blocks reserved
                    // above.
                    newOffset = Fseblk();
                    if (0 == newOffset) return 0;

                    newOffsetArray = BitConverter.GetBytes(newOffset);
                    Array.Copy(newOffsetArray, 0, HeaderBuffer, DirOffset + k * 4, 4);

                    if (!NewFend(newOffset, BLKSIZ3)) return 0;
                    iblk3offset = newOffset;
                }
                else
                {
                    iblk3offset = BitConverter.ToUInt32(HeaderBuffer, DirOffset + k * 4);
                }
            }
            // In stage THIRD a new 1K block is needed every 128 slots; its pointer is written into
            // the index block on disk at entry j.
            if (Stage > (int)FileStage.SECOND)
            {
                    /* need a new component block */
                    if (i == 0)
                    {
                        /* new sdir entry */
                        newOffset = Fseblk();
                        if (0 == newOffset) return 0;

                        newOffsetArray = BitConverter.GetBytes(newOffset);
                        // At the change to stage THIRD, slot 29952 gives i 0 and j 234, so this
                        // pointer lands just after the 234 pointers copied from the header.
                        SwapWritelongs((uint)(iblk3offset + 4*j), newOffsetArray, 0, 1, HostErrorNo.SetncnErr2);

                        if (!NewFend(newOffset, CFBSIZ)) return 0;
                        sdiroffset = newOffset;
                    }
                    else
                    {
                       // An existing 1K block's address is read back from the index block on disk.
                       SeekOrError(iblk3offset + 4 * j, SeekOrigin.Begin, 0, HostErrorNo.SetncnErr4);
                       newOffsetArray = ReadOrError(4, HostErrorNo.SetncnErr5);
                       sdiroffset = BitConverter.ToUInt32(newOffsetArray, 0);
                    }
            }
            else if (Stage == (int)FileStage.SECOND)
            {
                    // In stage SECOND block pointers live in the header, so a new block only needs
                    // header slot j set.
                    if (i == 0)
                    {
                        newOffset = Fseblk();
                        if (0 == newOffset) return 0;

                        newOffsetArray = BitConverter.GetBytes(newOffset);
                        Array.Copy(newOffsetArray, 0, HeaderBuffer, DirOffset + j * 4, 4);

                        if (!NewFend(newOffset, CFBSIZ)) return 0;
                        sdiroffset = newOffset;
                    }
                    else
                    {
                        sdiroffset = BitConverter.ToUInt32(HeaderBuffer, DirOffset + j * 4);
                    }
            }

            /* ne chain  component block  */
            Ca = Fend;
            // Ca takes Fend after any reservations above, so the component body follows the new
            // directory blocks.
            Cl = size;
            byte[] direntry = null;

            // In stages SECOND and THIRD the 8-byte entry is written into the block on disk now;
            // in stage FIRST it goes into HeaderBuffer at 88 + 8 * i.
            if (Stage > (int)FileStage.FIRST)
            {
                byte[] ne = new byte[8];
                direntry = BitConverter.GetBytes(Ca);                                                       
                Array.Copy(direntry, 0, ne, 0, 4);

                direntry = BitConverter.GetBytes(Cl);
                Array.Copy(direntry, 0, ne, 4, 4);

                SwapWritelongs((uint)(sdiroffset + 8*i), ne, 0, 2, HostErrorNo.SetncnErr6);
            }
            else
            {
                direntry = BitConverter.GetBytes(Ca);
                Array.Copy(direntry, 0, HeaderBuffer, DirOffset + 2 * (i << 2), 4);
                direntry = BitConverter.GetBytes(Cl);
                Array.Copy(direntry, 0, HeaderBuffer, DirOffset + 1 * 4 + 2 * (i << 2), 4);
            }

            // The new Fend is the component's end; an unsigned wrap past 4GB throws FileFullError
            // before Zcn is counted.
            Fend = (uint)(Ca + Cl);
            if (Fend < Ca)
                throw new FileFullError();

            Zcn = Zcn + 1;

            return 1;
        }

        /// <summary>
        /// Reclaims the space of component cn without clearing its directory entry; callers move
        /// Fcn or Zcn past it. If Ca 2000 and Cl 100 end at Fend 2100, Fend drops to 2000;
        /// otherwise the 100 bytes are added to Mflen.
        /// </summary>
        private void DropCN(int cn)
        {
            GetCN(cn);
                       
            if ((Ca + Cl) == Fend)
                Fend = Ca;             /* free space goes back to end */
            else
                Mflen = (UInt32) (Mflen + Cl);   /* track available dead space */
        }

        /// <summary>
        /// Rounds Fend up to a multiple of 1024: 1056 becomes 2048, and 2048 stays 2048. A result
        /// below Fend means the rounding wrapped past 4GB.
        /// </summary>
        private uint Fseblk()
        {
            uint seblk = (Fend + (BLKSIZ - 1)) & (~(BLKSIZ - 1));

	        if (seblk < Fend)  /* Wrap Around */
                 throw new FileFullError();

		    return seblk;
        }

        /// <summary>
        /// Writes toWrite four-byte words from data starting at byte startIdx, as they lie in the
        /// array, at file offset offset; the check rejects a range that would wrap the offset.
        /// </summary>
        private void SwapWritelongs(uint offset, byte[] data, int startIdx, int toWrite, HostErrorNo err)
        {
            if (offset + toWrite * 4 < offset)
                throw new FileFullError();

            SeekOrError(offset, SeekOrigin.Begin, 0, err);

             WriteOrError(data, toWrite * 4, err, startIdx);
        }

        /// <summary>
        /// Sets Fend to ofend + increment, or returns false without change when the sum wraps.
        /// </summary>
        private bool NewFend(uint ofend, uint increment)
        {
            var nfend = ofend + increment;

            if (nfend < ofend)
                return false;
            else
            {
                Fend = nfend;
                return true;
            }
        }

        /// <summary>
        /// Seeks Fs, or fs when given, and wraps any failure in a host error carrying uniqueID.
        /// </summary>
        private void SeekOrError(long offset, SeekOrigin origin, ErrorOnPoint flag, HostErrorNo uniqueID, FileStream fs = null)
        {
            try
            {
                if (fs == null)
                    Fs.Seek(offset, origin);
                else
                    fs.Seek(offset, origin);
            }
            catch (Exception e)
            {
                if (flag == ErrorOnPoint.FXHOSTERROR)
                    throw new FxHostError("Seek", uniqueID, e);
                else
                    throw new WsHostError("Seek", uniqueID, e);
            }

            return;
        } 

        /// <summary>
        /// A single Read call must return every requested byte; a short read, such as reading past
        /// the end of the file, is reported as DamagedFile.
        /// </summary>
        private byte[] ReadOrError(int byteToRead, HostErrorNo uniqueID)
        {
            byte[] data = new byte[byteToRead];
            int read;

            try
            {
                read = Fs.Read(data, 0, byteToRead);
            }
            catch (Exception e)
            {
                throw new WsHostError("Read", uniqueID, e);
            }
            
            if (read != byteToRead)
                throw new DamagedFile();

            return data;
        }

        /// <summary>
        /// Writes from index in data to srcfs, or to Fs when srcfs is null.
        /// </summary>
        private void WriteOrError(byte[] data, int bytesToWrite, HostErrorNo err, int index = 0, FileStream srcfs = null)
        {
            FileStream fs = srcfs == null ? Fs : srcfs;
            try
            {
                fs.Write(data, index, bytesToWrite);
            }
            catch (Exception e)
            {
                throw new WsHostError("Write", err, e);
            }   
        }

        /// <summary>
        /// Finds the access code the access matrix grants userno with the current pass number. The
        /// matrix is a wrapped n by 3 integer array of rows (user, access code, pass number).
        /// Returns -1 for an owner who is not restricted, 0 when the matrix cannot be read, and
        /// throws FileAccessError when no row matches.
        /// </summary>
        internal int SetAcc(int tieno, int type, int userno)
        {
            /* Release and refill the header each time or we could fill header if it had
               been altered. */
            if (IsShared)
                ReadHeader();
            else if (ReloadHeader)
            {
                // Exclusive ties read the header once; shared ties reread it on every call because
                // another tie may have changed it.
                ReloadHeader = false;
                ReadHeader();
            }

            int userNumber = userno;
            int passNumber = PassNo;

            // Rename and RenameEx set TAINT on disk while they move the file, so only read access
            // is granted meanwhile.
            if ((Flags & ((int)FileHeaderFlag.TAINT)) != 0 && type != (int)AccessMatrixVal.FREAD)
                throw new FileTiedError();

            /* Owner has write access to their own files.  If the access matrix
               component is empty, and no passnumber has been set, owners have read/
               write and all others have none

               A wrong passnumber will be rejected if access matrix is empty too */

            if (Owner == userNumber && passNumber == 0 && Acmp == 0)
                return -1;

            // Reached by anyone except an owner with no pass number, so with no matrix only the
            // owner gets in.
            if (0 == Acmp)    /* No Access matrix */            
                throw new FileAccessError();

            /* First examine access matrix element's number */
            byte[] matrixSize = null;
            try
            {
                // Failures while reading the size word are turned into a 0 return rather than an
                // exception.
                SeekOrError(Acmp, SeekOrigin.Begin, 0, HostErrorNo.SetAccErr1);
            
                matrixSize = ReadOrError(4, HostErrorNo.SetAccErr2);
            }
            catch
            {
                return 0;
            }
            
            // The first word of a wrapped array is its total byte length, as SetAccessMatrix uses
            // it for the write length.
            int acsize = BitConverter.ToInt32(matrixSize, 0);

            // A size below 4 cannot hold its own length word; a size reaching past Fend means the
            // pointer or size is damaged.
            if (acsize < 4 || (ulong)Acmp + (uint)acsize > Fend)
                throw new DamagedFile();

            byte[] acm = null;
            try
            {
                // Steps back over the length word so the read takes the whole wrapped array, which
                // UnWrap expects.
                SeekOrError(-4, SeekOrigin.Current, 0, HostErrorNo.SetAccErr3);
           
                acm = ReadOrError(acsize, default(HostErrorNo));           
            }
            catch (Exception)
            {
                return 0;
            }

            var awval = Wrapl.UnWrap(acm, Wrapl.Mode.std, true);

            var tr = awval.Shape[0];

            var aiValues = awval.IntValues;

            int idx = 0;
            // An owner without a pass number is bound only by a row naming the owner: a nonzero
            // pass number or a zero code in that row denies access, and no such row means full
            // access.
            if (Owner == userNumber && passNumber == 0)
            {
                for (var i = 0; i < tr; i++)
                {
                    var usr = aiValues[idx * 3];    /* User id */
                    var aval = aiValues[idx * 3 + 1];    /* access code */
                    var pass = aiValues[idx * 3 + 2];    /* pass number */

                    if (Owner == usr)
                    {
                        if (pass != 0)
                            throw new FileAccessError();

                        if (aval != 0)
                            return aval;
                        else
                            throw new FileAccessError();
                    }

                    idx++;
                }

                return -1;      /* No conflict with owner */
            }
            else
            {
                // For everyone else an empty matrix grants nothing.
                if (tr == 0)
                    throw new FileAccessError();

                /* Look for exact matches first */
                for (var i = 0; i < tr; i++)
                {
                    var usr = aiValues[idx * 3];    /* User id */
                    var aval = aiValues[idx * 3 + 1];    /* access code */
                    var pass = aiValues[idx * 3 + 2];    /* pass number */

                    // An exact row wins even when a wildcard row appears earlier. With rows (0, 1,
                    // 0) and (7, 3, 0), user 7 with pass 0 gets 3.
                    if (usr == userNumber && pass == passNumber)
                    {
                        return aval;
                    }

                    idx++;                    
                }

                // The owner never falls through to the wildcard rows, so an owner using a wrong
                // pass number is refused.
                idx = 0;
                /* A user number of zero is a wildcard for everyone who ties the file but is
                 * not the owner; it still requires a matching pass number. */
                if (userNumber != Owner)
                {
                    for (var i = 0; i < tr; i++)
                    {
                        var usr = aiValues[idx * 3];    /* User id */
                        var aval = aiValues[idx * 3 + 1];    /* access code */
                        var pass = aiValues[idx * 3 + 2];    /* pass number */

                        if (usr == 0 && pass == passNumber)
                            return aval;

                        idx++;
                    }
                }
                throw new FileAccessError();
            }
        }

        void Refrshb()
        {
            ReadHeader();
        }

        /// <summary>
        /// Replaces HeaderBuffer with the 1024 bytes at offset 0, discarding any unsaved edits; a
        /// short read means the file is smaller than a header and is reported as DamagedFile.
        /// </summary>
        void ReadHeader()
        {
            int read = 0;
            try
            {
                Fs.Seek(0, SeekOrigin.Begin);

                read = Fs.Read(HeaderBuffer, 0, HeaderSize);
            }
            catch (Exception e)
            {
                throw new WsHostError("Read", default(HostErrorNo), e);
            }
            
            if (read != HeaderSize)
                throw new DamagedFile();

            return;
        }

        /// <summary>
        /// Catch blocks call this after a failure: an exclusive tie is marked to reread the header
        /// on its next operation, so partly applied changes in HeaderBuffer are not written later.
        /// Shared ties reread anyway.
        /// </summary>
        void Error()
        {
            if (!IsShared && !ReloadHeader)
                ReloadHeader = true;
        }

        /// <summary>
        /// Releases the byte-1024 lock that ChkFacc took on a shared tie; exclusive ties hold no
        /// such lock. Locked is cleared only when the unlock succeeds.
        /// </summary>
        void Reloplk()
        {
            if (IsShared)
            {
                try
                {
                    Unlock(HeaderSize);
                    Locked = false;
                }
                catch (Exception e)
                {
                    if (e.HResult != -2147024809) //lock violation
                        throw new WsHostError("Unlock", HostErrorNo.ReloplkErr1, e);

                    // A lock violation on unlock is handled by dropping and retying the file
                    // through DnetFail instead of raising an error.
                    DnetFail();
                }
            }
        }

        /// <summary>
        /// Clears the LINESTATES bit, closes the stream, and returns whatever Dretie returns;
        /// callers that continue afterwards depend on Dretie to provide a usable stream.
        /// </summary>
        internal int DnetFail()
        {
            Flag = (Flag) & ~(int)(AplFile.FileFlags.LINESTATES);
            Fs.Close();

            return (Dretie());
        }

        /// <summary>
        /// Prepares the header for an operation. A shared tie spins until it holds a one-byte lock
        /// at offset 1024 and then rereads the header, so concurrent ties see each other's
        /// committed changes; an exclusive tie rereads only when ReloadHeader is set.
        /// </summary>
        void ChkFacc()
        {
            if (IsShared)
            {
                do
                {
                    try
                    {
                        // Byte 1024 is the first byte after the header, inside the 32-byte region
                        // Create writes before the first component at 1056.
                        Lock(HeaderSize);
                        Locked = true;
                    }
                    catch (Exception e)
                    {
                        // A pending attention request ends the wait: the hold is cleared and the
                        // operation fails with FileAccessError.
                        if (fmgr != null && fmgr.AplToFiles.Dattn)
                        {
                            fmgr.ClrHold();
                            throw new FileAccessError();
                        }

                        // A lock violation goes to DnetFail and leaves the loop without the lock;
                        // the header is still reread below.
                        if (e.HResult == -2147024809) //Cant get lock
                        {
                            DnetFail();
                            break;
                        }

                        // Only the busy code is retried; any other failure is passed to
                        // DiskError.Throw.
                        if (e.HResult != -2147024863) //Busy retry - otherwise file system error
                        {
                            DiskError.Throw(e);
                        }

                        // Sleep(0) yields the rest of the time slice before the next attempt, so
                        // the loop does not hold the processor while another tie works.
                        Thread.Sleep(0);
                        continue;
                    }
                    
                    break;
                } while (true);

                /* refresh the header buffer */
                ReadHeader();
            }
            else
            {
                // The flag is cleared before the read, so a failed read is not retried
                // automatically unless Error sets it again.
                if (ReloadHeader)
                {
                    ReloadHeader = false;
                    ReadHeader();
                }
            }
        }

        /// <summary>
        /// Releases the operation lock and then throws err; because the throw sits in finally, err
        /// replaces any exception Reloplk raises.
        /// </summary>
        static void FErr(LegacyFile file, Exception err)
        {            
            try
            {
                file.Reloplk();
            }
            finally
            {
                throw err;
            }
        }

        /// <summary>
        /// Reads exactly nbytes at offset sk from srcFs, or from Fs when srcFs is null. Returns
        /// false without touching the file when the manager's attention flag is set; a short read
        /// throws DamagedFile.
        /// </summary>
        bool Readbg(uint sk, byte[] buf, int nbytes, FileStream srcFs=null)
        {
            if (fmgr != null && fmgr.AplToFiles != null && fmgr.AplToFiles.Dattn == true)
                return false;

            FileStream fs = srcFs == null ? Fs : srcFs;

            var sr = 0;
            try
            {
                fs.Seek(sk, SeekOrigin.Begin);
            }
            catch (Exception e)
            {
                throw new WsHostError("Seek", HostErrorNo.ReadbgErr1, e);
            }

            try
            {
                sr = fs.Read(buf, 0, nbytes);
            }
            catch (Exception e)
            {
                throw new WsHostError("ReadBytes", HostErrorNo.ReadbgErr2, e);
            }

            if (sr != nbytes)
                throw new DamagedFile();

            return true;
        }

        /// <summary>
        /// Locks one byte at offset. Shared ties lock byte 1024 per operation; Open and OpenEx lock
        /// byte 1023, the last header byte, to mark an exclusive tie.
        /// </summary>
        internal void Lock(long offset)
        {
            Fs.Lock(offset, 1);   
        }

        internal void Unlock(long offset)
        {
            Fs.Unlock(offset, 1);
        }
        
        /* On network platforms mark the line states and release any
         * lock left on the file */
        internal void TestDosLocking()
        {
            if (AplFile.Network != 0)
            {
                Flag = (Flag) | (int)(AplFile.FileFlags.LINESTATES);
                try
                {
                    // Only the lock-violation code leads to DnetFail; any other unlock failure is
                    // ignored.
                    Unlock(0);                    
                }
                catch (Exception e)
                {
                    if (e.HResult == -2147024809) //lock violation
                        DnetFail();
                }
            }
        }

        /// <summary>
        /// FileSync 0 skips flushing; 1 and 2 flush the stream through to the disk with
        /// Flush(true); without a manager the setting counts as 1. The method returns true unless
        /// the flush throws.
        /// </summary>
        internal bool ConditionalSync(FileStream fs=null)
        {
            switch (fmgr?.AplToFiles?.FileSync ?? 1)
            {
                case 0:                    
                    break;
                case 1:
                case 2:
                    try
                    {
                        if (fs != null)
                            fs.Flush(true);
                        else
                            Fs.Flush(true);
                    }
                    catch(Exception e)
                    {
                        throw new WsHostError("Flush", HostErrorNo.ConditionalSyncErr1, e);
                    }

                    break;
            }

            return true;
        }

        /// <summary>
        /// Sanity-checks a freshly read header and returns only when every test passes; otherwise
        /// it throws DamagedFile. A file from Create passes: Fend 1056, Tlock 1025, Blksiz 1024,
        /// Fcn equal to Zcn, and stage FIRST.
        /// </summary>
        void CheckFileHeader(bool checkComponentFile)
        {
            if (!checkComponentFile)
                return;
          
             long real_size = 0;
            try
            {              
                // The host length bounds Fend below; a file longer than a 32-bit offset can
                // address cannot be described by this header.
                real_size = Fs.Length;
            }
            catch (Exception e)
            {
                throw new FxHostError("Length", HostErrorNo.CheckFileHeaderErr1, e);
            }
            
            /* Check recorded size against real size */
            if (real_size > UInt32.MaxValue)
                throw new DamagedFile();

            // The || groups so that an empty file with no access matrix passes even when the host
            // file is shorter than Fend.
            if (Fend > 0)
            {
                /* Check initial component number upon empty file */
                if (Fcn == Zcn && Acmp == 0 ||
                    Fend <= real_size)                
                {
                    if (Maxsiz == 0 || Maxsiz >= Fend)
                        /* Test internal block size */
                        if (Tlock > 0 && Tlock < Fend && Blksiz > 0 && Blksiz < Fend &&
                               /* Good version number */
                               Fversion >= 0 && Fversion <= 1 &&
                               /* Verify component numbers are sensible */
                               Fcn >= 1 && Fcn <= Zcn &&
                               /* Verify access matrix component */
                               Acmp >= 0 && Acmp < Fend &&
                               /* Verify current stage level */
                               Stage >= (int)FileStage.FIRST && Stage <= (int)FileStage.THIRD)
                            return;  //just return and continue from here if all tests passed.               
                }
            }

            throw new DamagedFile();
        }

        /* Reads the user number, time stamp and flags stored at the current position */
        void TryReadUt(out Ut ut)
        {
            // Reads the 10 bytes at the current position: user number, time stamp, then two single
            // bytes. The reader is created with leaveOpen true so disposing it leaves Fs open.
            ut = new Ut();

            try
            {
                using (BinaryReader br = new BinaryReader(Fs, System.Text.Encoding.Default, true))
                {
                    ut.cuno = br.ReadInt32();
                    ut.cts = br.ReadInt32();
                    ut.res1 = br.ReadByte();
                    ut.flevel = br.ReadByte();
                }
            }
            catch (Exception e)
            {
                throw new WsHostError("Read", HostErrorNo.QFrdciErr2, e);
            }

            return;
        }

        /// <summary>
        /// Writes HeaderBuffer at offset 0. With bWithTiedLockBytes, 32 zero bytes follow, so a new
        /// file is 1056 bytes long, matching its initial Fend and holding the lock bytes at 1024
        /// and 1025.
        /// </summary>
        void WriteHeader(bool bWithTiedLockBytes = false)
        {
            try
            {
                Fs.Seek(0, SeekOrigin.Begin);
            }
            catch (Exception e)
            {
                throw new FxHostError("Seek", HostErrorNo.WriteHdrErr1, e);
            }

            try
            {
                Fs.Write(HeaderBuffer, 0, HeaderSize);
            }
            catch (Exception e)
            {
                throw new FxHostError("Write", HostErrorNo.WriteHdrErr2, e);
            }

            if (bWithTiedLockBytes)
            {
                try
                {
                    /* Write the additional 32 byte lock region */
                    Fs.Write(new byte[32], 0, 32);
                }
                catch (Exception e)
                {
                    throw new FxHostError("Write", HostErrorNo.WriteHdrErr3, e);
                }
            }
        }

        /// <summary>
        /// Parses up to len decimal digits from arg at start, stopping early at a space. Returns -1
        /// when len exceeds 10, 0 on a non-digit or a detected overflow, and 1 with res set
        /// otherwise. For "123", number goes 0, 1, 12, 123; (n &lt;&lt; 3) + (n &lt;&lt; 1) is n *
        /// 10.
        /// </summary>
        static int GetUlong(string arg, int start, int len, ref uint res)
        {
            if (len > 10)
                return -1;

            uint number = 0; 
            int stop = start + len;

            for (; start < stop && arg[start] != ' '; start++)
            {
                if (arg[start] >= '0' && arg[start] <= '9')
                {                    
                    uint olen = number;
                    
                    number = (number << 3) + (number << 1);
                    number += (uint) int.Parse(arg[start].ToString());
                    if (number < olen)
                        return 0;
                }
                else
                    return 0;
            }

            res = number;
            return 1;
        }

        /// <summary>
        /// Writes a compacted copy of the file to destFs, reading from srcFs. The layout is the
        /// header and 32 bytes, the access matrix, the reserved index and directory blocks, then
        /// the live components in order, with no dead space. It works on this instance's
        /// HeaderBuffer and leaves it describing the copy before writing it to destFs. Returns
        /// false when Readbg stops for attention.
        /// </summary>
        private bool WruCommon(FileStream srcFs, FileStream destFs, bool replace, int fslSpecified, uint fsl, int fcn, int userno)
        {
            // Each Cal array holds one 1K block of 128 entries; each uint array holds one 4K index
            // block, with CFBSIZ used as the count 1024.
            Cal[] lryci = new Cal[CFBSIZ >> 3];
            Cal[] nryci = new Cal[CFBSIZ >> 3];
            uint[] lbfe = new uint[CFBSIZ];
            uint[] nbfe = new uint[CFBSIZ];

            // The stage value selects the directory layout both for reading the source and for
            // writing the copy; any other value cannot be walked.
            if (Stage != (int)FileStage.FIRST &&
                Stage != (int)FileStage.SECOND &&
                Stage != (int)FileStage.THIRD)
            {
                throw new DamagedFile();
            }

            /* Throw an error if the user specified the full length, but we currently are using
               more bytes than that                                                               */
            if (fslSpecified != 0 && fsl != 0 && fsl < Fend)
                throw new FileReservationError();

            // ffc and fff are the first live slot and the slot after the last. Fcn 3, Zcn 8 and
            // Cmpoff 0 give slots 2 to 6 and nf 5.
            int ffc = Fcn - Cmpoff - 1;
            int fff = Zcn - Cmpoff - 1;
            int nf = fff - ffc;

            if (nf > D2LIM)
                throw new LimitError();

            // In the copy, component Fcn occupies slot 0, so Cmpoff becomes Fcn - 1.
            Cmpoff = Fcn - 1;

            /* Reset the cached directory block offsets */
            odseek = 0;
            // Clearing all four cached offsets makes FchOdir load and UpNdir start afresh for this
            // copy.
            ndseek = 0;
            od3seek = 0;
            nd3seek = 0;

            /* Point to the first component in the new file */
            uint fpn = HeaderSize + 32;

            // Data in the copy starts at 1056, after the header and the 32 lock bytes, the same
            // place as in a file from Create.
            SeekOrError(fpn, SeekOrigin.Begin, 0, HostErrorNo.WruCommonErr1, destFs);

            /* Copy any current access matrix component if it exists */
            uint fpo = Acmp;

            /* If an access matrix exists, copy it in full and advance the offsets for the number of
               total bytes consumed from the current address (fpn) */
            if (fpo != 0)
            {
                byte[] ltacm = new byte[4];

                if (!Readbg(fpo, ltacm, 4, srcFs))
                    return false;

                // The matrix's first word is its byte length, which is also how many bytes are
                // copied.
                var o3 = BitConverter.ToInt32(ltacm, 0);

                if (!CopyOneComponent(srcFs, destFs, fpo, o3, HostErrorNo.WruCommonErr7))
                    return false;

                // The matrix moves to the start of the data area, and fpn moves past it.
                Acmp = fpn;

                if (!UpdateSeekAddr(ref fpn, o3))
                    throw new FileFullError();
            }

            /* Reserve the third level directory blocks */
            if (Stage == (int)FileStage.THIRD)
            {
                dirbase3 = fpn;
                // One 4K index block per 131072 components, plus one; with nf 5 a single block is
                // reserved.
                if (!UpdateSeekAddr(ref fpn, (int) (BLKSIZ3 * (1 + (nf >> 17)))))
                    throw new FileFullError();
            }

            /* Reserve the second level directory blocks */
            if (Stage != (int)FileStage.FIRST)
            {
                dirbase = fpn;
                // One 1K block per 128 components, plus one; nf 300 reserves three blocks, since
                // 300 >> 7 is 2.
                if (!UpdateSeekAddr(ref fpn, (int) (CFBSIZ * (1 + (nf >> 7)))))
                    throw new FileFullError();
            }

            // Components are written from here on in sequence, so each one's new address is the
            // running fpn.
            SeekOrError(fpn, SeekOrigin.Begin, 0, HostErrorNo.WruCommonErr2, destFs);

            /* copy and process components */
            for (int cnt = ffc; cnt < fff; cnt++)
            {
                Cal cal;
                cal = new Cal();
                // In stage FIRST ocal refers to this local copy; in later stages it is rebound to
                // the entry inside FchOdir's cache, so changes made through it land in that cache.
                ref Cal ocal = ref cal;

                /* First get the next component number and size - In stage 0, stash in the header */
                if (Stage == (int)FileStage.FIRST)
                {
                    // In stage FIRST the source entries are read straight from the header at 88 +
                    // 8 * cnt. Writes to slot cnt - ffc below never overtake the slot cnt still to
                    // be read, because ffc is at least 0.
                    int rycp = 88 + (cnt * 8);
                    ocal.ca = BitConverter.ToUInt32(HeaderBuffer, rycp);
                    ocal.cl = BitConverter.ToInt32(HeaderBuffer, (int)(rycp + 4));
                }
                else if (Stage == (int)FileStage.SECOND|| Stage == (int)FileStage.THIRD)
                {
                    ocal = ref FchOdir(srcFs, cnt, lryci, lbfe);
                }

                // The copy takes exactly cl bytes and no spare-byte count, so its directory length
                // is stored positive and the padding mark is dropped.
                if (ocal.cl < 0)
                {
                    ocal.cl = -ocal.cl;

                    if (Stage == (int)FileStage.FIRST)
                    {
                        int chncs = 88 + (cnt * 8);
                        Array.Copy(BitConverter.GetBytes(ocal.cl), 0, HeaderBuffer, chncs + 4, 4);
                    }
                }

                // Copies the body byte for byte, stamp included, to the current position of
                // destFs.
                if (!CopyOneComponent(srcFs, destFs, ocal.ca, ocal.cl, HostErrorNo.WruCommonErr8))
                    return false;
                
                if (Stage == (int)FileStage.SECOND || Stage == (int)FileStage.THIRD)
                {
                    // UpNdir gives the entry for new slot cnt - ffc and writes out finished blocks
                    // when the slot crosses a block boundary.
                    ref Cal cnew = ref UpNdir((cnt - ffc), nryci, destFs, nbfe);

                    cnew.ca = fpn;
                    cnew.cl = ocal.cl;
                }

                if (Stage == (int)FileStage.FIRST)
                {
                    int chncs = DirOffset + ((cnt - ffc) * 8);
                    Array.Copy(BitConverter.GetBytes(fpn), 0, HeaderBuffer, chncs, 4);
                    Array.Copy(BitConverter.GetBytes(ocal.cl), 0, HeaderBuffer, chncs + 4, 4);
                }
                
                // fpn advances by the component length; wrapping past 4GB aborts the copy with
                // FileFullError.
                if (!UpdateSeekAddr(ref fpn, ocal.cl)) throw new FileFullError();
            }

            /* Write out the remaining indirection data */
            if (Stage == (int)FileStage.THIRD)
            {
                // The last index block is never flushed by UpNdir, so its cached pointers are
                // written here at nd3seek.
                SeekOrError(nd3seek, SeekOrigin.Begin, ErrorOnPoint.FXHOSTERROR, HostErrorNo.WruCommonErr3, destFs);

                uint j = 1024;

                byte[] nf3c = new byte[BLKSIZ3];

                for (int loffset = 0; loffset < j; loffset++)
                    Array.Copy(BitConverter.GetBytes(nbfe[loffset]), 0, nf3c, loffset * 4, 4);

                WriteOrError(nf3c, (int)BLKSIZ3, HostErrorNo.WruCommonErr4, 0, destFs);
            }

            if (Stage != (int)FileStage.FIRST)
            {
                // Likewise the last 1K block is written at ndseek, and its pointer is stored in
                // the header or index slot for the final component.
                SeekOrError(ndseek, SeekOrigin.Begin, ErrorOnPoint.FXHOSTERROR, HostErrorNo.WruCommonErr5, destFs);

                uint n = 128;

                byte[] ndirarray = new byte[CFBSIZ];

                for (int loffset = 0; loffset < n; loffset++)
                {
                    Array.Copy(BitConverter.GetBytes(nryci[loffset].ca), 0, ndirarray, loffset * 8, 4);
                    Array.Copy(BitConverter.GetBytes(nryci[loffset].cl), 0, ndirarray, loffset * 8 + 4, 4);
                }

                WriteOrError(ndirarray, (int)CFBSIZ, HostErrorNo.WruCommonErr5, 0, destFs);

                if (Stage == (int)FileStage.SECOND)
                {
                    // Header slot (count - 1) >> 7 holds the last block; with 300 components that
                    // is slot 2.
                    Array.Copy(BitConverter.GetBytes(ndseek), 0, HeaderBuffer, 
                        DirOffset + (((fff - ffc - 1) >> 7) * 4), 4);
                }
                else
                {
                    Array.Copy(BitConverter.GetBytes(nd3seek), 0, HeaderBuffer, 
                        DirOffset + (((fff - ffc - 1) >> 17) * 4), 4);
                }
            }

            if (Fversion == 0)
            {
                 /* Old versions stored times one day short after the cut over */
                if (Ownts > 283996800)
                    Ownts = Ownts + 86400;

                if (Accts > 283996800)
                    Accts = Accts + 86400;

                Fversion = 1;
            }

            var welogic = userno;
            // When a different user copies the file, or the copy gets a new name (replace false),
            // that user becomes the owner with a fresh time stamp.
            if (welogic != Owner || !replace)
            {
                Owner = welogic;
                Ownts = AplTime.GetAplTime();
            }

            // The copy ends where the last component ends, and none of its space is dead.
            Fend = fpn;
            Mflen = 0;

            if (fslSpecified != 0)
                Maxsiz = fsl;

            // A nonzero fcn renumbers the copy: Fcn 3, Zcn 8 and fcn 1 give Fcn 1, Zcn 6 and
            // Cmpoff 0.
            if (fcn != 0)
            {
                Zcn = (Zcn - Fcn) + fcn;
                Fcn = fcn;
                Cmpoff = fcn - 1;
            }

            try
            {
                // The header goes to offset 0 of the destination last, after all blocks are in
                // place.
                destFs.Seek(0L, SeekOrigin.Begin);
                destFs.Write(HeaderBuffer, 0, HeaderSize);
            }
            catch (Exception e)
            {
                throw new FxHostError("Write", HostErrorNo.WruCommonErr6, e);
            }

            return true;
        }

        /// <summary>
        /// Reads a whole component into memory and writes it at destFs's current position; the
        /// range check uses this instance's Fend, which WruCommon has not yet changed.
        /// </summary>
        bool CopyOneComponent(FileStream srcFs, FileStream destFs, uint offset, int length, HostErrorNo err)
        {
            if (length < 0 || (ulong)offset + (uint)length > Fend)
                throw new DamagedFile();

            byte[] compped = new byte[length];

            if (!Readbg(offset, compped, length, srcFs))
                return false;

            WriteOrError(compped, length, err, 0, destFs);
            return true;
        }

        /// <summary>
        /// Adds increment to seekAddr with an unsigned wrap check; on overflow seekAddr is left
        /// unchanged and false is returned.
        /// </summary>
        bool UpdateSeekAddr(ref uint seekAddr, int increment)
        {            
            UInt32 next = (uint)(seekAddr + increment);
            if (next < seekAddr)
                return false;
            else
            {
                seekAddr = next;
                return true;
            }
        }

        /* Fetches the directory entry of component cn from the source file, caching
           the directory blocks last read. The entry is returned by reference. */
        ref Cal FchOdir(FileStream srcFs, int cn, Cal[] odir, uint[] odir3)
        {
            // Reads the source directory without changing it. Blocks are loaded only when their
            // offset differs from the cached one, so walking components in order reads each block
            // once.
            uint offset = 0;
            byte[] oryrd = null;  

            if (Stage == (int)FileStage.THIRD)
            {
                // Stage THIRD: header slot cn >> 17 names the index block, and entry (cn >> 7) &
                // 1023 in it names the 1K block.
                offset = BitConverter.ToUInt32(HeaderBuffer, DirOffset + ((cn >> 17) * 4));
                if (offset != od3seek)
                {
                    oryrd = new byte[BLKSIZ3];
                    Readbg(offset, oryrd, (int)BLKSIZ3, srcFs);
                    uint j = 1024;
                    for (ushort loffset = 0; loffset < j; loffset++)
                        odir3[loffset] = (BitConverter.ToUInt32(oryrd, loffset * 4));

                    od3seek = offset;
                }

                offset = odir3[(cn >> 7) & 1023];
            }
            else if (Stage == (int)FileStage.SECOND)
            {
                // Stage SECOND: header slot cn >> 7 names the 1K block directly.
                offset = BitConverter.ToUInt32(HeaderBuffer, (DirOffset + ((cn >> 7) * 4)));
            }

            if (offset != odseek)
            {
                oryrd = new byte[CFBSIZ];
                Readbg(offset, oryrd, (int)CFBSIZ, srcFs);
                uint j = 128;
                for (ushort loffset = 0; loffset < j; loffset++)
                {
                    odir[loffset].ca = (BitConverter.ToUInt32(oryrd, loffset * 8));
                    odir[loffset].cl = (BitConverter.ToInt32(oryrd, loffset * 8 + 4));
                }

                odseek = offset;
            }
            // Returns a reference into odir, so WruCommon's negation of a length changes the
            // cached entry only, never the source file.
            return ref odir[cn & 127];
        }

        /* Returns the new directory entry for component cn, flushing completed
           directory blocks to the destination file. */
        ref Cal UpNdir(int cn, Cal[] ndir, FileStream destFs, uint[] ndir3)
        {
            // Blocks in the copy are contiguous from dirbase and dirbase3, so block n lies at base
            // + n * size. On moving to a new block, the finished one is written out and the cache
            // is zeroed. The seek back to the end afterwards returns destFs to where WruCommon
            // writes the next component.
            uint offset = 0;
            byte[] oryrd = null;

            if (Stage == (int)FileStage.THIRD)
            {
                offset = (uint)(dirbase3 + BLKSIZ3 * (cn >> 17));

                if (offset != nd3seek)
                {
                    if (nd3seek != 0)
                    {
                        // The finished index block's address goes into the header slot of the
                        // previous component's group.
                        Array.Copy(BitConverter.GetBytes(nd3seek), 0,
                                HeaderBuffer, DirOffset + (((cn - 1) >> 17) * 4), 4);

                        SeekOrError(nd3seek, SeekOrigin.Begin, 0, HostErrorNo.UpNdirErr1, destFs);

                        oryrd = new byte[BLKSIZ3];
                        uint j = 1024;
                        for (ushort loffset = 0; loffset < j; loffset++)
                            Array.Copy(BitConverter.GetBytes(ndir3[loffset]), 0, oryrd, loffset * 4, 4);

                        WriteOrError(oryrd, (int)BLKSIZ3, HostErrorNo.UpNdirErr2, 0, destFs);

                        SeekOrError(0, SeekOrigin.End, 0, HostErrorNo.UpNdirErr3, destFs);

                        for (ushort i = 0; i < j; i++)
                            ndir3[i] = 0;
                    }

                    nd3seek = offset;
                }

                // 1K blocks are numbered across the whole copy by cn >> 7, independent of which
                // index block they belong to.
                offset = (uint)(dirbase + CFBSIZ * (cn >> 7));
            }
            else
                offset = (uint)(dirbase + CFBSIZ * (cn >> 7));

            if (offset != ndseek)
            {
                // The new 1K block's address is recorded in the current index block cache at entry
                // (cn >> 7) & 1023.
                if (Stage == (int)FileStage.THIRD)
                    ndir3[((cn >> 7) & 1023)] = (offset);

                if (ndseek != 0)
                {
                    // In stage SECOND the header slot of the previous component's block, (cn - 1)
                    // >> 7, receives the finished block's address.
                    if (Stage == (int)FileStage.SECOND)
                        Array.Copy(BitConverter.GetBytes(ndseek), 0, HeaderBuffer, DirOffset + (((cn - 1) >> 7) * 4), 4);

                    SeekOrError(ndseek, SeekOrigin.Begin, 0, HostErrorNo.UpNdirErr4, destFs);

                    oryrd = new byte[CFBSIZ];
                    uint j = 128;
                    for (ushort loffset = 0; loffset < j; loffset++)
                    {
                        Array.Copy(BitConverter.GetBytes(ndir[loffset].ca), 0, oryrd, loffset * 8, 4);
                        Array.Copy(BitConverter.GetBytes(ndir[loffset].cl), 0, oryrd, loffset * 8 + 4, 4);
                    }

                    WriteOrError(oryrd, (int)CFBSIZ, HostErrorNo.UpNdirErr5, 0, destFs);

                    // Components are written sequentially after the reserved blocks, so the end of
                    // destFs is the next component's position.
                    SeekOrError(0, SeekOrigin.End, 0, HostErrorNo.UpNdirErr6, destFs);

                    for (ushort i = 0; i < j; i++)
                    {
                        ndir[i].ca = 0;
                        ndir[i].cl = 0;
                    }
                }

                ndseek = offset;
            }
            return ref ndir[cn & 127];
        }

        /// <summary>
        /// Reverses the 32 bits of num: 1 becomes 0x80000000 and 6 becomes 0x60000000.
        /// </summary>
        internal static uint RevBits(uint num)
        {
            uint ret = 0;
            for (int i = 32; i>0; i--)
            {
                ret = ret << 1;
                ret = ret | (num & 1);
                num = num >> 1;
            }
            return ret;
        }
        
        /// <summary>
        /// Turns a character-vector argument into a file specification. Trailing number options are
        /// split off into fsp, the name is resolved through the libraries, and fsp.fn gets the host
        /// name with ".sf". Returns 0 when the options leave no name; empty, non-vector or invalid
        /// names throw.
        /// </summary>
        internal static int MkFspec(AplLibraries aplLibraries, Aval arg, ref Fspec fsp, char type)
        {
            string ename = "";

            int tln = arg.Nelm;
            if (tln == 0)
                throw new FileArgumentError();
            
            /* some type checking */
            if (arg.Rank > 1)
                throw new RankError();
            
            string tmpstr = arg.GetString();

            /* If a fcn/fsl option is given, this parser returns only the length of the name
               and sets the options in the fspec structure.    */
            int ftln = ParseOptions(tmpstr, tln, ref fsp);

            if (ftln == 0)
                return 0;

            ProcessFname(aplLibraries, tmpstr, ftln, out ename, ref fsp);

            // ChkFnLen returns the workspace-name length, or 1000 for a bad character, so both
            // overlong and badly formed names fail here.
            if (FNLEN < ChkFnLen(ename, type))
                throw new FileArgumentError();

            /* store the unpacked name internally for allocation behavior */
            arg = new Aval(fsp.fn);            
            return 1;
        }

        /* 'a/b' fcn/fsl vs. 'a/' fcn vs. 'a' fsl     */
        static int ParseOptions(string arg, int len, ref Fspec fsp)
        {
            fsp.fslspecified = 0;           
            fsp.fsl = 0;

            fsp.fcn = 0;

            int ep = 0;

            int wratvalid = 0, iratvalid = 0;
            uint wrat = 0, irat = 0;
            int end;

            // Patterns are matched by scanning backwards from the last character. "MYFILE 5/2000"
            // matches the first pattern: the rightmost number 2000 becomes fcn, 5 becomes fsl, and
            // 6, the length of "MYFILE", is returned. "MYFILE 100" matches only the third and sets
            // fsl 100. "MYFILE100" matches none, since no whitespace precedes the number, so the
            // whole string is the name.
            end = arg.Length - 1;
            
            /* [number][/][number] */
            if (Pnumber(arg, end, ref ep, ref wrat, ref wratvalid) && Psep(arg,ep,ref ep) &&
                Pnumber(arg,ep, ref ep,ref irat, ref iratvalid) && Pws(arg,ep, ref ep))
            {
                if (wratvalid == 0 || iratvalid == 0)
                    throw new FileArgumentError();

                // fcn is stored as an int, so values above int.MaxValue are refused.
                if (wrat > 0x7fffffff)
                    throw new FileArgumentError();

                fsp.fcn = (int)wrat;
                    fsp.fslspecified = 1;
                    fsp.fsl = irat;
                return ep + 1;
            }
            /* [number][/] */
            if (Pnumber(arg,end, ref ep, ref wrat, ref wratvalid) && Psep(arg,ep,ref ep) && Pws(arg,ep,ref ep))
            {
                if (wratvalid == '\0')
                    throw new FileArgumentError();

                if (wrat > 0x7fffffff)
                    throw new FileArgumentError();

                fsp.fcn = (int)wrat;
                return ep + 1;
            }

            /* [number] */
            if (Pnumber(arg,end,ref ep,ref irat,ref iratvalid) && Pws(arg,ep,ref ep))
            {
                if (iratvalid == '\0')
                    throw new FileArgumentError();

                fsp.fslspecified = 1;
                fsp.fsl = irat;
                return ep + 1;
            }

            return len;
        }
       
        static bool Pnumber(string arg, int end, ref int newend, ref uint nvalue, ref int nvalid)
        {
            /* skip over trailing white space */
            for (; end > 0 && '\0' != arg[end] && ((char)' ' == arg[end] || (char)0 == arg[end]); end--);
            
            /* we know the end of numbers */
            int nofdigit = end;
            /* but not the start - scan backwards for the digit start */
            for (; end > 0 && '\0' != arg[end] && char.IsDigit(arg[end]) ; end--) ;

            // The scans stop at index 0 and at a NUL, so a digit in the first position is never
            // taken as part of a number.
            bool retVal = false;
            nvalue = 0;
            // A number exists only when the digit scan moved; GetUlong parses the run from end + 1
            // and its status goes to nvalid.
            if (nofdigit != end)
            {
                retVal = true;
                
                nvalid = GetUlong(arg, end + 1, nofdigit - end, ref nvalue);
            }
            newend = end;

            return retVal;
        }

        static bool Psep(string arg,int end, ref int newend) 
        {
            // Skips whitespace and NULs, then succeeds only if a '/' stands there; newend is left
            // just before the slash.
            bool retVal = false;
            for (; end > 0 && '\0' != arg[end] && ((char)' ' == arg[end] ||
                      (char)0 == arg[end]); end--) ;

            int nonsep = end;

            if (end > 0 && arg[end] == '/')
                end--;

            if (nonsep != end)
                retVal = true;

            newend = end;

            return retVal;
        }

        static bool Pws(string arg, int end, ref int newend)
        {
            bool retVal = false;        
            // Succeeds only when at least one space or NUL was skipped, which is what separates
            // the options from the name.
            int nonws = end;

            for (; end > 0 && '\0' != arg[end] && ((char)' ' == arg[end] ||
                     (char)0 == arg[end]); end--) ;

            if (nonws != end)
                retVal = true;

            newend = end;
            return retVal;
        }

        static void ProcessFname(AplLibraries aplLibraries, string fn, int fnl, 
            out string expname, ref Fspec fsp)
        {
            expname = "";
            // Only the first fnl characters are the name; ParseOptions has cut off any options.
            string tmp = fn.Substring(0, fnl).TrimStart().TrimEnd();

            int lnn = tmp.Length;

            if (lnn > MAXQWSNL || lnn < 1)
                throw new FileArgumentError();

            string libName = "";
            int wsazs;
            string ufn = tmp;

            // wsazs is where the file name starts within ufn once a library reference is resolved;
            // with no libraries configured the whole string is the name.
            if (aplLibraries.AplLibraryColl.Count != 0)
                wsazs = FileLib.PathFromLib(ref libName, ufn, aplLibraries);
            else
                wsazs = 0;

            // fln stays -1 unless a library name resolved.
            fsp.fln = -1;
            if (libName.Length > 0)
                fsp.fln = FileLib.ExtractLibno(ufn);

            lnn = FileLib.DoselnEx(ufn.Substring(wsazs, ufn.Length - wsazs), ref libName, false);

            if (0 == lnn)
                throw new FileArgumentError();

            // Off Windows the directories keep their case (DoselnEx upper-cased the name).
            if (OperatingSystem.IsWindows())
                libName = libName.ToUpper();
            if (lnn > MAXQWSNL)
                throw new FileArgumentError();

            expname = libName;

            // expname keeps the name without the extension for the length check; the host file
            // name adds ".sf".
            libName = libName + ".sf";

            fsp.fn = libName;
        }

        static int ChkFnLen(string arg, char type)
        {
            // j counts characters after the last '\\', '/' or ':' and k is where that last part
            // starts. "C:\\LIB\\ACCOUNTS" gives k at 'A' and j 8, which FNLEN allows. The first
            // character must be a letter or one of the two characters tested; the rest must be
            // ASCII letters or digits, with '~' allowed only for type 't'.
            int j = 0, k = 0, l = 0, len;

            len = arg.Length;

            /* total characters including extension and directory path */
            while (len-- > 0)
            {
                if (arg[l] == '\\' ||
                     arg[l] == '/' ||
                     arg[l] == ':')
                {
                    /* directory stuff start again to find the work space
                       name for length checking                          */
                    j = 0;
                    k = l + 1;
                }
                else
                {
                    j++;
                }

                l++;
            }
        
            /* Is the first char an alpha or a QUAD */
            if (!Char.IsLetter(arg[k]) && arg[k] != '\u2206' && arg[k] != '\u2359')
                return 1000;

            // len is reused here as a loop counter over the j characters of the last part.
            len = 0;
            while (len < j)
            {
                if (arg[k] < 'A' || arg[k] > 'Z')
                {
                    if (arg[k] < 'a' || arg[k] > 'z')
                    {
                        if (arg[k] < '0' || arg[k] > '9')
                        {
                            if (arg[k] != '~' || 't' != type)
                                return 1000;               
                        }
                    }
                }

                len++;
                k++;
            }

            return j;
        }

        #region frdci - epoch(1-1-60) time and date stamp   */

        internal static int Favail { get; } = 1;

        /// <summary>
        /// TAINT marks a file being renamed; SetAcc refuses any access other than read while it is
        /// set.
        /// </summary>
        private enum FileHeaderFlag
        {
            TAINT = 0x0001,
            FMOD = 0x0004,
        }

        /*Stage*/
        private enum FileStage
        {
            FIRST = 0,  
            SECOND,
            THIRD
        }

        private enum FileStructStage
        {
            FIRST = 0,
            SECOND,
            THIRD
        }

        #endregion

        #region class methods

        /// <summary>
        /// Creates a new component file. CreateNew makes sure the name does not already exist; the
        /// file is then reopened in read/write mode and the initial header plus 32 lock bytes is
        /// written. A failed header write closes and deletes the file before rethrowing.
        /// </summary>
        public static LegacyFile Create(string filename, FileMode mode, FileAccess access,
            FileShare share, int userno, int startCmptNo = 1, uint fileSizeLimit = 0, int buffSize = (int)CFBSIZ,
            LegacyFiles mgr = null)
        {
            FileStream fs = null;

            /* Create the file exclusively, then close it and reopen with the desired mode */
            try
            {
                fs = new FileStream(filename, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None, buffSize);
            }
            catch(Exception e)
            {
                DiskError.Throw(e);
            }

            fs.Close();

            /* always open in read/write mode */
            int wsopenmode = Network != 0 ? (int)FileOpenMode.OPEN_RWDN : (int)FileOpenMode.OPEN_RW;

            try
            {
                // Any open failure here is reported as FileAccessError, whatever its cause.
                fs = AplFile.Open(filename, wsopenmode);
            }
            catch
            {
                throw new FileAccessError();
            }

            int wstme = (int)AplTime.GetAplTime();
            var wswho = userno;

            // The initializer writes straight into HeaderBuffer through the properties. Fend 1056
            // puts the first component after the lock bytes, Cmpoff startCmptNo - 1 maps the first
            // component to slot 0, and Maxsiz 0 means no size limit.
            LegacyFile file = new LegacyFile(mgr)
            {
                       Fs = fs,
                       OpenMode = wsopenmode,
                       ShortName = filename,
                       IsShared = true,
                       Fcn = startCmptNo,
                       Zcn = startCmptNo,
                       Owner = wswho,
                       Ownts = wstme,
                       Writer = wswho,
                       Wrts = wstme,
                       Fend = HeaderSize + 32,
                       Ffree = 0,
                       Mflen = 0,
                       Maxsiz = fileSizeLimit,
                       Tlock = HeaderSize + 1,
                       Acmp = 0,
                       Whoacc = wswho,
                       Accts = wstme,
                       Cmpoff = startCmptNo - 1,
                       Stage = (int)FileStage.FIRST,
                       Blksiz = (int)CFBSIZ,
                       Flags = 0,
                       Fversion = 1,
                       Resv3 = 0,
                       Resv4 = 0,
                       Resv5 = 0,
                       };

            try
            {
                file.WriteHeader(true);
            }
            catch (Exception e2)
            {
                try
                {
                    // If the close or the delete throws, the original write error is rethrown
                    // instead.
                    file.Fs.Close();
                }
                catch
                {
                    throw e2;
                }
                try
                {
                    File.Delete(filename);
                }
                catch 
                {
                    throw e2;
                }

                throw;
            }

            return file;
        }

        /// <summary>
        /// Ties an existing file. A shared tie opens read/write and falls back to read-only when
        /// write permission is denied; an exclusive tie opens locking and also locks byte 1023.
        /// Missing files become FileNotFoundError and other I/O failures FileTiedError. The header
        /// is read and checked before the file is returned, and the stream is closed on failure.
        /// </summary>
        public static LegacyFile Open(string filePath, bool share, bool checkComponentFile = true,
    LegacyFiles mgr = null)
        {
            int openmode = 0;
            FileStream fs = null;

            LegacyFile file = null;
            if (share)
            {
                openmode = Network != 0 ? (int)FileOpenMode.OPEN_RWDN : (int)FileOpenMode.OPEN_RW;
                try
                {
                    fs = AplFile.Open(filePath, openmode);
                }
                catch (Exception e)
                {
                    /* No write perms (open for reading) */
                    if (null == fs && e is UnauthorizedAccessException)
                    {
                        openmode = Network != 0 ? (int)FileOpenMode.OPEN_RN : (int)FileOpenMode.OPEN_RD;
                        // A failure of the read-only retry is not caught here and propagates as
                        // thrown.
                        fs = AplFile.Open(filePath, openmode);
                    }

                    if (null == fs)
                    {
                        if (e is FileNotFoundException || e is DirectoryNotFoundException)
                            throw new FileNotFoundError();
                        else if (e is IOException)
                            throw new FileTiedError();
                        else
                            DiskError.Throw(e);
                    }
                }

                file = new LegacyFile(mgr) { Fs = fs, ShortName = filePath, OpenMode = openmode, IsShared = true };
            }
            else
            {
                openmode = Network != 0 ? (int)FileOpenMode.OPEN_LOCK : (int)FileOpenMode.OPEN_RW;
                try
                {
                    fs = AplFile.Open(filePath, openmode);
                }
                catch (Exception e)
                {
                    /* No write perms (open for reading) */
                    if (null == fs && e is UnauthorizedAccessException)
                    {
                        openmode = Network != 0 ? (int)FileOpenMode.OPEN_RDLOCK : (int)FileOpenMode.OPEN_RD;
                        fs = AplFile.Open(filePath, openmode);
                    }

                    if (null == fs)
                    {
                        if (e is FileNotFoundException || e is DirectoryNotFoundException)
                            throw new FileNotFoundError();
                        else if (e is IOException)
                            throw new FileTiedError();
                        else
                            DiskError.Throw(e);
                    }
                }

                file = new LegacyFile(mgr) { Fs = fs, ShortName = filePath, OpenMode = openmode, IsShared = false };
                try
                {
                    // The code treated elsewhere as a lock violation is let through here and the
                    // tie proceeds; any other lock failure closes the stream and reports the file
                    // as tied.
                    file.Lock(HeaderSize - 1);
                }
                catch (Exception e2)
                {
                    if (e2.HResult != -2147024809)
                    {
                        file.Fs.Close();
                        throw new FileTiedError();
                    }
                }
            }

            try
            {
                file.ReadHeader();
                file.CheckFileHeader(checkComponentFile);

                /* An exclusively tied file does not need its header reloaded */
                if (!file.IsShared)
                    file.ReloadHeader = false;
            }
            catch (Exception)
            {
                // A failed header read or check closes the stream so no handle is left open, then
                // rethrows.
                file.Fs.Close();
                throw;
            }

            return file;
        }

        /// <summary>
        /// Like Create, but the file is opened through SopenW32 with the requested sharing, and the
        /// name is kept as LongName; errors are wrapped in FxHostError. If writing the header
        /// fails, the stream is closed but the file is left in place.
        /// </summary>
        public static LegacyFile CreateEx(string filename, FileShare share, int userno, 
            int startCmptNo = 1, uint fileSizeLimit = 0, int buffSize = (int)CFBSIZ, LegacyFiles mgr = null)
        {
            FileStream fs = null;

            try
            {
                fs = new FileStream(filename, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None, (int)CFBSIZ);
            }
            catch (Exception e)
            {
                throw new FxHostError("CreateNew", HostErrorNo.QXfCreateErr1, e);
            }

            try
            {
                fs.Close();
            }
            catch (Exception e)
            {
                throw new FxHostError("Close", HostErrorNo.QXfCreateErr2, e);
            }

            FileAccess fm;
            fs = SopenW32(filename, FileAccess.ReadWrite, FileAccess.ReadWrite, share, out fm);

            int wstme = (int)AplTime.GetAplTime();
            var wswho = userno;

            var wsfuSettings = new LegacyFile(mgr)
            {
                Fs = fs,
                LongName = filename,
                OpenMode = GetOpenBits(fm, share), /* store the file mode as that is used by api routines to verify a file is tied correctly */
                IsShared = true,

                Fcn = startCmptNo,
                Zcn = startCmptNo,
                Owner = wswho,
                Ownts = wstme,
                Writer = wswho,
                Wrts = wstme,
                Fend = HeaderSize + 32,
                Ffree = 0,
                Mflen = 0,
                Maxsiz = fileSizeLimit,
                Tlock = HeaderSize + 1,
                Acmp = 0,
                Whoacc = wswho,
                Accts = wstme,
                Cmpoff = startCmptNo - 1,
                Stage = (int)FileStage.FIRST,
                Blksiz = (int)CFBSIZ,
                Flags = 0,
                Fversion = 1,
                Resv3 = 0,
                Resv4 = 0,
                Resv5 = 0,
            };

            try
            {
                wsfuSettings.WriteHeader(true);
            }
            catch (Exception e2)
            {
                try
                {
                    fs.Close();
                }
                catch (Exception) 
                {
                    throw e2;
                }

                throw;
            }

            return wsfuSettings;
        }

        /// <summary>
        /// Ties an existing file through SopenW32. Only FileShare.ReadWrite makes the tie shared;
        /// any other sharing is treated as exclusive, locks byte 1023, and stops rereading the
        /// header after the first read.
        /// </summary>
        public static LegacyFile OpenEx(string filePath, FileShare share, bool checkComponentFile=true,
            LegacyFiles mgr=null)
        {
            FileStream fs = null;
            FileAccess fm;

            fs = SopenW32(filePath, FileAccess.ReadWrite, FileAccess.Read, share, out fm);

            LegacyFile file = new LegacyFile(mgr) {                
                Fs = fs,
                LongName = filePath,
                OpenMode = GetOpenBits(fm, share),
                IsShared = share == FileShare.ReadWrite
            };

            if (!file.IsShared) {
                try
                {
                    file.Lock(1023);
                }
                catch (Exception e)
                {
                    if (e.HResult != -2147024809)
                    {
                        file.Fs.Close();
                        throw new FileTiedError();
                    }
                }
            }

            try
            {
                file.ReadHeader();
                file.CheckFileHeader(checkComponentFile);

                if (!file.IsShared)
                    file.ReloadHeader = false;             
            }
            catch (Exception)
            {
                /* DamagedFile or Read error */
                file.Fs.Close();
                throw;
            }
            
            return file;
        }

        public static void Erase(string filename)
        {
            File.Delete(filename);
        }

        /// <summary>
        /// Returns the header values after ChkFacc has refreshed them, so a shared tie sees other
        /// ties' latest changes.
        /// </summary>
        public void Size(out int firstComp, out int nextComp, out uint fileSize, out uint maxSize, out uint sizeCanBeRecovered)
        {
            try
            {
                ChkFacc();
                firstComp = Fcn;
                nextComp = Zcn;
                fileSize = Fend;
                maxSize = Maxsiz;
                sizeCanBeRecovered = Mflen;
            }
            catch
            {
                Error();
                throw;
            }
            finally
            {
                Reloplk();
            }
        }

        /// <summary>
        /// Sets the size limit; 0 removes it. A limit below the current Fend is refused: with Fend
        /// 5000, 4096 fails while 8192 or 0 succeed.
        /// </summary>
        public void Resize(uint ns)
        {
            try
            {
                ChkFacc();

                if (Fend > ns && ns != 0)
                {
                    throw new FileReservationError();
                }

                Maxsiz = ns;
                WriteHeader();
            }
            catch
            {
                Error();
                throw;
            }
            finally
            {
                Reloplk();
            }
        }

        /// <summary>
        /// Stores a user, access code and pass number matrix. With no matrix yet it is appended at
        /// Fend; if the old one is at least as large it is overwritten in place and the leftover
        /// bytes go to Mflen; otherwise it is appended and the old size goes to Mflen. An old
        /// 60-byte matrix replaced by 48 bytes stays put and Mflen grows by 12.
        /// </summary>
        public void SetAccessMatrix(int rows, int cols, int[] mat, int userno) {

            Aval bool1;

            try
            {
                ChkFacc();

                // Rows must have exactly three columns, because SetAcc reads each row as user,
                // code and pass number.
                if (cols != 3)
                    throw new DomainError();

                bool1 = new Aval(DT.Int, new int[] {rows, cols}, mat);                
                
                 uint acmp = Acmp;
                 int ocsize;
                 uint nf;
                uint nm;

                byte[] newsizearray = Wrapl.Wrap(bool1, Wrapl.Mode.std);
                // The wrapped array's first word is its total length, which is both the space it
                // needs and the number of bytes written.
                int nsize = BitConverter.ToInt32(newsizearray, 0);

                if (0 == acmp)
                {
                    // Maxsiz 0 means unlimited; otherwise the appended matrix must fit under the
                    // limit.
                    if (Maxsiz != 0 && Maxsiz < Fend + nsize)
                        throw new FileFullError();

                    acmp = Fend;           /* Append the access matrix at the end of the file */
                    nm = Mflen;
                    nf = Fend + (uint)nsize;

                    if (Fend > nf)   /* integer wrap around */
                        throw new FileFullError();
                }
                else
                {
                    SeekOrError(acmp, SeekOrigin.Begin, ErrorOnPoint.LOOPONINT, HostErrorNo.QFstacErr1);
                    ocsize = BitConverter.ToInt32(ReadOrError(4, HostErrorNo.QFstacErr2), 0);

                    /* Reuse the old matrix space if the new one fits */
                    if (ocsize >= nsize)    
                    {
                        nm = (uint)(Mflen + (ocsize - nsize));
                        acmp = Acmp;   /* Offset for new matrix */
                        nf = Fend;
                    }
                    else                   
                    {
                        if (Maxsiz != 0 && Maxsiz < Fend + nsize)
                            throw new FileFullError();

                        nm = (uint)(Mflen + ocsize); /* Recover old matrix size */
                        acmp = Fend;                /* Offset to new Matrix */   

                        nf = (uint)(Fend + nsize);
                        if (Fend > nf)
                            throw new FileFullError();
                    }
                }

                SeekOrError(acmp, SeekOrigin.Begin, ErrorOnPoint.LOOPONINT, HostErrorNo.QFstacErr3);
                // The new matrix is written before the header points to it, so a failed write
                // leaves the old pointer on disk.
                WriteOrError(newsizearray, nsize, HostErrorNo.QFstacErr4);

                /* Write new access matrix info */
                Acmp = acmp;
                Fend = nf;
                Mflen = nm;
                Whoacc = userno;
                Accts = AplTime.GetAplTime(); 

                WriteHeader();
                ConditionalSync();
            }
            catch
            {
                Error();
                throw;
            }
            finally
            {
                Reloplk();
            }
        }

        /// <summary>
        /// Returns size, user and time of a component; when the internal call returns 0, time stays
        /// the default DateTime. Year is counted from 1900 and Month from 0, hence the corrections.
        /// </summary>
        public void CompInfo(int compNo, out int size, out int user, out DateTime time)
        {
            time = new DateTime();

            int t;
            if (CompInfo(compNo, out size, out user, out t) == 0)
                return;
            
            AplTime.Tm tm = AplTime.GetAplLocalTime((uint)t);
            time = new DateTime(tm.Year + 1900, tm.Month + 1, tm.Day, tm.Hour, tm.Minute, tm.Second);
        }

        /// <summary>
        /// Reads the stamp at the start of a component. size is Cl - 4; if GetCN returns 0, the
        /// method returns 0 with size 0, user 1 and time 0.
        /// </summary>
        internal int CompInfo(int compNo, out int size, out int user, out int apltime)
        {
            try
            {
                ChkFacc();

                size = 0;
                user = 1;
                apltime = 0;

                if (GetCN(compNo) == 0)
                    return 0;

                SeekOrError(Ca, SeekOrigin.Begin, ErrorOnPoint.NOERRORONINT, HostErrorNo.QFrdciErr1);

                size = Cl - 4;

                Ut ut;
                    TryReadUt(out ut);

                // Append and Replace set the sign bit of the stored user number, so it is masked
                // off here.
                user = Int32.MaxValue & ut.cuno;
                apltime = ut.cts;

                // Only stamps without the sign bit get the one-day correction that Fversion 0
                // headers receive; those written by Append or Replace do not.
                if (ut.cuno > 0)
                    if (apltime > 283996800)
                        apltime = apltime + 86400;

                return 1;
            }
            catch
            {
                Error();
                throw;
            }
            finally
            {
                Reloplk();
            }			
        }

        /// <summary>
        /// Returns the access matrix as rows of user, access code and pass number, or a 0 by 3
        /// array when none is stored. The size word must be at least 12 and must keep the matrix
        /// inside Fend.
        /// </summary>
        public int[,] ReadAccessMatrix()
        {
            try
            {
                ChkFacc();

                if (0 == Acmp)
                    return new int[0,3];

                byte[] acsizearray;
                
                SeekOrError(Acmp, SeekOrigin.Begin, 0, HostErrorNo.QFrdacErr1);
                acsizearray = ReadOrError(4, HostErrorNo.QFrdacErr2);
               
                int acsize = BitConverter.ToInt32(acsizearray, 0);

                if (acsize < 12 || (ulong)Acmp + (uint)acsize > Fend)
                    throw new DamagedFile();

                // Skips 4 more bytes past the size word and reads acsize - 12 bytes from there,
                // unwrapped in bits mode.
                SeekOrError(4, SeekOrigin.Current, 0, HostErrorNo.QFrdacErr3);
                acsizearray = ReadOrError(acsize-12, default(HostErrorNo));

                var awaccm = Wrapl.UnWrap(acsizearray, Wrapl.Mode.bits, true);

                var cmatrix = awaccm.IntValues;
                var tr = awaccm.Shape[0];
                var tc = awaccm.Shape[1];

                int[,] retVal = new int[tr, tc];

                int i = 0;
                // The values are copied in row-major order into the rectangular result.
                for (int x = 0; x < tr; x++)
                {
                    for (var y = 0; y < tc; y++)
                        retVal[x,y] = cmatrix[i++];
                }
                
                return retVal;
            }
            catch
            {
                Error();
                throw;
            }
            finally
            {
                Reloplk();
            }            
        }

        /// <summary>
        /// Converts the three APL times from the internal overload into local DateTime values using
        /// the same Year and Month corrections as CompInfo.
        /// </summary>
        public void FileHistory(out int userWhoCreate, 
			    out DateTime timeCreated,
			    out int userWhoLastChange,
			    out DateTime timeLastChanged,
			    out int userWhoSetAccess, 
			    out DateTime timeAccessSet,
                LegacyFiles legacyFiles=null)
        {
            int utwscre, utwschg, utwsacc;

            FileHistory(out userWhoCreate, 
			    out utwscre,
			    out userWhoLastChange,
			    out utwschg,
			    out userWhoSetAccess,
			    out utwsacc);

            AplTime.Tm tm;

            tm = AplTime.GetAplLocalTime((uint)utwscre);
            timeCreated = new DateTime(tm.Year + 1900, tm.Month + 1, tm.Day, tm.Hour, tm.Minute, tm.Second);

            tm = AplTime.GetAplLocalTime((uint)utwschg);
            timeLastChanged = new DateTime(tm.Year + 1900, tm.Month + 1, tm.Day, tm.Hour, tm.Minute, tm.Second);

            tm = AplTime.GetAplLocalTime((uint)utwsacc);
            timeAccessSet = new DateTime(tm.Year + 1900, tm.Month + 1, tm.Day, tm.Hour, tm.Minute, tm.Second);    
        }

        /// <summary>
        /// Reports who created, last wrote and last set access on the file. For Fversion 0 headers
        /// the day correction is applied to the values returned here, not to the header.
        /// </summary>
        internal void FileHistory(out int userWhoCreate, 
			          out int apltimeFileCreated,
			          out int userWhoLastChange,
			          out int apltimeFileLastChanged,
			          out int userWhoSetAccess,
                      out int apltimeFileAccessSet) 
        {
            try
            {
                ChkFacc();
        
                userWhoCreate = Owner;
                apltimeFileCreated = Fversion == 0 && Ownts > 283996800 ? Ownts + 86400 : Ownts;
                userWhoLastChange = Writer;
                apltimeFileLastChanged = Fversion == 0 && Wrts > 283996800 ? Wrts + 86400 : Wrts;
                userWhoSetAccess = Whoacc;
                apltimeFileAccessSet = Fversion == 0 && Accts > 283996800 ? Accts + 86400 : Accts;
            }
            catch
            {
                Error();
                throw;
            }
            finally
            {
                Reloplk();
            }
        }

        /// <summary>
        /// Returns component compNo unwrapped, or null when GetCN or Readbg stops for attention.
        /// The body is the Cl - 8 bytes after the 8-byte user and time stamp that Append writes.
        /// </summary>
        public Aval Read(int compNo) 
        {
            try
            {
                ChkFacc();
                
                Aval comp = null;

                if (GetCN(compNo) != 0)
                {
                      // A component must hold at least its 8-byte stamp, and Ca + 10 must not
                      // wrap.
                      if (Ca + 8 + 2 < Ca || Cl < 8)
                     {
                         throw new DamagedFile();
                     }

                     byte[] move = new byte[2];
                     // When Readbg returns false because attention is pending, Read returns null.
                     if (!Readbg(Ca + 8 + 2, move, 2))
                           return null;  //we couldn't read - check file system is shutdown

                    /* Seek to the actual starting byte of the component */
                    SeekOrError(Ca + 8, SeekOrigin.Begin, 0, default(HostErrorNo));

                    byte[] qryval = ReadOrError(Cl - 8, default(HostErrorNo));

                    comp = Wrapl.UnWrap(qryval, Wrapl.Mode.bits, true);
                }

                return comp;
            }
            catch
            {
                Error();
                throw;
            }
            finally
            {
                Reloplk();
            }
        }

        /// <summary>
        /// Appends comp as a new component and returns its number, which is the old Zcn. With Fcn 1
        /// and Zcn 5, it returns 5 and Zcn becomes 6. Setncn places the body at Fend and updates
        /// the directory; the header is written after the body.
        /// </summary>
        public int Append(Aval comp, int userno)
        {
            try
            {
                ChkFacc();

                byte[] bydat = Wrapl.Wrap(comp, Wrapl.Mode.std);
                int lnn = 0;

                bool compHasNest = comp.HasHet || comp.HasNested;

                if (compHasNest)
                {
                    if (bydat.Length == 0)
                        return 0;

                    // For nested or heterogeneous arrays all wrapped bytes are written (lnn + 8);
                    // for simple arrays the last 4 are left out. A simple wrap of 112 bytes gives
                    // lnn 100 and a 108-byte component.
                    lnn = bydat.Length - 8;
                }
                else
                {
                    lnn = bydat.Length - 12;
                }

                Writer = userno;
                Wrts = AplTime.GetAplTime();

                /* convert to the new time scheme if it's not done already */
                if (Fversion == 0)
                {
                    if (Ownts > 283996800)
                        Ownts = Ownts + 86400;

                    if (Accts > 283996800)
                        Accts = Accts + 86400;

                    Fversion = 1;
                }

                // The size and limit checks use Fend as it is before Setncn reserves any directory
                // block.
                uint ne = (uint)(lnn + 8) + Fend;
                if (ne < Fend)      /* wrap around! */
                {
                    throw new FileFullError();
                }

                uint nf = Maxsiz;
                if (nf != 0 && ne > nf)  /* file is full */
                { 
                    throw new FileFullError();
                }

                /* increment file directory */
                Setncn(lnn + 8);

                /* seek c.a */
                SeekOrError(Ca, SeekOrigin.Begin, 0, HostErrorNo.QFappendErr1);

                // The sign bit marks the user number as written by this code; CompInfo masks it
                // and skips the day correction for such stamps.
                Frd.cuno = int.MinValue | userno;
                Frd.cts = AplTime.GetAplTime();

                /* Status byte is set while the component is written and restored afterwards */
                byte sstatus = 0;

                if (compHasNest)
                {
                    // Byte 9 is the byte TryReadUt reads as flevel; it is set to 1 in the written
                    // component.
                    bydat[9] = 1;
                }
                else
                {
                    sstatus = bydat[9];
                    bydat[9] = 1;
                }

                /* Store the user and time stamp in place of the first eight bytes,
                 * then restore them */
                int lu1 = BitConverter.ToInt32(bydat, 0);
                int lu2 = BitConverter.ToInt32(bydat, 4);

                // The stamp overwrites the first 8 bytes of the wrapped data only for the write;
                // they are restored below whether or not the write succeeds.
                Array.Copy(BitConverter.GetBytes(Frd.cuno), 0, bydat, 0, 4);
                Array.Copy(BitConverter.GetBytes(Frd.cts), 0, bydat, 4, 4);

                Exception returnError = null;
                try
                {
                    WriteOrError(bydat, 8 + lnn, HostErrorNo.QFappendErr2);
                }
                catch (Exception e)
                {
                    returnError = e;
                }

                Array.Copy(BitConverter.GetBytes(lu1), 0, bydat, 0, 4);
                Array.Copy(BitConverter.GetBytes(lu2), 0, bydat, 4, 4);

                if (!compHasNest)
                    bydat[9] = sstatus;

                // A failed write rethrows after the restore, and Error then has an exclusive tie
                // reread the header, discarding the Zcn and Fend that Setncn advanced in memory.
                if (returnError != null)
                    throw returnError;

                WriteHeader();
                ConditionalSync();

                return (Zcn - 1);
            }
            catch
            {
                Error();
                throw;
            }
            finally
            {
                Reloplk();
            }
        }

        /// <summary>
        /// Replaces component compNo in place when it fits, otherwise relocates it to Fend. Spare
        /// bytes left after a shrunk component are recorded in a 4-byte count after the data, with
        /// the directory length stored negative. The directory entry and header are updated after
        /// the new body is written.
        /// </summary>
        public void Replace(int compNo, Aval comp, int userno)
        {
            try
            {
                ChkFacc();
                
                // Array-mode wrapping; lnn2, the written length, comes out as the wrapped length
                // minus 8 for simple arrays and minus 4 for nested ones.
                byte[] bydat = Wrapl.Wrap(comp, Wrapl.Mode.array);
                int lnn2;

                bool compHasNest = comp.HasHet || comp.HasNested;

                if (compHasNest)
                {
                    lnn2 = bydat.Length;

                    if (0 == lnn2)
                        return;
                }
                else
                {
                    lnn2 = bydat.Length - 4;
                }

                lnn2 = lnn2 - 4;    /* offset correction */

                //find length of the component being replaced so appropriate action can be determined
                int lu1 = GetCN(compNo);
                if (lu1 == 0) {
                    return;
                }

                // lr is the growth in bytes; negative when the new value is smaller.
                int lr = lnn2 - Cl;

                int lnextc;

                byte[] cblne = new byte[4];
                // lnextc is the spare-byte count after the old component: read from disk when it
                // is padded and the size changes, -1 when padded and the size is unchanged, 0 when
                // not padded.
                if (Rp)
                {
                    if (lr != 0)
                    {
                        if (!Readbg(Ca + (uint)Cl, cblne, 4))
                            return;

                        lnextc = BitConverter.ToInt32(cblne, 0);
                    }
                    else
                        lnextc = -1;
                }
                else
                    lnextc = 0;

                int nlnextc;
                uint ne, nf, nm; 

                // A component ending at Fend can grow without moving.
                if ((Ca + Cl) == Fend)
                {
                    // End of file, room to grow
                    if (lr <= 0)
                    {
                        // Shrinking at the end keeps Fend and records the freed bytes as spare:
                        // old 100, new 80 and no spare give a spare count of 20 and add 20 to
                        // Mflen.
                        ne = Ca;
                        nlnextc = lnextc - lr;

                        nf = Fend;
                        nm = Mflen - (uint)lr;
                    }
                    else
                    {
                        ne = Ca;
                        nlnextc = 0;

                        nf = ne + (uint)lnn2;

                        if (nf < ne)
                        {
                            throw new FileFullError();
                        }

                        nm = Mflen;

                        // Writes lr bytes at the old end to extend the file before the full
                        // rewrite at Ca below; nf becomes the new end Ca + lnn2.
                        SeekOrError(Fend, SeekOrigin.Begin, 0, HostErrorNo.QFreplaceErr1);
                        WriteOrError(bydat, lr, HostErrorNo.QFreplaceErr2);
                    }
                }
                else
                {
                    if (0 == lr)
                    {
                        ne = Ca;
                        nlnextc = lnextc;

                        nf = Fend;
                        nm = Mflen;
                    }
                    else
                    {
                        // A component inside the file can grow into its spare bytes. Old 100 with
                        // 20 spare and new 110 gives lr 10, stays in place, and keeps 10 spare.
                        // Shrinking with no spare also lands here, since a negative lr is at most
                        // 0.
                        if (lr <= lnextc)
                        {
                            ne = Ca;
                            nlnextc = lnextc - lr;

                            nf = Fend;
                            nm = (uint)(Mflen - lr);
                        }
                        else
                        {
                            // Too large to fit: the new body goes to Fend and the old component's
                            // whole length becomes dead space.
                            ne = Fend;
                            nlnextc = 0;

                            nf = Fend + (uint)lnn2;
                            if (nf < Fend)
                            {
                                throw new FileFullError();
                            }

                            nm = (uint)(Mflen + Cl);
                        }
                    }
                }

                /* Check Limit violation */
                if (Maxsiz != 0 && nf > Fend && nf > Maxsiz)
                {
                    // The limit is checked only when the file would grow.
                    throw new FileFullError();
                }

                Frd.cuno = int.MinValue | userno;
                Frd.cts = AplTime.GetAplTime();

                if (compHasNest)
                {
                    bydat[9] = 1;
                }
                else
                {
                    bydat[9] = 1;
                }

                Array.Copy(BitConverter.GetBytes(Frd.cuno), 0, bydat, 0, 4);
                Array.Copy(BitConverter.GetBytes(Frd.cts), 0, bydat, 4, 4);

                int lne = 0;
                if (nlnextc > 0)
                {
                    // The spare count goes right after the data; the wrapped buffer holds at least
                    // lnn2 + 4 bytes, so it fits.
                    Array.Copy(BitConverter.GetBytes(nlnextc), 0, bydat, lnn2, 4);
                    lne = lnn2 + 4;
                }
                else
                {
                    lne = lnn2;
                }

                SeekOrError((UInt32)ne, SeekOrigin.Begin, ErrorOnPoint.LOOPONINT, HostErrorNo.QFreplaceErr4);
                WriteOrError(bydat, lne, HostErrorNo.QFreplaceErr5);

                // GetCN's result is a HeaderBuffer offset in stage FIRST and a file offset
                // otherwise, so the new entry goes to memory or straight to disk accordingly.
                if (Stage == (int)FileStage.FIRST)
                {
                    Array.Copy(BitConverter.GetBytes(ne), 0, HeaderBuffer, lu1, 4);
                    // A nonzero spare count makes the stored length negative, which GetCN turns
                    // back into Rp.
                    Array.Copy(BitConverter.GetBytes(nlnextc != 0 ? -lnn2 : lnn2), 0, HeaderBuffer, lu1 + 4, 4);
                }
                else
                { 
                    Ca = (uint)ne;
                    Cl = nlnextc != 0 ? -lnn2 : lnn2; //value for directory       

                    byte[] directoryEntry = new byte[8];
                    Array.Copy(BitConverter.GetBytes(Ca), 0, directoryEntry, 0, 4);
                    Array.Copy(BitConverter.GetBytes(Cl), 0, directoryEntry, 4, 4);

                    SeekOrError(lu1, SeekOrigin.Begin, ErrorOnPoint.LOOPONINT, default(HostErrorNo));
                    WriteOrError(directoryEntry, 8, default(HostErrorNo));
                }

                Writer = userno;
                Wrts = AplTime.GetAplTime();

                /* convert to the new time scheme if it's not done already */
                if (Fversion == 0)
                {
                    if (Ownts > 283996800)
                        Ownts = Ownts + 86400;

                    if (Accts > 283996800)
                        Accts = Accts + 86400;

                    Fversion = 1;
                }

                // Fend and Mflen are committed only after both the body and the directory entry
                // are written.
                Fend = nf;
                Mflen = nm;

                WriteHeader();
                ConditionalSync();     
            }
            catch
            {
                Error();
                throw;
            }
            finally
            {
                Reloplk();
            }
        }

        /// <summary>
        /// Drops ne components from the front when ne is positive, or -ne from the back when
        /// negative. With Fcn 1 and Zcn 6, ne 5 or -5 drops all five, while 6 or -6 throws
        /// FileIndexError. Each DropCN failure is remembered and the loop goes on, so the header
        /// still reflects every component stepped over.
        /// </summary>
        public void Drop(int ne, int userno)
        {
            try
            {
                ChkFacc();

                if (0 == ne)
                    return;

                /* The first error is kept and rethrown after the header is written */
                Exception ee = null;

                if (ne > 0)
                {
                    /* Number we can delete */
                    if ((uint)(ne - 1) >= (Zcn - Fcn))
                        throw new FileIndexError();

                    while (Fcn != Zcn)
                    {
                        if (0 >= ne--) break;

                        try
                        {
                            // Front drops usually free space in the middle, so DropCN adds it to
                            // Mflen; Fcn rises but Cmpoff does not, so remaining components keep
                            // their slots.
                            DropCN(Fcn);
                        }
                        catch (Exception e)
                        {
                            if (null == ee)
                                ee = e;
                        }

                        Fcn++;
                    }
                }
                else
                {
                    /* Number we can delete */
                    if (ne < Fcn - (int)Zcn)
                        throw new FileIndexError();

                    while (Fcn != Zcn)
                    {
                        if (0 <= ne++) break;

                        try
                        {
                            // Dropping from the back can move Fend back repeatedly: if components
                            // 4 and 5 end the file in that order, dropping 5 sets Fend to its
                            // start, and 4 then ends at Fend too.
                            DropCN(Zcn - 1);
                        }
                        catch (Exception e)
                        {
                            if (null == ee)
                                ee = e;
                        }

                        Zcn--;
                    }
                }

                Writer = userno;
                Wrts = AplTime.GetAplTime();

                try
                {
                    WriteHeader();
                }
                catch
                {
                    if (null != ee) throw ee;

                    return;
                }

                try
                {
                    // A drop error kept from the loop takes priority over a flush error.
                    ConditionalSync(null);
                }
                catch (Exception e)
                {
                    throw ee ?? e;
                }
            }
            catch
            {
                Error();
                throw;
            }
            finally
            {
                Reloplk();
            }
        }

        /// <summary>
        /// Copies srcFile compactly into trgFilename. When the target is the source's own name, the
        /// copy is built as name + "D" and swapped in: the old file is renamed to name + "X", the
        /// copy takes the name, and the old file is deleted, with the source then retied and its
        /// header reread. The copy is deleted if anything before the swap fails.
        /// </summary>
        public static void Duplicate(LegacyFile srcFile, int userno, string trgFilename,
            uint trgFileSizeLimit = 0, int trgFirstCompNo = 0)
        {
            // ex means duplicating onto the same name; it is also passed to WruCommon as replace,
            // which keeps the owner when the same user duplicates.
            bool ex = srcFile.ShortName == trgFilename;
            FileStream fs = null;            
            string nfile = "";

            try
            {
                srcFile.ChkFacc();

                Exception ex2 = null;   

                nfile = srcFile.ShortName;

                string filen;

                /* dimension checking */
                if (nfile.Length + 3 > 128)
                    throw new LimitError();

                if (ex)
                {
                    filen = nfile;
                    filen += "D";
                }
                else
                {
                   if (trgFilename.Length + 1 > 128)
                        throw new LimitError();

                   filen = trgFilename;
                }

                nfile = filen;
                // The clone's own header copy receives the compacted layout while srcFile keeps
                // reading its original header through its own stream.
                LegacyFile file = (LegacyFile)srcFile.Clone();

                try
                {
                    fs = new FileStream(filen, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None, (int)CFBSIZ);
                    file.Fs = fs;
                }
                catch (Exception e)
                {                    
                    throw new WsHostError("Create", HostErrorNo.QFdupErr1, e);
                }

                // A false result means attention stopped the copy; the partial file is removed and
                // the method returns without an error.
                if (file.WruCommon(srcFile.Fs, file.Fs, ex, (trgFileSizeLimit != 0 ? 1 : 0), trgFileSizeLimit, trgFirstCompNo, userno) == false)
                {
                    fs.Close();
                    File.Delete(filen);
                    return;
                }

                file.ConditionalSync();

                if (ex)
                {
                    try
                    {
                        srcFile.Fs.Close();
                    }
                    catch (Exception e)
                    {
                        throw new WsHostError("Close", HostErrorNo.QFdupErr2, e);
                    }

                    try
                    {
                        file.Fs.Close();
                    }
                    catch (Exception e)
                    {
                        file.Fs = null;
                        throw new WsHostError("Close", HostErrorNo.QFdupErr3, e);
                    }

                    //rename old file
                    string lofile;
                    lofile = srcFile.ShortName;
                    lofile += "X";

                    try
                    {
                        // If the old file cannot be moved aside, the copy is deleted and the
                        // original stays in place.
                        File.Move(srcFile.ShortName, lofile);
                    }
                    catch (Exception e)
                    {
                        ex2 = new WsHostError("Move", HostErrorNo.QFdupErr4, e);
                        try
                        {
                            File.Delete(filen);
                        }
                        catch
                        {
                            //keep the move error
                        }
                    }

                    //Rename new file to old name
                    if (ex2 == null)
                    {
                        try
                        {
                            File.Move(filen, srcFile.ShortName);
                        }
                        catch (Exception e)
                        {
                            ex2 = new WsHostError("Move", HostErrorNo.QFdupErr5, e);
                            try
                            {
                                // If the copy cannot take the name, the old file is moved back
                                // before the error is raised.
                                File.Move(lofile, srcFile.ShortName);
                                File.Delete(filen);
                            }
                            catch
                            {
                                //keep the move error
                            }
                        }
                    }

                    if (ex2 == null)
                    {
                        try
                        {
                            File.Delete(lofile);
                        }
                        catch (Exception e)
                        {
                            throw new WsHostError(string.Format("unlink FILE DUPED BUT UNABLE TO REMOVE TEMP FILE {0}", lofile), 
                                HostErrorNo.QFdupErr9, e);
                        }
                    }

                    // After the swap the source is retied and its header reread, so it describes
                    // the compacted file.
                    srcFile.Dretie();
                    srcFile.Refrshb();

                    if (ex2 != null) throw ex2;
                }
                else
                {
                    srcFile.Reloplk();
                    try
                    {
                        file.Fs.Close();
                    }
                    catch (Exception e)
                    {
                        throw new WsHostError("Close", HostErrorNo.QFdupErr10, e);
                    }
                }
            }
            catch
            {
                // fs is set only after nfile holds the new file's name, so only the partial copy
                // is deleted here, never the source.
                if (null != fs)
                {
                    fs.Close();
                    if (nfile.Length != 0)
                        File.Delete(nfile);
                }

                throw;
            }
            finally
            { 
                // Only a lock still held is released; the same-name path has retied the file by
                // this point.
                if (srcFile.Locked)
                    srcFile.Reloplk();
            }
        }

        /// <summary>
        /// Like Duplicate, but for files named by LongName, with errors wrapped in FxHostError.
        /// When copying onto the same name, WruCommon runs on srcFile itself into a randomly named
        /// file in the same directory; the source is then moved to another random name, the copy is
        /// moved into place and reopened exclusively, and the old file is deleted.
        /// </summary>
        public static void DuplicateEx(LegacyFile srcFile, int userno, string trgFilename,
            uint trgFileSizeLimit = 0, int trgFirstCompNo = 0)
        {
            bool ex = (srcFile.LongName.Length == 0 && srcFile.ShortName == trgFilename) ||
                        (srcFile.LongName.Length > 0 && srcFile.LongName == trgFilename);

            try
            {
                srcFile.ChkFacc();

                if (ex)
                {
                    string ofile = (srcFile.LongName.Length > 0 ? srcFile.LongName : srcFile.ShortName);
                    int i;
                    // Finds the last path separator; with none, i ends at 0 and dir is empty, so
                    // the random names are relative to the current directory.
                    for (i = ofile.Length - 1; i > 0 && ('\\' != ofile[i] && '/' != ofile[i] && ':' != ofile[i]); i--)
                    { }

                    string dir = ofile.Substring(0, i);
                    string fullName = Path.GetFullPath(ofile);

                    /* Copy into a new uniquely named file in the same directory */
                    string newfile;
                    try
                    {
                        newfile = Path.Combine(dir, Path.GetRandomFileName());
                    }
                    catch (Exception e)
                    {
                        throw new FxHostError("Pah.Combine", HostErrorNo.QXfDupErr1, e);
                    }

                    FileStream newfs = null;
                    try
                    {
                        newfs = File.Open(newfile, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None);
                    }
                    catch (Exception e)
                    {
                        throw new FxHostError("CreateNew", HostErrorNo.QXfDupErr2, e);
                    }

                    try
                    {
                        // srcFile's own HeaderBuffer is rewritten here, which is why no header
                        // reread is needed after the retie below.
                        if (srcFile.WruCommon(srcFile.Fs, newfs, ex, (trgFileSizeLimit != 0 ? 1 : 0), trgFileSizeLimit, trgFirstCompNo, userno) == false)
                        {
                            newfs.Close();
                            File.Delete(newfile);
                            return;
                        }
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            newfs.Close();
                            File.Delete(newfile);
                        }
                        catch
                        {
                            throw e;
                        }
                        throw;
                    }

                    try
                    {
                        srcFile.ConditionalSync(newfs);
                    }
                    catch
                    {
                        newfs.Close();
                        throw;
                    }

                    try
                    {
                        newfs.Close();
                    }
                    catch (Exception e)
                    {
                        throw new FxHostError("Close", HostErrorNo.QXFDupErr5, e);
                    }

                    /* Name under which the old file is kept until the new one is in place */
                    string oldfile;
                    try
                    {
                        oldfile = Path.Combine(dir, Path.GetRandomFileName());
                    }
                    catch (Exception e)
                    {
                        FxHostError err = new FxHostError("Path.Combine", HostErrorNo.QXfDupErr6, e);
                        try
                        {
                            File.Delete(newfile);
                        }
                        catch
                        {
                            throw err;
                        }
                        throw err;
                    }

                    try
                    {
                        // File.Delete does not fail when the name does not exist, so this only
                        // clears a leftover file under the random name.
                        File.Delete(oldfile);
                    }
                    catch (Exception e)
                    {
                        FxHostError err = new FxHostError("Delete", HostErrorNo.QXfDupErr8, e);
                        try
                        {
                            File.Delete(newfile);
                        }
                        catch
                        {
                            throw err;
                        }
                        throw err;
                    }

                    try
                    {
                        srcFile.Fs.Close();
                    }
                    catch (Exception e)
                    {
                        throw new FxHostError("Close", HostErrorNo.QXfDupErr10, e);
                    }

                    try
                    {
                        File.Move(ofile, oldfile);
                    }
                    catch (Exception e)
                    {
                        // TieNo 0 marks the source untied once its stream is closed and the swap
                        // cannot go on.
                        srcFile.TieNo = 0;
                        throw new FxHostError("File.Move", HostErrorNo.QXfDupErr11, e);
                    }

                    try
                    {
                        // The copy takes the full path of the original unless that is already the
                        // name used.
                        File.Move(newfile, fullName != ofile ? fullName : ofile);
                    }
                    catch (Exception e)
                    {
                        srcFile.TieNo = 0;
                        throw new FxHostError("File.Move", HostErrorNo.QXfDupErr12, e);
                    }

                    /* Retie the new file */
                    FileStream fs = null;
                    FileAccess fm;
                    try
                    {
                        // The reopened file is tied exclusively whatever sharing the original tie
                        // had.
                        fs = AplFile.SopenW32(ofile, FileAccess.ReadWrite, FileAccess.Read, FileShare.None, out fm);
                    }
                    catch
                    {
                        srcFile.TieNo = 0;
                        throw;
                    }

                    srcFile.Fs = fs;
                    srcFile.OpenMode = GetOpenBits(fm, FileShare.None);

                    try
                    {
                        File.Delete(oldfile);
                        return;
                    }
                    catch (Exception e)
                    {
                        throw new FxHostError("File.Delete", HostErrorNo.QXfDupErr13, e);
                    }
                }

                // Copying to a different name works on a clone so srcFile's header stays as it is.
                LegacyFile file = (LegacyFile)srcFile.Clone();

                try
                {
                    file.Fs = File.Open(trgFilename, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None);
                }
                catch (Exception e)
                {
                    throw new FxHostError("CreateNew", HostErrorNo.QXfDupErr14, e);
                }

                try
                {
                    if (file.WruCommon(srcFile.Fs, file.Fs, ex, (trgFileSizeLimit != 0 ? 1 : 0), trgFileSizeLimit, trgFirstCompNo, userno) == false)
                    {
                        file.Fs.Close();
                        File.Delete(trgFilename);
                        return;
                    }
                }
                catch
                {
                    try
                    {
                        file.Fs.Close();
                        File.Delete(trgFilename);
                    }
                    catch
                    {
                    }
                    throw;
                }

                try
                {
                    file.ConditionalSync();
                }
                catch
                {
                    file.Fs.Close();
                    throw;
                }

                try
                {
                    file.Fs.Close();
                }
                catch(Exception e)
                {
                    throw new FxHostError("Close", HostErrorNo.QXFDupErr17, e);
                }
            }
            finally
            {
                srcFile.Reloplk();
            }
        }

        /// <summary>
        /// Renames the file and may change its size limit and owner. While the host file is moved,
        /// TAINT is written to the header so SetAcc refuses non-read access. A failed move reopens
        /// the old name, finishes the header update, then throws FilenameError.
        /// </summary>
        public static void Rename(LegacyFile srcFile, int userno, string trgFilename, uint trgFileSizeLimit=0)
        {
            try
            {
                srcFile.ChkFacc();

                Exception err = null;
                int userNote;

                // A zero trgFileSizeLimit keeps the current limit.
                uint t = trgFileSizeLimit != 0 ? trgFileSizeLimit : srcFile.Maxsiz;

                if (trgFilename != srcFile.ShortName)
                {
                    // This assignment replaces the whole flags word with TAINT, not just that bit.
                    srcFile.Flags = (int)FileHeaderFlag.TAINT;

                    srcFile.WriteHeader();
                    // The stream is closed so the host file can be moved.
                    srcFile.Fs.Close();

                    try
                    {
                        File.Move(srcFile.ShortName, trgFilename);
                    }
                    catch
                    {
                        err = new FilenameError();

                        //reopen the old file, retrying while permission is denied
                        FileStream fs = null;
                        // The old name is reopened, retrying every millisecond while access is
                        // denied; any other failure throws FilenameError.
                        while (null == fs)
                        {
                            try
                            {
                                fs = AplFile.Open(srcFile.ShortName, (int)FileOpenMode.OPEN_LOCK);
                            }
                            catch(Exception e)
                            {
                                if (!(e is UnauthorizedAccessException))
                                    throw err;
                                   
                                Thread.Sleep(1);
                            }                            
                        }

                        srcFile.Fs = fs;
                        t = srcFile.Maxsiz;  //reread since file was open above
                    }

                    if (err == null)
                    {
                        srcFile.ShortName = trgFilename;

                        // After a successful move the tie is reestablished under the new name
                        // through Dretie.
                        srcFile.Dretie();
                    }

                    // The cleared flag reaches the disk with the header write below.
                    srcFile.Flags &= ~(int)FileHeaderFlag.TAINT;
                }

                srcFile.Maxsiz = t;

                userNote = userno;
                if (userNote != srcFile.Owner)
                {
                    srcFile.Owner = userNote;
                	srcFile.Ownts = AplTime.GetAplTime();
                }
                
                /* updates the rest of the header before throwing the error */
                try
                {
                    // If the header write fails, the rename error takes priority over the write
                    // error.
                    srcFile.WriteHeader();
                }
                catch(Exception e)
                {
                    throw err ?? e;   
                }

                if (err != null)
                    throw err;
            }
            finally
            {
                srcFile.Reloplk();
            }
        }

        /// <summary>
        /// Renames a file tied by LongName. TAINT is written and the lock released before the
        /// stream is closed and the file moved. On failure the original is reopened exclusively,
        /// its header reread and TAINT cleared before the move error is thrown; on success the new
        /// name is opened exclusively and updated the same way, also recording a change of owner.
        /// </summary>
        public static void RenameEx(LegacyFile srcFile, string trgFilename, int userno)
        {
            try
            {
                srcFile.ChkFacc();

                srcFile.Flags = (int)FileHeaderFlag.TAINT;
                srcFile.WriteHeader();
                srcFile.Reloplk();

                FileAccess fm;

                try
                {
                    srcFile.Fs.Close();
                }
                catch(Exception e)
                {
                    throw new FxHostError("Close", HostErrorNo.QXfRenameErr1, e);
                }

                // Fs is null while the file is moved, so nothing uses the closed stream.
                srcFile.Fs = null;
                FileStream fs = null;
                try
                {
                    File.Move(srcFile.LongName, trgFilename);
                }
                catch (Exception e)
                {
                    /* Restore the old file */
                    HostError err = new FxHostError("File.Move", HostErrorNo.QXfRenameErr2, e);

                    try
                    {
                        fs = AplFile.SopenW32(srcFile.LongName, FileAccess.ReadWrite, FileAccess.ReadWrite, FileShare.None, out fm);
                    }
                    catch (Exception)
                    {
                        // If the original cannot be reopened, the file is marked untied and the
                        // move error is thrown.
                        srcFile.TieNo = 0;
                        throw err;
                    }

                    srcFile.Fs = fs;
                    srcFile.OpenMode = GetOpenBits(fm, FileShare.None);

                    try
                    {
                        // Rereading brings back the header as written before the move, TAINT
                        // included, which the next line clears.
                        srcFile.Refrshb();
                    }
                    catch
                    {
                        throw err;
                    }

                    srcFile.Flags &= ~(int)(FileHeaderFlag.TAINT);
                    try
                    { 
                        srcFile.WriteHeader();
                    }
                    catch
                    {
                        throw err;
                    }

                    throw err;
                }

                try
                {
                    // The renamed file is tied exclusively, whatever sharing was used before.
                    fs = AplFile.SopenW32(trgFilename, FileAccess.ReadWrite, FileAccess.ReadWrite, FileShare.None, out fm);
                }
                catch
                {
                    srcFile.TieNo = 0;
                    throw;
                }

                srcFile.LongName = trgFilename; //update full path
                srcFile.OpenMode = GetOpenBits(fm, FileShare.None);
                srcFile.Fs = fs;

                // The header is reread from the renamed file before TAINT is cleared and the owner
                // updated, so the final write starts from what is on disk.
                srcFile.Refrshb();
                srcFile.Flags &= ~(int)(FileHeaderFlag.TAINT);

                int userNote = userno;
                if (userNote != srcFile.Owner)
                {
                    srcFile.Owner = userNote;
                    srcFile.Ownts = AplTime.GetAplTime();
                }
                srcFile.WriteHeader();
            }
            finally
            {
                srcFile.Reloplk();
            }
        }
        #endregion
    }
}
