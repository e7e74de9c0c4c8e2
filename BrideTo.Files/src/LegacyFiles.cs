using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using System.Threading;
using AlbeTix.LibraryInfo;
using BrideTo.Base;
using BrideTo.Data;

//
// Package BrideTo.Files
//
namespace BrideTo.Files;

///
/// Implements legacy files following the I-beam API
//////
public class LegacyFiles(IAplToFiles aplToFiles, int userNum, bool checkComponentFile) : AplFiles
{
  #region fields

  public static AplLibraries aplLibraries = new();

  private readonly int _userNum = userNum;
  private readonly bool _checkComponentFile = checkComponentFile;
  private IAplToFiles _aplToFiles = aplToFiles;

  #endregion

  internal IAplToFiles AplToFiles
  {
    get
    {
      return _aplToFiles;
    }
  }

  #region Fuctions supporting I-beams in the Af.cs file

  /**
  ****************************************************************************
  ** Member     : LegacyFile ChkTie(Aval av, int hi, int lo,
  **                    ChkTieParam type, LegacyFile.AccessMatrixVal op)
  ** Description: Checks to see if the right arg is valid
  ** Parameters :
  ** Return     :Legacy File
  ** Error      : FlAX
  */
  LegacyFile ChkTie(Aval av, int hi, int lo, ChkTieParam type,
                    LegacyFile.AccessMatrixVal op)
  {
    // Right argument is validated and flattened to ints: c[0] is the tie number and, when present,
    // c[lo] is the pass number.
    int[] c = AplFile.ChkTieno(av, type);
    int r = c.Length;

    // The count must lie in lo..hi; callers pass (2,1) for "tie [pass]" and (3,2) for "tie comp
    // [pass]".
    if (r < lo || r > hi)
      throw new LengthError();

    int t = c[0];
    if (TieTable.FindTieByNumber(t) == 0)
      throw new FileTieError();

    // NATIVE ties only need the tie to exist; callers get null, not a file.
    if (type == ChkTieParam.NATIVE)
      return null;

    // A pass number is present only when the argument has exactly hi elements; otherwise 0 is
    // compared. For example, with hi=3 and lo=2, [5 7 99] checks pass 99, while [5 7] checks pass
    // 0.
    r = r == hi ? c[lo] : 0;
    LegacyFile file = (LegacyFile)TieTable[t];
    // Operator precedence makes this (op nonzero and op bit absent from Access) or (pass
    // mismatch); a zero op skips the access-bit test but still checks the pass number.
    if ((int)op != 0 && 0 == ((int)op & file.Access) || r != file.PassNo)
      throw new FileAccessError();
    return file;
  }

  /// <summary>
  /// Named file name file # instalTie
  /// </summary>
  /// <param name="file"></param>
  /// <param name="args"></param>
  /// <param name="type"></param>
  void Instnf(AplFile file, int[] args, int type)
  {
    // A tie already holding this name is untied first, so one file name never has two trad ties.
    int tno2 = TieTable.FindTieByName(file.ShortName, ExFlag.Trad, false, false);
    if (tno2 != 0)
      Removenf(tno2);

    try
    {
      TieTable.InstallTie(args[0], file);
    }
    catch
    {
      // If installing the tie fails, the stream is closed here because nothing else owns it yet.
      file.Fs.Close();
      throw;
    }

    // Access is resolved only for positive tie numbers; others keep the Access value set by the
    // caller.
    if (args[0] > 0)
    {
      // SetAcc returning 0 means no access for this user, so the tie is undone and the stream
      // closed; the call returns quietly, leaving the file untied.
      int i = ((LegacyFile)file).SetAcc(args[0], type, _userNum);
      if (i == 0)
      {
        TieTable.RemoveTie(args[0]);
        file.Fs.Close();
        return;
      }
      file.Access = i;
    }
  }

  /// <summary>
  /// Named file name file # removeTie
  /// </summary>
  /// <param name="tn"></param>
  void Removenf(int tn)
  {
    LegacyFile file = (LegacyFile)TieTable[tn];
    // Network-shared files must release their byte locks before the stream closes: 1024 covers
    // every tie and 1025 only ties whose FHldLock bit is set.
    if (0 != (file.Flag & AplFile.ShrNetwork))
    {
      try
      {
        file.Unlock(1024);
      }
      catch (Exception e)
      {
        // This HResult from an unlock is handled by DnetFail instead of propagating, so untie
        // continues.
        if (e.HResult == -2147024809)	// can occur only if lock didn't ok
          file.DnetFail();
      }
      if (0 != (file.Flag & AplFile.FHldLock))
        try
        {
          file.Unlock(1025);
        }
        catch (Exception e)
        {
          if (e.HResult == -2147024809)	// can occur only if lock didn't ok
            file.DnetFail();
        }
      // The hold-lock bit is cleared even when the unlock threw, so the flag never claims a lock
      // after untie.
      file.Flag &= ~AplFile.FHldLock;
    }
    file.Fs.Close();
    // The hold counter is decremented before the tie is dropped, because the file's flags are
    // unreachable afterwards.
    DecrementFhold(file.Flag);
    TieTable.RemoveTie(tn);
  }

  /// <summary>
  /// Fhold Counter
  /// </summary>
  /// <param name="flag"></param>
  void DecrementFhold(int flag)
  {
    // The counter is unsigned; the zero check keeps it from wrapping to uint.MaxValue.
    if (0 != Fhold && (flag & AplFile.FHold) != 0)
      Fhold--;
  }

  /// <summary>
  /// Release the current set of locks
  /// </summary>
  public bool RelFhold()
  {
    if (0 != Fhold)
      ClrHold();

    return true;
  }

  /// <summary>
  /// Clears the Fhold flag and its resources
  /// </summary>
  internal void ClrHold()
  {
    // Every tied file loses its hold flag, and any held 1025 lock is released. The flag is cleared
    // before Unlock, so a failure still leaves the state consistent.
    foreach (DictionaryEntry de in TieTable.Table)
    {
      LegacyFile f = (LegacyFile)de.Value;
      f.Flag &= ~AplFile.FHold;
      if (0 != (f.Flag & AplFile.FHldLock))
      {
        f.Flag &= ~AplFile.FHldLock;
        try
        {
          f.Unlock(1025);
        }
        catch (Exception e)
        {
          if (e.HResult == -2147024809)	// can occur only if lock didn't ok
            f.DnetFail();
        }
      }
      // This runs on each pass of the loop, so Fhold ends at 0 only when at least one tie exists.
      Fhold = 0;
    }
  }

