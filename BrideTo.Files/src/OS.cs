// APL Quad Files OS-Dependent Functions (as needed)

using System.Runtime.CompilerServices;
using System.Security;
using BrideTo.Base;
using BrideTo.Data;

namespace BrideTo.Files;

/// <summary>
/// Static wrappers around FileStream and File calls. Each method performs one operation and
/// rethrows runtime failures as interpreter errors, mostly WsHostError with the inner exception
/// kept, and the reads also check the byte count.
/// </summary>
internal class OS {
    /// <summary>
    /// Seeks to the absolute address and issues a single Read into data. Any count other than
    /// length, including a short read near end of file, is FsysReadFailure. length should equal
    /// data.Length, since the span's size sets how much is requested.
    /// </summary>
    public static void ReadData(FileStream fs, Span<byte> data, long address, uint length) {
        uint len;
        try {
            fs.Seek(address, SeekOrigin.Begin);
            len = (uint)fs.Read(data);
        }
        catch (Exception exc) {
            throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, exc);
        }

        if (len != length)
            throw new FsysReadFailure();
    }

    //-------------------------------------------------------------------------
    public static void ReadNext(FileStream fs, byte[] data, uint length) {
        // Reads the next contiguous block of data relative to the current stream position.
        uint len;
        // No seek is done: the read starts at the current position and advances it, so successive
        // calls walk the file in order. A count below length is FsysReadFailure.
        try {
            len = (uint)fs.Read(data, 0, (int)length);
        }
        catch (Exception exc) {
            throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, exc);
        }

        if (len != length)
            throw new FsysReadFailure();
    }

    //-------------------------------------------------------------------------
    public static void WriteData(FileStream fs, Span<byte> data, SeekOrigin origin, ref long address,
        uint length) {
        // address is both input and output. On entry it is an offset relative to origin, and on
        // return it is the absolute position where the write began. All of data is written from
        // there.
        try {
            address = fs.Seek(address, origin); // this moves the current position to address-th character
            fs.Write(data);
        }
        catch (Exception exc) {
            throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, exc);
        }
    }

    //-------------------------------------------------------------------------
    public static void AppendData(FileStream fs, byte[] data, uint length) {
        // Writes the first length bytes at the current position without seeking, so the caller
        // must place the position before appending.
        try {
            fs.Write(data, 0, (int)length);
        }
        catch (Exception exc) {
            throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, exc);
        }
    }

    //-------------------------------------------------------------------------
    public static void Synchronize(FileStream fs) {
        ///<summary>writes the information to disk</summary>
        //true flushes to disk, false_flushes to OS
        try {
            // Flush(true) pushes buffered data and asks the operating system to write its cache to
            // disk.
            fs.Flush(true);
        }
        catch (Exception exc) {
            throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, exc);
        }
    }

    //-------------------------------------------------------------------------
    public static void LockByte(FileStream fs, bool op, uint offset, int type, IAplToFiles aplToFiles) {
        // Locks or unlocks the single byte at offset. While another process holds the byte, the
        // IOException is swallowed and the lock retried about every millisecond, until it succeeds
        // or Dattn is raised. A raised Dattn ends the wait with InterruptError.
        if (op) {
            while (true)
                try {
                    fs.Lock(offset, 1);
                    break;
                }
                catch (IOException) {
                    if (aplToFiles.Dattn)
                        throw new InterruptError();
                    Thread.Sleep(1);
                }
                catch (Exception exc) {
                    throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, exc);
                }
        }
        else
            try {
                fs.Unlock(offset, 1);
            }
            catch (Exception exc) {
                throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, exc);
            }
    }

    //-------------------------------------------------------------------------
    public static string GetFullName(string fname) {
        /// <summary>
        /// Gets a Canonical FullPath.
        /// </summary>
        /// <remarks>
        /// Checks for PathTooLong
        /// </remarks>
        try {
            // PathTooLongException becomes FilenameError, and any other failure becomes
            // WsHostError.
            return Path.GetFullPath(fname);
        }
        catch (Exception exc) {
            if (exc is PathTooLongException)
                throw new FilenameError();
            throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, exc);
        }
    }

    //-------------------------------------------------------------------------
    public static FileStream CreateNewFile(string filename) {
        //Summary
        //Initializes a new instance of the System.IO.FileStream class with the specified path
        //and creation mode.
        try {
            // FileMode.CreateNew fails if the file already exists, so no file is overwritten. The
            // new file is opened read/write with no sharing.
            return new FileStream(filename, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None, 1024);
        }
        catch (Exception exc) {
            throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, exc);
        }
    }

    //-------------------------------------------------------------------------
    public static FileStream XTieFile(string filename, ref int? openmode) {
        //UnauthorizedAccessException Path is a directory.
        //-or- The path parameter specifies a read-only file.
        try {
            // Exclusive tie with read/write access and no sharing. openmode is set only when the
            // caller passes a non-null value, and it reports whether read/write or read-only was
            // obtained.
            FileStream fs = new(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            if (openmode != null)
                openmode = (int)FileOpenMode.OPEN_LOCK; // 100010
            return fs;
        }
        catch (Exception exc) {
            // An access refusal retries read-only, still exclusive, and any failure there is
            // WsHostError. The not-found test must stay before the IOException test, because both
            // not-found exceptions derive from IOException. Any remaining IOException, such as a
            // sharing conflict, becomes FileTiedError.
            if (exc is UnauthorizedAccessException || exc is SecurityException)
                //file is read only
                //try opening tie in read mode
                try {
                    FileStream fs = new(filename, FileMode.Open, FileAccess.Read, FileShare.None);
                    if (openmode != null)
                        openmode = (int)FileOpenMode.OPEN_RDLOCK; //10 000
                    return fs;
                }
                catch (Exception e) {
                    throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, e);
                }

            if (exc is FileNotFoundException || exc is DirectoryNotFoundException)
                throw new FileNotFoundError();
            if (exc is IOException) //not not found file -- file is being used -- incorrect filename
                throw new FileTiedError();
            throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, exc);
        }
    }

    //-------------------------------------------------------------------------
    public static FileStream XTieFile(string filename, FileAccess access, FileShare share) {
        // Uses the caller's access and sharing with no fallback, and maps errors as the other
        // overload does.
        try {
            return new FileStream(filename, FileMode.Open, access, share);
        }
        catch (Exception exc) {
            if (exc is FileNotFoundException || exc is DirectoryNotFoundException)
                throw new FileNotFoundError();
            if (exc is IOException) //not not found file -- file is being used -- incorrect filename
                throw new FileTiedError();
            throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, exc);
        }
    }

    //-------------------------------------------------------------------------
    public static FileStream STieFile(string filename, ref int? openmode) {
        //Summary
        //Initializes a new instance of the System.IO.FileStream class with the specified path
        //and creation mode.
        try {
            // Shared tie that lets others read and write. An access refusal retries read-only with
            // the same sharing, and errors map as in XTieFile.
            FileStream fs = new(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
            if (openmode != null)
                openmode = (int)FileOpenMode.OPEN_RWDN; //1 000 010
            return fs;
        }
        catch (Exception exc) {
            if (exc is UnauthorizedAccessException || exc is SecurityException)
                //file is read only
                //try opening tie in read mode
                try {
                    FileStream fs = new(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    if (openmode != null)
                        openmode = (int)FileOpenMode.OPEN_RN;
                    return fs;
                }
                catch (Exception e) {
                    throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, e);
                }

            if (exc is FileNotFoundException || exc is DirectoryNotFoundException)
                throw new FileNotFoundError();
            if (exc is IOException) //not not found file -- file is being used -- incorrect filename
                throw new FileTiedError();
            throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, exc);
        }
    }

    //-------------------------------------------------------------------------
    public static void MoveFile(string currentname, string newname) {
        try {
            // File.Move fails if newname already exists, and every failure becomes WsHostError.
            File.Move(currentname, newname);
        }
        catch (Exception exc) {
            throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, exc);
        }
    }

    //-------------------------------------------------------------------------
    public static string GetTempName(string fullname) {
        //check for file that is too long
        if (Path.GetDirectoryName(fullname).Length > 261)
            throw new NonceError();

        // The name comes from the system temp directory, not from fullname's directory, which is
        // used only for the NonceError length check. Path.GetTempFileName also creates an empty
        // file under that name.
        try {
            return Path.GetTempFileName();
        }
        catch (Exception exc) {
            throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, exc);
        }
    }

    //-------------------------------------------------------------------------
    public static bool LookForFile(string filename) {
        // File.Exists returns false instead of throwing for a missing file or an invalid path.
        return File.Exists(filename);
    }

    //-------------------------------------------------------------------------
    public static void ExpungeFile(string filename) {
        // File.Delete does not throw when the file is absent, and other failures become
        // WsHostError.
        try {
            File.Delete(filename);
        }
        catch (Exception exc) {
            throw new WsHostError("Colossal Files: ", HostErrorNo.Ufs_NO_ERROR, exc);
        }
    }
}
