/*
 * Tracks free regions of the file as a table of 16-byte address and length entries, of capacity
 * HoleSize, whose first HoleCount entries are in use, stored at HoleDirAddr. Freed space comes in
 * through UpdateHoleEntry, which compacts the table, sorts it by address and merges neighbours, or
 * through AddHoleEntry, which only inserts. FindSpace hands space back out by best fit. Space that
 * no entry can hold is added to LostSpace. When HoleDirAddr is 0 or no table exists, the guarded
 * methods do nothing, and freed space counts as lost. DigestHoles and VerifyHolesDigest hash the
 * used entries with MD5 to check the table against a stored digest.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace BrideTo.Files
{
    internal class HoleDirectory
    {
        private FileStream Fs;
        private long HoleDirAddr;
        private long LostSpace;
        private int HoleCount;     /* number of old holes being used */
        private int HoleSize;      /* max number of holes supported */
        private HoleEntryStruct[] Holes;

        public HoleDirectory(FileStream fs)
        {
            this.Fs = fs;
            this.HoleDirAddr = 0;
            this.HoleSize = 0;
            this.Holes = null;
        }

        public HoleDirectory(FileStream fs, int holedirsize)
        {
            this.Fs = fs;
            this.HoleDirAddr = 0;
            this.HoleSize = holedirsize;
            this.Holes = null;
        }

        public void ClearHoleDirectory()
        {
            int i;
            int nBytes;

            // Allocates an empty in-memory table and passes HoleSize * 16 zero bytes to
            // OS.AppendData. HoleDirAddr is left unchanged, so it must still be set through
            // SetHoleParams or BuildHoleTable before reads and writes act.
            this.Holes = new HoleEntryStruct[this.HoleSize];
            for (i = 0; i < this.HoleSize; i++)
            {
                this.Holes[i].HoleAddr = 0;
                this.Holes[i].HoleLen = 0;
            }
            nBytes = this.HoleSize * 16;
            OS.AppendData(this.Fs, new byte[nBytes], (uint)nBytes);
        }

        public void WriteHoleDirectory()
        {
            long offset;

            if (this.HoleDirAddr == 0 || this.Holes == null)
            {
                return;
            }

            this.ReverseHoleDirectory();
            offset = this.HoleDirAddr;
            OS.WriteData(this.Fs, MemoryMarshal.Cast<HoleEntryStruct, byte>(this.Holes.AsSpan()), System.IO.SeekOrigin.Begin, ref offset, (uint)(this.HoleSize * 16));
            this.ReverseHoleDirectory();
        }

        public void ReadHoleDirectory()
        {
            int holeBytes;

            // Reading needs a table to exist already, for example from BuildHoleTable. That array
            // is then replaced by a fresh one filled from HoleDirAddr.
            if (this.HoleDirAddr == 0 || this.Holes == null)
            {
                return;
            }

            holeBytes = this.HoleSize * 16;
            this.Holes = new HoleEntryStruct[this.HoleSize];
            OS.ReadData(this.Fs, MemoryMarshal.Cast<HoleEntryStruct, byte>(this.Holes.AsSpan()), this.HoleDirAddr, (uint)holeBytes);
            this.ReverseHoleDirectory();
        }

        public void BuildHoleTable(long holediraddr, int holecount, int holesize, long lostspace)
        {
            this.SetHoleParams(holediraddr, holecount, holesize, lostspace);
            // With holesize 0 no table is allocated, so a table that is still null keeps the
            // guarded methods inert.
            if (this.HoleSize > 0) this.Holes = new HoleEntryStruct[this.HoleSize];
        }

        public void SetHoleParams(long holediraddr, int holecount, int holesize, long lostspace)
        {
            this.HoleDirAddr = holediraddr;
            this.HoleCount = holecount;
            this.HoleSize = holesize;
            this.LostSpace = lostspace;
        }

        public uint FindSmallest()
        {
            uint i;
            // Returns the index of the shortest used hole, keeping the earliest on ties, and 0
            // when HoleCount is 0.
            uint minindex = 0;

            for (i = 0; i < this.HoleCount; i++)
            {
                if (this.Holes[i].HoleLen < this.Holes[minindex].HoleLen) minindex = i;
            }
            return minindex;
        }

        public uint UpdateHoleEntry(long newhole, long newholesize, ref long lostspace)
        {
            uint longest;

            if (this.HoleDirAddr == 0 || this.Holes == null)
            {
                this.LostSpace = this.LostSpace + newholesize;
                lostspace = this.LostSpace;
                return 0;
            }

            // Entries zeroed by earlier merges or exact fits are compacted away first, so
            // HoleCount counts only live holes before the new one is placed.
            this.PopBubbles();  /* remove expired holes */
            if (this.HoleCount < this.HoleSize)
            {
                this.Holes[this.HoleCount].HoleAddr = newhole;
                this.Holes[this.HoleCount].HoleLen = newholesize;
                this.HoleCount = this.HoleCount + 1;
            }
            else
            {
                longest = this.FindSmallest();
                // With the table full, the shortest hole is evicted only if the new one is longer,
                // and whichever hole loses is counted as lost. Example: lengths 100, 40 and 300
                // with a new hole of 64 replace the 40 and add 40 to LostSpace; a new hole of 30
                // adds 30 instead.
                if (this.Holes[longest].HoleLen < newholesize)
                {
                    this.LostSpace = this.LostSpace + this.Holes[longest].HoleLen;
                    this.Holes[longest].HoleAddr = newhole;
                    this.Holes[longest].HoleLen = newholesize;
                }
                else this.LostSpace = this.LostSpace + newholesize;
            }

            this.SortHoles();  /* sort by address */
            this.MergeHoles(); /* adjacent holes */
            // The returned count still includes entries that MergeHoles zeroed; they stay until
            // the next PopBubbles.
            lostspace = this.LostSpace;
            return ((uint)this.HoleCount);
        }

        public uint AddHoleEntry(long newHole, uint newHoleSize, ref long lostSpace)
        {
            uint longest;

            if (this.HoleDirAddr == 0 || this.Holes == null)
            {
                this.LostSpace = this.LostSpace + newHoleSize;
                lostSpace = this.LostSpace;
                return 0;
            }

            // Unlike UpdateHoleEntry, this path neither compacts, sorts nor merges, so the table
            // stays in insertion order until SortHoles runs.
            if (this.HoleCount < this.HoleSize)
            {
                this.Holes[this.HoleCount].HoleAddr = newHole;
                this.Holes[this.HoleCount].HoleLen = newHoleSize;
                this.HoleCount = this.HoleCount + 1;
            }
            else
            {
                longest = this.FindSmallest();
                if (this.Holes[longest].HoleLen < newHoleSize)
                {
                    this.LostSpace = this.LostSpace + this.Holes[longest].HoleLen;
                    this.Holes[longest].HoleAddr = newHole;
                    this.Holes[longest].HoleLen = newHoleSize;
                }
                else this.LostSpace = this.LostSpace + newHoleSize;
            }

            lostSpace = this.LostSpace;
            return ((uint)this.HoleCount);
        }

        // Don't reverse, it is just a check
        public void ReverseHoleDirectory()
        {
            if (this.HoleDirAddr == 0)
            {
                return;
            }

            if (this.Holes == null)
            {
                return;
            }
        }

        public void PopBubbles()
        {
            int got; /* write point */
            int i;
            int bubbles;

            if (this.HoleDirAddr == 0 || this.Holes == null)
            {
                return;
            }

            got = i = 0;
            // Moves every entry with a nonzero address forward, keeping their order, and zeroes
            // the freed tail; an address of 0 marks an empty entry. Example: addresses 0, 500, 0
            // and 900 with HoleCount 4 become 500 and 900 with HoleCount 2.
            while (i < this.HoleCount)
            {
                if (this.Holes[i].HoleAddr == 0)
                {
                    i++;
                }
                else
                {
                    if (got < i)
                    {
                        this.Holes[got].HoleAddr = this.Holes[i].HoleAddr;
                        this.Holes[got].HoleLen = this.Holes[i].HoleLen;
                    }
                    got++;
                    i++;
                }
            }
            bubbles = i - got;
            while (got < this.HoleCount)
            {
                this.Holes[got].HoleAddr = 0;
                this.Holes[got].HoleLen = 0;
                got++;
            }
            this.HoleCount = this.HoleCount - bubbles;
        }

        public void SortHoles()
        {
            int i, j, k;

            if (this.HoleDirAddr == 0 || this.Holes == null)
            {
                return;
            }

            // build heap indexes
            Heap heap = new Heap(this.HoleCount, this.Holes);
            // Each heap removal yields the highest remaining address, which is placed from the end
            // of tmp backwards, so tmp ends up ascending. Because j is 0 afterwards, the copy-back
            // covers all HoleCount entries. Zeroed entries, with address 0, sort to the front.
            for (i = 0; i < this.HoleCount; i++) heap.Add(i);
            HoleEntryStruct[] tmp = new HoleEntryStruct[this.HoleSize];
            j = this.HoleCount;
            while (j > 0)
            {
                j--;
                k = heap.Remove();
                tmp[j].HoleAddr = this.Holes[k].HoleAddr;
                tmp[j].HoleLen = this.Holes[k].HoleLen;
            }
            for (; j < this.HoleCount; j++)
            {
                this.Holes[j].HoleAddr = tmp[j].HoleAddr;
                this.Holes[j].HoleLen = tmp[j].HoleLen;
            }
        }

        public void MergeHoles()
        {
            int i;
            int penultimate;

            if (this.HoleDirAddr == 0 || this.Holes == null)
            {
                return;
            }

            penultimate = this.HoleCount - 1;
            i = 0;
            // Makes one pass over address-sorted entries. When entry i ends exactly where entry i
            // + 1 starts, i + 1 absorbs it and i is zeroed, so a chain folds forward into its last
            // entry. Example: 100+50, 150+20 and 170+30 end as one hole at 100 of length 100.
            // HoleCount is not reduced.
            while (i < penultimate)
            {
                if ((this.Holes[i].HoleAddr + this.Holes[i].HoleLen) == this.Holes[i + 1].HoleAddr)
                {
                    this.Holes[i + 1].HoleAddr = this.Holes[i].HoleAddr;
                    this.Holes[i + 1].HoleLen = this.Holes[i + 1].HoleLen + this.Holes[i].HoleLen;
                    this.Holes[i].HoleAddr = 0;
                    this.Holes[i].HoleLen = 0;
                }
                i++;
            }
        }

        public uint FindSpace(uint len, ref long newAddress)
        {
            int thate, holei;
            long holelen, thatole;

            if (this.HoleDirAddr == 0 || this.Holes == null)
            {
                return 0;
            }

            // Best fit: the first hole long enough becomes the candidate, then the rest are
            // scanned for a strictly shorter fit, so equal fits keep the earliest.
            for (holei = 0; holei < this.HoleCount; holei++)
            {
                holelen = this.Holes[holei].HoleLen;
                if (holelen >= len)
                {
                    /* the hole fits */
                    thatole = holelen; /* smallest so far */
                    thate = holei;
                    while (++holei < this.HoleCount)
                    {
                        /* get another hole */
                        holelen = this.Holes[holei].HoleLen;
                        if (holelen >= len && holelen < thatole)
                        {
                            /* better fit */
                            thate = holei;
                            thatole = holelen;
                        }
                    }
                    // Space is cut from the front of the chosen hole, and an exact fit zeroes the
                    // entry for PopBubbles to remove. Example: holes of 200 at 1000 and 80 at 3000
                    // with len 64 give newAddress 3000 and leave 16 bytes at 3064.
                    newAddress = this.Holes[thate].HoleAddr;
                    holelen = thatole - len;
                    if (holelen > 0)
                    {
                        this.Holes[thate].HoleAddr = this.Holes[thate].HoleAddr + len;
                        this.Holes[thate].HoleLen = holelen;
                    }
                    else
                    {
                        this.Holes[thate].HoleAddr = 0;
                        this.Holes[thate].HoleLen = 0;
                    }
                    return len;
                }
            }
            // When 0 is returned, newAddress is left unchanged.
            return 0;         /* otherwise didn't find any space */
        }

        public void DigestHoles(ref Digest digest, MD5 md5)
        {
            // The first HoleCount entries are hashed as raw bytes, 16 each, and the 16-byte MD5
            // result is reinterpreted as a Digest. With no table or no used entries, the digest is
            // zero.
            if (this.HoleDirAddr == 0 || this.Holes == null || this.HoleCount == 0)
            {
                digest.word00 = 0;
                digest.word01 = 0;
            }
            else
            {
                byte[] byteData;

                this.ReverseHoleDirectory();
                Span<byte> dataSpan = MemoryMarshal.Cast<HoleEntryStruct, byte>(this.Holes.AsSpan(0, this.HoleCount));
                byteData = md5.ComputeHash(dataSpan.ToArray());
                digest = MemoryMarshal.Cast<byte, Digest>(byteData)[0];
                this.ReverseHoleDirectory();
            }
        }

        public void VerifyHolesDigest(Digest digest, MD5 md5)
        {
            Digest local = new Digest();

            if (this.HoleDirAddr == 0 || this.Holes == null || this.HoleCount == 0)
            {
                local.word00 = 0;
                local.word01 = 0;
            }
            else
            {
                byte[] byteData;
                this.ReverseHoleDirectory();
                Span<byte> dataSpan = MemoryMarshal.Cast<HoleEntryStruct, byte>(this.Holes.AsSpan(0, this.HoleCount));
                byteData = md5.ComputeHash(dataSpan.ToArray());
                local = MemoryMarshal.Cast<byte, Digest>(byteData)[0];
                this.ReverseHoleDirectory();
            }

            // The check recomputes the digest exactly as DigestHoles does. The table must
            // therefore match the hashed one entry for entry and in the same order, or
            // FsysInconsistent is thrown.
            if (local.word00 != digest.word00 || local.word01 != digest.word01)
                throw new BrideTo.Data.FsysInconsistent("", Array.Empty<object>());
        }
    }
}