  /// <summary>
  /// Checks the tie and pass numbers
  /// </summary>
  /// <param name="tn"></param>
  /// <param name="pn"></param>
  void ChkTnPn(int tn, int pn)
  {
    if (tn <= 0)
      throw new DomainError();
    if (!TieTable.Table.Contains(tn))
      throw new FileTieError();
    LegacyFile file = (LegacyFile)TieTable[tn];
    // A hold needs the RdHold access bit and a matching pass number; only then is the file flagged
    // for DoFhold to lock.
    if (0 == (AplFile.RdHold & file.Access) || pn != file.PassNo)
      throw new FileAccessError();

    file.Flag |= AplFile.FHold; // set hold flag
  }

  /// <summary>
  /// Check tie/pass
  /// </summary>
  /// <param name="arg"></param>
  /// <returns></returns>
  int Vhold(Aval arg)
  {
    //arg is ravel (int)4, 1 or 2 elements
    // a gets argument:
    // => scalar tn ptn                 --- tn and pn
    // => 1  matrix tn=>atn=>ltn        --- list of tns
    // => 2  matrix tn ptn=>atn btn=>ptn
    // => other ranks not accepted

    if (arg.Nelm == 0)    // empty -> no action
      return 0;

    int r;                            // tn/pn count
    int c;                            // count index
    int t = 0;                          // index
    int i;
    // The right argument is read as a flat row-major int array: row 0 holds tie numbers and an
    // optional row 1 holds pass numbers.
    int[] year = arg.AsInt();

    if (arg.Rank > 2)
      throw new RankError();

    if (arg.Rank == 2)
    {
      // tn pn matrix
      c = r = arg.Shape[1];
      // A one-row matrix gives tie numbers only, and each one is checked with pass 0.
      if (arg.Shape[0] == 1)
        while (c-- != 0)
        {		// a[tn][pn=0]
          try
          {
            ChkTnPn(year[t], 0);
          }
          catch
          {
            // On any failure all holds set so far are cleared, so a partly validated request
            // leaves nothing flagged.
            ClrHold();
            throw;
          }
          t++;
        }
      else
      {
        // With two rows, the pass for column t is at offset t+Shape[1]. For example, a shape 2 3
        // matrix [1 2 3;9 8 7] pairs tie 1 with pass 9.
        i = c;
        while (c-- != 0)
        {
          try
          {	// a[tn][pn]
            ChkTnPn(year[t], year[t + i]);
          }
          catch
          {
            ClrHold();
            throw;
          }
          t++;
        }
      }
    }
    else
    {
      // tn or atn=ltn
      c = r = arg.Nelm;
      while (c-- != 0)
      {
        try
        {			// a[tn] or a[lttn]
          ChkTnPn(year[t++], 0);
        }
        catch
        {
          ClrHold();
          throw;
        }
      }
    }

    // The return value is the number of tie numbers checked; DoFhold receives it but does not use
    // it.
    return r;
  }

  /// <summary>
  /// Fhold
  /// </summary>
  /// <param name="nf"></param>
  void DoFhold(int nf)
  {
    bool redo;
    do
    {
      redo = false;
      foreach (DictionaryEntry de in TieTable.Table)
      {
        // The 1 ms sleep on each entry yields the thread, as the comment says; it also slows the
        // loop for large tie tables.
        Thread.Sleep(1);	// give up timeslice to allow redraw to happen
        LegacyFile f = (LegacyFile)de.Value;
        if (0 != (f.Flag & AplFile.FHold) &&
             0 != (f.Flag & AplFile.ShrNetwork))
        {
          try
          {
            // try to aquire write lock
            f.Lock(1025);
          }
          catch (Exception e)
          {
            // quit processing if attention
            if (_aplToFiles.Dattn)
            {
              ClrHold();
              return;
            }
            if (e.HResult == -2147024809)	// can occur only if lock didn't ok
            {
              f.DnetFail();
              continue;
            }

            // if deal with deadlock, clear fhold locks & try again
            if (e.HResult != -2147024863)
            {
              ClrHold();
              DiskError.Throw(e);
            }
            // clear fhold locks
            foreach (DictionaryEntry g in TieTable.Table)
            {
              f = (LegacyFile)g.Value;
              if (0 != (f.Flag & AplFile.FHldLock))
              {
                f.Flag &= ~AplFile.FHldLock;
                try
                {
                  f.Unlock(1025);
                }
                catch (Exception se)
                {
                  if (se.HResult == -2147024809)	// can occur only if lock didn't ok
                    f.DnetFail();
                }
              }
            }
            // let everone go
            Thread.Sleep(0);
            // Fhold is reset because the released locks will be counted again on the retry.
            Fhold = 0;
            redo = true;
            // The foreach must be left here because the table scan restarts through redo.
            break;
          }
          // These two lines are reached only after a successful Lock; in the DnetFail case the
          // continue skips them, so the file is not counted.
          f.Flag |= AplFile.FHldLock;
          Fhold++;
        }
      }
    } while (redo);
  }

  uint Fhold { get; set; }

  #endregion

  #region Building blocks for MT_FIL Primitive

  /// <summary>
  /// LibSpecToPath (Support for FSTAR and FIX)
  /// </summary>
  /// <param name="fname"></param>
  /// <returns></returns>
  public string LibSpecToPath(string fname)
  {
    // When path case is off, surrounding blanks are insignificant and are trimmed.
    if (!AplSysState.PathCase)
      fname = fname.Trim();

    string path = "";
    int porg = 0;
    if (aplLibraries.AplLibraryColl.Count != 0)
      porg = FileLib.PathFromLib(ref path, fname, aplLibraries);
    if (porg == 0)
      return fname;

    // The remainder after the library prefix is resolved inside that library's folder; null means
    // it could not be resolved.
    string n = fname.Substring(porg, fname.Length - porg);
    string t = path;
    if (FileLib.DoselnEx(n, ref t, AplSysState.PathCase) > 0)
      return t;
    else
      return null;
  }

