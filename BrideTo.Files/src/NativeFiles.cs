/*
 * Carries out the native-file system functions: creating, tying, untying, renaming, erasing,
 * resizing, locking, reading and writing host files by tie number. Every tie is kept in the shared
 * TieTable, and a file is either traditional (ExFlag.Trad, keyed by ShortName) or external
 * (ExFlag.Ext, keyed by the full LongName), so the N… and XN… groups each act only on their own
 * kind. Most operations first check that the tie number is negative and currently tied, then work
 * on the FileStream held by the table entry. Host I/O exceptions are wrapped in FxHostError or
 * HostError with an operation-specific HostErrorNo. When a stream is reopened, the table entry is
 * replaced, or the stream is closed, so that no tie is left holding a dead stream.
 */
using BrideTo.Data;
using System.IO;
using System;
using System.Runtime.InteropServices;

namespace BrideTo.Files;

public class NativeFiles : AplFiles
{
    /// <summary>
    /// Per-call state for NREAD, passed by ref to the NREAD_* helpers so a short read can lower
    /// nelm and the caller sees the new element count.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    private struct NreadContext
    {
        public FileStream fs;

        /// <summary>
        /// Element count of the result; for Boolean reads it counts bits, not bytes.
        /// </summary>
        public int nelm;
    }

    [StructLayout(LayoutKind.Auto)]
    private struct XnreadContext
    {
        public FileStream fs;
    }

    [StructLayout(LayoutKind.Auto)]
    private struct NotationReadContext
    {
        public FileStream fs;
    }

    /// <summary>
    /// Validates a tie argument: ChkTieno parses it, the number of values must lie in [lo, hi] or
    /// LengthError is thrown, and the first value must already be tied or FileTieError is thrown.
    /// It returns that first tie number.
    /// </summary>
    private int ChkTie(Aval av, int hi, int lo, ChkTieParam type)
    {
        int[] t = AplFile.ChkTieno(av, type);
        int c = t.Length;
        if (c < lo || c > hi)
        {
            throw new LengthError();
        }

        int r = t[0];
        if (TieTable.FindTieByNumber(r) == 0)
        {
            throw new FileTieError();
        }

        return r;
    }

    /// <summary>
    /// Reads packed Boolean bytes into buff. On a full read buff is returned unchanged; on a short
    /// read c.nelm becomes eight bits per byte actually read, and the data is moved into a new
    /// array padded for that bit count. Example: 4 bytes requested, 3 read, so nelm = 24.
    /// </summary>
    private static byte[] NREAD_btv(byte[] buff, int nBytes, ref NreadContext c)
    {
        try
        {
            int t = c.fs.Read(buff, 0, nBytes);
            if (t == nBytes)
            {
                return buff;
            }

            // The caller reads c.nelm after this call returns, so the Boolean result takes its
            // length from the bytes actually read.
            c.nelm = t << 3;
            byte[] res = Aval.New<byte>(BoolArray.PaddedByteLength(c.nelm));
            Buffer.BlockCopy(buff, 0, res, 0, t);
            Aval.Free(buff);
            return res;
        }
        catch (Exception e)
        {
            throw new FxHostError("Read", HostErrorNo.QNReadErr1, e);
        }
    }

    /// <summary>
    /// Same short-read handling for character bytes, except the replacement array is exactly t
    /// bytes long and no bit count is kept.
    /// </summary>
    private static byte[] NREAD_int_char(byte[] buff, int nBytes, ref NreadContext c)
    {
        try
        {
            int t = c.fs.Read(buff, 0, nBytes);
            if (t == nBytes)
            {
                return buff;
            }

            byte[] res = Aval.New<byte>(t);
            Buffer.BlockCopy(buff, 0, res, 0, t);
            Aval.Free(buff);
            return res;
        }
        catch (Exception e)
        {
            throw new FxHostError("Read", HostErrorNo.QNReadErr1, e);
        }
    }

    /// <summary>
    /// Generic reader for fixed-size elements (shorts, ints, doubles). buffAsSpan views buff's
    /// memory as bytes and shift is log2 of the element size. A single Read fills it, and on a
    /// short read only whole elements are kept. Example: 10 doubles (shift 3, 80 bytes) with 20
    /// bytes read gives nelm = 20 &gt;&gt; 3 = 2, and the 4 trailing bytes are dropped.
    /// </summary>
    private static T[] NREAD_double<T>(T[] buff, Span<byte> buffAsSpan, int shift, ref NreadContext c)
    {
        try
        {
            int nelm = buff.Length;
            int nBytes = nelm << shift;
            int t = c.fs.Read(buffAsSpan);
            if (t == nBytes)
            {
                return buff;
            }

            nelm = t >> shift;
            T[] res = Aval.New<T>(nelm);
            Array.Copy(buff, 0, res, 0, nelm);
            Aval.Free(buff);
            return res;
        }
        catch (Exception e)
        {
            throw new FxHostError("Read", HostErrorNo.QNReadErr1, e);
        }
    }

    /// <summary>
    /// Installs file at tie number tn. Any existing traditional tie with the same ShortName is
    /// first closed and removed, so one host file never has two traditional ties. If InstallTie
    /// throws, the new stream is closed before rethrowing, so callers only need to undo their own
    /// side effects.
    /// </summary>
    private void Instnf(AplFile file, int tn, bool caseSensitive = false)
    {
        int oldIndex = TieTable.FindTieByName(file.ShortName, ExFlag.Trad, caseSensitive, false);
        if (oldIndex != 0)
        {
            Removenf(oldIndex);
        }

        try
        {
            TieTable.InstallTie(tn, file);
        }
        catch
        {
            file.Fs.Close();
            throw;
        }
    }

