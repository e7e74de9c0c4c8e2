/*
 * Tests ⎕SCOM by starting socat to join two pseudo-terminals at fresh temporary link paths, then
 * driving both ends from one interpreter. Each end is configured and then opened. Raw bytes and
 * then a line are sent one way and read back on the other end. SocatFactAttribute skips the test
 * when the socat binary is missing, unless CI is "true". The socat process is killed in the
 * finally block whether the assertions pass or not.
 */
using System.Diagnostics;
using AlbeTix.Common;
using BrideTo.Data;

namespace BrideTo.Core.Tests;

/// <summary>Runs where socat is installed (.ci/run installs it); under CI=true it always runs.</summary>
public sealed class SocatFactAttribute : FactAttribute
{
    internal const string Socat = "/usr/bin/socat";

    public SocatFactAttribute()
    {
        // Skips only when the binary is absent and CI is not "true"; under CI a missing socat
        // makes the test fail instead of being skipped.
        if (!File.Exists(Socat) && Environment.GetEnvironmentVariable("CI") != "true")
            Skip = "socat is not installed";
    }
}

/// <summary>⎕SCOM over a pseudo-terminal pair that socat joins: what one end writes, the other reads.</summary>
public class ScomTests
{
    /// <summary>
    /// Builds a vector from mixed items: strings become character vectors, ints and bools become
    /// scalars, and anything else is cast to Aval, so another type throws at the cast.
    /// </summary>
    private static Aval V(params object[] items) => new(items.Select(o => o switch
    {
        string s => Aval.MakeChars(s),
        int i => new Aval(i),
        bool b => new Aval(b),
        _ => (Aval)o,
    }).ToArray());

    private static Aval Scom(Apl apl, string action, Aval right) => Quad.SCOM(apl, Aval.MakeChars(action), right);

    [SocatFact]
    public void BytesAndLinesCrossThePortPair()
    {
        // The GUID keeps parallel runs apart; b differs from a only in its prefix.
        string a = Path.Combine(Path.GetTempPath(), $"scomA{Guid.NewGuid():N}"), b = a.Replace("scomA", "scomB");
        using var socat = Process.Start(SocatFactAttribute.Socat, $"pty,raw,echo=0,link={a} pty,raw,echo=0,link={b}");
        try
        {
            // socat creates the links asynchronously. This waits up to 100×50 ms = 5 s for both to
            // exist, and then goes on regardless, so a late socat shows up as a failing Open.
            for (int i = 0; i < 100 && !(File.Exists(a) && File.Exists(b)); i++) Thread.Sleep(50);
            var apl = new Apl((IServiceLocator)null);
            foreach (string port in new[] { a, b })
            {
                // Both ends get identical settings, and each must be configured before it is
                // opened.
                Scom(apl, "ConfigurePort", V(port, 9600, "None", 8, "One", "None", 2000, 2000, 4096, 4096, false, false, 1, false, "UTF8", "\n"));
                Scom(apl, "Open", Aval.MakeChars(port));
            }
            Assert.True(Scom(apl, "IsOpen", Aval.MakeChars(a)).GetBool());

            Scom(apl, "WriteBytes", V(a, new Aval(new[] { 1, 2, 3, 250 })));
            // Bytes may arrive after WriteBytes returns, so this polls up to 100×20 ms = 2 s until
            // all 4 are readable.
            for (int i = 0; i < 100 && Scom(apl, "BytesToRead", Aval.MakeChars(b)).GetInt() < 4; i++) Thread.Sleep(20);
            // The byte 250 is above 127, so it checks that high bytes come back unchanged.
            Assert.Equal([1, 2, 3, 250], Scom(apl, "ReadBytes", V(b, new Aval(new[] { 0, 0, 0, 0 }), 0, 4)).AsInt());

            Scom(apl, "WriteLine", V(b, "pong"));
            Assert.Equal("pong", Scom(apl, "ReadLine", Aval.MakeChars(a)).GetString());

            Scom(apl, "Close", Aval.MakeChars(a));
            Assert.False(Scom(apl, "IsOpen", Aval.MakeChars(a)).GetBool());
            Scom(apl, "Close", Aval.MakeChars(b));
        }
        finally
        {
            // Killing socat also removes the pseudo-terminal pair, so it never outlives the test.
            socat.Kill();
        }
    }
}