  /// <summary>
  /// PathToLibSpec (Support for FSTAR and FIX)
  /// </summary>
  /// <param name="path"></param>
  /// <returns></returns>
  public string PathToLibSpec(string path)
  {
    if (!AplSysState.PathCase)
      path = path.Trim();

    if (aplLibraries.AplLibraryColl.Count == 0 || path.Length == 0)
      return path;

    // Only the directory part is compared against library paths; the Substring below assumes a
    // separator follows it. For example, library 3 at C:\APL and the path C:\APL\DATA give "3
    // DATA".
    string libpath = Path.GetDirectoryName(path);
    if (!AplSysState.PathCase)
      libpath = libpath.ToUpperInvariant();

    foreach (AplLibrary al in aplLibraries.AplLibraryColl)
    {
      int no = al.LibraryNo;
      // Comparison follows the path-case setting: ordinal when case matters, invariant ignore-case
      // otherwise.
      var compareType = AplSysState.PathCase ? StringComparison.Ordinal : StringComparison.InvariantCultureIgnoreCase;
      if (string.Compare(al.LibraryPath, libpath, compareType) == 0)
        return no + " " + path.Substring(libpath.Length + 1);
    }
    return path;
  }

  #endregion

  /// <summary>
  /// Legacy Functions
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FAPPEND(Aval left, Aval right)
  {
    LegacyFile f = ChkTie(right, 2, 1, ChkTieParam.COMPONENT, LegacyFile.AccessMatrixVal.FAPPEND);
    try
    {
      int r = f.Append(left, _userNum);
      // Append returns the new component number; 0 is reported as no result.
      return (r == 0) ? null : new Aval(r);
    }
    catch (Exception e)
    {
      // A disk error while a hold may be active releases all holds so other users are not blocked.
      if (e is DiskError)
        ClrHold();
      throw;	// return the error
    }
  }

  /// <summary>
  /// Favail: returns the max file size
  /// </summary>
  /// <returns></returns>
  public Aval FAVAIL()
  {
    return new Aval(LegacyFile.Favail);
  }

  /// <summary>
  /// Fcreate:
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FCREATE(Aval left, Aval right)
  {
    int[] t = AplFile.ChkTieno(right, ChkTieParam.COMPONENT);
    // Create takes exactly one tie number; a pass number is not accepted here.
    if (t.Length != 1)
      throw new RankError();

    // check left arg
    if (left.Rank > 1)
      throw new RankError();

    if (!left.IsCharOrZc())
      throw new DomainError();

    Fspec s;
    s.fn = null;
    s.fcn = 0;
    s.fsl = 0;
    s.fln = 0;
    s.fslspecified = 0;

    // MkFspec returning 0 means no file is to be created, and the call yields no result.
    if (LegacyFile.MkFspec(aplLibraries, left, ref s, 'c') == 0)
      return null;

    string fn = s.fn;

    // A component start of 0 defaults to 1.
    if (s.fcn == 0)
      s.fcn = 1;

    // CreateNew makes creation fail if the file already exists, so an existing file is never
    // overwritten.
    LegacyFile file = LegacyFile.Create(fn, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None,
        _userNum, s.fcn, s.fsl, 1024, this);

    file.TieNo = t[0];
    file.Access = -1;
    file.LibNo = -1;
    file.Flag = 0;
    file.ExFlag = ExFlag.Trad;

    try
    {
      Instnf(file, t, 0);
    }
    catch (Exception)
    {
      try
      {
        // If the tie cannot be installed, the newly created file is deleted so no orphan is left;
        // a failed delete is reported instead of the original error.
        File.Delete(file.ShortName);
      }
      catch (Exception de)
      {
        throw new WsHostError("Delete", HostErrorNo.QFcreateErr1, de);
      }
      throw;
    }

    file.LibNo = s.fln;
    file.Flag = 0;

    // if dnet then lock up semaphore entment for creation
    if (0 != AplFile.Network)
    {
      file.Flag |= AplFile.ShrNetwork;
      try
      {
        // On a network, lock slot 0 is released right after creation so that other sessions can
        // tie the file.
        file.Unlock(0);
      }
      catch (Exception e)
      {
        if (e.HResult == -2147024809)
          file.DnetFail();
      }
    }
    // now make sure it hits finally the disk
    file.ConditionalSync(file.Fs);
    return null;
  }

  /// <summary>
  /// Fdrop: Drop components from end of component file
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FDROP(Aval left, Aval right)
  {
    LegacyFile f = ChkTie(right, 3, 2, ChkTieParam.COMPONENT, LegacyFile.AccessMatrixVal.FDROP);
    // The component number is the second element of the right argument.
    int cn = right.AsInt()[1];

    try
    {
      f.Drop(cn, _userNum);
      return null;
    }
    catch (Exception e)
    {
      if (e is DiskError)
        ClrHold();

      throw;	// return the error
    }
  }

  /// <summary>
  /// Fdup: Duplicates the tied file into the file named by the left argument,
  /// optionally with a size and a component count.
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FDUP(Aval left, Aval right)
  {
    LegacyFile orgFile = ChkTie(right, 2, 1, ChkTieParam.COMPONENT, LegacyFile.AccessMatrixVal.FDUP);
    // No Dup Support for Ext file
    if (orgFile.ExFlag == ExFlag.Ext)
      throw new FileTieError();

    Fspec s;
    s.fn = null;
    s.fcn = 0;
    s.fsl = 0;
    s.fln = 0;
    s.fslspecified = 0;

    if (LegacyFile.MkFspec(aplLibraries, left, ref s, 'c') == 0)
      return null;

    // Duplicating onto the same name is refused only when the source is tied for writing on a
    // network share.
    if (orgFile.ShortName == s.fn && 0 == (orgFile.Flag & AplFile.FReadOnly) && 0 != (orgFile.Flag & AplFile.ShrNetwork))
      throw new NonceError(); // name clash

    try
    {
      LegacyFile.Duplicate(orgFile, _userNum, s.fn, s.fsl, s.fcn);
      return null;
    }
    catch (Exception e)
    {
      if (e is DiskError)
        ClrHold();
      throw;	// return the error
    }
  }

