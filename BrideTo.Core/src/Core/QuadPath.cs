/*
 * Exposes System.IO.Path members, a configuration-file directory lookup and a file-system case
 * test as the ⎕PATH system function. Monadic calls name a constant or a no-argument action in the
 * right argument. Dyadic calls name the action in the left argument and give one or more paths on
 * the right. Both action names are trimmed and upper-cased, so matching ignores letter case and
 * surrounding blanks. GetOneString and GetStrings turn APL character data into .NET strings with
 * rank checks, and most results return as character vectors through Aval.MakeChars.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;
using BrideTo.Data;

namespace BrideTo.Core {
    partial class Quad {
        [DevStatus(Q.PATH, "CodeBy: Sam", "Done", "TestBy: Kim", null, null, null, null, null, null, 15)]
        internal static Aval PATH(Apl apl, Aval avLeft, Aval avRight) {
            Aval aval = null;
            string text = "";
            // Only the right argument is required; a null left argument selects the monadic
            // actions below.
            if (avRight == null)
                throw new DomainError("⎕PATH: Right Arg: Cannot be null");
            string[] strings = new string[0];
            string avLeftS = string.Empty;
            string avRightS = string.Empty;

            // The left argument must be character data, and GetOneString then limits it to one
            // scalar string or one char vector.
            if (avLeft != null) {
                ValidateStringZcChar(avLeft, "⎕PATH: Left Arg");
                avLeftS = GetOneString(avLeft, "⎕PATH: Left Arg").Trim().ToUpper();
            }

            // A left argument that is blank after trimming also lands in the empty case, so ' '
            // ⎕PATH 'GetTempPath' behaves like the monadic call.
            switch (avLeftS) {
                case "":    // None Left Arg
                    avRightS = GetOneString(avRight, "⎕PATH: Right Arg").Trim().ToUpper();
                    switch (avRightS) {
                        // Each OVER adds one line below the rows built so far and widens the
                        // narrower side, so the result is a character matrix as wide as its
                        // longest line.
                        case "?":
                            // Produce a list of args
                            aval = new Aval("⎕PATH '?'".ToCharArray());
                            aval = OVER(apl, aval, new Aval("⎕PATH 'AltDirectorySeparatorChar'".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("⎕PATH 'DirectorySeparatorChar'".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("⎕PATH 'GetInvalidFileNameChars'".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("⎕PATH 'GetInvalidPathChars'".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("⎕PATH 'GetRandomFileName'".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("⎕PATH 'GetTempFileName'".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("⎕PATH 'GetTempPath'".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("⎕PATH 'PathSeparator'".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("⎕PATH 'VolumeSeparatorChar'".ToCharArray()));

                            aval = OVER(apl, aval, new Aval("'ChangeExtension'⎕PATH path".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'Combine'⎕PATH vector of path parts".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'EndsInDirectorySeparator' ⎕PATH path".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'GetConfigurationUserLevelPath' ⎕PATH 'None'/'PerUserRoaming'/'PerUserRoamingAndLocal'".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'GetDirectoryName' ⎕PATH path".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'GetExtension' ⎕PATH path".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'GetFileName'⎕PATH path".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'GetFileNameWithoutExtension' ⎕PATH path".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'GetFullPath' ⎕PATH path".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'GetPathRoot' ⎕PATH path".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'GetRelativePath' ⎕PATH path1 path2".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'HasExtension' ⎕PATH path".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'IsPathCaseSensitive' ⎕PATH path".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'IsPathFullyQualified' ⎕PATH path".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'IsPathRooted' ⎕PATH path".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'Join' ⎕PATH vector of path parts".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'PathParts' ⎕PATH path".ToCharArray()));
                            aval = OVER(apl, aval, new Aval("'TrimEndingDirectorySeparator' ⎕PATH path".ToCharArray()));
                            return aval;

                        case "ALTDIRECTORYSEPARATORCHAR":
                            // Returns a single character, the platform's alternate directory
                            // separator.
                            aval = new Aval(Path.AltDirectorySeparatorChar);
                            return aval;

                        case "DIRECTORYSEPARATORCHAR":
                            aval = new Aval(Path.DirectorySeparatorChar);
                            return aval;

                        case "GETINVALIDFILENAMECHARS": // Name like GetRandomFileName
                            // The set of characters depends on the platform, so the length of this
                            // vector differs between operating systems.
                            aval = new Aval(Path.GetInvalidFileNameChars());
                            return aval;

                        case "GETINVALIDPATHCHARS":
                            aval = new Aval(Path.GetInvalidPathChars());
                            return aval;

                        case "GETRANDOMFILENAME":
                            return Aval.MakeChars(Path.GetRandomFileName());

                        case "GETTEMPFILENAME":
                            // Path.GetTempFileName also creates an empty file of that name on
                            // disk, so each call creates a file in the temp folder.
                            return Aval.MakeChars(Path.GetTempFileName());

                        case "GETTEMPPATH":
                            return Aval.MakeChars(Path.GetTempPath());

                        case "PATHSEPARATOR":
                            aval = new Aval(Path.PathSeparator);
                            return aval;

                        case "VOLUMESEPARATORCHAR":
                            aval = new Aval(Path.VolumeSeparatorChar);
                            return aval;

                        default:
                            throw new DomainError("⎕PATH: Right Arg: Action unknown: " + avRightS);
                    } // End of Switch on Right Arg
                    break; // End of None Left Arg

                case "CHANGEEXTENSION":
                    // Needs exactly two strings, the path and then the new extension; for example
                    // 'a.txt' 'md' gives 'a.md', because ChangeExtension adds the period.
                    strings = GetStrings(avRight, "⎕PATH: ChangeExtension: Right Arg");
                    switch (strings.Length) {
                        case 2:
                            return Aval.MakeChars(Path.ChangeExtension(strings[0], strings[1]));
                        default:
                            throw new RankError("⎕PATH: ChangeExtension: Right Arg: #Elements must be two");
                    }

                case "COMBINE":

                    // A plain char vector yields one string, so 'Combine' ⎕PATH 'dir' returns
                    // 'dir' unchanged. Two or more parts go to Path.Combine, where a later rooted
                    // part discards the earlier ones; for example 'a' '/b' gives '/b'.
                    strings = GetStrings(avRight, "⎕PATH: Combine: Right Arg");
                    switch (strings.Length) {
                        case 0:
                        case 1:
                            return avRight; // Don't even make a strong because it can be mistaken as a set of two chars.
                        default:
                            return Aval.MakeChars(Path.Combine(strings));
                    }

                case "ENDSINDIRECTORYSEPARATOR":
                    aval = Aval.Const(Path.EndsInDirectorySeparator(GetOneString(avRight, "⎕PATH: Right Arg: ENDSINDIRECTORYSEPARATOR")));
                    return aval;

                case "GETCONFIGURATIONUSERLEVELPATH":
                    // Reads the right argument with GetString rather than GetOneString and matches
                    // the level name in any case. The result is the directory that holds the exe
                    // configuration file for that level.
                    text = avRight.GetString();
                    switch (text.ToUpperInvariant()) {
                        case "NONE":
                            return Aval.MakeChars(Path.GetDirectoryName(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath),true);
                        case "PERUSERROAMING":
                            return Aval.MakeChars(Path.GetDirectoryName(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoaming).FilePath),true);
                        case "PERUSERROAMINGANDLOCAL":
                            return Aval.MakeChars(Path.GetDirectoryName(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath),true);
                        default:
                            throw new DomainError("⎕PATH: Configuration User Level " + text + " not recognized");
                    }

                case "GETFILENAME":
                    return Aval.MakeChars(Path.GetFileName(GetOneString(avRight, "⎕PATH: GetFileName: Right Arg")), true);

                case "GETDIRECTORYNAME":
                    // Path.GetDirectoryName returns null for a root such as '/', and that null
                    // becomes a DomainError rather than an empty result.
                    text = Path.GetDirectoryName(GetOneString(avRight, "⎕PATH: GETDIRECTORYNAME: Right Arg")) ?? throw new DomainError("Result is null: Right Arg");
                    return Aval.MakeChars(text,true);

                case "GETEXTENSION":
                    // The extension keeps its period, and only the last one counts: 'a.tar.gz'
                    // gives '.gz'.
                    return Aval.MakeChars(Path.GetExtension(GetOneString(avRight, "⎕PATH: GETEXTENSION/EXT: Right Arg")),true);
                
                case "GETFILENAMEWITHOUTEXTENSION":
                // Only the last extension is removed: 'a.tar.gz' gives 'a.tar'.
                return Aval.MakeChars(Path.GetFileNameWithoutExtension(GetOneString(avRight, "⎕PATH: GETFILENAMEWITHOUTEXTENSION: Right Arg")), true);

                case "GETFULLPATH":
                    // One string is resolved against the current directory. With two, the second
                    // is the base path, so 'x' '/tmp' gives '/tmp/x' on Unix-like systems. Empty
                    // strings are rejected before the call.
                    strings = GetStrings(avRight, "⎕PATH: GETFULLPATH: Right Arg");
                    switch (strings.Length) {
                        case 1:
                            if (string.IsNullOrEmpty(strings[0])) throw new DomainError("Right argument is empty");
                            return Aval.MakeChars(Path.GetFullPath(strings[0]),true);

                        case 2:
                            if (string.IsNullOrEmpty(strings[0]) || string.IsNullOrEmpty(strings[1])) throw new DomainError("Right argument is empty");
                            return Aval.MakeChars(Path.GetFullPath(strings[0], strings[1]),true);

                        default:
                            throw new RankError("⎕PATH: GETFULLPATH: Right Arg: More than two elements");
                    }

                    case "GETPATHROOT":
                        // A relative path has an empty root, so it yields an empty vector; only a
                        // null root is an error.
                        text = Path.GetPathRoot(GetOneString(avRight, "⎕PATH: GETPATHROOT: Right Arg")) ?? throw new DomainError("Result is null: Right Arg");
                        return Aval.MakeChars(text,true);

                    case "GETRELATIVEPATH":
                        // The first string is the base and the second is the target: '/a/b'
                        // '/a/c/d' gives '../c/d'.
                        strings = GetStrings(avRight, "⎕PATH: Right Arg: GETRELATIVEPATH");
                        switch (strings.Length) {
                            case 2:
                                if (string.IsNullOrEmpty(strings[0]) || string.IsNullOrEmpty(strings[1])) throw new DomainError("Result is null: Right Arg");
                                return Aval.MakeChars(Path.GetRelativePath(strings[0], strings[1]),true);
                            default:
                                throw new RankError("⎕PATH: Right Arg: GETRELATIVEPATH: Two elements required");
                        }

                        case "HASEXTENSION":
                        return Aval.Const(Path.HasExtension(GetOneString(avRight, "⎕PATH: HASEXTENSION: Right Arg")));

                    case "ISPATHCASESENSITIVE":
                        // 1,0 for true, false.  -1 on failure
                        var strPath = GetOneString(avRight, "⎕PATH: Right Arg: IsPathCaseSensitive");
                        // The result has three values: 1 for case-sensitive, 0 for
                        // case-insensitive, and -1 for a missing directory or any failure of the
                        // probe, such as a directory that cannot be written.
                        if (!Directory.Exists(strPath)) aval=new Aval(-1);
                        else {
                            try {
                                var enumerate = Directory.EnumerateDirectories(strPath);
                                // The probe name is an upper-case prefix plus a fresh GUID.
                                // CreateNew with DeleteOnClose makes a new file that is removed
                                // when the using block ends.
                                var file = Path.Combine(strPath, "CASESENSITIVETEST" + Guid.NewGuid().ToString("N"));
                                using (new FileStream(file, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.DeleteOnClose)) {
                                    string lower = file.ToLowerInvariant();
                                    aval = new Aval(!File.Exists(lower)); // If found lower case, then fs is case-insensitive
                                }
                            } catch {
                                aval = new Aval(-1);
                            }
                        }
                        // IpDemote is applied to the 1, 0 and -1 results alike before returning.
                        aval.IpDemote();
                        return aval;

                    case "ISPATHFULLYQUALIFIED":
                        aval = Aval.Const(Path.IsPathFullyQualified(GetOneString(avRight, "⎕PATH: Right Arg: ISPATHFULLYQUALIFIED")));
                        return aval;

                    case "ISPATHROOTED":
                        return Aval.Const(Path.IsPathRooted(GetOneString(avRight, "⎕PATH: ISPATHROOTED: Right Arg")));

                    case "JOIN":
                    // Unlike Combine, Join needs two or more strings and keeps every part: 'a'
                    // '/b' gives 'a/b' where Combine gives '/b'.
                    strings = GetStrings(avRight, "⎕PATH: Right Arg: JOIN");
                    switch (strings.Length) {
                        case 0:
                        case 1:
                            throw new RankError("⎕PATH: Right Arg: JOIN: #elements must be two or more");
                        default:
                            return Aval.MakeChars(Path.Join(strings));
                    }
                
                case "PATHPARTS":
                    strPath = GetOneString(avRight, "⎕PATH: PATHPARTS: Right Arg");
                    // The result has three items: directory, name without extension, and
                    // extension, each starting as an empty char vector. For example '/d/f.txt'
                    // gives '/d' 'f' '.txt', and 'f' gives '' 'f' ''.
                    aval = new Aval(new Aval(Array.Empty<char>()), new Aval(Array.Empty<char>()), new Aval(Array.Empty<char>()));
                    string dir = Path.GetDirectoryName(strPath);
                    if (dir != null) aval.AvalValues[0] = Aval.MakeChars(dir,true);
                    string nameWithoutExt = Path.GetFileNameWithoutExtension(strPath);
                    if (nameWithoutExt != null) aval.AvalValues[1] = Aval.MakeChars(nameWithoutExt,true);
                    // The extension item is filled only when HasExtension is true, so a name
                    // ending in a bare period keeps an empty third item.
                    if (Path.HasExtension(strPath)) aval.AvalValues[2] = Aval.MakeChars(Path.GetExtension(strPath),true);
                    return aval;

                case "TRIMENDINGDIRECTORYSEPARATOR":
                    // A root is not trimmed: '/' stays '/', while '/a/' becomes '/a'.
                    return Aval.MakeChars(Path.TrimEndingDirectorySeparator(GetOneString(avRight, "⎕PATH: Right Arg: TRIMENDINGDIRECTORYSEPARATOR")),true);

                default:
                    // Any other action name is a DomainError that echoes the upper-cased name.
                    throw new DomainError("⎕PATH: Action unknown: Left Arg: " + avLeftS);
            } // End of Switch on Left Arg
        } // End of PATH

        // Allows Strong String, Mix of Zc/Char or single Zc and Char
        static void ValidateStringZcChar(Aval aval, string errPrefix) {
            // Checks only the type; the rank check is left to GetOneString, which the caller runs
            // next.
            switch (aval.Type) {
                case DT.String:
                case DT.Zc:
                case DT.Char:
                    return;
                default:
                    throw new DomainError($"{errPrefix}: Type not String/Zc/Char");
            }
        }
        static string GetOneString(Aval aval, string errPrefix) {
            // Returns one .NET string. A strong string must be a scalar, while a Zc or Char value
            // may be a scalar or a vector and is converted to Char first. Every other type,
            // including a nested vector, is a DomainError.
            switch (aval.Type) {
                case DT.String:
                    if (aval.Rank > 0) throw new RankError($"{errPrefix} (String): Rank > 0");
                    return aval.StringValues[0];

                case DT.Zc:
                case DT.Char:
                    if (aval.Rank > 1) throw new RankError($"{errPrefix} (Zc/Char): Rank > 1");
                    return new string(aval.ConvertToChar().CharValues);
            }
            throw new DomainError($"{errPrefix}");
        }

        static string[] GetStrings(Aval aval, string errPrefix) {
            // Returns one string per path part. Each item of a nested vector must be a scalar
            // strong string or a char scalar or vector. A strong string scalar or vector gives its
            // own strings. A plain char vector gives just one string, so 'abc' is one path, not
            // three.
            switch (aval.Type) {
                case DT.Aval:
                    if (aval.Rank != 1) throw new RankError($"{errPrefix}");
                    var list = new List<string>();
                    foreach (var item in aval.AvalValues) {
                        switch (item.Type) {
                            case DT.String: // string or scalar zc
                                if (item.Rank != 0)
                                    throw new RankError($"{errPrefix}");
                                list.Add(item.StringValues[0]);
                                break;

                            case DT.Zc:
                            case DT.Char: // scalar or vector char
                                if (item.Rank > 1)
                                    throw new RankError($"{errPrefix}");
                                list.Add(new string(item.ConvertToChar().CharValues));
                                break;

                            default:
                                throw new DomainError($"{errPrefix}: Type not supported");
                        }
                    }
                    return list.ToArray();

                case DT.String: // strong string vector
                    if (aval.Rank > 1) throw new RankError($"{errPrefix} (String): Rank > 1");
                    return aval.StringValues; // multiple strings are allowed

                case DT.Zc:
                case DT.Char:
                    if (aval.Rank > 1) throw new RankError($"{errPrefix} (String): Rank > 1");
                    return new[] { new string(aval.ConvertToChar().CharValues) }; // one string
            }
            throw new DomainError($"{errPrefix}: Type not supported");
        }
    }
}