    private void Removenf(int tn)
    {
        // Fs may already be null, as in NRENAME, where the stream is closed and cleared before the
        // tie is removed.
        TieTable[tn].Fs?.Close();

        TieTable.RemoveTie(tn);
    }

    /// <summary>
    /// Appends the left argument's raw bytes to the end of the tied native file. Boolean data is
    /// written packed, character data one byte per element, and ints and doubles in the in-memory
    /// byte order of the running machine.
    /// </summary>
    public Aval NAPPEND(Aval left, Aval right)
    {
        FileArgParse.ParseFileArgs(right, out FileArgParse.FileArgs fileArgs, FileArgParse.AplFileValue.APL_FILE_tieno);
        // A nonzero parse error makes the function return null without writing.
        if (fileArgs.Error != 0)
        {
            return null;
        }

        if (fileArgs.ArgCount != 1)
        {
            throw new LengthError();
        }

        int tieNumber = fileArgs.TieNo;
        // Native tie numbers are negative; zero or a positive value is a DomainError.
        if (tieNumber >= 0)
        {
            throw new DomainError();
        }

        AplFile file = TieTable.GetFileByTieNumber(tieNumber, true);
        FileStream fs = file.Fs;
        // Local writers share the captured fs and wrap any I/O failure in QNAppendErr1.
        void WriteBytes(byte[] bytes, int length)
        {
            try
            {
                fs.Write(bytes, 0, length);
            }
            catch (Exception e)
            {
                throw new FxHostError("Write", HostErrorNo.QNAppendErr1, e);
            }
        }

        void WriteSpan(Span<byte> span)
        {
            try
            {
                fs.Write(span);
            }
            catch (Exception e)
            {
                throw new FxHostError("Write", HostErrorNo.QNAppendErr1, e);
            }
        }

        long nBytes;
        int nelm = left.Nelm;
        switch (left.Type)
        {
            case DT.Bool:
                // Packed Boolean length rounds up to whole bytes. Example: 10 bits gives (10 >> 3)
                // + 1 = 2 bytes.
                nBytes = (nelm >> 3) + ((nelm & 7) != 0 ? 1 : 0);
                break;
            case DT.Zc:
                nBytes = nelm;
                break;
            case DT.Int:
                nBytes = nelm * 4;
                break;
            case DT.Double:
                nBytes = nelm * 8;
                break;
            default:
                throw new DomainError();
        }

        // Size is checked before seeking, so an oversized argument leaves the file position
        // untouched.
        if (nBytes > Aval.ByteArrayMaxLength)
        {
            throw new LimitError();
        }

        try
        {
            // Seeking to the end on every call makes the write an append even after reads or
            // replaces have moved the position.
            fs.Seek(0, SeekOrigin.End);
        }
        catch (Exception e)
        {
            throw new FxHostError("Seek", HostErrorNo.QNAppendErr2, e);
        }

        switch (left.Type)
        {
            case DT.Bool:
                WriteBytes(left.BoolValues.PackedBytes, (int)nBytes);
                break;
            case DT.Zc:
                // Character data is written as nelm bytes, one per element.
                WriteBytes(left.ZcValues, nelm);
                break;
            case DT.Int:
                WriteSpan(MemoryMarshal.Cast<int, byte>(left.IntValues.AsSpan()));
                break;
            case DT.Double:
                WriteSpan(MemoryMarshal.Cast<double, byte>(left.DoubleValues.AsSpan()));
                break;
            default:
                throw new DomainError();
        }

        return null;
    }

    /// <summary>
    /// Creates a new host file and ties it as a traditional native file. FileMode.CreateNew makes
    /// this fail if the file already exists, and FileShare.None keeps other opens out while it is
    /// tied.
    /// </summary>
    public Aval NCREATE(Aval left, Aval right)
    {
        string nativeFileName = NativeFile.ChkNative(left, right, out int[] tLibNo);

        if (nativeFileName == null)
        {
            return null;
        }

        // The right argument must be exactly one tie number; a mode value is not accepted here,
        // unlike NTIE.
        if (right.Nelm != 1)
        {
            throw new LengthError();
        }

        FileStream fs = null;

        try
        {
            fs = new FileStream(nativeFileName, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None, 1024);
        }
        catch (Exception e)
        {
            DiskError.Throw(e);
        }

        var file = new NativeFile
        {
            Fs = fs,
            TieNo = tLibNo[0],
            Access = -1,
            LibNo = -1,
            Flag = 0,
            ShortName = nativeFileName,
            OpenMode = (int)FileOpenMode.OPEN_LOCK,
            ExFlag = ExFlag.Trad
        };
        // If the tie cannot be installed, the just-created file is deleted. Instnf has already
        // closed the stream by then, so the delete is not blocked by this process's own handle.
        try
        {
            Instnf(file, tLibNo[0]);
        }
        catch
        {
            var temp = file.ShortName;
            File.Delete(temp);
            throw;
        }

        return null;
    }

