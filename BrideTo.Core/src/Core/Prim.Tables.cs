using System.Reflection;

namespace BrideTo.Core;

public partial class Prim
{
    // Sizes of the per-function, per-type tables.
    internal const int nDT = (int)DT._count;
    internal const int nDS = (int)DSF.count;
    internal const int nMS = (int)MSF.count;

    // Grade directions.
    internal const char ASC = '⍋';
    internal const char DSA = '⍒';

    private const double SONE = 1.0;
    private const double SZERO = 0.0;
    private const int maxInt = int.MaxValue;
    private const int minInt = int.MinValue;

    // x! on [0,1]: with z = x-0.5, x! ≈ A3 + z×P(z)÷Q(z), P = A1 (degree 6), Q = A2 (degree 7).
    // A3 is (0.5)!; P and Q were fitted to the gamma function (relative error about 1e-16).
    private static readonly double[] A1 =
    {
        0.03233839744888502, 0.4355086666805836, 0.1517962316768752, -0.008590278480994636,
        0.0007283900449988517, 0.0015591879862930638, -0.00010448790457542373,
    };
    private static readonly double[] A2 =
    {
        1.0, 0.6399579022118805, -0.1970447484311153, -0.08765637984207478,
        0.027944170516064577, 0.0020189760721931837, -0.001432827716845183, 0.00013860395120765653,
    };
    private const double A3 = 0.88622692545275801;

    // Sizes (count of left times right items, and of each side) above which ⍳ and ∊ switch from
    // the pairwise scan to table and hash methods.
    private const int CTHRESH = 256;
    private const int CMIN = 4;
    private const int ITHRESH = 1024;
    private const int IMIN = 8;
    private const int FTHRESH = 1024;
    private const int PMIN = 8;
    private const int PTHRESH = 1024;
    // Probe step of the hash tables of ⍳/∊ (odd, so it reaches every slot of a power-of-two
    // table), and the most bits such a table may take.
    private const int HASHINC = 27;
    // Run heads of the merge sort of grade: enough for 2^32 runs.
    private const int NHEADS = 32;
    // Blocks of reverse narrower than this many bits go bit by bit.
    private const int BitwiseCutoff = 16;

    // Probe collisions of the last hashed ⍳/∊ (diagnostics).
    private static int collisiona;
    private static int collisionb;
    private static readonly int[] emptyInts = new int[0];
    private static readonly BoolArray emptyBools = BoolArray.New(0);

    // Item comparison chosen by Epsiota for its pairwise scan.
    private static Func<FetchCs, FetchCs, double, int> arequal;

    // Last base of dyadic ⍟ and its logarithm.
    private static double _lacache;
    private static double _lvcache;

    internal static string[,,] dsTails = Init_dsTails();
    internal static string[,] msTails = Init_msTails();
    private static readonly DSMethods[,,] dsMethodsFast = new DSMethods[nDS, nDT, nDT];
    private static readonly DSMethods[,,] dsMethodsSlow = new DSMethods[nDS, nDT, nDT];
    private static readonly MSMethod[,] msMethods = new MSMethod[nMS, nDT];
    private static readonly MNMethod[,] mnMethods = new MNMethod[(int)MNF._count, nDT];

    internal static readonly IsMatchbbD IsMatchbb = BindMethod<IsMatchbbD>(nameof(IsMatchbb));
    private static readonly IsMatchccD IsMatchcc = BindMethod<IsMatchccD>(nameof(IsMatchcc));
    private static readonly IsMatchiiD IsMatchii = BindMethod<IsMatchiiD>(nameof(IsMatchii));
    private static readonly IsMatchuuD IsMatchuu = BindMethod<IsMatchuuD>(nameof(IsMatchuu));
    private static readonly IsMatchzzD IsMatchzz = BindMethod<IsMatchzzD>(nameof(IsMatchzz));
    private static readonly Boolepsi BoolEpsi = BindMethod<Boolepsi>(nameof(boolepsi));
    private static readonly Intepsi IntegerEpsi = BindMethod<Intepsi>(nameof(intepsi));
    private static readonly Qintepsi QintEpsi = BindMethod<Qintepsi>(nameof(qintepsi));
    private static readonly MonadicIota miota = BindMethod<MonadicIota>(nameof(MIota));

