/*
 * Implements ⎕CHDIR, which changes the process current directory while keeping a per-drive record
 * of directories in apl.CurDirs. Both arguments are validated and blank-trimmed by Dltb. The right
 * argument is then classed as a UNC path, a drive-qualified path ("X:..."), a plain path or empty,
 * and the optional left argument as a drive letter or empty. Flags set by that classing choose
 * which of the later blocks run, in a fixed order: left-drive switch, directory lookup, path
 * change, UNC change and the A32 call. The result is the directory looked up before any path
 * change.
 */
using BrideTo.Data;
using System;
using System.IO;
using System.Text;

namespace BrideTo.Core
{
    /// <summary>
    ///     QuadCHDIR:  ⎕CHDIR - Changes the current directory.
    /// </summary>
    internal partial class Quad
    {
        [DevStatus(
            Q.CHDIR,
            "CodeBy: Blake",
            "Done"
        )]
        internal static Aval CHDIR(Apl apl, Aval avLeft, Aval avRight)
        {
            // An empty right argument passes whatever its type and leads to the lookup-only branch
            // further down.
            if (avRight.Type != DT.Char && avRight.Type != DT.Zc && avRight.Type != DT.Ucs && avRight.Nelm != 0)
            {
                throw new DomainError();
            }

            if (avRight.Rank > 1)
            {
                throw new RankError();
            }

            // Trimming happens before any length test, so ' C:\x ' is classed as 'C:\x'; with
            // PathCase set Dltb leaves the blanks in place.
            Dltb(ref avRight, apl.aplSysState.PathCase);

            // Each flag is set only by the classing below and gates one later block: lfset the
            // left-drive switch, getDefDir the lookup of the current drive's directory, setDir the
            // lookup for a drive named on the right, dirpath the change to a typed path and uncDir
            // the change to a UNC path; curDir records that the right argument names no drive.
            var setCurDrive = false;
            var Rdrive = '\0';
            var Ldrive = '\0';
            var lfset = false;
            var okdrvq = false;
            var curDir = true;
            var getDefDir = true;
            var setDir = false;
            var uncDir = false;
            var dirpath = false;

            string tpath = null;
            string lpath;

            if (avLeft != null)
            {
                if (avLeft.Type != DT.Char
                    && avLeft.Type != DT.Zc
                    && avLeft.Type != DT.Ucs
                    && avLeft.Nelm != 0)
                {
                    throw new DomainError();
                }

                if (avLeft.Rank > 1)
                {
                    throw new RankError();
                }

                Dltb(ref avLeft, apl.aplSysState.PathCase);

                // After trimming, the left argument must be one letter such as 'D' ('D:' gives
                // LENGTH ERROR); an empty one is valid only with a UNC right argument.
                if (avLeft.Nelm > 1)
                {
                    throw new LengthError();
                }

                if (avLeft.Nelm == 0)
                {
                    setCurDrive = true;
                }
                else
                {
                    var tlpath = avLeft.GetString();
                    if (!char.IsBetween(tlpath[0], 'A', 'Z') && !char.IsBetween(tlpath[0], 'a', 'z'))
                    {
                        throw new DomainError();
                    }

                    Ldrive = tlpath[0];
                    lfset = true;
                }
            }

            // A UNC path needs at least three elements whose first two are the same slash, e.g.
            // \\srv\share or //srv; a mixed pair such as /\ does not count.
            if (avRight.Nelm > 2)
            {
                var ts = avRight.GetString();
                if ((ts[0] == '/' || ts[0] == '\\') && ts[0] == ts[1])
                {
                    okdrvq = true;
                }
            }

            if (okdrvq)
            {
                // A UNC path needs an empty left argument, and the else branch rejects an empty
                // left argument for anything else, so a missing left argument makes every UNC path
                // a DOMAIN ERROR.
                if (!setCurDrive)
                {
                    throw new DomainError();
                }

                getDefDir = true;
                setDir = false;
                dirpath = false;
                uncDir = true;
            }
            else
            {
                if (setCurDrive)
                {
                    throw new DomainError();
                }

                // A letter followed by ':' marks a drive-qualified path; dirpath is set only when
                // more follows the colon, so 'D:' alone reports D's recorded directory without
                // moving the process.
                if (avRight.Nelm >= 2 && avRight.GetString()[1] == ':')
                {
                    curDir = false;

                    var ts = avRight.GetString();
                    if (!char.IsBetween(ts[0], 'A', 'Z') && !char.IsBetween(ts[0], 'a', 'z'))
                    {
                        throw new DomainError();
                    }

                    Rdrive = ts[0];
                    getDefDir = false;
                    setDir = true;
                    uncDir = false;

                    dirpath = ts.Length > 2;
                }
                else if (avRight.Nelm > 0)
                {
                    getDefDir = true;
                    setDir = false;
                    uncDir = false;
                    dirpath = true;
                }
                else if (avRight.Nelm == 0)
                {
                    getDefDir = true;
                    setDir = false;
                    uncDir = false;
                    dirpath = false;
                }
                else
                {
                    throw new DomainError();
                }
            }

            // The process moves to the bare drive 'D:' and D becomes CurDrive before the lookup,
            // so the result then reports D's directory; the letter is upper-cased unless PathCase
            // is set.
            if (lfset)
            {
                try
                {
                    Directory.SetCurrentDirectory(Ldrive + ":");
                }
                catch (Exception ex)
                {
                    throw new HostError("Directory.SetCurrentDirectory", HostErrorNo.QChdirErr1, ex);
                }

                apl.CurDirs.CurDrive = !apl.aplSysState.PathCase ? char.ToUpper(Ldrive) : Ldrive;
            }

            if (getDefDir)
            {
                // For the default drive the recorded path is used once DefaultDriveDirSet is true;
                // until then the host's current directory is returned and nothing is recorded.
                if (apl.CurDirs.CurDrive == apl.CurDirs.DefaultDrive)
                {
                    if (apl.CurDirs.DefaultDriveDirSet)
                    {
                        tpath = lpath = apl.CurDirs[apl.CurDirs.DefaultDrive].Path;
                    }
                    else
                    {
                        try
                        {
                            lpath = Directory.GetCurrentDirectory();
                        }
                        catch (Exception ex)
                        {
                            throw new HostError("Directory.GetCurrentDirectory", HostErrorNo.QChdirErr2, ex);
                        }

                        tpath = lpath;
                    }
                }
                else
                {
                    var lChar = apl.CurDirs.CurDrive;
                    var dir = apl.CurDirs[lChar];
                    // A drive seen for the first time gets an entry holding the root directory
                    // name from DriveInfo, e.g. E:\ for drive E; with PathCase set an unknown
                    // drive is an error instead.
                    if (dir == null)
                    {
                        if (apl.aplSysState.PathCase)
                        {
                            throw new CurDirKeyNotFound(lChar + " Drive");
                        }

                        DriveInfo driveInfo;
                        try
                        {
                            driveInfo = new DriveInfo(lChar.ToString());
                        }
                        catch (Exception ex)
                        {
                            throw new HostError("DriveInfo of " + lChar, HostErrorNo.QChdirErr3, ex);
                        }

                        apl.CurDirs[lChar] = new Dir(driveInfo.RootDirectory.Name, false);
                        dir = apl.CurDirs[lChar];
                    }

                    tpath = lpath = dir.Path;
                }

                // After a left-argument drive switch with no path to apply, the process is moved
                // to the directory recorded for that drive.
                if (lfset && !dirpath)
                {
                    try
                    {
                        Directory.SetCurrentDirectory(lpath);
                    }
                    catch (Exception ex)
                    {
                        throw new HostError("Directory.SetCurrentDirectory", HostErrorNo.QChdirErr4, ex);
                    }
                }
            }

            if (setDir)
            {
                // For a drive-qualified right argument the result is that drive's recorded
                // directory. For the default drive whose directory is not yet recorded,
                // GetDefaultDriveDir asks the host by visiting 'X:' and then returning to the
                // current directory.
                if ((!apl.aplSysState.PathCase ? char.ToUpper(Rdrive) : Rdrive)
                    == apl.CurDirs.DefaultDrive)
                {
                    if (apl.CurDirs.DefaultDriveDirSet)
                    {
                        tpath = apl.CurDirs[apl.CurDirs.DefaultDrive].Path;
                    }
                    else
                    {
                        try
                        {
                            lpath = Directory.GetCurrentDirectory();
                        }
                        catch (Exception ex)
                        {
                            throw new HostError("Directory.GetCurrentDirectory", HostErrorNo.QChdirErr5, ex);
                        }

                        tpath = GetDefaultDriveDir(Rdrive, lpath);
                    }
                }
                else
                {
                    var dir = apl.CurDirs[
                        !apl.aplSysState.PathCase ? char.ToUpper(Rdrive) : Rdrive
                    ];
                    // Unlike the current-drive lookup, a non-default drive with no record is an
                    // error here whatever PathCase is.
                    if (dir == null)
                    {
                        throw new CurDirKeyNotFound(Rdrive + " Drive");
                    }

                    tpath = dir.Path;
                }
            }

            if (dirpath)
            {
                lpath = "";
                try
                {
                    lpath = Directory.GetCurrentDirectory();
                }
                catch (Exception ex)
                {
                    throw new HostError("Directory.GetCurrentDirectory", HostErrorNo.QChdirErr6, ex);
                }

                var npath = avRight.GetString();
                string path;

                // The typed path is made absolute before use. On a UNC current drive it is
                // resolved against the process directory. On another current drive it is prefixed
                // with that drive, so CurDrive 'D' and '\data' give 'D:\data' on Windows. A
                // drive-qualified path is used as typed.
                if (curDir && apl.CurDirs.CurDrive == '\\')
                {
                    path = Path.GetFullPath(npath);
                }
                else if (curDir)
                {
                    var sb = new StringBuilder();
                    sb.AppendFormat(apl.CurDirs.CurDrive + ":");
                    sb.Append(npath);
                    // Off Windows there are no drives: the path is taken from the current directory.
                    path = OperatingSystem.IsWindows() ? sb.ToString() : Path.GetFullPath(npath);
                }
                else
                {
                    path = npath;
                }

                try
                {
                    Directory.SetCurrentDirectory(path);
                }
                catch (Exception ex)
                {
                    throw new HostError("Directory.SetCurrentDirectory", HostErrorNo.QChdirErr7, ex);
                }

                try
                {
                    // The record is keyed by the path's first character (its drive letter for
                    // drive paths) and takes the directory the host settled on, so parts like '..'
                    // end up resolved.
                    var dir = apl.CurDirs[
                        !apl.aplSysState.PathCase ? char.ToUpper(path[0]) : path[0]
                    ];
                    dir.Path = Directory.GetCurrentDirectory();
                    dir.Updated = true;
                }
                catch (Exception ex)
                {
                    throw new HostError("Directory.GetCurrentDirectory", HostErrorNo.QChdirErr8, ex);
                }

                // The first change onto a drive other than the default also records the default
                // drive's directory through GetDefaultDriveDir, which leaves the process back in
                // the new path; lpath then holds that default-drive directory.
                if (
                    (!apl.aplSysState.PathCase ? char.ToUpper(path[0]) : path[0])
                    != apl.CurDirs.DefaultDrive
                    && !apl.CurDirs.DefaultDriveDirSet
                    && !(apl.CurDirs.CurDrive == '\\')
                )
                {
                    lpath = GetDefaultDriveDir(apl.CurDirs.DefaultDrive, path);
                    var dir = apl.CurDirs[apl.CurDirs.DefaultDrive];
                    dir.Path = lpath;
                    dir.Updated = true;
                    apl.CurDirs.DefaultDriveDirSet = true;
                }
                else if (apl.CurDirs.CurDrive == '\\')
                {
                    apl.CurDirs.DefaultDriveDirSet = true;
                }

                // ccd2 is the root drive of lpath, which is either the directory current before
                // the change or the default-drive directory just recorded.
                var ccd2 = '\0';
                try
                {
                    if (lpath is not null)
                        ccd2 = Path.GetPathRoot(lpath)[0];
                }
                catch (Exception ex)
                {
                    throw new HostError("Path.GetPathRoot", HostErrorNo.QChdirErr9, ex);
                }

                // Without a left argument, a path on another drive does not change the current
                // drive: the process is returned to lpath. For example, from C:\a, ⎕CHDIR 'D:\x'
                // records D:\x for D and then goes back to C:\a.
                if (
                    !lfset
                    && !((!apl.aplSysState.PathCase ? char.ToUpper(ccd2) : ccd2) == (!apl.aplSysState.PathCase
                        ? char.ToUpper(path[0])
                        : path[0]))
                )
                {
                    try
                    {
                        if (lpath is not null)
                            Directory.SetCurrentDirectory(lpath);
                    }
                    catch (Exception ex)
                    {
                        throw new HostError("Directory.SetCurrentDirectory", HostErrorNo.QChdirErr10, ex);
                    }
                }

                if ((!apl.aplSysState.PathCase ? char.ToUpper(path[0]) : path[0]) == apl.CurDirs.DefaultDrive)
                {
                    if (!apl.CurDirs.DefaultDriveDirSet)
                    {
                        apl.CurDirs.DefaultDriveDirSet = true;
                    }
                }
            }

            // A UNC path becomes the process directory and is recorded under the key '\', which
            // also becomes CurDrive, so later plain paths resolve against it.
            if (uncDir)
            {
                var hlp = avRight.GetString();
                try
                {
                    Directory.SetCurrentDirectory(hlp);
                }
                catch (Exception ex)
                {
                    throw new HostError("Directory.SetCurrentDirectory", HostErrorNo.QChdirErr11, ex);
                }
                

                if (!apl.CurDirs.Dirs.ContainsKey('\\'))
                {
                    apl.CurDirs['\\'] = new Dir("", false);
                }

                var dir = apl.CurDirs['\\'];
                dir.Path = hlp;
                dir.Updated = true;
                apl.CurDirs.CurDrive = '\\';

                // Unless the default drive's directory is already recorded, it is read and
                // recorded here when the UNC text's first character differs from the default
                // drive.
                if (
                    (!apl.aplSysState.PathCase ? char.ToUpper(hlp[0]) : hlp[0])
                    != apl.CurDirs.DefaultDrive
                    && !apl.CurDirs.DefaultDriveDirSet
                )
                {
                    var temp = GetDefaultDriveDir(apl.CurDirs.DefaultDrive, hlp);
                    dir = apl.CurDirs[apl.CurDirs.DefaultDrive];
                    dir.Path = temp;
                    dir.Updated = true;
                    apl.CurDirs.DefaultDriveDirSet = true;
                }

                if (apl.CurDirs.CurDrive == apl.CurDirs.DefaultDrive)
                {
                    if (!apl.CurDirs.DefaultDriveDirSet)
                    {
                        apl.CurDirs.DefaultDriveDirSet = true;
                    }
                }
            }

            // The request is repeated through apl.A32.QuadCall with the arguments as trimmed by
            // Dltb, passed right first and then left.
            if (apl.IsA32Running)
            {
                apl.A32.QuadCall(Q32.QCHDIR, avRight, avLeft);
            }

            // tpath was fixed by the lookup blocks before any path change, so a path change
            // returns the directory recorded before it.
            return Aval.MakeChars(tpath);
        }