    /// <summary>
    /// Erases the file behind a traditional native tie. The left argument must name the same file
    /// as the tie's ShortName, the stream is closed before the delete, and the tie is removed only
    /// once the delete succeeds.
    /// </summary>
    public Aval NERASE(Aval left, Aval right)
    {
        int[] t = AplFile.ChkTieno(right, ChkTieParam.NATIVE);
        if (t == null)
        {
            return null;
        }

        if (right.Nelm != 1)
        {
            throw new LengthError();
        }

        int tieNumber = t[0];

        if (TieTable.FindTieByNumber(tieNumber) == 0)
        {
            throw new FileTieError();
        }

        var file = (NativeFile)TieTable[tieNumber];

        // External ties are erased through XNERASE, not here.
        if (file.ExFlag == ExFlag.Ext)
        {
            throw new FileTieError();
        }

        if (NativeFile.MkName(left, 'n') != file.ShortName)
        {
            throw new FilenameError();
        }

        try
        {
            file.Fs.Close();
        }
        catch (Exception e)
        {
            // When Close fails the tie is dropped anyway, because its stream can no longer be
            // trusted.
            TieTable.RemoveTie(tieNumber);
            throw new WsHostError("Close", default(HostErrorNo), e);
        }

        try
        {
            File.Delete(file.ShortName);
        }
        catch
        {
            // If the delete fails, Dretie is attempted on the file; if that also throws, the tie
            // is removed. The finally block then throws HostAccessError in every case.
            try
            {
                try
                {
                    file.Dretie();
                }
                catch
                {
                    TieTable.RemoveTie(tieNumber);
                }
            }
            finally
            {
                throw new HostAccessError();
            }
        }

        TieTable.RemoveTie(tieNumber);
        return null;
    }

    /// <summary>
    /// Flushes a traditional native tie through NativeFile.Flush(true) and reports any failure as
    /// QNFlushErr1.
    /// </summary>
    public Aval NFLUSH(Aval left, Aval right)
    {
        int[] t = FileArgParse.GetInts(right);
        if (t.Length != 1)
        {
            throw new LengthError();
        }

        int tieNumber = t[0];

        if (tieNumber >= 0)
        {
            throw new DomainError();
        }

        if (TieTable.FindTieByNumber(tieNumber) == 0)
        {
            throw new FileTieError();
        }

        var file = (NativeFile)TieTable[tieNumber];
        try
        {
            file.Flush(true);
        }
        catch (Exception e)
        {
            throw new FxHostError("Flush", HostErrorNo.QNFlushErr1, e);
        }

        return null;
    }