  /// <summary>
  /// Erase: Removes the file from frame with no warning about outstanding tie
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FERASE(Aval left, Aval right)
  {
    LegacyFile f;
    Fspec s;
    int te;
    FileStream up;
    f = ChkTie(right, 2, 1, ChkTieParam.COMPONENT, LegacyFile.AccessMatrixVal.FERASE);
    if (f.ExFlag == ExFlag.Ext)
      throw new FileTieError();

    string fn = "";
    s.fn = null;
    s.fcn = 0;
    s.fsl = 0;
    s.fln = 0;
    s.fslspecified = 0;

    if (LegacyFile.MkFspec(aplLibraries, left, ref s, 't') == 0)
      return null;
    fn = s.fn;
    // The given name must match the tied file exactly, which guards against erasing a different
    // file than the one tied.
    if (f.ShortName != fn)
      throw new FilenameError();

    // If erasing own file open it for write to test Locking is there
    if (0 != (f.Flag & AplFile.ShrNetwork) && 0 == (f.Flag & AplFile.FReadOnly))
    {
      // A held write lock is released before the close; if the unlock reports the DnetFail
      // HResult, the file is treated as not network-shared from then on.
      if (0 != (f.Flag & AplFile.FHldLock))
      {
        try
        {
          f.Unlock(1025);
        }
        catch (Exception e)
        {
          if (e.HResult == -2147024809)
            f.Flag &= ~AplFile.ShrNetwork;
        }
        f.Flag &= ~AplFile.FHldLock;
      }
      // close it
      try
      {
        f.Fs.Close();
      }
      catch (Exception e)
      {
        DecrementFhold(f.Flag);
        TieTable.RemoveTie(f.TieNo);
        throw new WsHostError("Close", HostErrorNo.QFeraseErr1, e);
      }

      // open file in contention mode
      te = 0 != (f.Flag & AplFile.ShrNetwork) ? 18 : 2;
      up = null;
      try
      {
        // read open the file
        up = AplFile.Open(fn, te);
      }
      catch
      {
        try
        {
          // If the reopen fails, a re-tie is attempted; if that also fails, the tie is dropped so
          // the table never holds a closed stream.
          f.Dretie();
        }
        catch
        {
          DecrementFhold(f.Flag);
          TieTable.RemoveTie(f.TieNo);
        }
        throw new HostAccessError();
      }

      // swap streams
      f.Fs = up;
    }

    try
    {
      // close file for erasure (won't be able to if tied other way)
      f.Fs.Close();
    }
    catch (Exception e)
    {
      DecrementFhold(f.Flag);
      TieTable.RemoveTie(f.TieNo);
      throw new WsHostError("Close", HostErrorNo.QFeraseErr2, e);
    }

    // Erase file name
    try
    {
      LegacyFile.Erase(f.ShortName);
    }
    catch (Exception)
    {
      // try to re-tie it (its going to die anyway)
      try
      {
        f.Dretie();
      }
      catch
      {
        DecrementFhold(f.Flag);
        TieTable.RemoveTie(f.TieNo);
      }
      throw new HostAccessError();
    }

    // everthing worked, let's get rid of it
    DecrementFhold(f.Flag);
    TieTable.RemoveTie(f.TieNo);
    return null;
  }

  /// <summary>
  /// Fflush: Flushes the disk buffers
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FFLUSH(Aval left, Aval right)
  {
    FileArgParse.GetTnPn(right, out int tno, out int passno);

    if (tno <= 0)
      throw new DomainError();

    if (TieTable.FindTieByNumber(tno) == 0)
      throw new FileTieError();

    LegacyFile f = (LegacyFile)TieTable[tno];
    // Flush needs the FsyncComponent access bit and a matching pass number.
    if (0 == (AplFile.FsyncComponent & f.Access) || passno != f.PassNo)
      throw new FileAccessError();

    try
    {
      f.Flush(true);
      return null;
    }
    catch (Exception e)
    {
      if (e is DiskError)
        ClrHold();	// clear out hold on contention error
      throw new FxHostError("Flush", HostErrorNo.QFflushErr1, e);
    }
  }

  /// <summary>
  /// Fhist: Returns the current file history
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FHIST(Aval left, Aval right)
  {
    LegacyFile f =
       ChkTie(right, 2, 1, ChkTieParam.COMPONENT, LegacyFile.AccessMatrixVal.FSTIE);
    try
    {
      f.FileHistory(out int u, out int ab, out int tc, out int g, out int h, out int cd);
      // The result is a 3x9 matrix: each row is one value followed by 8 timestamp fields from
      // FillTs. Rows are (u,ab), (tc,g) and (h,cd).
      Aval v = new(DT.Double, [3, 9]);
      double[] w = v.DoubleValues;
      int i = 0;
      w[i++] = u;
      AplTime.FillTs(ab, w, ref i);
      w[i++] = tc;
      AplTime.FillTs(g, w, ref i);
      w[i++] = h;
      AplTime.FillTs(cd, w, ref i);
      return v;
    }
    catch (Exception e)
    {
      if (e is DiskError)
        ClrHold();
      throw;
    }
  }

  /// <summary>
  /// Fhold:
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FHOLD(Aval left, Aval right)
  {
    // Any earlier hold is always released first, so FHOLD replaces the held set rather than adding
    // to it; an empty argument simply releases.
    RelFhold();
    int x = Vhold(right);
    DoFhold(x);
    return null;
  }

  /// <summary>
  /// FLIB: Returns the File Library
  /// </summary>
  /// <param name="right"></param>
  /// <param name="type"></param>
  /// <returns></returns>
  public Aval FLIB(Aval right, char type)
  {
    return FileLib.Flib(right, type, aplLibraries, AplSysState.PathCase);
  }

  /// <summary>
  /// FLOCK:
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FLOCK(Aval left, Aval right)
  {
    FileArgParse.GetLockParams(right, true, out int tno, out bool lockFlag, out long bytepos, out long bytecount, out int passno);

    if (tno <= 0)
      throw new DomainError();

    if (TieTable.FindTieByNumber(tno) == 0)
      throw new FileTieError();

    LegacyFile f = (LegacyFile)TieTable[tno];

    // Byte locking requires access bit 131072 as well as a matching pass number.
    if (0 == ((int)LegacyFile.AccessMatrixVal.FLOCK & f.Access) || passno != f.PassNo)
      throw new FileAccessError();

    if (lockFlag)
    {
      try
      {
        f.Lock(bytepos, bytecount);
      }
      catch (Exception e)
      {
        if (e is DiskError)
          ClrHold();
        throw new FxHostError("Lock", HostErrorNo.QFlockErr1, e);
      }
    }
    else
    {
      try
      {
        f.Unlock(bytepos, bytecount);
      }
      catch (Exception e)
      {
        if (e is DiskError)
          ClrHold();
        throw new FxHostError("Unlock", HostErrorNo.QFlockErr2, e);
      }
    }
    return null;
  }

  /// <summary>
  /// Fname: Returns all file names
  /// </summary>
  /// <returns></returns>
  public Aval FNAMES()
  {
    Doslns();
    string[] ss = TieTable.GetFilenames(ExFlag.Trad, ChkTieParam.COMPONENT, out int width);
    return Aval.MakeChars
       (ss, [ss.Length, (aplLibraries.AplLibraryColl.Count > 0 && width < 22) ? 22 : width],
       true);
  }

