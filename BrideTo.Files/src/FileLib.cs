/*
 * Resolves file and library names and lists library contents. LegacyFileArgParse splits a file
 * argument into a path, an optional size and a component number. Xlib and Flib turn their argument
 * into a folder, with MkLib mapping a library number to its registered path. Lib and LibAddPat
 * split off a wildcard and normalise the folder, FindWhat adapts the pattern to the listing type,
 * LibWin enumerates and re-filters with LibWinRematch, and VectorToMatrixAndSort builds a sorted
 * character matrix. DoselnEx makes paths absolute for AddAplLibraryToAplLibraries, which registers
 * numbered library paths.
 */
using AlbeTix.LibraryInfo;
using BrideTo.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace BrideTo.Files
{
    public class LegacyFileArgParse: FileArgParse
    {
        /// <summary>
        /// Defaults are component 1, size 0 and sizeSpecified 0. For a vector of 1 to 3 items that
        /// passes the IsNosh and IsHet test, the cases fall through: 3 items read the component at
        /// index 2, 2 items read the size at index 1, and then item 0 becomes the path. For example
        /// (path 1000 2) gives size 1000, sizeSpecified 1 and component 2. Any other argument is
        /// taken whole as the path.
        /// </summary>
        internal static void ObtainFullPathSizeCN(Aval av, out String filePath, out Int32 sizeSpecified, out UInt32 size, out Int32 cmptNo, Boolean pathcase)
        {
            if (av.Rank > 1) { throw new RankError(); }
            cmptNo = 1;
            size = 0;
            sizeSpecified = 0;
            av = av.DeString();
            if (av.IsNosh && !av.IsHet)
            {
                switch (av.Nelm)
                {
                    case 3:
                        cmptNo = GetIntUnlessMT(av, 2);
                        // An empty nested item reads as 0, so it is rejected here along with any
                        // negative number.
                        if (cmptNo <= 0) { throw new DomainError(); }
                        goto case 2;
                    case 2:
                        size = GetUIntUnlessMT(av, 1);
                        sizeSpecified = 1;
                        goto case 1;
                    case 1:
                        av = av.Pick(0);
                        break;
                    default:
                        throw new LengthError();
                }
            }
            filePath = AplFile.ObtainFullPathName(av, pathcase);
        }

        /// <summary>
        /// Reads item idx by its storage type: booleans give 0 or 1, doubles go through
        /// Num.CheckInt, a nested empty vector gives 0 in place of a number, and a nested item of
        /// rank above 1 raises RankError.
        /// </summary>
        private static Int32 GetIntUnlessMT(Aval av, Int32 idx)
        {
            switch (av.Type)
            {
                case DT.Bool:
                    return av.BoolValues[idx] ? 1 : 0;
                case DT.Int:
                    return av.IntValues[idx];
                case DT.Double:
                    return Num.CheckInt(av.DoubleValues[idx]);
                case DT.Aval:
                    av = av.Pick(idx);
                    if (av.Nelm == 0 && av.Rank == 1) { return 0; }
                    if (av.Rank > 1) { throw new RankError(); }
                    return av.GetInt();
                default:
                    throw new DomainError();
            }
        }

        /// <summary>
        /// Same reading as GetIntUnlessMT, but values go through Num.CheckUInt, and a nested item
        /// is read as a long first.
        /// </summary>
        private static UInt32 GetUIntUnlessMT(Aval av, Int32 idx)
        {
            switch (av.Type)
            {
                case DT.Bool:
                    return av.BoolValues[idx] ? (uint)1 : 0;
                case DT.Int:
                    return Num.CheckUInt(av.IntValues[idx]);
                case DT.Double:
                    return Num.CheckUInt(av.DoubleValues[idx]);
                case DT.Aval:
                    av = av.Pick(idx);
                    if (av.Nelm == 0 && av.Rank == 1) { return 0; }
                    if (av.Rank > 1) { throw new RankError(); }
                    return Num.CheckUInt(av.GetLong());
                default:
                    throw new DomainError();
            }
        }
    }

    public class FileLib
    {
        public const Int32 MAX_PATH = 260;
        const String _wsPostFix = ".ws64";
        const Int32 _prefixColWidth = 11;
        const Char _libPathType = 'l';

        /// <summary>
        /// Flags 0x01+0x04+0x08+0x10: folders are listed with a trailing separator, files keep
        /// their extension, and every name is re-checked against the pattern.
        /// </summary>
        public static Aval Xlib(Aval arg, Boolean pathcase)
        {
            const Int32 fla = 0x01 + 0x04 + 0x08 + 0x10;
            String dir = AplFile.GetFileName(arg, pathcase);
            LibAddPat(ref dir, out String pat, pathcase);
            List<String> ls = FileLib.LibWin(dir, pat, fla, pathcase);
            return VectorToMatrixAndSort(ls);
        }

        /// <summary>
        /// Rows get the library-number column only when a number was given, because MkLib leaves
        /// libno at -1 for text; 'L' listings are never formatted.
        /// </summary>
        internal static Aval Flib(Aval right, Char type, AplLibraries aplLibraries, Boolean pathcase)
        {
            Int32 fla = 1, libno;
            if (right.Type == DT.Zc && right.Nelm > 0) { fla = 0; }
            List<String> ls = Lib(MkLib(right, out libno, aplLibraries, pathcase), type, pathcase);
            return VectorToMatrixAndSort(ls, ls != null && type != 'L' && fla != 0 && libno >= 0, libno);
        }

        /// <summary>
        /// Splits a trailing wildcard name from its folder. Example: "ws/a*.x" gives folder "ws/"
        /// and pattern "a*.x". "ws/abc" has no wildcard, so it becomes folder "ws/abc" and a separator, with
        /// pattern "*". Returns true only when a wildcard was found.
        /// </summary>
        static Boolean LibAddPat(ref String acArg, out String findWhat, Boolean pathcase)
        { // sets findWhat unless return value is true
            if (!pathcase)
                acArg = acArg.TrimEnd();
            Int32 argLen = acArg.Length, n = argLen - 1;
            Boolean patOnly = false;
            // Scans back to the last ':', '\\' or '/', noting any '*' or '?' in the final name.
            while (0 <= n && acArg[n] != ':' && acArg[n] != '\\' && acArg[n] != '/')
            {
                if (acArg[n] == '*' || acArg[n] == '?') patOnly = true;
                n--;
            }
            // True only when something follows the last separator; "ws/" takes the else branch and
            // keeps its folder with pattern "*".
            if (n < argLen - 1)
            {
                if (patOnly)
                {
                    findWhat = acArg.Substring(n + 1, argLen - n - 1);
                    acArg = acArg.Substring(0, n + 1);
                }
                else
                {
                    acArg += Path.DirectorySeparatorChar;
                    findWhat = "*";
                }
            }
            else
            {
                findWhat = "*";
            }
            // For example "a*" leaves an empty folder, which becomes the current directory
            // followed by a separator.
            if (acArg.Length == 0) acArg = "." + Path.DirectorySeparatorChar;
            return patOnly;
        }

        /// <summary>
        /// Flag bits: 0x08 also lists subfolders, 0x04 appends a separator to them, 0x10 re-matches
        /// each name with LibWinRematch, and 0x02 strips the last extension from file names. Names
        /// are returned relative to pathPat, with folders first.
        /// </summary>
        private static List<String> LibWin(String pathPat, String findWhat, Int32 flags, Boolean pathcase, Boolean findWhatCase = false)
        {
            List<String> ls = new List<String>();
            if ((flags & 0x08) != 0)
            {
                IEnumerable<String> dirs;
                try
                {
                    dirs = Directory.EnumerateDirectories(pathPat, findWhat);
                }
                catch(Exception ex)
                {
                    if (ex is DirectoryNotFoundException) { throw new LibraryNotFoundError(); }
                    else { throw new FxHostError("Directory.EnumerateDirectories", HostErrorNo.FxLibErr2, ex); }
                }
                // Enumeration is lazy, so IO failures on the folder list surface inside this loop
                // and are reported as ArgumentError.
                try
                {
                    foreach (var x in dirs)
                    {
                        // Entries begin with pathPat as it was passed, so removing that length
                        // leaves the bare name.
                        String s = x.Remove(0, pathPat.Length);
                        Boolean mt = true;
                        if ((flags & 0x10) != 0 && LibWinRematch(findWhat, 0, s, 0, pathcase) == 0) mt = false;
                        if (mt)
                        {
                            if ((flags & 0x04) != 0) ls.Add(s + Path.DirectorySeparatorChar);
                            else ls.Add(s);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (ex is IOException) { throw new ArgumentError(ex.Message); }
                    else { throw; }
                }
            }
            IEnumerable<String> files;
            try 
            {
                // Without pathcase names match in any case, also where the file system tells case.
                if (!pathcase) { files = Directory.EnumerateFiles(pathPat, findWhat, new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive }); }
                else
                {
                    EnumerationOptions skEnumerationOptions = new EnumerationOptions();
                    // FindWhat sets findWhatCase when it appended ".SF" itself, so that extension
                    // matches in any case on a case-sensitive path.
                    skEnumerationOptions.MatchCasing = findWhatCase ? MatchCasing.CaseInsensitive : MatchCasing.CaseSensitive;
                    files = Directory.EnumerateFiles(pathPat, findWhat, skEnumerationOptions);
                }
            }
            catch (Exception ex)
            {
                if (ex is DirectoryNotFoundException) { throw new LibraryNotFoundError(); }
                else { throw new FxHostError("Directory.EnumerateFiles", HostErrorNo.FxLibErr1, ex); }
            }
            foreach (var x in files)
            {
                String s = x.Remove(0, pathPat.Length);
                Boolean mt = true;
                // A second filter with the same case rules drops any name the enumeration returned
                // that this matcher rejects.
                if ((flags & 0x10) != 0 && LibWinRematch(findWhat, 0, s, 0, pathcase, findWhatCase) == 0) mt = false;
                if (mt)
                {
                    if ((flags & 0x02) != 0)  // remove .last extension
                    {
                        // Lib sets 0x02 only for 'f' listings, whose patterns always end in a
                        // dotted extension, so every matching name has a dot to cut at.
                        Int32 i = s.LastIndexOf('.');
                        ls.Add(s.Remove(i, s.Length - i));
                    }
                    else ls.Add(s);
                }
            }
            return ls;
        }

        /// <summary>
        /// Returns 1 when the whole target matches, else 0. A '*' first tries the rest of the
        /// pattern at the current position, then consumes one target character and tries again, so
        /// "a*.SF" matches "abc.SF" once "bc" is consumed. Letters compare lowered without
        /// pathcase, exactly with pathcase, and lowered invariantly with pathcase plus
        /// findWhatCase.
        /// </summary>
        static Int32 LibWinRematch(String src, Int32 srcIdx, String tar, Int32 tarIdx, Boolean pathcase, bool findWhatCase = false)
        {
            // Pat to String matcher: ? single char, * group char.
            while (srcIdx != src.Length)
            {
                if (src[srcIdx] == '?')
                {
                    if (tarIdx == tar.Length) return 0;
                    srcIdx++; tarIdx++;
                }
                else if (src[srcIdx] == '*')
                {
                    if (1 == LibWinRematch(src, srcIdx + 1, tar, tarIdx, pathcase, findWhatCase)) return 1;
                    if (tarIdx == tar.Length) return 0;
                    tarIdx++;
                }
                else
                {
                    if (tarIdx == tar.Length) return 0;
                    if (src[srcIdx] != tar[tarIdx])
                    {
                        if (!pathcase && Char.ToLower(src[srcIdx]) != Char.ToLower(tar[tarIdx])) return 0;
                        else if (pathcase && !findWhatCase && src[srcIdx] != tar[tarIdx]) return 0;
                        else if (pathcase && findWhatCase && Char.ToLowerInvariant(src[srcIdx]) != Char.ToLowerInvariant(tar[tarIdx])) return 0;
                    }
                    srcIdx++; tarIdx++;
                }
            }
            // matched the whole pattern. Check target is exhausted, then finished with match
            return tarIdx == tar.Length ? 1 : 0;
        }

        /// <summary>
        /// num stays -1 unless a number is given. Text is trimmed unless pathcase, and blank text
        /// means "."; an empty numeric argument also means "." A single number must be a registered
        /// library, whose path is returned.
        /// </summary>
        static String MkLib(Aval arg, out Int32 num, AplLibraries aplLibraries, bool pathcase)
        {
            num = -1;
            if (arg.Type == DT.Zc)
            {
                String s = arg.GetString();
                if (!pathcase)
                    s = s.TrimStart().TrimEnd();
                return s.Length == 0 ? "." : s;
            }
            Int32 n = arg.Nelm;
            if (n == 0) return ".";
            if (n > 1) throw new LengthError("MkLib: arg.Nelm > 1");
            Int32[] vc = arg.AsInt();
            if (vc == null) throw new FileArgumentError("MkLib: vc==null");
            num = vc[0];
            if (!aplLibraries.Contains(num)) throw new LibraryNotFoundError();
            return aplLibraries.GetAplLibrary(num).LibraryPath;
        }

        /// <summary>
        /// Normalises the folder before listing: "C:*.sf" splits into folder "C:" and pattern
        /// "*.sf", and the bare drive then becomes "C:." and "C:./". FindWhat rejecting the pattern
        /// yields an empty list.
        /// </summary>
        internal static List<string> Lib(String dir, Char type, bool pathcase)
        {
            Boolean patFnd = LibAddPat(ref dir, out String pat, pathcase);
            if (dir.Length > MAX_PATH) { throw new LimitError(); }
            Int32 dlm1 = dir.Length - 1; //delimiter
            // Strips repeated trailing separators but keeps one after ':' or a space, so "ws//"
            // becomes "ws" and gets "/" back below, while "C:\" stays as it is.
            while (dlm1 - 1 >= 0 && (dir[dlm1] == '\\' || dir[dlm1] == '/') && (dir[dlm1 - 1] != ':' && dir[dlm1 - 1] != ' ')) { dlm1--; }
            dir = dir.Substring(0, dlm1 + 1);
            if (dir.Length == 2 && dir[1] == ':') { dir += "."; }
            dlm1 = dir.Length - 1;
            if (dir[dlm1] != ':' && dir[dlm1] != '\\' && dir[dlm1] != '/') { dir += "/"; }
            Boolean findWhatCase = false;
            if (!FileLib.FindWhat(patFnd, ref pat, ref findWhatCase, type, pathcase)) { return new List<String>(); }
            // Every listing re-matches names (0x10); 'f' also strips extensions (0x02), and 'L'
            // also lists folders with separators (0x04+0x08). For example 'w' gives 0x11.
            Int32 flags = 0x01 + 2 * (type == 'f' ? 1 : 0) + 4 * (type == 'L' ? 1 : 0) + 8 * (type == 'L' ? 1 : 0) + 0x10;
            return FileLib.LibWin(dir, pat, flags, pathcase, findWhatCase);
        }

        /// <summary>
        /// Rewrites findWhat for the listing type and returns false when that type cannot be
        /// listed. The pattern is cut at its first dot, and the text from that dot is kept as
        /// postfix only if something follows the dot.
        /// </summary>
        internal static bool FindWhat(Boolean patFound, ref String findWhat, ref bool findWhatCase, Char type, bool pathcase)
        {
            if (type == 'L') return true; // no file extent mods needed for L
            Int32 namLen = findWhat.Length;
            Int32 dot = findWhat.IndexOf('.');
            String postfix = "";
            if (dot != -1)
            {
                if (dot < findWhat.Length - 1) { postfix = findWhat.Substring(dot, namLen - dot); }
                findWhat = findWhat.Substring(0, dot);
            }
            if (type == 'w')
            {
                // A workspace name without a wildcard gets ".ws64", so "abc" or "abc." looks for
                // "abc.ws64"; patterns keep their own postfix.
                if (!patFound) { findWhat = findWhat + FileLib._wsPostFix; }
                else { findWhat = findWhat + postfix; }
                return true;
            }
            else if (!pathcase)
            {
                // Only a bare "*", ".*", ".SF" in any case, or no extension are accepted, and each
                // becomes the name plus ".SF". So "data.*" gives "data.SF", while "x.txt" returns
                // false and an empty listing.
                if (type == 'f' && ((namLen == 1 && findWhat == "*") || postfix == ".*" || postfix.ToUpper() == ".SF" || postfix == ""))
                {
                    findWhat = findWhat + ".SF";
                    return true;
                }
            }
            else if (type == 'f')
            {
                // With pathcase a typed ".SF" keeps its own case; otherwise ".SF" is appended and
                // findWhatCase makes later matching ignore case.
                if ((namLen == 1 && findWhat == "*") || postfix == ".*" || string.Compare(postfix, ".SF", StringComparison.OrdinalIgnoreCase) == 0 || postfix == "")
                {
                    if (string.Compare(postfix, ".SF", StringComparison.OrdinalIgnoreCase) == 0) { findWhat = findWhat + postfix; }
                    else { findWhat = findWhat + ".SF"; findWhatCase=true; }
                    return true;
                }
            }
            // Any type other than 'w', 'f' or 'L' also ends here.
            return false;
        }

        /// <summary>
        /// Sorts the list ordinally in place. With format, each row is the library number
        /// right-aligned in 10 columns, a space, then the name padded to 11. An empty list gives a
        /// 0 by 0 character matrix.
        /// </summary>
        internal static Aval VectorToMatrixAndSort(List<String> ls, bool format = false, int libno = 0)
        {
            if (ls.Count > 0)
            {
                ls.Sort(StringComparer.Ordinal);
                return format ? Aval.MakeCharMat(ls.Select(c => string.Format("{0,10} {1}", libno, c.PadRight(_prefixColWidth))), true) : Aval.MakeCharMat(ls.Select(c => c.ToString()), true);
            }
            else
                return new Aval(DT.Zc, new Int32[] { 0, 0 });
        }

        internal static Aval LibPath(Aval arg, AplLibraries aplLibraries, bool pathcase)
        {
            return Aval.MakeChars(pathcase ? aplLibraries.GetAplLibraryPath(arg.GetInt()) : aplLibraries.GetAplLibraryPath(arg.GetInt()).ToUpperInvariant(), true);
        }

        const Int32 MAXI = 214748364;
        /// <summary>
        /// Parses up to len digits from start as a non-negative Int32 and stops at a space; len 0
        /// means the string's length. It returns -1 for len over 10, a non-digit or overflow. For
        /// example "123 " gives 123.
        /// </summary>
        internal static Int32 Cdec(String arg, Int32 start, Int32 len = 0)
        {
            len = len != 0 ? len : arg.Length;
            if (len > 10) { return -1; }
            UInt32 MAXO = MAXI;
            UInt32 ret = 0;
            while (len-- > 0 && arg[start] != ' ')
            {
                if (!Char.IsDigit(arg[start])) { return -1; }
                // At 214748364 only a last digit up to 7 fits, giving 2147483647, which is
                // Int32.MaxValue; any larger prefix would overflow.
                if (ret >= MAXO)
                {
                    if (ret > MAXO) { return -1; }
                    if (arg[start] > '7') { return -1; }
                }
                ret = (ret << 3) + (ret << 1);
                ret += UInt32.Parse(arg[start++].ToString());
            }
            return (Int32)ret;
        }

        /// <summary>
        /// Returns 0 when input names no library, clearing output, or names an unregistered one,
        /// leaving output as it is. Otherwise it sets output to the library path and returns the
        /// index just past the first space, or 0 if there is none.
        /// </summary>
        internal static Int32 PathFromLib(ref String output, String input, AplLibraries aplLibraries)
        {//return 0 for not found
            var s = AlbeTix.LibraryInfo.AplLibrary.GetAplLibraryFromLibraryString(input);
            if (s.LibraryNo == -1) { output = ""; return 0; }
            else if (!aplLibraries.Contains(s.LibraryNo)) { return 0; }
            else { output = aplLibraries.GetAplLibrary(s.LibraryNo).LibraryPath; return 1 + input.IndexOf(" "); }
        }

        internal static Int32 ExtractLibno(String arg)
        {
            return AlbeTix.LibraryInfo.AplLibrary.GetAplLibraryFromLibraryString(arg).LibraryNo;
        }

        /// <summary>
        /// Returns the length of the absolute path left in pn, or 0 when arg is rejected; a
        /// non-empty pn serves as the base for relative names. With pathcase, the counts of leading
        /// and trailing blanks (rsp, tsp) are put back around the result. Otherwise both strings
        /// are trimmed and the last name component is upper-cased.
        /// </summary>
        internal static Int32 DoselnEx(String arg, ref String pn, Boolean pathcase = false)
        {
            const Int32 starting_char = 1;
            const Int32 slashing_char = 2;
            const Int32 slash_found = 3;
            const Int32 dot_found = 4;
            Int32 libno_prefix_len = -1;
            Int32 rsp = -1; //right side prefix (libno) length
            Int32 tsp = -1; //trailing side prefix (libno) length
            if (pathcase)
            { // remove any prefixes (NULLS for libs)
                Int32 l = arg.Length;
                arg = arg.TrimStart();
                rsp = l - arg.Length;
                l = arg.Length;
                arg = arg.TrimEnd();
                tsp = l - arg.Length;
            }
            else
            {//remove any trailing and leading whitespaces
                arg = arg.Trim();
                pn = pn.Trim();
            }
            Int32 araglen = arg.Length;
            if (araglen >= MAX_PATH) { return 0; }
            if (araglen == 0) { return 0; }
            // Off Windows there are no drives and '\' is no separator: the name is resolved with the
            // machine's paths from pn (else the current directory), its last component upper-cased
            // as below.
            if (!OperatingSystem.IsWindows())
            {
                try { pn = Path.GetFullPath(arg, pn.Length != 0 ? pn : Directory.GetCurrentDirectory()); } catch { return 0; }
                String last = Path.GetFileName(pn);
                // Only ASCII a-z in the last component change, so "/home/u/lib/x" becomes
                // "/home/u/lib/X".
                if (!pathcase) { pn = pn[..^last.Length] + new String(last.Select(c => c >= 'a' && c <= 'z' ? (char)(c - 'a' + 'A') : c).ToArray()); }
                // Restores blanks under pathcase; this path returns the padded pn's length.
                ReAddPrefix(ref pn, 0, rsp, tsp, pathcase);
                return pn.Length;
            }
            StringBuilder sb = new StringBuilder(pn);
            // A drive prefix is allowed only with an empty base. A bare "X:" returns 2 and "X:\"
            // returns 3, with pn set to the drive.
            if (araglen > 1 && arg[1] == ':')
            {
                if (pn.Length != 0) { return 0; }
                //comparison is OK (case ignore)
                sb.Append(arg[0]);
                sb.Append(':');
                pn = sb.ToString();
                arg = arg.Remove(0, 2);
                if (arg.Length == 0) { libno_prefix_len = 2; return ReAddPrefix(ref pn, libno_prefix_len, rsp, tsp, pathcase); }
                else if (arg == "\\") { pn = pn + "\\"; libno_prefix_len = 3; return ReAddPrefix(ref pn, libno_prefix_len, rsp, tsp, pathcase); }
            }
            // A leading "\\" or "//" starts a network path, written as "\\"; with nothing after
            // it, 2 is returned.
            if (arg.Length > 1 && ((arg[0] == '\\' && arg[1] == '\\') || (arg[0] == '/' && arg[1] == '/')))
            {
                if (pn.Length != 0) { return 0; }
                sb.Append('\\');
                sb.Append('\\');
                pn = sb.ToString();
                arg = arg.Remove(0, 2);
                if (arg.Length == 0) { libno_prefix_len = 2; return ReAddPrefix(ref pn, libno_prefix_len, rsp, tsp, pathcase); }
            }

            // With no base, relative names resolve against the current directory. A base that is
            // only a drive such as "D:" has its letter checked and is then replaced by the current
            // directory.
            if (pn.Length == 0) { try { pn = Directory.GetCurrentDirectory(); } catch { return 0; } }
            else if (arg[0] != '/' && arg[0] != '\\' && pn.Length == 2 && pn[1] != '\\')
            {//we need some checks to restrict the initial path type
                char d = pn[0];
                if (d < 'a' || d > 'z')
                    if (d < 'A' || d > 'Z') { return 0; }
                try { pn = Directory.GetCurrentDirectory(); } catch { return 0; }
            }
            // The builder is padded to MAX_PATH so the loop can write by index; ptr marks the end
            // of the path built so far.
            sb.Capacity = MAX_PATH;
            sb.Length = MAX_PATH;
            Int32 ptr; //pointer to where we append next char in the output
            // A rooted name keeps only the first two characters of the base, either the drive "C:"
            // or the "\\" of a network path.
            if (arg[0] == '/' || arg[0] == '\\')
            {
                ptr = 2;
                //Skipping initial slash (pathname is relative to implicit root directory in Windows environment)
                arg = arg.Remove(0, 1);
            }
            else
            {
                ptr = pn.Length;
                // A trailing backslash is dropped because each component is written with its own
                // leading one.
                if (pn[ptr - 1] == '\\') { ptr--; }
            }
            for (Int32 i = 0; i < pn.Length; i++) { sb[i] = pn[i]; }
            Int32 copyptr = 0;
            Int32 tmp = 0;
            // States: starting_char after a separator or at the start, slashing_char after one
            // dot, dot_found after two, and slash_found inside a name. Dots inside a name leave
            // slash_found unchanged, so "a.b" is one name.
            Int32 state = 1;
            while (tmp < arg.Length)
            {
                switch (arg[tmp])
                {
                    case '.':
                        switch (state)
                        {
                            case dot_found:
                                return 0; /*Three dots is not allowed as path name component*/
                            case slashing_char:
                                state = dot_found;
                                break;
                            case starting_char:
                                state = slashing_char;
                                break;
                        }
                        break;
                    case '/':
                    case '\\':
                        switch (state)
                        {
                            // End of a name: writes '\\' and then the name from copyptr, returning
                            // 0 if MAX_PATH would be passed.
                            case slash_found:
                                if (ptr >= sb.Length) { return 0; }
                                //buffer is full
                                sb[ptr++] = '\\';
                                while (copyptr < tmp)
                                {
                                    Char c1 = arg[copyptr++];
                                    if (ptr >= sb.Length) { return 0; }
                                    sb[ptr++] = c1;
                                }
                                break;
                            // ".." removes the last written component by moving ptr back to its
                            // backslash; at the root (ptr 2) it is rejected.
                            case dot_found:
                                if (ptr == 2) { return 0; }
                                while (sb[--ptr] != '\\') ;
                                break;
                            case starting_char:
                                break;
                            case slashing_char:
                                break;
                        }
                        state = starting_char;
                        break;
                    default:
                        switch (state)
                        {
                            // A name character right after "." or ".." rejects the path, so names
                            // that begin with a dot are refused.
                            case dot_found:
                                return 0;
                            case slashing_char:
                                return 0;
                            case starting_char:
                                copyptr = tmp;
                                break;
                        }
                        state = slash_found;
                        break;
                }//switch
                tmp++;
            }
            // Example: base "C:\work" with arg "..\lib\x.sf". ".." cuts back to "C:", "lib" is
            // written as is, and the final "x.sf" is upper-cased, giving "C:\lib\X.SF" and
            // returning 11.
            if (state == slash_found)
            {
                if (ptr >= sb.Length) { return 0; }
                sb[ptr++] = '\\';
                while (copyptr < tmp)
                {
                    Char c1 = arg[copyptr++];
                    if (ptr >= sb.Length) { return 0; }
                    sb[ptr++] = pathcase ? c1 :
                        (c1 >= 'a' && c1 <= 'z' ? (char)((c1 - 'a') + 'A') : c1);
                }
            }
            else if (state == dot_found)
            {// go backwards until we find a slash (no checks are necessary the starting char is '\\'
                if (ptr == 2) { return 0; }
                while (sb[--ptr] != '\\') ;
            }
            // A result ending at the drive colon, as ".." from "C:\a" does, gets its root
            // backslash.
            if (sb[ptr - 1] == ':')
            {
                if (ptr >= sb.Length) { return 0; }
                sb[ptr++] = '\\';
            }
            sb.Remove(ptr, sb.Length - ptr);
            if (pathcase)
            {
                if (rsp > 0)//re-add any prefix (libno)
                {
                    sb.Insert(0, " ", rsp);
                    ptr += rsp;
                }
                if (tsp > 0)//re-add any post-fix
                {
                    sb.Insert(ptr, " ", tsp);
                }
            }
            pn = sb.ToString();
            return pn.Length;
        }

        /// <summary>
        /// Under pathcase, pads pn with rsp leading and tsp trailing spaces, and negative counts
        /// add none; always returns prefixLen.
        /// </summary>
        static Int32 ReAddPrefix(ref String pn, Int32 prefixLen, Int32 rsp, Int32 tsp, Boolean pathcase)
        {
            if (pathcase)
            {
                Int32 end = pn.Length;
                StringBuilder sb = new StringBuilder();
                if (rsp > 0)//re-add any prefix (libno)
                {
                    sb.Insert(0, " ", rsp);
                    end += rsp;
                }
                sb.Append(pn);
                if (tsp > 0)//re-add any post-fix
                {
                    sb.Insert(end, " ", tsp);
                }
                pn = sb.ToString();
            }
            return prefixLen;
        }

        /// <summary>
        /// Normalises the path with pathcase on, so case and surrounding blanks are kept. A
        /// rejected path becomes empty, or throws LibraryNameError when errorOnEmptyLibPath is set.
        /// An empty path throws for an unknown number; for a known number it removes the entry and
        /// adds nothing. The caller's aplLibrary receives the normalised path, and a new AplLibrary
        /// is stored.
        /// </summary>
        public static void AddAplLibraryToAplLibraries(AplLibrary aplLibrary, ref AlbeTix.LibraryInfo.AplLibraries aplLibraries, bool errorOnEmptyLibPath = false)
        {
            if (aplLibrary.LibraryNo < 0) { throw new LibraryNumberError(); }
            String pn = "";
            Int32 statusCode = FileLib.DoselnEx(aplLibrary.LibraryPath, ref pn, true);
            if (errorOnEmptyLibPath && statusCode == 0) { throw new LibraryNameError(); }
            aplLibrary.LibraryPath = statusCode == 0 ? "" : pn;
            if (!aplLibraries.Contains(aplLibrary.LibraryNo) && String.IsNullOrEmpty(aplLibrary.LibraryPath)) { throw new LibraryNotFoundError(); }
            if (aplLibraries.Contains(aplLibrary.LibraryNo)) { aplLibraries.Remove(aplLibrary.LibraryNo); }
            if (!String.IsNullOrEmpty(aplLibrary.LibraryPath)) { aplLibraries.AplLibraryColl.Add(new AplLibrary { LibraryNo = aplLibrary.LibraryNo, LibraryPath = aplLibrary.LibraryPath }); }
        }
    }
}
