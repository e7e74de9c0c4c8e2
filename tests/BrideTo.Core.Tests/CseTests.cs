using AlbeTix.Common;
using AlbeTix.Common.Modularity;
using AlbeTix.Common.Session;

namespace BrideTo.Core.Tests;

/// <summary>⎕CSE through the interpreter: C# instances made, run, read and closed from APL lines.</summary>
public class CseTests
{
    /// <summary>Runs the lines in one session; gives ⍕x, or the first error line when a line fails.</summary>
    private static string Run(params string[] lines) => Run(new AlbeTix.Cse.CseTools(), lines);

    private static string Run(AlbeTix.Core.Interfaces.ICseTools cseTools, params string[] lines)
    {
        ServiceLocator.SetInstance(new NoServices());
        var session = new SessToApl(new Apl((IServiceLocator)null) { aplSysState = new PortableAplSysState(), CseTools = cseTools });
        var output = new List<string>();
        session.OnOutput += (task, items) => output.AddRange(items.Select(o => o.Text));
        foreach (var line in lines) session.Exec(line);
        session.Exec("⍕x");
        return output.Count > 0 ? output[0].Split('\r', '\n')[0] : "";
    }

    [Fact]
    public void Cse_RunsWithTheOptionsTheHostHandsOver()
    {
        var tools = new AlbeTix.Cse.CseTools { DefaultCseInstanceOptions = new AlbeTix.CseOptions.CseInstanceOptions { ReturnOnError = true } };
        Assert.StartsWith("CSE ERROR", Run(tools, "x←'h1' ⎕CSE 'Init' 'System'", "x←'h1' ⎕CSE 'Exec' 'int b = ;'", "y←'h1' ⎕CSE 'Close'"));
    }

    [Theory]
    // an instance made, a value set from APL, C# run over it, the result read back, then closed
    [InlineData("42 1 0 0 0", "x←'c1' ⎕CSE 'Init' 'System'", "x←'c1' ⎕CSE 'SetValue' 'n' (20 2 22)",
        "x←'c1' ⎕CSE 'Exec' 'int m = n[0] + n[2];'", "x←'c1' ⎕CSE 'GetValue' 'm'",
        "x←x,(⊂'c1')∊'#' ⎕CSE 'Instances'",
        "x←x,⍴'c1' ⎕CSE 'Close'", "x←x,(⊂'c1')∊'#' ⎕CSE 'Instances'")]
    // bad C# gives ¯1 and keeps its message, or stops the line once ReturnOnError is set
    [InlineData("¯1 1", "x←'c2' ⎕CSE 'Init' 'System'", "x←'c2' ⎕CSE 'Exec' 'int b = ;'",
        "x←x,∨/'CS1525'⍷'c2' ⎕CSE 'GetLastError'", "y←'c2' ⎕CSE 'Close'")]
    [InlineData("CSE ERROR:   (1,9): error CS1525: Invalid expression term ';'", "x←'c3' ⎕CSE 'Init' 'System'",
        "x←'c3' ⎕CSE 'ReturnOnError' 1", "x←'c3' ⎕CSE 'Exec' 'int b = ;'", "y←'c3' ⎕CSE 'Close'")]
    [InlineData("0", "x←'c6' ⎕CSE 'Init' 'System'", "'#' ⎕CSE 'Reset'", "x←(⊂'c6')∊'#' ⎕CSE 'Instances'")]
    // no instances: an empty list that is shown, formatted and disclosed through its prototype
    [InlineData("0 0 0", "'#' ⎕CSE 'Reset'", "y←'#' ⎕CSE 'Instances'", "x←(⍴y),(⍴⍕y),⍴↑y")]
    // an action on a closed instance, and help text read from the embedded help resource
    [InlineData("DOMAIN ERROR: Cse instance named c4 does not exist", "x←'c4' ⎕CSE 'Init' 'System'",
        "x←'c4' ⎕CSE 'Close'", "x←'c4' ⎕CSE 'Exec' 'int a = 1;'")]
    [InlineData("1 1", "x←(∨/'closes every'⍷⊃'#' ⎕CSE '?Reset'),(⊂'tobool')∊'#' ⎕CSE 'methods'")]
    // an instance action asked of the '#' object
    [InlineData("CSE ERROR: Right argument action text unknown", "x←'#' ⎕CSE 'Exec'")]
    // an object action given without its value
    [InlineData("LENGTH ERROR", "x←'#' ⎕CSE 'ToBool'")]
    // a C# event raised by the script calls the APL handler, which reads the event data from ⎕CARG
    [InlineData("7", "y←⎕FX 'H a' 'x←4⊃⎕CARG'", "x←'c5' ⎕CSE 'Init' 'System'",
        "x←'c5' ⎕CSE 'Exec' 'public class P { public event System.Action<int> Changed; public void Fire(int v) => Changed?.Invoke(v); } var p = new P();'",
        "z←'c5' ⎕CSE 'AddCustomEventHandler' 'p' 'Changed' 'H' 'ok'", "y←'c5' ⎕CSE 'Exec' 'p.Fire(7);'", "y←'c5' ⎕CSE 'Close'")]
    // a handler removed by name and added again is called again
    [InlineData("7", "y←⎕FX 'H a' 'x←4⊃⎕CARG'", "x←'c7' ⎕CSE 'Init' 'System'",
        "x←'c7' ⎕CSE 'Exec' 'public class P { public event System.Action<int> Changed; public void Fire(int v) => Changed?.Invoke(v); } var p = new P();'",
        "z←'c7' ⎕CSE 'AddCustomEventHandler' 'p' 'Changed' 'H' 'ok'", "z←'c7' ⎕CSE 'RemoveCustomEventHandler' 'p' 'Changed' 'H'",
        "z←'c7' ⎕CSE 'AddCustomEventHandler' 'p' 'Changed' 'H' 'ok'", "y←'c7' ⎕CSE 'Exec' 'p.Fire(7);'", "y←'c7' ⎕CSE 'Close'")]
    // Init with a port after the namespaces, and an action given as an enclosed text
    [InlineData("42 1", "x←'c8' ⎕CSE 'Init' 'System' 5000", "x←'c8' ⎕CSE 'Exec' 'int m = 6 * 7;'", "x←'c8' ⎕CSE 'GetValue' 'm'",
        "x←x,(⊂'c8')∊'#' ⎕CSE ⊂'Instances'", "y←'c8' ⎕CSE 'Close'")]
    public void Cse_RunsCSharpFromApl(string expected, params string[] lines)
    {
        Assert.Equal(expected, Run(lines));
    }
}