  /// <summary>
  /// Doslns: Sets the the lib no. for current ties.
  /// </summary>
  internal void Doslns()
  {
    foreach (DictionaryEntry de in TieTable.Table)
    {
      int tn = Convert.ToInt32(de.Key);
      AplFile f = (AplFile)de.Value;
      // Negative tie numbers and extended files never belong to a library, so their LibNo is -1.
      if (tn < 0 || f.ExFlag == ExFlag.Ext)
        f.LibNo = -1;
      else
        f.LibNo = FindLibno(f.ShortName);
    }
  }

  /// <summary>
  /// FindLibno: Find a library no, given the full name of a file
  /// </summary>
  /// <param name="fn"></param>
  /// <returns></returns>
  internal int FindLibno(string fn)
  {
    // fn is any file spec; -1 if not in library

    if (fn.Length == 0 || fn[1] != ':')
      return -1;                      // not fully rooted path

    foreach (AplLibrary akv in aplLibraries.AplLibraryColl)
    {
      int p = akv.LibraryNo;
      string t = akv.LibraryPath;
      if (t.Length != 0)
      {
        // A bare drive library such as "C:" is skipped.
        if (t[1] != ':' || t.Length != 2)
        {
          int n = t.Length;
          // A trailing backslash on the library path is ignored, so the file's last separator must
          // sit exactly at its length. For example, C:\LIB\ and C:\LIB\X.DCF match with n=6.
          if (t[n - 1] == '\\')
            n--;
          if (n == fn.LastIndexOf('\\'))
          {
            var compareType = AplSysState.PathCase ? StringComparison.Ordinal : StringComparison.InvariantCultureIgnoreCase;
            if (string.Compare(t, 0, fn, 0, n, compareType) == 0)
              return p;
          }
        }
      }
    }
    return -1;
  }

  /// <summary>
  /// Fnums: Returns all (scalar) file numbers/ties
  /// </summary>
  /// <returns></returns>
  public Aval FNUMS()
  {
    int[] a = TieTable.GetTienos(ExFlag.Trad);
    if (a.Length != 0)
      return new Aval(a);
    else
      return new Aval(DT.Int, 0);
  }

  /// <summary>
  ///
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FRDAC(Aval left, Aval right)
  {
    LegacyFile f = ChkTie(right, 2, 1, ChkTieParam.COMPONENT, LegacyFile.AccessMatrixVal.FRDAC);
    try
    {
      int[,] a = f.ReadAccessMatrix();
      int r = a.GetLength(0);
      int c = a.GetLength(1);

      if (r == 0)
      {
        // An empty access matrix keeps its column count, giving a 0 by c result.
        return new Aval(DT.Int, [0, c]);
      }
      int[] i = new int[r * c];
      int il = 0;
      for (int ir = 0; ir < r; ir++)
      {
        for (int ic = 0; ic < c; ic++)
        {
          i[il++] = a[ir, ic];
        }
      }
      return new Aval(DT.Int, [r, c], i);
    }
    catch (Exception e)
    {
      if (e is DiskError)
        ClrHold();

      throw;	// return the error
    }
  }

  /// <summary>
  ///
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FRDCI(Aval left, Aval right)
  {
    int[] a = right.AsInt();

    // The argument is read before ChkTie; ChkTie rejects anything other than 2 or 3 elements, so
    // a[1] is the component number.
    LegacyFile f = ChkTie(right, 3, 2, ChkTieParam.COMPONENT, LegacyFile.AccessMatrixVal.FRDCI);
    try
    {
      if (f.CompInfo(a[1], out int width, out int hi, out int cl) != 0)
      {
        // The 10 elements are the width, the high value and 8 timestamp fields filled from cl.
        Aval z = new(DT.Double, 10);
        double[] x = z.DoubleValues;
        int zi = 0;
        x[zi++] = width;
        x[zi++] = hi;
        AplTime.FillTs(cl, x, ref zi);
        return z;
      }
      return null;
    }
    catch (Exception e)
    {
      if (e is DiskError)
        ClrHold();
      throw;	// return the error
    }
  }

  /// <summary>
  /// Read the file component
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FREAD(Aval left, Aval right)
  {
    int[] a = right.AsInt();
    LegacyFile f = ChkTie(right, 3, 2, ChkTieParam.COMPONENT, LegacyFile.AccessMatrixVal.FREAD);
    try
    {
      return f.Read(a[1]);
    }
    catch (Exception e)
    {
      if (e is DiskError)
        ClrHold();
      throw;	// return the error
    }
  }

  /// <summary>
  /// Move named file to another library by given name
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FRENAME(Aval left, Aval right)
  {
    LegacyFile f = ChkTie(right, 2, 1, ChkTieParam.COMPONENT, LegacyFile.AccessMatrixVal.FRENAME);

    if (f.ExFlag == ExFlag.Ext)
      throw new FileTieError();

    Fspec s;
    s.fn = null;
    s.fcn = 0;
    s.fsl = 0;
    s.fln = 0;
    s.fslspecified = 0;

    if (LegacyFile.MkFspec(aplLibraries, left, ref s, 'r') == 0)
      return null;

    // Renaming is refused while the file is tied for writing on a network share.
    if (0 != (f.Flag & AplFile.ShrNetwork) && 0 == (f.Flag & AplFile.FReadOnly))
      throw new NonceError();

    // A new size limit, when given and nonzero, must not fall below the current end of the file.
    if (s.fslspecified != 0 && s.fsl != 0 && s.fsl < f.Fend)
      throw new FileReservationError();

    try
    {
      LegacyFile.Rename(f, _userNum, s.fn, s.fsl);
    }
    catch (Exception e)
    {
      if (e is DiskError)
        ClrHold();
      throw;	// return the error
    }
    return null;
  }

  /// <summary>
  /// Freplace: Replaces a single component of file (can expand but not shrink)
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FREPLACE(Aval left, Aval right)
  {
    LegacyFile f =
       ChkTie(right, 3, 2, ChkTieParam.COMPONENT, LegacyFile.AccessMatrixVal.FREPLACE);
    try
    {
      f.Replace(right.AsInt()[1], left, _userNum);
      return null;
    }
    catch (Exception e)
    {
      if (e is DiskError)
        ClrHold();
      throw;	// return the error
    }
  }