    /// <summary>
    /// Common type of ⍷: the wider of two character or of two numeric types; a nested argument
    /// makes both nested; (DT)nMS where the types never match.
    /// </summary>
    private static readonly DT[,] Findtab = Init_Findtab();

    private static DT[,] Init_Findtab()
    {
        DT[,] t = new DT[nDT, nDT];
        DT[] chars = { DT.Zc, DT.Char, DT.Ucs };
        DT[] nums = { DT.Bool, DT.Int, DT.Double };
        for (int l = 0; l < nDT; l++)
            for (int r = 0; r < nDT; r++)
                t[l, r] = (DT)nMS;
        foreach (DT[] kind in new[] { chars, nums })
            for (int l = 0; l < kind.Length; l++)
                for (int r = 0; r < kind.Length; r++)
                    t[(int)kind[l], (int)kind[r]] = kind[Math.Max(l, r)];
        t[(int)DT.String, (int)DT.String] = DT.String;
        foreach (DT d in new[] { DT.Zc, DT.Char, DT.Ucs, DT.String, DT.Bool, DT.Int, DT.Double, DT.Aval })
        {
            t[(int)DT.Aval, (int)d] = DT.Aval;
            t[(int)d, (int)DT.Aval] = DT.Aval;
        }
        return t;
    }

    /// <summary>
    /// The result types (Gen.Type letters, narrowest first) of the Dyadic_{fn}_{left}_{right}_{res}
    /// routines of each function and pair of argument types, as Gen tabulates them.
    /// </summary>
    private static string[,,] Build_dsTails()
    {
        string[,,] tails = new string[nDS, nDT, nDT];
        foreach (string[] p in RoutineNames("Dyadic", 5))
        {
            if (Enum.TryParse(p[1], out DSF f) && TypeLetter(p[2], out _, out DT l) && TypeLetter(p[3], out _, out DT r) && TypeLetter(p[4], out char z, out DT dz))
            {
                tails[(int)f, (int)l, (int)r] = AddTail(tails[(int)f, (int)l, (int)r], z, dz);
            }
        }
        return tails;
    }

    /// <summary>
    /// The same for the Monadic_{fn}_{right}_{res} routines.
    /// </summary>
    private static string[,] Build_msTails()
    {
        string[,] tails = new string[nMS, nDT];
        foreach (string[] p in RoutineNames("Monadic", 4))
        {
            if (Enum.TryParse(p[1], out MSF f) && TypeLetter(p[2], out _, out DT r) && TypeLetter(p[3], out char z, out DT dz))
            {
                tails[(int)f, (int)r] = AddTail(tails[(int)f, (int)r], z, dz);
            }
        }
        return tails;
    }

    private static IEnumerable<string[]> RoutineNames(string kind, int parts)
    {
        foreach (MethodInfo m in typeof(Prim).GetMethods(BindingFlags.Static | BindingFlags.NonPublic))
        {
            string[] p = m.Name.Split('_');
            if (p.Length == parts && p[0] == kind) yield return p;
        }
    }

    private static bool TypeLetter(string name, out char letter, out DT dt)
    {
        foreach (char c in "zcusbida")
        {
            Gen.Type(c, out string n, out _, out dt);
            if (n == name)
            {
                letter = c;
                return true;
            }
        }
        letter = default;
        dt = default;
        return false;
    }

    private static string AddTail(string tails, char letter, DT dt)
    {
        tails ??= "";
        int at = 0;
        while (at < tails.Length)
        {
            Gen.Type(tails[at], out _, out _, out DT d);
            if (d >= dt) break;
            at++;
        }
        return tails.Insert(at, letter.ToString());
    }