        /// <summary>
        /// Reads the directory the host resolves for a bare drive designator by switching the
        /// process to 'X:' and back. The process ends in oldPath, so callers pass the directory
        /// they want to stay in. A failure leaves the process wherever the last successful switch
        /// put it.
        /// </summary>
        internal static string GetDefaultDriveDir(char drive, string oldPath)
        {
            var sb = new StringBuilder();
            sb.AppendFormat(drive + ":");

            try
            {
                Directory.SetCurrentDirectory(sb.ToString());
            }
            catch (Exception ex)
            {
                throw new HostError("Directory.SetCurrentDirectory", HostErrorNo.QChdirErr12, ex);
            }

            var newPath = "";
            try
            {
                newPath = Directory.GetCurrentDirectory();
            }
            catch (Exception ex)
            {
                throw new HostError("Directory.GetCurrentDirectory", HostErrorNo.QChdirErr17, ex);
            }
                

            try
            {
                Directory.SetCurrentDirectory(oldPath);
            }
            catch (Exception ex)
            {
                throw new HostError("Directory.SetCurrentDirectory", HostErrorNo.QChdirErr10, ex);
            }

            return newPath;
        }

        /// <summary>
        /// Trims a path argument in place. Text with no space at either end is left untouched.
        /// Otherwise it is rebuilt as a character vector, whitespace-trimmed unless PathCase is
        /// set, or as an empty Boolean vector when nothing remains. For example, '  C ' becomes 'C'
        /// and a single ' ' becomes empty.
        /// </summary>
        internal static void Dltb(ref Aval arg, bool pathcase)
        {
            var largelm = arg.Nelm;
            // A string scalar (as the system commands pass) holds the whole path in one element.
            if (arg.Type == DT.String) largelm = arg.GetString().Length;

            if (largelm == 0)
            {
            }
            else
            {
                var tfPath = arg.GetString();
                if (tfPath[0] != ' ' && !(tfPath[largelm - 1] == ' '))
                {
                    return;
                }

                int le;
                if (largelm == 1)
                {
                    le = 0;
                }
                else
                {
                    if (!pathcase)
                    {
                        tfPath = tfPath.Trim();
                    }

                    if (tfPath.Length == 0)
                    {
                        le = 0;
                    }
                    else
                    {
                        le = tfPath.Length;
                    }
                }

                arg = le == 0 ? new Aval(DT.Bool, 0) : new Aval(tfPath.ToCharArray());
            }
        }
    }
}