    /// <summary>
    /// Locks or unlocks a byte range of a tied native file. GetLockParams supplies the direction,
    /// offset and length from the right argument, and a separate error number is kept for each
    /// direction.
    /// </summary>
    public Aval NLOCK(Aval left, Aval right)
    {
        FileArgParse.GetLockParams(right, false, out int tieNumber, out bool isLocking, out long offset, out long nBytes, out int finiteTimeout);
        if (tieNumber >= 0)
        {
            throw new DomainError();
        }
        if (TieTable.FindTieByNumber(tieNumber) == 0)
        {
            throw new FileTieError();
        }

        var nativeFile = (NativeFile)TieTable[tieNumber];

        if (isLocking)
        {
            try
            {
                nativeFile.Lock(offset, nBytes);
            }
            catch (Exception e)
            {
                throw new FxHostError("Lock", HostErrorNo.QNLockErr1, e);
            }
        }
        else
        {
            try
            {
                nativeFile.Unlock(offset, nBytes);

            }
            catch (Exception e)
            {
                throw new FxHostError("Unlock", HostErrorNo.QNLockErr2, e);
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the names of all traditional ties as a character matrix with one row per name,
    /// padded to the longest name's length.
    /// </summary>
    public Aval NNAMES()
    {
        string[] names = TieTable.GetFilenames(ExFlag.Trad, ChkTieParam.NATIVE, out int maxlen);
        return Aval.MakeChars(names, [names.Length, maxlen], true);
    }

    /// <summary>
    /// Returns the tie numbers of all traditional ties as an integer vector.
    /// </summary>
    public Aval NNUMS()
    {
        int[] numbers = TieTable.GetTienos(ExFlag.Trad);

        return new Aval(numbers);
    }

    /// <summary>
    /// Reads raw data from a tied native file and converts it to an array. The right argument holds
    /// the tie number, a conversion code, a length in elements (bytes for Boolean) and an optional
    /// start offset. Each conversion code has a pair of accepted values for the same type.
    /// </summary>
    public Aval NREAD(Aval left, Aval right)
    {
        FileArgParse.ParseFileArgs(right, out FileArgParse.FileArgs fileArgs, FileArgParse.AplFileValue.APL_FILE_tieno, FileArgParse.AplFileValue.APL_FILE_convert,
            FileArgParse.AplFileValue.APL_FILE_length, FileArgParse.AplFileValue.APL_FILE_start);
        if (fileArgs.Error != 0)
        {
            return null;
        }

        // Three arguments read from the current position and four include a start offset; any
        // other count is a LengthError.
        if (fileArgs.ArgCount < 3 || fileArgs.ArgCount > 4)
        {
            throw new LengthError();
        }

        var tieNumber = fileArgs.TieNo;
        if (tieNumber >= 0)
        {
            throw new DomainError();
        }

        var c = new NreadContext
        {

            fs = TieTable.GetFileByTieNumber(tieNumber, true).Fs
        };
        var conversionCode = fileArgs.Convert;
        c.nelm = Aval.CheckNelm(fileArgs.Length);
        long nBytes = 0;

        switch (conversionCode)
        {
            case 0:     // Boolean
            case 11:    // Boolean
                // For Boolean the requested length counts bytes, so nBytes takes the length and
                // nelm becomes eight bits per byte. Example: length 3 gives 3 bytes and 24
                // elements.
                nBytes = c.nelm;
                c.nelm = Aval.CheckNelm((long)c.nelm << 3);  // representable number of elements of Boolean.
                break;
            case 1:     // Character
            case 82:    // Character
                nBytes = c.nelm;
                break;
            case 2:     // 2-byte Integer
            case 163:   // 2-byte Integer
                // For the wider types, nelm stays an element count and nBytes scales it by the
                // element size.
                nBytes = c.nelm * 2;
                break;
            case 4:     // 4-byte Integer
            case 323:   // 4-byte Integer
                nBytes = c.nelm * 4;
                break;
            case 8:     // Floating Point, IEEE, double
            case 645:   // Floating Point, IEEE, double
                nBytes = c.nelm * 8;
                break;
            default:
                throw new DomainError();
        }

        // The limit is checked before any seek or allocation.
        if (nBytes > Aval.ByteArrayMaxLength)
        {
            throw new LimitError();
        }

        var pos = fileArgs.Start;
        int fieldCount = fileArgs.FieldCount;
        // The stream is repositioned only when ArgCount equals FieldCount; otherwise the read
        // continues from wherever the stream was left.
        if (fileArgs.ArgCount == fieldCount)
        {
            try
            {
                c.fs.Seek(pos, SeekOrigin.Begin);
            }
            catch (Exception e)
            {
                throw new FxHostError("Seek", HostErrorNo.QNReadErr2, e);
            }
        }

        switch (conversionCode)
        {
            case 0:     // Boolean
            case 11:    // Boolean
                // Arguments are evaluated left to right, so c.nelm is read after NREAD_btv has
                // possibly shortened it on a short read.
                return new Aval(BoolArray.New(NREAD_btv(Aval.New<byte>(BoolArray.PaddedByteLength(c.nelm)), (int)nBytes, ref c), c.nelm));
            case 1:     // Character
            case 82:    // Character
                return new Aval(NREAD_int_char(Aval.New<byte>(c.nelm), (int)nBytes, ref c));
            case 2:     // 2-byte Integer
            case 163:   // 2-byte Integer
                // Shorts are read into a temporary array and then widened one by one into an int
                // result. The output length comes from inBuff after the read, because a short read
                // returns a smaller array.
                var inBuff = new short[c.nelm];
                inBuff = NREAD_double(inBuff, MemoryMarshal.Cast<short, byte>(inBuff.AsSpan()), 1, ref c);
                var outBuff = Aval.New<int>(inBuff.Length);
                if (BitConverter.IsLittleEndian)
                {
                    for (int i = 0; i < outBuff.Length; i++)
                    {
                        outBuff[i] = inBuff[i];
                    }
                }
                else
                {
                    for (int i = 0; i < outBuff.Length; i++)
                    {
                        outBuff[i] = Num.SwapLittleToBigEndian(inBuff[i]);
                    }

                    throw new NonceError("FIXME: The above is untested code and assumptions");
                }
                return new Aval(outBuff);
            case 4:     // 4-byte Integer
            case 323:   // 4-byte Integer
                var buffInt = Aval.New<int>(c.nelm);
                // Shift 2 is the 4-byte element size, so the ints come straight from the file
                // bytes in machine order.
                return new Aval(NREAD_double(buffInt, MemoryMarshal.Cast<int, byte>(buffInt.AsSpan()), 2, ref c));
            case 8:     // Floating Point, IEEE, double
            case 645:   // Floating Point, IEEE, double
                var buffFloat = Aval.New<double>(c.nelm);
                return new Aval(NREAD_double(buffFloat, MemoryMarshal.Cast<double, byte>(buffFloat.AsSpan()), 3, ref c));
            default:
                throw new SystemError("Quad.NREAD Incorrect conversion code specified");
        }
    }

    /// <summary>
    /// Renames the host file of a traditional native tie. The stream is closed, the file is moved,
    /// and then it is reopened under the new name at the same tie number.
    /// </summary>
    public Aval NRENAME(Aval left, Aval right)
    {
        int t = ChkTie(right, 1, 1, ChkTieParam.NATIVE);
        var file = (NativeFile)TieTable[t];
        if (file.ExFlag == ExFlag.Ext)
        {
            throw new FileTieError();
        }

        // MkName builds the new ShortName from the left argument. The old stream is closed and
        // cleared before File.Move, since an open handle can block the move.
        var newShortname = NativeFile.MkName(left, 'n');
        file.Fs.Close();
        file.Fs = null;
        try
        {
            File.Move(file.ShortName, newShortname);
        }
        catch
        {
            int openMode = (int)FileOpenMode.OPEN_LOCK;
            FileStream fs1;
            try
            {
                fs1 = AplFile.Open(file.ShortName, openMode);
            }
            catch
            {
                openMode = (int)FileOpenMode.OPEN_RDLOCK;
                try
                {
                    fs1 = AplFile.Open(file.ShortName, openMode);
                }
                catch (Exception e)
                {
                    Removenf(t); // the file is now unavailable.
                    DiskError.Throw(e);
                    throw new HostAccessError();
                }
            }

            file.Fs = fs1;
            file.OpenMode = openMode;
            throw new FilenameError();
        }


        // The old entry is removed before reopening; Fs is null here, so Removenf only clears the
        // table slot.
        Removenf(t);

        {
            // The renamed file is reopened with OPEN_LOCK, falling back to OPEN_RDLOCK. Errors
            // other than access denial go through NativeFile.DErr before the fallback is tried.
            int openMode = (int)FileOpenMode.OPEN_LOCK;
            FileStream fs1;
            try
            {
                fs1 = AplFile.Open(newShortname, openMode);
            }
            catch (Exception e)
            {
                if (e is not UnauthorizedAccessException)
                {
                    NativeFile.DErr(e);
                }

                openMode = (int)FileOpenMode.OPEN_RDLOCK;
                try
                {
                    fs1 = AplFile.Open(newShortname, openMode);
                }
                catch (Exception e1)
                {
                    NativeFile.DErr(e1);
                    throw new HostAccessError();
                }
            }

            file.Fs = fs1;
            file.OpenMode = openMode;
        }
        file.LibNo = -1;
        file.Flag = 0;
        file.ShortName = newShortname;
        // The same NativeFile object is reinstalled at tie number t with its new name and stream.
        Instnf(file, t);

        return null;
    }

    /// <summary>
    /// Writes the left argument's bytes at a given offset, overwriting what is there. If the offset
    /// is past the current end, the gap is filled first.
    /// </summary>
    public Aval NREPLACE(Aval left, Aval right)
    {
        FileArgParse.ParseFileArgs(right, out FileArgParse.FileArgs fileArgs, FileArgParse.AplFileValue.APL_FILE_tieno, FileArgParse.AplFileValue.APL_FILE_start);
        if (fileArgs.Error != 0)
        {
            return null;
        }

        if (fileArgs.ArgCount != 2)
        {
            throw new LengthError();
        }

        int tieNumber = fileArgs.TieNo;
        if (tieNumber >= 0)
        {
            throw new DomainError();
        }

        FileStream fs = TieTable.GetFileByTieNumber(tieNumber, true).Fs;
        // Both local writers capture fs but carry different error numbers: QNReplaceErr1 for byte
        // arrays and QNReplaceErr2 for spans.
        void WriteBytes(byte[] bytes, int length)
        {
            try
            {
                fs.Write(bytes, 0, length);
            }
            catch (Exception e)
            {
                throw new FxHostError("Write", HostErrorNo.QNReplaceErr1, e);
            }
        }

        void WriteSpan(Span<byte> span)
        {
            try
            {
                fs.Write(span);
            }
            catch (Exception e)
            {
                throw new FxHostError("Write", HostErrorNo.QNReplaceErr2, e);
            }
        }

        int nelm = left.Nelm;
        long nBytes;
        switch (left.Type)
        {
            case DT.Bool:
                nBytes = (nelm >> 3) + ((nelm & 7) != 0 ? 1 : 0);
                break;
            case DT.Zc:
                nBytes = nelm;
                break;
            case DT.Int:
                nBytes = nelm * 4;
                break;
            case DT.Double:
                nBytes = nelm * 8;
                break;
            default:
                throw new DomainError();
        }

        if (nBytes > Aval.ByteArrayMaxLength)
        {
            throw new LimitError();
        }

        var pos = fileArgs.Start;
        long fileLength;
        try
        {
            fileLength = fs.Length;
        }
        catch (Exception e)
        {
            throw new FxHostError("Length", HostErrorNo.QNReplaceErr3, e);
        }

        // Starting past the end means the gap between the old length and pos is written out first,
        // so the data lands exactly at pos.
        if (pos > fileLength)
        {
            var extend = pos - fileLength;
            var t = (int)(extend & 0xffffffff);
            // The buffer request is the gap size when it fits in 32 bits and 262144 bytes
            // otherwise; the remaining arguments are passed through to AplFile.GetBuffer.
            byte[] buff = AplFile.GetBuffer((int)(extend >> 32) == 0 ? (uint)t : 262144u, 262144u, 1024u, 4u);

            try
            {
                fs.Seek(0, SeekOrigin.End);
            }
            catch (Exception e)
            {
                throw new FxHostError("Seek", HostErrorNo.QNReplaceErr4, e);
            }

            int i = buff.Length;
            // The gap is written in buffer-sized chunks, with the last chunk shortened to what
            // remains. Example: a 600000-byte gap with a 262144-byte buffer writes 262144, 262144
            // and then 75712 bytes.
            while (extend > 0)
            {
                if (extend > i)
                {
                    extend -= i;
                }
                else
                {
                    i = (int)extend;
                    extend = 0;
                }

                try
                {
                    fs.Write(buff, 0, i);
                }
                catch (Exception e)
                {
                    throw new FxHostError("Write", HostErrorNo.QNReplaceErr5, e);
                }
            }
        }
        else
        {
            // When pos is within the file, a plain seek is enough, and the write overwrites
            // existing bytes, extending the file only if it runs past the end.
            try
            {
                fs.Seek(pos, SeekOrigin.Begin);
            }
            catch (Exception e)
            {
                throw new FxHostError("Seek", HostErrorNo.QNReplaceErr6, e);
            }
        }

        switch (left.Type)
        {
            case DT.Bool:
                WriteBytes(left.BoolValues.PackedBytes, (int)nBytes);
                break;
            case DT.Zc:
                WriteBytes(left.ZcValues, (int)nBytes);
                break;
            case DT.Int:
                WriteSpan(MemoryMarshal.Cast<int, byte>(left.IntValues.AsSpan()));
                break;
            case DT.Double:
                WriteSpan(MemoryMarshal.Cast<double, byte>(left.DoubleValues.AsSpan()));
                break;
            default:
                throw new DomainError();
        }

        return null;
    }

    /// <summary>
    /// Sets a traditional native file's length to the left argument: truncating with SetLength,
    /// extending by writing chunks, or leaving it unchanged. In every case the stream ends
    /// positioned at the new end.
    /// </summary>
    public Aval NRESIZE(Aval left, Aval right)
    {
        FileArgParse.ParseFileArgs(right, out FileArgParse.FileArgs fileArgs, FileArgParse.AplFileValue.APL_FILE_tieno);
        if (fileArgs.Error != 0)
        {
            return null;
        }

        if (fileArgs.ArgCount != 1)
        {
            throw new LengthError();
        }

        int tieNumber = fileArgs.TieNo;
        if (tieNumber >= 0)
        {
            throw new DomainError();
        }

        if (TieTable.FindTieByNumber(tieNumber) == 0)
        {
            throw new FileTieError();
        }

        long length = 0;
        // A double length must be integral, as decided by Num.integralfloat; other numeric types
        // are taken from their first value and must not be negative.
        if (left.Type == DT.Double)
        {
            if (1 != Num.integralfloat(left.GetDouble(), out length))
            {
                throw new DomainError();
            }
        }
        else
        {
            length = left.AsInt()[0];
            if (length < 0)
            {
                throw new DomainError();
            }
        }

        AplFile aplFile = TieTable[tieNumber];

        Log.Assert(aplFile.Fs != null, "Quad.NRESIZE FileStream is null");

        long fileLength = 0;
        try
        {
            fileLength = aplFile.Fs.Length;
        }
        catch (Exception e)
        {
            throw new FxHostError("Length", HostErrorNo.QNResizeErr1, e);
        }

        // The seek comes before the truncation so the stream position is not left beyond the new
        // end.
        if (fileLength > length)
        {
            try
            {
                aplFile.Fs.Seek(length, SeekOrigin.Begin);
            }
            catch (Exception e)
            {
                throw new FxHostError("Seek", HostErrorNo.QNResizeErr2, e);
            }

            try
            {
                aplFile.Fs.SetLength(length);
            }
            catch (Exception e)
            {
                throw new FxHostError("SetLength", HostErrorNo.QNResizeErr3, e);
            }
        }
        else if (length > fileLength)
        {
            // The extension is written in chunks, as in NREPLACE. The buffer is capped at
            // FILE_BUFFSIZE_MAX when the difference does not fit in 32 bits.
            long extend = length - fileLength;
            var t = (int)(extend & 0xffffffff);
            byte[] buff = AplFile.GetBuffer((uint)(extend >> 32 == 0 ? t : AplFile.FILE_BUFFSIZE_MAX), AplFile.FILE_BUFFSIZE_MAX, AplFile.MIN_FILE_BUFFSIZE, 4);

            try
            {
                aplFile.Fs.Seek(0, SeekOrigin.End);
            }
            catch (Exception e)
            {
                throw new FxHostError("Seek", HostErrorNo.QNResizeErr4, e);
            }

            var i = buff.Length;
            while (extend > 0)
            {
                if (extend > i)
                {
                    extend -= i;
                }
                else
                {
                    i = (int)extend;
                    extend = 0;
                }

                try
                {
                    aplFile.Fs.Write(buff, 0, i);
                }
                catch (Exception e)
                {
                    throw new FxHostError("Write", HostErrorNo.QNResizeErr5, e);
                }
            }
        }
        else
        {
            // With an equal length nothing is written, but the stream is still moved to the end so
            // every branch leaves the same position.
            try
            {
                aplFile.Fs.Seek(0, SeekOrigin.End);
            }
            catch (Exception e)
            {
                throw new FxHostError("Seek", HostErrorNo.QNResizeErr6, e);
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the byte length of a tied native file as an int when it fits in int.MaxValue and as
    /// a double otherwise, so files larger than 2 GiB are still reported.
    /// </summary>
    public Aval NSIZE(Aval left, Aval right)
    {
        FileArgParse.ParseFileArgs(right, out FileArgParse.FileArgs fileArgs, FileArgParse.AplFileValue.APL_FILE_tieno);
        if (fileArgs.Error != 0)
        {
            return null;
        }

        if (fileArgs.ArgCount != 1)
        {
            throw new LengthError();
        }

        int tieNumber = fileArgs.TieNo;
        if (tieNumber >= 0)
        {
            throw new DomainError();
        }

        if (TieTable.FindTieByNumber(tieNumber) == 0)
        {
            throw new FileTieError();
        }

        Log.Assert(TieTable[tieNumber].Fs != null, "Quad.NSIZE FileStream is null");

        long fileSize = 0;

        try
        {
            fileSize = TieTable[tieNumber].Fs.Length;
        }
        catch (Exception e)
        {
            throw new FxHostError("Length", HostErrorNo.QNSizeErr1, e);
        }

        if (fileSize <= int.MaxValue)
        {
            return new Aval(Convert.ToInt32(fileSize));
        }

        return new Aval(Convert.ToDouble(fileSize));
    }

    /// <summary>
    /// Ties an existing host file as a traditional native file. With no left argument, it instead
    /// returns the tie mode of the given tie number.
    /// </summary>
    public Aval NTIE(Aval left, Aval right)
    {
        if (left is null)
        {
            var ints = FileArgParse.GetInts(right);
            if (ints.Length != 1)
            {
                throw new LengthError();
            }

            return TieTable.GetTieMode(ChkTieParam.NATIVE, ints[0]);
        }

        string nativeFileName = NativeFile.ChkNative(left, right, out int[] tLibNo);
        if (nativeFileName == null)
        {
            return null;
        }

        int openMode;
        // An explicit mode given as a second right-argument value must be 0–255. Without one, the
        // default is 66 when AplFile.Network is nonzero and 2 otherwise.
        if (right.Nelm >= 2)
        {
            openMode = tLibNo[1];
            if (openMode is < 0 or > 255)
            {
                throw new DomainError();
            }
        }
        else
        {
            openMode = AplFile.Network != 0 ? 66 : 2;
        }

        // Any traditional tie of the same name is closed and removed before opening, so the file
        // is not already held open by this process. The name comparison is case-sensitive.
        int oldIndex = TieTable.FindTieByName(nativeFileName, ExFlag.Trad, true);

        if (oldIndex != 0)
        {
            Removenf(oldIndex);
        }

        FileStream fs = null;
        try
        {
            fs = AplFile.Open(nativeFileName, openMode);
        }
        catch (Exception e)
        {
            // Access denial with the default mode retries once with 64 or 0, depending on Network.
            // If the mode was given explicitly, or the retry fails, FileAccessError is raised.
            // Other errors go to DiskError.
            if (e is UnauthorizedAccessException)
            {
                if (right.Nelm >= 2)
                {
                    throw new FileAccessError();
                }

                openMode = AplFile.Network != 0 ? 64 : 0;

                try
                {
                    fs = AplFile.Open(nativeFileName, openMode);
                }
                catch
                {
                    throw new FileAccessError();
                }
            }
            else
            {
                DiskError.Throw(e);
            }
        }

        var nativeFile = new NativeFile()
        {
            Fs = fs,
            TieNo = tLibNo[0],
            Access = -1,
            LibNo = -1,
            Flag = 0,
            ShortName = nativeFileName,
            OpenMode = openMode,
            ExFlag = ExFlag.Trad
        };

        // Instnf is called with caseSensitive true, matching the name search above.
        Instnf(nativeFile, tLibNo[0], true);

        return null;
    }

    /// <summary>
    /// Unties every tie number accepted by ChkTieno, closing each stream first. Null table entries
    /// and null streams are skipped by the null-conditional calls.
    /// </summary>
    public Aval NUNTIE(Aval left, Aval right)
    {
        var ints = AplFile.ChkTieno(right, ChkTieParam.NUNTIE);
        if (ints != null)
        {
            foreach (int tlibno in ints)
            {
                TieTable[tlibno]?.Fs?.Close();
                TieTable.RemoveTie(tlibno);
            }
        }

        return null;
    }

    /// <summary>
    /// Creates a new host file from a full path and ties it as an external file at the given
    /// negative tie number. The file must not already exist, and it is opened ReadWrite with no
    /// sharing.
    /// </summary>
    public Aval XNCREATE(Aval left, Aval right)
    {
        int[] ints = FileArgParse.GetInts(right);
        if (ints[0] >= 0)
        {
            throw new DomainError();
        }

        string objectName = AplFile.ObtainFullPathName(left, AplSysState.PathCase);
        FileStream fs = null;
        try
        {
            fs = new FileStream(objectName, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None);
        }
        catch (Exception e)
        {
            throw new FxHostError("CreateNew", HostErrorNo.QXnCreateErr1, e);
        }

        var f = new NativeFile()
        {
            Fs = fs,
            LongName = objectName,
            OpenMode = AplFile.GetOpenBits(FileAccess.ReadWrite, FileShare.None),
            ExFlag = ExFlag.Ext
        };
        try
        {
            TieTable.InstallTie(ints[0], f);
        }
        catch (Exception e)
        {
            try
            {
                f.Fs.Close();
            }
            catch (Exception)
            {
                throw e;
            }

            try
            {
                File.Delete(objectName);
            }
            catch (Exception)
            {
                throw e;
            }

            throw;
        }

        return null;
    }

    /// <summary>
    /// Erases the file behind an external tie. The left argument must resolve to the same full path
    /// as the tie's LongName. The tie is closed and removed before the delete, so a failed delete
    /// still leaves the file untied.
    /// </summary>
    public Aval XNERASE(Aval left, Aval right)
    {
        int[] ints = FileArgParse.GetInts(right);
        if (ints.Length != 1)
        {
            throw new LengthError();
        }

        int tieNumber = ints[0];
        if (tieNumber >= 0)
        {
            throw new DomainError();
        }

        string objectName = AplFile.ObtainFullPathName(left, AplSysState.PathCase);

        if (TieTable.FindTieByNumber(tieNumber) == 0 || TieTable[tieNumber].ExFlag != ExFlag.Ext)
        {
            throw new FileTieError();
        }

        if (objectName != TieTable[tieNumber].LongName)
        {
            throw new FilenameError();
        }

        TieTable[tieNumber].Fs.Close();

        TieTable.RemoveTie(tieNumber);

        try
        {
            File.Delete(objectName);
        }
        catch (Exception e)
        {
            throw new FxHostError("Delete", HostErrorNo.QXnEraseErr1, e);
        }

        return null;
    }

    /// <summary>
    /// Returns the names of all external ties as a character matrix padded to the longest name.
    /// </summary>
    public Aval XNNAMES()
    {
        string[] names = TieTable.GetFilenames(ExFlag.Ext, ChkTieParam.NATIVE, out int maxlen);
        return Aval.MakeChars(names, [names.Length, maxlen], true);
    }

    /// <summary>
    /// Returns the tie numbers of all external ties.
    /// </summary>
    public Aval XNNUMS()
    {
        int[] numbers = TieTable.GetTienos(ExFlag.Ext);
        return new Aval(numbers);
    }

    /// <summary>
    /// Renames the host file of an external tie to the full path from the left argument, then
    /// reopens it and installs a fresh NativeFile at the same tie number.
    /// </summary>
    public Aval XNRENAME(Aval left, Aval right)
    {
        int[] ints = FileArgParse.GetInts(right);
        if (ints.Length != 1)
        {
            throw new LengthError();
        }

        int tieNumber = ints[0];
        if (tieNumber >= 0)
        {
            throw new DomainError();
        }

        string objectName = AplFile.ObtainFullPathName(left, AplSysState.PathCase);

        if (TieTable.FindTieByNumber(tieNumber) == 0 || TieTable[tieNumber].ExFlag != ExFlag.Ext)
        {
            throw new FileTieError();
        }

        // The stream is closed before File.Move, since an open handle can block the move.
        TieTable[tieNumber].Fs.Close();
        try
        {
            File.Move(TieTable[tieNumber].LongName, objectName);
        }
        catch (Exception e)
        {
            // After a failed move, the old path is reopened, asking for ReadWrite with Read as the
            // fallback access. The recorded OpenMode is updated to the access actually obtained.
            // If even that fails, the tie is removed, and HostError is thrown either way.
            try
            {
                TieTable[tieNumber].Fs = AplFile.SopenW32(TieTable[tieNumber].LongName, FileAccess.ReadWrite, FileAccess.Read, FileShare.None, out var faRead);
                TieTable[tieNumber].OpenMode = AplFile.GetOpenBits(faRead, FileShare.None);
            }
            catch (Exception)
            {
                TieTable.RemoveTie(tieNumber);
            }

            throw new HostError("File.Move", HostErrorNo.QXnRenameErr1, e);
        }

        FileStream fs;
        FileAccess faRead1;
        try
        {
            fs = AplFile.SopenW32(objectName, FileAccess.ReadWrite, FileAccess.Read, FileShare.None,
                out faRead1);
        }
        catch (Exception)
        {
            // If the renamed file cannot be reopened, the tie is dropped, because its old stream
            // is already closed.
            TieTable.RemoveTie(tieNumber);
            throw;
        }

        TieTable.RemoveTie(tieNumber);
        var f = new NativeFile()
        {
            Fs = fs,
            LongName = objectName,
            OpenMode = AplFile.GetOpenBits(faRead1, FileShare.None),
            ExFlag = ExFlag.Ext
        };
        // An install failure here only closes the new stream; the exception from InstallTie is not
        // rethrown.
        try
        {
            TieTable.InstallTie(tieNumber, f);
        }
        catch (Exception)
        {
            try
            {
                f.Fs.Close();
            }
            catch (Exception e)
            {
                throw new FxHostError("Close", HostErrorNo.QXnRenameErr2, e);
            }
        }

        return null;
    }

    /// <summary>
    /// Ties an existing host file by full path as an external file. With no left argument, it
    /// instead returns the tie mode of the given tie number.
    /// </summary>
    public Aval XNTIE(Aval left, Aval right)
    {
        int[] ints = FileArgParse.GetInts(right);

        if (left is null)
        {
            if (ints.Length != 1)
            {
                throw new LengthError();
            }

            return TieTable.GetTieMode(ChkTieParam.NATIVE, ints[0]);
        }

        FileAccess faWrite, faRead;
        FileShare shareMode;
        switch (ints.Length)
        {
            // With only a tie number, the file opens ReadWrite with Read as the fallback. Sharing
            // is ReadWrite when Network is nonzero and None otherwise.
            case 1:
                faWrite = FileAccess.ReadWrite;
                faRead = FileAccess.Read;

                if (AplFile.Network != 0)
                {
                    shareMode = FileShare.ReadWrite;
                }
                else
                {
                    shareMode = FileShare.None;
                }

                break;

            // A mode byte sets access in its low 4 bits (0 Read, 1 Write, 2 ReadWrite) and sharing
            // in its high 4 bits (0 or 16 None, 32 Read, 48 Write, 64 ReadWrite). Example: 66
            // gives 66 & 15 = 2 for ReadWrite access and 66 & 240 = 64 for ReadWrite sharing.
            case 2:
                if (ints[1] is < 0 or > 255)
                {
                    throw new DomainError();
                }

                switch (ints[1] & 15)
                {
                    case 0:
                        faWrite = FileAccess.Read;
                        break;
                    case 1:
                        faWrite = FileAccess.Write;
                        break;
                    case 2:
                        faWrite = FileAccess.ReadWrite;
                        break;
                    default:
                        throw new DomainError();
                }

                // With an explicit mode, the fallback access equals the requested access.
                faRead = faWrite;

                switch (ints[1] & 240)
                {
                    case 0:
                    case 16:
                        shareMode = FileShare.None;
                        break;
                    case 32:
                        shareMode = FileShare.Read;
                        break;
                    case 48:
                        shareMode = FileShare.Write;
                        break;
                    case 64:
                        shareMode = FileShare.ReadWrite;
                        break;
                    default:
                        throw new DomainError();
                }

                break;
            default:
                throw new LengthError();
        }

        // The mode is checked before the tie number, so a bad mode is reported first.
        if (ints[0] >= 0)
        {
            throw new DomainError();
        }

        string objectName = AplFile.ObtainFullPathName(left, AplSysState.PathCase);
        int oldIndex = TieTable.FindTieByName(objectName, ExFlag.Ext, false);  // Search File Tie Table  (external filename comparison is case insensitive).
        if (oldIndex != 0)
        {
            TieTable[oldIndex].Fs.Close();
            TieTable.RemoveTie(oldIndex);
        }

        // faRead1 receives the access the open ended up with, and OpenMode records it together
        // with the share mode.
        FileStream fs = AplFile.SopenW32(objectName, faWrite, faRead, shareMode, out var faRead1);
        var f = new NativeFile()
        {
            Fs = fs,
            LongName = objectName,
            OpenMode = AplFile.GetOpenBits(faRead1, shareMode),
            ExFlag = ExFlag.Ext
        };
        var tieNumber = ints[0];
        try
        {
            TieTable.InstallTie(tieNumber, f);
        }
        catch (Exception)
        {
            f.Fs.Close();
            throw;
        }

        return null;
    }
}