  /// <summary>
  /// Fresize: Changes the number of components file can contain
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FRESIZE(Aval left, Aval right)
  {
    LegacyFile f =
       ChkTie(right, 2, 1, ChkTieParam.COMPONENT, LegacyFile.AccessMatrixVal.FRESIZE);
    if (left.Rank > 1)
      throw new RankError();

    if (left.Nelm > 1)
      throw new LengthError();

    int[] al = null;
    double[] ad = null;
    uint u = 0;

    // AsInt throws for values beyond int; those are retried as double and accepted up to
    // uint.MaxValue.
    try
    {
      al = left.AsInt();
    }
    catch
    {
      ad = left.AsDouble();
      if (0xffffffff < ad[0])
        throw new DomainError();
      u = Convert.ToUInt32(ad[0]);
    }

    if (al != null)
    {
      // A negative integer limit is a reservation error, not a domain error.
      if (0 > al[0])
        throw new FileReservationError();
      u = (uint)al[0];
    }

    try
    {
      f.Resize(u);
      return null;
    }
    catch (Exception e)
    {
      if (e is DiskError)
        ClrHold();
      throw;	// return the error
    }
  }

  /// <summary>
  /// Fsize: Return file size info
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FSIZE(Aval left, Aval right)
  {
    LegacyFile f = ChkTie(right, 2, 1, ChkTieParam.COMPONENT, LegacyFile.AccessMatrixVal.FSTIE);
    try
    {
      f.Size(out int cmp_no, out int pagesz, out uint fstatus, out uint end_byte, out uint max_byte);
      Aval ret = null;

      // The result falls back to double whenever any unsigned field exceeds int.MaxValue, so it is
      // never truncated.
      if ((end_byte > 0x7FFFFFFF) || (fstatus > 0x7fffffff) || (max_byte > 0x7fffffff))
      {
        ret = new Aval(new double[] { cmp_no, pagesz, fstatus, end_byte, max_byte });
      }
      else
      {
        ret = new Aval(new int[] { cmp_no, pagesz, (int)fstatus, (int)end_byte, (int)max_byte });
      }

      return ret;
    }
    catch (Exception e)
    {
      if (e is DiskError)
        ClrHold();
      throw;	// return the error
    }
  }

  /// <summary>
  /// Set the dyalog access matrix for a file, matrix must be n x 2 or nelm == 2
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FSTAC(Aval left, Aval right)
  {
    int[] a = left.AsInt();
    // A boxed argument is cloned so that SetAccessMatrix cannot change the caller's array.
    if (left.Type == DT.Aval)
      a = (int[])a.Clone();
    int rows, cols;
    int r = left.Rank;
    switch (r)
    {
      case 1:
        rows = 1;
        cols = left.Nelm;
        break;
      case 2:
        int[] t = left.Shape;
        rows = t[0];
        cols = t[1];
        break;
      // Only vectors (1 row) and matrices are accepted.
      default: throw new DomainError();	// set for signal method on return
    }

    LegacyFile f = ChkTie(right, 2, 1, ChkTieParam.COMPONENT, LegacyFile.AccessMatrixVal.FSTAC);

    try
    {
      f.SetAccessMatrix(rows, cols, a, _userNum);
      return null;
    }
    catch (Exception e)
    {
      if (e is DiskError)
        ClrHold();
      throw;	// return the error
    }
  }

  /// <summary>
  /// Open a legacy file
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FSTIE(Aval left, Aval right)
  {
    return CmptFtie(left, right, LegacyFile.AccessMatrixVal.FSTIE, ExFlag.Trad);
  }

  /// <summary>
  /// Open legacy file
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FTIE(Aval left, Aval right)
  {
    return CmptFtie(left, right, LegacyFile.AccessMatrixVal.FTIE, ExFlag.Trad);
  }

  /// <summary>
  /// Displatch routine for FSTIE and FTIE
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <param name="share"></param>
  /// <returns></returns>
  internal Aval CmptFtie(Aval left, Aval right, LegacyFile.AccessMatrixVal share, ExFlag flag)
  {
    // With no left argument, the call reports the tie mode of a single tie number instead of
    // tying.
    if (null == left)
    {
      // tie -> number ftie
      int[] tno = FileArgParse.GetInts(right);
      if (tno.Length != 1)
        throw new LengthError();

      return TieTable.GetTieMode(ChkTieParam.COMPONENT, tno[0]);
    }

    int[] c = AplFile.ChkTieno(right, ChkTieParam.COMPONENT);
    if (c == null)
      return null;

    if ((c.Length > 2) || (c.Length < 1))
      throw new LengthError();

    // This check is done before Fspec, MkFspec actually checks it also.
    if (!left.IsCharOrZc())
      throw new DomainError();

    if (left.Rank > 1)
      throw new RankError();

    Fspec s;
    s.fn = null;
    s.fcn = 0;
    s.fsl = 0;
    s.fln = 0;
    s.fslspecified = 0;

    if (LegacyFile.MkFspec(aplLibraries, left, ref s, 't') == 0)
      return null;
    string fn = s.fn;

    // Note: if already tied then MkFspec makes sure you've given the complete
    // file name.  LibNo will be set to -1 in that case

    // If tno is already in use remove it
    int tno2 = TieTable.FindTieByName(fn, ExFlag.Trad, false, false);
    if (tno2 != 0)
      Removenf(tno2);

    // If no sharing then allocate new file and from that we will take
    // the All access
    LegacyFile f;
    // A share value of 0 opens the file exclusively, and access starts as All.
    if (share == 0)
    {
      f = LegacyFile.Open(fn, true, _checkComponentFile, this);
      f.TieNo = c[0];
      f.PassNo = c.Length > 1 ? c[1] : 0;
      f.Access = -1;
      f.LibNo = -1;
      f.Flag = (int)share;
      f.ExFlag = flag;
      Instnf(f, c, 0);
      // Flag is reset after Instnf, so share information does not persist on exclusive ties.
      f.Flag = 0;
    }
    else
    {	// If WS is istalled then no sharing is allowed
      f = LegacyFile.Open(fn, false, _checkComponentFile, this);
      f.TieNo = c[0];
      f.PassNo = c.Length > 1 ? c[1] : 0;
      f.Access = -1;
      f.LibNo = -1;
      f.Flag = (int)share;
      f.ExFlag = flag;
      Instnf(f, c, 2);

      // test desired share mode allowed if not abort
      if (0 == (f.Access & AplFile.FReadOnly))
      {
        Removenf(c[0]);
        f.Fs.Close();
        throw new FileAccessError();
      }
      f.Flag = AplFile.FReadOnly;
    }

    f.LibNo = s.fln;

    // if dnet then set locking
    if (0 != AplFile.Network)
    {
      f.Flag |= AplFile.ShrNetwork;
      try
      {
        // On a network, releasing slot 0 checks that no other session holds the file exclusively.
        f.Unlock(0);	// check there is no exclusive lock
      }
      catch (Exception e)
      {
        if (e.HResult == -2147024809)
          f.DnetFail();
      }
    }
    return null;
  }

