/*
 * Carries out the component-file system functions on files reached through a tie table that maps
 * tie numbers to ColossalFile objects. Most functions parse the right argument with FileArgParse,
 * check the element count (LengthError) and tie number (DomainError), look up the tied file and
 * point it back at this manager. The locking functions then take the file lock through
 * LockAndLoad, call one of the file's do-methods, and release the lock in a finally block.
 * Component data is serialized with Wrapl in mode6 on write and unwrapped on read. BaseTie and
 * CFTieWithOpenMode open a file, check its header signature, version 6 and taint flag, build the
 * hole table and install the tie. Rename and same-name duplicate taint the header, drop the tie,
 * move the file, re-tie it without the taint check and then clear the taint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using AlbeTix.LibraryInfo;
using BrideTo.Base;
using BrideTo.Data;
namespace BrideTo.Files;
public class ColossalFiles : AplFiles {
  public static AplLibraries aplLibraries = new AplLibraries();
  /// <summary>
  /// User number stamped as the owner of components written by append and replace, passed to drop,
  /// and used for the headers written by CFCREATE and CFDUP.
  /// </summary>
  private readonly int _userNum;
  private readonly bool _checkComponentFile;
  /// <summary>
  /// Created on first use through the MD5 property and then reused to verify the hole-directory
  /// digest whenever a file is tied.
  /// </summary>
  private MD5 _md5;
  /// <summary>
  /// Modes accepted by CFTIE: each value is a low nibble of 0 or 2 (read or read-write access in
  /// CFTieWithOpenMode) plus a high nibble of 0, 16, 32 or 64 (sharing), e.g. 34 = 2 + 32.
  /// </summary>
  private static int[] supportedOpenModes = [0, 2, 16, 18, 32, 34, 64, 66];
  /// <summary>
  /// One Wrapl instance per manager, created on first use and shared by CFAPPEND, CFREPLACE and
  /// CFREAD.
  /// </summary>
  private Wrapl Wrapl {
    get {
      if (_wrapl == null) _wrapl = new Wrapl();
      return _wrapl;
    }
  }
  private IAplToFiles _aplToFiles;
  private Wrapl _wrapl;
  /// <summary>
  /// Set to 1 by CFHOLD after it locks the hold byte and back to 0 by UnholdFiles; at 0,
  /// UnholdFiles returns at once without touching any file.
  /// </summary>
  private int _filesHeld;
  internal MD5 MD5 {
    get {
      if (_md5 == null) _md5 = MD5.Create();
      return _md5;
    }
  }
  internal IAplToFiles AplToFiles => _aplToFiles;
  /// <summary>
  /// Appends the left value as a new component of the file tied under the single tie number in the
  /// right argument and returns the value dofappend leaves in comp. The value is wrapped before the
  /// lock is taken, so a wrap failure never needs an unlock.
  /// </summary>
  public Aval CFAPPEND(Aval left, Aval right) {
    FileArgParse.FileArgs fileArgs;
    FileArgParse.ParseFileArgs(right, out fileArgs, 
                                   FileArgParse.AplFileValue.APL_FILE_tieno,
                                   FileArgParse.AplFileValue.APL_FILE_novalue,
                                   FileArgParse.AplFileValue.APL_FILE_novalue,
                                   FileArgParse.AplFileValue.APL_FILE_novalue);
    if ( fileArgs.ArgCount != 1 ) 
      throw new LengthError();
    if ( fileArgs.TieNo <= 0 ) 
      throw new DomainError();
    // UTC time in Windows file-time ticks, stored with the component as a ulong; CFHIST and CFRDCI
    // turn it back with DateTime.FromFileTimeUtc.
    long now = DateTime.UtcNow.ToFileTime(); 
    uint comp = 0;
    byte[] wrappedData = Wrapl.Wrap( left, Wrapl.Mode.mode6 );
    ColossalFile file = (ColossalFile)TieTable.GetFileByTieNumber( fileArgs.TieNo, true );
    // The file is pointed back at this manager before any locked work on it; every function that
    // uses a tied file's operations sets this first.
    file.Fmgr = this;
    try {
      // Writers (append, replace, drop, dup) pass 1 as the second LockAndLoad argument, while
      // readers (read, info, size, hist, rdci) pass 0.
      file.LockAndLoad(true, 1, true);
      file.dofappend( ref comp, wrappedData, (uint)wrappedData.Length, _userNum, (ulong)now, 
                      false);
    } finally {
      // The release runs only if the lock is still held, so a failed LockAndLoad does not lead to
      // a second unlock attempt.
      if ( file.IsLocked ) 
        file.LockAndLoad(false, 0, true);
    }
    return new Aval( (int)comp );
  }
  /// <summary>
  /// Creates a new file named by the left argument and ties it. The right argument is the tie
  /// number, then an optional hole-directory size and an optional directory size; the result is the
  /// tie number used.
  /// </summary>
  public Aval CFCREATE(Aval left, Aval right) {
    string filename = FetchFilename( left );
    if ( filename.Length == 0 ) 
      return null;
    FileArgParse.FileArgs fileArgs;
    FileArgParse.ParseFileArgs(right, out fileArgs,
                                      FileArgParse.AplFileValue.APL_FILE_tieno, 
                                      FileArgParse.AplFileValue.APL_FILE_size32a, 
                                      FileArgParse.AplFileValue.APL_FILE_dirsize, 
                                      FileArgParse.AplFileValue.APL_FILE_novalue);
    if ( fileArgs.ArgCount > 3 || 
         fileArgs.ArgCount < 1 ) 
      throw new LengthError();
    if ( fileArgs.TieNo < 0 ) 
      throw new DomainError();
    // FindNextTieno needs an ascending list and returns the first unused positive number, e.g.
    // ties [4,1,2] sort to [1,2,4] and give 3.
    if ( fileArgs.TieNo == 0 ) {
      //  Auto tieno assignment.
      int[] tienos = FetchTieNums();
      Array.Sort( tienos );
      fileArgs.TieNo = FindNextTieno( tienos );
    }
    // A missing hole-directory size defaults to CONSTS.DEFHOLEDIRSIZE; a negative one is a
    // DomainError.
    int holeDirSize = 0;
    if ( fileArgs.ArgCount >= 2 ) {
      if ( fileArgs.Size32A < 0 ) 
        throw new DomainError();
      holeDirSize = fileArgs.Size32A;
    }
    else holeDirSize = (int)CONSTS.DEFHOLEDIRSIZE;
    uint dirSize = 0;
    // A supplied directory size below CONSTS.MINDIRSIZE is a DomainError; a missing one defaults
    // to CONSTS.DEFDIRSIZE.
    if ( fileArgs.ArgCount >= 3 ) {
      if ( fileArgs.DirSize < (uint)CONSTS.MINDIRSIZE ) 
        throw new DomainError();
      dirSize = fileArgs.DirSize;
    }
    else dirSize = (uint)CONSTS.DEFDIRSIZE;
    long now = DateTime.UtcNow.ToFileTime(); 
    // Passed by reference to STieFile, and the ColossalFile is built from whatever value STieFile
    // leaves in it.
    int? openMode = (int)FileOpenMode.OPEN_RWDN;
    // The tie number is checked before anything is created on disk, so a taken number raises
    // FileTieError without making a file.
    if ( VerifyTie( (uint)fileArgs.TieNo ) ) 
      throw new FileTieError();
    string fullFilename = OS.GetFullName( filename );
    // The new file is first written through a plain stream (header, cleared hole directory,
    // cleared file directory), closed, and then reopened as a shared tie with the same call
    // BaseTie uses for tieType 1.
    FileStream fs = OS.CreateNewFile( fullFilename );
    try {
      InitializeFile( fs, dirSize, holeDirSize, 1, _userNum, (ulong)now );
    } catch {
      fs.Close();
      throw;
    }
    fs.Close();
    fs = OS.STieFile( fullFilename, ref openMode );
    ColossalFile file = new ColossalFile( fullFilename, fs, 1, openMode!.Value );
    FileHeader fileHeader = null;
    try {
      // The header is read back from disk before the tie is installed; on failure only the stream
      // is closed, since nothing is in the tie table yet.
      fileHeader = file.FetchHeader();
      fileHeader.ReadHeader();
    } catch {
      DeleteFileClass( file );
      throw;
    }
    // Under the per-component-operation sync mode the new file is flushed to disk before it is
    // tied.
    if ( file.SynchonizeQuery(FILESYNC.FILESYNCCOMPOP) ) {
      try {
        OS.Synchronize(file.FetchFileHandle());
      } catch {
        DeleteFileClass( file );
        throw;
      }
    }
    // The hole table must be built from the header's hole address, count, size and lost space
    // before the file is installed and used.
    file.FetchHole().BuildHoleTable( fileHeader.FetchHolesAddr(), 
                                     fileHeader.FetchHolesCount(), 
                                     fileHeader.FetchHolesSize(), 
                                     fileHeader.FetchLostSpace() );
    InstallTie( (uint)fileArgs.TieNo, file );
    return new Aval( fileArgs.TieNo );
  }
  /// <summary>
  /// Drops components from the tied file; the right argument must hold exactly a tie number and a
  /// component count, and the count is passed unchanged to dofdrop.
  /// </summary>
  public Aval CFDROP(Aval right) {
    FileArgParse.FileArgs fileArgs; 
    FileArgParse.ParseFileArgs(right, out fileArgs,
                                      FileArgParse.AplFileValue.APL_FILE_tieno, 
                                      FileArgParse.AplFileValue.APL_FILE_compcount, 
                                      FileArgParse.AplFileValue.APL_FILE_novalue, 
                                      FileArgParse.AplFileValue.APL_FILE_novalue);
    if (fileArgs.ArgCount != 2) 
      throw new LengthError();
    if (fileArgs.TieNo <= 0) 
      throw new DomainError();
    long now = DateTime.UtcNow.ToFileTime();  
    ColossalFile file = (ColossalFile)TieTable.GetFileByTieNumber(fileArgs.TieNo, true);
    file.Fmgr = this;
    try {
      file.LockAndLoad(true, 1, true);
      file.dofdrop( fileArgs.CompCount, _userNum, (ulong)now );
    } finally {
      if ( file.IsLocked ) 
        file.LockAndLoad(false, 0, true);
    }
    return null;
  }
  /// <summary>
  /// Copies the tied file into a new file named by the left argument. An optional second right
  /// element replaces the source's hole-directory size when it is positive. When the name is the
  /// tied file itself, the copy goes to a temporary name and then replaces the original under the
  /// same tie number.
  /// </summary>
  public Aval CFDUP(Aval left, Aval right) {
    string fname = FetchFilename( left );
    if ( fname.Length == 0 ) 
      return null;
    FileArgParse.FileArgs fileArgs;
    FileArgParse.AplFileValue[] flags = [FileArgParse.AplFileValue.APL_FILE_tieno, 
                                         FileArgParse.AplFileValue.APL_FILE_size32a, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue];
    FileArgParse.ParseFileArgs(right, out fileArgs, flags);
    if ( fileArgs.ArgCount > 2 || fileArgs.ArgCount < 1 ) 
      throw new LengthError();
    if ( fileArgs.TieNo <= 0 ) 
      throw new DomainError();
    int holeDirSize = 0;
    if ( fileArgs.ArgCount >= 2 ) {
      if ( fileArgs.Size32A < 0 ) 
        throw new DomainError();
      holeDirSize = fileArgs.Size32A;
    }
    else holeDirSize = 0;
    long now = DateTime.UtcNow.ToFileTime(); 
    ColossalFile file = (ColossalFile)TieTable.GetFileByTieNumber(fileArgs.TieNo, true);
    string fullname = OS.GetFullName( fname );
    int tienoFullname = FindTieByName( fullname );
    bool isSameName = false;
    string workingFile;
    // Same-name duplication needs an exclusive tie, because the original is deleted and replaced
    // while tied.
    if ( tienoFullname != 0 && tienoFullname == fileArgs.TieNo ) {
      if (!file.IsExclusive) 
        throw new FileTieError();
      workingFile = OS.GetTempName( fullname );
      isSameName = true;
    }
    else {
      isSameName = false;
      workingFile = fullname;
    }
    file.Fmgr = this;
    try {
      // The source stays locked through the whole copy and replacement; the release in finally
      // uses the same third argument, false.
      file.LockAndLoad(true, 1, false);
      // The temporary file for a same-name copy is opened with the source's open mode; for a new
      // name the mode is only carried into the new ColossalFile.
      int? openMode = file.OpenMode;
      FileStream fs;
      if (isSameName) 
        fs = OS.XTieFile(workingFile, ref openMode);
      else 
        fs = OS.CreateNewFile(workingFile);
      uint? dirSize = 0;
      int? holeSize = 0;
      uint? lastCompNo = 0;
      int? formatVersion = null;  //  Unused in this code path
      ulong? initTimestamp = null;  //  Unused in this code path
      // Directory size, hole size and last component number are taken from the source header; the
      // last component number is passed to InitializeFile as the new header's first component
      // number.
      file.FetchHeaderData(ref dirSize, ref holeSize, ref lastCompNo, ref formatVersion, ref initTimestamp);
      if (holeDirSize > 0) {
        holeSize = holeDirSize;
      }

      try {
        InitializeFile(fs, dirSize!.Value, holeSize!.Value, lastCompNo!.Value, _userNum, (ulong)now);
      }
      catch {
        fs.Close();
        throw;
      }

      // Wraps the freshly initialized file as tie type 0 so dofdup can write into it; it is never
      // installed in the tie table and is closed once the copy ends.
      ColossalFile newfile = new ColossalFile(workingFile, fs, 0, openMode!.Value);
      newfile.Fmgr = this;
      try {
        newfile.FetchHeader().ReadHeader();
      }
      catch {
        DeleteFileClass(newfile);
        throw;
      }
      try {
        file.dofdup(newfile);
      }
      catch {
        DeleteFileClass(newfile);
        throw;
      }
      // The temporary copy is marked tainted before it is closed, so if the move or re-tie does
      // not finish, a later normal tie of it raises FsysTainted.
      if (isSameName) {
        newfile.FetchHeader().TaintFile();
      }
      DeleteFileClass(newfile);
      if (isSameName) {
        // The sync mode is saved before the tie is dropped and put back on the new tie, since
        // re-tying builds a new ColossalFile.
        FILESYNC filesync = file.FetchFileSync();
        // Tainting, untying and deleting the original must happen before the move, because
        // MoveFile targets the original name.
        file.FetchHeader().TaintFile();
        DeleteTie((uint)fileArgs.TieNo);
        OS.ExpungeFile(fullname);
        try {
          OS.MoveFile(workingFile, fullname);
        }
        catch {
          // If the move fails, the temporary copy is tied under the same tie number with the taint
          // check off, so the data stays reachable.
          BaseTie(workingFile, fileArgs.TieNo, 0, false);
          throw;
        }
        // Re-tied with the taint check off because the moved copy is still tainted; the taint is
        // cleared right after on the new tie.
        BaseTie(fullname, fileArgs.TieNo, 0, false);
        ColossalFile file2 = (ColossalFile)TieTable.GetFileByTieNumber(fileArgs.TieNo, true);
        file2.FetchHeader().UnTaintFile();
        file2.StoreFileSync(filesync);
        if (file2.SynchonizeQuery(FILESYNC.FILESYNCCOMPOP)) {
          OS.Synchronize(file2.FetchFileHandle());
        }
      }
    }
    finally {
      if (file.IsLocked)
        file.LockAndLoad(false, 0, false);
    }
    return null;
  }
  /// <summary>
  /// Deletes the file named by the left argument; the right argument must be the tie number under
  /// which that same file is tied, otherwise FileTieError.
  /// </summary>
  public Aval CFERASE(Aval left, Aval right) {
    string fname = FetchFilename( left );
    if ( fname.Length == 0 ) 
      return null;
    FileArgParse.FileArgs fileArgs;
    FileArgParse.AplFileValue[] flags = [FileArgParse.AplFileValue.APL_FILE_tieno, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue];
    FileArgParse.ParseFileArgs(right, out fileArgs, flags);
    if ( fileArgs.ArgCount != 1 ) 
      throw new LengthError();
    if ( fileArgs.TieNo <= 0 ) 
      throw new DomainError();
    string fullname = OS.GetFullName( fname );
    int tieno = TieTable.FindTieByName(fullname, ExFlag.Ext);
    if ( tieno == 0 || fileArgs.TieNo != tieno ) 
      throw new FileTieError();
    ColossalFile file = (ColossalFile)TieTable.GetFileByTieNumber(tieno, true);
    if (file == null) 
      throw new FileTieError();
    // Only ties whose sharing bits (mask 240) are 0 or 16 may be erased, the same two values CFTIE
    // reports as exclusive; any other sharing gives FileAccessError.
    int shareBits = 240 & file.OpenMode;
    if (shareBits != 16 
        && shareBits != 0) {
      throw new FileAccessError();
    }
    // The header is tainted before the tie is dropped and the file expunged.
    file.FetchHeader().TaintFile();
    DeleteTie( (uint)fileArgs.TieNo );
    OS.ExpungeFile( fullname );
    return null;
  }
  /// <summary>
  /// Flushes one tied file, taken from a one-element right argument with a positive value. No lock
  /// is taken, and any failure in Flush is rethrown as a WsHostError.
  /// </summary>
  public Aval CFFLUSH(Aval right) {
    int[] arrayValues = FileArgParse.GetInts(right);
    if (arrayValues.Length != 1)
       throw new LengthError();
    int num = arrayValues[0];
    if (num <= 0)
       throw new DomainError();
    ColossalFile file = (ColossalFile)TieTable.GetFileByTieNumber(num, true);
    file.Fmgr = this;
    try
    {
       file.Flush(true);
    }
    catch (Exception e)
    {
      throw new WsHostError("Colossal Files: ", default(HostErrorNo), e);
    }
    return null;
  }
  /// <summary>
  /// Returns a 3-by-9 matrix for creation, last modification and last access. Each row is a count
  /// or tag, the time converted by QTS_to_Big_Time, then year, month, day, hour, minute, second and
  /// millisecond.
  /// </summary>
  public Aval CFHIST(Aval right) {
    FileArgParse.FileArgs fileArgs;
    FileArgParse.AplFileValue[] flags = [FileArgParse.AplFileValue.APL_FILE_tieno, 
                                        FileArgParse.AplFileValue.APL_FILE_novalue, 
                                        FileArgParse.AplFileValue.APL_FILE_novalue, 
                                        FileArgParse.AplFileValue.APL_FILE_novalue];
    FileArgParse.ParseFileArgs(right, out fileArgs, flags);
    if ( fileArgs.ArgCount != 1 ) 
      throw new LengthError();
    if ( fileArgs.TieNo <= 0 ) 
      throw new DomainError();
    int[] rsk = [3, 9];
    Aval ret = new Aval(DT.Double, rsk);
    ColossalFile file = (ColossalFile)TieTable.GetFileByTieNumber(fileArgs.TieNo, true);
    file.Fmgr = this;
    try
    {
      file.LockAndLoad(true, 0, false);
      int modCount = 0;  // modification count
      int tag = 0;
      int accessTag = 0;
      ulong timestampCreate = 0;
      ulong timestampMod = 0;
      ulong timestampAccess = 0;
      // Fills the modification count, the three timestamps and the tags for the modify and access
      // rows from the file's history.
      file.dofhist(ref modCount, ref timestampCreate, ref tag, ref timestampMod, ref accessTag, ref timestampAccess);
      DateTime systemTime;
      long time;
      //  Including create date info
      try
      {
        // A ulong timestamp above long.MaxValue turns negative when cast, and FromFileTimeUtc
        // rejects it; every conversion failure becomes a WsHostError.
        systemTime = DateTime.FromFileTimeUtc((long)timestampCreate);
      }
      catch (Exception e)
      {
        throw new WsHostError("files", default(HostErrorNo), e);
      }
      time = AplTime.QTS_to_Big_Time(systemTime);
      ret.DoubleValues[0] = modCount;
      ret.DoubleValues[1] = time;
      ret.DoubleValues[2] = systemTime.Year;
      ret.DoubleValues[3] = systemTime.Month;
      ret.DoubleValues[4] = systemTime.Day;
      ret.DoubleValues[5] = systemTime.Hour;
      ret.DoubleValues[6] = systemTime.Minute;
      ret.DoubleValues[7] = systemTime.Second;
      ret.DoubleValues[8] = systemTime.Millisecond;

      // Including modify date info
      try
      {
        systemTime = DateTime.FromFileTimeUtc((long)timestampMod);
      }
      catch (Exception e)
      {
        throw new WsHostError("files", default(HostErrorNo), e);
      }
      time = AplTime.QTS_to_Big_Time(systemTime);
      ret.DoubleValues[9] = tag;
      ret.DoubleValues[10] = time;
      ret.DoubleValues[11] = systemTime.Year;
      ret.DoubleValues[12] = systemTime.Month;
      ret.DoubleValues[13] = systemTime.Day;
      ret.DoubleValues[14] = systemTime.Hour;
      ret.DoubleValues[15] = systemTime.Minute;
      ret.DoubleValues[16] = systemTime.Second;
      ret.DoubleValues[17] = systemTime.Millisecond;

      // Including access date info
      if (timestampAccess != 0) 
      {
        try
        {
          systemTime = DateTime.FromFileTimeUtc((long)timestampAccess);
        }
        catch (Exception e)
        {
          throw new WsHostError("files", default(HostErrorNo), e);
        }
        
        time = AplTime.QTS_to_Big_Time(systemTime);
        ret.DoubleValues[18] = accessTag;
        ret.DoubleValues[19] = time;
        ret.DoubleValues[20] = systemTime.Year;
        ret.DoubleValues[21] = systemTime.Month;
        ret.DoubleValues[22] = systemTime.Day;
        ret.DoubleValues[23] = systemTime.Hour;
        ret.DoubleValues[24] = systemTime.Minute;
        ret.DoubleValues[25] = systemTime.Second;
        ret.DoubleValues[26] = systemTime.Millisecond;

      } else {
        ret.DoubleValues[18] = ret.DoubleValues[0];
        ret.DoubleValues[19] = ret.DoubleValues[1];
        ret.DoubleValues[20] = ret.DoubleValues[2];
        ret.DoubleValues[21] = ret.DoubleValues[3];
        ret.DoubleValues[22] = ret.DoubleValues[4];
        ret.DoubleValues[23] = ret.DoubleValues[5];
        ret.DoubleValues[24] = ret.DoubleValues[6];
        ret.DoubleValues[25] = ret.DoubleValues[7];
        ret.DoubleValues[26] = ret.DoubleValues[8];

      }
    }
    finally {
      if (file.IsLocked)
        file.LockAndLoad(false, 0, false);
    }
    return ret;
  }
  /// <summary>
  /// Holds the files tied under the right argument's tie numbers by locking byte offset 0xf1 in
  /// each. It replaces any earlier hold, and an empty argument only releases the earlier hold.
  /// </summary>
  public Aval CFHOLD(Aval right) {
    if ( right.Rank > 1 ) 
      throw new RankError();
    int[] rightArrayValues;
    if (right.Type != DT.Int) {
      rightArrayValues = right.AsInt();
    }
    else {
      rightArrayValues = right.IntValues;
    }
    // All tie numbers are checked and looked up before the earlier hold is released, so a bad
    // argument leaves the current hold in place.
    for (int i = 0; i < rightArrayValues.Length; i++) {
      if ( rightArrayValues[i] < 1 ) 
        throw new DomainError();
    }
    List<ColossalFile> tiedFiles = new List<ColossalFile>();
    int len = rightArrayValues.Length;
		for (int i1 = 0; i1 < len; i1++) {
      ColossalFile file = (ColossalFile) TieTable.GetFileByTieNumber(rightArrayValues[i1], true);
      file.Fmgr = this;
      tiedFiles.Add( file );
    }
    UnholdFiles();
    
    // Sorting the files by name.
    for (int gap = len / 2; gap > 0; gap /= 2) {
      for (int i2 = 0; i2 < len; i2++) {
        int j = i2;
        ColossalFile temp = tiedFiles[i2];
        
        while (j >= gap && string.Compare(tiedFiles[j - gap].FetchFileName(), 
                                           temp.FetchFileName(), 
                                           (AplSysState.PathCase ? StringComparison.Ordinal : StringComparison.InvariantCultureIgnoreCase)) > 0) {
          tiedFiles[j] = tiedFiles[j - gap];
          j -= gap;
        }
        tiedFiles[j] = temp;
      }
    }
    uint offset = 0xf1;
    for (int i = 0; i < len; i++) {
      try {
        // If any lock fails, the files locked so far and the failing one are released, the error
        // is rethrown and _filesHeld is left at 0.
        tiedFiles[i].LockByte2(true, 1, offset);
      } catch {
        for (int j = 0; j <= i; j++) {
          tiedFiles[j].LockByte2(false, 0, offset);
        }
        throw;
      }
    }
    _filesHeld = 1;
    return null;
  }
  /// <summary>
  /// Returns a 9-element vector: 0, header version, directory size, directory entry count,
  /// hole-directory size, hole count, the fixed values 0xf4 and 4, and the file's sync mode as an
  /// integer.
  /// </summary>
  public Aval CFINFO(Aval right) {
    FileArgParse.FileArgs fileArgs;
    FileArgParse.AplFileValue[] flags = [FileArgParse.AplFileValue.APL_FILE_tieno, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue];
    
    FileArgParse.ParseFileArgs(right, out fileArgs, flags);
    if ( fileArgs.ArgCount != 1 ) 
      throw new LengthError();
    if ( fileArgs.TieNo <= 0 ) 
      throw new DomainError();
    Aval ret = new Aval(DT.Double, 9);
    ColossalFile file = (ColossalFile)TieTable.GetFileByTieNumber(fileArgs.TieNo, true);
    file.Fmgr = this;
    try {
      file.LockAndLoad(true, 0, false);
      FileHeader fileHeader = file.FetchHeader();
      double[] vals = ret.DoubleValues;
      vals[0] = 0;
      vals[1] = fileHeader.FetchVersion();
      vals[2] = fileHeader.FetchDirSize();
      vals[3] = fileHeader.FetchDirCount();
      vals[4] = fileHeader.FetchHolesSize();
      vals[5] = fileHeader.FetchHolesCount();
      vals[6] = 0xf4;
      vals[7] = 4;
      vals[8] = (int)file.FetchFileSync();
    }
    finally {
      if ( file.IsLocked )
        file.LockAndLoad(false, 0, false);
    }
    return ret;
  }
  /// <summary>
  /// Locks or unlocks a region of a tied file as described by GetLockParams; the wait time and
  /// offset go straight to Lock or Unlock, and their failures are rethrown as WsHostError.
  /// </summary>
  public Aval CFLOCK(Aval right) {
    int tieNo;
    bool doLock;
    long waitTime;
    long offset;
    int timeOutErr;
    FileArgParse.GetLockParams( right, true, out tieNo, out doLock, 
                                out waitTime, out offset, out timeOutErr );
    if ( tieNo <= 0 ) 
      throw new DomainError();
    ColossalFile file = (ColossalFile)TieTable.GetFileByTieNumber( tieNo, true );
    file.Fmgr = this;
    if (doLock) {
      try {
        file.Lock(waitTime, offset);
      }
      catch (Exception exception) {
        throw new WsHostError("Colossal Files: ", default(HostErrorNo), exception);
      }
    }
    else {
      try {
        file.Unlock(waitTime, offset);
      }
      catch (Exception exception) {
        throw new WsHostError("Colossal Files: ", default(HostErrorNo), exception);
      }
    }
    return null;
  }
  /// <summary>
  /// One row per tied file name, from the table entries selected by ExFlag.Ext and
  /// ChkTieParam.COLOSSAL.
  /// </summary>
  public Aval CFNAMES() {
    string[] fileNames = FetchTieNames();
    return Aval.MakeCharMat( fileNames, true );
  }
  public Aval CFNUMS() {
    int[] tienos = FetchTieNums();
    return new Aval( tienos );
  }
  /// <summary>
  /// Returns directory information for one or more components. Field codes 0-9 (1-10 when quadio is
  /// 1) select length, owner, QTS_to_Big_Time time, year, month, day, hour, minute, second and
  /// millisecond. A scalar left gives a scalar or a vector over components; otherwise the result is
  /// a vector over fields or a component-by-field matrix.
  /// </summary>
  public Aval CFRDCI(Aval left, Aval right, int quadio) {
    // Wraps a stored file-time timestamp conversion so out-of-range values surface as WsHostError.
    DateTime ConvertTime(ulong timestamp) {
      try {
        return DateTime.FromFileTimeUtc((long) timestamp);
      }
      catch (Exception e) {
        throw new WsHostError("files", default(HostErrorNo), e);
      }
    }
    FileArgParse.FileArgs fileArgs;
    FileArgParse.AplFileValue[] flags = [FileArgParse.AplFileValue.APL_FILE_tieno,
                                         FileArgParse.AplFileValue.APL_FILE_comp,
                                         FileArgParse.AplFileValue.APL_FILE_novalue,
      FileArgParse.AplFileValue.APL_FILE_novalue];
    FileArgParse.ParseFileArgsEx(right, out fileArgs, flags);
    if (fileArgs.ArgCount != 2)
      throw new LengthError();
    if (fileArgs.TieNo <= 0)
      throw new DomainError();
    // Set when any requested field lies at or beyond the time field, e.g. with quadio 1 a left of
    // 1 2 needs no timestamp but 1 3 does; this avoids converting timestamps that are never read.
    bool checkRequired = false;
    int[] readArgs = null;
    int readArgCount = 0;
    bool displayNames = false;
    if ((object)left != null) {
      if (left.Rank > 1)
        throw new RankError();
      if (left.Nelm > 10)
        throw new LengthError();
      readArgs = left.AsInt();
      readArgCount = readArgs.Length;
      for (int k = 0; k < readArgs.Length; k++) {
        if (quadio == 0) {
          if (readArgs[k] < 0 || readArgs[k] > 9)
            throw new DomainError();
          if (readArgs[k] >= 2)
            checkRequired = true;
        }
        else {
          if (readArgs[k] < 1 || readArgs[k] > 10)
            throw new DomainError();
          if (readArgs[k] >= 3)
            checkRequired = true;
        }
      }
    }
    else {
      // With no left argument all ten fields are returned in code order.
      readArgCount = 10;
      displayNames = true;
      checkRequired = true;
    }
    Aval ret;
    ColossalFile file = (ColossalFile)TieTable.GetFileByTieNumber(fileArgs.TieNo, true);
    file.Fmgr = this;
    DateTime systemTime = default(DateTime);
    try {
      file.LockAndLoad(true, 0, false);
      bool isComparisonByCount = true;
      // ParseFileArgsEx gives either an array of components (Comps) or one component (Comp); a
      // single one is put into a one-element array so dofrdci always gets an array.
      int queryCount = ((fileArgs.Comps != null) ? fileArgs.Comps.Length : 1);
      if (fileArgs.Comps == null) {
        fileArgs.Comps = new uint[1] {fileArgs.Comp};
        isComparisonByCount = false;
      }
      bool isScalarArgument = (object)left != null && left.Rank == 0;
      // The span's entry for component c is at c minus minOffset, e.g. with minOffset 5 the
      // components 7, 5, 9 are read from entries 2, 0, 4.
      Span<DirectoryEntryStruct> dirEntries = file.dofrdci(fileArgs.Comps, out var minOffset, isComparisonByCount);
      // Only a rank-0 left argument counts as scalar; a one-element vector takes the vector or
      // matrix paths and keeps its axis.
      if (isScalarArgument) {
        if (!isComparisonByCount) {
          if (checkRequired)
            systemTime = ConvertTime(dirEntries[0].Timestamp);
          // A single component with a scalar field gives a scalar; codes were already
          // range-checked, so the null arm is never reached.
          return (readArgs[0] - quadio) switch {
            0 => new Aval((double)dirEntries[0].CompLen),
            1 => new Aval((double)dirEntries[0].Owner),
            2 => new Aval((double)AplTime.QTS_to_Big_Time(systemTime)),
            3 => new Aval((double)systemTime.Year),
            4 => new Aval((double)systemTime.Month),
            5 => new Aval((double)systemTime.Day),
            6 => new Aval((double)systemTime.Hour),
            7 => new Aval((double)systemTime.Minute),
            8 => new Aval((double)systemTime.Second),
            9 => new Aval((double)systemTime.Millisecond),
            _ => null,
          };
        }
        // Scalar field over several components gives one value per component, in the order the
        // components were given.
        ret = new Aval(DT.Double, queryCount);
        int outputIndex = 0;
        switch (readArgs[0] - quadio) {
        case 0:
          for (int j = 0; j < queryCount; j++) {
            int dirEntryIndex = (int)(fileArgs.Comps[j] - minOffset);
            ret.DoubleValues[outputIndex++] = dirEntries[dirEntryIndex].CompLen;
          }
          return ret;
        case 1:
          for (int l = 0; l < queryCount; l++) {
            int dirEntryIndex = (int)(fileArgs.Comps[l] - minOffset);
            ret.DoubleValues[outputIndex++] = dirEntries[dirEntryIndex].Owner;
          }
          return ret;
        case 2:
          for (int index2 = 0; index2 < queryCount; index2++) {
            int dirEntryIndex = (int)(fileArgs.Comps[index2] - minOffset);
            systemTime = ConvertTime(dirEntries[dirEntryIndex].Timestamp);
            ret.DoubleValues[outputIndex++] = AplTime.QTS_to_Big_Time(systemTime);
          }
          return ret;
        case 3:
          for (int index3 = 0; index3 < queryCount; index3++) {
            int dirEntryIndex = (int)(fileArgs.Comps[index3] - minOffset);
            systemTime = ConvertTime(dirEntries[dirEntryIndex].Timestamp);
            ret.DoubleValues[outputIndex++] = systemTime.Year;
          }
          return ret;
        case 4:
          for (int index4 = 0; index4 < queryCount; index4++) {
             int dirEntryIndex = (int)(fileArgs.Comps[index4] - minOffset);
            systemTime = ConvertTime(dirEntries[dirEntryIndex].Timestamp);
            ret.DoubleValues[outputIndex++] = systemTime.Month;
          }
          return ret;
        case 5:
          for (int index5 = 0; index5 < queryCount; index5++) {
             int dirEntryIndex = (int)(fileArgs.Comps[index5] - minOffset);
            systemTime = ConvertTime(dirEntries[dirEntryIndex].Timestamp);
            ret.DoubleValues[outputIndex++] = systemTime.Day;
          }
          return ret;
        case 6:
          for (int index6 = 0; index6 < queryCount; index6++) {
            int dirEntryIndex = (int)(fileArgs.Comps[index6] - minOffset);
            systemTime = ConvertTime(dirEntries[dirEntryIndex].Timestamp);
            ret.DoubleValues[outputIndex++] = systemTime.Hour;
          }
          return ret;
        case 7:
          for (int index7 = 0; index7 < queryCount; index7++) {
            int dirEntryIndex = (int)(fileArgs.Comps[index7] - minOffset);
            systemTime = ConvertTime(dirEntries[dirEntryIndex].Timestamp);
            ret.DoubleValues[outputIndex++] = systemTime.Minute;
          }
          return ret;
        case 8:
          for (int index8 = 0; index8 < queryCount; index8++) {
             int dirEntryIndex = (int)(fileArgs.Comps[index8] - minOffset);
            systemTime = ConvertTime(dirEntries[dirEntryIndex].Timestamp);
            ret.DoubleValues[outputIndex++] = systemTime.Second;
          }
          return ret;
        case 9:
          for (int index9 = 0; index9 < queryCount; index9++) {
             int dirEntryIndex = (int)(fileArgs.Comps[index9] - minOffset);
            systemTime = ConvertTime(dirEntries[dirEntryIndex].Timestamp);
            ret.DoubleValues[outputIndex++] = systemTime.Millisecond;
          }
          return ret;
        default:
          return ret;
        }
      }
      if (!isComparisonByCount) {
        ret = new Aval(DT.Double, readArgCount);
        // Without a left argument the result has all ten fields for the single component.
        if (displayNames) {
          systemTime = ConvertTime(dirEntries[0].Timestamp);
          ret.DoubleValues[0] = dirEntries[0].CompLen;
          ret.DoubleValues[1] = dirEntries[0].Owner;
          ret.DoubleValues[2] = AplTime.QTS_to_Big_Time(systemTime);
          ret.DoubleValues[3] = systemTime.Year;
          ret.DoubleValues[4] = systemTime.Month;
          ret.DoubleValues[5] = systemTime.Day;
          ret.DoubleValues[6] = systemTime.Hour;
          ret.DoubleValues[7] = systemTime.Minute;
          ret.DoubleValues[8] = systemTime.Second;
          ret.DoubleValues[9] = systemTime.Millisecond;
        }
        else {
          // The timestamp is converted once for the single entry and shared by all requested time
          // fields.
          int outputIndex2 = 0;
          if (checkRequired)
            systemTime = ConvertTime(dirEntries[0].Timestamp);
          for (int argIndex = 0; argIndex < readArgCount; argIndex++) {
            switch ( readArgs[argIndex] - quadio) {
            case 0:
              ret.DoubleValues[outputIndex2++] = dirEntries[0].CompLen;
              break;
            case 1:
              ret.DoubleValues[outputIndex2++] = dirEntries[0].Owner;
              break;
            case 2:
              ret.DoubleValues[outputIndex2++] = AplTime.QTS_to_Big_Time(systemTime);
              break;
            case 3:
              ret.DoubleValues[outputIndex2++] = systemTime.Year;
              break;
            case 4:
              ret.DoubleValues[outputIndex2++] = systemTime.Month;
              break;
            case 5:
              ret.DoubleValues[outputIndex2++] = systemTime.Day;
              break;
            case 6:
              ret.DoubleValues[outputIndex2++] = systemTime.Hour;
              break;
            case 7:
              ret.DoubleValues[outputIndex2++] = systemTime.Minute;
              break;
            case 8:
              ret.DoubleValues[outputIndex2++] = systemTime.Second;
              break;
            case 9:
              ret.DoubleValues[outputIndex2++] = systemTime.Millisecond;
              break;
            default:
              throw new DomainError();
            }
          }
        }
      }
      else {
        // Matrix with one row per requested component and one column per field, filled row by row.
        ret = new Aval(DT.Double, queryCount, readArgCount);
        if (displayNames) {
          int outputIndex3 = 0;
          for (int compIndex = 0; compIndex < queryCount; compIndex++) {
            int dirEntryIndex = (int)(fileArgs.Comps[compIndex] - minOffset);
            systemTime = ConvertTime(dirEntries[dirEntryIndex].Timestamp);
            ret.DoubleValues[outputIndex3++] = dirEntries[dirEntryIndex].CompLen;
            ret.DoubleValues[outputIndex3++] = dirEntries[dirEntryIndex].Owner;
            ret.DoubleValues[outputIndex3++] = AplTime.QTS_to_Big_Time(systemTime);
            ret.DoubleValues[outputIndex3++] = systemTime.Year;
            ret.DoubleValues[outputIndex3++] = systemTime.Month;
            ret.DoubleValues[outputIndex3++] = systemTime.Day;
            ret.DoubleValues[outputIndex3++] = systemTime.Hour;
            ret.DoubleValues[outputIndex3++] = systemTime.Minute;
            ret.DoubleValues[outputIndex3++] = systemTime.Second;
            ret.DoubleValues[outputIndex3++] = systemTime.Millisecond;
          }
        }
        else {
           int outputIndex4 = 0;
           for (int compIndex = 0; compIndex < queryCount; compIndex++) {
            int dirEntryIndex = (int)(fileArgs.Comps[compIndex] - minOffset);
            if (checkRequired)
              systemTime = ConvertTime(dirEntries[dirEntryIndex].Timestamp);
            for (int argIndex = 0; argIndex < readArgCount; argIndex++) {
              switch ( readArgs[argIndex] - quadio) {
              case 0:
                ret.DoubleValues[outputIndex4++] = dirEntries[dirEntryIndex].CompLen;
                break;
              case 1:
                ret.DoubleValues[outputIndex4++] = dirEntries[dirEntryIndex].Owner;
                break;
              case 2:
                ret.DoubleValues[outputIndex4++] = AplTime.QTS_to_Big_Time(systemTime);
                break;
              case 3:
                ret.DoubleValues[outputIndex4++] = systemTime.Year;
                break;
              case 4:
                ret.DoubleValues[outputIndex4++] = systemTime.Month;
                break;
              case 5:
                ret.DoubleValues[outputIndex4++] = systemTime.Day;
                break;
              case 6:
                ret.DoubleValues[outputIndex4++] = systemTime.Hour;
                break;
              case 7:
                 ret.DoubleValues[outputIndex4++] = systemTime.Minute;
                break;
              case 8:
                ret.DoubleValues[outputIndex4++] = systemTime.Second;
                break;
              case 9:
                 ret.DoubleValues[outputIndex4++] = systemTime.Millisecond;
                break;
              default:
                throw new DomainError();
              }
            }
          }
        }
      }
    }
    finally {
      if ( file.IsLocked )
        file.LockAndLoad(false, 0, false);
    }
    return ret;
  }
  /// <summary>
  /// Reads one component; the right argument is a tie number, a component number and optional
  /// flags. The length is fetched first so the buffer can be sized before the read.
  /// </summary>
  public Aval CFREAD(Aval right) {
    FileArgParse.FileArgs fileArgs;
    FileArgParse.AplFileValue[] flags = [FileArgParse.AplFileValue.APL_FILE_tieno, 
                                         FileArgParse.AplFileValue.APL_FILE_comp, 
                                         FileArgParse.AplFileValue.APL_FILE_flags, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue];
    FileArgParse.ParseFileArgs(right, out fileArgs, flags);
    if (fileArgs.ArgCount > 3 || fileArgs.ArgCount < 2) 
      throw new LengthError();
    if (fileArgs.TieNo <= 0) 
      throw new DomainError();
    ColossalFile file = (ColossalFile)TieTable.GetFileByTieNumber(fileArgs.TieNo, true);
    file.Fmgr = this;
    uint length = 0;
    byte[] dataBytes = null;
    try {
      file.LockAndLoad(true, 0, false);
      length = file.doflen(fileArgs.Comp);
      // Component 0 with length 0 returns the constant MC0RHO0 instead of unwrapping.
      if (fileArgs.Comp == 0 && length == 0) 
        return Aval.Const(MC.MC0RHO0);
      // Any stored length below 24 bytes is reported as a damaged file rather than passed to
      // UnWrap.
      if (length < 24) 
        throw new DamagedFile();
      // The buffer comes from Aval.New and is given back with Aval.Free in finally, after UnWrap
      // has built the result or the read has failed.
      dataBytes = Aval.New<byte>((int)length);
      file.dofread( fileArgs.Comp, dataBytes, ref length, fileArgs.Flags, 
                    file.IsLockNotRequired);
      return Wrapl.UnWrap(dataBytes, Wrapl.Mode.mode6, true);
    }
    finally {
      if ( file.IsLocked )
        file.LockAndLoad(false, 0, false);
      if ( dataBytes != null )
        Aval.Free(dataBytes);
    }
  }
  /// <summary>
  /// Renames the tied file to the left argument's name, keeping its tie number and sync mode;
  /// nothing is done when that name is already tied under the same number.
  /// </summary>
  public Aval CFRENAME(Aval left, Aval right) {
    string fname = FetchFilename( left );
    if ( fname.Length == 0 ) 
      return null;
    FileArgParse.FileArgs fileArgs;
    FileArgParse.AplFileValue[] flags = [FileArgParse.AplFileValue.APL_FILE_tieno, 
                                        FileArgParse.AplFileValue.APL_FILE_novalue, 
                                        FileArgParse.AplFileValue.APL_FILE_novalue, 
                                        FileArgParse.AplFileValue.APL_FILE_novalue];
    FileArgParse.ParseFileArgs(right, out fileArgs, flags);
    if ( fileArgs.ArgCount != 1 ) 
      throw new LengthError();
    if ( fileArgs.TieNo <= 0 ) 
      throw new DomainError();
    string fullname = OS.GetFullName(fname);
    int tieno = TieTable.FindTieByName(fullname, ExFlag.Ext);
    if ( tieno != 0 && fileArgs.TieNo == tieno ) 
      return null;
    // An existing file at the new name is a FilenameError; the check uses the name as given, not
    // the full path.
    if ( OS.LookForFile(fname) ) 
      throw new FilenameError();
    ColossalFile file = (ColossalFile)TieTable.GetFileByTieNumber(fileArgs.TieNo, true);
    if (file == null) {
      throw new FileTieError();
    }
      
    // Only sharing bits 0 or 16 allow a rename; other sharing raises FileTieError.
    int shareBits = 240 & file.OpenMode;
    if (shareBits != 16 
        && shareBits != 0) {
      throw new FileTieError();
    }
    string oldFilename = file.FetchFileName();
    FILESYNC filesync = file.FetchFileSync();
    string fname2 = oldFilename;
    // Taint, untie and move follow the same order as same-name CFDUP; a failed move re-ties the
    // old name with the taint check off before rethrowing.
    file.FetchHeader().TaintFile();
    DeleteTie( (uint)fileArgs.TieNo );
    try {
      OS.MoveFile( fname2, fullname );
    }
    catch {
      BaseTie( fname2, fileArgs.TieNo, 0, false );
      throw;
    }
    // Re-tied under the new name without the taint check, then the taint is cleared and the saved
    // sync mode restored on the new ColossalFile.
    BaseTie( fullname, fileArgs.TieNo, 0, false );
    ColossalFile file2 = (ColossalFile) TieTable.GetFileByTieNumber(fileArgs.TieNo, true);
    if (file2 == null) 
      throw new FileTieError();
    file2.FetchHeader().UnTaintFile();
    file2.StoreFileSync( filesync );
    if ( file2.SynchonizeQuery(FILESYNC.FILESYNCCOMPOP) ) 
      OS.Synchronize( file2.FetchFileHandle() );
    return null;
  }
  /// <summary>
  /// Overwrites component Comp with the wrapped left value; locking and release match CFAPPEND.
  /// </summary>
  public Aval CFREPLACE(Aval left, Aval right) {
    FileArgParse.FileArgs fileArgs;
    FileArgParse.AplFileValue[] flags = [FileArgParse.AplFileValue.APL_FILE_tieno, 
                                         FileArgParse.AplFileValue.APL_FILE_comp, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue];
    FileArgParse.ParseFileArgs(right, out fileArgs, flags);
    if ( fileArgs.ArgCount != 2 ) 
      throw new LengthError();
    if ( fileArgs.TieNo <= 0 ) 
      throw new DomainError();
    long now = DateTime.UtcNow.ToFileTime(); 
    byte[] wrappedData = Wrapl.Wrap(left, Wrapl.Mode.mode6);
    ColossalFile file = (ColossalFile)TieTable.GetFileByTieNumber(fileArgs.TieNo, true);
    file.Fmgr = this;
    try {
      file.LockAndLoad(true, 1, true);
      file.dofreplace( fileArgs.Comp, wrappedData, (uint)wrappedData.Length, _userNum, (ulong)now );
    } finally {
      if ( file.IsLocked ) 
        file.LockAndLoad(false, 0, true);
    }
    return null;
  }
  /// <summary>
  /// Returns dirSize, component count, file size, 0, hole size and lost size as a 6-element vector.
  /// </summary>
  public Aval CFSIZE(Aval right) {
    FileArgParse.FileArgs fileArgs;
    FileArgParse.AplFileValue[] flags = [FileArgParse.AplFileValue.APL_FILE_tieno, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue];
    FileArgParse.ParseFileArgs(right, out fileArgs, flags);
    if ( fileArgs.ArgCount != 1 ) 
      throw new LengthError();
    if ( fileArgs.TieNo <= 0 ) 
      throw new DomainError();
    Aval ret = new Aval( DT.Double, 6 );
    ColossalFile file = (ColossalFile)TieTable.GetFileByTieNumber(fileArgs.TieNo, true);
    file.Fmgr = this;
    try {
      file.LockAndLoad(true, 0, false);
      uint dirSize = 0;
      uint compCount = 0;
      long fileSize = 0;
      long holeSize = 0;
      long lostSize = 0;
      file.dofsize(ref dirSize, ref compCount, ref fileSize, ref holeSize, ref lostSize);
      ret.DoubleValues[0] = dirSize;
      ret.DoubleValues[1] = compCount;
      ret.DoubleValues[2] = fileSize;
      ret.DoubleValues[3] = 0;
      ret.DoubleValues[4] = holeSize;
      ret.DoubleValues[5] = lostSize;
    }
    finally {
      if ( file.IsLocked ) 
        file.LockAndLoad(false, 0, false);
    }
    return ret;
  }
  /// <summary>
  /// Ties the named file with tie type 1, which BaseTie opens through STieFile; tie number 0 picks
  /// the lowest free number, as in CFCREATE.
  /// </summary>
  public Aval CFSTIE(Aval left, Aval right) {
    string fname = FetchFilename( left );
    if ( fname.Length == 0 ) 
      return null;
    FileArgParse.FileArgs fileArgs;
    FileArgParse.AplFileValue[] flags = [FileArgParse.AplFileValue.APL_FILE_tieno, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue, 
                                         FileArgParse.AplFileValue.APL_FILE_novalue];
    FileArgParse.ParseFileArgs(right, out fileArgs, flags);
    if ( fileArgs.ArgCount != 1 ) 
      throw new LengthError();
    if ( fileArgs.TieNo < 0 ) 
      throw new DomainError();
    if ( fileArgs.TieNo == 0 ) {
      //  Auto tieno assignment.
      int[] tieNums = FetchTieNums();
      Array.Sort( tieNums );
      fileArgs.TieNo = FindNextTieno( tieNums );
    }
    BaseTie( fname, fileArgs.TieNo, 1 );
    return new Aval( fileArgs.TieNo );
  }
  /// <summary>
  /// With a left argument sets each listed file's sync mode: 0 none, 1 sync on untie, 2 sync after
  /// each component operation. Without one, each listed file is synchronized to disk at once.
  /// </summary>
  public Aval CFSYNC(Aval left, Aval right) {
    bool mode = false;
    FILESYNC filesync = FILESYNC.FILESYNCNONE;
    if ((object)left != null) {
      mode = true;
      if (left.Rank > 1) {
        throw new RankError();
      }
      if (left.Nelm != 1) {
        throw new LengthError();
      }
      int[] leftArrayValues;
      if (left.Type != DT.Int) {
        leftArrayValues = left.AsInt();
      }
      else {
        leftArrayValues = left.IntValues;
      }
      switch (leftArrayValues[0]) {
      case 0:
        filesync = FILESYNC.FILESYNCNONE;
        break;
      case 1:
        filesync = FILESYNC.FILESYNCUNTIE;
        break;
      case 2:
        filesync = FILESYNC.FILESYNCCOMPOP;
        break;
      default:
        throw new DomainError();
      }
    }
    int[] rightArrayValues = null;
    if (right.Rank > 1) {
      throw new RankError();
    }
    if (right.Type != DT.Int) {
      rightArrayValues = right.AsInt();
    }
    else {
      rightArrayValues = right.IntValues;
    }
    // Every tie number is range-checked first, but files are looked up inside the action loop, so
    // an unknown tie stops the loop after earlier files were already handled.
    for (int k = 0; k < rightArrayValues.Length; k++) {
      if (rightArrayValues[k] < 1)
        throw new DomainError();
    }
    for ( int i = 0; i < rightArrayValues.Length; i++ ) {
      ColossalFile file = (ColossalFile) TieTable.GetFileByTieNumber(rightArrayValues[i], true);
      if (mode) 
        file.StoreFileSync(filesync);
      else 
        OS.Synchronize( file.FetchFileHandle() );
    }
    return null;
  }
  /// <summary>
  /// With a left argument, ties the named file exclusively and returns its tie number, using a mode
  /// from supportedOpenModes if one is given. Without one, returns the tie's open mode and an
  /// exclusive flag set when its sharing bits are 0 or 16.
  /// </summary>
  public Aval CFTIE(Aval left, Aval right) {
    string fname;
    if ((object)left != null) {
      fname = FetchFilename( left );
      if ( fname.Length == 0 ) 
        return null;
      FileArgParse.FileArgs fileArgs;
      FileArgParse.AplFileValue[] flags = [FileArgParse.AplFileValue.APL_FILE_tieno, 
                                           FileArgParse.AplFileValue.APL_FILE_mode, 
                                           FileArgParse.AplFileValue.APL_FILE_novalue, 
                                           FileArgParse.AplFileValue.APL_FILE_novalue];
      FileArgParse.ParseFileArgs(right, out fileArgs, flags);
      if ( fileArgs.ArgCount > 2 ) 
        throw new LengthError();
      int? num = null;
      if (fileArgs.ArgCount > 1) {
        num = fileArgs.Mode;
        if (Array.IndexOf(supportedOpenModes, num) == -1)
          throw new DomainError();
      }
      if ( fileArgs.TieNo < 0 ) 
        throw new DomainError();
      if ( fileArgs.TieNo == 0 ) {
        //  Auto tieno assignment.
        int[] tieNums = FetchTieNums();
        Array.Sort( tieNums );
        fileArgs.TieNo = FindNextTieno( tieNums );
      }
      // Without a mode the file is tied through BaseTie with tie type 0; with a mode
      // CFTieWithOpenMode works out access and sharing from it.
      if (!num.HasValue) {
        BaseTie( fname, fileArgs.TieNo, 0);
        return new Aval( fileArgs.TieNo );
      }
      CFTieWithOpenMode( fname, fileArgs.TieNo, true, num.Value);
      return new Aval( fileArgs.TieNo );
    }
    FileArgParse.FileArgs fileArgs2;
    FileArgParse.ParseFileArgs(right, out fileArgs2,
                                      FileArgParse.AplFileValue.APL_FILE_tieno, 
                                      FileArgParse.AplFileValue.APL_FILE_novalue, 
                                      FileArgParse.AplFileValue.APL_FILE_novalue, 
                                      FileArgParse.AplFileValue.APL_FILE_novalue);
    if ( fileArgs2.ArgCount != 1 ) 
      throw new LengthError();
    if ( fileArgs2.TieNo <= 0 ) 
      throw new DomainError();
    ColossalFile file = (ColossalFile)TieTable.GetFileByTieNumber(fileArgs2.TieNo, true);
    int shareBits = 240 & file.OpenMode;
    bool isExclusive = shareBits == 16 || shareBits == 0;
    Aval ret = new Aval( DT.Int, 2 );
    ret.IntValues[0] = file.OpenMode;
    ret.IntValues[1] = (isExclusive ? 1 : 0);
    return ret;
  }
  /// <summary>
  /// Unties each listed file, skipping numbers that raise FileTieError on lookup; files under the
  /// untie sync mode are synchronized first.
  /// </summary>
  public Aval CFUNTIE(Aval right) {
    if ( right.Rank > 1 ) 
      throw new RankError();
    int[] rightArrayValues;
    if (right.Type != DT.Int) {
      rightArrayValues = right.AsInt();
    }
    else {
      rightArrayValues = right.IntValues;
    }
    for (int i = 0; i < rightArrayValues.Length; i++) {
      if ( rightArrayValues[i] < 1 ) 
        throw new DomainError();
    }
    for (int j = 0; j < rightArrayValues.Length; j++) {
      ColossalFile file;
      try {
        file = (ColossalFile) TieTable.GetFileByTieNumber(rightArrayValues[j], true);
      }
      catch (FileTieError) {
        continue;
      }
      try {
        if (file.SynchonizeQuery(FILESYNC.FILESYNCUNTIE)) {
          OS.Synchronize( file.FetchFileHandle()) ;
        }
        DeleteTie( (uint)rightArrayValues[j] );
      } 
      catch {
        // If the sync fails the tie is still removed before the error is rethrown, and later
        // numbers in the list are not processed.
        DeleteTie( (uint)rightArrayValues[j] );
          throw;
      }
   }
    return null;
  }
  public Aval CFVERSION() {
    // Matches the header version 6 that BaseTie and CFTieWithOpenMode require.
    return new Aval( 6 );
  }
  public ColossalFiles(IAplToFiles aplToFiles, int userNum, bool checkComponentFile) {
    _filesHeld = 0;
    _aplToFiles = aplToFiles;
    _userNum = userNum;
  }
  /// <summary>
  /// True when the tie number is already in the tie table.
  /// </summary>
  internal bool VerifyTie(uint tieno) {
    return TieTable.FindTieByNumber( (int)tieno ) != 0;
  }
  internal void InstallTie(uint tieno, ColossalFile file) {
    TieTable.InstallTie( (int)tieno, file );
  }
  /// <summary>
  /// Returns null when the number is not tied.
  /// </summary>
  internal ColossalFile FindFileByTie(uint tieno) {
    if (TieTable.FindTieByNumber((int)tieno ) != 0) {
      return (ColossalFile) TieTable[(int)tieno];
    }
    return null;
  }
  internal int FindTieByName(string filename) {
    return TieTable.FindTieByName(filename, ExFlag.Ext);
  }
  /// <summary>
  /// Only closes the stream; it leaves the tie table alone and is used for files that have not been
  /// installed.
  /// </summary>
  internal void DeleteFileClass(ColossalFile file) {
    file.Fs.Close();
  }
  internal void DeleteTie(uint tieno) {
    // Zero is ignored, so callers can pass the result of FindTieByName, which is 0 for an untied
    // name, without checking it.
    if (tieno == 0) 
      return;
    if (TieTable.FindTieByNumber((int)tieno) != 0) {
      // The stream is closed before the entry is removed; a failing removal is reported as
      // FsysInconsistent.
      TieTable[(int)tieno].Fs.Close();
      try {
        TieTable.RemoveTie( (int)tieno );
      }
      catch {
        throw new FsysInconsistent();
      }
    }
  }
  internal void DeleteAllTies() {
    // A snapshot of the table is iterated because RemoveTie changes the table inside the loop.
    foreach (DictionaryEntry entry in new ArrayList(TieTable.Table)) {
      ColossalFile file = (ColossalFile)entry.Value;
      if (file.SynchonizeQuery(FILESYNC.FILESYNCUNTIE))
        OS.Synchronize(file.Fs);
      file.Fs.Close();
      TieTable.RemoveTie((int)entry.Key);
    }
  }
  internal int[] FetchTieNums() {
    return TieTable.GetTienos( ExFlag.Ext );
  }
  internal string[] FetchTieNames() {
    return TieTable.GetFilenames( ExFlag.Ext, ChkTieParam.COLOSSAL, out var count );
  }
  /// <summary>
  /// Lays out a new file in order: header written with WriteHeader(1), hole directory cleared for
  /// holeDirSize entries, then the file directory cleared for dirSize entries.
  /// </summary>
  internal void InitializeFile(FileStream Fs, uint dirSize, int holeDirSize, 
                               uint firstCompNo, int user, ulong timestamp) {
    FileHeader fileHeader = new FileHeader(Fs, dirSize, holeDirSize, firstCompNo, 
                                           user, timestamp);
    fileHeader.WriteHeader(1);
    HoleDirectory holeDir = new HoleDirectory(Fs, holeDirSize);
    holeDir.ClearHoleDirectory();
    FileDirectory fileDir = new FileDirectory(Fs, 0);
    fileDir.ClearDirectory(dirSize);
  }
  /// <summary>
  /// The name must be a nonempty character scalar or vector: higher rank is a RankError, no
  /// elements a FileArgumentError, other types a DomainError.
  /// </summary>
  internal string FetchFilename(Aval av) {
    if (av.Rank > 1) 
      throw new RankError();
    if (av.Nelm < 1) 
      throw new FileArgumentError();
    if (!av.IsChars()) 
      throw new DomainError();
    return av.GetString();
  }
  /// <summary>
  /// Expects ascending unique tie numbers and returns the first position where the value is not
  /// position plus one, e.g. [1,2,3] gives 4, [2,5] gives 1, empty gives 1.
  /// </summary>
  internal int FindNextTieno(int[] tienos) {
    int i = 0;
    for (int j = tienos.Length; i < j; i++) {
      if (tienos[i] != 1 + i) {
        return 1 + i;
      }
    }
    return i + 1;
  }

  /// <summary>
  /// Opens and ties a file under tie number tn; tieType 0 opens it through XTieFile and any other
  /// value through STieFile. checkTaint false lets rename and same-name dup tie a file they tainted
  /// themselves.
  /// </summary>
  internal void BaseTie(string fname, int tn, int tieType, bool checkTaint = true) 
  {
    string fullName = OS.GetFullName( fname );
    int RtieNo = FindTieByName(fullName);
    // tn may be reused only when it already belongs to this same file; any earlier tie of the file
    // is dropped so it can be tied again, possibly under another number.
    if (TieTable.GetFileByTieNumber(tn, false) != null && tn != RtieNo) 
      throw new FileTieError();
    DeleteTie((uint)RtieNo);
    FileStream fs;
    int? openMode = 0;
    if (tieType == 0) {
      fs = OS.XTieFile(fullName, ref openMode);
    }
    else {
      fs = OS.STieFile(fullName, ref openMode);
    }
    ColossalFile file = new ColossalFile(fullName, fs, tieType, openMode.Value);
    FileHeader fileHeader = file.FetchHeader();
    try {
      fileHeader.ReadHeader();
    } catch {
      DeleteFileClass( file );
      throw;
    }
    // A wrong signature or a version other than 6 closes the stream and raises DamagedFile before
    // any directory data is read.
    if (!fileHeader.FetchSignature().SequenceEqual(FileHeader.FileSig)) {
      DeleteFileClass(file);
      throw new DamagedFile();
    }
    if (fileHeader.FetchVersion() != 6) {
      DeleteFileClass(file);
      throw new DamagedFile();
    }
    if (fileHeader.FileTainted() && checkTaint) {
      DeleteFileClass( file );
      throw new FsysTainted();
    }
    // When IsLockNotRequired is set, the whole directory and hole directory are read now and the
    // hole digest is checked with the shared MD5.
    if (file.IsLockNotRequired) {
      FileDirectory fileDirectory = file.FetchFileDirectory();
      fileDirectory.Directory = fileHeader.FetchDirectory();
      int dirSize = fileHeader.FetchDirSize();
      fileDirectory.ReadEntireDirectoyEntries(dirSize);
    }
    file.FetchHole().BuildHoleTable(fileHeader.FetchHolesAddr(), 
                                    fileHeader.FetchHolesCount(),
                                    fileHeader.FetchHolesSize(), 
                                    fileHeader.FetchLostSpace());
    if (file.IsLockNotRequired) {
      try {
        file.FetchHole().ReadHoleDirectory();
        Digest digest = default(Digest);
        fileHeader.FetchHolesDigest(ref digest);
        file.FetchHole().VerifyHolesDigest(digest, MD5);
      }
      catch {
          DeleteFileClass( file );
        throw;
      }
    }
    // Installation comes last, so a failure in any earlier check leaves tn untied.
    InstallTie( (uint)tn, file );
  }
  /// <summary>
  /// Works like BaseTie but takes access and sharing from openmode, e.g. 34 gives ReadWrite access
  /// with FileShare.Read. The stored open bits come from AplFile.GetOpenBits, not from openmode
  /// itself.
  /// </summary>
  internal void CFTieWithOpenMode(string fname, int tn, 
                                  bool checkTaint = true, int openmode = (int)FileOpenMode.OPEN_LOCK) 
  {
    string fullName = OS.GetFullName(fname);
    int RtieNo = FindTieByName(fullName);
    if (TieTable.GetFileByTieNumber(tn, false) != null && tn != RtieNo)
      throw new FileTieError();
    DeleteTie((uint)RtieNo);
    FileStream fs;
    int? num = 0;
    FileAccess Access = FileAccess.Read;
    // Low nibble 0 gives read access and 2 gives read-write; any other value is a DomainError.
    switch( 0xf & openmode ) {
    case 0:
      Access = FileAccess.Read;
      break;
    case 2: 
      Access = FileAccess.ReadWrite;
      break;
      default:
        throw new DomainError();
    }
    FileShare share;
    // Sharing bits 0 and 16 both give FileShare.None, 32 gives Read, 64 gives ReadWrite; anything
    // else is a DomainError.
    switch( 240 & openmode ) {
    case 0:
    case 16:
      share = FileShare.None;
      break;
    case 32:
      share = FileShare.Read;
      break;
    case 64:
      share = FileShare.ReadWrite;
      break;
    default:
      throw new DomainError();
    }
    fs = OS.XTieFile( fullName, Access, share );
    num = AplFile.GetOpenBits(Access, share);
    ColossalFile file = new ColossalFile(fullName, fs, 0, num.Value);
    FileHeader fileHeader = file.FetchHeader();
    try {
      fileHeader.ReadHeader();
    } catch {
      DeleteFileClass( file );
      throw;
    }
    if (!fileHeader.FetchSignature().SequenceEqual(FileHeader.FileSig)) {
      DeleteFileClass(file);
      throw new DamagedFile();
    }
    if (fileHeader.FetchVersion() != 6) {
      DeleteFileClass(file);
      throw new DamagedFile();
    }
    if (fileHeader.FileTainted() && checkTaint) {
      DeleteFileClass( file );
      throw new FsysTainted();
    }
    if (file.IsLockNotRequired) {
      FileDirectory fileDirectory = file.FetchFileDirectory();
      fileDirectory.Directory = fileHeader.FetchDirectory();
      int dirSize = fileHeader.FetchDirSize();
      fileDirectory.ReadEntireDirectoyEntries(dirSize);
    }

    // For read-only ties the hole table is neither built nor checked against its digest.
    if (!file.IsReadOnly) {
      file.FetchHole().BuildHoleTable(fileHeader.FetchHolesAddr(), 
                                      fileHeader.FetchHolesCount(),
                                      fileHeader.FetchHolesSize(), 
                                      fileHeader.FetchLostSpace());
    }
    if (file.IsLockNotRequired && !file.IsReadOnly) {
      try {
        file.FetchHole().ReadHoleDirectory();
        Digest digest2 = default(Digest);
        fileHeader.FetchHolesDigest(ref digest2);
        file.FetchHole().VerifyHolesDigest(digest2, MD5);
      }
      catch {
          DeleteFileClass( file );
        throw;
      }
    }
    InstallTie( (uint)tn, file );
  }
  /// <summary>
  /// Releases the hold byte at 0xf1 on every tied file, not only on those CFHOLD locked; CFHOLD
  /// calls this before taking a new hold.
  /// </summary>
  public void UnholdFiles() {
    uint offset = 0xf1;
    if (_filesHeld == 0) {
      return;
    }
    foreach (DictionaryEntry entry in TieTable.Table) {
      ColossalFile file = (ColossalFile)entry.Value;
      file.LockByte2(false, 0, offset);
    }
    _filesHeld = 0;
  }
}
