using System;
using System.IO;
using BrideTo.Data;
using BrideTo.Base;
using BrideTo.Files;

namespace BrideTo.Core;

/// <summary>
/// The file systems: component files (⎕F…, ⎕XF…), colossal files (⎕CF…), native files (⎕N…), the
/// current directory per drive (⎕CHDIR) and the user-command file.
/// </summary>
public partial class Apl
{
    /// <summary>What the file systems read from the host (attention, file sync); the host sets it.</summary>
    public IAplToFiles AplToFiles { get; set; }

    // Each file system is made at its first use, after the host has set AplToFiles and the
    // system state.
    private LegacyFiles legacyFiles;
    private ColossalFiles colossalFiles;
    private NativeFiles nativeFiles;

    internal LegacyFiles LegacyFiles =>
        legacyFiles ??= new LegacyFiles(AplToFiles, aplSysState.UserNo, aplSysState.CheckComponentFile);

    internal ColossalFiles ColossalFiles =>
        colossalFiles ??= new ColossalFiles(AplToFiles, aplSysState.UserNo, aplSysState.CheckComponentFile);

    internal NativeFiles NativeFiles => nativeFiles ??= new NativeFiles();

    internal CurDirs CurDirs { get; } = new CurDirs();

    /// <summary>The tie number of the user-command file while a user command runs.</summary>
    internal int UcmdTieNo { get; set; }

    /// <summary>
    /// Prepares the user-command file at start-up; initialize is the UcmdInitialize option: the file
    /// the Ucmdfile option names is made, as an empty component file, when it is not there yet.
    /// </summary>
    public void InitializeUcmdFiles(bool initialize)
    {
        string file = aplSysState.Ucmdfile;
        if (!initialize || string.IsNullOrEmpty(file))
            return;
        Aval name = new Aval(file).ConvertToZc();
        int tieNo = Code.UnqFtn(this);
        try
        {
            Quad.FSTIE(this, name, new Aval(tieNo));
        }
        catch (FileNotFoundError)
        {
            Quad.FCREATE(this, name, new Aval(tieNo));
        }
        Quad.FUNTIE(this, null, new Aval(tieNo));
    }

    /// <summary>Follows the session to the directory of the file it opened (the NavigateDirs option).</summary>
    internal void NavigateDirs(string filename)
    {
        if (aplSysState.NavigateDirs)
            Quad.CHDIR(this, null, Aval.MakeChars(Path.GetDirectoryName(Path.GetFullPath(filename))));
    }
}
