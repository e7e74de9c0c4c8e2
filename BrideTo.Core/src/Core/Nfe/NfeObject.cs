/*
 * Implements the ⎕NFE system function, which maps APL arrays onto System.IO file operations. QdNfe
 * takes an action name either from the whole right argument (when it is character data) or from
 * its first item, upper-cases it, and switches to one case per action. Each case checks the rank
 * and length of the remaining right-argument items, pulls out paths, flags and timestamps, and
 * calls the .NET File, Directory or FileInfo API or one of the private helpers below. Every text
 * read or write goes through the static encoding field, which the Encoding action replaces for all
 * instances. System failures become the interpreter's error types, with GetSystemErrorLine1
 * keeping only the first line of a system message.
 */
using BrideTo.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace BrideTo.Core
{
    namespace Nfe
    {
        /// <summary>
        /// Holds the ⎕NFE help table, the action and property name lists and the encoding maps.
        /// QdNfe routes every call; the private helpers do the shared work of character-range
        /// reading, appending, timestamp conversion and error-text trimming.
        /// </summary>
        class NfeObject
        {
            /// <summary>
            /// Encoding used by ReadAllLines, ReadAllText, WriteAllLines, WriteAllText, NfeReadNet
            /// and NfeAppendNet. It is static, so a change made through the Encoding action on one
            /// instance affects every NfeObject. It starts as UTF8.
            /// </summary>
            private static Encoding encoding = Encoding.UTF8;
            /// <summary>
            /// Flag reported and set by the UseReplStr action. It is static, so all instances share
            /// one value, and the action always returns the value held before the call.
            /// </summary>
            private static bool usereplstr = true;

            /// <summary>
            /// Offset and length taken from the last Read call; Write also sets charOffset. Both
            /// are overwritten on each such call, so they only carry meaning while that call runs.
            /// </summary>
            private int charOffset = 0;
            private int textLength = 0;

            /// <summary>
            /// Maps upper-case encoding names to Encoding instances. The Encoding action
            /// upper-cases the requested name before the lookup, so 'utf8', 'Utf8' and 'UTF8' all
            /// select Encoding.UTF8.
            /// </summary>
            private Dictionary<string, Encoding> dictEncodingShortToLong = new Dictionary<string, Encoding>()
            {
                { "ASCII", Encoding.ASCII },
                { "BIGENDIANUNICODE", Encoding.BigEndianUnicode },
                { "UNICODE", Encoding.Unicode },
                { "UTF7", Encoding.UTF7 },
                { "UTF8", Encoding.UTF8 },
                { "UTF32", Encoding.UTF32 },
            };

            /// <summary>
            /// Reverse map that gives the display name of the current encoding. The encoding field
            /// is only ever assigned UTF8 or a value taken from the map above, so the Encoding
            /// action's lookup here finds a key.
            /// </summary>
            private Dictionary<Encoding, string> dictEncodingLongToShort = new Dictionary<Encoding, string>()
            {
                { Encoding.ASCII, "ASCII" },
                { Encoding.BigEndianUnicode, "BigEndianUnicode" },
                { Encoding.Unicode, "Unicode" },
                { Encoding.UTF7, "UTF7" },
                { Encoding.UTF8, "UTF8" },
                { Encoding.UTF32, "UTF32" },
            };

            private enum NullExceptionType { IfNull, IfNotNull }
            /// <summary>
            /// Choose which of the three file timestamps NfeGetFileTime and NfeSetFileTime read or
            /// write, and whether that timestamp is handled as local time or as UTC.
            /// </summary>
            private enum TimeType { Creation, LastAccess, LastWrite }
            private enum TimeBase { Local, Utc }

            /// <summary>
            /// Help rows returned by the Help and ? actions. Each row gives the result type and
            /// arrow, an optional left argument, the quoted action name, and then the
            /// right-argument items that follow the name. NfeHelp trims trailing blanks from each
            /// row before stacking it.
            /// </summary>
            private static string[] QuadNfeDoc = new String[]
            {
        "                       Text ⎕NFE \"Append\"               filePath",
        "                            ⎕NFE \"Close\"",
        "                srcFilePath ⎕NFE \"Copy\"                 tgtFilePath (bool)OverWrite",
        "                filePath    ⎕NFE \"Create\"               (text)fileAccess (text)fileShare",
        "                            ⎕NFE \"Decrypt\"              filePath",
        "                            ⎕NFE \"Delete\"               filePath",
        "priorVal  ←                 ⎕NFE \"Encoding\"             (text)encodingType",
        "                            ⎕NFE \"Encrypt\"              filePath",
        "bool      ←                 ⎕NFE \"Exists\"               filePath (bool)filePathIsDirectory",
        "Int32[]   ←                 ⎕NFE \"GetCreationTime\"      filePath",
        "Int32[]   ←                 ⎕NFE \"GetCreationTimeUtc\"   filePath",
        "Int32     ←                 ⎕NFE \"GetFileAttributes\"    filePath",
        "Int32[]   ←                 ⎕NFE \"GetLastAccessTime\"    filePath",
        "Int32[]   ←                 ⎕NFE \"GetLastAccessTimeUtc\" filePath",
        "Int32[]   ←                 ⎕NFE \"GetLastWriteTime\"     filePath",
        "Int32[]   ←                 ⎕NFE \"GetLastWriteTimeUtc\"  filePath",
        "Double    ←                 ⎕NFE \"GetLength\"            filePath",
        "Char[;]   ←                 ⎕NFE \"Help\"",
        "                            ⎕NFE \"Init\"",
        "Bool      ←                 ⎕NFE \"IsReadOnly\"           filePath",
        "Char[][]  ←                 ⎕NFE \"Methods\"",
        "Int32[]   ←     srcFilePath ⎕NFE \"Move\"                 tgtFilePath",
        "Char[][]  ←                 ⎕NFE \"Properties\"",
        "Char[]    ←        filePath ⎕NFE \"Read\"                 (Int32)charOffset (Int32)textLength",
        "String[]  ←                 ⎕NFE \"ReadAllLines\"         filePath",
        "Char[]    ←                 ⎕NFE \"ReadAllText\"          filePath",
        "                   filePath ⎕NFE \"Replace\"              tgtPath tgtBackUpPath (bool)IgnoreMetadataErrors",
        "bool      ←                 ⎕NFE \"SetCreationTime\"      filePath Int32[7](⎕TS format DateTime)",
        "bool      ←                 ⎕NFE \"SetCreationTimeUtc\"   filePath Int32[7](⎕TS format DateTime)",
        "bool      ←                 ⎕NFE \"SetFileAttributes\"    filePath (Int32)fileAttributes",
        "bool      ←                 ⎕NFE \"SetLastWriteTime\"     filePath Int32[7](⎕TS format DateTime)",
        "bool      ←                 ⎕NFE \"SetLastWriteTimeUtc\"  filePath Int32[7](⎕TS format DateTime)",
        "Char[]    ←                 ⎕NFE \"SHA512Hash\"           filePath",
        "                            ⎕NFE \"Truncate\"             filePath",
        "bool      ←                 ⎕NFE \"UseReplStr\"           (bool)flag",
        "                       Text ⎕NFE \"Write\"                filePath (Int32)charOffset",
        "                   String[] ⎕NFE \"WriteAllLines\"        filePath",
        "                       Text ⎕NFE \"WriteAllText\"         filePath",
        "Char[;]   ←                 ⎕NFE \"?\"",
            };

            /// <summary>
            /// Action names returned by the Methods action. The dispatcher does not consult this
            /// list, so adding a name here does not make it callable.
            /// </summary>
            static private readonly string[] nfeMethods = new string[]
            {
                "Append",
                "Close",
                "Copy",
                "Create",
                "Decrypt",
                "Delete",
                "Encrypt",
                "Exists",
                "GetCreationTime",
                "GetCreationTimeUtc",
                "GetFileAttributes",
                "GetLastAccessTime",
                "GetLastAccessTimeUtc",
                "GetLastWriteTime",
                "GetLastWriteTimeUtc",
                "GetLength",
                "Init",
                "Move",
                "Read",
                "ReadAllLines",
                "ReadAllText",
                "Replace",
                "SetCreationTime",
                "SetCreationTimeUtc",
                "SetLastAccessTime",
                "SetLastAccessTimeUtc",
                "SetLastWriteTime",
                "SetLastWriteTimeUtc",
                "SHA512Hash",
                "Truncate",
                "Write",
                "WriteAllLines",
                "WriteAllText",
            };

            /// <summary>
            /// Lower-case names returned by the Properties action.
            /// </summary>
            static private readonly string[] nfeProperties = new string[]
            {
                "encoding",
                "isreadonly",
                "methods",
                "properties",
                "usereplstr"
            };

            // ⎕nfe
            // inspired by
            // https://docs.microsoft.com/en-us/dotnet/api/system.io.file
            public BrideTo.Data.Aval QdNfe(Apl apl, Aval avLeft, Aval avRight)
            {
                // Entry point for every ⎕NFE call. The right argument is either a character value
                // naming an action that takes no parameters, or a nested vector whose item 0 is
                // the action name and whose items 1 onward are its parameters. When an action uses
                // the left argument, it holds the text to write or the source path. Actions that
                // produce no value return null.
                try
                {
                    // Only scalars and vectors are accepted. A right argument of rank 2 or higher
                    // falls through to the RankError raised at the end of this method.
                    if (avRight.Rank <= 1)
                    {
                        // The function name/command
                        string nfeFunction = string.Empty;
                        // A character right argument is taken whole as the action name. Actions
                        // that then check Shape[0] compare it against the length of the name
                        // itself. A plain 'Exists' (length 6) therefore fails with LengthError.
                        // Only actions that need no right parameters work in this form, such as
                        // Help, Methods, Close, or a query of Encoding or UseReplStr.
                        if (avRight.Type == DT.Ucs || avRight.Type == DT.Char || avRight.Type == DT.String || avRight.Type == DT.Zc)
                        {
                            nfeFunction = avRight.GetString();
                        }
                        else if (avRight.Type == DT.Aval)
                        {
                            // Nested vector: item 0 is the action name. The cases read the
                            // remaining items with Pick(1), Pick(2) and so on.
                            nfeFunction = avRight.Pick(0).GetString();
                        }
                        else
                        {
                            // A numeric or other non-character right argument cannot name an
                            // action.
                            throw new DomainError("⎕NFE: Right argument");
                        }

                        // Most cases reuse this variable for the path in item 1 of the right
                        // argument. The Encoding case stores the requested encoding name in it
                        // instead.
                        string filePath = string.Empty;

                        // Determine particular function
                        switch (nfeFunction.ToUpperInvariant())
                        {
                            // __________________________________________________________________________________________________________
                            // Append
                            case "APPEND":
                                {
                                    // Without a left argument, Append does nothing and returns
                                    // null instead of raising an error.
                                    if (avLeft == null) return null;
                                    string appendText = avLeft.GetString();

                                    // The right argument must be exactly ('Append' path).
                                    // NfeAppendNet would create a missing file, but this case
                                    // requires the file to exist first and raises DomainError
                                    // otherwise.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Append: Cannot access file: " + filePath);

                                    // The text is appended in the current shared encoding, with no
                                    // line terminator added.
                                    NfeAppendNet(appendText, filePath);
                                    return null;
                                }

                            // Close
                            case "CLOSE":
                                {
                                    // No stream is kept open between calls, so Close, like Init,
                                    // returns null without doing any work.
                                    return null;
                                }

                            // __________________________________________________________________________________________________________
                            // Copy
                            case "COPY":
                                {
                                    // The left argument is the source path. Item 1 of the right
                                    // argument is the target and item 2 the overwrite flag.
                                    if (avLeft == null) throw new DomainError("⎕NFE: No left argument");
                                   string fpath0 = avLeft.GetString();
                                    
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 3) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();
                                    bool isOverwriting = avRight.Pick(2).GetBool();

                                    // A missing source gives DomainError before File.Copy runs.
                                    // File.Copy itself raises IOException when the target exists
                                    // and the flag is 0.
                                    if (!System.IO.File.Exists(fpath0))
                                        throw new DomainError("⎕NFE: Cannot access file: " + fpath0);

                                    System.IO.File.Copy(fpath0, filePath, isOverwriting);

                                    return null;
                                }

                            // __________________________________________________________________________________________________________
                            // Create
                            case "CREATE":
                                {
                                    // Create makes a new, empty file. The left argument is its
                                    // path, and items 1 and 2 of the right argument name a
                                    // FileAccess member and a FileShare member.
                                    if (avLeft == null) throw new DomainError("⎕NFE: No left argument");

                                    string fpath = avLeft.GetString();

                                    // An empty or null path is rejected with LengthError before
                                    // any parsing.
                                    if (string.IsNullOrEmpty(fpath))
                                        throw new LengthError("⎕NFE: Left Arg: filePath required");

                                    if (avRight.Rank != 1)
                                        throw new RankError("⎕NFE: Right Arg: fileAccess and fileShare required");
                                    if (avRight.Shape[0] != 3)
                                        throw new LengthError("⎕NFE: Right Arg: fileAccess and fileShare required");
                                    string faccess = avRight.Pick(1).GetString();
                                    FileAccess fileAccess;
                                    // Parsing ignores case, so 'readwrite' matches
                                    // FileAccess.ReadWrite. Enum.TryParse also accepts numeric
                                    // text and comma-separated flag names, such as 'Read, Delete'
                                    // for FileShare.
                                    if (!Enum.TryParse<FileAccess>(faccess, true, out fileAccess))
                                        throw new DomainError("⎕NFE: FileAccess specification " + faccess + " not recognized");
                                    string fshare = avRight.Pick(2).GetString();
                                    FileShare fileShare;
                                    if (!Enum.TryParse<FileShare>(fshare, true, out fileShare))
                                        throw new DomainError("⎕NFE: FileShare specification " + fshare + " not recognized");

                                    try
                                    {
                                        // FileMode.CreateNew fails if the file already exists.
                                        // That failure, and any other failure to open, becomes
                                        // FileAccessError carrying the first line of the system
                                        // message. The stream is flushed and closed at once,
                                        // leaving a zero-length file.
                                        using (FileStream outputStream = File.Open(fpath, FileMode.CreateNew, fileAccess, fileShare))
                                        {
                                            outputStream.Flush();
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        throw new FileAccessError("⎕NFE: Create: " + GetSystemErrorLine1(e.Message));
                                    }

                                    return null;
                                }

                            // __________________________________________________________________________________________________________
                            // Decrypt
                            // ⎕NFE 'decrypt' fpath
                            case "DECRYPT":
                                {
                                    // Windows
                                    if (!apl.OsInfo.IsWindows)
                                        throw new DomainError("⎕NFE: DECRYPT available only in Windows");

                                    // File.Decrypt relies on Windows file-system encryption, hence
                                    // the OS check above. The right argument must be exactly
                                    // ('Decrypt' path), and the file must already exist.
                                    if (avRight.Rank != 1)
                                        throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2)
                                        throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    File.Decrypt(filePath);

                                    return null;
                                }

                            // Delete
                            case "DELETE":
                                {
                                    // Delete accepts ('Delete' path), ('Delete' path isDirectory)
                                    // or ('Delete' path isDirectory recursive). Missing trailing
                                    // flags default to 0.
                                    if (avRight.Rank != 1)
                                        throw new RankError("⎕NFE: Right Arg");
                                    if (
                                        avRight.Shape[0] != 2
                                        && avRight.Shape[0] != 3
                                        && avRight.Shape[0] != 4)
                                        throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    bool isDirectory = false;
                                    if (avRight.Shape[0] > 2)
                                        isDirectory = avRight.Pick(2).GetBool();

                                    bool isRecursive = false;
                                    if (avRight.Shape[0] > 3)
                                        isRecursive = avRight.Pick(3).GetBool();

                                    // Deletes a file. If the file does not exist, an FileAccessError is not thrown
                                    try
                                    {
                                        // When isDirectory is set, Directory.Delete removes the
                                        // directory, and it removes a non-empty directory only
                                        // when the recursive flag is set. Otherwise File.Delete
                                        // removes a file. Every failure is rethrown as
                                        // FileAccessError.
                                        if (isDirectory)
                                            Directory.Delete(filePath, isRecursive);

                                        else
                                            File.Delete(filePath);
                                    }
                                    catch (Exception e)
                                    {
                                        throw new FileAccessError("⎕NFE: Delete: " + GetSystemErrorLine1(e.Message));
                                    }

                                    return null;
                                }

                            // __________________________________________________________________________________________________________
                            // Encoding
                            case "ENCODING":
                                {
                                    // Encoding returns the name of the encoding in force before
                                    // the call. With a nested right argument ('Encoding' name) it
                                    // also switches the shared encoding. With a plain character
                                    // argument it only reports the current name.
                                    string priorEncoding = string.Empty;
                                    if (dictEncodingLongToShort.ContainsKey(encoding))
                                        priorEncoding = dictEncodingLongToShort[encoding];
                                    else
                                        throw new DomainError($"⎕NFE: Encoding invalid {encoding}");

                                    // Type Aval marks a nested vector. Item 1 holds the new
                                    // encoding name, which is kept in filePath here.
                                    if (avRight.Type == DT.Aval)
                                    {
                                        if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                        if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                        filePath = avRight.Pick(1).GetString();

                                        // The name is upper-cased to match the map keys, so
                                        // 'unicode' selects Encoding.Unicode. An unknown name
                                        // raises DomainError and leaves the encoding unchanged.
                                        // Example: starting from the default, ('Encoding' 'ASCII')
                                        // returns 'UTF8', and later reads and writes use ASCII.
                                        if (dictEncodingShortToLong.ContainsKey(filePath.ToUpperInvariant()))
                                            encoding = dictEncodingShortToLong[filePath.ToUpperInvariant()];
                                        else
                                            throw new DomainError("⎕NFE: Encoding invalid: " + filePath);
                                    }
                                    return Aval.MakeChars(priorEncoding, true);
                                }
                                
                            // Encrypt
                            // ⎕NFE 'encrypt' fpath
                            case "ENCRYPT":
                                {
                                    // Windows
                                    if (!apl.OsInfo.IsWindows)
                                        throw new DomainError("⎕NFE: ENCRYPT available only in Windows");

                                    // Works like Decrypt: Windows only, the right argument must be
                                    // exactly ('Encrypt' path), and the file must exist before
                                    // File.Encrypt is called.
                                    if (avRight.Rank != 1)
                                        throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2)
                                        throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    File.Encrypt(filePath);

                                    return null;
                                }

                            // __________________________________________________________________________________________________________
                            // Exists
                            case "EXISTS":
                                {
                                    // Exists takes ('Exists' path) or ('Exists' path isDirectory).
                                    // With the flag set it tests for a directory, otherwise for a
                                    // file. File.Exists is false for a directory, so a directory
                                    // path given without the flag returns 0.
                                    if (avRight.Rank != 1)
                                        throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2 && avRight.Shape[0] != 3)
                                        throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    bool isDirectory = false;
                                    if (avRight.Shape[0] == 3)
                                        isDirectory = avRight.Pick(2).GetBool();

                                    if (isDirectory)
                                        return Aval.Const(Directory.Exists(filePath));
                                    else                                    
                                        return Aval.Const(File.Exists(filePath));
                                }

                            // __________________________________________________________________________________________________________
                            // GetCreationTime
                            case "GETCREATIONTIME":
                                {
                                    // The right argument is ('GetCreationTime' path).
                                    // NfeGetFileTime reads the creation time in local time and
                                    // returns it as a timestamp array.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    return NfeGetFileTime(filePath, TimeType.Creation, TimeBase.Local);
                                }

                            // GetCreationTimeUtc
                            case "GETCREATIONTIMEUTC":
                                {
                                    // Same as GetCreationTime but in UTC, after first checking
                                    // that the file exists.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    return NfeGetFileTime(filePath, TimeType.Creation, TimeBase.Utc);
                                }

                            // __________________________________________________________________________________________________________
                            // GetFileAttributes
                            case "GETFILEATTRIBUTES":
                                {
                                    // Returns the file's FileAttributes flags as a plain integer.
                                    // For example, a read-only file with the archive bit set gives
                                    // 1 + 32 = 33. Because File.Exists is false for directories,
                                    // directory attributes cannot be read here.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    return new Aval((int)File.GetAttributes(filePath));
                                }

                            // __________________________________________________________________________________________________________
                            // GetLastAccessTime
                            case "GETLASTACCESSTIME":
                                {
                                    // Last access time in local time, for an existing file,
                                    // through NfeGetFileTime.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    return NfeGetFileTime(filePath, TimeType.LastAccess, TimeBase.Local);
                                }

                            // GetLastAccessTimeUtc
                            case "GETLASTACCESSTIMEUTC":
                                {
                                    // Last access time in UTC.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    return NfeGetFileTime(filePath, TimeType.LastAccess, TimeBase.Utc);
                                }

                            // __________________________________________________________________________________________________________
                            // GetLastWriteTime
                            case "GETLASTWRITETIME":
                                {
                                    // Last write time in local time.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    return NfeGetFileTime(filePath, TimeType.LastWrite, TimeBase.Local);
                                }

                            // GetLastWriteTimeUtc
                            case "GETLASTWRITETIMEUTC":
                                {
                                    // Last write time in UTC.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    return NfeGetFileTime(filePath, TimeType.LastWrite, TimeBase.Utc);
                                }

                            // __________________________________________________________________________________________________________
                            // GetLength
                            case "GETLENGTH":
                                {
                                    // The byte length is returned as a double. A double holds
                                    // exact integers up to 2^53, so any realistic file size
                                    // survives the conversion from long.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    // Get the file by specifying the full file path. 
                                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
                                    return new Aval((double)fileInfo.Length);
                                }

                            // __________________________________________________________________________________________________________
                            case "HELP":
                                // Help and ? build the same array from QuadNfeDoc.
                                return NfeHelp(apl);

                            // __________________________________________________________________________________________________________
                            // Init
                            case "INIT":
                                // Init needs no setup because no state is opened per session.
                                return null;

                            // __________________________________________________________________________________________________________
                            // IsReadOnly
                            case "ISREADONLY":
                                {
                                    // Reports FileInfo.IsReadOnly for an existing file as a
                                    // boolean scalar.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    // Get the file by specifying the full file path. 
                                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);

                                    return new Aval(fileInfo.IsReadOnly);
                                }

                            // __________________________________________________________________________________________________________
                            // Methods
                            case "METHODS":
                                {
                                    // Returns the whole nfeMethods list. The help table gives its
                                    // shape as Char[][].
                                    return Aval.MakeChars(nfeMethods, true);
                                }

                            // __________________________________________________________________________________________________________
                            // Move
                            case "MOVE":
                                {
                                    // The left argument is the source, which must exist; item 1 of
                                    // the right argument is the destination. File.Move is called
                                    // without an overwrite flag and raises IOException when the
                                    // destination exists. That exception is not converted and
                                    // reaches the caller unchanged.
                                    if (avLeft == null) throw new DomainError("⎕NFE: No left argument");
                                    string fpath0 = avLeft.GetString();
                                    if (!System.IO.File.Exists(fpath0))
                                        throw new DomainError("⎕NFE: Cannot access file: " + fpath0);

                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    System.IO.File.Move(fpath0, filePath);

                                    return null;
                                }

                            // Properties
                            case "PROPERTIES":
                                {
                                    return Aval.MakeChars(nfeProperties, true);
                                }

                            // __________________________________________________________________________________________________________
                            // Read
                            case "READ":
                                {
                                    // Read takes the path on the left and ('Read' offset length)
                                    // on the right. Offset and length count characters after
                                    // decoding with the shared encoding, not bytes.
                                    if (avLeft == null) throw new DomainError("⎕NFE: No left argument");
                                    filePath = avLeft.GetString();

                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 3) throw new LengthError("⎕NFE: Right Arg");
                                    // Both values are stored in the instance fields and then
                                    // passed to NfeReadNet, which widens them to long.
                                    charOffset = avRight.Pick(1).GetInt();
                                    textLength = avRight.Pick(2).GetInt();

                                    string textReadNet = NfeReadNet(filePath, charOffset, textLength);
                                    
                                    // Example: for a file holding 'hello', offset 1 and length 3
                                    // give 'ell'. The string is turned into a char array and
                                    // passed through DemoteCharToZc.
                                    return new Aval(textReadNet.ToCharArray()).DemoteCharToZc();
                                }

                            // __________________________________________________________________________________________________________
                            // ReadAllLines
                            case "READALLLINES":
                                {
                                    // Returns one string per line, decoded with the shared
                                    // encoding. An empty file gives a zero-length string vector.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    // This method opens one or more text files using a specified encoding, 
                                    // reads all lines, then closes the file.
                                    try
                                    {
                                        // File.ReadAllLines ends a line at \n, \r or \r\n and
                                        // drops the terminators. Any failure inside this try
                                        // becomes FileAccessError.
                                        string[] lines = File.ReadAllLines(filePath, encoding);

                                        // The result is a DT.String vector of shape lines.Length
                                        // whose StringValues are the line strings.
                                        Aval avString = new Aval(DT.String, new int[] { lines.Length });
                                        avString.StringValues = lines;
                                        avString.DemoteCharToZc();

                                        return avString;
                                    }
                                    catch (Exception e)
                                    {
                                        throw new FileAccessError("⎕NFE: ReadAllLines: " + GetSystemErrorLine1(e.Message));
                                    }
                                }

                            // __________________________________________________________________________________________________________
                            // ReadAllText
                            case "READALLTEXT":
                                {
                                    // Returns the whole file as one character vector decoded with
                                    // the shared encoding, with line terminators kept as
                                    // characters.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    // Opens a text file, reads all the text in the file, then closes the file
                                    try
                                    {
                                        string text = File.ReadAllText(filePath, encoding);
                                        return new Aval(text.ToCharArray()).DemoteCharToZc();
                                    }
                                    catch (Exception e)
                                    {
                                        throw new FileAccessError("⎕NFE: ReadAllText: " + GetSystemErrorLine1(e.Message));
                                    }
                                }

                            // __________________________________________________________________________________________________________
                            // Replace
                            case "REPLACE":
                                {
                                    // The left argument is the replacement file. Item 1 of the
                                    // right argument is the file to replace, item 2 the backup
                                    // path, and item 3 the flag passed as ignoreMetadataErrors.
                                    // Both the left file and the target must already exist.
                                    if (avLeft == null) throw new DomainError("⎕NFE: No left argument");
                                    string filePathSource = avLeft.GetString();
                                    if (!System.IO.File.Exists(filePathSource))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePathSource);

                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 4) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();
                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    string filePathBackUp = avRight.Pick(2).GetString();
                                    bool ignoreErrors = avRight.Pick(3).GetBool();

                                    // File.Replace gives the target name the left file's content,
                                    // moves the target's old content to the backup path, and
                                    // removes the left file.
                                    File.Replace(filePathSource, filePath, filePathBackUp, ignoreErrors);

                                    return null;
                                }
 
                            // __________________________________________________________________________________________________________
                            // SetCreationTime
                            case "SETCREATIONTIME":
                                {
                                    // The right argument is ('SetCreationTime' path ts), where ts
                                    // is a 7-item ⎕TS-style vector. NfeGetIntVectorFromAvalTs
                                    // checks and converts it, and NfeSetFileTime applies it as
                                    // local time and returns 1 on success.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 3) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();
                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    int[] tsTime = NfeGetIntVectorFromAvalTs(avRight.Pick(2));

                                    return NfeSetFileTime(filePath, TimeType.Creation, TimeBase.Local, tsTime);
                                }

                            // __________________________________________________________________________________________________________
                            // SetCreationTimeUtc
                            case "SETCREATIONTIMEUTC":
                                {
                                    // Same as SetCreationTime, but the timestamp is built and
                                    // applied as UTC.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 3) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();
                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    int[] tsTime = NfeGetIntVectorFromAvalTs(avRight.Pick(2));

                                    return NfeSetFileTime(filePath, TimeType.Creation, TimeBase.Utc, tsTime);
                                }

                            // __________________________________________________________________________________________________________
                            // SetFileAttributes
                            case "SETFILEATTRIBUTES":
                                {
                                    // The attribute value may be Bool or Int. A Bool 1 becomes 1
                                    // (FileAttributes.ReadOnly) and a Bool 0 becomes 0.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 3) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();
                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    int file_AttributesInt;
                                    if (avRight.Pick(2).Type == DT.Bool)
                                        file_AttributesInt = (avRight.PickBool(2)) ? 1 : 0;
                                    else if (avRight.Pick(2).Type == DT.Int)
                                        file_AttributesInt = avRight.PickInt(2);
                                    else
                                        throw new DomainError("⎕NFE: Right Arg: File Attributes (Int32)");

                                    try
                                    {
                                        // The integer is cast straight to FileAttributes, so a
                                        // combination such as 33 (ReadOnly | Archive) is set in
                                        // one call. Failures from File.SetAttributes become
                                        // FileAccessError.
                                        File.SetAttributes(filePath, (FileAttributes)file_AttributesInt);
                                        return new Aval(true);
                                    }
                                    catch (Exception e)
                                    {
                                        throw new FileAccessError("⎕NFE: Right Arg: File Attributes: " + GetSystemErrorLine1(e.Message));
                                    }
                                }

                            // __________________________________________________________________________________________________________
                            // SetLastAccessTime
                            case "SETLASTACCESSTIME":
                                {
                                    // Sets the last access time in local time; the argument layout
                                    // is the same as SetCreationTime.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 3) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();
                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    int[] tsTime = NfeGetIntVectorFromAvalTs(avRight.Pick(2));

                                    return NfeSetFileTime(filePath, TimeType.LastAccess, TimeBase.Local, tsTime);
                                }

                            // __________________________________________________________________________________________________________
                            // SetLastAccessTimeUtc
                            case "SETLASTACCESSTIMEUTC":
                                {
                                    // Sets the last access time in UTC.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 3) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();
                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    int[] tsTime = NfeGetIntVectorFromAvalTs(avRight.Pick(2));

                                    return NfeSetFileTime(filePath, TimeType.LastAccess, TimeBase.Utc, tsTime);
                                }

                            // __________________________________________________________________________________________________________
                            // SetLastWriteTime
                            case "SETLASTWRITETIME":
                                {
                                    // Sets the last write time in local time.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 3) throw new LengthError("⎕NFE: Right Arg");

                                    filePath = avRight.Pick(1).GetString();
                                    filePath = avRight.Pick(1).GetString();
                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    int[] tsTime = NfeGetIntVectorFromAvalTs(avRight.Pick(2));

                                    return NfeSetFileTime(filePath, TimeType.LastWrite, TimeBase.Local, tsTime);
                                }

                            // __________________________________________________________________________________________________________
                            // SetLastWriteTimeUtc
                            case "SETLASTWRITETIMEUTC":
                                {
                                    // Sets the last write time in UTC.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 3) throw new LengthError("⎕NFE: Right Arg");

                                    filePath = avRight.Pick(1).GetString();
                                    filePath = avRight.Pick(1).GetString();
                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE: Cannot access file: " + filePath);

                                    int[] tsTime = NfeGetIntVectorFromAvalTs(avRight.Pick(2));

                                    return NfeSetFileTime(filePath, TimeType.LastWrite, TimeBase.Utc, tsTime);
                                }

                            // __________________________________________________________________________________________________________
                            // SHA512Hash
                            case "SHA512HASH":
                                {
                                    // The right argument is ('SHA512Hash' path). The file must
                                    // exist before it is hashed.
                                    if (avRight.Rank != 1)
                                        throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2)
                                        throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();
                                    filePath = avRight.Pick(1).GetString();

                                    if (!File.Exists(filePath))
                                        throw new DomainError("NFE: Cannot access file: " + filePath);

                                    return GetFileSha512Hash(filePath);
                                }

                            // __________________________________________________________________________________________________________
                            // Truncate
                            case "TRUNCATE":
                                {
                                    // Truncate empties a file but keeps it.
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    if (File.Exists(filePath))
                                    {
                                        // FileMode.Truncate opens the existing file and cuts it to
                                        // zero bytes. A missing path is left alone, and the action
                                        // still returns null.
                                        using (FileStream outputStream = File.Open(filePath, FileMode.Truncate))
                                        {
                                            outputStream.Flush();
                                        }
                                    }

                                    return null;
                                }

                            // __________________________________________________________________________________________________________
                            // Usereplstr
                            case "USEREPLSTR":
                                {
                                    // Saved so the value in force before this call can be
                                    // returned.
                                    bool priorUsereplstr = usereplstr;

                                    if (avRight.Type == DT.Aval)
                                    {
                                        if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                        if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                        // A nested ('UseReplStr' flag) sets the shared flag. A
                                        // plain character argument only reads it.
                                        usereplstr = avRight.Pick(1).GetBool();
                                    }

                                    return new Aval(priorUsereplstr);
                                }

                            // __________________________________________________________________________________________________________
                            // Write
                            case "WRITE":
                                {
                                    // Write overwrites text in place: the left argument replaces
                                    // as many characters as it contains, starting at the character
                                    // offset in item 2 of the right argument. Without a left
                                    // argument, Write returns null.
                                    if (avLeft == null) return null;
                                    string textToWrite = avLeft.GetString();
                                   
                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 3) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();
                                    // The offset is kept in the instance field charOffset and used
                                    // by the three read and append steps below.
                                    charOffset = avRight.Pick(2).GetInt();

                                    // The target must exist, because its content is read back to
                                    // rebuild it.
                                    if (!System.IO.File.Exists(filePath))
                                        throw new DomainError("⎕NFE:  Write: Cannot access file: " + filePath);

                                    // saction names the step in progress. The FileAccessError
                                    // raised on any failure therefore says which step failed,
                                    // together with the first line of the system message.
                                    string saction = string.Empty;

                                    try
                                    {
                                        saction = "Cannot obtain backup file name";
                                        // Path.GetTempFileName creates an empty file for each
                                        // name. The temp file is filled by appending, and the
                                        // backup name is handed to File.Replace.
                                        string fpath_backup = Path.GetTempFileName();
                                        saction = "Cannot obtain temp file name";
                                        string fpath_temp = Path.GetTempFileName();

                                        // Get the prefix text and write it ot the temp file
                                        saction = $"Cannot read existing prefixed text in range [{0}, {charOffset}] from {filePath}";
                                        // Step 1 copies characters 0 to charOffset-1 of the
                                        // original into the temp file. If charOffset is past the
                                        // end of the file, the whole file is copied and the new
                                        // text follows it directly with no padding. For example,
                                        // file 'abc', offset 10 and text 'Z' give 'abcZ'.
                                        string textReadNet = NfeReadNet(filePath, 0, charOffset);
                                        saction = $"Cannot write existing prefixed text to {fpath_temp}";
                                        NfeAppendNet(textReadNet, fpath_temp);

                                        // Write the new text to the temp file
                                        saction = $"Cannot append new text to {fpath_temp}";
                                        // Step 2 appends the new text right after the prefix.
                                        NfeAppendNet(textToWrite, fpath_temp);

                                        // Get the suffix text and write it ot the temp file
                                        saction = $"Cannot read existing suffixed text in range [{charOffset + textToWrite.Length}, {Int64.MaxValue - (charOffset + textToWrite.Length + 1)}] from {filePath}";
                                        // Step 3 copies the suffix, which starts after the
                                        // overwritten span. The length argument makes offset plus
                                        // length inside NfeReadNet come to Int64.MaxValue - 1,
                                        // which amounts to reading to the end of the file.
                                        // Example: file 'abcdef', offset 2, text 'XY' gives prefix
                                        // 'ab', new 'XY', suffix 'ef' from index 4, and result
                                        // 'abXYef'.
                                        textReadNet = NfeReadNet(filePath, charOffset + textToWrite.Length, Int64.MaxValue - (charOffset + textToWrite.Length + 1));
                                        saction = $"Cannot append existing text to {fpath_temp}";
                                        NfeAppendNet(textReadNet, fpath_temp);

                                        // Backup and Replace
                                        saction = $"Cannot replace {filePath} with {fpath_temp}: Backup file applies: {fpath_backup}";
                                        // File.Replace puts the rebuilt temp file in place and
                                        // moves the old content to the backup name. Every earlier
                                        // step only read the original, so a failure before this
                                        // point leaves it untouched.
                                        File.Replace(fpath_temp, filePath, fpath_backup, true);

                                        // Delete the temp and save files
                                        saction = "Cannot delete " + fpath_temp;
                                        // After File.Replace the temp file no longer exists.
                                        // File.Delete does not fail for a missing file, so this
                                        // removes only a leftover.
                                        File.Delete(fpath_temp);
                                        saction = "Cannot delete " + fpath_backup;
                                        File.Delete(fpath_backup);
                                    }
                                    catch (Exception e)
                                    {
                                        throw new FileAccessError("⎕NFE: Write: " + saction + ": " + GetSystemErrorLine1(e.Message));
                                    }

                                    return null;
                                }

                            // __________________________________________________________________________________________________________
                            // WriteAllLines
                            case "WRITEALLLINES":
                                {
                                    // WriteAllLines writes each string as one line in the shared
                                    // encoding, creating the file or replacing its whole content.
                                    // Without a left argument it returns null.
                                    if (avLeft == null) return null;

                                    if (avLeft.Rank != 1) throw new RankError("⎕NFE: Left Arg");
                                    // The left argument must be a string vector (DT.String of rank
                                    // 1). A character vector is rejected here.
                                    if (avLeft.Type != DT.String) throw new DomainError("⎕NFE: Left Arg");
                                    string[] lines = avLeft.StringValues;

                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    // Existence is checked first so that a backup is made only
                                    // when there is existing content to lose.
                                    bool exists = System.IO.File.Exists(filePath);
                                    string saction = string.Empty;

                                    byte[] charHexes = new byte[] { 32, 56 };
                                    Aval offsets = new Aval(DT.Int, new int[] { 2 });
                                    for (int i = 0; i < charHexes.Length; i++)
                                    {
                                        offsets.IntValues[i] = charHexes[i];
                                    }
                                    

                                    // This method creates a new file, writes a collection of strings to the file, 
                                    // and then closes the file.
                                    try
                                    {
                                        string fpath_backup = string.Empty;

                                        // Backup
                                        if (exists)
                                        {
                                            // The existing file is copied to a fresh temp name
                                            // before it is overwritten. From then on the error
                                            // text names that backup, so the old content can be
                                            // recovered if the write fails.
                                            saction = "Cannot obtain backup file name";
                                            fpath_backup = Path.GetTempFileName();
                                            saction = "Cannot copy " + filePath + " to " + fpath_backup;
                                            File.Copy(filePath, fpath_backup, true);
                                            saction = $"Cannot write all lines to {filePath}: Backup file applies: {fpath_backup}";
                                        }
                                        else
                                            saction = $"Cannot write all lines to {filePath}";
                                        // File.WriteAllLines follows every line with a line
                                        // terminator, including the last one.
                                        File.WriteAllLines(filePath, lines, encoding);

                                        // Delete the save file
                                        if (exists)
                                        {
                                            // The backup is deleted only after the write has
                                            // succeeded.
                                            saction = "Cannot delete " + fpath_backup;
                                            File.Delete(fpath_backup);
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        throw new FileAccessError("⎕NFE: WriteAllLines: " + saction + ": " + GetSystemErrorLine1(e.Message));
                                    }

                                    return null;
                                }

                            // __________________________________________________________________________________________________________
                            // WriteAllText
                            case "WRITEALLTEXT":
                                {
                                    // WriteAllText follows the same backup, write and delete
                                    // sequence as WriteAllLines. Here the left argument is written
                                    // as a single text with no terminator added, and a missing
                                    // file is created.
                                    if (avLeft == null) return null;
                                    string text = avLeft.GetString();

                                    if (avRight.Rank != 1) throw new RankError("⎕NFE: Right Arg");
                                    if (avRight.Shape[0] != 2) throw new LengthError("⎕NFE: Right Arg");
                                    filePath = avRight.Pick(1).GetString();

                                    // A backup is made only when the file already exists.
                                    bool exists = System.IO.File.Exists(filePath);
                                    string saction = string.Empty;

                                    // This method opens a file, writes the specified char vector into the file, and then closes the file. 
                                    // If none exists, it is created
                                    try
                                    {
                                        string fpath_backup = string.Empty;

                                        // Backup
                                        if (exists)
                                        {
                                            // The copy goes to a new temp name, and later error
                                            // messages name it so the previous content can be
                                            // restored by hand.
                                            saction = "Cannot obtain backup file name";
                                            fpath_backup = Path.GetTempFileName();
                                            saction = "Cannot copy " + filePath + " to " + fpath_backup;
                                            File.Copy(filePath, fpath_backup, true);
                                            saction = $"Cannot write all text to {filePath}: Backup file applies: {fpath_backup}";
                                        }
                                        else
                                            saction = $"Cannot write all text to {filePath}";

                                        // Write
                                        File.WriteAllText(filePath, text, encoding);

                                        // Delete the save file
                                        if (exists)
                                        {
                                            // The backup is removed only once File.WriteAllText
                                            // has returned.
                                            saction = "Cannot delete " + fpath_backup;
                                            File.Delete(fpath_backup);
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        throw new FileAccessError("⎕NFE: WriteAllText: " + saction + ": " + GetSystemErrorLine1(e.Message));
                                    }

                                    return null;
                                }

                            // __________________________________________________________________________________________________________
                            case "?":
                                // '?' is a short form of Help.
                                return NfeHelp(apl);

                            default:
                                // Any name without a case raises DomainError, and the message
                                // includes the name as given.
                                throw new DomainError("⎕NFE: Right argument: Action " + nfeFunction + " not implemented");
                        }
                    }
                    else
                    {
                        // Reached when the right argument's rank is 2 or more.
                        throw new RankError("⎕NFE: Right argument");
                    }
                }
                catch (System.IO.FileNotFoundException)
                {
                    // A FileNotFoundException not already converted inside a case is turned into
                    // the interpreter's FileNotFoundError with an empty message. Every other
                    // exception type passes through unchanged.
                    throw new FileNotFoundError("");
                }
            }

            // ⎕nfe '?'
            private Aval NfeHelp(Apl apl)
            {
                // Starts from a title row and joins each documentation row, trimmed of trailing
                // blanks, onto it with Quad.OVER in table order. The help table lists the result
                // as Char[;].
                Aval docFile = Aval.MakeChars("⎕NFE Documentation", true);
                foreach (string docstr in QuadNfeDoc)
                {
                    docFile = Quad.OVER(apl, docFile, Aval.MakeChars(docstr.TrimEnd(), true));
                }

                return docFile;
            }

            /// <summary>
            /// Hashes a whole file with SHA-512 and returns the digest as a character vector of hex
            /// digits. The caller has already checked that the file exists.
            /// </summary>
            public static Aval GetFileSha512Hash(string filePath)
            {
                // Creates the algorithm by its registered name 'SHA-512'.
                HashAlgorithm hs = HashAlgorithm.Create("SHA-512");
                string sshHash = "";

                // The file is opened read-only and streamed into ComputeHash, so it is never
                // loaded into memory whole.
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // BitConverter.ToString gives upper-case hex pairs separated by hyphens.
                    // Removing the hyphens leaves 128 hex characters for the 64-byte digest.
                    sshHash = BitConverter.ToString(hs.ComputeHash(stream)).Replace("-", "");
                }

                Aval avFileSHA512Hash = Aval.MakeChars(sshHash, true);
                return avFileSHA512Hash.DemoteCharToZc();
            }

            /// <summary>
            /// Reads one of the three file timestamps, local or UTC, and converts it into the
            /// interpreter's timestamp array.
            /// </summary>
            private Aval NfeGetFileTime(string filePath, TimeType timeType, TimeBase timeBase)
            {
                // Initial value only. Each of the three TimeType members overwrites it, so it
                // would remain only for a value outside them.
                DateTime fileTime = System.DateTime.Now;

                switch (timeType)
                {
                    case TimeType.Creation:
                        if (timeBase == TimeBase.Local)
                            fileTime = System.IO.File.GetCreationTime(filePath);
                        else
                            fileTime = System.IO.File.GetCreationTimeUtc(filePath);
                        break;
                    case TimeType.LastAccess:
                        if (timeBase == TimeBase.Local)
                            fileTime = System.IO.File.GetLastAccessTime(filePath);
                        else
                            fileTime = System.IO.File.GetLastAccessTimeUtc(filePath);
                        break;
                    case TimeType.LastWrite:
                        if (timeBase == TimeBase.Local)
                            fileTime = System.IO.File.GetLastWriteTime(filePath);
                        else
                            fileTime = System.IO.File.GetLastWriteTimeUtc(filePath);
                        break;
                    default:
                        break;
                }

                int action = 0; string nettm = string.Empty;
                // Aval.NetDtToAvalTs reports problems through its out parameters. A non-zero
                // action code becomes DomainError, and the text returned in nettm is used as its
                // message.
                Aval avTime = Aval.NetDtToAvalTs(fileTime, out action, out nettm);
                if (action != 0) throw new DomainError("⎕NFE: " + nettm);

                return avTime;
            }

            /// <summary>
            /// Applies a validated 7-item timestamp to one of a file's three times, as local time
            /// or UTC. Returns a true scalar on success and raises FileAccessError on any failure.
            /// </summary>
            private Aval NfeSetFileTime(string filePath, NfeObject.TimeType timeType, NfeObject.TimeBase timeBase, int[] tsTime)
            {
                try
                {
                    // The DateTime kind follows the TimeBase, so the value is marked Local or Utc
                    // to match the Set or SetUtc call made below.
                    DateTimeKind dateTimeKind = (timeBase == TimeBase.Local) ? DateTimeKind.Local : DateTimeKind.Utc;
                    // The DateTime constructor does the full date check. NfeGetIntVectorFromAvalTs
                    // bounds only year, month and day, so month 2 with day 30, or hour 24, fails
                    // here with ArgumentOutOfRangeException, which the catch turns into
                    // FileAccessError. The message prefix reads 'Write' for every set action.
                    DateTime dt = new DateTime(tsTime[0], tsTime[1], tsTime[2], tsTime[3], tsTime[4], tsTime[5], tsTime[6], dateTimeKind);

                    switch (timeType)
                    {
                        case TimeType.Creation:
                            if (timeBase == TimeBase.Local)
                                System.IO.File.SetCreationTime(filePath, dt);
                            else
                                System.IO.File.SetCreationTimeUtc(filePath, dt);
                            break;
                        case TimeType.LastAccess:
                            if (timeBase == TimeBase.Local)
                                System.IO.File.SetLastAccessTime(filePath, dt);
                            else
                                System.IO.File.SetLastAccessTimeUtc(filePath, dt);
                            break;
                        case TimeType.LastWrite:
                            if (timeBase == TimeBase.Local)
                                System.IO.File.SetLastWriteTime(filePath, dt);
                            else
                                System.IO.File.SetLastWriteTimeUtc(filePath, dt);
                            break;
                        default:
                            break;
                    }

                    return new Aval(true);
                }
                catch (Exception e)
                {
                    throw new FileAccessError("⎕NFE: Write: " + e.Message);
                }
            }

            /// <summary>
            /// Converts a 7-item ⎕TS-style vector (year, month, day, hour, minute, second,
            /// millisecond) into an int array for NfeSetFileTime.
            /// </summary>
            private int[] NfeGetIntVectorFromAvalTs(Aval aval)
            {
                // An argument that is not a vector gives DomainError, and a length other than 7
                // gives LengthError.
                if (aval.Rank != 1) throw new DomainError("⎕NFE: ⎕TS info");
                if (aval.Shape[0] != 7) throw new LengthError("⎕NFE: ⎕TS info");

                int[] tsInts = new int[7];

                tsInts[0 /*year*/] = GetIntFromBoolOrInt(aval.Pick(0));
                // The year must be at least 1, the lower bound DateTime accepts.
                if (tsInts[0] < 1) throw new DomainError("⎕NFE: ⎕TS info");

                tsInts[1 /*month*/] = GetIntFromBoolOrInt(aval.Pick(1));
                // The month must be 1 to 12.
                if (tsInts[1] < 1 || tsInts[1] > 12) throw new DomainError("⎕NFE: ⎕TS info");

                tsInts[2 /*day*/] = GetIntFromBoolOrInt(aval.Pick(2));
                // The day must be 1 to 31 whatever the month. Shorter months are left for the
                // DateTime constructor to reject.
                if (tsInts[2] < 1 || tsInts[2] > 31) throw new DomainError("⎕NFE: ⎕TS info");

                // Hour, minute, second and millisecond are not range-checked here. Out-of-range
                // values fail later in the DateTime constructor.
                tsInts[3 /*hour*/] = GetIntFromBoolOrInt(aval.Pick(3));
                tsInts[4 /*minute*/] = GetIntFromBoolOrInt(aval.Pick(4));
                tsInts[5 /*second*/] = GetIntFromBoolOrInt(aval.Pick(5));
                tsInts[6 /*millisecond*/] = GetIntFromBoolOrInt(aval.Pick(6));

                return tsInts;
            }

            /// <summary>
            /// Reads a scalar that may be typed Bool or Int and returns it as an int. Bool gives 0
            /// or 1, and any other type, such as a float, raises DomainError.
            /// </summary>
            private int GetIntFromBoolOrInt(Aval aval)
            {
                int intValue;
                switch (aval.Type)
                {
                    case DT.Bool:
                        intValue = aval.GetBool() ? 1 : 0;
                        break;
                    case DT.Int:
                        intValue = aval.GetInt();
                        break;
                    default:
                        throw new DomainError("⎕NFE: ⎕TS info");
                }

                return intValue;
            }

            /// <summary>
            /// Returns up to textLength characters starting after the first charOffset characters,
            /// decoded with the shared encoding. The parameters shadow the instance fields of the
            /// same name.
            /// </summary>
            private string NfeReadNet(string filePath, long charOffset, long textLength)
            {
                string readText = string.Empty;

                using (System.IO.TextReader reader = new System.IO.StreamReader(filePath, encoding))
                {
                    try
                    {
                        // Characters are read one at a time into inputChar and collected in the
                        // builder.
                        StringBuilder stringBuilder = new StringBuilder();
                        char[] inputChar = new char[1];
                        long index = 0;
                        while (true)
                        {
                            // The loop stops when index reaches charOffset + textLength or Peek
                            // shows the end of input. A negative offset shortens the span: offset
                            // -2 with length 5 ends at index 3 and returns the first 3 characters.
                            // A length of zero or less returns an empty string.
                            bool filter = (index >= (charOffset + textLength)) || (reader.Peek() < 0);
                            if (filter)
                            {
                                readText = stringBuilder.ToString();
                                break;
                            }

                            // Skipped characters are still read one by one, so the cost grows with
                            // the offset even though nothing is kept.
                            if (index < charOffset) // skip this char
                                reader.Read();
                            else
                            {
                                reader.Read(inputChar, 0, 1);
                                // Append(char[]) adds the single character just read.
                                stringBuilder.Append(inputChar);
                            }
                            index++;
                        }
                    }
                    catch (Exception e)
                    {
                        // Errors while reading become FileAccessError. Errors from opening the
                        // file come from the StreamReader constructor, outside this try, and
                        // propagate as thrown.
                        throw new FileAccessError("⎕NFE: Read: " + GetSystemErrorLine1(e.Message));
                    }
                }

                return readText;
            }

            private void NfeAppendNet(string s, string filePath)
            {
                // This method opens a file, writes the specified string to the file, and then closes the file. 
                // If none exists, it is created
                try
                {
                    using StreamWriter outputFile = new StreamWriter(filePath, true, encoding);
                    // The StreamWriter opens in append mode, so a missing file is created. The
                    // using declaration disposes the writer when the try block ends, and Flush
                    // completes the write before that point.
                    outputFile.Write(s);
                    outputFile.Flush();
                }
                catch (Exception e)
                {
                    // Errors are labelled Append, even when this helper is called from the Write
                    // action.
                    throw new FileAccessError("⎕NFE: Append: " + GetSystemErrorLine1(e.Message));
                }
            }

            /// <summary>
            /// Reduces a system exception message to its first line for use in error text.
            /// </summary>
            private string GetSystemErrorLine1(string systemErrorText)
            {
                // Keeps the text before the first '\n', so 'Access denied.\nMore' gives 'Access
                // denied.'. When there is no newline, or the newline is at position 0, the whole
                // text is returned. A '\r' just before the '\n' stays in the result.
                return systemErrorText.Substring(0, (systemErrorText.IndexOf('\n') > 0) ? systemErrorText.IndexOf('\n') : systemErrorText.Length);
            }
        }
    }
}
