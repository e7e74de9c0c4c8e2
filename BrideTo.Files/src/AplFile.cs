//APL Filesystem library base class

using System.Text;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;
using BrideTo.Data;

namespace BrideTo.Files;

/// <summary>
/// Base for one tied file. It owns the FileStream in Fs along with the tie's numbers, names, flags
/// and open mode. Its static helpers turn APL values into path names, size I/O buffers, open
/// streams and check tie-number arguments.
/// </summary>
public abstract class AplFile : IDisposable {
    private bool disposed;
    /// <summary>
    /// Null until a stream is attached, for example by Dretie. Flush and Dispose accept null, but
    /// Lock and Unlock dereference it directly, so it must be set before they are called.
    /// </summary>
    internal FileStream? Fs;
    internal int TieNo;
    internal int LibNo;
    public IAplSysState AplSysState { get; internal set; }
    internal string LongName;
    internal string ShortName;
    internal int Access;
    /// <summary>
    /// Packed open mode. The low four bits hold the access (0 read, 1 write, 2 read/write) and bits
    /// 4 to 7 hold the sharing, which is the encoding GetOpenBits builds and Open decodes.
    /// </summary>
    internal int OpenMode;
    internal ExFlag ExFlag;
    internal int PassNo;
    internal int Flag;
    internal const int InitBufferSize = 1024;
    internal const uint MaxBuff = 262144;
    internal const uint MinBuff = 1024;
    internal const int FILE_BUFFSIZE_MAX = (int)MaxBuff, MIN_FILE_BUFFSIZE = (int)MinBuff;
    internal const int NFLEN = 14;
    internal const int DNET = 8;
    internal static Network Network = Network.Yes;
    // Flag bits of a tie. FReadOnly marks a shared tie; as an access bit it is the one a shared tie needs.
    internal const int FReadOnly = 0x2, FHold = 0x4, FHldLock = 0x10, ShrNetwork = 0x20;
    [Flags] internal enum FileFlags { LINESTATES = 0x40 }
    // Access-matrix bits that ⎕FHOLD and ⎕FFLUSH need.
    internal const int RdHold = (int)LegacyFile.AccessMatrixVal.FHOLD, FsyncComponent = (int)LegacyFile.AccessMatrixVal.FFLUSH;

    public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The disposed flag turns repeated calls into no-ops. The stream is closed whether the call
    /// comes from Dispose or from the finalizer, since disposing is never consulted.
    /// </summary>
    protected virtual void Dispose(bool disposing) {
        if (!disposed) {
            Fs?.Dispose();
            disposed = true;
        }
    }

    public virtual void Flush(bool flushToDisk = false) {
        Fs?.Flush(flushToDisk);
    }

    protected AplFile() {
        LongName = "";
        ShortName = "";
        // Resolved from the global ServiceLocator at construction, so the locator must already
        // hold an IAplSysState before any subclass is created.
        AplSysState = ServiceLocator.Instance.Resolve<IAplSysState>();
    }

    ~AplFile() {
        Dispose(false);
    }

    /// <summary>
    /// GetFileName extracts the text, and empty text is FileArgumentError. Path.GetFullPath then
    /// resolves it against the current directory, and any failure there becomes FxHostError
    /// carrying the original exception.
    /// </summary>
    internal static string ObtainFullPathName(Aval av, bool pathcase) {
        var filename = GetFileName(av, pathcase);
        if (filename.Length == 0)
            throw new FileArgumentError();

        var usedname = "";
        try {
            usedname = Path.GetFullPath(filename);
        }
        catch (Exception exc) {
            throw new FxHostError(nameof(Path.GetFullPath), HostErrorNo.FileFnsErr1, exc);
        }

        // If full path was modified swap the start of the path with the original directory entry.
        SwapNames(filename, ref usedname);
        return usedname;
    }

