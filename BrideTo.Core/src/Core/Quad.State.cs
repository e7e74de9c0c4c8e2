using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;

namespace BrideTo.Core;

internal partial class Quad
{
    /// <summary>Note shown with the next ⎕ASK prompt; ⎕ASKEX clears it after use.</summary>
    internal static string AskUserNote = "";

    /// <summary>Longest command line the command processor takes (⎕CMD).</summary>
    private const int CmdBufLen = 8191;

    /// <summary>The blank that ⎕ZC-typed comparisons take an empty argument for.</summary>
    private static readonly byte[] _byteArray32 = [32];

    /// <summary>Default delimiter of ⎕DLB/⎕DTB/⎕DLTB: a blank, as Zc or as a character.</summary>
    private static readonly Aval Default_DxB_LeftArgumentZc = new Aval(new byte[] { Chars.ToZc(' ') });
    private static readonly Aval Default_DxB_LeftArgumentCC = new Aval(new char[] { ' ' });

    /// <summary>The ⎕DR code of each storage type, as monadic ⎕DR reports it.</summary>
    private static readonly Dictionary<DT, int> DTtoDR = new()
    {
        [DT.Bool] = 11, [DT.Zc] = 82, [DT.Char] = 162, [DT.String] = 164,
        [DT.Ucs] = 322, [DT.Int] = 323, [DT.Double] = 645, [DT.Aval] = 807,
    };

    /// <summary>
    /// Type of the join of two storage types (WidestType): within the characters or within the
    /// numbers the wider one, characters with a string a string, anything else nested.
    /// </summary>
    private static readonly DT[,] jointab2 = Init_jointab2();

    private static DT[,] Init_jointab2()
    {
        DT[] chars = [DT.Zc, DT.Char, DT.Ucs, DT.String];
        DT[] nums = [DT.Bool, DT.Int, DT.Double];
        int n = (int)DT.Aval + 1;
        var tab = new DT[n, n];
        for (int a = 0; a < n; a++)
            for (int b = 0; b < n; b++)
            {
                int ca = Array.IndexOf(chars, (DT)a), cb = Array.IndexOf(chars, (DT)b);
                int na = Array.IndexOf(nums, (DT)a), nb = Array.IndexOf(nums, (DT)b);
                tab[a, b] = ca >= 0 && cb >= 0 ? chars[Math.Max(ca, cb)]
                          : na >= 0 && nb >= 0 ? nums[Math.Max(na, nb)]
                          : DT.Aval;
            }
        return tab;
    }

    /// <summary>⎕DEB of a vector: xs dropped at both ends and runs of it cut to one.</summary>
    private static char[] DebCharVector(char xs, ReadOnlySpan<char> chars)
    {
        var res = new List<char>(chars.Length);
        foreach (char c in chars)
            if (c != xs || (res.Count > 0 && res[^1] != xs)) res.Add(c);
        if (res.Count > 0 && res[^1] == xs) res.RemoveAt(res.Count - 1);
        return res.ToArray();
    }

    private static byte[] DebZcVector(byte xs, ReadOnlySpan<byte> bytes)
    {
        var res = new List<byte>(bytes.Length);
        foreach (byte b in bytes)
            if (b != xs || (res.Count > 0 && res[^1] != xs)) res.Add(b);
        if (res.Count > 0 && res[^1] == xs) res.RemoveAt(res.Count - 1);
        return res.ToArray();
    }

    /// <summary>Default ⎕HTLC client id: this process's id.</summary>
    private static string ProcessId => Environment.ProcessId.ToString();

    // ⎕IT64: the commands by lower-case name (every alias) and their first names in listing order.
    private static Dictionary<string, ItImpl> _itDefs;
    private static List<string> _itNames;

    // ⎕HTLS server state, shared by every call (guarded by HTLS_lock).
    private static readonly object HTLS_lock = new();
    private static IWebHost HTLS_host;
    private static CancellationTokenSource HTLS_cts;
    private static Task HTLS_listenerTask;
    private static Apl HTLS_apl;
    private static List<HtlUrlInfo> HTLS_allConfiguredUrls = [];
    private static List<HtlUrlInfo> HTLS_currentUrls = [];
    private static string certificatePath;
    private static string certificatePassword;
    // ⎕HTLS log (LogFileOptions): path (none: no log), MB before rotation and archives kept (0: no
    // limit), whether a new file starts with a header line.
    private static string HTLS_logPath;
    private static int HTLS_logMaxSize;
    private static int HTLS_logMaxFiles;
    private static bool HTLS_logIncludeHeader;
    private static readonly SemaphoreSlim HTLS_logSemaphore = new(1, 1);

    /// <summary>Starts the host LISTEN, PAUSE or RESUME built; a bind error faults the task.</summary>
    private static Task HTLS_Listener() => HTLS_host.StartAsync(HTLS_cts.Token);

    /// <summary>The SERVEROFF and STOP a client asks for: the same as the server's own action.</summary>
    private static Task HTL_ServerOff()
    {
        HTLS(HTLS_apl, null, Aval.MakeChars("ServerOff"));
        return Task.CompletedTask;
    }

    private static Task HTL_Stop()
    {
        HTLS(HTLS_apl, null, Aval.MakeChars("Stop"));
        return Task.CompletedTask;
    }

    // 8-bit code pages of ⎕UCS. ISO-8859-1 and the Windows text page are the system's; the ⎕AV
    // page is this interpreter's Zc set (⎕AV is all 256 Zc values).
    internal static readonly Translate8Bit Xlate8Bit_ISO_8859_1 = Make8Bit(b => b);
    internal static readonly Translate8Bit Xlate8Bit_TEXT_Win = Make8Bit(b => Windows1252.GetString([(byte)b])[0]);
    internal static readonly Translate8Bit Xlate8Bit_AV_Win = Make8Bit(b => Chars.ToChar((byte)b));
    // The other vendors' ⎕AV orders are not in the code: those encodings are a NONCE ERROR.
    internal static Translate8Bit Xlate8Bit_AV_Visual => throw new NonceError("⎕UCS: AV_VISUAL code page");
    internal static Translate8Bit Xlate8Bit_APL_Win => throw new NonceError("⎕UCS: APL_WIN code page");

    private static Encoding Windows1252
    {
        get
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return Encoding.GetEncoding(1252);
        }
    }

    private static Translate8Bit Make8Bit(Func<int, int> toUcs)
    {
        var t = new Translate8Bit { toUcs = new uint[256], n8Bit = 256, fromUcs = new uint[256], to8Bit = new byte[256], untranslateable = 0x01 };
        for (int b = 0; b < 256; b++) t.toUcs[b] = (uint)toUcs(b);
        // fromUcs is searched by binary search: code points ascending, to8Bit beside them.
        int[] order = Enumerable.Range(0, 256).OrderBy(b => t.toUcs[b]).ToArray();
        for (int i = 0; i < 256; i++) { t.fromUcs[i] = t.toUcs[order[i]]; t.to8Bit[i] = (byte)order[i]; }
        return t;
    }
}

/// <summary>The result bits the ⎕SS matchers (Quad.MarkMatches, MarkMatchesZc, MarkCharMatchesInZc, MarkZcMatchesInChars) mark.</summary>
internal struct SsMarks
{
    internal BoolArray zvals;
}

/// <summary>The result bits of the Zc-only ⎕SS matcher (Quad.MarkMatchesZcOnly).</summary>
internal struct SsZcMarks
{
    internal BoolArray zvals;
}
