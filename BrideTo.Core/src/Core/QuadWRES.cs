/*
 * Converts packaging settings between AlbeTix interface objects and APL arrays, and reads or
 * writes the ⎕WRES value held by the APL32 engine. The output-type mapper and the additional-file
 * getter turn .NET values into APL arrays. The setter parses an n×5 nested matrix back into an
 * ObservableCollection and accepts the base-path text the getter writes. The WRES pair delegates
 * to QuadGet and QuadSet, and falls back to a constant and a DAM flag when no APL32 engine is
 * attached.
 */
using System;
using System.Runtime;
using AlbeTix.WreTools;
using AlbeTix.Core.Interfaces.Tools;
using BrideTo.Data;

namespace BrideTo.Core
{
    internal partial class Quad
    {
        private static Aval SetAplWreOutputType(AlbeTix.Core.Interfaces.WreOutputTypes wreOutputType)
        {
            string sWreOutputType;
            // Each of the three recognized output types maps to a short name; any other value
            // raises DomainError instead of producing a name.
            switch (wreOutputType)
            {
                case AlbeTix.Core.Interfaces.WreOutputTypes.SelfContainedWithAllDependencies:
                    sWreOutputType = $"SelfContained";
                    break;
                case AlbeTix.Core.Interfaces.WreOutputTypes.FolderWithoutNetRuntime:
                    sWreOutputType = $"FolderNoNet";
                    break;
                case AlbeTix.Core.Interfaces.WreOutputTypes.SingleFileWithoutNetRuntime:
                    sWreOutputType = $"SingleFileNoNet";
                    break;
                default:
                    throw new DomainError($"⎕WRE:PropValue Action: WRE Output Type {wreOutputType} not recognized");
            }

            return Aval.MakeChars(sWreOutputType);
        }

        private static Aval WreGetAddnlAppFiles(Apl apl, System.Collections.ObjectModel.ObservableCollection<AddnlAppFile> addnlAppFiles)
        {
            // One row per file and five columns: source path, folder flag, base target path name,
            // target path and overwrite flag; with zero files the result is a 0×5 matrix.
            var aplAddnAppFiles = new Aval(DT.Aval, addnlAppFiles.Count, 5);
            for (int d1 = 0; d1 < addnlAppFiles.Count; d1++)
            {
                AddnlAppFile addnAppFile = addnlAppFiles[d1];
                // Items are stored in row-major order, so column k of row d1 lands at index
                // 5×d1+k; for example row 2, column 3 is index 13.
                aplAddnAppFiles.UnPick(5 * d1, Aval.MakeChars(addnAppFile.AddnAppFileSrcPath));
                aplAddnAppFiles.UnPick(1 + 5 * d1, new Aval(addnAppFile.IsFolder));
                // The enum name is written as text, e.g. ExecutablePath, which the setter below
                // matches after upper-casing, so a getter result can be fed back unchanged.
                aplAddnAppFiles.UnPick(2 + 5 * d1, Aval.MakeChars(addnAppFile.RuntimeBaseTargetPath.ToString()));
                aplAddnAppFiles.UnPick(3 + 5 * d1, Aval.MakeChars(addnAppFile.AddnAppFileTargetPath));
                aplAddnAppFiles.UnPick(4 + 5 * d1, new Aval(addnAppFile.AddnAppFileOverwrite));
            }

            aplAddnAppFiles.IpDemote();
            return aplAddnAppFiles;
        }

        private static System.Collections.ObjectModel.ObservableCollection<AddnlAppFile> WreSetAddnlAppFiles(Apl apl, Aval aval)
        {
            // The argument must be a matrix with exactly five columns; a matrix with no rows
            // returns an empty collection without splitting.
            if (aval.Rank != 2) { throw new RankError(""); }
            if (aval.Shape[1] != 5) { throw new LengthError(""); }
            var addnlAppFiles = new System.Collections.ObjectModel.ObservableCollection<AddnlAppFile>();
            if (aval.Shape[0] == 0) { return addnlAppFiles; }
            // Splitting gives one item per row, and each item's five elements are picked by
            // position in the same column order the getter writes.
            var wreAddnlAppFiles = SPLIT(apl, null, aval);
            for (int d = 0; d < wreAddnlAppFiles.Length; d++)
            {
                var aplAddnlAppFile = wreAddnlAppFiles.Pick(d);
                var addnlAppFile = new AddnlAppFile();
                addnlAppFile.AddnAppFileSrcPath = aplAddnlAppFile.Pick(0).GetString();
                addnlAppFile.IsFolder = aplAddnlAppFile.Pick(1).GetBool();
                // The text is trimmed and upper-cased, so " userPath" and "USERPATH" both select
                // UserPath; anything else raises DomainError naming the raw value.
                switch (aplAddnlAppFile.Pick(2).GetString().Trim().ToUpperInvariant())
                {
                    case "EXECUTABLEPATH":
                        addnlAppFile.RuntimeBaseTargetPath = AddnlAppFile.RuntimeBaseTargetPaths.ExecutablePath;
                        break;
                    case "CUSTOMPATH":
                        addnlAppFile.RuntimeBaseTargetPath = AddnlAppFile.RuntimeBaseTargetPaths.CustomPath;
                        break;
                    case "USERPATH":
                        addnlAppFile.RuntimeBaseTargetPath = AddnlAppFile.RuntimeBaseTargetPaths.UserPath;
                        break;
                    default:
                        throw new DomainError("⎕WRE: Base Target Path: " + aplAddnlAppFile.Pick(2).GetString() + " not recognized");
                }

                addnlAppFile.AddnAppFileTargetPath = aplAddnlAppFile.Pick(3).GetString();
                addnlAppFile.AddnAppFileOverwrite = aplAddnlAppFile.Pick(4).GetBool();
                addnlAppFiles.Add(addnlAppFile);
            }

            return addnlAppFiles;
        }

        [DevStatus(Q.WRES, "CodeBy: Avery", "Done")]
        internal static Aval WRES(Apl apl)
        {
            // Without an APL32 engine the SFDAM flag is set on the state indicator and zero is
            // returned instead of a stored value.
            if (apl.A32 is not APL32 pal)
            {
                apl.Si.Flags |= SiFlags.SFDAM;
                return Aval.Const(MC.MCZERO);
            }

            return pal.QuadGet(Q32.QWRES);
        }

        internal static void WRES(Apl apl, Aval av)
        {
            // During a DAM load the assignment is dropped; when A32 is null the null-conditional
            // call also stores nothing.
            if (apl.Si.IsDamLoad) { return; }
            apl.A32?.QuadSet(Q32.QWRES, av);
        }
    }
}
