/*
 * Implements ⎕DRIVEINFO. The right argument names an action, either alone or as a nested two-item
 * form that also gives the drive. The action picks one property of a System.IO.DriveInfo that is
 * built fresh for that call. Sizes come back as numbers, IsReady as a boolean constant, and names,
 * formats and paths as character vectors. The HELP action skips DriveInfo and returns the
 * documentation text instead. A rank above 1 raises RANK ERROR; other types and unknown actions
 * raise DOMAIN ERROR.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using BrideTo.Data;
using System.IO;
using System.Text;

namespace BrideTo.Core
{
    partial class Quad
    {
        [DevStatus(Q.DRIVEINFO, "CodeBy: Sam", "Done", "TestBy: Kim")]
        [SuppressMessage("ReSharper", "ConvertIfStatementToSwitchStatement")]
        [SuppressMessage("Minor Code Smell", "S1067:Expressions should not be too complex", Justification = "<Pending>")]
        internal static Aval DRIVEINFO(Apl apl, Aval avLeft, Aval avRight)
        {
            // Retrieve request value
            string action, driveLetter;
            // Rank is checked before type, so a matrix of any type gives RANK ERROR.
            switch (avRight.Rank)
            {
                case 0:
                case 1:
                    // Both start empty. A plain text argument sets only the action, so driveLetter
                    // stays empty in that case.
                    action = string.Empty;
                    driveLetter = string.Empty;
                    switch (avRight.Type)
                    {
                        case DT.Char:
                        case DT.Zc:
                        case DT.String:
                            action = avRight.GetString();
                            break;
                        case DT.Aval:
                            // In the nested form, item 0 is the action and item 1 is the drive;
                            // any later items are never read.
                            action = avRight.Pick(0).GetString();
                            driveLetter = avRight.Pick(1).GetString();
                            break;
                        default:
                            throw new DomainError("⎕DRIVEINFO: right argument");
                    }

                    // Upper-casing makes the match case-insensitive, so "isready" and "IsReady"
                    // both reach ISREADY. "?" also selects the help text.
                    switch (action.ToUpperInvariant())
                    {
                        case "AVAILABLEFREESPACE":
                            // DriveInfo reports byte counts as long; the cast to double turns each
                            // into an APL number.
                            return new Aval((double) new DriveInfo(driveLetter).AvailableFreeSpace);
                        case "DRIVEFORMAT":
                            return Aval.MakeChars(new DriveInfo(driveLetter).DriveFormat, true);
                        case "DRIVETYPE":
                            return Aval.MakeChars(new DriveInfo(driveLetter).DriveType.ToString(), true);
                        case "HELP":
                        case "?":
                            return DriveInfoHelp(apl);
                        case "ISREADY":
                            return Aval.Const(new DriveInfo(driveLetter).IsReady);
                        case "NAME":
                            return Aval.MakeChars(new DriveInfo(driveLetter).Name, true);
                        case "ROOTDIRECTORY":
                            return Aval.MakeChars(new DriveInfo(driveLetter).RootDirectory.FullName, true);
                        case "TOTALFREESPACE":
                            return new Aval((double) new DriveInfo(driveLetter).TotalFreeSpace);
                        case "TOTALSIZE":
                            return new Aval((double) new DriveInfo(driveLetter).TotalSize);
                        case "VOLUMELABEL":
                            return Aval.MakeChars(new DriveInfo(driveLetter).VolumeLabel, true);
                        default:
                            throw new DomainError("⎕DRIVEINFO: right argument: Action unknown");
                    }

                default:
                    throw new RankError("⎕DRIVEINFO: right argument");
            }
        }


        /// <summary>
        /// Starts from a title line and adds each QuadDriveInfoDoc line below it with OVER,
        /// trimming trailing whitespace from each line first.
        /// </summary>
        private static Aval DriveInfoHelp(Apl apl)
        {
            var ret = Aval.MakeChars("⎕DRIVEINFO Documentation");
            foreach (var line in QuadDriveInfoDoc)
            {
                ret = OVER(apl, ret, Aval.MakeChars(line.TrimEnd()));
            }
            return ret;
        }

    }
}