    /// <summary>
    /// Compares the last path segment, meaning the text after the final '\\', '/' or ':', of the
    /// given name and of the resolved one. If they differ, the resolved directory part is kept and
    /// the given segment is put back. Example: org 'x/Name ' and used 'C:\\w\\x\\Name' give
    /// segments 'Name ' and 'Name', so used becomes 'C:\\w\\x\\Name '. With no separator the index
    /// ends at -1, and the whole string is the segment.
    /// </summary>
    private static void SwapNames(string org, ref string used) {
        // Find start of directory name in orginal full path
        int orgindex;
        for (orgindex = org.Length - 1; orgindex >= 0; orgindex--)
            if (org[orgindex] == '\\' || org[orgindex] == '/' || org[orgindex] == ':')
                break;
        var start1 = org.Substring(orgindex + 1, org.Length - orgindex - 1);

        // Find start of directory name in used name (normalized by .Net).
        int usedindex;
        for (usedindex = used.Length - 1; usedindex >= 0; usedindex--)
            if (used[usedindex] == '\\' || used[usedindex] == '/' || used[usedindex] == ':')
                break;
        var start2 = used.Substring(usedindex + 1, used.Length - usedindex - 1);

        // Overwrite the .Net's normalized name with original name if different.
        if (start1 != start2) {
            var sb = new StringBuilder();
            sb.Append(used, 0, usedindex + 1);
            sb.Append(start1);
            used = sb.ToString();
        }
    }

    /// <summary>
    /// Accepts a scalar or vector: null is ValueError and rank above 1 is RankError. Character data
    /// is used as text, integers and near-integer floats are character codes (other floats are
    /// DomainError), and booleans become the digits '0' and '1'. Unless pathcase is set, trailing
    /// white space is trimmed, except for boolean data. Example: integers 65 66 32 give 'AB ',
    /// which becomes 'AB' with pathcase false.
    /// </summary>
    internal static string GetFileName(Aval av, bool pathcase) {
        if (av is null)
            throw new ValueError();
        if (av.Rank > 1)
            throw new RankError();

        var len = av.Nelm;
        var sb = new StringBuilder();
        int i;
        switch (av.Type) {
            case DT.Char:
            case DT.Zc:
            case DT.String:
                return pathcase ? av.GetString() : av.GetString().TrimEnd();

            case DT.Bool:
                foreach (var ch in av.BoolValues.UnpackAsInt()) sb.Append(ch);
                return sb.ToString();

            case DT.Int:
                foreach (var ch in av.IntValues) sb.Append(Convert.ToChar(ch));
                return pathcase ? sb.ToString() : sb.ToString().TrimEnd();
            case DT.Double:
                foreach (var ch in av.DoubleValues) {
                    var j = 0;
                    if (!Num.isnearint(ch, out j))
                        throw new DomainError();
                    sb.Append(Convert.ToChar(j));
                }

                return pathcase ? sb.ToString() : sb.ToString().TrimEnd();
            case DT.Aval:
                var avArr = av.AvalValues;

                // Each item of a nested vector adds its whole text if it is character data, or one
                // character if it is boolean or numeric. Items of any other type are DomainError.
                for (i = 0; i < len; i++) {
                    var avscr = avArr[i];
                    switch (avscr.Type) {
                        case DT.Char:
                        case DT.Zc:
                        case DT.String:
                            sb.Append(avscr.GetString());

                            break;
                        case DT.Bool:
                            sb.Append(avscr.GetBool() ? '1' : '0');
                            break;
                        case DT.Int:
                            sb.Append(Convert.ToChar(avscr.GetInt()));
                            break;
                        case DT.Double:
                            var j = 0;
                            if (!Num.isnearint(avscr.GetDouble(), out j))
                                throw new DomainError();
                            sb.Append(Convert.ToChar(j));
                            break;
                        default:
                            throw new DomainError();
                    }
                }

                return pathcase ? sb.ToString() : sb.ToString().TrimEnd();

            default:
                // Error - cannot convert an av to a file name
                throw new DomainError();
        }
    }

