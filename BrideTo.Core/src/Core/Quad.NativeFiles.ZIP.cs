/*
 * Provides system functions for the interpreter's Quad class: native-file calls handed to the
 * interpreter's NativeFiles object, a reference-count diagnostic, a get/set pair for the stored
 * QuadXSO value, ZIP archive work built on System.IO.Compression, and help text. ZIP reads an
 * action name from its right argument, checks that argument's rank, type and length for that
 * action, and treats the left argument as the archive path. Most actions return null, so they give
 * no APL result. Exceptions raised inside an action's try block surface as AplError. The only
 * state shared between calls is apl.QuadXSO, which is cloned on the way in and on the way out.
 */
using System;
using System.IO;
using System.Linq;
using BrideTo.Data;
using System.IO.Compression;
using BrideTo.Files;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        /// <summary>
        /// Builds the documentation result by starting with a title row and passing the running
        /// result and each line of QuadXMLDoc to OVER in turn, so the lines keep their order under
        /// the title. Each line has trailing whitespace removed first, so padding in the source
        /// text does not widen the result.
        /// </summary>
        internal static Aval GetQuadXMLDoc(Apl apl)
        {
            Aval retval = new Aval("⎕XML Documentation".ToCharArray());

            foreach (var l in QuadXMLDoc)
            {
                retval = OVER(apl, retval, new Aval(l.TrimEnd().ToCharArray()));
            }

            return retval;
        }

        /// <summary>
        /// The XN functions below do no checking of their own. Their arguments go unchanged to
        /// apl.NativeFiles, and its result or exception is passed straight back, so any rank or
        /// domain rules live in NativeFiles.
        /// </summary>
        [DevStatus(Q.XNCREATE, "CodeBy: Sam", "Done")]
        internal static Aval XNCREATE(Apl apl, Aval left, Aval right)
        {
            return apl.NativeFiles.XNCREATE(left, right);
        }

        [DevStatus(Q.XNERASE, "CodeBy: Sam", "Done")]
        internal static Aval XNERASE(Apl apl, Aval left, Aval right)
        {
            return apl.NativeFiles.XNERASE(left, right);
        }

        [DevStatus(Q.XNNAMES, "CodeBy: Sam", "Done")]
        internal static Aval XNNAMES(Apl apl)
        {
            return apl.NativeFiles.XNNAMES();
        }

        [DevStatus(Q.XNNUMS, "CodeBy: Sam", "Done")]
        internal static Aval XNNUMS(Apl apl)
        {
            return apl.NativeFiles.XNNUMS();
        }

        [DevStatus(Q.XNRENAME, "CodeBy: Sam", "Done")]
        internal static Aval XNRENAME(Apl apl, Aval left, Aval right)
        {
            return apl.NativeFiles.XNRENAME(left, right);
        }

        [DevStatus(Q.XNTIE, "CodeBy: Sam", "Done")]
        internal static Aval XNTIE(Apl apl, Aval left, Aval right)
        {
            return apl.NativeFiles.XNTIE(left, right);
        }



        /// <summary>
        /// Returns the reference-count layout of the right argument as a character vector; the left
        /// argument is ignored. The top-level call subtracts 1 from the shown count, while nested
        /// elements are shown without adjustment, because the recursive call uses the default of 0.
        /// </summary>
        [DevStatus(Q.XRC, "CodeBy: Lee", "Done", "Need to do documentation")]
        internal static Aval XRC(Apl apl, Aval avLeft, Aval avRight)
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();

            XRC(avRight, s, 1);

            return new Aval(s.ToString());
        }

        /// <summary>
        /// Appends a text form of a's reference count to s and recurses into nested arrays, depth
        /// first. A string element shows as 'S' instead of a number, and a null element shows as
        /// "null". Example: a nested value with RefCount 3 holding two elements with RefCount 1
        /// each, reached from the top-level call, gives "2(1,1)".
        /// </summary>
        internal static void XRC(Aval a, System.Text.StringBuilder s, int subtractRefCount = 0)
        {
            if (a is not null)
            {
                if (a.Type == DT.String)
                {
                    s.Append('S');
                }
                else
                {
                    // subtractRefCount only affects the node passed in. Children always get the
                    // default of 0.
                    s.Append($"{a.RefCount - subtractRefCount}");
                }

                if (a.IsNosh)
                {
                    s.Append('(');

                    AvalArray aes = a.AvalValues;

                    for (int i = 0; i < aes.Length; i++)
                    {
                        // The recursive call writes the child's own text, and the comma that
                        // follows separates siblings.
                        Quad.XRC(aes[i], s);
                        s.Append(',');
                    }

                    // Shortening by one drops the comma after the last element before the closing
                    // parenthesis is appended, so three children read "(a,b,c)".
                    s.Length -= 1;
                    s.Append(')');
                }
            }
            else
            {
                s.Append("null");
            }
        }

        /// <summary>
        /// Hands back a clone, so later changes to the returned value cannot reach the stored
        /// apl.QuadXSO.
        /// </summary>
        [DevStatus(Q.IO, "CodeBy: Kim", "Done")]
        internal static Aval XSO(Apl apl)
        {
            return apl.QuadXSO.Clone();
        }

        /// <summary>
        /// Stores a clone of av as apl.QuadXSO only when its type is one of the listed scalar,
        /// character, string or nested types. Any other type falls out of the switch and raises
        /// DomainError, and the stored value stays as it was.
        /// </summary>
        internal static void XSO(Apl apl, Aval av)
        {
            switch (av.Type)
            {
                case DT.Char:
                case DT.Bool:
                case DT.Int:
                case DT.Double:
                case DT.Ucs:
                case DT.String:
                case DT.Aval:
                case DT.Zc:
                    apl.QuadXSO = av.Clone();
                    return;
            }

            throw new DomainError();
        }

        /// <summary>
        /// Dispatches on an action name taken from the right argument. The first switch only
        /// extracts that name. The second switch matches it after trimming and upper-casing, so '
        /// extractfile ' selects EXTRACTFILE. Each case then re-checks the right argument's shape
        /// for its own parameters and reads the archive path from the left argument.
        /// </summary>
        [DevStatus(Q.ZIP, "CodeBy: Kim", "Need to do documentation", "Need to do unit testing")]
        internal static Aval ZIP(Apl apl, Aval avLeft, Aval avRight)
        {
            string action = string.Empty;

            switch (avRight.Rank)
            {
                case 0:
                    // A scalar right argument is taken as the whole action name, for example a
                    // one-character '?'.
                    action = avRight.GetString();
                    break;

                case 1:
                    switch (avRight.Type)
                    {
                        case DT.Zc:
                        case DT.Char:
                            // A simple character vector is the whole name with no parameters, for
                            // example 'Help'. Actions that require a DT.Aval right argument will
                            // then fail their own type check with DomainError.
                            action = avRight.GetString();
                            break;

                        case DT.String:
                        case DT.Aval:
                            // In a nested right argument the first item is the action name, and
                            // items from index 1 on are that action's parameters.
                            action = avRight.Pick(0).GetString();
                            break;

                        default:
                            throw new DomainError("⎕ZIP: right argument");
                    }
                    break;

                default:
                    // A matrix or higher-rank right argument is rejected before any action is
                    // looked up.
                    throw new RankError("⎕ZIP: right argument");
            }

            switch (action.Trim().ToUpperInvariant())
            {
                // Creates a zip archive that contains the files and folders from a specified directory that optionally includes the source directory itself as a root folder. 
                //      zipFileName ⎕ZIP 'CreateFromDirectory' srcDirName compLevel inclBaseDir [overWrite]
                case "CREATEFROMDIRECTORY":
                    // RightArg [0] : string      : "CreateFromDirectory"
                    //          [1] : string[]    : sourceDirectoryName
                    //          [2] : compLevel   : One of: Fastest,NoCompression,Optimal,SmallestSize
                    //          [3] : boolean     : 1 = include the base dir in the archive
                    //          [4] : boolean     : 1 = overwrite destinationArchiveFileName ; default↔0 [optional]
                    {
                        // The left argument is the archive to create. Its existence is only
                        // checked later, inside the try block, against the overwrite flag.
                        string destinationArchiveFileName = avLeft.GetString();

                        if (avRight.Rank != 1) throw new RankError();
                        if (avRight.Type != DT.Aval) throw new DomainError();
                        // Four items are required and a fifth, the overwrite flag, is optional.
                        // This makes it the only action here that accepts a variable length.
                        if (avRight.Shape[0] < 4) throw new LengthError();

                        string sourceDirectoryName = avRight.Pick(1).GetString();
                        // The source folder is checked before any file is touched, so a missing
                        // folder never leads to deleting an existing archive.
                        if (!Directory.Exists(sourceDirectoryName)) throw new DomainError($"{sourceDirectoryName} does not exist");

                        string compressionLevel = avRight.Pick(2).GetString();
                        CompressionLevel compLevel;

                        // Enum.TryParse with ignoreCase true maps text such as 'fastest' or
                        // 'SMALLESTSIZE' to the CompressionLevel member. Text that matches no
                        // member raises DomainError.
                        if (!Enum.TryParse(compressionLevel, true, out compLevel)) throw new DomainError($"⎕ZIP: right argument: Unknown Compression Level: {compressionLevel}");

                        var includeBaseDir = avRight.Pick(3).GetBool();
                        bool overWrite = false;

                        // Read only when a fifth item is present. With four items overWrite stays
                        // false, and an existing archive then causes an error.
                        if (avRight.Shape[0] >= 5) overWrite = avRight.Pick(4).GetBool();

                        try
                        {
                            // The existing archive is deleted first because
                            // ZipFile.CreateFromDirectory fails when the destination file already
                            // exists. When overWrite is 0 this throws a DomainError, which the
                            // catch below re-raises as AplError with the same message.
                            if (File.Exists(destinationArchiveFileName))
                            {
                                if (overWrite) File.Delete(destinationArchiveFileName);
                                else throw new DomainError($"{destinationArchiveFileName} already exists");
                            }

                            // includeBaseDir 1 puts entries under the source folder's own name.
                            // With 0 the folder's contents sit at the archive root.
                            ZipFile.CreateFromDirectory(sourceDirectoryName, destinationArchiveFileName, compLevel, includeBaseDir);

                            return null;
                        }
                        catch (Exception e)
                        {
                            // Any failure, including the DomainError raised just above, reaches
                            // the caller as AplError carrying the original message text.
                            throw new AplError(e.Message);
                        }
                    }

                // Extracts a specific file from an archive. 
                //      fileName ⎕Zip 'ExtractFile' zippedFilePath destFileName overWrite
                case "EXTRACTFILE":
                    {
                        // The archive must already exist because it is opened read-only.
                        string archivefileName = avLeft.GetString();
                        if (!File.Exists(archivefileName)) throw new DomainError($"{archivefileName} does not exist");

                        // RightArg [0] : string     : "ExtractFile"
                        //          [1] : string[]   : zippedFilePath
                        //          [2] : string[]   : destFileName
                        //          [3] : boolean    : default=0  Add 1 to overWrite
                        if (avRight.Rank != 1) throw new RankError();
                        if (avRight.Type != DT.Aval) throw new DomainError();
                        // Exactly four items: the action, the entry path inside the archive, the
                        // destination file and the overwrite flag.
                        if (avRight.Shape[0] != 4) throw new LengthError();

                        string zippedFilePath = avRight.Pick(1).GetString();
                        string destFileName = avRight.Pick(2).GetString();
                        bool overWrite = avRight.Pick(3).GetBool();

                        try
                        {
                            using (ZipArchive archive = ZipFile.Open(archivefileName, ZipArchiveMode.Read))
                            {
                                // GetEntry matches the entry's full path inside the archive,
                                // folders included, and returns null when there is no match.
                                ZipArchiveEntry entry = archive.GetEntry(zippedFilePath);

                                if (entry == null) throw new DomainError($"zippedFile not accessible: {zippedFilePath}");

                                // When overWrite is 0 and destFileName already exists,
                                // ExtractToFile throws. The catch turns that into AplError.
                                entry.ExtractToFile(destFileName, overWrite);
                            }

                            return null;
                        }
                        catch (Exception e)
                        {
                            throw new AplError(e.Message);
                        }
                    }

                // Extracts multiple files from an archive to a specified directory. 
                // RightArg: 
                //         [0] : string     : "ExtractFiles"
                //         [1] : string[]   : zippedFilePath
                //         [2] : string[]   : destFileName
                //         [3] : boolean    : default=0  Add 1 to overWrite
                case "EXTRACTFILES":
                    {
                        // Same argument layout as ExtractFile, except that items 1 and 2 are
                        // parallel string vectors and the i-th entry is written to the i-th
                        // destination.
                        string archivefileName = avLeft.GetString();
                        if (!File.Exists(archivefileName)) throw new DomainError($"{archivefileName} does not exist");

                        if (avRight.Rank != 1) throw new RankError();
                        if (avRight.Type != DT.Aval) throw new DomainError();
                        if (avRight.Shape[0] != 4) throw new LengthError();

                        string[] sZippedFilePath = GetStringVector(avRight.Pick(1));
                        string[] sDestFileName = GetStringVector(avRight.Pick(2));

                        // The two vectors must pair up one to one. For example, three entry paths
                        // with two destinations raise LengthError before the archive is opened.
                        if (sZippedFilePath.Length != sDestFileName.Length) throw new LengthError();

                        bool overWrite = avRight.Pick(3).GetBool();

                        try
                        {
                            using (ZipArchive archive = ZipFile.Open(archivefileName, ZipArchiveMode.Read))
                            {
                                for (int i = 0; i < sZippedFilePath.Length; i++)
                                {
                                    ZipArchiveEntry entry = archive.GetEntry(sZippedFilePath[i]);

                                    // Entries are extracted in order, so when a later name is
                                    // missing, files already extracted for earlier names stay on
                                    // disk.
                                    if (entry == null) throw new DomainError($"zippedFile not accessible: {sZippedFilePath[i]}");

                                    entry.ExtractToFile(sDestFileName[i], overWrite);
                                }
                            }
                            return null;
                        }
                        catch (Exception e)
                        {
                            throw new AplError(e.Message);
                        }

                    }

                // Extracts all the files in a specified archive to a specified directory on the file system. 
                //      fileName ⎕Zip 'ExtractToDirectory' destinationDirectoryName overWrite
                case "EXTRACTTODIRECTORY":
                    {
                        string archiveFileName = avLeft.GetString();
                        // ExtractToDirectory takes only the destination folder and the overwrite
                        // flag, so exactly three items are required.
                        if (!File.Exists(archiveFileName)) throw new DomainError($"{archiveFileName} does not exist");

                        // RightArg [0] : string     : "ExtractToDirectory"
                        //          [1] : string     : destinationDirectoryName
                        //          [2] : boolean       : Add 1 if OverWrite
                        if (avRight.Rank != 1) throw new RankError();
                        if (avRight.Type != DT.Aval) throw new DomainError();
                        if (avRight.Shape[0] != 3) throw new LengthError();

                        string destinationDirectoryName = avRight.Pick(1).GetString();
                        bool overWrite = avRight.Pick(2).GetBool();

                        try
                        {
                            // Every entry is written under destinationDirectoryName, keeping its
                            // folder path from the archive. With overWrite 0, a file that already
                            // exists makes the call throw, and this surfaces as AplError.
                            ZipFile.ExtractToDirectory(archiveFileName, destinationDirectoryName, overWrite);

                            return null;
                        }
                        catch (Exception e)
                        {
                            throw new AplError(e.Message);
                        }
                    }

                // Returns file properties of a file in the zip archive.
                //      hetVector ← fileName ⎕Zip 'FileProperties' zippedFilePath
                case "FILEPROPERTIES":
                    {
                        string archiveFileName = avLeft.GetString();
                        if (!File.Exists(archiveFileName)) throw new DomainError($"{archiveFileName} does not exist");

                        if (!File.Exists(archiveFileName)) throw new DomainError($"{archiveFileName} does not exist");

                        // RightArg [0] : string     : "FileProperties"
                        //          [1] : string     : Path to file in Zip file archive
                        if (avRight.Rank != 1) throw new RankError();
                        if (avRight.Type != DT.Aval) throw new DomainError();
                        // Exactly two items: the action and the path of one entry inside the
                        // archive.
                        if (avRight.Shape[0] != 2) throw new LengthError();

                        string sZippedFilePath = avRight.Pick(1).GetString();

                        try
                        {
                            // compressedSize (double) , crc32, externalAttributes, FullName (charvector), LastWriteTime (int 0,0,0,0,0,0,0), length (double), Name (charvector)
                            Aval properties = new Aval(DT.Aval, 7);

                            using (ZipArchive archive = ZipFile.Open(archiveFileName, ZipArchiveMode.Read))
                            {
                                ZipArchiveEntry entry = archive.GetEntry(sZippedFilePath);

                                if (entry == null) throw new DomainError($"targetEntryId not accessible: {sZippedFilePath}");

                                properties.UnPick(0, new Aval((double)entry.CompressedLength));
                                properties.UnPick(1, new Aval(entry.Crc32));
                                properties.UnPick(2, new Aval(entry.ExternalAttributes));
                                properties.UnPick(3, Aval.MakeChars(entry.FullName, true));

                                // The entry's timestamp is converted to UTC before it is split
                                // into parts. For example, 14:30 at offset +02:00 gives an hour of
                                // 12 and a minute of 30.
                                var utc = entry.LastWriteTime.UtcDateTime;
                                // Seven integers: year, month, day, hour, minute, second,
                                // millisecond.
                                int[] date = new int[] { utc.Year, utc.Month, utc.Day, utc.Hour, utc.Minute, utc.Second, utc.Millisecond };
                                properties.UnPick(4, new Aval(date));
                                properties.UnPick(5, new Aval((double)entry.Length));
                                // Name is only the part after the last folder separator, while
                                // FullName at index 3 keeps the whole path inside the archive.
                                properties.UnPick(6, Aval.MakeChars(entry.Name, true));
                            }
                            return properties;
                        }
                        catch (Exception e)
                        {
                            throw new AplError(e.Message);
                        }
                    }

                // Returns an array of strings containing all of the paths contained in the zip archive.
                //      String[] ← fileName ⎕Zip 'GetAllFilePaths'
                case "GETALLFILEPATHS":
                    {
                        // Only the left argument is used, so the right argument may be just the
                        // action name.
                        string archiveFileName = avLeft.GetString();
                        if (!File.Exists(archiveFileName)) throw new DomainError($"{archiveFileName} does not exist");

                        try
                        {
                            using (ZipArchive archive = ZipFile.Open(archiveFileName, ZipArchiveMode.Read))
                            {
                                // Entries is read once; the list of full paths follows its order.
                                var el = archive.Entries;

                                string[] allFileNames = new string[el.Count];

                                for (int i = 0; i < el.Count; i++)
                                {
                                    allFileNames[i] = el[i].FullName;
                                }

                                // The result is built inside the using block and returned from it.
                                // The archive is disposed after the strings have been copied out.
                                // An archive with no entries gives an empty string vector.
                                return new Aval(allFileNames);
                            }
                        }
                        catch (Exception e)
                        {
                            throw new AplError(e.Message);
                        }
                    }

                case "?":
                case "HELP":
                    // The help text ignores the left argument. Each row is stacked under the
                    // previous one with OVER, and the title row comes first.
                    Aval s = new Aval("⎕ZIP Documentation Summary".ToCharArray());
                    s = OVER(apl, s, new Aval("            zipFileName ⎕ZIP ‘CreateFromDirectory’ srcDirName compLevel inclBaseDir [overWrite]".ToCharArray()));
                    s = OVER(apl, s, new Aval("            zipFileName ⎕ZIP ‘ExtractFile’ zippedFilePath destFileName overWrite".ToCharArray()));
                    s = OVER(apl, s, new Aval("            zipFileName ⎕ZIP ‘Extractfiles’ zippedFilePaths destFileNames overWrite".ToCharArray()));
                    s = OVER(apl, s, new Aval("            zipFileName ⎕ZIP ‘ExtractToDirectory’ destFolder overWrite".ToCharArray()));
                    s = OVER(apl, s, new Aval("hetVector ← zipFileName ⎕Zip 'FileProperties' zippedFilePath".ToCharArray()));
                    s = OVER(apl, s, new Aval("String[]  ← zipFileName ⎕Zip 'GetAllFilePaths'".ToCharArray()));
                    s = OVER(apl, s, new Aval("CharMat   ←             ⎕Zip 'Help'".ToCharArray()));
                    s = OVER(apl, s, new Aval("CharMat   ←             ⎕Zip '?'".ToCharArray()));
                    s = OVER(apl, s, new Aval("            zipFileName ⎕Zip 'InsertFile' zippedFilePath sourceFileName compLevel".ToCharArray()));
                    s = OVER(apl, s, new Aval("            ZipFileName ⎕Zip 'InsertFiles' zippedFilePaths sourceFileNames compLevel".ToCharArray()));
                    s = OVER(apl, s, new Aval("            zipFileName ⎕Zip 'RemoveAll'".ToCharArray()));
                    s = OVER(apl, s, new Aval("            zipFileName ⎕Zip 'RemoveFile' zippedFilePath".ToCharArray()));
                    s = OVER(apl, s, new Aval("            zipFileName ⎕Zip 'RemoveFilew' zippedFilePathw".ToCharArray()));
                    // An empty row separates the usage lines from the notes on parameter values.
                    s = OVER(apl, s, new Aval("".ToCharArray()));
                    s = OVER(apl, s, new Aval("compLevel: Fastest NoCompression Optimal SmallestSize".ToCharArray()));
                    s = OVER(apl, s, new Aval("string[] : zippedFilePaths, destFileNames, sourceFileNames".ToCharArray()));

                    return s;

                // Creates an entry in an archive for the specified file. 
                //      fileName ⎕Zip 'InsertFile' zippedFilePath sourceFileName compLevel
                case "INSERTFILE":
                    {
                        // The archive's existence is not checked here. ZipArchiveMode.Update opens
                        // the file if it exists and creates it otherwise.
                        string archiveFileName = avLeft.GetString();

                        if (avRight.Rank != 1) throw new RankError();
                        if (avRight.Type != DT.Aval) throw new DomainError();
                        // Four items: the action, the entry name to create, the source file on
                        // disk and the compression level.
                        if (avRight.Shape[0] != 4) throw new LengthError();

                        string zippedFilePath = avRight.Pick(1).GetString();
                        string sourceFileName = avRight.Pick(2).GetString();
                        if (!File.Exists(sourceFileName)) throw new DomainError($"sourceFileName not accessible: {sourceFileName}");

                        string compressionLevel = avRight.Pick(3).GetString();
                        CompressionLevel compLevel;

                        if (!Enum.TryParse(compressionLevel, true, out compLevel)) throw new DomainError($"⎕ZIP: right argument: Unknown Compression Level: {compressionLevel}");

                        try
                        {
                            // compLevel options: Fastest,NoCompression,Optimal,SmallestSize

                            using (ZipArchive archive = ZipFile.Open(archiveFileName, ZipArchiveMode.Update))
                            {
                                // CreateEntryFromFile does not replace an entry that has the same
                                // name. A second entry with that name is added, and the archive is
                                // written back when it is disposed.
                                archive.CreateEntryFromFile(sourceFileName, zippedFilePath, compLevel);
                            }
                            return null;
                        }
                        catch (Exception e)
                        {
                            throw new AplError(e.Message);
                        }

                    }

                // Creates an entry for each file in an archive for multiple specified files. 
                //      fileName ⎕Zip 'InsertFiles' zippedFilePaths sourceFileNames compLevel
                case "INSERTFILES":
                    {
                        string archiveFileName = avLeft.GetString();

                        if (avRight.Rank != 1) throw new RankError();
                        if (avRight.Type != DT.Aval) throw new DomainError();
                        if (avRight.Shape[0] != 4) throw new LengthError();

                        string[] sZippedFilePath = GetStringVector(avRight.Pick(1));
                        string[] sSourceFileName = GetStringVector(avRight.Pick(2));

                        // Entry names and source files are paired by position, so the two vectors
                        // must have the same length.
                        if (sZippedFilePath.Length != sSourceFileName.Length) throw new LengthError();

                        string compressionLevel = avRight.Pick(3).GetString();
                        CompressionLevel compLevel;

                        if (!Enum.TryParse(compressionLevel, true, out compLevel)) throw new DomainError($"⎕ZIP: right argument: Unknown Compression Level: {compressionLevel}");

                        try
                        {
                            // compLevel options: Fastest,NoCompression,Optimal,SmallestSize

                            using (ZipArchive archive = ZipFile.Open(archiveFileName, ZipArchiveMode.Update))
                            {
                                for (int i = 0; i < sZippedFilePath.Length; i++)
                                {
                                    // Each source file is checked just before it is added. A
                                    // DomainError here leaves the using block, and Dispose still
                                    // writes the entries already created for earlier pairs into
                                    // the archive.
                                    if (!File.Exists(sSourceFileName[i])) throw new DomainError($"sourceFileName not accessible: {sSourceFileName[i]}");
                                    archive.CreateEntryFromFile(sSourceFileName[i], sZippedFilePath[i], compLevel);
                                }
                            }
                            return null;
                        }
                        catch (Exception e)
                        {
                            throw new AplError(e.Message);
                        }
                    }

                // Deletes all entries within the zip archive. 
                //      fileName ⎕Zip 'RemoveAll'
                case "REMOVEALL":
                    {
                        // No right-argument check is made, so the right argument may be just the
                        // action name.
                        string archiveFileName = avLeft.GetString();
                        if (!File.Exists(archiveFileName)) throw new DomainError($"{archiveFileName} does not exist");

                        try
                        {
                            using (ZipArchive archive = ZipFile.Open(archiveFileName, ZipArchiveMode.Update))
                            {
                                // Entries are deleted one at a time from a fresh read of the
                                // collection, rather than by enumerating it, because each Delete
                                // removes an item from the collection being read. The loop ends
                                // when the count reaches zero, and for an empty archive it never
                                // runs.
                                while (archive.Entries.Count > 0)
                                {
                                    var entryName = archive.Entries.FirstOrDefault();
                                    if (entryName != null) entryName.Delete();
                                }
                            }

                            return null;
                        }
                        catch (Exception e)
                        {
                            throw new AplError(e.Message);
                        }
                    }

                // Deletes a specified entry file from within the zip archive. 
                //      fileName ⎕Zip 'RemoveFile' zippedFilePath
                case "REMOVEFILE":
                    {
                        string archiveFileName = avLeft.GetString();
                        if (!File.Exists(archiveFileName)) throw new DomainError($"{archiveFileName} does not exist");

                        if (avRight.Rank != 1) throw new RankError();
                        if (avRight.Type != DT.Aval) throw new DomainError();
                        // Exactly two items: the action and one entry path.
                        if (avRight.Shape[0] != 2) throw new LengthError();

                        string zippedFilePath = avRight.Pick(1).GetString();

                        try
                        {
                            using (ZipArchive archive = ZipFile.Open(archiveFileName, ZipArchiveMode.Update))
                            {
                                ZipArchiveEntry entry = archive.GetEntry(zippedFilePath);
                                // A missing entry raises DomainError before anything is deleted,
                                // so the archive is left as it was.
                                if (entry == null) throw new DomainError($"zippedFilePath not ccessible: {zippedFilePath}");
                                entry.Delete();
                            }
                            return null;
                        }
                        catch (Exception e)
                        {
                            throw new AplError(e.Message);
                        }
                    }

                // Deletes the specified entry files from within the zip archive. 
                //      fileName ⎕Zip 'RemoveFiles' zippedFilePaths
                case "REMOVEFILES":
                    {
                        string archiveFileName = avLeft.GetString();
                        if (!File.Exists(archiveFileName)) throw new DomainError($"{archiveFileName} does not exist");

                        if (avRight.Rank != 1) throw new RankError();
                        if (avRight.Type != DT.Aval) throw new DomainError();
                        if (avRight.Shape[0] != 2) throw new LengthError();

                        // Item 1 must be a non-empty string vector. GetStringVector enforces its
                        // type, rank and length.
                        string[] sZippedFilePath = GetStringVector(avRight.Pick(1));

                        try
                        {
                            using (ZipArchive archive = ZipFile.Open(archiveFileName, ZipArchiveMode.Update))
                            {
                                for (int i = 0; i < sZippedFilePath.Length; i++)
                                {
                                    ZipArchiveEntry entry = archive.GetEntry(sZippedFilePath[i]);
                                    // Deletion runs in order. When a later name is missing, the
                                    // entries already deleted stay deleted because disposing the
                                    // archive writes the changes back.
                                    if (entry == null) throw new DomainError($"zippedFilePath not accessible: {sZippedFilePath[i]}");
                                    entry.Delete();
                                }
                            }
                            return null;
                        }
                        catch (Exception e)
                        {
                            throw new AplError(e.Message);
                        }
                    }

                default:
                    // The message shows the action text as given, before trimming and
                    // upper-casing.
                    throw new DomainError($"⎕ZIP: Action unknown {action}");
            }
        }

        /// <summary>
        /// Returns the strings of a nested character-vector argument such as ('a.txt' 'b.txt'). The
        /// value must be of type DT.String and rank 1 with at least one item. These checks run in
        /// that order, so a wrong type is reported before a wrong rank.
        /// </summary>
        private static string[] GetStringVector(Aval aval)
        {
            if (aval.Type != DT.String) throw new DomainError();
            if (aval.Rank != 1) throw new RankError();
            if (aval.Shape[0] == 0) throw new LengthError();

            return aval.StringValues;
        }

        /// <summary>
        /// Each of the four qname overloads (niladic read, assignment, dyadic and dyadic with axis)
        /// raises NonceError whatever arguments it gets.
        /// </summary>
        [DevStatus(Q.qname)]
        internal static Aval qname(Apl apl)
        {
            throw new NonceError();
        }

        internal static void qname(Apl apl, Aval av)
        {
            throw new NonceError();
        }

        internal static Aval qname(Apl apl, Aval left, Aval right)
        {
            throw new NonceError();
        }

        internal static Aval qname(Apl apl, Aval left, Aval right, Aval axis)
        {
            throw new NonceError();
        }
    }
}
