namespace BrideTo.Core;

using System.Security.Cryptography;
using BrideTo.Core.QuadLog;

/// <summary>
/// The system variables and settings held on the interpreter. The Quad* files check and convert
/// the values; the Aval-valued ones keep one reference to their value.
/// </summary>
public partial class Apl
{
    internal int QuadIO { get; set; } = 1;

    internal double QuadCT { get; set; } = 1e-13;

    internal int QuadPP { get; set; } = 10;

    /// <summary>The print width; int.MaxValue stands for no limit (⎕PW←0).</summary>
    internal int QuadPW { get; set; } = 80;

    internal QuadSa QuadSa { get; set; } = QuadSa.Undefined;

    /// <summary>The time limits of ⎕TL as pairs, or null when none is set.</summary>
    internal int[] QuadTl { get; set; }

    internal string QuadLX { get; set; } = "";

    internal string QuadWSO { get; set; } = "";

    internal string QuadQuoteQuadInputPrompt { get; set; } = "";

    internal Aval QuadDm { get => quadDm; set => Aval.Replace(ref quadDm, value); }
    private Aval quadDm = Aval.Const(MC.MC0RHOC);

    internal Aval QuadElx { get => quadElx; set => Aval.Replace(ref quadElx, value); }
    private Aval quadElx = Aval.Const(MC.MC0RHOC);

    internal Aval QuadAlx { get => quadAlx; set => Aval.Replace(ref quadAlx, value); }
    private Aval quadAlx = Aval.Const(MC.MC0RHOC);

    internal Aval QuadWORDREPLA { get => quadWordReplA; set => Aval.Replace(ref quadWordReplA, value); }
    private Aval quadWordReplA = Aval.Const(MC.MC0RHOC);

    internal Aval QuadHT { get => quadHT; set => Aval.Replace(ref quadHT, value); }
    private Aval quadHT = Aval.Const(MC.MC0RHO0);

    internal Aval QuadXSO { get => quadXSO; set => Aval.Replace(ref quadXSO, value); }
    private Aval quadXSO = Aval.Const(MC.MC0RHO0);

    /// <summary>The random number generator of ⎕RL and ?.</summary>
    internal PseudorandomNumGen PseudorandomGen { get; set; } = new PseudorandomNumGen();

    /// <summary>The hash algorithm last used (⎕DR, ⎕RL); replaced when another one is asked for.</summary>
    internal HashAlgorithm HashAlg { get; set; }

    /// <summary>The size in bytes of the buffer shared with the 32-bit helper (⎕WB).</summary>
    internal int WBufSize { get; set; } = 1 << 20;

    /// <summary>True in a runtime (WRE/CPC) instance, where the development tools are refused.</summary>
    public bool IsRunTime { get; set; }

    public string ProductName { get; set; }

    public string Apl64ConfigPath { get; set; } = "";

    /// <summary>The device capabilities (⎕DEVCAP); the log object names the application by it.</summary>
    internal string DevCap { get; set; } = "";

    internal Properties Properties { get; }

    /// <summary>:Debug blocks are compiled in ()DEBUG ON).</summary>
    internal bool IsDebug => FlowState.HasFlag(FlowState.EnableDebug);

    /// <summary>:Test blocks are compiled in ()CHECK ON).</summary>
    internal bool IsTest => FlowState.HasFlag(FlowState.EnableCheck);

    /// <summary>The state the primitive ∊ / ⍳ on floating values sorts with.</summary>
    internal Gcs GcsEpsilon { get; } = new Gcs();

    internal QuadLogObject QuadLogObject => quadLogObject ??= new QuadLogObject(this);
    private QuadLogObject quadLogObject;

    /// <summary>A system option: [1] the component file commit sync, [21] the exit code.</summary>
    public struct SysOpt
    {
        public int val;
    }

    /// <summary>The system options (⎕SYS); all 0 in a new instance.</summary>
    public SysOpt[] SysOpts { get; } = new SysOpt[32];

    /// <summary>⎕SYS: the system options as an integer vector.</summary>
    internal Aval GetQuadSys() => new Aval(SysOpts.Select(opt => opt.val).ToArray());

    /// <summary>⎕SYS←: sets the leading options from an integer scalar or vector; check refuses a longer one.</summary>
    internal void SetQuadSys(Apl apl, Aval value, bool check)
    {
        if (value.Rank > 1)
            throw new RankError();
        if (check && value.Nelm > SysOpts.Length)
            throw new LengthError();
        int count = Math.Min(value.Nelm, SysOpts.Length);
        int[] values = new int[count];
        for (int i = 0; i < count; i++)
            values[i] = value.Pick(i).GetInt();
        for (int i = 0; i < count; i++)
            apl.SysOpts[i].val = values[i];
    }

    private readonly List<int> intList = [];

    /// <summary>A cleared list the ⎕ functions collect indices in before making their result.</summary>
    internal List<int> GetIntList()
    {
        intList.Clear();
        return intList;
    }

    /// <summary>
    /// The argument (⎕CWAXIS, ⎕CWLARG, ⎕CWRARG …) of the primitive a ⎕CW callback runs for; null
    /// when no ⎕CW environment is there: no code of the interpreter pushes the FNCWPRIM frame such
    /// an environment would be kept in.
    /// </summary>
    internal Aval CWQuadPrimArgs(Q which) => null;
}