  /// <summary>
  /// FUNTIE:
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval FUNTIE(Aval left, Aval right)
  {
    int[] c = AplFile.ChkTieno(right, ChkTieParam.FUNTIE);
    if (c != null)
    {
      int[] arr = c;
      // Unknown tie numbers are skipped, so untying something not tied is not an error.
      foreach (int t in arr)
        if (TieTable.Table.Contains(t))
          Removenf(t);
    }
    return null;
  }

  /// <summary>
  /// Lib: Returns all libraries
  /// </summary>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval LIB(Aval right)
  {
    return FileLib.Flib(right, 'L', aplLibraries, AplSysState.PathCase);
  }

  /// <summary>
  /// LibCmd
  /// </summary>
  /// <param name="arg"></param>
  /// <param name="type"></param>
  /// <returns></returns>
  public Aval LibCmd(Chars arg, char type)
  {
    // An empty argument means the current folder.
    string lib = (arg.Length == 0) ? "." : arg.ToString();
    // A numeric argument, optionally followed by blanks, is treated as a library number when that
    // library exists. The arg[n] scans assume a non-digit follows within bounds.
    if (char.IsDigit(arg[0]))
    {
      int n = 0;
      while (char.IsDigit(arg[n]))
        n++;
      while (arg[n] is (' ' or '\t'))
        n++;
      if (n == arg.Length)
      {
        int n1 = FileLib.Cdec(arg.ToString(), 0, 0);
        if (aplLibraries.Contains(n1))
          lib = aplLibraries.GetAplLibrary(n1).LibraryPath;
      }
    }
    var res = FileLib.Lib(lib, type, AplSysState.PathCase);
    res.Sort(StringComparer.Ordinal); // Sorts List
    return Aval.MakeCharMat(res, true);
  }

  /// <summary>
  ///
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval LIBD(Aval left, Aval right)
  {
    if (right.Nelm == 0)
      return null;

    // library search -> strings
    if (right.Type != DT.Char &&
       right.Type != DT.Int &&
       right.Type != DT.Aval)
      return FileLib.LibPath(right, aplLibraries, AplSysState.PathCase);

    // library search -> nested vector
    if (right.Rank > 1)
      throw new RankError();

    //
    // In 11.0.947 the internal (serialized) state of Library searching has
    // been placed inside of the AplLibrary Object instance.
    //
    // This is to prevent incremental corruption of this object when
    // searching for *.G/*.D files as the methods used require the Wildcard
    // object to be cloned to store state, which was being set on the static
    // var Wildcard in the prior version of Legacy File IO.
    //
    // Creation of a new SerializeLib
    AplLibraries n = AplLibraries.DeSerializeFromXML(AplLibraries.SerializeToXML(aplLibraries));
    FileLib.AddAplLibraryToAplLibraries(AplLibrary.GetAplLibraryFromLibraryString(right.GetString(), true), ref n, false);
    aplLibraries = n;
    return null;
  }

  /// <summary>
  ///
  /// </summary>
  /// <returns></returns>
  public Aval LIBS()
  {
    if (aplLibraries.AplLibraryColl.Count == 0)
      return Aval.Const(MC.MC00RHOC);

    List<string> sl = [];
    StringBuilder sb = new();
    foreach (AplLibrary al in aplLibraries.AplLibraryColl)
    {
      // Library numbers are right-aligned in 10 columns.
      sb.AppendFormat("{0, 10} {1}", al.LibraryNo, AplSysState.PathCase ? al.LibraryPath : al.LibraryPath.Trim().ToUpperInvariant());
      sl.Add(sb.ToString());
      sb.Clear();
    }

    return Aval.MakeCharMat(sl.Select(c => c), true);
  }

  #region Legacy Functions

  /// <summary>
  ///
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval XFCREATE(Aval left, Aval right)
  {
    FileArgParse.GetTnPn(right, out int tno, out int passno);

    LegacyFileArgParse.ObtainFullPathSizeCN(left, out string fn, out int cn, out uint size, out int largeSize, AplSysState.PathCase);

    FileShare share;
    // On a network the file is created shareable so other sessions can tie it.
    if (0 != AplFile.Network)
      share = FileShare.ReadWrite;
    else
      share = FileShare.None;

    LegacyFile f = LegacyFile.CreateEx(fn, share, _userNum,
                                        largeSize, size, 1024, this);
    f.TieNo = tno;
    f.PassNo = 0;
    f.Access = -1;
    f.LibNo = -1;
    f.Flag = 0;
    f.ExFlag = ExFlag.Ext;

    try
    {
      TieTable.InstallTie(tno, f);
    }
    catch (Exception e)
    {
      try
      {
        f.Fs.Close();
      }
      catch (Exception)
      {
        // If cleanup fails, the original install error is rethrown; the delete removes the newly
        // created file.
        throw e;
      }
      try
      {
        File.Delete(fn);
      }
      catch (Exception)
      {
        throw e;
      }
      throw;
    }


    f.ConditionalSync(null);
    return null;
  }

  /// <summary>
  ///
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval XFDUP(Aval left, Aval right)
  {
    FileArgParse.GetTnPn(right, out int orgtno, out int orgpassno);

    LegacyFileArgParse.ObtainFullPathSizeCN(left, out string fn, out int cn, out uint size, out int largeSize, AplSysState.PathCase);

    if (TieTable.FindTieByNumber(orgtno) == 0 || TieTable[orgtno].ExFlag != ExFlag.Ext)
      throw new FileTieError();

    LegacyFile file = (LegacyFile)TieTable[orgtno];

    // Extended files compare by long name when one exists and by short name otherwise.
    if (((file.LongName.Length == 0 && file.ShortName == fn) ||
         (file.LongName.Length > 0 && file.LongName == fn)) &&
         0 == (file.Flag & AplFile.FReadOnly))
      throw new NonceError(); // name clash

    // Extended duplicate needs access bit 16384.
    if (0 == ((int)LegacyFile.AccessMatrixVal.FDUP & file.Access) || orgpassno != file.PassNo)
      throw new FileAccessError();

    try
    {
      // duplicate to filename
      LegacyFile.DuplicateEx(file, _userNum, fn, size, largeSize);
      // A tie number cleared to 0 by DuplicateEx means the original tie is gone, so the table
      // entry is removed.
      if (file.TieNo == 0)
        TieTable.RemoveTie(orgtno);
      return null;
    }
    catch (Exception e)
    {
      if (e is DiskError)
        ClrHold();
      throw;	// return the error
    }
  }

