using System.Collections.Generic;
using System.IO;

namespace BrideTo.Core;

/// <summary>
/// The current directory remembered per drive for ⎕CHDIR, keyed by the drive letter ('\\' for
/// UNC paths). DefaultDrive is the drive of the process's directory at start; it always has an
/// entry, whose directory counts only once DefaultDriveDirSet is true.
/// </summary>
internal class CurDirs
{
    internal CurDirs()
    {
        string dir = Directory.GetCurrentDirectory();
        CurDrive = DefaultDrive = char.ToUpper(dir[0]);
        Dirs[DefaultDrive] = new Dir(dir, false);
    }

    internal Dictionary<char, Dir> Dirs { get; } = new Dictionary<char, Dir>();

    internal char CurDrive { get; set; }

    internal char DefaultDrive { get; }

    internal bool DefaultDriveDirSet { get; set; }

    /// <summary>The entry of a drive, null when it has none.</summary>
    internal Dir this[char drive]
    {
        get => Dirs.GetValueOrDefault(drive);
        set => Dirs[drive] = value;
    }
}