    /// <summary>
    /// The size starts at datalen capped at maxbuff. On OutOfMemoryException it is divided by
    /// divisor until it falls below minbuff (or below the starting size if that is smaller), and
    /// then InsuffmemError is thrown. Example: datalen 1000000, maxbuff 262144, minbuff 1024 and
    /// divisor 2 try 262144, then 131072, and so on down to 1024. A datalen of 0 yields an empty
    /// array. Divisor must exceed 1 for the retry to shrink.
    /// </summary>
    internal static byte[] GetBuffer(ulong datalen, uint maxbuff, uint minbuff, uint divisor) {
        ulong ulSize = datalen;
        if (ulSize > maxbuff)
            ulSize = maxbuff;

        ulong ulMin = minbuff;
        if (ulMin > ulSize)
            ulMin = ulSize;

        byte[]? puc = null;
        while (ulSize >= ulMin && puc == null) {
            try {
                puc = new byte[ulSize];
            }
            catch (OutOfMemoryException) {
                ulSize /= divisor;
            }
        }

        if (puc == null)
            throw new InsuffmemError();
        return puc;
    }

    /// <summary>
    /// Opens an existing file with acc1, and accActual reports which access succeeded. acc2 is
    /// tried only when it differs from acc1 and the first attempt was refused for permission or
    /// security reasons. A failed retry is FxHostError FileFnsErr5, and any other first failure is
    /// FileFnsErr6.
    /// </summary>
    internal static FileStream SopenW32(string filePath, FileAccess acc1, FileAccess acc2, FileShare shr,
        out FileAccess accActual) {
        FileStream? fsi = null;
        accActual = acc1;
        try {
            fsi = new FileStream(filePath, FileMode.Open, acc1, shr, InitBufferSize);
        }
        catch (Exception exc) {
            if (acc1 != acc2)
                if (exc is UnauthorizedAccessException || exc is System.Security.SecurityException) {
                    accActual = acc2;
                    try {
                        fsi = new FileStream(filePath, FileMode.Open, acc2, shr, InitBufferSize);
                        return fsi;
                    }
                    catch (Exception e) {
                        throw new FxHostError("Open", HostErrorNo.FileFnsErr5, e);
                    }
                }

            throw new FxHostError("Open", HostErrorNo.FileFnsErr6, exc);
        }

        return fsi!;
    }

    /// <summary>
    /// Decodes the GetOpenBits layout. An access nibble of 0 is Read, 1 is Write, and anything else
    /// is ReadWrite. A share nibble of 0x40 is ReadWrite, 0x20 is Read, and every other value is
    /// None. Example: 0x22 opens read/write while letting others read. FileStream exceptions reach
    /// the caller unchanged.
    /// </summary>
    internal static FileStream Open(string filename, int access) {
        var accessmask = access & 15;
        var fAccess =
            (accessmask == 0) ? FileAccess.Read :
            (accessmask == 1) ? FileAccess.Write : FileAccess.ReadWrite;

        var sharemask = access & 240;
        var fShare = (sharemask == 0x40) ? FileShare.ReadWrite :
            (sharemask == 0x30) ? FileShare.None :
            (sharemask == 0x20) ? FileShare.Read : FileShare.None;

        return new FileStream(filename, FileMode.Open, fAccess, fShare, InitBufferSize);
    }

    /// <summary>
    /// Example: Read access with ReadWrite sharing gives 0 | 64 = 64. FileShare values outside the
    /// four listed add no share bits.
    /// </summary>
    internal static int GetOpenBits(FileAccess access, FileShare share) {
        var openmode = 0;

        // Add the access bits
        openmode |= access switch {
            FileAccess.Read => 0,
            FileAccess.Write => 1,
            _ => 2
        };

        // Add the share bits
        openmode |= share switch {
            FileShare.None => 16,
            FileShare.Read => 32,
            FileShare.Write => 48,
            FileShare.ReadWrite => 64,
            _ => 0
        };

        return openmode;
    }