  /// <summary>
  ///
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval XFERASE(Aval left, Aval right)
  {
    FileArgParse.GetTnPn(right, out int tno, out int passno);
    string fn = AplFile.ObtainFullPathName(left, AplSysState.PathCase);
    if (TieTable.FindTieByNumber(tno) == 0 || TieTable[tno].ExFlag != ExFlag.Ext)
      throw new FileTieError();
    if (fn != TieTable[tno].LongName)
      throw new FilenameError();
    if (0 == (4 & TieTable[tno].Access) || passno != TieTable[tno].PassNo)
      throw new FileAccessError();

    // bomb out if tied to original file
    if (0 == (TieTable[tno].Flag & AplFile.FReadOnly))
      throw new FileAccessError();

    try
    {
      TieTable[tno].Fs.Close();
    }
    catch (Exception e)
    {
      throw new FxHostError("Close", HostErrorNo.QXfEraseErr1, e);
    }
    // The tie is removed before deleting, so a failed delete still leaves the file untied.
    TieTable.RemoveTie(tno);

    try
    {
      LegacyFile.Erase(fn);
    }
    catch (Exception e)
    {
      throw new FxHostError("Delete", HostErrorNo.QXfEraseErr2, e);
    }

    return null;
  }

  /// <summary>
  ///
  /// </summary>
  /// <returns></returns>
  public Aval XFNAMES()
  {
    string[] fns = TieTable.GetFilenames(ExFlag.Ext, ChkTieParam.COMPONENT, out int width);
    return Aval.MakeChars(fns, [fns.Length, width], true);
  }

  /// <summary>
  ///
  /// </summary>
  /// <returns></returns>
  public Aval XFNUMS()
  {
    int[] a = TieTable.GetTienos(ExFlag.Ext);
    if (a.Length != 0)
      return new Aval(a);
    else
      return new Aval(DT.Int, 0);
  }

  /// <summary>
  ///
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval XFRENAME(Aval left, Aval right)
  {
    //
    // Rename the file if it's open exclusivly for the writer
    //
    FileArgParse.GetTnPn(right, out int tno, out int passno);
    string fn = AplFile.ObtainFullPathName(left, AplSysState.PathCase);

    if (TieTable.FindTieByNumber(tno) == 0 || TieTable[tno].ExFlag != ExFlag.Ext)
      throw new FileTieError();

    LegacyFile f = (LegacyFile)TieTable[tno];

    // Renaming requires a shared (read-only) tie.
    if (0 == (f.Flag & AplFile.FReadOnly))
      throw new NonceError();

    if (0 == ((int)LegacyFile.AccessMatrixVal.FRENAME & f.Access) || passno != f.PassNo)
      throw new FileAccessError();

    try
    {
      LegacyFile.RenameEx(f, fn, _userNum);
      if (f.TieNo == 0)
        TieTable.RemoveTie(tno);
      return null;
    }
    catch (Exception e)
    {
      if (e is DiskError)
        ClrHold();
      throw;	// return the error
    }
  }

  /// <summary>
  ///
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval XFSTIE(Aval left, Aval right)
  {
    return CmptTie(left, right, LegacyFile.AccessMatrixVal.FSTIE, ExFlag.Ext);
  }

  /// <summary>
  ///
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <returns></returns>
  public Aval XFTIE(Aval left, Aval right)
  {
    return CmptTie(left, right, LegacyFile.AccessMatrixVal.FTIE, ExFlag.Ext);
  }

  /// <summary>
  ///
  /// </summary>
  /// <param name="left"></param>
  /// <param name="right"></param>
  /// <param name="share"></param>
  /// <returns></returns>
  internal Aval CmptTie(Aval left, Aval right, LegacyFile.AccessMatrixVal share, ExFlag flag)
  {
    if (null == left)
    {
      // tie -> number ftie
      int[] tno = FileArgParse.GetInts(right);
      if (tno.Length != 1)
        throw new LengthError();
      return TieTable.GetTieMode(ChkTieParam.COMPONENT, tno[0]);
    }

    FileArgParse.GetTnPn(right, out int tno1, out int passno);
    string fn = AplFile.ObtainFullPathName(left, AplSysState.PathCase);

    // If tno is already in use remove it
    int tno2 = TieTable.FindTieByName(fn, flag, false, false);
    if (tno2 != 0)
      Removenf(tno2);

    // read open file in contention mode where nfiles allows it - if sharing is prohibited by the
    // WS then open it fully PRohibited
    LegacyFile f;
    // Only an exclusive request on a network opens with ReadWrite sharing; every other case opens
    // with FileShare.None.
    f = (0 == share && AplFile.Network != 0) ? LegacyFile.OpenEx(fn, FileShare.ReadWrite,
                                                                  _checkComponentFile, this)
                                              : LegacyFile.OpenEx(fn, FileShare.None,
                                                                  _checkComponentFile, this);
    f.TieNo = tno1;
    f.PassNo = passno;
    f.Flag = (int)share;
    f.ExFlag = flag;
    f.Access = -1;
    f.LibNo = -1;
    try
    {
      TieTable.InstallTie(tno1, f);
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
      throw;
    }

    int ffs = 0;
    try
    {
      ffs = f.SetAcc(tno1, (int)share, _userNum);
      f.Access = ffs;

      // Check to see if we've opened what was requested
      if (ffs != 0 && 0 != share && 0 == (2 & ffs))
      {
        ffs = 0;
        throw new FileAccessError();
      }
    }
    finally
    {
      // ffs stays 0 both when SetAcc denies access and when it throws, so the tie is never left
      // installed without access.
      if (ffs == 0)
      {
        TieTable.RemoveTie(tno1);
        try
        {
          f.Fs.Close();
        }
        catch (Exception e)
        {
          throw new FxHostError("Close", HostErrorNo.QXfTieErr4, e);
        }
      }
    }

    return null;
  }

  #endregion
}