    // The element routines of each scalar function that carry no [Prim] attribute, by signature
    // (argument and result type letters), for Gen.
    internal static readonly Sigs dyadicDIVIDE = new(DSF.DIVIDE);
    internal static readonly Sigs monadicDIVIDE = new(MSF.DIVIDE, "id", "dd", "aa");
    internal static readonly Sigs dyadicEQUAL = new(DSF.EQUAL, "zzb", "zcb", "zub", "zsb", "zbb", "zib", "zdb", "zaa", "czb", "ccb", "cub", "csb", "cbb", "cib", "cdb", "caa", "uzb", "ucb", "uub", "usb", "ubb", "uib", "udb", "uaa", "szb", "scb", "sub", "ssb", "sbb", "sib", "sdb", "saa", "bzb", "bcb", "bub", "bsb", "bbb", "bib", "bdb", "baa", "izb", "icb", "iub", "isb", "ibb", "iib", "idb", "iaa", "dzb", "dcb", "dub", "dsb", "dbb", "dib", "ddb", "daa", "aza", "aca", "aua", "asa", "aba", "aia", "ada", "aaa");
    internal static readonly Sigs dyadicNEQUAL = new(DSF.NEQUAL);
    internal static readonly Sigs dyadicGTHAN = new(DSF.GTHAN);
    internal static readonly Sigs dyadicLTHAN = new(DSF.LTHAN);
    internal static readonly Sigs dyadicLEQ = new(DSF.LEQ);
    internal static readonly Sigs dyadicGEQ = new(DSF.GEQ);
    internal static readonly Sigs dyadicAND = new(DSF.AND);
    internal static readonly Sigs dyadicNAND = new(DSF.NAND);
    internal static readonly Sigs dyadicOR = new(DSF.OR);
    internal static readonly Sigs dyadicNOR = new(DSF.NOR);
    internal static readonly Sigs dyadicRESIDUE = new(DSF.RESIDUE, "ibi", "iii", "idd", "iaa", "dbd", "did", "ddd", "daa", "aba", "aia", "ada", "aaa");
    internal static readonly Sigs monadicRESIDUE = new(MSF.RESIDUE, "bb", "ii", "id", "dd", "aa");
    internal static readonly Sigs dyadicPOWER = new(DSF.POWER);
    internal static readonly Sigs monadicPOWER = new(MSF.POWER);
    internal static readonly Sigs dyadicCIRCLE = new(DSF.CIRCLE);
    internal static readonly Sigs monadicCIRCLE = new(MSF.CIRCLE);
    internal static readonly Sigs dyadicMINUS = new(DSF.MINUS);
    internal static readonly Sigs monadicMINUS = new(MSF.MINUS);
    internal static readonly Sigs dyadicPLUS = new(DSF.PLUS);
    internal static readonly Sigs monadicPLUS = new(MSF.PLUS);
    internal static readonly Sigs dyadicTIMES = new(DSF.TIMES, "bbb", "bii", "bdd", "baa", "ibi", "iii");
    internal static readonly Sigs monadicTIMES = new(MSF.TIMES);
    internal static readonly Sigs monadicQUERY = new(MSF.QUERY);
    internal static readonly Sigs dyadicFLOOR = new(DSF.FLOOR, "bbb");
    internal static readonly Sigs monadicFLOOR = new(MSF.FLOOR);
    internal static readonly Sigs dyadicCEILING = new(DSF.CEILING);
    internal static readonly Sigs monadicCEILING = new(MSF.CEILING);
    internal static readonly Sigs dyadicLOG = new(DSF.LOG);
    internal static readonly Sigs monadicLOG = new(MSF.LOG);
    internal static readonly Sigs dyadicSHRIEK = new(DSF.SHRIEK, "bbb", "bii", "bid", "bdd", "baa", "ibi", "iii", "iid", "idd", "iaa", "dbd", "did", "ddd", "daa", "aba", "aia", "ada", "aaa");
    internal static readonly Sigs monadicSHRIEK = new(MSF.SHRIEK, "bb", "ii", "id", "dd", "aa");
    internal static readonly Sigs monadicTILDE = new(MSF.TILDE, "bb", "ib", "db", "aa");
}