    /// <summary>
    /// Native ties must be negative and component ties positive. NATIVE and COMPONENT need at least
    /// one element and test only the first. NUNTIE and FUNTIE test every element and accept an
    /// empty list. Any other kind is DomainError.
    /// </summary>
    internal static int[] ChkTieno(Aval av, ChkTieParam type) {
        if (av.Rank > 1)
            throw new RankError();

        var len = av.Nelm;
        var tn = av.AsInt();

        switch (type) {
            case ChkTieParam.NATIVE: {
                if (len == 0)
                    throw new LengthError();
                if (tn[0] >= 0)
                    throw new DomainError();
                break;
            }
            case ChkTieParam.COMPONENT: {
                if (len == 0)
                    throw new LengthError();
                if (tn[0] <= 0)
                    throw new DomainError();
                break;
            }
            case ChkTieParam.NUNTIE: {
                foreach (var t in tn)
                    if (t >= 0)
                        throw new DomainError();
                break;
            }
            case ChkTieParam.FUNTIE: {
                foreach (var t in tn)
                    if (t <= 0)
                        throw new DomainError();
                break;
            }
            default: {
                throw new DomainError();
            }
        }

        return tn;
    }

    /// <summary>
    /// Reopens the tied file and stores the stream and the mode obtained. When Flag is 1, it opens
    /// LongName through SopenW32, asking for read/write but accepting read, and encodes the result
    /// with GetOpenBits. Otherwise it picks a FileOpenMode from bits 0x2 and 0x8 of Flag and opens
    /// ShortName through Open. It returns 0, and failures throw.
    /// </summary>
    internal int Dretie() {
        FileStream? fsi = null;

        if (this.Flag == 1) {
            var fshmode = FileShare.None;
            if (((Flag & 0x2) == 0x0) && ((Flag & 0x8) != 0x0))
                fshmode = FileShare.ReadWrite;
            else
                fshmode = FileShare.None;

            fsi = SopenW32(LongName, FileAccess.ReadWrite, FileAccess.Read, fshmode,
                out var acc);
            Fs = fsi;
            OpenMode = GetOpenBits(acc, fshmode);
        }
        else {
            var newopenmode = 0;
            if ((Flag & 0x2) != 0x0) //write
                if ((Flag & 0x8) != 0x0) //wait
                    newopenmode = (int)FileOpenMode.OPEN_LOCK; //100010
                else
                    newopenmode = (int)FileOpenMode.OPEN_RW; //000010
            else
            if ((Flag & 0x8) != 0x0)
                newopenmode = (int)FileOpenMode.OPEN_RWDN; //1 000 010
            else
                newopenmode = (int)FileOpenMode.OPEN_RW;

            try {
                fsi = Open(ShortName, newopenmode);
            }
            catch {
                // Any failure of the first Open lands here with fsi still null. Clearing bit 0x2
                // turns an access nibble of 2 (ReadWrite in Open) into 0 (Read), so the retry
                // keeps the same sharing.
                if (fsi == null) {
                    //if write failed then try read
                    newopenmode &= ~0x2;
                    newopenmode |= 0;
                    try {
                        fsi = Open(ShortName, newopenmode);
                    }
                    catch (Exception exc) {
                        throw new WsHostError("Open", HostErrorNo.DretieErr1, exc);
                    }
                }
            }

            Fs = fsi;
            OpenMode = newopenmode;
        }

        return 0;
    }

    /// <summary>
    /// Locks len bytes from pos against other processes. Unlock releases them by the same range.
    /// </summary>
    internal void Lock(long pos, long len) {
        Fs.Lock(pos, len);
    }

    internal void Unlock(long pos, long len) {
        Fs.Unlock(pos, len);
    }
}
